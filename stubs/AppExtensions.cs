// Stand-in for Windows' app-extension catalog (Windows.ApplicationModel.AppExtensions): each
// installed add-on package is a subfolder of the add-ons folder (WIDGETS_ADDONS_PATH); the folder's
// name is the package family name and its path the installed location. Removing a package deletes
// its folder.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Windows.ApplicationModel.AppExtensions
{
    public class AppExtension
    {
        public AppExtension(string installedLocation)
        {
            InstalledLocation = installedLocation;
        }

        public string PackageFamilyName => Path.GetFileName(InstalledLocation);

        public string InstalledLocation { get; private set; }
    }

    public class AppExtensionCatalog
    {
        private AppExtensionCatalog(string addOnsPath)
        {
            AddOnsPath = addOnsPath;
        }

        private string AddOnsPath { get; set; }

        public static AppExtensionCatalog Open(string addOnsPath) => new AppExtensionCatalog(addOnsPath);

        public Task<IReadOnlyList<AppExtension>> FindAllAsync()
            => Task.FromResult<IReadOnlyList<AppExtension>>(Directory.Exists(AddOnsPath)
                ? Directory.GetDirectories(AddOnsPath).OrderBy(folder => folder).Select(folder => new AppExtension(folder)).ToList()
                : new List<AppExtension>());

        public Task<bool> RequestRemovePackageAsync(string packageFamilyName)
        {
            var folder = Path.Combine(AddOnsPath, packageFamilyName);
            if (!Directory.Exists(folder))
            {
                return Task.FromResult(false);
            }
            Directory.Delete(folder, true);
            return Task.FromResult(true);
        }
    }
}
