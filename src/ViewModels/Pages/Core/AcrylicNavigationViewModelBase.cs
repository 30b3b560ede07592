using GalaSoft.MvvmLight;

namespace WindowsWidgets.Standard.Core.ViewModels.Pages.Core
{
    /// <summary>
    /// Base of the view models of the shell's navigation pages.
    /// </summary>
    public abstract class AcrylicNavigationViewModelBase : ViewModelBase
    {
    }
}
