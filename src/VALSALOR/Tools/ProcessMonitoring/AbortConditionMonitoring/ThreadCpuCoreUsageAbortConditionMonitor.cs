/*
 * Watches CPU core usage for every thread of a process by keeping one
 * SingleThreadCpuCoreUsageAbortConditionMonitor per thread id. StartMonitoringAsync starts a
 * background loop that, about once a second, stops and removes monitors whose threads have exited,
 * then creates and starts monitors for new threads. The child monitors' events are re-raised from
 * this object. The whole condition counts as triggered when any child has triggered, and
 * monitorsLock guards the dictionary for the readers in AbortConditionTriggered, AbortReason and
 * StopMonitoring.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using NLog;

namespace VALSALOR.Tools.ProcessMonitoring.AbortConditionMonitoring
{
    /// <summary>
    ///     Monitor for CPU usage
    /// </summary>
    public sealed class ThreadCpuCoreUsageAbortConditionMonitor : IAbortConditionMonitor
    {
        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        public event IAbortConditionMonitor.ProcessMonitoringStartedEventHandler ProcessMonitoringStarted;
        public event IAbortConditionMonitor.AbortConditionMonitorTriggeredEventHandler AbortConditionMonitorTriggered;

        private readonly IProcessStateProvider processToMonitor;
        /// <summary>
        /// Keyed by thread id; the background loop adds and removes entries and StopMonitoring
        /// clears them, each under monitorsLock.
        /// </summary>
        private Dictionary<int, SingleThreadCpuCoreUsageAbortConditionMonitor> SingleThreadMonitors;
        private readonly object monitorsLock = new object();
         /// <summary>
        ///     Percentage of CPU usage that should be monitored
        /// </summary>
        private double usagePercent_lp;

        private TimeSpan maximumTimespan;
        private TimeSpan averagingTimespan;
        private Thread monitoringThread;

        private bool stopMonitoringRequested_lp;
        private bool isRunning_lp;

        public ThreadCpuCoreUsageAbortConditionMonitor(IProcessStateProvider processToMonitor, double usagePercent, TimeSpan maximumTimespan,
            TimeSpan averagingTimespan)
        {
            SingleThreadMonitors = new Dictionary<int, SingleThreadCpuCoreUsageAbortConditionMonitor>();
            monitoringThread = null;
            stopMonitoringRequested_lp = false;
            isRunning_lp = false;
            
            this.processToMonitor = processToMonitor;
            usagePercent_lp = usagePercent;
            this.maximumTimespan = maximumTimespan;
            this.averagingTimespan = averagingTimespan;


        }


        public void StartMonitoringAsync()
        {
            // Only one loop thread may exist; the stop flag is reset first so that a restart after
            // StopMonitoring runs.
            if (monitoringThread == null)
            {
                log.Debug("starting monitoring thread now");
                StopMonitoringRequested = false;
                monitoringThread = new Thread(StartMonitorProcessThreads);
                monitoringThread.Start();
            }
            else
            {
                log.Warn("cannot start Monitoring, the thread exists");
            }
        }

        public void StopMonitoring()
        {
            if (monitoringThread != null)
            {
                log.Debug("stopping monitoring thread...");
                // Order matters: the flag ends the loop, and Join waits for it so no new child
                // monitors appear. Only then are the children stopped and the dictionary cleared,
                // and nulling the thread lets StartMonitoringAsync start again.
                StopMonitoringRequested = true;
                monitoringThread.Join();
                lock (monitorsLock)
                {
                    foreach (var monitor in SingleThreadMonitors.Values)
                        monitor.StopMonitoring();
                    SingleThreadMonitors.Clear();
                }
                monitoringThread = null;
                log.Info("monitoring thread stopped!");
            }
            else
            {
                log.Warn("cannot stop monitoring, no thread exists");
            }
        }

        public bool StopMonitoringRequested
        {
            get { return stopMonitoringRequested_lp; }
            set { stopMonitoringRequested_lp = value; }
        }

        private void StartMonitorProcessThreads()
        {
            isRunning_lp = true;

            while (!StopMonitoringRequested)
            {
                //clean dictionary from exited threads to prevent memory leak
                var monitorsToKill = new List<SingleThreadCpuCoreUsageAbortConditionMonitor>();
                // Exited threads are collected first and removed afterwards because a Dictionary
                // cannot be changed while it is being enumerated.
                foreach (var monitor in SingleThreadMonitors.Values)
                {
                    if (monitor.MonitoredThread.HasExited)
                    {
                        log.Debug("the thread #{0} has exited, the corresponding monitor will be stopped",
                            monitor.MonitoredThread.ThreadId);
                        monitorsToKill.Add(monitor);
                    }
                }
                foreach (var monitor in monitorsToKill)
                {
                    log.Debug("removing monitor for thread #{0}",monitor.MonitoredThread.ThreadId);
                    lock (monitorsLock) SingleThreadMonitors.Remove(monitor.MonitoredThread.ThreadId);
                    monitor.StopMonitoring();
                }
                
                //start monitores for all threads not yet monitored
                foreach (var thread in this.processToMonitor.GetProcessThreads())
                {
                    // Ids already present are skipped, so each thread gets one monitor for as long
                    // as its id stays in the dictionary.
                    if (!SingleThreadMonitors.ContainsKey(thread.Id))
                    {
                        var threadStateProviderTmp = new ProcessThreadStateProvider();
                        threadStateProviderTmp.Initialize(thread, processToMonitor);
                        // Each child gets the same limit, maximum timespan and averaging timespan
                        // as this monitor.
                        var monitor = new SingleThreadCpuCoreUsageAbortConditionMonitor(processToMonitor, threadStateProviderTmp, 
                            usagePercent_lp, maximumTimespan, averagingTimespan);
                        lock (monitorsLock) SingleThreadMonitors.Add(thread.Id,monitor);
                        monitor.StartMonitoringAsync();
                        // Child events are forwarded through the two handlers below, so
                        // subscribers of this object see the child monitor as sender.
                        monitor.ProcessMonitoringStarted += SingleThreadMonitorProcessMonitoringStarted;
                        monitor.AbortConditionMonitorTriggered += SingleThreadMonitorAbortConditionMonitorTriggered;
                    }
                }

                //wait 1000 ms for the thread monitors to do something
                for (int i=1;i<=100;i++)
                {
                    // The one-second pause is split into 100 steps of 10 ms, so a stop request is
                    // noticed within about 10 ms, which keeps the Join in StopMonitoring short.
                    Thread.Sleep(10);
                    if (StopMonitoringRequested)
                        break;
                }
            }


            // IsRunning turns false only after the loop has ended.
            isRunning_lp = false;
        }

        private void SingleThreadMonitorProcessMonitoringStarted(object sender, ProcessMonitoringStartedEventArgs e)
        {
            var handler = ProcessMonitoringStarted;
            if (handler != null) 
                handler(sender, e);
        }

        private void SingleThreadMonitorAbortConditionMonitorTriggered(object sender, AbortConditionMonitorTriggeredEventArgs e)
        {
            var handler = AbortConditionMonitorTriggered;
            if (handler != null)
                handler(sender, e);
        }

        /// <summary>
        /// indicates if monitoring was started
        /// </summary>
        /// <value><c>true</c> if this instance is running; otherwise, <c>false</c>.</value>
        public bool IsRunning
        {
            get { return isRunning_lp; }
        }

        /// <summary>
        /// indicates if (but not why) the abortCondition was triggered
        /// </summary>
        /// <value><c>true</c> if [abort condition triggered]; otherwise, <c>false</c>.</value>
        public bool AbortConditionTriggered
        {
            get
            {
                // True as soon as any child monitor has triggered; false when there are no
                // children, for example before the first loop pass or after StopMonitoring.
                lock (monitorsLock)
                {
                    foreach (var singleThreadMonitor in SingleThreadMonitors.Values)
                    {
                        if (singleThreadMonitor.AbortConditionTriggered)
                            return true;
                    }

                    return false;
                }
            }
        }

        public string AbortReason
        {
            get
            {
                lock (monitorsLock)
                {
                    // Returns the reason of the first triggered child in the dictionary's
                    // enumeration order; other triggered threads are not reported.
                    foreach (var singleThreadMonitor in SingleThreadMonitors.Values)
                    {
                        if (singleThreadMonitor.AbortConditionTriggered)
                            return singleThreadMonitor.AbortReason;
                    }

                    return "no abort reason set";
                }
            }
        }

        public List<string> GetMonitorConditionsInfo()
        {
            var list = new List<string>();

            // Describes the condition once for all threads, not once per child monitor.
            list.Add(string.
                Format(" - Thread Core Usage.: is higher then {0}%  max. {1} Seconds",
                       usagePercent_lp, maximumTimespan.TotalSeconds));

            return list;
        }

				public void Dispose()
				{
				    // Disposes every child while holding the lock. StopMonitoring then ends the
				    // loop, stops the children and clears the dictionary; if no loop thread
				    // exists, StopMonitoring only logs a warning.
				    lock (monitorsLock)
				    foreach (var singleThreadMonitor in SingleThreadMonitors.Values)
				    {
				        singleThreadMonitor.Dispose();
				    }

				    StopMonitoring();
				}
    }
}
