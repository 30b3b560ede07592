/*
 * A stored record of one extension placement, adding to the EntityBase fields. It holds the
 * catalog ids of its widget and skin, plus each one's data as a string, and keeps the Unity
 * container to resolve the extension controller on demand.
 */
using Unity;
using WindowsWidgets.Standard.Core.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Repository.Main.Models.BLL.WIndowsWidgets.Entities.Core;

namespace WindowsWidgets.Standard.Core.Models.Repository.Components
{
    public class ExtensionInstance : EntityBase
    {
        public ExtensionInstance(IUnityContainer unityContainer)
        {
            UnityContainer = unityContainer;
        }

        private IUnityContainer UnityContainer { get; set; }

        private IExtensionController ExtensionController => UnityContainer.Resolve<IExtensionController>();

        public string WidgetCatalogId { get; set; }

        public string SkinCatalogId { get; set; }

        public string WidgetData { get; set; }

        public string SkinData { get; set; }
    }
}
