using System;
using System.Diagnostics;

namespace VALSALOR.Tools.ProcessMonitoring
{
    /// <summary>
    /// Raised on each pass of the monitoring loop; a handler sets CancelMonitoring to stop
    /// watching, or KillMonitoredProcess to end the process.
    /// </summary>
    public class ProcessMonitoringLoopEventArgs : EventArgs
    {
        public bool CancelMonitoring { get; set; }

        public bool KillMonitoredProcess { get; set; }
    }

    /// <summary>
    /// Raised before the monitored process is killed (also when the kill is only simulated).
    /// </summary>
    public class KillingProcessEventArgs : EventArgs
    {
        public KillingProcessEventArgs(Process process, bool killChildProcesses, bool simulateProcessTermination)
        {
            Process = process;
            KillChildProcesses = killChildProcesses;
            SimulateProcessTermination = simulateProcessTermination;
        }

        public Process Process { get; }

        public bool KillChildProcesses { get; }

        public bool SimulateProcessTermination { get; }
    }

    /// <summary>
    /// What the file monitor saw: a state change (Kind), new lines of the file, or a failure
    /// with its message.
    /// </summary>
    public class FileMonitoringEventArgs : EventArgs
    {
        public FileMonitoringEventArgs(string filePath, FileMonitoringEventKind kind)
        {
            FilePath = filePath;
            Kind = kind;
            Lines = new string[0];
            Message = "";
        }

        public FileMonitoringEventArgs(string filePath, string[] lines) : this(filePath, FileMonitoringEventKind.NewContent)
        {
            Lines = lines ?? new string[0];
        }

        public FileMonitoringEventArgs(string filePath, string failureMessage) : this(filePath, FileMonitoringEventKind.Failure)
        {
            Message = failureMessage ?? "";
        }

        public string FilePath { get; }

        public FileMonitoringEventKind Kind { get; }

        public string[] Lines { get; }

        public string Message { get; }
    }
}

namespace VALSALOR.Tools.ProcessMonitoring.AbortConditionMonitoring
{
    /// <summary>
    /// Raised when monitoring has started.
    /// </summary>
    public class ProcessMonitoringStartedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Raised when the state of an abort condition changes: Triggered true when it fires,
    /// false when it is released or monitoring stops; names the monitor and its parameters.
    /// </summary>
    public class AbortConditionMonitorTriggeredEventArgs : EventArgs
    {
        public AbortConditionMonitorTriggeredEventArgs(bool triggered, string monitorName, string monitorParams)
        {
            Triggered = triggered;
            MonitorName = monitorName;
            MonitorParams = monitorParams;
        }

        public bool Triggered { get; }

        public string MonitorName { get; }

        public string MonitorParams { get; }
    }
}

namespace VALSALOR.Tools.ProcessMonitoring.ProcessLocation
{
    /// <summary>
    /// Raised when the process to monitor was found.
    /// </summary>
    public class ProcessLocatedEventArgs : EventArgs
    {
        public ProcessLocatedEventArgs(Process process)
        {
            Process = process;
        }

        public Process Process { get; }
    }

    /// <summary>
    /// Raised when the locator starts waiting for the process to come up.
    /// </summary>
    public class WaitingForUpcomingProcessEventArgs : EventArgs
    {
        public WaitingForUpcomingProcessEventArgs(TimeSpan waitTime)
        {
            WaitTime = waitTime;
        }

        public TimeSpan WaitTime { get; }
    }
}
