/*
 * Possible answers to a message prompt; the default value is None.
 */
namespace WindowsWidgets.Standard.Core.Models.Core.Enumerators
{
    public enum MessageResult
    {
        None,
        OK,
        Cancel,
        Yes,
        No,
        Abort,
        Retry,
        Ignore,
        Close,
    }
}
