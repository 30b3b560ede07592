/*
 * Backs the developer info dialog: the constructor fires an unawaited request for a page URL, and
 * the Learn more command opens whatever URL is stored when it is pressed. The two methods share
 * only developerInfoUrl, so pressing the command before the request finishes, or after it fails,
 * launches the field's initial value.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Net;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Unity;
using WindowsWidgets.Standard.Core.Models.Core.Api.Custom.Settings;
using WindowsWidgets.Standard.Common.Models.Controls.Entities.Dialog;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;

namespace WindowsWidgets.Standard.Core.ViewModels.Pages.PopupPages.Dialogs
{
    /// <summary>
    /// Developer info dialog view model.
    /// </summary>
    public class DeveloperInfoDialogViewModel : ViewModelBase, IFullDialogControlViewModel
    {
        #region Private fields

        /// <summary>
        /// Overwritten only after an OK response; it becomes null if the body deserializes to null.
        /// </summary>
        private string developerInfoUrl = "";

        #endregion

        #region Private properties

        private IUnityContainer UnityContainer { get; set; }

        private IErrorLogService ErrorLogService => UnityContainer.Resolve<IErrorLogService>();
        private IApplicationService ApplicationService => UnityContainer.Resolve<IApplicationService>();
        private IEnvironmentConstants EnvironmentConstants => UnityContainer.Resolve<IEnvironmentConstants>();

        #endregion

        #region Public properties

        /// <summary>
        /// Learn more command.
        /// </summary>
        public ICommand CmdLearnMore { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor of the developer info dialog view model.
        /// </summary>
        /// <param name="unityContainer">Unity container instance.</param>
        public DeveloperInfoDialogViewModel(IUnityContainer unityContainer)
        {
            UnityContainer = unityContainer;

            CmdLearnMore = new RelayCommand(LearnMore);

            // Not awaited, so the constructor returns before the URL is known.
            SendWebRequests();
        }
        #endregion

        #region Private methods

        private async void SendWebRequests()
        {
            try
            {
                // The settings endpoint is picked by its last path segment, the same request shape
                // the change log dialog uses for its promo URLs.
                RestClient client = new RestClient(EnvironmentConstants.ApiUrl + "/WidgetLauncher/Custom/v1/Settings/GetValue/DeveloperInfoPageUrl");

                RestRequest request = new RestRequest(Method.GET);

                request.AddHeader("Ocp-Apim-Subscription-Key", "YOUR_SUBSCRIPTION_KEY");
                var httpResponse = await client.ExecuteAsync(request);

                // A non-OK status leaves the URL unchanged; exceptions from the request or JSON
                // parsing go to the error log instead of reaching the caller.
                if (httpResponse.StatusCode == HttpStatusCode.OK)
                {
                    OutgoingSettingsTransaction transaction = JsonConvert.DeserializeObject<OutgoingSettingsTransaction>(httpResponse.Content);
                    developerInfoUrl = transaction?.Value;
                }
            }
            catch (Exception ex)
            {
                ErrorLogService.LogException(nameof(DeveloperInfoDialogViewModel), "SendWebRequests", ex, false);
            }
        }

        /// <summary>
        /// Learn More method.
        /// </summary>
        private void LearnMore()
        {
            try
            {
                // Errors from launching are logged rather than passed on to the view.
                ApplicationService.LaunchUrl(developerInfoUrl);
            }
            catch (Exception ex)
            {
                ErrorLogService.LogException(nameof(DeveloperInfoDialogViewModel), "LearnMore", ex, false);
            }
        }

        #endregion
    }
}
