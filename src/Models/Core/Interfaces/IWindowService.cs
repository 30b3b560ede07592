/*
 * Window service with one asynchronous call that opens skin settings for an extension, given its
 * catalogs and optional skin data, and returns a bool.
 */
using System.Threading.Tasks;
using WindowsWidgets.Standard.Common.Models.Extension.Interfaces;

namespace WindowsWidgets.Standard.Core.Models.Core.Interfaces
{
    public interface IWindowService : IService
    {
        Task<bool> ShowSkinSettingsWindow(string extensionIdentifier, IWidgetExtensionCatalog widgetExtensionCatalog, ISkinExtensionCatalog skinExtensionCatalog, string skinData = "");
    }
}
