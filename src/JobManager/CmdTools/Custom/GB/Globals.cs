/*
 * Builds an object's archive path from three parts: the data root, then an eight-character folder
 * taken from the object name, then the full name.
 */
using JobManager.CmdTools.Controller;
using Microsoft.VisualBasic;

namespace JobManager.CmdTools.Custom.GB
{
    public class Globals
    {
        public static string RfResultEvalCustom_MxGB_Get_CB_Archiv_DP
               (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSet_Obj_p)
        {
            string retVal_p = "";
            // Pads the name with underscores and cuts it to eight characters, so "AB12" gives
            // "AB12____" and "ABCDEFGHIJ" gives "ABCDEFGH".
            string value_DP = (ObjectDataSet_Obj_p.ObjectName + Strings.StrDup(8, '_')).Substring(0, 8);
            retVal_p = System.IO.Path.Combine(
                System.IO.Path.Combine(CLAGlobal.Instance.JobMgrDataOrg_Root_DP, value_DP),
                ObjectDataSet_Obj_p.ObjectName);
            return retVal_p;
        }
    }
}
