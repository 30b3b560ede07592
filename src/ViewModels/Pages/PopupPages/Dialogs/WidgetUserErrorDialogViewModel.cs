using GalaSoft.MvvmLight;
using Unity;
using WindowsWidgets.Standard.Core.Models.Repository.Core;
using WindowsWidgets.Standard.Repository.Main.Models.BLL.WIndowsWidgets.Entities.Core;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Contexts.Interfaces;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Queries.Interfaces;
using WindowsWidgets.Standard.Common.Models.Controls.Entities.Dialog;

namespace WindowsWidgets.Standard.Core.ViewModels.Pages.PopupPages.Dialogs
{
    /// <summary>
    /// Widget user error dialog view model.
    /// </summary>
    public class WidgetUserErrorDialogViewModel : WidgetErrorDialogBaseViewModel
    {
        #region Private properties

        private IUnityContainer UnityContainer { get; set; }

        #endregion

        #region Public properties
        
        /// <summary>
        /// Flag indicating to display radio options.
        /// </summary>
        public override bool ShowRadioOptions => false;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor of the widget user error dialog view model.
        /// </summary>
        /// <param name="unityContainer">Unity container instance.</param>
        public WidgetUserErrorDialogViewModel(IUnityContainer unityContainer)
            : base(unityContainer)
        {
            // Kept here because the base class copy is private and not reachable from this class.
            UnityContainer = unityContainer;
        }
        #endregion
    }
}
