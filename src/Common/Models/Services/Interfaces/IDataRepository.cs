using System.Collections.Generic;
using System.Threading.Tasks;

namespace WindowsWidgets.Standard.Common.Models.Services.Interfaces
{
    /// <summary>
    /// Reads whole sets of data from the store's web API.
    /// </summary>
    public interface IDataRepository
    {
        Task<IEnumerable<T>> GetData<T>() where T : class;
    }
}
