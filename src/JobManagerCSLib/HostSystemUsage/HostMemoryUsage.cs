using System.ComponentModel;

namespace JobManagerCSLib.HostSystemUsage
{
    /// <summary>
    /// The memory usage of a job client host (current, 1, 5 and 15 minute averages in percent) and
    /// how its free memory rates against HostMemoryUsageSettings_cls.
    /// </summary>
    public class HostMemoryUsageResult_cls
    {
        public HostMemoryUsageResult_cls()
        {
            this.Status = HostMemoryUsageResultEnum.UNK;
            this.Message_Result = "";
            this.Message_Usage = "";
            this.MemoryUsageAverage_Current = -1;
            this.MemoryUsageAverage_Last1Min = -1;
            this.MemoryUsageAverage_Last5Min = -1;
            this.MemoryUsageAverage_Last15Min = -1;
        }

        public HostMemoryUsageResultEnum Status { get; set; }
        public string Message_Result { get; set; }
        public string Message_Usage { get; set; }
        public int MemoryUsageAverage_Current { get; set; }
        public int MemoryUsageAverage_Last1Min { get; set; }
        public int MemoryUsageAverage_Last5Min { get; set; }
        public int MemoryUsageAverage_Last15Min { get; set; }
    }

    /// <summary>
    /// Limits of free memory in MB: above MemoryUsageCheckOK the host is OK, down to
    /// MemoryUsageCheckERR a warning, below it an error.
    /// </summary>
    public class HostMemoryUsageSettings_cls
    {
        public const string HostMemoryUsageSettings = "Host Memory Usage Settings";

        public HostMemoryUsageSettings_cls()
        {
            this.MemoryUsageCheckOK = 1024;
            this.MemoryUsageCheckERR = 256;
        }

        [DisplayName("Memory usage check 1: OK")]
        [Description("Memory usage check returns OK, if the free memory is bigger than the given value (Default is 1024)\r\nunit is MB")]
        [Category(HostMemoryUsageSettings)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(10)]
        public float MemoryUsageCheckOK { get; set; }

        [DisplayName("Memory usage check 2: ERR")]
        [Description("Memory usage check returns ERR, if the free memory is smaller than the given value (Default is 256)\r\nunit is MB")]
        [Category(HostMemoryUsageSettings)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(20)]
        public float MemoryUsageCheckERR { get; set; }

        public override string ToString()
        {
            return string.Format("OK:>{0}mb ERR:<{1}mb", this.MemoryUsageCheckOK, this.MemoryUsageCheckERR);
        }
    }
}
