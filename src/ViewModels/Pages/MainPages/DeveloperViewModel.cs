using Unity;
using WindowsWidgets.Standard.Core.ViewModels.Pages.Core;

namespace WindowsWidgets.Standard.Core.ViewModels.Pages.MainPages
{
    /// <summary>
    /// View model of the developer page, shown in developer mode.
    /// </summary>
    public class DeveloperViewModel : AcrylicNavigationViewModelBase
    {
        public DeveloperViewModel(IUnityContainer unityContainer)
        {
            UnityContainer = unityContainer;
        }

        private IUnityContainer UnityContainer { get; set; }
    }
}
