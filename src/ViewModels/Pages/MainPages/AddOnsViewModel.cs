using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Unity;
using WindowsWidgets.Standard.Core.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Core.Models.Repository.Interfaces;
using WindowsWidgets.Standard.Core.ViewModels.Pages.Core;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;
using RestSharp;
using Newtonsoft.Json;

namespace WindowsWidgets.Standard.Core.ViewModels.Pages.MainPages
{
    /// <summary>
    /// View model of the add-ons Page.
    /// </summary>
    public class AddOnsViewModel : AcrylicNavigationViewModelBase
    {
        #region Public properties

        /// <summary>
        /// Unity container instance.
        /// </summary>
        public IUnityContainer UnityContainer { get; set; }

        /// <summary>
        /// AddOns hands out the repository's own collection on each read, so changes made there
        /// reach the page without a reset here.
        /// </summary>
        private IAppAddOnManager AppAddOnManager => UnityContainer.Resolve<IAppAddOnManager>();
        private IAddOnRepository AddOnRepository => UnityContainer.Resolve<IAddOnRepository>();
        private IErrorLogService ErrorLogService => UnityContainer.Resolve<IErrorLogService>();

        /// <summary>
        /// Uninstall add-on command.
        /// </summary>
        public ICommand CmdUninstallAddOn { get; set; }

        /// <summary>
        /// Add ons.
        /// </summary>
        public ObservableCollection<IAddOn> AddOns => AddOnRepository.AddOns;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor of the add-ons page.
        /// </summary>
        /// <param name="unityContainer">Unity container instance.</param>
        public AddOnsViewModel(IUnityContainer unityContainer)
        {
            UnityContainer = unityContainer;

            CmdUninstallAddOn = new RelayCommand<IAddOn>(UninstallAddOn);
        }

        #endregion

        /// <summary>
        /// Bound to CmdUninstallAddOn with the add-on as the command parameter. An exception from
        /// RemoveAddOn is written to the error log, and the add-on stays listed.
        /// </summary>
        public async void UninstallAddOn(IAddOn addOn)
        {
            try
            {
                await AppAddOnManager.RemoveAddOn(addOn);
            }
            catch (Exception ex)
            {
                ErrorLogService.LogException(nameof(AddOnsViewModel), nameof(UninstallAddOn), ex, false);
            }
        }
    }
}
