/*
 * Checks the add-on lifecycle through the Extensions page. Each test makes a fresh data folder,
 * may copy the sample package into its AddOns subfolder with TestApp.Install, and starts the app
 * on it. It then compares the add-on list with the catalog names that the Home and Skins pages
 * show. Toolboxes joins both pages' names into one pair of comma-separated strings, so a single
 * assertion covers both pages.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace WindowsWidgets.Standard.Core.Tests
{
    public class AddOnTests
    {
        /// <summary>
        /// The display names listed on the Home and Skins pages.
        /// </summary>
        static (string, string) Toolboxes(WidgetApp app)
            => (string.Join(",", app.Home().Catalogs.Select(c => c.DisplayName)), string.Join(",", app.Skins().Catalogs.Select(c => c.DisplayName)));

        [Fact]
        public void TheInstalledSampleIsListedWithItsCatalogs()
        {
            var dataPath = TestApp.NewFolder();
            TestApp.Install(dataPath);
            var app = TestApp.Start(dataPath);

            // With one package installed, the app is expected to list exactly one add-on, and that
            // add-on is both loaded and enabled.
            var addOn = Assert.Single(app.Extensions().AddOns);
            Assert.Equal(("SampleAddOn", true, true), (addOn.UniqueId, addOn.Loaded, addOn.Enabled));
            Assert.Equal(("Sample Clock", "Sample Dark"), Toolboxes(app));
        }

        [Fact]
        public async Task UninstallRemovesThePackageTheAddOnAndItsCatalogs()
        {
            var dataPath = TestApp.NewFolder();
            var package = TestApp.Install(dataPath);
            var app = TestApp.Start(dataPath);

            app.Extensions().CmdUninstallAddOn.Execute(app.Extensions().AddOns[0]);

            // Uninstall finishes in the background, so the test polls until the list is empty.
            // Only then does it check that the package folder is gone and that both pages show
            // nothing, seen here as two empty joined strings.
            await TestApp.Until(() => app.Extensions().AddOns.Count == 0);
            Assert.False(Directory.Exists(package));
            Assert.Equal(("", ""), Toolboxes(app));
        }

        [Fact]
        public void APackageWithoutCatalogsIsListedWithNoExtensions()
        {
            var dataPath = TestApp.NewFolder();
            // The folder holds only a text file and no DLL, so it still counts as a package but
            // supplies no catalogs.
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(dataPath, "AddOns", "Empty")).FullName, "readme.txt"), "");
            var app = TestApp.Start(dataPath);

            Assert.Empty(Assert.Single(app.Extensions().AddOns).Extensions);
            Assert.Equal(("", ""), Toolboxes(app));
        }
    }
}
