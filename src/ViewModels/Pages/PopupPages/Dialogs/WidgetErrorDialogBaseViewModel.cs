/*
 * Abstract base for widget error dialogs: it holds the validation results to show and derives a
 * list of distinct error messages from them, while subclasses decide whether radio options appear.
 */
using GalaSoft.MvvmLight;
using System.Collections.Generic;
using System.Linq;
using Unity;
using WindowsWidgets.Standard.Core.Models.Repository.Core;
using WindowsWidgets.Standard.Repository.Main.Models.BLL.WIndowsWidgets.Entities.Core;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Contexts.Interfaces;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Queries.Interfaces;
using WindowsWidgets.Standard.Common.Models.Controls.Entities.Dialog;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;

namespace WindowsWidgets.Standard.Core.ViewModels.Pages.PopupPages.Dialogs
{
    /// <summary>
    /// Widget error dialog base view model.
    /// </summary>
    public abstract class WidgetErrorDialogBaseViewModel : ViewModelBase, IFullDialogControlViewModel
    {
        #region Public properties

        /// <summary>
        /// Validated outputs.
        /// </summary>
        public List<ValidatedOutput> ValidatedOutputs { get; set; }

        /// <summary>
        /// Flag indicating to display radio options.
        /// </summary>
        public abstract bool ShowRadioOptions { get; }

        /// <summary>
        /// Error messages.
        /// </summary>
        public List<string> ErrorMessages
        {
            get
            {
                // Pairs each output with each of its messages, keeps the pairs whose output has
                // IsError, then groups by text so each message appears once. Example: A (error,
                // "x","y"), B (error, "x") and C (no error, "z") give "x","y". This throws if
                // ValidatedOutputs or any output's Messages is still null.
                return ValidatedOutputs
                    .SelectMany(valid => valid.Messages, (valid, errorMsg) => new { valid, errorMsg })
                    .Where(a => a.valid.IsError)
                    .GroupBy(a => a.errorMsg, a => a.errorMsg)
                    .Select(g => g.Key)
                    .ToList();
            }
        }

        #endregion

        #region Private properties

        private IUnityContainer UnityContainer { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor of the widget error dialog base view model.
        /// </summary>
        /// <param name="unityContainer">Unity container instance.</param>
        public WidgetErrorDialogBaseViewModel(IUnityContainer unityContainer)
        {
            UnityContainer = unityContainer;
        }
        #endregion
    }
}
