/*
 * Contracts for monitoring external processes and log files. IProcessMonitor.Run takes monitoring
 * settings and returns the results, and MonitoredProcessInfo and MonitorConditionsInfo describe
 * what it watches. Its events are named for the stages of a run: searching for the process,
 * locating it, starting monitoring, each loop, a triggered abort condition and killing the
 * process. IFileMonitor starts and stops watching a file and reports through one
 * FileMonitoringEvent whose kind covers waiting, cancellation, start, new content, failure and
 * stop. ProcessEndType records how a monitored process ended.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace VALSALOR.Tools.ProcessMonitoring
{
    public enum FileMonitoringEventKind
    {
        WaitingForFile = 0,
        WaitingForFileCanceled = 1,
        MonitoringStarted = 2,
        NewContent = 3,
        Failure = 4,
        MonitoringStopped = 5
    }


    public interface IFileMonitor : IDisposable
    {
        /// <summary>
        /// When the arguments are omitted, tailFromBeginning is false and tailForceSeconds is 5.
        /// </summary>
        void StartMonitoring(bool tailFromBeginning = false, int tailForceSeconds = 5);

        void StopMonitoring();

        event FileMonitoringEventEventHandler FileMonitoringEvent;


        public delegate void FileMonitoringEventEventHandler(object sender, FileMonitoringEventArgs e);
    }


    public interface IProcessMonitor
    {
        Results.ProcessMonitoringResults Run(Configuration.MonitoringSettings monitoringSettings);

        Process MonitoredProcessInfo { get; }

        List<string> MonitorConditionsInfo { get; }

        event SearchingForProcessEventHandler SearchingForProcess;
        event ProcessLocatedEventHandler ProcessLocated;
        event ProcessMonitoringStartedEventHandler ProcessMonitoringStarted;
        event ProcessMonitoringLoopEventHandler ProcessMonitoringLoop;
        event AbortConditionMonitorTriggeredEventHandler AbortConditionMonitorTriggered;
        event KillingProcessEventHandler KillingProcess;


        /// <summary>
        /// This and the started-event delegate reuse the event argument types of the
        /// AbortConditionMonitoring namespace.
        /// </summary>
        public delegate void AbortConditionMonitorTriggeredEventHandler(object sender, AbortConditionMonitoring.AbortConditionMonitorTriggeredEventArgs e);

        public delegate void KillingProcessEventHandler(object sender, KillingProcessEventArgs e);

        public delegate void ProcessLocatedEventHandler(object sender, ProcessLocation.ProcessLocatedEventArgs e);

        public delegate void ProcessMonitoringLoopEventHandler(object sender, ProcessMonitoringLoopEventArgs e);

        public delegate void ProcessMonitoringStartedEventHandler(object sender, AbortConditionMonitoring.ProcessMonitoringStartedEventArgs e);

        public delegate void SearchingForProcessEventHandler(object sender, SearchingForProcessEventArgs e);
    }
}

namespace VALSALOR.Tools.ProcessMonitoring.Results
{
    [Serializable]
    public enum ProcessEndType
    {
        /// <summary>
        /// NoProcessFound is 0 and so is the value of an unset ProcessEndType.
        /// </summary>
        NoProcessFound = 0,
        Normal = 1,
        Terminated = 2,
        StillRunning = 3
    }
}
