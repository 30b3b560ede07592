/*
 * Reads and writes text settings by key in the KeyValueSetting table, through the WidgetRepository
 * that it is given.
 */
using System.Linq;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Queries.Interfaces;

namespace WindowsWidgets.Standard.Core.Models.Repository.Core
{
    /// <summary>
    /// The settings stored as text in the KeyValueSetting table.
    /// </summary>
    public class KeyValueSettingQuery : IKeyValueSettingQuery
    {
        public KeyValueSettingQuery(WidgetRepository widgetRepository)
        {
            WidgetRepository = widgetRepository;
        }

        private WidgetRepository WidgetRepository { get; set; }

        /// <summary>
        /// Key is the primary key, so at most one row matches; FirstOrDefault gives null for a
        /// missing key, and so does a NULL value.
        /// </summary>
        public string GetSettingValue(string key)
            => WidgetRepository.Query("SELECT Value FROM KeyValueSetting WHERE Key = $key", row => row[0] as string, ("$key", key)).FirstOrDefault();

        /// <summary>
        /// Inserts the key, or replaces the value of a key that already exists.
        /// </summary>
        public void UpdateSetting(string key, string value)
            => WidgetRepository.Execute("INSERT OR REPLACE INTO KeyValueSetting (Key, Value) VALUES ($key, $value)", ("$key", key), ("$value", value));
    }
}
