/*
 * Checks the features that read the local web API server started by TestApp: update flags from the
 * settings values, the featured table, promo links in the change log, and the developer info link.
 * Each test writes the answers with TestApp.Serve before starting the app, because the app
 * requests them in the background. The server rereads its files on every request, so a later Serve
 * changes what the next request gets.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;
using WindowsWidgets.Standard.Core.Models.Services;
using WindowsWidgets.Standard.Core.ViewModels.Pages.MainPages;
using WindowsWidgets.Standard.Core.ViewModels.Pages.PopupPages.Dialogs;
using Xunit;

namespace WindowsWidgets.Standard.Core.Tests
{
    public class WebApiTests
    {
        /// <summary>
        /// Each row gives the two values served (null leaves the alias out), the two flags
        /// expected, and whether the API is reachable. With the API unreachable, both flags stay
        /// false even when the values say true.
        /// </summary>
        [Theory]
        [InlineData("true", "true", true, false, true)]
        [InlineData("false", "true", false, true, true)]
        [InlineData(null, null, false, false, true)]
        [InlineData("true", "true", false, false, false)]
        public async Task UpdateCheckSetsOneFlagFromTheSettingsApi(string notification, string mandatoryValue, bool important, bool mandatory, bool serverUp)
        {
            TestApp.Serve(new[] { ("UpdateNotificationFor_v1.0.0.0", notification), ("MandatoryUpdateFor_v1.0.0.0", mandatoryValue) }
                .Where(setting => setting.Item2 != null).ToDictionary(setting => setting.Item1, setting => setting.Item2));

            // When serverUp is false, the app is pointed away from the test server at a loopback
            // port where its requests are expected to fail.
            var main = TestApp.Start(apiUrl: serverUp ? null : "http://127.0.0.1:9").MainViewModel;

            await TestApp.Until(() => main.ImportantUpdate == important && main.MandatoryUpdate == mandatory);
            // Once the flags match, a further 300 ms wait checks that no late answer changes them.
            await Task.Delay(300);
            Assert.Equal((important, mandatory), (main.ImportantUpdate, main.MandatoryUpdate));
        }

        [Fact]
        public async Task FeaturedShowsTheActiveItemsAndReloadsOnTheTimer()
        {
            // Dates are counted in days from now. Default rows run from yesterday to tomorrow and
            // are active; "old" ended yesterday and "next" starts tomorrow.
            object Row(string name, string type, int startDays = -1, int endDays = 1)
                => new { Name = name, FeatureType = type, StartDate = DateTime.UtcNow.AddDays(startDays), EndDate = DateTime.UtcNow.AddDays(endDays) };
            // Only active rows are expected to count. "fallback" is the one featured item, "large"
            // fills the large slot, and the first two active small rows in order, a then b, fill
            // the small slots. "small c" and the expired rows are left out.
            TestApp.Serve(new { }, new[]
            {
                Row("old", "Fallback", -2, -1), Row("next", "Fallback", 1, 2), Row("fallback", "Fallback"), Row("small old", "HeroSmall", -2, -1),
                Row("small a", "HeroSmall"), Row("large", "HeroLarge"), Row("small b", "HeroSmall"), Row("small c", "HeroSmall"),
            });
            var app = TestApp.Start();
            var featured = (FeaturedViewModel)app.MainViewModel.NavigationBrowserItems[3].ViewModel;

            // The load sets HeroArtSmallB last but one, and NoItems, still false, last.
            await TestApp.Until(() => featured.HeroArtSmallB != null);
            Assert.Equal(new[] { "fallback" }, featured.StoreFeaturedItems.Select(item => item.Name));
            Assert.Equal(("large", "small a", "small b", false), (featured.HeroArtLarge.Name, featured.HeroArtSmallA.Name, featured.HeroArtSmallB.Name, featured.NoItems));

            var timer = (TimerService)app.Resolve<ITimerService>();
            TestApp.Serve(new { }, new[] { Row("small", "HeroSmall") });
            // Trigger runs the reload at once. With one small row and no Fallback row served, the
            // second small slot empties and NoItems turns true.
            timer.Trigger();
            await TestApp.Until(() => featured.NoItems);
            Assert.Equal(("small", null), (featured.HeroArtSmallA.Name, featured.HeroArtSmallB));

            // After Dispose the timer no longer reloads this view model, so the newly served large
            // row never appears and NoItems stays true.
            featured.Dispose();
            TestApp.Serve(new { }, new[] { Row("large", "HeroLarge") });
            timer.Trigger();
            await Task.Delay(300);
            Assert.True(featured.NoItems);
        }

        [Fact]
        public async Task ChangeLogOffersOnePromoToLicensedUsersUntilRedeemed()
        {
            TestApp.Serve(new { ProPromoUrl = "https://promo.example/pro", StocksPromoUrl = "https://promo.example/stocks" });
            var app = TestApp.Start();
            var store = (StoreService)app.Resolve<IStoreService>();
            // Each dialog is resolved under a different licence state: none, Stocks only, then
            // Stocks and ProVersion. The last holds both licences yet is expected to offer only
            // the pro promo.
            var unlicensed = app.Resolve<ChangeLogDialogViewModel>();
            store.SetLicensedForTest("Stocks");
            var stocks = app.Resolve<ChangeLogDialogViewModel>();
            store.SetLicensedForTest("ProVersion");
            var pro = app.Resolve<ChangeLogDialogViewModel>();

            await TestApp.Until(() => stocks.ShowStocksPromo && pro.ShowProPromo);
            Assert.Equal((false, false, false, false), (stocks.ShowProPromo, pro.ShowStocksPromo, unlicensed.ShowProPromo, unlicensed.ShowStocksPromo));

            pro.CmdRedeemProPromo.Execute(null);
            // Redeeming opens the served pro address and hides the promo at once. A dialog
            // resolved afterwards is expected to offer neither promo.
            Assert.Equal(("open https://promo.example/pro", false), (app.ShellRequest(), pro.ShowProPromo));
            var redeemed = app.Resolve<ChangeLogDialogViewModel>();
            await Task.Delay(300);
            Assert.False(redeemed.ShowProPromo || redeemed.ShowStocksPromo);
        }

        [Fact]
        public async Task DeveloperPageOpensTheDeveloperInfoWhoseLearnMoreOpensTheServedAddress()
        {
            TestApp.Serve(new { DeveloperInfoPageUrl = "https://developers.example/" });
            var app = TestApp.Start();
            // Turning developer mode on adds the Develop page at the end of the list, so Last()
            // below finds it.
            Messenger.Default.Send("DeveloperModeOn()");

            ((DeveloperViewModel)app.MainViewModel.NavigationBrowserItems.Last().ViewModel).CmdDeveloperInfo.Execute(null);

            Assert.Equal("DeveloperInfoDialogUserControl", app.Dialog().DialogUserControl);
            var info = (DeveloperInfoDialogViewModel)app.Dialog().ControlViewModel;
            // Learn more is retried inside the poll because the served address may not have loaded
            // when the dialog opens. Each pass replaces the last shell request.
            await TestApp.Until(() =>
            {
                info.CmdLearnMore.Execute(null);
                return app.ShellRequest() == "open https://developers.example/";
            });
        }
    }
}
