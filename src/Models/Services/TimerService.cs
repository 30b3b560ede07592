using System;
using System.Threading;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;

namespace WindowsWidgets.Standard.Core.Models.Services
{
    /// <summary>
    /// The main timer: once started, it raises OnTimerIntervalTrigger every 30 minutes.
    /// </summary>
    public class TimerService : ITimerService
    {
        private Timer timer;

        public event Action OnTimerIntervalTrigger;

        public void Start() => timer = new Timer(_ => Trigger(), null, TimeSpan.FromMinutes(30), TimeSpan.FromMinutes(30));

        /// <summary>
        /// Raises OnTimerIntervalTrigger now.
        /// </summary>
        public void Trigger() => OnTimerIntervalTrigger?.Invoke();
    }
}
