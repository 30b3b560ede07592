/*
 * Descriptive data for a store item: id, name, several display texts, an add-on flag, and lists of
 * search tags and product ids, all settable.
 */
using System.Collections.Generic;

namespace WindowsWidgets.Standard.Core.Models.Core.Interfaces
{
    public interface IStoreItem
    {
        string Id { get; set; }

        string Name { get; set; }

        string Description { get; set; }

        string SubDescription { get; set; }

        string Tooltip { get; set; }

        string Title { get; set; }

        bool IsAddOn { get; set; }

        List<string> SearchTags { get; set; }

        List<string> ProductIds { get; set; }
    }
}
