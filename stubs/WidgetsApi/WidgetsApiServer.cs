// Local replacement for the two web APIs that the app reads, the settings values and the widget
// store's tables, bound to 127.0.0.1:
//   GET /WidgetLauncher/Custom/v1/Settings/GetValue/{alias}: {"SettingAlias", "Value"} from the
//       object alias -> text in DATA_FOLDER/settings.json, else 404;
//   GET /tables/{Name}: the JSON array in DATA_FOLDER/tables/{Name}.json, else 404.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace WidgetsApi
{
    public class WidgetsApiServer : IDisposable
    {
        private const string SettingsPath = "/WidgetLauncher/Custom/v1/Settings/GetValue/";

        private readonly HttpListener listener = new HttpListener();

        private readonly string dataFolder;

        public WidgetsApiServer(int port, string dataFolder)
        {
            this.dataFolder = dataFolder;
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Task.Run(Serve);
        }

        public void Dispose() => listener.Close();

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                try
                {
                    var (status, body) = Answer(context.Request.Url.AbsolutePath);
                    var bytes = Encoding.UTF8.GetBytes(body);
                    context.Response.StatusCode = status;
                    context.Response.ContentType = "application/json";
                    await context.Response.OutputStream.WriteAsync(bytes);
                    context.Response.Close();
                }
                catch (Exception)
                {
                    // One request that fails, such as a data file that does not parse, is dropped;
                    // the server goes on with the next.
                    context.Response.Abort();
                }
            }
        }

        private (int, string) Answer(string path)
        {
            if (path.StartsWith(SettingsPath))
            {
                var alias = Uri.UnescapeDataString(path.Substring(SettingsPath.Length));
                var file = Path.Combine(dataFolder, "settings.json");
                var settings = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
                return settings.TryGetValue(alias, out var value) ? (200, JsonSerializer.Serialize(new { SettingAlias = alias, Value = value })) : (404, "");
            }
            if (path.StartsWith("/tables/"))
            {
                var file = Path.Combine(dataFolder, "tables", Path.GetFileName(path) + ".json");
                return File.Exists(file) ? (200, File.ReadAllText(file)) : (404, "");
            }
            return (404, "");
        }
    }
}
