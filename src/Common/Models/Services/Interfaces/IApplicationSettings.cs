/*
 * Four stored boolean toggles, each read and written as a plain property.
 */
namespace WindowsWidgets.Standard.Common.Models.Services.Interfaces
{
    /// <summary>
    /// The app's stored toggles.
    /// </summary>
    public interface IApplicationSettings
    {
        bool IsFirstRun { get; set; }
        bool WidgetsOnTop { get; set; }
        bool IsDeveloperMode { get; set; }
        bool LaunchOnStartup { get; set; }
    }
}
