using Unity;
using WindowsWidgets.Standard.Common.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Core.ViewModels.Pages.Core;

namespace WindowsWidgets.Standard.Core.ViewModels.Controls.Entities.MasterDetail
{
    /// <summary>
    /// Lists the installed catalogs of TCatalog, with the TDetail view model of the selected one.
    /// </summary>
    public class EntityToolboxViewModel<TDetail, TCatalog> : AcrylicNavigationViewModelBase
        where TDetail : class
        where TCatalog : class, ICoreExtensionCatalog
    {
        public EntityToolboxViewModel(IUnityContainer unityContainer)
        {
            UnityContainer = unityContainer;
        }

        private IUnityContainer UnityContainer { get; set; }
    }
}
