/*
 * Returns every stored item of type T by awaiting the generic DataAccess lookup for that type.
 * This class adds no caching of its own.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;
using WindowsWidgets.Standard.Repository.Azure;

namespace WindowsWidgets.Standard.Core.Models.Repository.Core
{
    public class DataRepository : IDataRepository
    {
        public async Task<IEnumerable<T>> GetData<T>() where T : class
            => await DataAccess<T>.GetAll();
    }
}
