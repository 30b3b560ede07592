namespace WindowsWidgets.Standard.Repository.Main.Models.BLL.WIndowsWidgets.Entities.Core
{
    /// <summary>
    /// A stored entity, known by its Id.
    /// </summary>
    public class EntityBase
    {
        public string Id { get; set; }
    }
}
