/*
 * Service contract for application startup, shutdown, restart and disk-space checks.
 */
namespace WindowsWidgets.Standard.Core.Models.Core.Interfaces
{
    public interface IApplicationRuntimeService : IService
    {
        void Startup();
        void Shutdown();
        void Restart();
        void CheckDiskSpace();
    }
}
