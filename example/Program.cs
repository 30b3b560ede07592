/*
 * Drives the app as a console host would. It starts a WidgetApp, waits for the Featured page's
 * store items to load, and prints the pages, add-ons, widget catalogs and skin catalogs. It then
 * launches the first Home catalog's widget and starts a second WidgetApp on the same data to print
 * the widget windows that it restores. Each app is started before its main view model or its Unity
 * container is read.
 */
using System;
using System.Linq;
using System.Threading;
using Unity;
using WindowsWidgets.Standard.Common.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Core;
using WindowsWidgets.Standard.Core.Models.Extension;
using WindowsWidgets.Standard.Core.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Core.Models.Repository.Interfaces;
using WindowsWidgets.Standard.Core.ViewModels.Controls.Entities.MasterDetail;
using WindowsWidgets.Standard.Core.ViewModels.Pages.MainPages;

// Does the host's part: starts the app, waits for what it loads in the background and prints what
// the main window would show.
var app = new WidgetApp();
app.Start();

var main = app.MainViewModel;
// First throws when no page is tagged "Featured", and the cast throws when that page's view model
// is not a FeaturedViewModel.
var featured = (FeaturedViewModel)main.NavigationBrowserItems.First(item => item.Tag == "Featured").ViewModel;
// Polls at most 100 times, 100 ms apart, so the wait ends after about ten seconds even if the
// items never arrive; a timeout raises no error.
for (var i = 0; i < 100 && featured.StoreFeaturedItems == null; i++)
{
    Thread.Sleep(100);
}
// This half-second pause runs whether the loop ended early or timed out.
Thread.Sleep(500);

Console.WriteLine("Pages: " + string.Join(", ", main.NavigationBrowserItems.Select(item => item.Tag)));
var addOns = app.UnityContainer.Resolve<IAddOnRepository>();
Console.WriteLine("Add-ons: " + string.Join(", ", addOns.AddOns.Select(addOn => addOn.UniqueId)));
// GetExtensionCatalogs yields only the catalogs of loaded, enabled add-ons, so a disabled or
// unloaded add-on's widgets are missing here.
Console.WriteLine("Widgets: " + string.Join(", ", addOns.GetExtensionCatalogs<IWidgetExtensionCatalog>().Select(catalog => catalog.DisplayName)));
Console.WriteLine("Skins: " + string.Join(", ", addOns.GetExtensionCatalogs<ISkinExtensionCatalog>().Select(catalog => catalog.DisplayName)));

// The user launches the first widget from the Home page; a new start on the same data brings it back.
var home = (EntityToolboxViewModel<WidgetDetailViewModel, IWidgetExtensionCatalog>)main.NavigationBrowserItems[0].ViewModel;
// FirstOrDefault gives null when there are no catalogs; the ?. on the next line then skips the
// launch when there is no selected detail.
home.SelectedCatalog = home.Catalogs.FirstOrDefault();
home.SelectedDetail?.CmdLaunchWidget.Execute(null);
var again = new WidgetApp();
again.Start();
// The cast throws if the container resolves IExtensionController to any other type.
var windows = ((ExtensionController)again.UnityContainer.Resolve<IExtensionController>()).Windows.Values;
Console.WriteLine("Saved widgets back: " + string.Join(", ", windows.Select(window => window.Widget.DisplayName + " in " + window.Skin.DisplayName)));
// The ?? prints an empty list when the featured items never arrived within the wait above.
Console.WriteLine("Featured: " + string.Join(", ", featured.StoreFeaturedItems?.Select(item => item.Name) ?? new string[0]));
Console.WriteLine($"Heroes: {featured.HeroArtLarge?.Name}, {featured.HeroArtSmallA?.Name}, {featured.HeroArtSmallB?.Name}");
Console.WriteLine($"Important update: {main.ImportantUpdate}, mandatory update: {main.MandatoryUpdate}");
