/*
 * Finds a process matching a configured specification, then watches it until it exits, an abort
 * condition fires, or a subscriber asks to cancel or kill, and returns a result recording how it
 * ended. Run blocks the caller: it builds the specification, lets the locator search with or
 * without a wait, and hands a found process to MonitorProcess. MonitorProcess polls every 10 ms
 * while a separate abort-condition monitor runs asynchronously. Events from the locator and the
 * abort monitor are re-raised through this class's own events, and the latest condition
 * descriptions are kept in a list callers can read during the run.
 */
namespace VALSALOR.Tools.ProcessMonitoring
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using Microsoft.VisualBasic.CompilerServices;
    using VALSALOR.Tools.ProcessMonitoring;
    using VALSALOR.Tools.ProcessMonitoring.AbortConditionMonitoring;
    using VALSALOR.Tools.ProcessMonitoring.Configuration;
    using VALSALOR.Tools.ProcessMonitoring.ProcessLocation;
    using VALSALOR.Tools.ProcessMonitoring.Results;

    public class ProcessMonitor : IProcessMonitor
    {
        /// <summary>
        /// Assigned only when a search finds a process; until then it is null.
        /// </summary>
        private Process MonitoredProcessInfo_lp;
        /// <summary>
        /// Reassigned from the abort monitor when monitoring starts and then about once a second
        /// while the loop runs.
        /// </summary>
        private List<string> MonitorConditionsInfo_lp;

        public ProcessMonitor()
        {
            MonitorConditionsInfo_lp = new List<string>();
        }

        public ProcessMonitoringResults Run(MonitoringSettings monitoringSettings)
        {
            ProcessMonitoringResults monitoringResults;
            IProcessSpecification processSpecification;
            Process foundProcess;

            // The factory turns the settings' process description into the specification object
            // the locator searches with.
            processSpecification = new ProcessSpecificationFactory().GetProcessSpecification(monitoringSettings.ProcessSpecification);

            foundProcess = null;
            // add EventHandler for searching process
            IProcessLocator processLocator = new ProcessLocator();
            // Handlers are attached only for the search and detached right after, so the locator's
            // events reach this instance's subscribers just during FindProcess.
            processLocator.WaitingForUpcomingProcess += ProcessLocatorWaitingForUpcomingProcess;
            processLocator.ProcessLocated += ProcessLocatedForward;

            // TimeSpan.MinValue selects the overload without a wait time; any other value is
            // passed on as how long to wait for the process.
            if (monitoringSettings.ProcessSpecification.waitForProcess == TimeSpan.MinValue)
                foundProcess = processLocator.FindProcess(processSpecification);
            else
                foundProcess = processLocator.FindProcess(processSpecification, monitoringSettings.ProcessSpecification.waitForProcess);

            processLocator.WaitingForUpcomingProcess -= ProcessLocatorWaitingForUpcomingProcess;
            processLocator.ProcessLocated -= ProcessLocatedForward;

            if (foundProcess != null)
            {
                MonitoredProcessInfo_lp = foundProcess;
                monitoringResults = MonitorProcess(foundProcess, monitoringSettings);
            }
            else
            {
                // Without a process nothing is monitored, and the result carries only the
                // NoProcessFound end type.
                monitoringResults = new ProcessMonitoringResults();
                monitoringResults.EndType = ProcessEndType.NoProcessFound;
            }

            return monitoringResults;
        }

        public Process MonitoredProcessInfo
        {
            get
            {
                return MonitoredProcessInfo_lp;
            }
        }

        public List<string> MonitorConditionsInfo
        {
            get
            {
                return MonitorConditionsInfo_lp;
            }
        }

        private ProcessMonitoringResults MonitorProcess(Process processToMonitor, MonitoringSettings monitoringSettings)
        {
            ProcessMonitoringResults results;
            // Starting from DateTime.MinValue makes the first pass of the loop refresh the
            // condition list at once.
            DateTime lastUpdateTime = default;
            ProcessMonitoringLoopEventArgs processMonitoringLoopEvent = new ProcessMonitoringLoopEventArgs();

            results = new ProcessMonitoringResults();

            // The using block disposes the abort monitor once the outcome is decided, including
            // after a kill.
            using (IAbortConditionMonitor monitorAbortCondition = new AbortConditionMonitorFactory().GetAbortConditionMonitor(processToMonitor, monitoringSettings.TerminationTriggerRules))
            {
                monitorAbortCondition.ProcessMonitoringStarted += ProcessMonitoringStartedForward;
                monitorAbortCondition.AbortConditionMonitorTriggered += AbortConditionMonitorTriggeredForward;
                MonitorConditionsInfo_lp = monitorAbortCondition.GetMonitorConditionsInfo();
                monitorAbortCondition.StartMonitoringAsync();

                // check if monitored process has not exited
                do
                {
                    // Limits condition-list refreshes to about once a second while the loop itself
                    // runs every 10 ms; e.g. after a refresh at time t, the next one happens on
                    // the first pass later than t plus one second.
                    if (DateTime.Compare(DateTime.Now, lastUpdateTime.AddSeconds(1.0)) > 0)
                    {
                        MonitorConditionsInfo_lp = monitorAbortCondition.GetMonitorConditionsInfo();
                        lastUpdateTime = DateTime.Now;
                    }

                    Thread.Sleep(10);
                    // The same event-args object is passed on every pass, so a subscriber sets
                    // CancelMonitoring or KillMonitoredProcess on it and the loop condition reads
                    // that flag right after.
                    ProcessMonitoringLoop?.Invoke(this, processMonitoringLoopEvent);
                }
                while (processToMonitor.HasExited == false && monitorAbortCondition.AbortConditionTriggered == false && processMonitoringLoopEvent.CancelMonitoring == false && processMonitoringLoopEvent.KillMonitoredProcess == false);

                results.StartTime = processToMonitor.StartTime;
                // check if monitored process has exited
                if (processToMonitor.HasExited == true)
                {
                    results.EndType = ProcessEndType.Normal;
                    // Reading ExitCode or ExitTime can throw; the result then falls back to exit
                    // code 0 or the current time instead of failing the run.
                    try
                    {
                        results.ExitCode = processToMonitor.ExitCode;
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        results.ExitCode = default;
                        ProjectData.ClearProjectError();
                    }

                    try
                    {
                        results.EndTime = processToMonitor.ExitTime;
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        results.EndTime = DateTime.Now;
                        ProjectData.ClearProjectError();
                    }
                }
                // check if monitored process has to be terminated (kill it)
                else if (monitorAbortCondition.AbortConditionTriggered == true | processMonitoringLoopEvent.KillMonitoredProcess == true)
                {
                    // Both flags are evaluated and either one leads here. KillingProcess is raised
                    // before any kill, so subscribers see the process while it still runs, along
                    // with the child-process and simulation options.
                    KillingProcess?.Invoke(this, new KillingProcessEventArgs(processToMonitor, monitoringSettings.killChildProcesses, monitoringSettings.simulateProcessTermination));
                    // With simulation on, nothing is killed, yet the result still reports
                    // Terminated.
                    if (monitoringSettings.simulateProcessTermination == false)
                    {
                        if (monitoringSettings.killChildProcesses == false)
                            ProcessExtensions.KillAndDisposeProcess(processToMonitor);
                        else
                            ProcessExtensions.KillProcessTree(processToMonitor);
                    }

                    results.EndType = ProcessEndType.Terminated;
                    results.EndTime = DateTime.Now;
                    // The reason is taken from the abort monitor even when the kill was requested
                    // through the loop event.
                    results.TerminateReason = monitorAbortCondition.AbortReason;
                }
                // monitored process is still running
                else
                {
                    // Reached when monitoring was cancelled through the loop event: the process
                    // keeps running, nothing is killed, and EndTime is set to DateTime.MaxValue.
                    results.EndType = ProcessEndType.StillRunning;
                    results.EndTime = DateTime.MaxValue;
                    results.TerminateReason = "none - process is still running";
                }
            }

            return results;
        }

        public event IProcessMonitor.SearchingForProcessEventHandler SearchingForProcess;

        /// <summary>
        /// Re-raised as SearchingForProcess with only the wait time copied into new event args,
        /// keeping the original sender.
        /// </summary>
        public void ProcessLocatorWaitingForUpcomingProcess(object sender, WaitingForUpcomingProcessEventArgs e)
        {
            // forward event
            SearchingForProcess?.Invoke(RuntimeHelpers.GetObjectValue(sender), new SearchingForProcessEventArgs(e.WaitTime));
        }

        public event IProcessMonitor.ProcessLocatedEventHandler ProcessLocated;

        public void ProcessLocatedForward(object sender, ProcessLocatedEventArgs e)
        {
            // forward event
            ProcessLocated?.Invoke(RuntimeHelpers.GetObjectValue(sender), e);
        }

        public event IProcessMonitor.ProcessMonitoringStartedEventHandler ProcessMonitoringStarted;

        /// <summary>
        /// Unlike the other forwarders, this one reports this monitor as the sender rather than the
        /// abort monitor.
        /// </summary>
        public void ProcessMonitoringStartedForward(object sender, ProcessMonitoringStartedEventArgs e)
        {
            // forward event
            ProcessMonitoringStarted?.Invoke(this, e);
        }

        public event IProcessMonitor.ProcessMonitoringLoopEventHandler ProcessMonitoringLoop;

        public event IProcessMonitor.AbortConditionMonitorTriggeredEventHandler AbortConditionMonitorTriggered;

        public void AbortConditionMonitorTriggeredForward(object sender, AbortConditionMonitorTriggeredEventArgs e)
        {
            // forward event
            AbortConditionMonitorTriggered?.Invoke(RuntimeHelpers.GetObjectValue(sender), e);
        }

        public event IProcessMonitor.KillingProcessEventHandler KillingProcess;
    }
}
