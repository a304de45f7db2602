/*
 * Holds a job client host's CPU utilization result and the percentage limits it is rated against.
 * The result starts unrated. The settings carry their limits with property grid attributes that
 * group them under one category and order them, and ToString sums the limits up in one line.
 */
using System.ComponentModel;

namespace JobManagerCSLib.HostSystemUsage
{
    /// <summary>
    /// The CPU utilization of a job client host (1, 5 and 15 minute averages in percent) and how it
    /// rates against HostCPUUtilizationSettings_cls.
    /// </summary>
    public class HostCPUUtilizationResult_cls
    {
        public HostCPUUtilizationResult_cls()
        {
            // Status starts at UNK with empty messages, and each average stays -1 until a caller
            // sets it.
            this.Status = HostCPUUtilizationResultEnum.UNK;
            this.Message_Result = "";
            this.Message_Usage = "";
            this.CPUUtilizationAverage_Last1Min = -1;
            this.CPUUtilizationAverage_Last5Min = -1;
            this.CPUUtilizationAverage_Last15Min = -1;
        }

        public HostCPUUtilizationResultEnum Status { get; set; }
        public string Message_Result { get; set; }
        public string Message_Usage { get; set; }
        public int CPUUtilizationAverage_Last1Min { get; set; }
        public int CPUUtilizationAverage_Last5Min { get; set; }
        public int CPUUtilizationAverage_Last15Min { get; set; }
    }

    /// <summary>
    /// Limits in percent: below CpuUtilizationCheckOK the host is OK, up to CpuUtilizationCheckERR a
    /// warning, above it an error.
    /// </summary>
    public class HostCPUUtilizationSettings_cls
    {
        /// <summary>
        /// Shared Category name, so both limits appear together in the property grid.
        /// </summary>
        public const string HostCPUUtilizationSettings = "Host CPU Utilization Settings";

        public HostCPUUtilizationSettings_cls()
        {
            // These defaults are also written into the Description texts below, so a change here
            // should be made there too.
            this.CpuUtilizationCheckOK = 80;
            this.CpuUtilizationCheckERR = 95;
        }

        /// <summary>
        /// PropertyOrder 10 and 20 list OK before ERR in the grid.
        /// </summary>
        [DisplayName("CPU utilization check 1: OK")]
        [Description("CPU utilization check returns OK, if the utilization of the last minute is below the given value (Default is 80)\r\nunit is %")]
        [Category(HostCPUUtilizationSettings)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(10)]
        public int CpuUtilizationCheckOK { get; set; }

        [DisplayName("CPU utilization check 2: ERR")]
        [Description("CPU utilization check returns ERR, if the utilization of the last minute is above the given value (Default is 95)\r\nunit is %")]
        [Category(HostCPUUtilizationSettings)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(20)]
        public int CpuUtilizationCheckERR { get; set; }

        public override string ToString()
        {
            // With the defaults this gives "OK:<80% ERR:>95%".
            return string.Format("OK:<{0}% ERR:>{1}%", this.CpuUtilizationCheckOK, this.CpuUtilizationCheckERR);
        }
    }
}
