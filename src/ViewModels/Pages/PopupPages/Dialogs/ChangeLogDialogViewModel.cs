/*
 * Backs the change log dialog: it shows the app version and, depending on store licences and a
 * stored flag, offers at most one promo-code link. The constructor starts SendWebRequests without
 * awaiting it, so the promo flags may turn true after the view is already bound. The fetched URLs
 * wait in private fields until a redeem command calls Redeem, which opens the matching URL, hides
 * both promos and records the redemption so later instances skip the requests.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Net;
using System.Windows.Input;
using Unity;
using WindowsWidgets.Standard.Core.Models.Core.Api.Custom.Settings;
using WindowsWidgets.Standard.Core.Models.Pages.PopupPages.Dialogs.Donate;
using WindowsWidgets.Standard.Core.Models.Repository.Core;
using WindowsWidgets.Standard.Core.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Common.Models.Controls.Entities.Dialog;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Contexts.Interfaces;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Queries.Interfaces;

namespace WindowsWidgets.Standard.Core.ViewModels.Pages.PopupPages.Dialogs
{
    /// <summary>
    /// Change Log dialog view model.
    /// </summary>
    public class ChangeLogDialogViewModel : ViewModelBase, IFullDialogControlViewModel
    {
        #region Backing fields

        /// <summary>
        /// Both start false, so no promo is shown until a request returns OK with a non-blank URL.
        /// </summary>
        private bool showProPromo;
        private bool showStocksPromo;

        #endregion

        #region Private fields

        private string proPromoUrl = "";
        private string stocksPromoUrl = "";

        #endregion

        #region Private properties

        private IUnityContainer UnityContainer { get; set; }

        /// <summary>
        /// Each access resolves the widget repository from the container and asks it for the
        /// setting query again; the service properties below likewise resolve on every use.
        /// </summary>
        private IKeyValueSettingQuery KeyValueSettingQuery => UnityContainer.Resolve<IWidgetRepository>().GetQuery<IKeyValueSettingQuery>();
        private IErrorLogService ErrorLogService => UnityContainer.Resolve<IErrorLogService>();
        private IStoreService StoreService => UnityContainer.Resolve<IStoreService>();
        private IEnvironmentConstants EnvironmentConstants => UnityContainer.Resolve<IEnvironmentConstants>();
        private ILoadingAnimationService LoadingAnimationService => UnityContainer.Resolve<ILoadingAnimationService>();
        private IApplicationService ApplicationService => UnityContainer.Resolve<IApplicationService>();

        #endregion

        #region Public properties

        /// <summary>
        /// Redeem pro promo command.
        /// </summary>
        public ICommand CmdRedeemProPromo { get; set; }

        /// <summary>
        /// Redeem stocks promo command.
        /// </summary>
        public ICommand CmdRedeemStocksPromo { get; set; }

        /// <summary>
        /// Version of the application.
        /// </summary>
        public string Version => EnvironmentConstants.PackageVersion;

        /// <summary>
        /// Show pro promo.
        /// </summary>
        public bool ShowProPromo
        {
            get => showProPromo;
            // Set raises PropertyChanged only when the value changes, which lets the view show the
            // promo once the background request finishes.
            set => Set(() => ShowProPromo, ref showProPromo, value);
        }

        /// <summary>
        /// show stocks promo.
        /// </summary>
        public bool ShowStocksPromo
        {
            get => showStocksPromo;
            set => Set(() => ShowStocksPromo, ref showStocksPromo, value);
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor of the change log dialog view model.
        /// </summary>
        /// <param name="unityContainer">Unity container instance.</param>
        public ChangeLogDialogViewModel(IUnityContainer unityContainer)
        {
            UnityContainer = unityContainer;

            CmdRedeemProPromo = new RelayCommand(() => Redeem("pro"));
            CmdRedeemStocksPromo = new RelayCommand(() => Redeem("stocks"));

            // Not awaited: the constructor returns at once and the requests finish later.
            SendWebRequests();
        }
        #endregion

        #region Private methods

        private async void SendWebRequests()
        {
            // Exceptions from the setting query, store check, request or JSON parsing are caught
            // below and logged, leaving any promo not yet switched on hidden.
            try
            {
                // send web request to grab settings url for redeeming promo code
                if (KeyValueSettingQuery.GetSettingValue("RedeemedPromoCode") == "false"
                    && StoreService.HasLicensedProductIDs(new string[] { "FeaturePack1", "ProVersion" }))
                {
                    // Sent only when the stored flag is exactly the string "false" and the user
                    // holds a licence for one of the listed IDs; any other value skips it.
                    RestClient client = new RestClient(EnvironmentConstants.ApiUrl + "/WidgetLauncher/Custom/v1/Settings/GetValue/ProPromoUrl");

                    RestRequest request = new RestRequest(Method.GET);
                    // RestSharp reads this in milliseconds, so the request waits up to 40 seconds.
                    request.Timeout = 40000;

                    request.AddHeader("Ocp-Apim-Subscription-Key", "YOUR_SUBSCRIPTION_KEY");
                    var httpResponse = await client.ExecuteAsync(request);

                    // Any other status leaves proPromoUrl at its initial value and ShowProPromo
                    // false.
                    if (httpResponse.StatusCode == HttpStatusCode.OK)
                    {
                        OutgoingSettingsTransaction transaction = JsonConvert.DeserializeObject<OutgoingSettingsTransaction>(httpResponse.Content);
                        // The null-conditional covers a body that deserializes to null; a null or
                        // whitespace URL keeps the promo hidden.
                        proPromoUrl = transaction?.Value;
                        ShowProPromo = !String.IsNullOrWhiteSpace(proPromoUrl);
                    }
                }

                // send web request to grab settings url for redeeming promo code
                if (!ShowProPromo && KeyValueSettingQuery.GetSettingValue("RedeemedPromoCode") == "false"
                    && StoreService.HasLicensedProductIDs(new string[] { "Stocks"}))
                {
                    // Reached only when the pro promo stayed off, so this method switches on at
                    // most one promo; the setting check repeats with the Stocks licence.
                    RestClient client = new RestClient(EnvironmentConstants.ApiUrl + "/WidgetLauncher/Custom/v1/Settings/GetValue/StocksPromoUrl");

                    RestRequest request = new RestRequest(Method.GET);
                    request.Timeout = 40000;

                    request.AddHeader("Ocp-Apim-Subscription-Key", "YOUR_SUBSCRIPTION_KEY");
                    var httpResponse = await client.ExecuteAsync(request);

                    if (httpResponse.StatusCode == HttpStatusCode.OK)
                    {
                        OutgoingSettingsTransaction transaction = JsonConvert.DeserializeObject<OutgoingSettingsTransaction>(httpResponse.Content);
                        stocksPromoUrl = transaction?.Value;
                        ShowStocksPromo = !String.IsNullOrWhiteSpace(stocksPromoUrl);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogService.LogException(nameof(ChangeLogDialogViewModel), "SendWebRequests", ex, false);
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Redeem promo codes.
        /// </summary>
        public void Redeem(string type)
        {
            try
            {
                // Any type other than "pro" selects the stocks URL. The launch comes first, so if
                // it throws, the promos stay visible and the setting is not marked redeemed.
                ApplicationService.LaunchUrl(type == "pro" ? proPromoUrl : stocksPromoUrl);
                ShowProPromo = false;
                ShowStocksPromo = false;
                // "true" no longer equals "false", so later instances skip both requests.
                KeyValueSettingQuery.UpdateSetting("RedeemedPromoCode", "true");
            }
            catch (Exception ex)
            {
                ErrorLogService.LogException(nameof(ChangeLogDialogViewModel), "Redeem", ex, false);
            }
        }

        #endregion
    }
}
