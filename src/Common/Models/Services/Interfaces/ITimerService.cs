using System;

namespace WindowsWidgets.Standard.Common.Models.Services.Interfaces
{
    /// <summary>
    /// The main timer running in the background of the app.
    /// </summary>
    public interface ITimerService
    {
        event Action OnTimerIntervalTrigger;
    }
}
