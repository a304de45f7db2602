/*
 * Entry point of the PSP2TC_2019_04 tool: it keeps the parsed arguments and, in MainExecute,
 * chooses the work from SubAction_Enum. Both the export pair and the import pair of sub-actions
 * run EVAL_Process with the arguments passed by ref. Any other value, including UnKnown and
 * EVAL_GetMetaDataTest, only yields an error message.
 */
using VALSALOR.PlmJobManager.JobServer.SubActions;

namespace JobManager.CmdTools.PSP2TC_2019_04
{
    public class Main_cls : JobManager.CmdTools.Contracts.ICmdTool
    {

        public const string VersionStampValue = "(V2020-01-15.01/K.Beispiel)";

        private CLAs_cls CLAs_Obj;
        public string VersionStamp { get { return VersionStampValue; } }
        public string CmdToolName { get { return "PSP2TC_2019_04"; } }
        public VALSALOR.Tools.CLA.CLA_Base_cls LocalCLAs { get { return CLAs_Obj; } }

        public Main_cls(CLAs_cls CLAs_Obj_p)
        {
            this.CLAs_Obj = CLAs_Obj_p;
        }

        public VALSALOR.Tools.JF_Return_cls MainExecute()
        {
            VALSALOR.Tools.JF_Return_cls JF_Return_Obj = new VALSALOR.Tools.JF_Return_cls();

            switch (CLAs_Obj.SubAction_Enum)
            {
                case CLAs_cls.SubAction_Enums.EVAL_ExportMetaData:
                case CLAs_cls.SubAction_Enums.EVAL_ExportXRef:
                    // Run receives the fresh return object by ref, and its own return value
                    // replaces it as the result.
                    JF_Return_Obj = new EVAL_Process(ref CLAs_Obj).Run(ref JF_Return_Obj);
                    break;
                case CLAs_cls.SubAction_Enums.EVAL_ImportMetaData:
                case CLAs_cls.SubAction_Enums.EVAL_ImportXRef:
                    JF_Return_Obj = new EVAL_Process(ref CLAs_Obj).Run(ref JF_Return_Obj);
                    break;

                // Only ErrMsg is filled; the rest of the return object keeps the values of a new
                // JF_Return_cls.
                default:
                    JF_Return_Obj.ErrMsg = "No valid value for SubAction found. Please check value of parameter: -SubAction\r\n"
                        + $"#Debug Info: Value was [-SubAction {CLAs_Obj.SubAction}]";
                    break;
            }
            return JF_Return_Obj;

        }

    }
}
