/*
 * Contract for the add-on collection, held as an ObservableCollection. Add-ons are inserted from
 * an AppExtension, a logo and a shadow-copy path, and afterwards deleted, unloaded or reloaded by
 * package family name.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Windows.ApplicationModel.AppExtensions;
using Windows.UI.Xaml.Media.Imaging;
using WindowsWidgets.Standard.Common.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Core.Models.Extension.Interfaces;

namespace WindowsWidgets.Standard.Core.Models.Repository.Interfaces
{
    public interface IAddOnRepository
    {
        ObservableCollection<IAddOn> AddOns { get; set; }

        void Insert(AppExtension extension, BitmapImage logo, string extensionShadowCopyPath);
        void Delete(string packageFamilyName);
        void Unload(string packageFamilyName);
        void Reload(string packageFamilyName);

        /// <summary>
        /// Returns the catalogs of type TCatalog, which must be a class implementing
        /// ICoreExtensionCatalog.
        /// </summary>
        IEnumerable<TCatalog> GetExtensionCatalogs<TCatalog>()
            where TCatalog : class, ICoreExtensionCatalog;
    }
}
