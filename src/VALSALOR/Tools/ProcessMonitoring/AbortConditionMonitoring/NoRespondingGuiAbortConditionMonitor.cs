/*
 * Reports an abort condition while the monitored process's GUI is not responding. The base class
 * polls GetCurrentMonitorAbortConditionState and tracks how long the condition stays true, and
 * this subclass supplies that condition, its display names and a reason text giving the duration
 * in seconds.
 */
using System;
using NLog;

namespace VALSALOR.Tools.ProcessMonitoring.AbortConditionMonitoring
{
    /// <summary>
    /// Monitors how long a GUI was unresponsive
    /// </summary>
    public class NoRespondingGuiAbortConditionMonitor : ProcessAbortConditionMonitorBase 
    {
        public NoRespondingGuiAbortConditionMonitor(IProcessStateProvider processToMonitor, TimeSpan maximumTimespanWithNoRespondingGui,
                                             TimeSpan averagingTimespan) : base (processToMonitor, maximumTimespanWithNoRespondingGui, averagingTimespan)
        {

        }

        protected override string GetFriendlyName()
        {
            return "No responding GUI";
        }

        protected override string GetParamsString()
        {
            return "not responding";
        }

        protected override string GetAbortReason()
        {
            return string.Format("process GUI did not respond for {0} seconds",
                                     GetAbortConditionTrueTimespan().TotalSeconds);
        }

        protected override bool GetCurrentMonitorAbortConditionState()
        {
            // Negated so that true means the GUI is currently unresponsive, which is the state
            // whose duration is measured.
            return !processToMonitor.GuiIsResponding;
        }
    }
}
