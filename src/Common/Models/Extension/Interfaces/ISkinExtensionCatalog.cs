namespace WindowsWidgets.Standard.Common.Models.Extension.Interfaces
{
    /// <summary>
    /// A skin that an add-on package provides.
    /// </summary>
    public interface ISkinExtensionCatalog : ICoreExtensionCatalog
    {
    }
}
