/*
 * Maps rows of the ExtensionInstance table to ExtensionInstance objects and back again, running
 * every statement through the WidgetRepository that it is given. Values are always bound as named
 * parameters and never joined into the SQL text.
 */
using System.Collections.Generic;
using Unity;
using WindowsWidgets.Standard.Core.Models.Repository.Components;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Queries.Interfaces;

namespace WindowsWidgets.Standard.Core.Models.Repository.Core
{
    /// <summary>
    /// The widget instances saved in the ExtensionInstance table.
    /// </summary>
    public class ExtensionInstanceQuery : IExtensionInstanceQuery
    {
        public ExtensionInstanceQuery(IUnityContainer unityContainer, WidgetRepository widgetRepository)
        {
            UnityContainer = unityContainer;
            WidgetRepository = widgetRepository;
        }

        private IUnityContainer UnityContainer { get; set; }

        private WidgetRepository WidgetRepository { get; set; }

        /// <summary>
        /// The column order in the SELECT fixes row[0] to row[4]. The `as string` casts give null
        /// for a NULL column, and the bool is bound as SQLite's integer 1 or 0.
        /// </summary>
        public List<ExtensionInstance> GetInstances(bool enabled)
            => WidgetRepository.Query("SELECT Id, WidgetCatalogId, SkinCatalogId, WidgetData, SkinData FROM ExtensionInstance WHERE Enabled = $enabled",
                row => new ExtensionInstance(UnityContainer)
                {
                    Id = row[0] as string,
                    WidgetCatalogId = row[1] as string,
                    SkinCatalogId = row[2] as string,
                    WidgetData = row[3] as string,
                    SkinData = row[4] as string,
                },
                ("$enabled", enabled));

        /// <summary>
        /// INSERT OR REPLACE keys on the primary key Id, so saving the same instance again
        /// overwrites its row instead of adding a second one.
        /// </summary>
        public void SaveInstance(ExtensionInstance extensionInstance, bool enabled)
            => WidgetRepository.Execute("INSERT OR REPLACE INTO ExtensionInstance (Id, WidgetCatalogId, SkinCatalogId, WidgetData, SkinData, Enabled) VALUES ($id, $widget, $skin, $widgetData, $skinData, $enabled)",
                ("$id", extensionInstance.Id), ("$widget", extensionInstance.WidgetCatalogId), ("$skin", extensionInstance.SkinCatalogId),
                ("$widgetData", extensionInstance.WidgetData), ("$skinData", extensionInstance.SkinData), ("$enabled", enabled));

        /// <summary>
        /// Deleting an Id that has no row changes nothing and raises no error.
        /// </summary>
        public void DeleteInstance(string id)
            => WidgetRepository.Execute("DELETE FROM ExtensionInstance WHERE Id = $id", ("$id", id));
    }
}
