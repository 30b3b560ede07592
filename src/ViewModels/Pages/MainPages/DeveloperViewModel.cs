/*
 * View model of the developer page, whose only command opens the developer info dialog through the
 * dialog service.
 */
using GalaSoft.MvvmLight.Command;
using System.Windows.Input;
using Unity;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;
using WindowsWidgets.Standard.Core.ViewModels.Pages.Core;
using WindowsWidgets.Standard.Core.ViewModels.Pages.PopupPages.Dialogs;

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
            CmdDeveloperInfo = new RelayCommand(DeveloperInfo);
        }

        private IUnityContainer UnityContainer { get; set; }

        private IDialogService DialogService => UnityContainer.Resolve<IDialogService>();

        /// <summary>
        /// Opens the developer info dialog.
        /// </summary>
        public ICommand CmdDeveloperInfo { get; set; }

        /// <summary>
        /// Declared async void because RelayCommand takes an Action, and it awaits the dialog's
        /// close. The dialog's view model type is not registered in WidgetApp's container, so Unity
        /// builds a new one each time.
        /// </summary>
        async void DeveloperInfo()
        {
            await DialogService.ShowCustomDialogAsync("DeveloperInfoDialogUserControl", UnityContainer.Resolve<DeveloperInfoDialogViewModel>());
        }
    }
}
