/*
 * Backs the settings page: check-box properties read and write the shared application settings
 * directly, and commands confirm destructive actions through the dialog service before asking the
 * extension repository or application service to carry them out. All commands are created once in
 * the constructor, so bindings keep the same instances, while the service properties resolve from
 * the container on each use. The help, feedback, donate, about and social-link commands hand off
 * to the email launcher, custom dialogs or a URL.
 */
using GalaSoft.MvvmLight.Command;
using System.Windows.Input;
using Unity;
using WindowsWidgets.Standard.Common.Models.Controls.Entities.Dialog;
using WindowsWidgets.Standard.Common.Models.Core.Enumerators;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;
using WindowsWidgets.Standard.Core.Models.Repository.Interfaces;
using WindowsWidgets.Standard.Core.ViewModels.Pages.Core;
using WindowsWidgets.Standard.Core.ViewModels.Pages.PopupPages.Dialogs;

namespace WindowsWidgets.Standard.Core.ViewModels.Pages.MainPages
{
    public class SettingsViewModel : AcrylicNavigationViewModelBase
    {
        public SettingsViewModel(IUnityContainer unityContainer)
        {
            UnityContainer = unityContainer;

            // Each command wraps an async void method because RelayCommand takes a plain Action,
            // so Execute returns before the dialog or launch finishes.
            CmdResetPositionZero = new RelayCommand(ResetPositionZero);
            CmdCloseAll = new RelayCommand(CloseAllWidgets);
            CmdGetHelp = new RelayCommand(GetHelp);
            CmdSendFeedback = new RelayCommand(SendFeedback);
            CmdRestartApp = new RelayCommand(RestartApp);
            CmdDonate = new RelayCommand(Donate);
            CmdAbout = new RelayCommand(About);
            CmdLaunchTwitter = new RelayCommand(LaunchTwitter);
        }

        private IUnityContainer UnityContainer { get; set; }

        private IApplicationSettings ApplicationSettings => UnityContainer.Resolve<IApplicationSettings>();
        private IApplicationService ApplicationService => UnityContainer.Resolve<IApplicationService>();
        private IExtensionRepository ExtensionRepository => UnityContainer.Resolve<IExtensionRepository>();
        private IDialogService DialogService => UnityContainer.Resolve<IDialogService>();
        private IEnvironmentConstants EnvironmentConstants => UnityContainer.Resolve<IEnvironmentConstants>();
        private ICommonConstants CommonConstants => UnityContainer.Resolve<ICommonConstants>();
        
        public ICommand CmdResetPositionZero { get; set; }

        public ICommand CmdCloseAll { get; set; }

        public ICommand CmdRestartApp { get; set; }

        public ICommand CmdGetHelp { get; set; }

        public ICommand CmdSendFeedback { get; set; }

        public ICommand CmdDonate { get; set; }

        public ICommand CmdAbout { get; set; }

        public ICommand CmdLaunchTwitter { get; set; }

        /// <summary>
        /// Read through to the constant on every access; no change notification is raised.
        /// </summary>
        public bool IsBetaRelease => CommonConstants.IsBetaRelease;

        /// <summary>
        /// These check-box properties hold no state of their own: reads and writes go straight to
        /// ApplicationSettings, and no PropertyChanged is raised from here, so the UI sees changes
        /// made elsewhere only when it reads the property again.
        /// </summary>
        public bool IsCheckedLaunchOnStartup
        {
            get => ApplicationSettings.LaunchOnStartup;
            set => ApplicationSettings.LaunchOnStartup = value;
        }

        public bool IsCheckedWidgetsOnTop
        {
            get => ApplicationSettings.WidgetsOnTop;
            set => ApplicationSettings.WidgetsOnTop = value;
        }

        /// <summary>
        /// Only stores the flag; the Develop page in MainViewModel changes at its start-up or
        /// through its DeveloperModeOn()/DeveloperModeOff() messages.
        /// </summary>
        public bool IsCheckedDeveloperMode
        {
            get => ApplicationSettings.IsDeveloperMode;
            set => ApplicationSettings.IsDeveloperMode = value;
        }

        async void ResetPositionZero()
        {
            // Proceeds only when the dialog returns true, then asks the repository to place all
            // widget windows at (0, 0); otherwise nothing changes.
            if (await DialogService.ShowMessageAsync("Confirm", "Are you sure you want to reset all widgets to position 0? This cannot be undone", MessageButton.OKCancel))
            {
                ExtensionRepository.SetAllWindowPosition(0, 0);
            }
        }

        async void CloseAllWidgets() 
        {
            if (await DialogService.ShowMessageAsync("Confirm", "Are you sure you want to close all widgets? Please save all your data. This cannot be undone.", MessageButton.OKCancel))
            {
                // Awaited, so the method finishes only after the repository's close completes.
                await ExtensionRepository.CloseAll();
            }
        }

        async void RestartApp()
        {
            if (await DialogService.ShowMessageAsync("Confirm", "Restart Widgets HD?", MessageButton.OKCancel))
            {
                ApplicationService.RestartApplication();
            }
        }

        async void GetHelp()
        {
            // The subject embeds the package version, so version X gives "Help on Widget Launcher
            // vX"; the body is left empty.
            await ApplicationService.LaunchSendEmail("support@widgets-support.example", $"Help on Widget Launcher v{EnvironmentConstants.PackageVersion}", "");
        }

        async void SendFeedback()
        {
            await ApplicationService.LaunchSendEmail("support@widgets-support.example", $"Feedback on Widget Launcher v{EnvironmentConstants.PackageVersion}", "");
        }

        async void Donate()
        {
            // The dialog is chosen by user-control name, and its view model is resolved from the
            // container each time it opens.
            await DialogService.ShowCustomDialogAsync("DonateDialogUserControl", UnityContainer.Resolve<DonateDialogViewModel>());
        }

        async void About()
        {
            await DialogService.ShowCustomDialogAsync("ChangeLogDialogUserControl", UnityContainer.Resolve<ChangeLogDialogViewModel>());
        }

        void LaunchTwitter()
        {
            // Opens a fixed external profile link through the application service.
            ApplicationService.LaunchUrl("https://twitter.com/WidgetLauncher");
        }
    }
}
