// Stand-in for Windows' app-extension catalog (Windows.ApplicationModel.AppExtensions): each
// installed add-on package is a subfolder of the add-ons folder (WIDGETS_ADDONS_PATH); the folder's
// name is the package family name and its path the installed location.
namespace Windows.ApplicationModel.AppExtensions
{
    public class AppExtension
    {
        public AppExtension(string installedLocation)
        {
            InstalledLocation = installedLocation;
        }

        public string PackageFamilyName => System.IO.Path.GetFileName(InstalledLocation);

        public string InstalledLocation { get; private set; }
    }
}
