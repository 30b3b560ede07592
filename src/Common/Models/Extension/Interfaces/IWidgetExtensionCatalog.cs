namespace WindowsWidgets.Standard.Common.Models.Extension.Interfaces
{
    /// <summary>
    /// A widget that an add-on package provides.
    /// </summary>
    public interface IWidgetExtensionCatalog : ICoreExtensionCatalog
    {
    }
}
