using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WindowsWidgets.Standard.Common.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Core.ViewModels.Controls.Entities.MasterDetail;
using WindowsWidgets.Standard.Core.ViewModels.Pages.MainPages;
using Xunit;

namespace WindowsWidgets.Standard.Core.Tests
{
    public class AddOnTests
    {
        static AddOnsViewModel Extensions(WidgetApp app) => (AddOnsViewModel)app.MainViewModel.NavigationBrowserItems[2].ViewModel;

        /// <summary>
        /// The display names listed on the Home and Skins pages.
        /// </summary>
        static (string, string) Toolboxes(WidgetApp app)
            => (string.Join(",", ((EntityToolboxViewModel<WidgetDetailViewModel, IWidgetExtensionCatalog>)app.MainViewModel.NavigationBrowserItems[0].ViewModel).Catalogs.Select(c => c.DisplayName)),
                string.Join(",", ((EntityToolboxViewModel<SkinDetailViewModel, ISkinExtensionCatalog>)app.MainViewModel.NavigationBrowserItems[1].ViewModel).Catalogs.Select(c => c.DisplayName)));

        [Fact]
        public void TheInstalledSampleIsListedWithItsCatalogs()
        {
            var dataPath = TestApp.NewFolder();
            TestApp.Install(dataPath);
            var app = TestApp.Start(dataPath);

            var addOn = Assert.Single(Extensions(app).AddOns);
            Assert.Equal(("SampleAddOn", true, true), (addOn.UniqueId, addOn.Loaded, addOn.Enabled));
            Assert.Equal(("Sample Clock", "Sample Dark"), Toolboxes(app));
        }

        [Fact]
        public async Task UninstallRemovesThePackageTheAddOnAndItsCatalogs()
        {
            var dataPath = TestApp.NewFolder();
            var package = TestApp.Install(dataPath);
            var app = TestApp.Start(dataPath);

            Extensions(app).CmdUninstallAddOn.Execute(Extensions(app).AddOns[0]);

            await TestApp.Until(() => Extensions(app).AddOns.Count == 0);
            Assert.False(Directory.Exists(package));
            Assert.Equal(("", ""), Toolboxes(app));
        }

        [Fact]
        public void APackageWithoutCatalogsIsListedWithNoExtensions()
        {
            var dataPath = TestApp.NewFolder();
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(dataPath, "AddOns", "Empty")).FullName, "readme.txt"), "");
            var app = TestApp.Start(dataPath);

            Assert.Empty(Assert.Single(Extensions(app).AddOns).Extensions);
            Assert.Equal(("", ""), Toolboxes(app));
        }
    }
}
