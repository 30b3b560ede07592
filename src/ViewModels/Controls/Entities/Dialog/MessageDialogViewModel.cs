/*
 * Inner view model for a plain message inside the full dialog shell. It exposes a bindable
 * MessageText that raises change notification when set, and it only stores the container it
 * receives.
 */
using GalaSoft.MvvmLight;
using Unity;
using WindowsWidgets.Standard.Common.Models.Controls.Entities.Dialog;

namespace WindowsWidgets.Standard.Core.ViewModels.Controls.Entities.Dialog
{
    public class MessageDialogViewModel : ViewModelBase, IFullDialogControlViewModel
    {
        #region Private Datamembers

        private string messageText;

        #endregion

        public MessageDialogViewModel(IUnityContainer unityContainer)
        {
            UnityContainer = unityContainer;
        }

        private IUnityContainer UnityContainer { get; set; }
        #region Public Properties

        public string MessageText
        {
            get => messageText;
            set => Set(() => MessageText, ref messageText, value);
        }
        #endregion
    }
}
