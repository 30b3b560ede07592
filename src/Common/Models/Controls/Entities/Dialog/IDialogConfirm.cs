namespace WindowsWidgets.Standard.Common.Models.Controls.Entities.Dialog
{
    /// <summary>
    /// A dialog's content that acts when the dialog is confirmed.
    /// </summary>
    public interface IDialogConfirm
    {
        void ClickedConfirm();
    }
}
