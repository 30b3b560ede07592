/*
 * Backs one donation option. Setting a non-blank product id fetches its price and enabled state
 * from the store service and refreshes the caption. The donate command closes the open dialog as
 * confirmed and then starts the purchase. Both services are looked up in the Unity container on
 * each access.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Windows.Input;
using Unity;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;

namespace WindowsWidgets.Standard.Core.Models.Pages.PopupPages.Dialogs.Donate
{
    public class DonateButton : ViewModelBase
    {
        #region Private Data Members

        private Boolean isEnabled;

        private String displayPrice;

        private String productId;

        #endregion

        public DonateButton(IUnityContainer unityContainer, String productId)
        {
            UnityContainer = unityContainer;
            CmdDonate = new RelayCommand(Donate);
            // This must come after the UnityContainer assignment, because the ProductId setter
            // resolves the store service through the container.
            ProductId = productId;
        }

        private IUnityContainer UnityContainer { get; set; }

        private IStoreService StoreService => UnityContainer.Resolve<IStoreService>();

        private IDialogService DialogService => UnityContainer.Resolve<IDialogService>();

        #region Command Properties

        public ICommand CmdDonate { get; set; }
        #endregion

        #region Public Properties
        /// <summary>
        /// This property raises no change event, so DisplayText reflects it only after the next
        /// non-blank ProductId is assigned.
        /// </summary>
        public Boolean IsMonthlySubscription { get; set; }

        public Boolean IsEnabled 
        { 
            get => isEnabled; 
            set => Set(() => IsEnabled, ref isEnabled, value); 
        }

        public String DisplayPrice 
        {
            get => displayPrice; 
            set => Set(() => DisplayPrice, ref displayPrice, value); 
        }

        public String ProductId
        {
            get => productId; 
            set
            {
                Set(() => ProductId, ref productId, value); 

                if (!String.IsNullOrWhiteSpace(value))
                {
                    DisplayPrice = StoreService.GetPrice(value);
                    IsEnabled = StoreService.IsLicensedProductID(value);
                    // DisplayText is computed, so it has to be announced by name. A null or blank
                    // id skips the lookups and leaves the price, enabled state and caption as they
                    // were.
                    RaisePropertyChanged("DisplayText");
                }
            }
        } 
        
        /// <summary>
        /// With IsMonthlySubscription true and DisplayPrice "1.99", this gives "Donate Monthly
        /// 1.99"; when it is false, the result is "Donate 1.99".
        /// </summary>
        public String DisplayText => $"Donate{(IsMonthlySubscription ? " Monthly" : "")} {DisplayPrice}";

        #endregion


        private void Donate()
        {
            DialogService.CloseDialog(true);
            StoreService.Purchase(productId);
        }
    }
}
