/*
 * Registry that finds a service by type with a linear scan of Services, returning the first
 * element of type T.
 */
using System;
using System.Collections.Generic;
using WindowsWidgets.Standard.Core.Models.Core.Interfaces;

namespace WindowsWidgets.Standard.Core.Models.Core
{
    public class ServiceFunctions : IServiceFunctions
    {
        public ServiceFunctions() { }
        public ServiceFunctions(IEnumerable<IService> services) => Services = services;

        public IEnumerable<IService> Services { get; set; }

        public T GetService<T>() where T : IService
        {
            // Services must be assigned first, because the parameterless constructor leaves it
            // null and foreach over null throws.
            foreach(var service in Services)
            {
                if (service is T)
                    return (T)service;
            }
            // Reached when nothing matches T, including when the collection is empty.
            throw new Exception("Service does not exist in ServiceFunctions.cs");
        }
    }
}
