using GalaSoft.MvvmLight;
using Unity;
using WindowsWidgets.Standard.Common.Models.Extension.Interfaces;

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
        }

        private IUnityContainer UnityContainer { get; set; }

        public IWidgetExtensionCatalog Catalog { get; private set; }
    }
}
