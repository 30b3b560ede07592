/*
 * Reads and writes the app's boolean settings through the key-value setting query, one key per
 * property, named after the property itself. Each get and set resolves the widget repository from
 * the container and asks it for the query anew. Nothing is cached here, so every read goes to the
 * store.
 */
using Unity;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Contexts.Interfaces;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Queries.Interfaces;

namespace WindowsWidgets.Standard.Core.Models.Services
{
    /// <summary>
    /// The app's toggles, stored as "true" or "false" in the key-value settings.
    /// </summary>
    public class ApplicationSettings : IApplicationSettings
    {
        public ApplicationSettings(IUnityContainer unityContainer)
        {
            UnityContainer = unityContainer;
        }

        private IUnityContainer UnityContainer { get; set; }

        private IKeyValueSettingQuery KeyValueSettingQuery => UnityContainer.Resolve<IWidgetRepository>().GetQuery<IKeyValueSettingQuery>();

        /// <summary>
        /// True until it is first set.
        /// </summary>
        public bool IsFirstRun
        {
            get => Read(nameof(IsFirstRun), true);
            set => Write(nameof(IsFirstRun), value);
        }

        public bool WidgetsOnTop
        {
            get => Read(nameof(WidgetsOnTop), false);
            set => Write(nameof(WidgetsOnTop), value);
        }

        public bool IsDeveloperMode
        {
            get => Read(nameof(IsDeveloperMode), false);
            set => Write(nameof(IsDeveloperMode), value);
        }

        public bool LaunchOnStartup
        {
            get => Read(nameof(LaunchOnStartup), false);
            set => Write(nameof(LaunchOnStartup), value);
        }

        /// <summary>
        /// An unset key gives the property's own default, which is true only for IsFirstRun. Any
        /// stored text other than exactly "true" reads as false, so "True" or "1" both give false.
        /// </summary>
        private bool Read(string key, bool unsetValue)
        {
            var value = KeyValueSettingQuery.GetSettingValue(key);
            return value == null ? unsetValue : value == "true";
        }

        /// <summary>
        /// Always writes lowercase, the only form Read takes as true.
        /// </summary>
        private void Write(string key, bool value) => KeyValueSettingQuery.UpdateSetting(key, value ? "true" : "false");
    }
}
