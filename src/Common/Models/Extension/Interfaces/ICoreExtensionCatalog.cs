using System;

namespace WindowsWidgets.Standard.Common.Models.Extension.Interfaces
{
    /// <summary>
    /// A catalog entry that an add-on package provides.
    /// </summary>
    public interface ICoreExtensionCatalog
    {
        Guid Id { get; }
        string DisplayName { get; }
    }
}
