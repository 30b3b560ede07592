using WindowsWidgets.Standard.Common.Models.Services.Interfaces;

namespace WindowsWidgets.Standard.Core.Models.Services
{
    /// <summary>
    /// Constants of this build.
    /// </summary>
    public class CommonConstants : ICommonConstants
    {
        public bool IsBetaRelease => false;
    }
}
