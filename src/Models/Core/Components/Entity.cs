/*
 * Minimal model carrying only a display name string.
 */
namespace WindowsWidgets.Standard.Core.Models.Core.Components
{
    public class Entity
    {
        public string DisplayName { get; set; }
    }
}
