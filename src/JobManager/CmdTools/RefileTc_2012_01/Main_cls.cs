/*
 * Runs one call of the refile command tool, choosing the work from the SubAction setting.
 * MainExecute first runs the volume mapper when Refile_VolumeMapperUse is set. It then hands off
 * to one handler: list extraction, the refile run, result evaluation, custom evaluation or
 * per-dataset refile. It returns that handler's JF_Return_cls. After the EVALUATE and REFILE_PART
 * handlers it also calls UpdateImanFileProps_EXE_DPNE_RunIfNeedet, which passes the same result
 * object on to an external file-property tool when one is configured.
 */
using Microsoft.VisualBasic;
using VALSALOR.Tools;
using VALSALOR.Tools.CLA;
namespace JobManager.CmdTools.RefileTc_2012_01
{
    public class Main_cls : JobManager.CmdTools.Contracts.ICmdTool
    {
        #region Member
        CLAs_cls CLAs_Obj;
        /// <summary>
        /// Static, so each constructor call replaces the value seen by all instances of this class;
        /// the constructor must have run before anything reads it.
        /// </summary>
        public static JobManager.CmdTools.Contracts.ICLAGlobal CLAGlobal_Obj;
        #endregion
        #region Konstruktor
        public string VersionStamp { get { return RefileTc_2012_01_Main_VersionStamp.VersionStampStatic; } }
        public string CmdToolName { get { return "RefileTc_2012_01"; } }
        public VALSALOR.Tools.CLA.CLA_Base_cls LocalCLAs { get { return CLAs_Obj; } }
        public Main_cls(CLAs_cls cla_p, JobManager.CmdTools.Contracts.ICLAGlobal claGlobal_p)
        {
            CLAs_Obj = cla_p;
            CLAGlobal_Obj = claGlobal_p;
        }
        #endregion
        #region Methode
        public VALSALOR.Tools.JF_Return_cls MainExecute()
        {
            VALSALOR.Tools.JF_Return_cls Return_Obj = new VALSALOR.Tools.JF_Return_cls();
            Return_Obj.ResultCode = -100;
            Return_Obj.ResultMsg = "nothing done";

            if (CLAs_Obj.Refile_VolumeMapperUse == true)
            {
                Return_Obj.ResetToDefaultValues();
                JobManager.CmdTools.RefileTc_2012_01.VolumeMapper_cls VolMap_Obj = new JobManager.CmdTools.RefileTc_2012_01.VolumeMapper_cls(CLAs_Obj,CLAGlobal_Obj);
                Return_Obj = VolMap_Obj.Main();
            }


            Return_Obj.ResetToDefaultValues();
            // Each known SubAction replaces Return_Obj with the handler's own result object. Only
            // the default case keeps the object reset above and adds an error text to it.
            switch (CLAs_Obj.SubAction_Enum)
            {
                case CLAs_cls.SubAction_Enums.EXTRACT:
                    Return_Obj = new JobManager.CmdTools.RefileTc_2012_01.Refile_cls(CLAs_Obj,CLAGlobal_Obj).ExtractLists();
                    break;
                case CLAs_cls.SubAction_Enums.RUN:
                    Return_Obj = new JobManager.CmdTools.RefileTc_2012_01.Refile_cls(CLAs_Obj,CLAGlobal_Obj).ExecuteRefile();
                    break;
                case CLAs_cls.SubAction_Enums.EVALUATE:
                    Return_Obj = new RfEvaluateResult_cls(CLAs_Obj,CLAGlobal_Obj).EvaluateResult();
                    // Runs after evaluation so the property tool gets the evaluated result object;
                    // it receives it by ref and so may change or replace it.
                    UpdateImanFileProps_EXE_DPNE_RunIfNeedet(ref Return_Obj);
                    break;
                case CLAs_cls.SubAction_Enums.EVALUATE_Custom03:
                    Return_Obj = new RfEvaluateResult_Custom03(CLAs_Obj).EvaluateResult();
                    break;
                case CLAs_cls.SubAction_Enums.REFILE_PART:
                    Return_Obj = new JobManager.CmdTools.RefileTc_2012_01.RefileDataSets_cls(CLAs_Obj).Run();
                    UpdateImanFileProps_EXE_DPNE_RunIfNeedet(ref Return_Obj);
                    break;
                default:
                    // The raw -SubAction text is echoed so that an unknown or misspelt value can
                    // be seen in the output.
                    Return_Obj.ErrMsg = "No valid value vor SubAction found. Please check value of parameter: -SubAction\r\n" +
                                        string.Format("#Debug Info: Value was [-SubAction {0}]", CLAs_Obj.SubAction);
                    break;
            }
            return Return_Obj;
        }

        /// <summary>
        /// Does nothing unless UpdateImanFileProps_EXE_DPNE holds a path. When that file exists it
        /// hands Return_Obj_pr by ref to RfUpdateImanFileProps.Run. When the file is missing, only
        /// an error line is printed and the result is left as it was. It returns the reference it
        /// ends up holding, so callers that already passed it by ref can ignore the return value.
        /// </summary>
        private VALSALOR.Tools.JF_Return_cls UpdateImanFileProps_EXE_DPNE_RunIfNeedet(ref VALSALOR.Tools.JF_Return_cls Return_Obj_pr)
        {
            if (!string.IsNullOrEmpty(CLAs_Obj.UpdateImanFileProps_EXE_DPNE))
            {
                JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, '#', "");
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Update Iman File Props", "Aktive");
                if (System.IO.File.Exists(CLAs_Obj.UpdateImanFileProps_EXE_DPNE))
                {
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Using tool", CLAs_Obj.UpdateImanFileProps_EXE_DPNE);
                    JobManager.CmdTools.RefileTc_2012_01.RfUpdateImanFileProps RfUpdateImanFProps_Obj = new JobManager.CmdTools.RefileTc_2012_01.RfUpdateImanFileProps(ref CLAs_Obj);
                    RfUpdateImanFProps_Obj.Run(ref Return_Obj_pr);
                }
                else
                {
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "but missing tool", CLAs_Obj.UpdateImanFileProps_EXE_DPNE);
                }
                JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, '#', "");
            }
            return Return_Obj_pr;
        }
        #endregion
    }
}
