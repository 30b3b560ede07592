/*
 * Logs exceptions as tab-separated lines appended to Errors.log under the data path: round-trip
 * local time, source, method and message. Only the message is written, not the stack trace.
 */
using System;
using System.IO;
using Unity;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;

namespace WindowsWidgets.Standard.Core.Models.Services
{
    /// <summary>
    /// Appends one line for each exception to Errors.log in the data path.
    /// </summary>
    public class ErrorLogService : IErrorLogService
    {
        private readonly object logLock = new object();

        public ErrorLogService(IUnityContainer unityContainer)
        {
            UnityContainer = unityContainer;
        }

        private IUnityContainer UnityContainer { get; set; }

        private IEnvironmentConstants EnvironmentConstants => UnityContainer.Resolve<IEnvironmentConstants>();

        public void LogException(string source, string method, Exception exception, bool isCritical)
        {
            // Lets one writer in at a time, so concurrent calls in this process don't interleave
            // their appends.
            lock (logLock)
            {
                // Creates the folder on first use and has no effect once it exists.
                Directory.CreateDirectory(EnvironmentConstants.DataPath);
                File.AppendAllText(Path.Combine(EnvironmentConstants.DataPath, "Errors.log"),
                    $"{DateTime.Now:o}\t{source}\t{method}\t{exception.Message}{Environment.NewLine}");
            }
        }
    }
}
