/*
 * Sets up the app's dependency container and starts the app. Each service is registered once, so
 * every Resolve of an interface returns the same object, and services that hold the container
 * resolve each other on use. Start then builds the shell view model and begins loading add-ons,
 * with the saved widgets loaded once the add-ons are ready. Finally it starts the thirty-minute
 * timer.
 */
using Unity;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;
using WindowsWidgets.Standard.Core.Models.Core.Interfaces;
using WindowsWidgets.Standard.Core.Models.Extension;
using WindowsWidgets.Standard.Core.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Core.Models.Repository.Core;
using WindowsWidgets.Standard.Core.Models.Repository.Interfaces;
using WindowsWidgets.Standard.Core.Models.Services;
using WindowsWidgets.Standard.Core.ViewModels.Controls.Entities.Dialog;
using WindowsWidgets.Standard.Core.ViewModels.Pages.MainPages;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Contexts.Interfaces;

namespace WindowsWidgets.Standard.Core
{
    /// <summary>
    /// The start: builds the Unity container with one instance of each service, sets the app going
    /// and exposes the shell's view model.
    /// </summary>
    public class WidgetApp
    {
        #region Private Data Members

        /// <summary>
        /// Made here and registered as an instance, so the timer that Start runs is the same object
        /// every ITimerService resolve returns.
        /// </summary>
        private readonly TimerService timerService = new TimerService();

        #endregion

        public WidgetApp()
        {
            UnityContainer = new UnityContainer();
            UnityContainer.RegisterSingleton<IEnvironmentConstants, EnvironmentConstants>();
            UnityContainer.RegisterSingleton<ICommonConstants, CommonConstants>();
            UnityContainer.RegisterSingleton<IErrorLogService, ErrorLogService>();
            UnityContainer.RegisterSingleton<IWidgetRepository, WidgetRepository>();
            UnityContainer.RegisterSingleton<IApplicationSettings, ApplicationSettings>();
            UnityContainer.RegisterSingleton<IDialogService, DialogService>();
            UnityContainer.RegisterInstance<ITimerService>(timerService);
            UnityContainer.RegisterSingleton<IDataRepository, DataRepository>();
            UnityContainer.RegisterSingleton<IAddOnRepository, AddOnRepository>();
            UnityContainer.RegisterSingleton<IAppAddOnManager, AppAddOnManager>();
            UnityContainer.RegisterSingleton<IExtensionController, ExtensionController>();
            UnityContainer.RegisterSingleton<IExtensionRepository, ExtensionRepository>();
            UnityContainer.RegisterSingleton<ISaveRepository, SaveRepository>();
            UnityContainer.RegisterSingleton<ISaveService, SaveService>();
            UnityContainer.RegisterSingleton<IApplicationService, ApplicationService>();
            UnityContainer.RegisterSingleton<IStoreService, StoreService>();
            // A concrete type registered as a singleton, so all resolves share one dialog view
            // model.
            UnityContainer.RegisterSingleton<FullDialogViewModel>();
        }

        public IUnityContainer UnityContainer { get; private set; }

        public MainViewModel MainViewModel { get; private set; }

        /// <summary>
        /// Builds the shell, which opens every dialog, loads the add-ons and then the saved
        /// widgets, and starts the timer.
        /// </summary>
        public void Start()
        {
            // Resolved first, so the shell is built before the saved-widget load can ask the
            // dialog service for an error dialog.
            MainViewModel = UnityContainer.Resolve<MainViewModel>();
            var addOnManager = UnityContainer.Resolve<IAppAddOnManager>();
            // Subscribed before loading starts, so a completion raised during the call below still
            // reaches the handler.
            addOnManager.OnAddOnLoadComplete += () => UnityContainer.Resolve<ISaveService>().ExecuteLoad();
            // Not awaited, so Start returns while the add-ons are still loading.
            addOnManager.InitializeAndEquipAddOnsAsync(null);
            timerService.Start();
        }
    }
}
