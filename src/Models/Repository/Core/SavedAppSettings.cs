/*
 * Settings container nested in the saved state; it declares no members.
 */
namespace WindowsWidgets.Standard.Core.Models.Repository.Core
{
    public class SavedAppSettings
    {
    }
}
