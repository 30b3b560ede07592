namespace WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Queries.Interfaces
{
    /// <summary>
    /// The stored settings, as text under a key.
    /// </summary>
    public interface IKeyValueSettingQuery
    {
        /// <summary>
        /// Null when the key is not stored.
        /// </summary>
        string GetSettingValue(string key);
        void UpdateSetting(string key, string value);
    }
}
