namespace WindowsWidgets.Standard.Common.Models.Controls.Entities.Dialog
{
    /// <summary>
    /// A dialog's content that acts when the dialog is rejected or closed.
    /// </summary>
    public interface IDialogRejectOrClose
    {
        void ClickedReject();
    }
}
