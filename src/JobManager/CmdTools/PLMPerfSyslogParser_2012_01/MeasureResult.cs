/*
 * Holds one set of figures read from syslog lines. Each field is nullable, so a line parser can
 * tell whether it has already been filled. ToString renders the set as one semicolon-separated
 * row.
 */
namespace JobManager.CmdTools.PLMPerfSyslogParser_2012_01
{
    
    public class MeasureResult
    {
        public System.Nullable<double> CpuTOTALReal;
        public System.Nullable<double> CpuUGMGRReal;
        public System.Nullable<double> CpuPDIReal;
        public System.Nullable<double> CpuSQLReal;
        public System.Nullable<double> LoadUpdCpu;
        public System.Nullable<double> LoadUpdCpuReal;

        public MeasureResult()
        {
        }

        public override string ToString()
        {
            // The column order differs from the field order. Null fields format as empty text, so
            // a result with only CpuTOTALReal set to 1.5 gives "1.5;;;;;". Numbers use the current
            // culture.
            return string.Format("{0};{1};{2};{3};{4};{5}",
                                 CpuTOTALReal,
                                 LoadUpdCpuReal,
                                 LoadUpdCpu,
                                 CpuUGMGRReal,
                                 CpuPDIReal,
                                 CpuSQLReal);
        }
    }
}
