/*
 * Finds add-on packages through the platform's AppExtensionCatalog and hands each one to the
 * add-on repository, which loads its catalogs. Removal runs the other way, through the catalog,
 * then the add-on repository, then the extension repository. Each service is resolved from the
 * Unity container on every use rather than being held. InitializeAndEquipAddOnsAsync has to run
 * first, because it opens the catalog that RemoveAddOn relies on.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Unity;
using Windows.ApplicationModel.AppExtensions;
using Windows.UI.Xaml.Media.Imaging;
using WindowsWidgets.Standard.Common.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;
using WindowsWidgets.Standard.Core.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Core.Models.Repository.Interfaces;

namespace WindowsWidgets.Standard.Core.Models.Extension
{
    /// <summary>
    /// Finds the installed add-on packages, equips the app with them and uninstalls them.
    /// </summary>
    public class AppAddOnManager : IAppAddOnManager
    {
        /// <summary>
        /// Stays null until InitializeAndEquipAddOnsAsync opens it, so RemoveAddOn throws if it is
        /// called earlier.
        /// </summary>
        private AppExtensionCatalog catalog;

        public AppAddOnManager(IUnityContainer unityContainer)
        {
            UnityContainer = unityContainer;
            // Resolves IEnvironmentConstants already in the constructor, so it must be registered
            // before this manager is built; the path is DataPath\ShadowCopies.
            ShadowCopyPath = Path.Combine(EnvironmentConstants.DataPath, "ShadowCopies");
        }

        private IUnityContainer UnityContainer { get; set; }

        private IEnvironmentConstants EnvironmentConstants => UnityContainer.Resolve<IEnvironmentConstants>();

        private IErrorLogService ErrorLogService => UnityContainer.Resolve<IErrorLogService>();

        private IAddOnRepository AddOnRepository => UnityContainer.Resolve<IAddOnRepository>();

        private IExtensionRepository ExtensionRepository => UnityContainer.Resolve<IExtensionRepository>();

        public string ShadowCopyPath { get; set; }

        public event Action OnAddOnLoadComplete;

        /// <summary>
        /// Inserts every installed package into the add-on repository; a package that fails to
        /// load is logged and left out.
        /// </summary>
        public async void InitializeAndEquipAddOnsAsync(object _dispatcher)
        {
            // Because the method is async void, callers cannot await it; OnAddOnLoadComplete is
            // their signal that it has finished.
            catalog = AppExtensionCatalog.Open(EnvironmentConstants.AddOnsPath);
            foreach (var extension in await catalog.FindAllAsync())
            {
                try
                {
                    // The logo is expected at InstalledLocation\Logo.png. If building the image or
                    // inserting the package throws, only that package is skipped and the loop goes
                    // on.
                    AddOnRepository.Insert(extension, new BitmapImage(new Uri(Path.Combine(extension.InstalledLocation, "Logo.png"))), ShadowCopyPath);
                }
                catch (Exception ex)
                {
                    ErrorLogService.LogException(nameof(AppAddOnManager), nameof(InitializeAndEquipAddOnsAsync), ex, false);
                }
            }
            // Raised even when no package was found or every package failed; the ?. skips the call
            // when there are no subscribers.
            OnAddOnLoadComplete?.Invoke();
        }

        /// <summary>
        /// Removes the package, then the add-on and its widgets; false when the package was not
        /// removed.
        /// </summary>
        public async Task<bool> RemoveAddOn(IAddOn addOn)
        {
            // When the platform does not remove the package, the repositories are left untouched.
            if (!await catalog.RequestRemovePackageAsync(addOn.UniqueId))
            {
                return false;
            }
            // Delete finds the add-on with First, so it throws if no add-on has this UniqueId.
            AddOnRepository.Delete(addOn.UniqueId);
            foreach (var widget in addOn.Extensions.OfType<IWidgetExtensionCatalog>())
            {
                // Passes the catalog Id in Guid's default string form, so it matches only saved
                // WidgetCatalogId values written in that same form.
                ExtensionRepository.DeleteInstance(widget.Id.ToString());
            }
            return true;
        }
    }
}
