// Stand-in for the Windows shell and the app lifecycle (the main window, shut down, restart, links
// and mails): it opens nothing, but writes each request as one line to the console and keeps the
// last one.
using System;
using System.Threading.Tasks;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;

namespace WindowsWidgets.Standard.Core.Models.Services
{
    public class ApplicationService : IApplicationService
    {
        public string LastRequest { get; private set; }

        public void ShowMainWindow() => Request("show the main window");

        public void HideMainWindow() => Request("hide the main window");

        public void ShutdownApplication() => Request("shut down");

        public void RestartApplication() => Request("restart");

        public void LaunchUrl(string url) => Request("open " + url);

        public Task LaunchSendEmail(string address, string subject, string body)
        {
            Request($"mail {address}: {subject}");
            return Task.CompletedTask;
        }

        private void Request(string request)
        {
            LastRequest = request;
            Console.WriteLine("Shell: " + request);
        }
    }
}
