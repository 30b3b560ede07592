namespace WindowsWidgets.Standard.Common.Models.Extension.Core
{
    /// <summary>
    /// A skin's settings; it holds none yet.
    /// </summary>
    public class SkinSettings
    {
    }
}
