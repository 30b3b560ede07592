/*
 * Contract for objects carrying one untyped, readable and writable Parameter.
 */
using System;

namespace WindowsWidgets.Standard.Core.Models.Core.Interfaces
{
    public interface IParameter
    {
        Object Parameter { get; set; }
    }
}
