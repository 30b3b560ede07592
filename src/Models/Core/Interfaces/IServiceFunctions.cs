/*
 * Service registry contract: a settable service collection plus lookup by type.
 */
using System.Collections.Generic;

namespace WindowsWidgets.Standard.Core.Models.Core.Interfaces
{
    public interface IServiceFunctions
    {
        IEnumerable<IService> Services { get; set; }
        T GetService<T>() where T : IService;
    }
}
