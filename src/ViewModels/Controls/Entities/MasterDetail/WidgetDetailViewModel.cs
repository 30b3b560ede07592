/*
 * Detail of one widget catalog, handed in by EntityToolboxViewModel through a parameter override.
 * Its command builds a fresh saved-widget instance and hands it to the save service, which
 * validates and launches it.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Windows.Input;
using Unity;
using WindowsWidgets.Standard.Common.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Core.Models.Core.Interfaces;
using WindowsWidgets.Standard.Core.Models.Repository.Components;
using WindowsWidgets.Standard.Core.Models.Repository.Interfaces;

namespace WindowsWidgets.Standard.Core.ViewModels.Controls.Entities.MasterDetail
{
    /// <summary>
    /// Detail of one installed widget.
    /// </summary>
    public class WidgetDetailViewModel : ViewModelBase
    {
        public WidgetDetailViewModel(IUnityContainer unityContainer, IWidgetExtensionCatalog catalog)
        {
            UnityContainer = unityContainer;
            Catalog = catalog;
            CmdLaunchWidget = new RelayCommand(LaunchWidget);
        }

        private IUnityContainer UnityContainer { get; set; }

        private ISaveService SaveService => UnityContainer.Resolve<ISaveService>();

        private IAddOnRepository AddOnRepository => UnityContainer.Resolve<IAddOnRepository>();

        public IWidgetExtensionCatalog Catalog { get; private set; }

        /// <summary>
        /// Launches a new instance of the widget.
        /// </summary>
        public ICommand CmdLaunchWidget { get; set; }

        /// <summary>
        /// The new instance wears the first installed skin.
        /// </summary>
        void LaunchWidget()
        {
            // A new Guid on every run, so each click launches another instance of the same widget.
            // With no skin installed, FirstOrDefault gives null and SkinCatalogId stays null, so
            // LoadSingle shows the user error dialog instead of launching. The widget and skin
            // data start empty.
            SaveService.LoadSingle(new ExtensionInstance(UnityContainer)
            {
                Id = Guid.NewGuid().ToString(),
                WidgetCatalogId = Catalog.Id.ToString(),
                SkinCatalogId = AddOnRepository.GetExtensionCatalogs<ISkinExtensionCatalog>().FirstOrDefault()?.Id.ToString(),
                WidgetData = "",
                SkinData = "",
            });
        }
    }
}
