using System;
using System.IO;
using System.Xml.Serialization;

namespace VALSALOR.Tools.ProcessMonitoring.Results
{
    /// <summary>
    /// How a monitored process ended: normally (with its exit code), terminated because an
    /// abort condition fired (with the reason), still running, or not found. The job tools read
    /// it from the monitor's log file (zzJFProcessMonitor_log.xml) with FromFile.
    /// </summary>
    public class ProcessMonitoringResults
    {
        public ProcessEndType EndType { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public int ExitCode { get; set; }

        public string TerminateReason { get; set; }

        /// <summary>
        /// Reads results written as XML; null when the file is missing or cannot be read.
        /// </summary>
        public static ProcessMonitoringResults FromFile(string file_DPNE)
        {
            try
            {
                using (var stream_l = new FileStream(file_DPNE, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    return (ProcessMonitoringResults)new XmlSerializer(typeof(ProcessMonitoringResults)).Deserialize(stream_l);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
