/*
 * Contracts for watching a process against termination trigger rules. A factory builds an
 * IAbortConditionMonitor for a Process and its rules; the monitor is started asynchronously and
 * stopped on demand, and it exposes IsRunning, whether an abort condition triggered and the
 * reason, and started and triggered events. IProcessStateProvider gives CPU, memory, thread and
 * GUI-responsiveness readings for a process after Initialize, and IProcessThreadStateProvider
 * gives per-thread CPU load.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace VALSALOR.Tools.ProcessMonitoring.AbortConditionMonitoring
{
    public interface IAbortConditionMonitor : IDisposable
    {
        void StartMonitoringAsync();

        void StopMonitoring();

        bool IsRunning { get; }

        bool AbortConditionTriggered { get; }

        string AbortReason { get; }

        List<string> GetMonitorConditionsInfo();

        event ProcessMonitoringStartedEventHandler ProcessMonitoringStarted;
        event AbortConditionMonitorTriggeredEventHandler AbortConditionMonitorTriggered;


        public delegate void AbortConditionMonitorTriggeredEventHandler(object sender, AbortConditionMonitorTriggeredEventArgs e);

        public delegate void ProcessMonitoringStartedEventHandler(object sender, ProcessMonitoringStartedEventArgs e);
    }


    public interface IAbortConditionMonitorFactory
    {
        IAbortConditionMonitor GetAbortConditionMonitor(Process process, Configuration.TerminationTriggerRules triggerRules);
    }


    public interface IProcessStateProvider : IDisposable
    {
        /// <summary>
        /// Initialize takes the process and a core count before Run and the readings are used.
        /// </summary>
        void Initialize(Process process, int processUsesNCores);

        void Run();

        double GetCpuUsagePercent();

        IEnumerable<ProcessThread> GetProcessThreads();

        /// <summary>
        /// Memory readings are in megabytes and averaged over the given timespan.
        /// </summary>
        double GetTotalMemoryUsageMb(TimeSpan averageTimespan);

        double GetPrivateMemoryUsageMb(TimeSpan averageTimespan);

        bool GuiIsResponding { get; }

        bool HasExited { get; }
    }


    public interface IProcessThreadStateProvider
    {
        /// <summary>
        /// Each thread provider is initialized with its ProcessThread and the provider of the
        /// process that owns it.
        /// </summary>
        void Initialize(ProcessThread processThread, IProcessStateProvider process);

        int ThreadId { get; }

        double GetCpuCoreUsagePercent();

        bool HasExited { get; }
    }
}
