/*
 * Drives the main shell through its view models and checks what it asks of the host: navigation
 * pages, messenger strings, window and app commands, the full dialog, and the store. Requests to
 * the host are read back through app.ShellRequest, the last request text recorded by
 * ApplicationService. Each assertion therefore follows right after the command it checks.
 */
using GalaSoft.MvvmLight.Messaging;
using System.Linq;
using System.Threading.Tasks;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;
using WindowsWidgets.Standard.Core.Models.Services;
using WindowsWidgets.Standard.Core.ViewModels.Controls.Entities.Dialog;
using WindowsWidgets.Standard.Core.ViewModels.Pages.PopupPages.Dialogs;
using Xunit;

namespace WindowsWidgets.Standard.Core.Tests
{
    public class ShellTests
    {
        [Fact]
        public void PagesAndMessages()
        {
            var dataPath = TestApp.NewFolder();
            var app = TestApp.Start(dataPath);
            var main = app.MainViewModel;
            string[] Tags() => main.NavigationBrowserItems.Select(item => item.Tag).ToArray();
            // A fresh data folder starts with developer mode off, so only these four pages appear
            // and there is no Develop page.
            Assert.Equal(new[] { "Home", "Skins", "Extensions", "Featured" }, Tags());

            // MvvmLight's Messenger.Send calls its recipients before it returns, so each assertion
            // right after a Send expects the change to be made already.
            Messenger.Default.Send("DeveloperModeOn()");
            Assert.Equal("Develop", Tags().Last());
            Messenger.Default.Send("DeveloperModeOff()");
            Assert.DoesNotContain("Develop", Tags());
            Messenger.Default.Send("LoadingOn()");
            Assert.True(main.IsLoadAnimationEnabled);
            Messenger.Default.Send("LoadingOff()");
            Assert.False(main.IsLoadAnimationEnabled);

            // Setting the checkbox stores the flag. A second app started on the same data folder
            // therefore builds the Develop page from the start.
            app.Settings().IsCheckedDeveloperMode = true;
            Assert.Equal(new[] { "Home", "Skins", "Extensions", "Featured", "Develop" }, TestApp.Start(dataPath).MainViewModel.NavigationBrowserItems.Select(item => item.Tag));
        }

        [Fact]
        public void WindowCommandsReachTheShell()
        {
            var app = TestApp.Start();
            app.MainViewModel.CmdShowWindow.Execute(null);
            Assert.Equal("show the main window", app.ShellRequest());
            app.MainViewModel.CmdHideWindow.Execute(null);
            Assert.Equal("hide the main window", app.ShellRequest());
            Assert.False(app.Resolve<IApplicationSettings>().IsFirstRun);
            app.MainViewModel.CmdShutdownApplication.Execute(null);
            Assert.Equal("shut down", app.ShellRequest());
        }

        [Fact]
        public async Task RestartAsksFirstThroughTheFullDialog()
        {
            var app = TestApp.Start();
            var dialog = app.Dialog();

            app.Settings().CmdRestartApp.Execute(null);
            Assert.Equal(("Confirm", "MessageDialogUserControl", "OK", "Cancel"), (dialog.DialogTitle, dialog.DialogUserControl, dialog.ConfirmButtonText, dialog.RejectButtonText));
            Assert.Equal("Restart Widgets HD?", ((MessageDialogViewModel)dialog.ControlViewModel).MessageText);
            // After Cancel the test waits a fixed 100 ms instead of polling, because the expected
            // outcome is that nothing happens: no restart request reaches the shell.
            dialog.CmdClickedReject.Execute(null);
            await Task.Delay(100);
            Assert.Null(app.ShellRequest());

            app.Settings().CmdRestartApp.Execute(null);
            // The dialog opens in the background, so the test waits until it shows the restart
            // message again before confirming.
            await TestApp.Until(() => dialog.ControlViewModel is MessageDialogViewModel message && message.MessageText.StartsWith("Restart"));
            dialog.CmdClickedConfirm.Execute(null);
            await TestApp.Until(() => app.ShellRequest() == "restart");
        }

        [Fact]
        public async Task HelpFeedbackTwitterAndAbout()
        {
            var app = TestApp.Start();
            var version = app.Resolve<IEnvironmentConstants>().PackageVersion;
            // Under test the package version is expected to be 1.0.0.0. The help and feedback mail
            // subjects and the change log dialog all carry it.
            Assert.Equal("1.0.0.0", version);

            app.Settings().CmdGetHelp.Execute(null);
            Assert.Equal($"mail support@widgets-support.example: Help on Widget Launcher v{version}", app.ShellRequest());
            app.Settings().CmdSendFeedback.Execute(null);
            Assert.Equal($"mail support@widgets-support.example: Feedback on Widget Launcher v{version}", app.ShellRequest());
            app.Settings().CmdLaunchTwitter.Execute(null);
            Assert.Equal("open https://twitter.com/WidgetLauncher", app.ShellRequest());

            app.Settings().CmdAbout.Execute(null);
            // About opens the change log dialog in the background, so the test polls for it before
            // checking its control name and version.
            await TestApp.Until(() => app.Dialog().ControlViewModel is ChangeLogDialogViewModel);
            Assert.Equal(("ChangeLogDialogUserControl", version), (app.Dialog().DialogUserControl, ((ChangeLogDialogViewModel)app.Dialog().ControlViewModel).Version));
        }

        [Fact]
        public async Task DonateButtonsShowTheStorePricesAndBuyNothing()
        {
            var app = TestApp.Start();
            var store = (StoreService)app.Resolve<IStoreService>();

            app.Settings().CmdDonate.Execute(null);
            Assert.Equal("DonateDialogUserControl", app.Dialog().DialogUserControl);
            var donate = (DonateDialogViewModel)app.Dialog().ControlViewModel;
            Assert.Equal(new[] { "Donate $2.00", "Donate $5.00", "Donate $10.00", "Donate $20.00" }, donate.DonateButtons.Select(b => b.DisplayText));
            Assert.Equal(new[] { "Donate Monthly $2.00", "Donate Monthly $5.00" }, donate.DonateSubButtons.Select(b => b.DisplayText));
            // Every one-time and monthly donate button is expected to be disabled.
            Assert.DoesNotContain(donate.DonateButtons.Concat(donate.DonateSubButtons), b => b.IsEnabled);

            app.Settings().CmdRestartApp.Execute(null);
            donate.DonateSubButtons[1].CmdDonate.Execute(null);
            await TestApp.Until(() => app.Dialog().DialogUserControl == "MessageDialogUserControl");
            // Sub-button index 1 is the five-dollar monthly product. The purchase reaches the
            // store, but the store does not mark the product licensed.
            Assert.Equal("DonateFiveMonthly", store.LastPurchase);
            Assert.False(store.IsLicensedProductID("DonateFiveMonthly"));
        }
    }
}
