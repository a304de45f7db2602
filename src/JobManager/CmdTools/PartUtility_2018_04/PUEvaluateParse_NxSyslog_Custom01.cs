/*
 * Provides a static callout that takes job object data by reference, plus a list of syslog section
 * lines, and walks each line in order.
 */
using System.Collections.Generic;
using VALSALOR.PlmJobManager.JobServer;

namespace JobManager.CmdTools.PartUtility_2018_04
{
    public class PUEvaluateParse_NxSyslog_Custom01
    {
        public PUEvaluateParse_NxSyslog_Custom01()
        {

        }
        public static void CallOutRepairParse(ref ObjectData_cls ObjectData_Obj_p, List<string> SyslogSection)
        {

            // A null SyslogSection throws here, and an empty list skips the loop.
            foreach (string var_ListItem in SyslogSection)
            {

            }


        }
    }
}
