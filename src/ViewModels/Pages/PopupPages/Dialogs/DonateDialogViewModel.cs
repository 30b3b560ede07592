/*
 * Backs the donate dialog with fixed title and description texts and two button lists built once
 * in the constructor: four one-off donation buttons and two monthly subscription buttons. Each
 * DonateButton receives the container and a string identifier, and the subscription buttons get
 * IsMonthlySubscription set right after they are created.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Unity;
using WindowsWidgets.Standard.Core.Models.Pages.PopupPages.Dialogs.Donate;
using WindowsWidgets.Standard.Common.Models.Controls.Entities.Dialog;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;

namespace WindowsWidgets.Standard.Core.ViewModels.Pages.PopupPages.Dialogs
{
    /// <summary>
    /// Donate dialog view model.
    /// </summary>
    public class DonateDialogViewModel : ViewModelBase, IFullDialogControlViewModel
    {
        #region Backing fields

        /// <summary>
        /// Created eagerly so Initialize can add to them directly; the setters swap a whole list
        /// and notify the view, while Add on an existing list notifies through ObservableCollection
        /// itself.
        /// </summary>
        private ObservableCollection<DonateButton> donateButtons = new ObservableCollection<DonateButton>();
        private ObservableCollection<DonateButton> donateSubButtons = new ObservableCollection<DonateButton>();

        #endregion

        #region Private properties

        private IUnityContainer UnityContainer { get; set; }

        private IStoreService StoreService => UnityContainer.Resolve<IStoreService>();

        #endregion

        #region Public properties

        /// <summary>
        /// Donate command.
        /// </summary>
        public ICommand CmdDonate { get; set; }

        /// <summary>
        /// Title text.
        /// </summary>
        public string TitleText => "Help us make a better app";

        /// <summary>
        /// Description text.
        /// </summary>
        public string DescriptionText => "This app was made possible through contributions from users like you. If you enjoy using this app and want it to be well maintained, please help us out! \n" +
            "You can donate as many times as you'd like.";


        /// <summary>
        /// Donate buttons.
        /// </summary>
        public ObservableCollection<DonateButton> DonateButtons
        {
            get => donateButtons;
            set => Set(() => DonateButtons, ref donateButtons, value);
        }

        /// <summary>
        /// Donate sub buttons.
        /// </summary>
        public ObservableCollection<DonateButton> DonateSubButtons
        {
            get => donateSubButtons;
            set => Set(() => DonateSubButtons, ref donateSubButtons, value);
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor of the donate dialog view model.
        /// </summary>
        /// <param name="unityContainer">Unity container instance.</param>
        public DonateDialogViewModel(IUnityContainer unityContainer)
        {
            UnityContainer = unityContainer;

            // Fills the lists inside the constructor, before any view binds, so they are complete
            // on first display.
            Initialize();
        }
        #endregion

        private void Initialize()
        {
            // The order of the Add calls sets the item order in each collection; each string is
            // passed to DonateButton unchanged.
            DonateButtons.Add(new DonateButton(UnityContainer, "DonateTwo"));
            DonateButtons.Add(new DonateButton(UnityContainer, "DonateFive"));
            DonateButtons.Add(new DonateButton(UnityContainer, "DonateTen"));
            DonateButtons.Add(new DonateButton(UnityContainer, "DonateTwenty"));
            // The object initializer runs after the DonateButton constructor, so code inside that
            // constructor cannot see the monthly flag.
            DonateSubButtons.Add(new DonateButton(UnityContainer, "DonateTwoMonthly") { IsMonthlySubscription = true });
            DonateSubButtons.Add(new DonateButton(UnityContainer, "DonateFiveMonthly") { IsMonthlySubscription = true });
        }
    }
}
