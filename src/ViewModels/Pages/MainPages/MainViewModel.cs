/*
 * Drives the main window: it builds the navigation list of pages, each pairing a page name and
 * symbol with a view model resolved from the Unity container, and exposes commands that show, hide
 * or shut down the app and control how widget windows stack. The constructor resolves the dialog
 * view model, subscribes to string messages on the default MVVM Light messenger, fills the
 * navigation list and then starts an update check without waiting for it. String messages toggle
 * the developer page and the loading animation, and the same handler is reused at start-up when
 * developer mode is already on. The update check queries two settings endpoints in turn and raises
 * ImportantUpdate or MandatoryUpdate for binding.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using RestSharp;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Windows.Input;
using Unity;
using WindowsWidgets.Standard.Common.Models.Controls.Entities.NavigationBrowser;
using WindowsWidgets.Standard.Common.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;
using WindowsWidgets.Standard.Core.Models.Core.Api.Custom.Settings;
using WindowsWidgets.Standard.Core.Models.Repository.Interfaces;
using WindowsWidgets.Standard.Core.ViewModels.Controls.Entities.Dialog;
using WindowsWidgets.Standard.Core.ViewModels.Controls.Entities.MasterDetail;
using WindowsWidgets.Standard.Core.ViewModels.Pages.Core;

namespace WindowsWidgets.Standard.Core.ViewModels.Pages.MainPages
{
    public class MainViewModel : AcrylicNavigationViewModelBase
    {
        private ObservableCollection<NavigationBrowserItem> navigationBrowserItems;
        /// <summary>
        /// Both flags start false and are only ever set to true, by CheckMandatoryUpdates; nothing
        /// here resets them.
        /// </summary>
        private bool mandatoryUpdate = false;
        private bool importantUpdate = false;

        private FullDialogViewModel fullDialogViewModel;
        private bool isLoadAnimationEnabled;

        public MainViewModel(IUnityContainer unityContainer)
        {
            UnityContainer = unityContainer;
            FullDialogViewModel = UnityContainer.Resolve<FullDialogViewModel>();

            // Any string sent on the default messenger reaches ProcessMessage; strings that match
            // none of its cases are ignored.
            Messenger.Default.Register<string>(this, (p) => ProcessMessage(p));
            // Initialize creates the collection that ProcessMessage adds to and removes from, so
            // it has to run before any developer-mode message is handled.
            Initialize();

            // Not awaited: the constructor returns while the HTTP requests run, and the flags
            // change later through property notifications.
            CheckMandatoryUpdates();
        }

        private IUnityContainer UnityContainer { get; set; }

        /// <summary>
        /// Each service property calls Resolve on every access, so whether repeated reads return
        /// the same instance depends on the container's registrations.
        /// </summary>
        private IApplicationService ApplicationService => UnityContainer.Resolve<IApplicationService>();
        private IApplicationSettings ApplicationSettings => UnityContainer.Resolve<IApplicationSettings>();
        private IExtensionRepository ExtensionRepository => UnityContainer.Resolve<IExtensionRepository>();
        private IDialogService DialogService => UnityContainer.Resolve<IDialogService>();
        private ILoadingAnimationService LoadingAnimationService => UnityContainer.Resolve<ILoadingAnimationService>();
        private IEnvironmentConstants EnvironmentConstants => UnityContainer.Resolve<IEnvironmentConstants>();
        private IErrorLogService ErrorLogService => UnityContainer.Resolve<IErrorLogService>();


        /// <summary>
        /// Expression-bodied, so every read of a command property builds a new RelayCommand.
        /// </summary>
        public ICommand CmdShutdownApplication => new RelayCommand(() =>
        {
            ApplicationService.ShutdownApplication();
        });

        public ICommand CmdShowWindow => new RelayCommand(() =>
        {
            ApplicationService.ShowMainWindow();
        });

        public ICommand CmdHideWindow => new RelayCommand(() =>
        {
            ApplicationService.HideMainWindow();
            // Cleared after hiding, so the first hide marks the first run as over.
            ApplicationSettings.IsFirstRun = false;
        });

        public ICommand CmdShowAllWidgets => new RelayCommand(() =>
        {
            // When widgets are already set always-on-top, this command does nothing.
            if (!ApplicationSettings.WidgetsOnTop)
            {
                ExtensionRepository.SetAllWindowForeground();
            }
        });

        public ICommand CmdWidgetsAlwaysOnTop => new RelayCommand(() =>
        {
            // Toggles first and then passes the new value, so the repository follows the stored
            // setting; for example, false becomes true and the windows are asked to become
            // topmost.
            ApplicationSettings.WidgetsOnTop = !ApplicationSettings.WidgetsOnTop;
            ExtensionRepository.SetAllWindowTopMost(ApplicationSettings.WidgetsOnTop);
        });

        /// <summary>
        /// Resolves to Home, the first item added by Initialize; it is computed on each read from
        /// the list, so an added Develop item doesn't change it.
        /// </summary>
        public NavigationBrowserItem SelectedMenuItem => NavigationBrowserItems.FirstOrDefault();

        /// <summary>
        /// Kept outside NavigationBrowserItems and rebuilt on every read, resolving
        /// SettingsViewModel again each time.
        /// </summary>
        public NavigationBrowserItem SettingsBrowserItem => new NavigationBrowserItem
        {
            Tag = "Settings",
            Page = "SettingsPage",
            Symbol = "Settings",
            ViewModel = UnityContainer.Resolve<SettingsViewModel>()
        };

        public ObservableCollection<NavigationBrowserItem> NavigationBrowserItems
        {
            get { return navigationBrowserItems; }
            set { Set(() => NavigationBrowserItems, ref navigationBrowserItems, value); }
        }

        public bool MandatoryUpdate
        {
            get { return mandatoryUpdate; }
            set { Set(() => MandatoryUpdate, ref mandatoryUpdate, value); }
        }

        public bool ImportantUpdate
        {
            get { return importantUpdate; }
            set { Set(() => ImportantUpdate, ref importantUpdate, value); }
        }

        public FullDialogViewModel FullDialogViewModel
        {
            get { return fullDialogViewModel; }
            set { Set(() => FullDialogViewModel, ref fullDialogViewModel, value); }
        }

        public bool IsLoadAnimationEnabled 
        { 
            get => isLoadAnimationEnabled; 
            set => Set(() => IsLoadAnimationEnabled, ref isLoadAnimationEnabled, value); 
        }

        /// <summary>
        /// Fills the navigation list with four fixed pages in display order, then adds the
        /// developer page when the setting is on.
        /// </summary>
        void Initialize()
        {
            NavigationBrowserItems = new ObservableCollection<NavigationBrowserItem>
            {
                new NavigationBrowserItem
                {
                    Tag = "Home",
                    Page = "WidgetPage",
                    Symbol = "Home",
                    ViewModel = UnityContainer.Resolve<EntityToolboxViewModel<WidgetDetailViewModel, IWidgetExtensionCatalog>>()
                },
                new NavigationBrowserItem
                {
                    Tag = "Skins",
                    Page = "SkinPage",
                    Symbol = "Pictures",
                    ViewModel = UnityContainer.Resolve<EntityToolboxViewModel<SkinDetailViewModel, ISkinExtensionCatalog>>()
                },
                new NavigationBrowserItem
                {
                    Tag = "Extensions",
                    Page = "AddOnsPage",
                    Symbol = "ImportAll",
                    ViewModel = UnityContainer.Resolve<AddOnsViewModel>()
                },
                new NavigationBrowserItem
                {
                    Tag = "Featured",
                    Page = "FeaturedPage",
                    Symbol = "OutlineStar",
                    ViewModel = UnityContainer.Resolve<FeaturedViewModel>()
                }
            };

            // Calls the message handler directly, so start-up and a later DeveloperModeOn()
            // message add the same Develop item at the end of the list.
            if (ApplicationSettings.IsDeveloperMode)
            {
                ProcessMessage("DeveloperModeOn()");
            }
        }

        /// <summary>
        /// Asks the settings API two yes/no questions for this package version; each URL is the API
        /// base plus a settings key with the version appended, so version X gives
        /// .../GetValue/UpdateNotificationFor_vX. Only a value of exactly "true" sets a flag, since
        /// string equality is case-sensitive and "True" fails; a non-OK status, a null result or
        /// any other value leaves the flag as it was.
        /// </summary>
        public async void CheckMandatoryUpdates()
        {
            try
            {
                var client = new RestClient(EnvironmentConstants.SettingsApiUrl + "/WidgetLauncher/Custom/v1/Settings/GetValue/UpdateNotificationFor_v" + EnvironmentConstants.PackageVersion);               
                var request = new RestRequest(Method.GET);

                request.AddHeader("Ocp-Apim-Subscription-Key", "YOUR_SUBSCRIPTION_KEY");               
                IRestResponse response = await client.ExecuteAsync(request);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var result = JsonConvert.DeserializeObject<OutgoingSettingsTransaction>(response.Content);

                    // An important-update notice wins: returning here skips the mandatory check,
                    // so a single call never sets both flags.
                    if (result?.Value == "true")
                    {
                        ImportantUpdate = true;
                        return;
                    }
                }

                // Reached when the first response was not OK or its value wasn't "true".
                var client2 = new RestClient(EnvironmentConstants.SettingsApiUrl + "/WidgetLauncher/Custom/v1/Settings/GetValue/MandatoryUpdateFor_v" + EnvironmentConstants.PackageVersion);
                var request2 = new RestRequest(Method.GET);
                request2.AddHeader("Ocp-Apim-Subscription-Key", "YOUR_SUBSCRIPTION_KEY");
                IRestResponse response2 = await client2.ExecuteAsync(request2);

                if (response2.StatusCode == HttpStatusCode.OK)
                {
                    var result = JsonConvert.DeserializeObject<OutgoingSettingsTransaction>(response2.Content);

                    if (result?.Value == "true")
                    {
                        MandatoryUpdate = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception thrown in the try block, for example from JSON parsing, is logged
                // and swallowed, leaving flags that were already set unchanged.
                ErrorLogService.LogException("Error", "NotificationService.CheckMandatoryUpdates", ex, false);
            }
        }

        /// <summary>
        /// Each case string ends in "()" and must match exactly.
        /// </summary>
        public void ProcessMessage(string p)
        {
            switch (p)
            {
                case "DeveloperModeOn()":
                    NavigationBrowserItems.Add(new NavigationBrowserItem
                    {
                        Tag = "Develop",
                        Page = "DeveloperPage",
                        Symbol = "Keyboard",
                        ViewModel = UnityContainer.Resolve<DeveloperViewModel>()
                    });
                    break;
                case "DeveloperModeOff()":
                    // If no Develop item exists, FirstOrDefault yields null and Remove finds
                    // nothing to remove, so the list stays unchanged.
                    var itemToRemove = NavigationBrowserItems.FirstOrDefault(b => b.Tag == "Develop");
                    NavigationBrowserItems.Remove(itemToRemove);
                    break;
                case "LoadingOn()":
                    // Set already notifies when the value changes; the explicit call raises the
                    // notification again even when the value was unchanged.
                    IsLoadAnimationEnabled = true;
                    RaisePropertyChanged("IsLoadAnimationEnabled");
                    break;
                case "LoadingOff()":
                    IsLoadAnimationEnabled = false;
                    RaisePropertyChanged("IsLoadAnimationEnabled");
                    break;
            }
        }
    }
}
