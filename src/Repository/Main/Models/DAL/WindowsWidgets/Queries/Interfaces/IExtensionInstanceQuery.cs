using System.Collections.Generic;
using WindowsWidgets.Standard.Core.Models.Repository.Components;

namespace WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Queries.Interfaces
{
    /// <summary>
    /// The saved widget instances.
    /// </summary>
    public interface IExtensionInstanceQuery
    {
        List<ExtensionInstance> GetInstances(bool enabled);
        /// <summary>
        /// Inserts the instance, or replaces the one saved under its Id.
        /// </summary>
        void SaveInstance(ExtensionInstance extensionInstance, bool enabled);
        void DeleteInstance(string id);
    }
}
