namespace WindowsWidgets.Standard.Common.Models.Core.Enumerators
{
    /// <summary>
    /// The buttons that a dialog shows.
    /// </summary>
    public enum MessageButton
    {
        OK,
        OKCancel,
    }
}
