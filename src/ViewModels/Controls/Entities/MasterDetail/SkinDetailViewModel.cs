using GalaSoft.MvvmLight;
using Unity;
using WindowsWidgets.Standard.Common.Models.Extension.Interfaces;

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
        }

        private IUnityContainer UnityContainer { get; set; }

        public ISkinExtensionCatalog Catalog { get; private set; }
    }
}
