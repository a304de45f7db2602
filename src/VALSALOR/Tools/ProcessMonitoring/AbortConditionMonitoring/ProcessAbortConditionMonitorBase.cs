/*
 * Base class for monitors that watch one process through an IProcessStateProvider: the constructor
 * starts the provider with Run, and Dispose releases it after the base class has been disposed.
 */
using System;
using NLog;

namespace VALSALOR.Tools.ProcessMonitoring.AbortConditionMonitoring
{
    public abstract class ProcessAbortConditionMonitorBase : AbortConditionMonitorBase
    {
        protected IProcessStateProvider processToMonitor;

        protected ProcessAbortConditionMonitorBase(IProcessStateProvider processToMonitor, TimeSpan maximumTimespan, TimeSpan averagingTimespan)
        : base(maximumTimespan, averagingTimespan)
        {
            this.processToMonitor = processToMonitor;
            this.processToMonitor.Run();
        }

        public override void Dispose()
        {
            base.Dispose();
            if (processToMonitor != null)
                processToMonitor.Dispose();
        }
    }
}
