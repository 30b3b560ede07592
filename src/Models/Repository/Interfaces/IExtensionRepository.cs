/*
 * Instances are inserted from a ValidatedOutput and afterwards addressed by catalog id. Skins go
 * to one instance or to all. Window position, topmost state and foreground are set on every
 * instance at once. Saving, exiting and closing all instances are asynchronous.
 */
using System.Threading.Tasks;
using WindowsWidgets.Standard.Core.Models.Repository.Core;

namespace WindowsWidgets.Standard.Core.Models.Repository.Interfaces
{
    /// <summary>
    /// Holds all information about <see cref="ExtensionInstance"/>s loaded during the program's lifetime.
    /// </summary>
    public interface IExtensionRepository
    {        
        void InsertInstance(ValidatedOutput validatedOutput, bool isUserLaunched);
        void DeleteInstance(string catalogId);
        void ReloadInstance(string catalogId);
        void UnloadInstance(string catalogId);
        /// <summary>
        /// Targets one instance by extension identifier; skinData defaults to an empty string.
        /// </summary>
        void ApplySingleSkin(string extensionIdentifier, string skinCatalogId, string skinData = "");
        void ApplyAllSkin(string skinCatalogId, string skinData = "");

        void SetAllWindowPosition(int left, int top);
        void SetAllWindowTopMost(bool topMost);
        void SetAllWindowForeground();

        Task SaveAllWidget();
        Task ExitAll();
        Task CloseAll();
    }
}
