namespace WindowsWidgets.Standard.Common.Models.Services.Interfaces
{
    /// <summary>
    /// The loading animation; the view models resolve it but call no member yet.
    /// </summary>
    public interface ILoadingAnimationService
    {
    }
}
