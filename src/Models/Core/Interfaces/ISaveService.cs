using System.Threading.Tasks;
using WindowsWidgets.Standard.Repository.Main.Models.BLL.WindowsWidgets.Entities;

namespace WindowsWidgets.Standard.Core.Models.Core.Interfaces
{
    public interface ISaveService
    {
        void ExecuteLoad();
        void LoadEnabled();
        void LoadDisabled();
        /// <summary>
        /// Only saving is awaitable; every load method runs synchronously.
        /// </summary>
        Task ExecuteSave();
        void LoadSingle(ExtensionInstance extensionInstance);
    }
}
