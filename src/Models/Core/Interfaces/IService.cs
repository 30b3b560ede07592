namespace WindowsWidgets.Standard.Core.Models.Core.Interfaces
{
    /// <summary>
    /// Marks a service that ServiceFunctions.GetService can hand out.
    /// </summary>
    public interface IService
    {
    }
}
