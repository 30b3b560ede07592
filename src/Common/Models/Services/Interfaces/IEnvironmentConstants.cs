namespace WindowsWidgets.Standard.Common.Models.Services.Interfaces
{
    /// <summary>
    /// The package version, the web API addresses and the app's folders.
    /// </summary>
    public interface IEnvironmentConstants
    {
        string PackageVersion { get; }
        string ApiUrl { get; }
        string SettingsApiUrl { get; }
        string DataPath { get; }
        string AddOnsPath { get; }
    }
}
