/*
 * Runs the tool with arguments parsed beforehand: the constructor stores the CLAs_cls, and
 * MainExecute picks the work from its SubAction_Enum, returning one JF_Return_cls either from the
 * chosen runner or carrying an error message.
 */
using System.Diagnostics;
using System.Windows.Forms;
using VALSALOR.Tools;
using JobManager.CmdTools.DomainModel;
using JobManager.CmdTools.Contracts;

namespace JobManager.CmdTools.NXUpdateStructure_2018_12
{
    public class Main_cls : ICmdTool
    {

        public const string VersionStampValue = "(V2019-10-17.01/S.Garrotix)";
        public string VersionStamp
        {
            get { return VersionStampValue; }
        }
        #region ICmdTool Members
        // Parameter 
        public const string CmdToolNameConst = "NXUpdateStructure_2018_12";

        public string CmdToolName
        {
            get { return CmdToolNameConst; }
        }

        private CLAs_cls CLAs_Obj;
        public VALSALOR.Tools.CLA.CLA_Base_cls LocalCLAs
        {
            get { return CLAs_Obj; }
        }

        public Main_cls(CLAs_cls CLAs_Obj_p)
        {
            CLAs_Obj = CLAs_Obj_p; 
        }

        public VALSALOR.Tools.JF_Return_cls MainExecute()
        {
            VALSALOR.Tools.JF_Return_cls ret = new VALSALOR.Tools.JF_Return_cls();

            // SubAction_Enum turns a missing or unparsable -SubAction value into UnKown instead of
            // throwing, so such input lands in the default branch.
            switch (CLAs_Obj.SubAction_Enum)
            {
                case CLAs_cls.SubAction_Enums.UpdateStructure:
                    UpdateStructure_and_EVAL_cls UpdStr_A_Eval_A_Obj = new UpdateStructure_and_EVAL_cls(ref CLAs_Obj);
                    // The fresh ret is handed in by ref and then replaced by Run's result, so
                    // whatever Run returns is what MainExecute returns.
                    ret = UpdStr_A_Eval_A_Obj.Run(ref ret);
                    break; 
                default:
                    // No work runs here; the message repeats the raw SubAction text, e.g.
                    // "[-SubAction Foo]" for an unknown value.
                    ret.ErrMsg = "No valid value vor SubAction found. Please check value of parameter: -SubAction" + "\r\n" +
                        string.Format("#Debug Info: Value was [-SubAction {0}]", CLAs_Obj.SubAction);
                    break;
            }
            return ret;
        }
        #endregion 


    }

}
