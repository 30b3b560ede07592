/*
 * Control contract for extensions addressed by a Guid. It covers launching a widget from skin and
 * widget catalogs, applying a skin, and reading saveable data. Exiting and changes to window
 * topmost state, foreground and position are asynchronous.
 */
using System;
using System.Threading.Tasks;
using WindowsWidgets.Standard.Common.Models.Extension.Interfaces;

namespace WindowsWidgets.Standard.Core.Models.Extension.Interfaces
{
    public interface IExtensionController
    {
        /// <summary>
        /// skinData and widgetData default to empty strings, and isUserLaunched defaults to false.
        /// </summary>
        void LaunchWidget(Guid extensionId, ISkinExtensionCatalog skinExtensionCatalog, IWidgetExtensionCatalog widgetExtensionCatalog, string skinData = "", string widgetData = "", bool isUserLaunched = false);
        void ApplySkin(Guid extensionIdentifier, ISkinExtensionCatalog skinExtensionCatalog, string skinData = "");
        Task<string> GetSaveableData(Guid extensionIdentifier);
        Task ExitWidget(Guid extensionIdentifier);
        Task SetWindowTopMost(Guid extensionIdentifier, bool topMost);
        Task SetWindowForeground(Guid extensionIdentifier);
        Task SetWindowPosition(Guid extensionIdentifier, int left, int top);
    }
}
