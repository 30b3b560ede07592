using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using Windows.ApplicationModel.AppExtensions;
using Windows.UI.Xaml.Media.Imaging;
using WindowsWidgets.Standard.Common.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Core.Models.Extension;
using WindowsWidgets.Standard.Core.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Core.Models.Repository.Interfaces;

namespace WindowsWidgets.Standard.Core.Models.Repository.Core
{
    /// <summary>
    /// The installed add-ons and the catalogs that they bring.
    /// </summary>
    public class AddOnRepository : IAddOnRepository
    {
        public ObservableCollection<IAddOn> AddOns { get; set; } = new ObservableCollection<IAddOn>();

        /// <summary>
        /// Copies the package's DLLs into a folder of their own under the shadow copy path, loads
        /// them and adds the add-on with an instance of each catalog class that they hold.
        /// </summary>
        public void Insert(AppExtension extension, BitmapImage logo, string extensionShadowCopyPath)
        {
            var shadowCopy = Directory.CreateDirectory(Path.Combine(extensionShadowCopyPath, extension.PackageFamilyName, Guid.NewGuid().ToString())).FullName;
            var addOn = new AddOn();
            addOn.Update(extension, logo);
            addOn.Extensions = Directory.GetFiles(extension.InstalledLocation, "*.dll")
                .Select(dll =>
                {
                    var copy = Path.Combine(shadowCopy, Path.GetFileName(dll));
                    File.Copy(dll, copy);
                    return Assembly.LoadFrom(copy);
                })
                .SelectMany(assembly => assembly.GetExportedTypes())
                .Where(type => type.IsClass && !type.IsAbstract && typeof(ICoreExtensionCatalog).IsAssignableFrom(type))
                .Select(type => (ICoreExtensionCatalog)Activator.CreateInstance(type))
                .ToList();
            addOn.Enable();
            addOn.MarkAsLoaded();
            AddOns.Add(addOn);
        }

        public void Delete(string packageFamilyName) => AddOns.Remove(Find(packageFamilyName));

        public void Unload(string packageFamilyName) => Find(packageFamilyName).Unload();

        public void Reload(string packageFamilyName) => Find(packageFamilyName).MarkAsLoaded();

        /// <summary>
        /// The catalogs of type TCatalog of the loaded, enabled add-ons.
        /// </summary>
        public IEnumerable<TCatalog> GetExtensionCatalogs<TCatalog>()
            where TCatalog : class, ICoreExtensionCatalog
            => AddOns.Where(addOn => addOn.Loaded && addOn.Enabled).SelectMany(addOn => addOn.Extensions).OfType<TCatalog>();

        private IAddOn Find(string packageFamilyName) => AddOns.First(addOn => addOn.UniqueId == packageFamilyName);
    }
}
