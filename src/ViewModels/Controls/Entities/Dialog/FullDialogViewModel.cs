/*
 * Backs a general-purpose dialog shell. When the dialog service raises DialogOpened, OpenDialog
 * loads the page name, inner view model, title and button captions. Both commands route through
 * CloseDialog. CloseDialog first notifies the inner view model if it implements the matching
 * confirm or reject interface, and then has the dialog service close with that result. The
 * DialogOpened subscription is made in the constructor, so the container has to be stored before
 * it.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Windows.Input;
using Unity;
using WindowsWidgets.Standard.Common.Models.Controls.Entities.Dialog;
using WindowsWidgets.Standard.Common.Models.Core.Enumerators;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;
using WindowsWidgets.Standard.Common.Utilities.Extensions;

namespace WindowsWidgets.Standard.Core.ViewModels.Controls.Entities.Dialog
{
    public class FullDialogViewModel : ViewModelBase
    {
        #region Private Data Members

        private string confirmButtonText;

        private string rejectButtonText;

        private string dialogUserControl;

        private IFullDialogControlViewModel controlViewModel;

        private string dialogTitle;
        #endregion
        public FullDialogViewModel(IUnityContainer unityContainer)
        {
            UnityContainer = unityContainer;
            CmdClickedConfirm = new RelayCommand(() => CloseDialog(true));
            CmdClickedReject = new RelayCommand(() => CloseDialog(false));
            // This must follow the container assignment, because DialogService resolves from the
            // container on every access. The handler is attached to whichever instance the
            // container returns at this point.
            DialogService.DialogOpened += OpenDialog;
        }

        private IUnityContainer UnityContainer { get; set; }
        public IDialogService DialogService => UnityContainer.Resolve<IDialogService>();
        #region Command Properties

        public ICommand CmdClickedConfirm { get; set; }
        public ICommand CmdClickedReject { get; set; }
        #endregion

        #region Public Properties

        public string ConfirmButtonText 
        { 
            get => confirmButtonText; 
            set => Set(() => ConfirmButtonText, ref confirmButtonText, value);
        }       

        public string RejectButtonText 
        { 
            get => rejectButtonText; 
            set => Set(() => RejectButtonText, ref rejectButtonText, value);
        }       

        public string DialogUserControl 
        { 
            get => dialogUserControl; 
            set => Set(() => DialogUserControl, ref dialogUserControl, value);
        }    
        
        public IFullDialogControlViewModel ControlViewModel 
        { 
            get => controlViewModel; 
            set => Set(() => ControlViewModel, ref controlViewModel, value);
        } 
        
        public string DialogTitle 
        { 
            get => dialogTitle; 
            set => Set(() => DialogTitle, ref dialogTitle, value);
        }      

        #endregion

        #region Public Methods

        /// <summary>
        /// The parameters match the DialogOpened handler signature. The method only updates
        /// bindable properties, and the view shows the dialog from them.
        /// </summary>
        public void OpenDialog(string title, string pageName, IFullDialogControlViewModel controlViewModel, MessageButton messageButton)
        {
            DialogUserControl = pageName;
            ControlViewModel = controlViewModel;
            DialogTitle = title;
            ConfirmButtonText = messageButton.ToConfirmButton();
            RejectButtonText = messageButton.ToRejectButton();
        }

        public void CloseDialog(bool isConfirmed)
        {

            // The inner view model reacts before the service closes the dialog. An inner view
            // model that implements neither interface is skipped, and the dialog still closes with
            // the given result.
            if (isConfirmed)
            {
                (ControlViewModel as IDialogConfirm)?.ClickedConfirm();
            }
            else
            {
                (ControlViewModel as IDialogRejectOrClose)?.ClickedReject();
            }

            DialogService.CloseDialog(isConfirmed);
        }
        #endregion
    }
}
