/*
 * Contract for the add-on loader: it takes a dispatcher object, signals completion through
 * OnAddOnLoadComplete, and removes add-ons asynchronously.
 */
using System;
using System.Threading.Tasks;

namespace WindowsWidgets.Standard.Core.Models.Extension.Interfaces
{
    public interface IAppAddOnManager
    {
        string ShadowCopyPath { get; set; }

        event Action OnAddOnLoadComplete;
        void InitializeAndEquipAddOnsAsync(object _dispatcher);
        Task<bool> RemoveAddOn(IAddOn addOn);
    }
}
