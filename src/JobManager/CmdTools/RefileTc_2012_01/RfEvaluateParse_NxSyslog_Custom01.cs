/*
 * Provides a static syslog parse step: CallOutRepairParse takes a dataset by ref and a list of
 * syslog lines, and loops over those lines.
 */
using System.Collections.Generic;


namespace JobManager.CmdTools.RefileTc_2012_01
{
    public class RfEvaluateParse_NxSyslog_Custom01
    {
        public RfEvaluateParse_NxSyslog_Custom01()
        {
        }
        public static void CallOutRepairParse(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj_p, List<string> SyslogSection)
        {
            foreach (string syslogLn in SyslogSection)
            {
            }
        }
    }
}
