using GalaSoft.MvvmLight;
using System.Linq;
using Unity;
using WindowsWidgets.Standard.Core.Models.Repository.Core;
using WindowsWidgets.Standard.Repository.Main.Models.BLL.WIndowsWidgets.Entities.Core;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Contexts.Interfaces;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Queries.Interfaces;
using WindowsWidgets.Standard.Common.Models.Controls.Entities.Dialog;

namespace WindowsWidgets.Standard.Core.ViewModels.Pages.PopupPages.Dialogs
{
    /// <summary>
    /// Widget load error dialog view model.
    /// </summary>
    public class WidgetLoadErrorDialogViewModel : WidgetErrorDialogBaseViewModel, IDialogConfirm, IDialogRejectOrClose
    {
        #region Backing fields

        private bool checkedDelete;
        private bool checkedIgnore;
        /// <summary>
        /// Do-nothing starts selected, so confirming without touching the options leaves every
        /// widget in place.
        /// </summary>
        private bool checkedDoNothing = true;

        #endregion

        #region Private properties

        private IUnityContainer UnityContainer { get; set; }

        private IWidgetRepository WidgetRepository => UnityContainer.Resolve<IWidgetRepository>();

        #endregion

        #region Public properties
        
        /// <summary>
        /// Flag indicating to display radio options.
        /// </summary>
        public override bool ShowRadioOptions => true;

        /// <summary>
        /// Flag for delete.
        /// </summary>
        public bool CheckedDelete
        {
            get => checkedDelete;
            set => Set(() => CheckedDelete, ref checkedDelete, value);
        }

        /// <summary>
        /// Flag for ignore next time.
        /// </summary>
        public bool CheckedIgnore
        {
            get => checkedIgnore;
            set => Set(() => CheckedIgnore, ref checkedIgnore, value);
        }

        /// <summary>
        /// Flag indicating action that widget will not be removed.
        /// </summary>
        public bool CheckedDoNothing
        {
            get => checkedDoNothing;
            set => Set(() => CheckedDoNothing, ref checkedDoNothing, value);
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor of the widget load error dialog view model.
        /// </summary>
        /// <param name="unityContainer">Unity container instance.</param>
        public WidgetLoadErrorDialogViewModel(IUnityContainer unityContainer)
            : base(unityContainer)
        {
            UnityContainer = unityContainer;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Confirmed click.
        /// </summary>
        public void ClickedConfirm()
        {
            // Delete is checked first and wins if both flags are true. Only outputs with IsError
            // are touched, and each ExtensionInstance must be an EntityBase or the cast throws.
            if (CheckedDelete)
            {
                foreach (ValidatedOutput valid in ValidatedOutputs.Where(p => p.IsError))
                {
                    WidgetRepository.GetQuery<IExtensionInstanceQuery>()
                        .DeleteInstance(((EntityBase)valid.ExtensionInstance).Id);
                }
            }
            else if (CheckedIgnore)
            {
                // Ignored widgets stay saved, but disabled, so the next start does not load them.
                foreach (ValidatedOutput valid in ValidatedOutputs.Where(p => p.IsError))
                {
                    WidgetRepository.GetQuery<IExtensionInstanceQuery>()
                        .SaveInstance(valid.ExtensionInstance, false);
                }
            }
        }

        /// <summary>
        /// Rejected click.
        /// </summary>
        public void ClickedReject()
        {
        }
        #endregion
    }
}
