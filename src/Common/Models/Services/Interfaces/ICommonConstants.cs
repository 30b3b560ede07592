namespace WindowsWidgets.Standard.Common.Models.Services.Interfaces
{
    /// <summary>
    /// Constants of this build.
    /// </summary>
    public interface ICommonConstants
    {
        bool IsBetaRelease { get; }
    }
}
