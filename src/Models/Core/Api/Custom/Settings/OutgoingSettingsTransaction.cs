/*
 * Setting alias and its value, both held as plain strings.
 */
namespace WindowsWidgets.Standard.Core.Models.Core.Api.Custom.Settings
{
    public class OutgoingSettingsTransaction
    {
        public string SettingAlias { get; set; }
        public string Value { get; set; }
    }
}
