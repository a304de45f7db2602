/*
 * Entry object for the tool: it is built from parsed arguments and exposes the tool name, version
 * stamp and arguments. MainExecute dispatches on the sub-action. SubAction1 runs
 * SubAction1_and_EVAL_cls and returns whatever that run returns. SubAction2 returns an empty
 * result object. Any other value, including UnKown or an undefined number, returns a result
 * carrying an error message that quotes the raw SubAction text.
 */
using VALSALOR.Tools;
using VALSALOR.Tools.CLA;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.PlmJobManager.JobServer.SubActions;
using JobManager.CmdTools;
using JobManager.CmdTools.Contracts;
// own arguments_CLAs.vb namespace: JobManager.CmdTools.MyNewNamespace_Name_YYYY_MM
using JobManager.CmdTools.MyNewNamespace_Name_YYYY_MM;
using JobManagerResultSections;

namespace JobManager.CmdTools.MyNewNamespace_Name_YYYY_MM
{
    public class Main_cls : ICmdTool
    {

        private CLAs_cls CLAs_Obj;

        // *** GroupTemplate - Option 9 added "VBNet_CmdTool_Template_GroupMyNamespace_ByBat"
        public const string VersionStampValue = "(V20YY-MM-DD.01/M.Muster/E.Beispiel/K.Sample)";
        public string VersionStamp
        {
            get
            {
                return VersionStampValue;
            }
        }

        // *** GroupTemplate - Option 9 added "VBNet_CmdTool_Template_GroupMyNamespace_ByBat"
        public string CmdToolName
        {
            get
            {
                return "MyNewNamespace_Name_YYYY_MM";
            }
        }
        /// <summary>
        /// Exposes the same argument object, typed as the library base class.
        /// </summary>
        public VALSALOR.Tools.CLA.CLA_Base_cls LocalCLAs
        {
            get
            {
                return CLAs_Obj;
            }
        }

        public Main_cls(CLAs_cls CLAs_Obj_p)
        {
            CLAs_Obj = CLAs_Obj_p;
        }

        public VALSALOR.Tools.JF_Return_cls MainExecute()
        {
            var Return_Obj_fu = new VALSALOR.Tools.JF_Return_cls();
            // *** GroupTemplate - Option 9 added "VBNet_CmdTool_Template_GroupMyNamespace_ByBat"
            // # hier kommt die Auswertung für die unterschiedlichen SubActions
            switch (CLAs_Obj.SubAction_Enum)
            {
                case CLAs_cls.SubAction_Enums.SubAction1:
                    // The field itself is passed by ref; the shown constructor only copies it.
                    var SubAction0_Obj = new SubAction1_and_EVAL_cls(ref CLAs_Obj);
                    // Run receives the fresh result by ref but returns a different object, which
                    // replaces it here.
                    Return_Obj_fu = SubAction0_Obj.Run(ref Return_Obj_fu);
                    break;

                case CLAs_cls.SubAction_Enums.SubAction2:
                    break;

                default:
                    // For example, "-SubAction Foo" produces the debug line "#Debug Info: Value
                    // was [-SubAction Foo]".
                    Return_Obj_fu.ErrMsg = "No valid value vor SubAction found. Please check value of parameter: -SubAction" + "\r\n" + string.Format("#Debug Info: Value was [-SubAction {0}]", CLAs_Obj.SubAction);
                    break;
            }
            return Return_Obj_fu;
        }
    }
}
