using System;
using System.Collections.Generic;
using System.IO;

namespace VALSALOR.Tools.ProcessMonitoring.Configuration
{
    /// <summary>
    /// What ProcessMonitor.Run watches and when it ends the process: which process to find, the
    /// abort conditions, and whether a kill takes the child processes along or is only
    /// simulated.
    /// </summary>
    public class MonitoringSettings
    {
        public ProcessSpecification ProcessSpecification = new ProcessSpecification();

        public TerminationTriggerRules TerminationTriggerRules = new TerminationTriggerRules();

        public bool killChildProcesses;

        /// <summary>
        /// True: a triggered condition is reported (KillingProcess, EndType Terminated) but the
        /// process is left running.
        /// </summary>
        public bool simulateProcessTermination;
    }

    /// <summary>
    /// The process to monitor: by id, or by name (optionally below a parent process).
    /// ProcessId -1 means "not by id"; parentProcessId -1 means "any parent".
    /// waitForProcess TimeSpan.MinValue means "look once, do not wait".
    /// </summary>
    public class ProcessSpecification
    {
        public int ProcessId = -1;

        public string ProcessName;

        public int parentProcessId = -1;

        public TimeSpan waitForProcess = TimeSpan.MinValue;
    }

    /// <summary>
    /// The abort conditions. Each is off until set: a limit with units -1, a timespan of
    /// TimeSpan.MinValue, a file rule without a path.
    /// </summary>
    public class TerminationTriggerRules
    {
        /// <summary>
        /// The process is ended once it ran longer than this.
        /// </summary>
        public TimeSpan runtimeLimit = TimeSpan.MinValue;

        /// <summary>
        /// The process is ended once its window did not respond for this long.
        /// </summary>
        public TimeSpan noRespondingGuiTimespan = TimeSpan.MinValue;

        public CpuUsageRules CpuUsage = new CpuUsageRules();

        public MemoryUsageRules MemoryUsage = new MemoryUsageRules();

        public FileMonitoringRules FileMonitoring = new FileMonitoringRules();
    }

    /// <summary>
    /// One usage limit: the process is ended once the usage, averaged over averagingTimespan,
    /// stayed beyond units for timespan. units -1 switches the limit off.
    /// </summary>
    public class UsageLimit
    {
        public double units = -1;

        public TimeSpan timespan = TimeSpan.Zero;

        public TimeSpan averagingTimespan = TimeSpan.Zero;
    }

    public class CpuUsageRules
    {
        /// <summary>
        /// The number of cores the process can use; the CPU percentage is scaled to them.
        /// </summary>
        public int Cores = Environment.ProcessorCount;

        /// <summary>
        /// Ends the process when its CPU usage stays below units percent (e.g. hangs idle).
        /// </summary>
        public UsageLimit LowPercent = new UsageLimit();

        /// <summary>
        /// Ends the process when its CPU usage stays above units percent.
        /// </summary>
        public UsageLimit HighPercent = new UsageLimit();

        /// <summary>
        /// Ends the process when its CPU usage stays within plus/minus units percent of the
        /// first sample (no progress).
        /// </summary>
        public UsageLimit StaticPercentOffset = new UsageLimit();

        /// <summary>
        /// Ends the process when one of its threads keeps a core above units percent.
        /// </summary>
        public UsageLimit ThreadCpuCoreHighPercent = new UsageLimit();
    }

    public class MemoryUsageRules
    {
        /// <summary>
        /// Compare the private working set instead of the total working set.
        /// </summary>
        public bool UsePrivateWorkingSet;

        public UsageLimit LowMb = new UsageLimit();

        public UsageLimit HighMb = new UsageLimit();

        /// <summary>
        /// Ends the process when its memory stays within plus/minus units MB of the first
        /// sample.
        /// </summary>
        public UsageLimit StaticMbOffset = new UsageLimit();
    }

    public class FileMonitoringRules
    {
        /// <summary>
        /// False: files that exist when monitoring starts are ignored.
        /// </summary>
        public bool IncludingExistingFiles;

        /// <summary>
        /// Ends the process when no watched file was written for TriggerData.
        /// </summary>
        public FileMonitoringRule<TimeSpan> LastModifiedDateChanges = new FileMonitoringRule<TimeSpan>();

        /// <summary>
        /// Ends the process when a watched file contains one of the TriggerData texts.
        /// </summary>
        public FileMonitoringRule<IEnumerable<string>> ContainingText = new FileMonitoringRule<IEnumerable<string>>();
    }

    /// <summary>
    /// The files one file rule watches, given as a path with a file mask, e.g.
    /// "C:\job\log\*.syslog"; Directory and FileMask are its two parts. Without a path the rule
    /// is off (Directory null).
    /// </summary>
    public class FileMonitoringRule<t>
    {
        private string pathWithFileMask_lp;

        public string pathWithFileMask
        {
            get { return pathWithFileMask_lp; }
            set { pathWithFileMask_lp = value; }
        }

        public DirectoryInfo Directory
        {
            get
            {
                if (string.IsNullOrEmpty(pathWithFileMask_lp))
                {
                    return null;
                }
                return new DirectoryInfo(Path.GetDirectoryName(pathWithFileMask_lp));
            }
        }

        public string FileMask
        {
            get
            {
                if (string.IsNullOrEmpty(pathWithFileMask_lp))
                {
                    return null;
                }
                return Path.GetFileName(pathWithFileMask_lp);
            }
        }

        public t TriggerData;
    }
}
