namespace WindowsWidgets.Standard.Common.Models.Controls.Entities.NavigationBrowser
{
    /// <summary>
    /// One page of the shell's navigation, with the view model that the page binds to.
    /// </summary>
    public class NavigationBrowserItem
    {
        public string Tag { get; set; }
        public string Page { get; set; }
        public string Symbol { get; set; }
        public object ViewModel { get; set; }
    }
}
