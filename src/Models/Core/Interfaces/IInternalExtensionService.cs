/*
 * Contract that returns one IAddOn through GetInternalAddOn.
 */
using WindowsWidgets.Standard.Core.Models.Extension.Interfaces;

namespace WindowsWidgets.Standard.Core.Models.Core.Interfaces
{
    public interface IInternalExtensionService
    {
        IAddOn GetInternalAddOn();
    }
}
