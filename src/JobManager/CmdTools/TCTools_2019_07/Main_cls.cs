/*
 * Entry point of the TCTools_2019_07 command tool. It exposes the tool name, version stamp and
 * parsed arguments through ICmdTool, and MainExecute picks the work from the sub action. SetStatus
 * runs SubAction1_and_EVAL_cls. SubActionNext returns an empty result. Any other value, including
 * an unparsable or missing SubAction, returns a result that carries an error message naming the
 * raw value.
 */
using VALSALOR.Tools;
using VALSALOR.Tools.CLA;
using JobManager.CmdTools.Contracts;

namespace JobManager.CmdTools.TCTools_2019_07
{
    public class Main_cls : ICmdTool
    {

        public const string VersionStampValue = "(V2019-07-18.01/A.Doe)";

        public string VersionStamp
        {
            get
            {
                return VersionStampValue;
            }
        }

        public string CmdToolName { get  { return CmdToolNameConstant;   } }
        public const string CmdToolNameConstant = "TCTools_2019_07";

        CLAs_cls CLAs_Obj;

        public CLA_Base_cls LocalCLAs { get { return CLAs_Obj;   } }

        public Main_cls(CLAs_cls CLAs_Obj_p)
        {
            CLAs_Obj = CLAs_Obj_p;
        }



        public VALSALOR.Tools.JF_Return_cls MainExecute()
        {
            VALSALOR.Tools.JF_Return_cls Result_Obj = new VALSALOR.Tools.JF_Return_cls();

            switch (CLAs_Obj.SubAction_Enum)
            {
                
                case CLAs_cls.SubAction_Enums.SetStatus:
                    // The constructor only stores the argument object, so passing it by ref
                    // changes nothing here.
                    SubAction1_and_EVAL_cls SubAction1_and_EVAL_Obj = new SubAction1_and_EVAL_cls(ref CLAs_Obj);
                    // Run overwrites the result it is given with the one returned from writing the
                    // job results.
                    Result_Obj = SubAction1_and_EVAL_Obj.Run(ref Result_Obj);
                    break;
                case CLAs_cls.SubAction_Enums.SubActionNext:
                    // has no function, needed to get ObjectDataSet for Gui
                    break;

                default:
                    Result_Obj.ErrMsg = "No valid value vor SubAction found. Please check value of parameter: -SubAction\r\n" +
                       string.Format("#Debug Info: Value was [-SubAction {0}]", CLAs_Obj.SubAction)
                        ;
                    break;

            }

            return Result_Obj;

        }
    }
}
