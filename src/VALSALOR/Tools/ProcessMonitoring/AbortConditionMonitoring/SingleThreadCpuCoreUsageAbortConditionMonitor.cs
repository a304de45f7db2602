/*
 * Flags one thread whose CPU core usage is above a percentage limit, while the base class times
 * how long that stays true against the maximum timespan. The thread provider is passed in already
 * initialized, and the process provider goes to the base class.
 */
using System;

namespace VALSALOR.Tools.ProcessMonitoring.AbortConditionMonitoring
{
    class SingleThreadCpuCoreUsageAbortConditionMonitor : ProcessAbortConditionMonitorBase
    {
        /// <summary>
        /// identifies the thread to monitor
        /// </summary>
        private IProcessThreadStateProvider threadToMonitor;

        /// <summary>
        /// limit of core usage in percent
        /// </summary>
        private double usagePercent_lp;

        public SingleThreadCpuCoreUsageAbortConditionMonitor(IProcessStateProvider processToMonitor, IProcessThreadStateProvider threadToMonitor, double usagePercent, 
            TimeSpan maximumRuntime , TimeSpan averagingTimespan ) : base (processToMonitor, maximumRuntime, averagingTimespan )
        {
            this.threadToMonitor = threadToMonitor;
            usagePercent_lp = usagePercent;
        }

        internal IProcessThreadStateProvider MonitoredThread
        {
            get
            {
                return threadToMonitor;
            }
        }

        protected override string GetFriendlyName()
        {
            return string.Format("CpuCore-Usage of Thread #{0}", MonitoredThread.ThreadId);
        }

        protected override string GetParamsString()
        {
            return string.Format(@"is higher then {0}%", usagePercent_lp);
        }

        protected override bool GetCurrentMonitorAbortConditionState()
        {
            // An exited thread never counts as over the limit, so a vanished thread cannot trigger
            // an abort, and its processor time is not read.
            if (MonitoredThread.HasExited)
                return false;

            // The first reading is -1, so with a non-negative limit the first poll never counts as
            // exceeded.
            return (this.MonitoredThread.GetCpuCoreUsagePercent() > usagePercent_lp);
        }

        protected override string GetAbortReason()
        {
            return string.Format("the CpuCore usage of Thread #{0} was higher then {1}% for more then {2} seconds"
                ,MonitoredThread.ThreadId
                ,usagePercent_lp
                , GetAbortConditionTrueTimespan().TotalSeconds);
        }
    }
}
