/*
 * Record of one widget: its Guid id, the widget and skin identifiers as strings, and saved
 * view-model data.
 */
using System;

namespace WindowsWidgets.Standard.Core.Models.Repository.Core
{
    public class SaveableWidget
    {
        public Guid Id { get; set; }

        public String WidgetGuidIdentifier { get; set; }

        public String SkinGuidIdentifier { get; set; }

        public String WidgetViewModelData { get; set; }
    }
}
