/*
 * Event data that pairs a widget extension with a message and the exception raised for it. All
 * three values are set once in the constructor, because their setters are private.
 */
using CSS.WidgetExtension.Core;
using System;

namespace WindowsWidgets.Standard.Core.Models.Extension
{
    public class ExtensionErrorEventArgs : EventArgs
    {
        public ExtensionErrorEventArgs(IWidgetExtension extension, string message, Exception exception)
        {
            Extension = extension;
            Message = message;
            Exception = exception;
        }

        public IWidgetExtension Extension { get; private set; }
        public string Message { get; private set; }
        public Exception Exception { get; private set; }
    }
}
