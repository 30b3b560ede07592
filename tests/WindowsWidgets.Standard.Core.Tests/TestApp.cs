using System;
using System.IO;
using System.Threading.Tasks;
using Unity;
using WindowsWidgets.Standard.Core.Models.Services;
using WindowsWidgets.Standard.Core.ViewModels.Controls.Entities.Dialog;
using WindowsWidgets.Standard.Core.ViewModels.Pages.MainPages;
using Xunit;

namespace WindowsWidgets.Standard.Core.Tests
{
    /// <summary>
    /// Starts WidgetApp as the host does, on a data folder of its own, with the web API settings
    /// pointed at this machine.
    /// </summary>
    static class TestApp
    {
        public static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "widgets-tests", Guid.NewGuid().ToString())).FullName;

        public static WidgetApp Start(string dataPath = null)
        {
            Environment.SetEnvironmentVariable("WIDGETS_DATA_PATH", dataPath ?? NewFolder());
            foreach (var setting in new[] { "WIDGETS_API_URL", "WIDGETS_SETTINGS_API_URL", "WIDGETS_AZURE_URL" })
            {
                Environment.SetEnvironmentVariable(setting, "http://127.0.0.1:9");
            }
            var app = new WidgetApp();
            app.Start();
            return app;
        }

        public static T Resolve<T>(this WidgetApp app) => app.UnityContainer.Resolve<T>();

        public static FullDialogViewModel Dialog(this WidgetApp app) => app.MainViewModel.FullDialogViewModel;

        public static SettingsViewModel Settings(this WidgetApp app) => (SettingsViewModel)app.MainViewModel.SettingsBrowserItem.ViewModel;

        public static string ShellRequest(this WidgetApp app) => ((ApplicationService)app.Resolve<Common.Models.Services.Interfaces.IApplicationService>()).LastRequest;

        /// <summary>
        /// Waits for what the app finishes in the background.
        /// </summary>
        public static async Task Until(Func<bool> condition)
        {
            for (var i = 0; i < 250 && !condition(); i++)
            {
                await Task.Delay(20);
            }
            Assert.True(condition());
        }
    }
}
