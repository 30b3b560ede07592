using System;

namespace WindowsWidgets.Standard.Repository.Azure.Models
{
    /// <summary>
    /// One featured item of the widget store, shown from StartDate up to EndDate.
    /// </summary>
    public class WidgetStoreFeatured
    {
        public string Name { get; set; }
        public FeatureType FeatureType { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
