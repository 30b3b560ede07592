/*
 * Checks what the app keeps in its settings file and repository. Settings toggled in the UI must
 * survive a restart on the same folder. The load error dialog must delete or disable saved widget
 * instances, depending on which option is checked. Redeeming a promo code must be recorded in the
 * key-value settings. Services are resolved from the app's Unity container after TestApp.Start.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;
using WindowsWidgets.Standard.Core.Models.Repository.Components;
using WindowsWidgets.Standard.Core.Models.Repository.Core;
using WindowsWidgets.Standard.Core.ViewModels.Pages.PopupPages.Dialogs;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Contexts.Interfaces;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Queries.Interfaces;
using Xunit;

namespace WindowsWidgets.Standard.Core.Tests
{
    public class StoreTests
    {
        [Fact]
        public void SettingsToggledOnTheSettingsPageAreReadBackFromTheFile()
        {
            var dataPath = TestApp.NewFolder();
            var settings = TestApp.Start(dataPath).Settings();
            settings.IsCheckedWidgetsOnTop = settings.IsCheckedDeveloperMode = settings.IsCheckedLaunchOnStartup = true;
            // Launch on startup is set and then cleared, so the stored value must reflect the last
            // write. The first-run flag is still expected to be true.
            settings.IsCheckedLaunchOnStartup = false;

            var stored = TestApp.Start(dataPath).Resolve<IApplicationSettings>();
            Assert.Equal((true, true, false, true), (stored.WidgetsOnTop, stored.IsDeveloperMode, stored.LaunchOnStartup, stored.IsFirstRun));
        }

        [Fact]
        public async Task LoadErrorDialogDeletesTheFailingSavedWidgetsOnDeleteAndDisablesThemOnIgnore()
        {
            var app = TestApp.Start();
            var query = app.Saved();
            // Each call saves both ids as instances and marks only "failing" as an error. The true
            // argument selects the enabled set, as the final check on GetInstances(false)
            // confirms.
            List<ValidatedOutput> Outputs() => new[] { "failing", "valid" }.Select(id =>
            {
                var instance = new ExtensionInstance(app.UnityContainer) { Id = id };
                query.SaveInstance(instance, true);
                return new ValidatedOutput(instance, null, null) { IsError = id == "failing" };
            }).ToList();
            var doNothing = new WidgetLoadErrorDialogViewModel(app.UnityContainer) { ValidatedOutputs = Outputs() };
            var delete = new WidgetLoadErrorDialogViewModel(app.UnityContainer) { ValidatedOutputs = Outputs(), CheckedDelete = true, CheckedDoNothing = false };
            var ignore = new WidgetLoadErrorDialogViewModel(app.UnityContainer) { ValidatedOutputs = Outputs(), CheckedIgnore = true, CheckedDoNothing = false };

            foreach (var dialog in new[] { doNothing, delete, ignore })
            {
                // The dialog task is discarded because it does not need to be awaited. The test
                // waits until this view model is shown, then clicks confirm.
                _ = app.Resolve<IDialogService>().ShowCustomDialogAsync("WidgetLoadErrorDialogUserControl", dialog);
                await TestApp.Until(() => app.Dialog().ControlViewModel == dialog);
                app.Dialog().CmdClickedConfirm.Execute(null);
                // Doing nothing keeps both instances. Delete and ignore each take "failing" out of
                // the enabled set.
                Assert.Equal(dialog == doNothing ? new[] { "failing", "valid" } : new[] { "valid" }, query.GetInstances(true).Select(i => i.Id).OrderBy(i => i));
            }
            // Ignore leaves the failing instance saved but disabled. After the loop it is the only
            // disabled instance.
            Assert.Equal("failing", Assert.Single(query.GetInstances(false)).Id);
        }

        [Fact]
        public void RedeemStoresTheRedeemedPromoCode()
        {
            var app = TestApp.Start();
            var query = app.Resolve<IWidgetRepository>().GetQuery<IKeyValueSettingQuery>();
            // In a new data folder the key starts as the text "false", and Redeem is expected to
            // store the text "true".
            Assert.Equal("false", query.GetSettingValue("RedeemedPromoCode"));

            app.Resolve<ChangeLogDialogViewModel>().Redeem("pro");

            Assert.Equal("true", query.GetSettingValue("RedeemedPromoCode"));
        }
    }
}
