/*
 * Detail of one skin catalog, handed in by EntityToolboxViewModel through a parameter override,
 * with a command that applies the skin to every widget.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Windows.Input;
using Unity;
using WindowsWidgets.Standard.Common.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Core.Models.Repository.Interfaces;

namespace WindowsWidgets.Standard.Core.ViewModels.Controls.Entities.MasterDetail
{
    /// <summary>
    /// Detail of one installed skin.
    /// </summary>
    public class SkinDetailViewModel : ViewModelBase
    {
        public SkinDetailViewModel(IUnityContainer unityContainer, ISkinExtensionCatalog catalog)
        {
            UnityContainer = unityContainer;
            Catalog = catalog;
            // Passes the catalog's Id as text, the form in which instances store skin ids. The
            // extension repository is resolved only when the command runs.
            CmdApplySkin = new RelayCommand(() => ExtensionRepository.ApplyAllSkin(Catalog.Id.ToString()));
        }

        private IUnityContainer UnityContainer { get; set; }

        private IExtensionRepository ExtensionRepository => UnityContainer.Resolve<IExtensionRepository>();

        public ISkinExtensionCatalog Catalog { get; private set; }

        /// <summary>
        /// Applies the skin to every widget.
        /// </summary>
        public ICommand CmdApplySkin { get; set; }
    }
}
