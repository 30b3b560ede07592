using System;

namespace WindowsWidgets.Standard.Common.Models.Services.Interfaces
{
    /// <summary>
    /// Records the exceptions that the app catches.
    /// </summary>
    public interface IErrorLogService
    {
        void LogException(string source, string method, Exception exception, bool isCritical);
    }
}
