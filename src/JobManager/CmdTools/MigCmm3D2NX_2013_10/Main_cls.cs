/*
 * Entry point of the tool: the constructor stores the parsed settings in a static field shared by
 * every instance, and MainExecute picks one handler per SubAction_Enum value, passing those
 * settings or a BOM comparison flag along. Each handler returns a JF_Return_cls. MainExecute hands
 * that back unchanged or, for CMM_ResultEval, chooses among several, and an unknown sub action
 * yields a fresh result carrying only an error message.
 */
using System.CodeDom;
using VALSALOR.Tools;
using VALSALOR.Tools.CLA;
using JobManager.CmdTools.Contracts;
using JobManager.CmdTools.DomainModel;

namespace JobManager.CmdTools.MigCmm3D2NX_2013_10
{
    public class Main_cls : JobManager.CmdTools.Contracts.ICmdTool
    {
        /// <summary>
        /// Static, so constructing a second Main_cls replaces the settings seen by all instances;
        /// MainExecute reads it and throws a NullReferenceException if no constructor has run.
        /// </summary>
        public static CLAs_cls CLAs_Obj;
        public string VersionStamp { get { return "(V2018-05-08.01/R.Baker)"; } }

        public string CmdToolName { get { return "MigIdeas2NX_2013_10"; } }
        public CLA_Base_cls LocalCLAs { get { return CLAs_Obj;} }

        public Main_cls(CLAs_cls CLAs_Obj_p, ICLAGlobal CLAGlobal_Obj_p)
        {
            Main_cls.CLAs_Obj = CLAs_Obj_p;
        }

        public VALSALOR.Tools.JF_Return_cls MainExecute()
        {
            VALSALOR.Tools.JF_Return_cls Return_Obj = new JF_Return_cls();
            switch (Main_cls.CLAs_Obj.SubAction_Enum)
            {
                case CLAs_cls.SubAction_Enums.Status_initial_InpListGen:
                    Return_Obj = Status_cls.Initial_InpListGen(Main_cls.CLAs_Obj); break;
                case CLAs_cls.SubAction_Enums.Status_initial_ResultEval:
                    Return_Obj = InitialResultEval.Run(CLAs_Obj); break;
                case CLAs_cls.SubAction_Enums.CMM_InpListGen:
                    Return_Obj = CMM_InpListGen_cls.Run(CLAs_Obj); break;
                case CLAs_cls.SubAction_Enums.CMM_ResultEval:
                    // This case runs three evaluations in a fixed order: CMM results, then the BOM
                    // comparison, then the migration report. The first result that is not OK is
                    // returned, else the one of the report step.
                    Return_Obj = CMM_ResultEval.Run(MigCmm3D2NX_2013_10.Main_cls.CLAs_Obj);
                    // BomView-Analyse ########################
                    JF_Return_cls BomCompair_Obj = BOMCompair_cls.RunShared(false);
                    // ########################################
                    JF_Return_cls Report_Obj = MigrationReportEval_cls.Run(CLAs_Obj);
                    // All three steps have already run here, even if the first failed; this line
                    // only chooses which result to return. Example: CMM OK and BOM not OK returns
                    // the BOM result, while CMM not OK returns its own result whatever the others
                    // gave.
                    if (Return_Obj.ResultIsEverythingOk) Return_Obj = BomCompair_Obj.ResultIsEverythingOk ? Report_Obj : BomCompair_Obj;
                    break;
                case CLAs_cls.SubAction_Enums.Status_final_InpListGen:
                    Return_Obj = Status_cls.Final_InpListGen(Main_cls.CLAs_Obj); break;
                case CLAs_cls.SubAction_Enums.Status_final_ResultEval:
                    Return_Obj = FinalResultEval.Run(CLAs_Obj);
                    break;
                case CLAs_cls.SubAction_Enums.Status_remigrate_InpListGen:
                    Return_Obj = Status_cls.remigrate_InpListGen(CLAs_Obj); break;
                case CLAs_cls.SubAction_Enums.Status_remigrate_ResultEval:
                    Return_Obj = RemigrateResultEval.Run(CLAs_Obj);
                    break;
                case CLAs_cls.SubAction_Enums.finalChk_ResultEval:
                    Return_Obj = FinalResultEval.Run(MigCmm3D2NX_2013_10.Main_cls.CLAs_Obj);
                    // BomView-Analyse ########################
                    Return_Obj = BOMCompair_cls.RunShared(true);
                    break;
                case CLAs_cls.SubAction_Enums.ChangeOwner_InpListGen:
                    // Uses the same input list generator as Status_final_InpListGen.
                    Return_Obj = Status_cls.Final_InpListGen(Main_cls.CLAs_Obj);
                    break;
                case CLAs_cls.SubAction_Enums.ChangeOwner_ResultEval:
                    Return_Obj = ChangeOwner_ResultEval.Run(MigCmm3D2NX_2013_10.Main_cls.CLAs_Obj); break;
                default:
                    // Also reached for UnKown, which SubAction_Enum returns when parsing fails,
                    // and for parsed values that match no case, such as 3; the message quotes the
                    // raw SubAction text.
                    Return_Obj.ErrMsg=
                            "No valid value vor parameter: -SubAction found."+"\r\n"
                          + " #Debug Info: Value where -SubAction "
                          + "\"" + Main_cls.CLAs_Obj.SubAction+ "\"" + "]";
                    break;
            }
            return Return_Obj;
        }
    }
}
