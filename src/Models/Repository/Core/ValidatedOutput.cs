/*
 * Result of checking one extension instance against its skin and widget catalogs. The three inputs
 * are set once at construction. Messages starts as an empty list and IsError starts false, and a
 * validation step can fill them in.
 */
using System;
using System.Collections.Generic;
using WindowsWidgets.Standard.Common.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Core.Models.Repository.Components;

namespace WindowsWidgets.Standard.Core.Models.Repository.Core
{
    public class ValidatedOutput
    {
        public ValidatedOutput(ExtensionInstance extensionInstance, ISkinExtensionCatalog skinExtensionCatalog, IWidgetExtensionCatalog widgetExtensionCatalog)
        {
            ExtensionInstance = extensionInstance;
            SkinExtensionCatalog = skinExtensionCatalog;
            WidgetExtensionCatalog = widgetExtensionCatalog;
            Messages = new List<String>();
            IsError = false;
        }

        public ExtensionInstance ExtensionInstance { get; private set; }

        public ISkinExtensionCatalog SkinExtensionCatalog { get; private set; }

        public IWidgetExtensionCatalog WidgetExtensionCatalog { get; private set; }

        public List<String> Messages { get; set; }

        /// <summary>
        /// IsError is set independently of Messages, so adding a message does not turn it on.
        /// </summary>
        public Boolean IsError { get; set; }
    }
}
