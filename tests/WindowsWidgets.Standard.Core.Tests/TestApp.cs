using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading.Tasks;
using Unity;
using WidgetsApi;
using WindowsWidgets.Standard.Common.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;
using WindowsWidgets.Standard.Core.Models.Extension;
using WindowsWidgets.Standard.Core.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Core.Models.Services;
using WindowsWidgets.Standard.Core.ViewModels.Controls.Entities.Dialog;
using WindowsWidgets.Standard.Core.ViewModels.Controls.Entities.MasterDetail;
using WindowsWidgets.Standard.Core.ViewModels.Pages.MainPages;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Contexts.Interfaces;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Queries.Interfaces;
using Xunit;

namespace WindowsWidgets.Standard.Core.Tests
{
    /// <summary>
    /// Starts WidgetApp as the host does, on a data folder of its own, with the web API settings
    /// pointed at this machine.
    /// </summary>
    static class TestApp
    {
        static readonly string ApiData = NewFolder();

        /// <summary>
        /// The local replacement of the web APIs, on a free loopback port.
        /// </summary>
        static readonly Lazy<string> ApiUrl = new Lazy<string>(() =>
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            new WidgetsApiServer(port, ApiData);
            return "http://127.0.0.1:" + port;
        });

        /// <summary>
        /// Sets what the web APIs answer: the settings values and the featured rows.
        /// </summary>
        public static void Serve(object settings, object featured = null)
        {
            // Each file is written beside and moved into place, so a request still running from
            // the last start never reads it half written.
            void Write(string file, object value)
            {
                File.WriteAllText(file + ".new", JsonSerializer.Serialize(value));
                File.Move(file + ".new", file, true);
            }
            Directory.CreateDirectory(Path.Combine(ApiData, "tables"));
            Write(Path.Combine(ApiData, "settings.json"), settings);
            Write(Path.Combine(ApiData, "tables", "WidgetStoreFeatured.json"), featured ?? new object[0]);
        }

        public static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "widgets-tests", Guid.NewGuid().ToString())).FullName;

        /// <summary>
        /// Installs the sample add-on as the package SampleAddOn in the data path's add-ons folder.
        /// </summary>
        public static string Install(string dataPath)
        {
            var package = Directory.CreateDirectory(Path.Combine(dataPath, "AddOns", "SampleAddOn")).FullName;
            File.Copy(Path.Combine(AppContext.BaseDirectory, "SampleAddOn.dll"), Path.Combine(package, "SampleAddOn.dll"));
            return package;
        }

        public static WidgetApp Start(string dataPath = null, string apiUrl = null)
        {
            dataPath = dataPath ?? NewFolder();
            Environment.SetEnvironmentVariable("WIDGETS_DATA_PATH", dataPath);
            Environment.SetEnvironmentVariable("WIDGETS_ADDONS_PATH", Path.Combine(dataPath, "AddOns"));
            foreach (var setting in new[] { "WIDGETS_API_URL", "WIDGETS_SETTINGS_API_URL", "WIDGETS_AZURE_URL" })
            {
                Environment.SetEnvironmentVariable(setting, apiUrl ?? ApiUrl.Value);
            }
            var app = new WidgetApp();
            app.Start();
            return app;
        }

        public static T Resolve<T>(this WidgetApp app) => app.UnityContainer.Resolve<T>();

        public static EntityToolboxViewModel<WidgetDetailViewModel, IWidgetExtensionCatalog> Home(this WidgetApp app)
            => (EntityToolboxViewModel<WidgetDetailViewModel, IWidgetExtensionCatalog>)app.MainViewModel.NavigationBrowserItems[0].ViewModel;

        public static EntityToolboxViewModel<SkinDetailViewModel, ISkinExtensionCatalog> Skins(this WidgetApp app)
            => (EntityToolboxViewModel<SkinDetailViewModel, ISkinExtensionCatalog>)app.MainViewModel.NavigationBrowserItems[1].ViewModel;

        public static AddOnsViewModel Extensions(this WidgetApp app) => (AddOnsViewModel)app.MainViewModel.NavigationBrowserItems[2].ViewModel;

        public static Dictionary<Guid, ExtensionController.WidgetWindow> Windows(this WidgetApp app) => ((ExtensionController)app.Resolve<IExtensionController>()).Windows;

        public static IExtensionInstanceQuery Saved(this WidgetApp app) => app.Resolve<IWidgetRepository>().GetQuery<IExtensionInstanceQuery>();

        public static FullDialogViewModel Dialog(this WidgetApp app) => app.MainViewModel.FullDialogViewModel;

        public static SettingsViewModel Settings(this WidgetApp app) => (SettingsViewModel)app.MainViewModel.SettingsBrowserItem.ViewModel;

        public static string ShellRequest(this WidgetApp app) => ((ApplicationService)app.Resolve<IApplicationService>()).LastRequest;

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
