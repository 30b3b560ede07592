/*
 * Checks widget windows end to end with the sample add-on installed: launching from the Home page,
 * saving instances and restoring them on the next start, and the commands that move, close, raise
 * or reskin every window. StartWithWidgets sets up that state. Answer runs a command that opens a
 * confirmation dialog and then clicks one of its buttons. Windows are read from
 * ExtensionController.Windows, keyed by instance Guid, and saved instances come from the
 * repository query.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;
using WindowsWidgets.Standard.Core.Models.Repository.Components;
using WindowsWidgets.Standard.Core.ViewModels.Pages.PopupPages.Dialogs;
using Xunit;

namespace WindowsWidgets.Standard.Core.Tests
{
    public class WidgetTests
    {
        /// <summary>
        /// Starts the app with the sample add-on and launches its widget from the Home page.
        /// </summary>
        static WidgetApp StartWithWidgets(string dataPath, int count)
        {
            TestApp.Install(dataPath);
            var app = TestApp.Start(dataPath);
            // The sample package has one widget catalog. Selecting it fills SelectedDetail, and
            // each Execute opens one more window.
            app.Home().SelectedCatalog = app.Home().Catalogs.Single();
            for (var i = 0; i < count; i++)
            {
                app.Home().SelectedDetail.CmdLaunchWidget.Execute(null);
            }
            return app;
        }

        /// <summary>
        /// Runs a command that asks first, and answers its dialog.
        /// </summary>
        static async Task Answer(WidgetApp app, System.Windows.Input.ICommand command, bool confirm)
        {
            // The current dialog view model is kept so the wait ends only once the command's own
            // dialog has replaced it.
            var before = app.Dialog().ControlViewModel;
            command.Execute(null);
            await TestApp.Until(() => app.Dialog().ControlViewModel != before);
            (confirm ? app.Dialog().CmdClickedConfirm : app.Dialog().CmdClickedReject).Execute(null);
        }

        [Fact]
        public void LaunchedWidgetsAreSavedAndComeBackAtTheNextStart()
        {
            var dataPath = TestApp.NewFolder();
            var app = StartWithWidgets(dataPath, 2);
            Assert.Equal(2, app.Windows().Count);
            Assert.Equal(2, app.Saved().GetInstances(true).Count);

            var again = TestApp.Start(dataPath);

            // Restored windows keep their instance ids, so the second app has the same keys, each
            // window with the sample widget and skin.
            Assert.Equal(app.Windows().Keys.OrderBy(id => id), again.Windows().Keys.OrderBy(id => id));
            Assert.All(again.Windows().Values, window => Assert.Equal(("Sample Clock", "Sample Dark"), (window.Widget.DisplayName, window.Skin.DisplayName)));
        }

        [Fact]
        public async Task ResetPositionAndCloseAllActOnlyAfterOK()
        {
            var app = StartWithWidgets(TestApp.NewFolder(), 2);
            foreach (var window in app.Windows().Values)
            {
                (window.Left, window.Top) = (40, 50);
            }

            // Rejecting must leave the positions at (40, 50). A fixed wait is used because nothing
            // is expected to change.
            await Answer(app, app.Settings().CmdResetPositionZero, false);
            await Task.Delay(100);
            Assert.All(app.Windows().Values, window => Assert.Equal((40, 50), (window.Left, window.Top)));
            await Answer(app, app.Settings().CmdResetPositionZero, true);
            await TestApp.Until(() => app.Windows().Values.All(window => window.Left == 0 && window.Top == 0));

            // Close all is expected to remove the saved enabled instances as well as the windows.
            await Answer(app, app.Settings().CmdCloseAll, true);
            await TestApp.Until(() => app.Windows().Count == 0);
            Assert.Empty(app.Saved().GetInstances(true));
        }

        [Fact]
        public void AlwaysOnTopFlipsEveryWindowAndShowAllBringsThemForwardOnlyWhenOff()
        {
            var app = StartWithWidgets(TestApp.NewFolder(), 2);
            var settings = app.Resolve<IApplicationSettings>();

            // Toggling on makes every window topmost, and Show all then leaves Foreground false.
            // After toggling off, Show all brings each window forward.
            app.MainViewModel.CmdWidgetsAlwaysOnTop.Execute(null);
            app.MainViewModel.CmdShowAllWidgets.Execute(null);
            Assert.True(settings.WidgetsOnTop);
            Assert.All(app.Windows().Values, window => Assert.Equal((true, false), (window.TopMost, window.Foreground)));

            app.MainViewModel.CmdWidgetsAlwaysOnTop.Execute(null);
            app.MainViewModel.CmdShowAllWidgets.Execute(null);
            Assert.False(settings.WidgetsOnTop);
            Assert.All(app.Windows().Values, window => Assert.Equal((false, true), (window.TopMost, window.Foreground)));
        }

        [Fact]
        public void ApplyingASkinSetsItOnEveryWindowAndSavedInstance()
        {
            var app = StartWithWidgets(TestApp.NewFolder(), 2);
            // The saved skin ids and the live skins are both changed first, so the checks below
            // show that Apply set them again.
            foreach (var instance in app.Saved().GetInstances(true))
            {
                instance.SkinCatalogId = "other";
                app.Saved().SaveInstance(instance, true);
            }
            foreach (var window in app.Windows().Values)
            {
                window.Skin = null;
            }

            app.Skins().SelectedCatalog = app.Skins().Catalogs.Single();
            app.Skins().SelectedDetail.CmdApplySkin.Execute(null);

            Assert.All(app.Windows().Values, window => Assert.Equal("Sample Dark", window.Skin?.DisplayName));
            // Saved instances store the applied skin catalog's Guid as text.
            Assert.All(app.Saved().GetInstances(true), instance => Assert.Equal(app.Skins().SelectedCatalog.Id.ToString(), instance.SkinCatalogId));
        }

        [Fact]
        public void ASavedWidgetNoLongerInstalledIsListedAtStartAndDeletedOnConfirm()
        {
            var dataPath = TestApp.NewFolder();
            var valid = StartWithWidgets(dataPath, 1).Saved();
            var kept = valid.GetInstances(true).Single();
            // The extra instance names a widget catalog id that no installed package has. Its own
            // id is a Guid, matching the Guid keys of the window list.
            valid.SaveInstance(new ExtensionInstance(null) { Id = Guid.NewGuid().ToString(), WidgetCatalogId = Guid.NewGuid().ToString(), SkinCatalogId = kept.SkinCatalogId }, true);

            var app = TestApp.Start(dataPath);

            // At start the unknown widget is reported in the load error dialog, while the valid
            // instance still opens its window.
            Assert.Equal("WidgetLoadErrorDialogUserControl", app.Dialog().DialogUserControl);
            var dialog = (WidgetLoadErrorDialogViewModel)app.Dialog().ControlViewModel;
            Assert.Equal(new[] { "The widget's add-on is not installed." }, dialog.ErrorMessages);
            Assert.Equal(Guid.Parse(kept.Id), Assert.Single(app.Windows()).Key);
            dialog.CheckedDelete = true;
            // Confirming with delete checked leaves only the kept instance saved.
            app.Dialog().CmdClickedConfirm.Execute(null);
            Assert.Equal(kept.Id, Assert.Single(app.Saved().GetInstances(true)).Id);
        }

        [Fact]
        public void LaunchingAWidgetWhoseAddOnIsGoneShowsWhyAndOpensNothing()
        {
            var app = StartWithWidgets(TestApp.NewFolder(), 0);
            // The Home detail stays selected after uninstall, so the launch below runs for an
            // add-on that is no longer installed.
            app.Extensions().CmdUninstallAddOn.Execute(app.Extensions().AddOns.Single());

            app.Home().SelectedDetail.CmdLaunchWidget.Execute(null);

            // No window opens; instead the user error dialog gives the same reason that the load
            // error dialog gives at start.
            Assert.Empty(app.Windows());
            Assert.Equal("WidgetUserErrorDialogUserControl", app.Dialog().DialogUserControl);
            Assert.Contains("The widget's add-on is not installed.", ((WidgetUserErrorDialogViewModel)app.Dialog().ControlViewModel).ErrorMessages);
        }
    }
}
