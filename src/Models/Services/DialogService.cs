/*
 * Shows dialogs one at a time. Each request waits on a one-slot semaphore, makes a fresh
 * completion source, raises DialogOpened for the shell to show the dialog, and awaits
 * CloseDialog's answer before freeing the slot. While a first dialog is open, a second caller
 * waits at the semaphore until CloseDialog completes the first one.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Unity;
using WindowsWidgets.Standard.Common.Models.Controls.Entities.Dialog;
using WindowsWidgets.Standard.Common.Models.Core.Enumerators;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;
using WindowsWidgets.Standard.Core.ViewModels.Controls.Entities.Dialog;

namespace WindowsWidgets.Standard.Core.Models.Services
{
    /// <summary>
    /// Opens the full dialog, one dialog at a time: a dialog asked for while another is open waits
    /// until that one is closed.
    /// </summary>
    public class DialogService : IDialogService
    {
        #region Private Data Members

        private readonly SemaphoreSlim dialogLock = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Replaced for each dialog and never cleared afterwards. With no dialog open, CloseDialog
        /// either does nothing (the field is null) or reaches an already completed source, where
        /// TrySetResult has no effect.
        /// </summary>
        private TaskCompletionSource<bool> dialogClosed;

        #endregion

        public DialogService(IUnityContainer unityContainer)
        {
            UnityContainer = unityContainer;
        }

        private IUnityContainer UnityContainer { get; set; }

        public event Action<string, string, IFullDialogControlViewModel, MessageButton> DialogOpened;

        public Task<bool> ShowMessageAsync(string title, string message, MessageButton messageButton)
            => ShowDialogAsync(title, "MessageDialogUserControl", new MessageDialogViewModel(UnityContainer) { MessageText = message }, messageButton);

        /// <summary>
        /// Uses an empty title and an OK button and drops the answer, so callers can only await the
        /// close.
        /// </summary>
        public Task ShowCustomDialogAsync(string pageName, IFullDialogControlViewModel controlViewModel)
            => ShowDialogAsync("", pageName, controlViewModel, MessageButton.OK);

        /// <summary>
        /// Completes the open dialog's task with the answer.
        /// </summary>
        public void CloseDialog(bool isConfirmed) => dialogClosed?.TrySetResult(isConfirmed);

        private async Task<bool> ShowDialogAsync(string title, string pageName, IFullDialogControlViewModel controlViewModel, MessageButton messageButton)
        {
            await dialogLock.WaitAsync();
            try
            {
                // Made before the event is raised, so a handler that closes the dialog at once
                // completes this dialog.
                dialogClosed = new TaskCompletionSource<bool>();
                DialogOpened?.Invoke(title, pageName, controlViewModel, messageButton);
                return await dialogClosed.Task;
            }
            finally
            {
                // In finally so that a throwing handler still frees the slot for the next dialog.
                dialogLock.Release();
            }
        }
    }
}
