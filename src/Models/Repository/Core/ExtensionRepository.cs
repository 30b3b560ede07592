/*
 * Keeps two in-memory lists, one of widgets running now and one of widgets exited by an unload. It
 * uses them to drive both the extension controller's windows and the saved ExtensionInstance rows.
 * Each instance's Id is parsed as a Guid and used as its window's id, so every Id must be a Guid
 * string. Methods that remove or replace entries while looping walk a copy of the list. User
 * launches, skin changes and saves write rows; unloads and ExitAll keep them, while DeleteInstance
 * and CloseAll delete them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Unity;
using WindowsWidgets.Standard.Common.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Core.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Core.Models.Repository.Interfaces;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Contexts.Interfaces;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Queries.Interfaces;

namespace WindowsWidgets.Standard.Core.Models.Repository.Core
{
    /// <summary>
    /// The running widget instances with their catalogs; each acts on its widget's window through
    /// the extension controller, and on its saved instance.
    /// </summary>
    public class ExtensionRepository : IExtensionRepository
    {
        #region Private Data Members

        /// <summary>
        /// Only the instances in this list receive the window-wide calls, such as
        /// SetAllWindowPosition.
        /// </summary>
        private readonly List<ValidatedOutput> runningInstances = new List<ValidatedOutput>();

        /// <summary>
        /// Holds instances that UnloadInstance exited, so that ReloadInstance can launch them again
        /// with their old data.
        /// </summary>
        private readonly List<ValidatedOutput> unloadedInstances = new List<ValidatedOutput>();

        #endregion

        public ExtensionRepository(IUnityContainer unityContainer)
        {
            UnityContainer = unityContainer;
        }

        private IUnityContainer UnityContainer { get; set; }

        private IExtensionController ExtensionController => UnityContainer.Resolve<IExtensionController>();

        private IAddOnRepository AddOnRepository => UnityContainer.Resolve<IAddOnRepository>();

        /// <summary>
        /// Resolves the widget repository and its query object again on every use.
        /// </summary>
        private IExtensionInstanceQuery ExtensionInstanceQuery => UnityContainer.Resolve<IWidgetRepository>().GetQuery<IExtensionInstanceQuery>();

        /// <summary>
        /// Launches the instance's widget; a user's launch is saved as well.
        /// </summary>
        public void InsertInstance(ValidatedOutput validatedOutput, bool isUserLaunched)
        {
            var instance = validatedOutput.ExtensionInstance;
            // If the launch throws, the instance is neither tracked nor saved.
            ExtensionController.LaunchWidget(WindowId(validatedOutput), validatedOutput.SkinExtensionCatalog, validatedOutput.WidgetExtensionCatalog, instance.SkinData, instance.WidgetData, isUserLaunched);
            runningInstances.Add(validatedOutput);
            // A launch that is not the user's, such as ReloadInstance's, writes nothing to the
            // table.
            if (isUserLaunched)
            {
                ExtensionInstanceQuery.SaveInstance(instance, true);
            }
        }

        /// <summary>
        /// Exits the widgets of the catalog and deletes their saved instances.
        /// </summary>
        public void DeleteInstance(string catalogId)
        {
            // Looks only at running instances, so the catalog's entries in the unloaded list stay
            // where they are.
            foreach (var running in OfCatalog(runningInstances, catalogId))
            {
                ExtensionController.ExitWidget(WindowId(running));
                ExtensionInstanceQuery.DeleteInstance(running.ExtensionInstance.Id);
                runningInstances.Remove(running);
            }
        }

        /// <summary>
        /// Launches again the widgets of the catalog that were unloaded.
        /// </summary>
        public void ReloadInstance(string catalogId)
        {
            foreach (var unloaded in OfCatalog(unloadedInstances, catalogId))
            {
                // Removed before InsertInstance puts it back on the running list, and because
                // isUserLaunched is false its row is not written again.
                unloadedInstances.Remove(unloaded);
                InsertInstance(unloaded, false);
            }
        }

        /// <summary>
        /// Exits the widgets of the catalog; their saved instances stay.
        /// </summary>
        public void UnloadInstance(string catalogId)
        {
            // The same ValidatedOutput moves from the running list to the unloaded list.
            foreach (var running in OfCatalog(runningInstances, catalogId))
            {
                ExtensionController.ExitWidget(WindowId(running));
                runningInstances.Remove(running);
                unloadedInstances.Add(running);
            }
        }

        public void ApplySingleSkin(string extensionIdentifier, string skinCatalogId, string skinData = "")
        {
            // FindIndex returns -1 when no running instance has this Id, and the indexer on the
            // next line then throws.
            var index = runningInstances.FindIndex(output => output.ExtensionInstance.Id == extensionIdentifier);
            var running = runningInstances[index];
            // The skin must come from a loaded, enabled add-on and its Id must match in Guid's
            // default string form; otherwise First throws.
            var skin = AddOnRepository.GetExtensionCatalogs<ISkinExtensionCatalog>().First(catalog => catalog.Id.ToString() == skinCatalogId);
            // The skin is applied to the window before any state changes, so a failure here leaves
            // both the list and the row untouched.
            ExtensionController.ApplySkin(WindowId(running), skin, skinData);

            running.ExtensionInstance.SkinCatalogId = skinCatalogId;
            running.ExtensionInstance.SkinData = skinData;
            // The entry is replaced so that its skin catalog matches the new skin; the
            // ExtensionInstance object inside it stays the same.
            runningInstances[index] = new ValidatedOutput(running.ExtensionInstance, skin, running.WidgetExtensionCatalog);
            ExtensionInstanceQuery.SaveInstance(running.ExtensionInstance, true);
        }

        public void ApplyAllSkin(string skinCatalogId, string skinData = "")
        {
            // Walks a copy because ApplySingleSkin writes entries back by index, and changing the
            // list in the middle of a loop over it would break that loop.
            foreach (var running in runningInstances.ToList())
            {
                ApplySingleSkin(running.ExtensionInstance.Id, skinCatalogId, skinData);
            }
        }

        /// <summary>
        /// Every window gets the same left and top, so the windows end up stacked on one spot.
        /// </summary>
        public void SetAllWindowPosition(int left, int top) => runningInstances.ForEach(running => ExtensionController.SetWindowPosition(WindowId(running), left, top));

        public void SetAllWindowTopMost(bool topMost) => runningInstances.ForEach(running => ExtensionController.SetWindowTopMost(WindowId(running), topMost));

        public void SetAllWindowForeground() => runningInstances.ForEach(running => ExtensionController.SetWindowForeground(WindowId(running)));

        /// <summary>
        /// Saves each widget with the data that it gives.
        /// </summary>
        public async Task SaveAllWidget()
        {
            // Each widget is saved in turn: its data is fetched and overwrites WidgetData, then
            // its row is written as enabled.
            foreach (var running in runningInstances.ToList())
            {
                running.ExtensionInstance.WidgetData = await ExtensionController.GetSaveableData(WindowId(running));
                ExtensionInstanceQuery.SaveInstance(running.ExtensionInstance, true);
            }
        }

        /// <summary>
        /// Saves, then exits every widget.
        /// </summary>
        public async Task ExitAll()
        {
            // Saving comes first so that the widgets' data is stored before their windows close;
            // their rows stay afterwards.
            await SaveAllWidget();
            foreach (var running in runningInstances.ToList())
            {
                await ExtensionController.ExitWidget(WindowId(running));
                runningInstances.Remove(running);
            }
        }

        /// <summary>
        /// Exits every widget and deletes its saved instance.
        /// </summary>
        public async Task CloseAll()
        {
            // Unlike ExitAll, this saves nothing and deletes each row, so no saved instance is
            // left behind.
            foreach (var running in runningInstances.ToList())
            {
                await ExtensionController.ExitWidget(WindowId(running));
                ExtensionInstanceQuery.DeleteInstance(running.ExtensionInstance.Id);
                runningInstances.Remove(running);
            }
        }

        /// <summary>
        /// A copy of the instances of one widget catalog, so that the list can change while it is
        /// walked.
        /// </summary>
        private static List<ValidatedOutput> OfCatalog(List<ValidatedOutput> outputs, string catalogId)
            => outputs.Where(output => output.ExtensionInstance.WidgetCatalogId == catalogId).ToList();

        /// <summary>
        /// Guid.Parse throws a FormatException when an Id is not a Guid string.
        /// </summary>
        private static Guid WindowId(ValidatedOutput output) => Guid.Parse(output.ExtensionInstance.Id);
    }
}
