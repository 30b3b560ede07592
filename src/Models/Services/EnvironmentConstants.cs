/*
 * Gives the assembly version and the app's service addresses and folders. Each value comes from an
 * environment variable when that is set and otherwise from a built-in default. Every property
 * reads the environment again on each get.
 */
using System;
using System.IO;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;

namespace WindowsWidgets.Standard.Core.Models.Services
{
    /// <summary>
    /// The package version, and the addresses and folders read from the environment's settings.
    /// </summary>
    public class EnvironmentConstants : IEnvironmentConstants
    {
        public string PackageVersion => typeof(EnvironmentConstants).Assembly.GetName().Version.ToString();

        public string ApiUrl => Read("WIDGETS_API_URL", "https://widgets-api.example");

        public string SettingsApiUrl => Read("WIDGETS_SETTINGS_API_URL", "https://settings-api.example");

        public string DataPath => Read("WIDGETS_DATA_PATH", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WindowsWidgets"));

        /// <summary>
        /// The default follows DataPath, so setting only WIDGETS_DATA_PATH also moves the add-ons
        /// folder.
        /// </summary>
        public string AddOnsPath => Read("WIDGETS_ADDONS_PATH", Path.Combine(DataPath, "AddOns"));

        private static string Read(string variable, string unsetValue) => Environment.GetEnvironmentVariable(variable) ?? unsetValue;
    }
}
