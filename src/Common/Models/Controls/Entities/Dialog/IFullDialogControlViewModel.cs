namespace WindowsWidgets.Standard.Common.Models.Controls.Entities.Dialog
{
    /// <summary>
    /// Marks a view model that a full dialog can show.
    /// </summary>
    public interface IFullDialogControlViewModel
    {
    }
}
