using System;
using System.Threading.Tasks;
using WindowsWidgets.Standard.Common.Models.Controls.Entities.Dialog;
using WindowsWidgets.Standard.Common.Models.Core.Enumerators;

namespace WindowsWidgets.Standard.Common.Models.Services.Interfaces
{
    /// <summary>
    /// Opens the app's full dialog, one at a time; each dialog's task completes when it is closed.
    /// </summary>
    public interface IDialogService
    {
        /// <summary>
        /// Raised with the title, the page name, the control view model and the buttons to show.
        /// </summary>
        event Action<string, string, IFullDialogControlViewModel, MessageButton> DialogOpened;
        /// <summary>
        /// Completes with true when the dialog is confirmed.
        /// </summary>
        Task<bool> ShowMessageAsync(string title, string message, MessageButton messageButton);
        Task ShowCustomDialogAsync(string pageName, IFullDialogControlViewModel controlViewModel);
        void CloseDialog(bool isConfirmed);
    }
}
