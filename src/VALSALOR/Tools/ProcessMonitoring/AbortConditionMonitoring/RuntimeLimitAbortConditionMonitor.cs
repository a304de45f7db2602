using System;
using System.Threading;
using NLog;

namespace VALSALOR.Tools.ProcessMonitoring.AbortConditionMonitoring
{
    /// <summary>
    /// Monitor for the maximum amount of time the process may run
    /// </summary>
    public class RuntimeLimitAbortConditionMonitor : AbortConditionMonitorBase 
    {
        private readonly DateTime monitorStartTimestamp;

        /// <summary>
        /// Initializes a new instance
        /// </summary>
        /// <param name="maximumRuntime">the maximum time that the process can run</param>
        /// <param name="averagingTimespan">for this monitor not specified, the maximum time is not averaged!</param>
        public RuntimeLimitAbortConditionMonitor(TimeSpan maximumRuntime, TimeSpan averagingTimespan )
            :base(maximumRuntime,averagingTimespan)
        {
            // Runtime is counted from monitor construction, not from process start.
            monitorStartTimestamp = DateTime.Now;
        }

        protected override string GetFriendlyName()
        {
            return "Runtime Limit";
        }

        protected override string GetParamsString()
        {
            return "process is active";
        }

        protected override bool GetCurrentMonitorAbortConditionState()
        {
            var now = DateTime.Now;
            var passedTime = now.Subtract(monitorStartTimestamp);
            // The condition becomes true once one second has passed; the maximum runtime given to
            // the base class then sets how long it must stay true, so the abort comes roughly one
            // second after that limit.
            return passedTime.TotalSeconds > 1;
        }

        protected override string GetAbortReason()
        {
            // The reported figure is how long the condition has been true, which excludes that
            // first second.
            return string.Format("runtime limit of {0:0} seconds reached",
                                 GetAbortConditionTrueTimespan().TotalSeconds);
        }
    }
}
