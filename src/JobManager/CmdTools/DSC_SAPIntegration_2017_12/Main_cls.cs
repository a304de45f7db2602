/*
 * Dispatches a DSC SAP integration job to one sub-action runner chosen by the parsed -SubAction
 * value and returns that runner's result. The argument object is stored at construction and passed
 * by reference to each runner, so MainExecute depends on the constructor having set it.
 */
using VALSALOR.PlmJobManager.JobServer.SubActions;
using JobManager.CmdTools;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.Contracts;
using VALSALOR.Tools;
using VALSALOR.Tools.CLA;

namespace JobManager.CmdTools.DSC_SAPIntegration_2017_12
{
    public class Main_cls : ICmdTool
    {
        public const string CmdToolNameConst = "DSC_SAPIntegration_2017_12";
        private CLAs_cls CLAs_Obj;

        #region IJobManBaseCs Members

        public string VersionStamp
        {
            get
            {
                return "(V2020-01-13.01/A.Doe)";
            }
        }

        public string CmdToolName
        {
            get
            {
                return CmdToolNameConst;
            }
        }

        public CLA_Base_cls LocalCLAs
        {
            get
            {
                return CLAs_Obj;
            }
        }
        #endregion

        public Main_cls (CLAs_cls CLAs_Obj_p)
        {
            CLAs_Obj = CLAs_Obj_p;
        }


        public JF_Return_cls MainExecute()
        {
            JF_Return_cls result = new JF_Return_cls();

            // DSC_SAPUnlock and DSC_SAPExpo share an empty branch, so for them the freshly created
            // result is returned with no error message set.
            switch(CLAs_Obj.SubAction_Enum){
                case CLAs_cls.SubAction_Enums.DSC_SAPNxPartProcess:
                    // CLAs_Obj is passed by ref, so a runner can replace the stored argument
                    // object that LocalCLAs later returns.
                    result = new DSC_SAPIntegration_2017_12_41_PartProcess_cls(ref CLAs_Obj).Run();
                    break;
                case CLAs_cls.SubAction_Enums.DSC_SAPUnlock:
                case CLAs_cls.SubAction_Enums.DSC_SAPExpo:
                    break;
                case CLAs_cls.SubAction_Enums.DSC_SAPJT:
                    result = new DSC_SAPIntegration_2017_12_42_JTProcess_cls(ref CLAs_Obj).Run();
                    break;
                case CLAs_cls.SubAction_Enums.DSC_SAPCustomProcess:
                    // Only the custom process runner receives a directory, the data-to-process
                    // path from GlobalTools_ProcessDirOrg.
                    result = new DSC_SAPIntegration_2017_12_43_CustomProcess_cls(ref CLAs_Obj).Run(GlobalTools_ProcessDirOrg.P01_DataToProcess_DP);
                    break;
                default:
                    // Every value without a case above ends here, and the raw -SubAction text is
                    // echoed in the message to help trace the input.
                    result.ErrMsg = "No valid value vor SubAction found. Please check value of parameter: -SubAction"
                    + $"\r\n" + $"#Debug Info: Value was [-SubAction {CLAs_Obj.SubAction}]";
                    break;
            }
            

            return result;
        }
    }
}
