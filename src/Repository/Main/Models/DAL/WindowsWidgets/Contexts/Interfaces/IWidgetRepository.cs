namespace WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Contexts.Interfaces
{
    /// <summary>
    /// The app's local store; it hands out the query for each query interface.
    /// </summary>
    public interface IWidgetRepository
    {
        TQuery GetQuery<TQuery>();
    }
}
