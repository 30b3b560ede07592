/*
 * Holds the Unity container handed in at construction; it declares no other state or behaviour.
 */
using Unity;

namespace WindowsWidgets.Standard.Core.ViewModels.Pages.MainPages
{
    public class HomeViewModel
    {
        public HomeViewModel(IUnityContainer unityContainer)
        {
            UnityContainer = unityContainer;
        }

        private IUnityContainer UnityContainer { get; set; }
    }
}
