/*
 * COM interface, matched by its GUID and IUnknown layout, through which a window handle is passed
 * to an object.
 */
using System.Runtime.InteropServices;

namespace WindowsWidgets.Standard.Core.Models.Core.Interfaces
{
    [ComImport]
    [System.Runtime.InteropServices.Guid("3E68D4BD-7135-4D10-8018-9FB6D9F33FA1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IInitializeWithWindow
    {
        void Initialize(System.IntPtr hwnd);
    }
}
