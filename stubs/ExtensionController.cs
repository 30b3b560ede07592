// Stand-in for the widget window host, which shows each launched widget in a window of its own: it
// keeps one window record per launched widget, with its position, top-most and foreground state,
// skin and data; exiting a widget removes its record.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WindowsWidgets.Standard.Common.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Core.Models.Extension.Interfaces;

namespace WindowsWidgets.Standard.Core.Models.Extension
{
    public class ExtensionController : IExtensionController
    {
        public class WidgetWindow
        {
            public IWidgetExtensionCatalog Widget { get; set; }
            public ISkinExtensionCatalog Skin { get; set; }
            public string SkinData { get; set; }
            public string WidgetData { get; set; }
            public int Left { get; set; }
            public int Top { get; set; }
            public bool TopMost { get; set; }
            public bool Foreground { get; set; }
        }

        public Dictionary<Guid, WidgetWindow> Windows { get; } = new Dictionary<Guid, WidgetWindow>();

        /// <summary>
        /// Records the launch without opening a window, unlike the host, which shows each widget in
        /// its own window; isUserLaunched is ignored.
        /// </summary>
        public void LaunchWidget(Guid extensionId, ISkinExtensionCatalog skinExtensionCatalog, IWidgetExtensionCatalog widgetExtensionCatalog, string skinData = "", string widgetData = "", bool isUserLaunched = false)
            => Windows[extensionId] = new WidgetWindow { Widget = widgetExtensionCatalog, Skin = skinExtensionCatalog, SkinData = skinData, WidgetData = widgetData };

        public void ApplySkin(Guid extensionIdentifier, ISkinExtensionCatalog skinExtensionCatalog, string skinData = "")
        {
            Windows[extensionIdentifier].Skin = skinExtensionCatalog;
            Windows[extensionIdentifier].SkinData = skinData;
        }

        public Task<string> GetSaveableData(Guid extensionIdentifier) => Task.FromResult(Windows[extensionIdentifier].WidgetData);

        public Task ExitWidget(Guid extensionIdentifier) => Task.FromResult(Windows.Remove(extensionIdentifier));

        public Task SetWindowTopMost(Guid extensionIdentifier, bool topMost) => Task.FromResult(Windows[extensionIdentifier].TopMost = topMost);

        public Task SetWindowForeground(Guid extensionIdentifier) => Task.FromResult(Windows[extensionIdentifier].Foreground = true);

        public Task SetWindowPosition(Guid extensionIdentifier, int left, int top)
        {
            Windows[extensionIdentifier].Left = left;
            Windows[extensionIdentifier].Top = top;
            return Task.CompletedTask;
        }
    }
}
