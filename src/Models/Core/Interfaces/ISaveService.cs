/*
 * Contract for loading extension instances (all, enabled only, disabled only or a single instance)
 * and saving them asynchronously.
 */
using System.Threading.Tasks;
using WindowsWidgets.Standard.Core.Models.Repository.Components;

namespace WindowsWidgets.Standard.Core.Models.Core.Interfaces
{
    public interface ISaveService
    {
        void ExecuteLoad();
        void LoadEnabled();
        void LoadDisabled();
        Task ExecuteSave();
        void LoadSingle(ExtensionInstance extensionInstance);
    }
}
