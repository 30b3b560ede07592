using System.Threading.Tasks;

namespace WindowsWidgets.Standard.Common.Models.Services.Interfaces
{
    /// <summary>
    /// The shell and the app lifecycle: the main window, shut down, restart, links and mails.
    /// </summary>
    public interface IApplicationService
    {
        void ShowMainWindow();
        void HideMainWindow();
        void ShutdownApplication();
        void RestartApplication();
        void LaunchUrl(string url);
        Task LaunchSendEmail(string address, string subject, string body);
    }
}
