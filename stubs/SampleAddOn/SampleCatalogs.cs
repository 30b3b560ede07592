// A sample add-on package, installed by copying its DLL into a subfolder of WIDGETS_ADDONS_PATH:
// one widget catalog and one skin catalog.
using System;
using WindowsWidgets.Standard.Common.Models.Extension.Interfaces;

namespace SampleAddOn
{
    public class SampleClockWidget : IWidgetExtensionCatalog
    {
        public Guid Id => new Guid("5f0c8a57-3c55-4d1e-9a44-0b6c0d2f7a11");

        public string DisplayName => "Sample Clock";
    }

    public class SampleDarkSkin : ISkinExtensionCatalog
    {
        public Guid Id => new Guid("a3d1f9e2-7b6c-4e85-8f10-2c9b5e4d6a22");

        public string DisplayName => "Sample Dark";
    }
}
