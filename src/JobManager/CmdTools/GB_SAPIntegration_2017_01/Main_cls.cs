/*
 * Acts as the entry point of a command tool: it picks a processing class from the sub-action in
 * its parsed arguments, runs it and returns that class's result. Each runner gets the same
 * argument object by reference. A sub-action that matches no case yields a new result that holds
 * only an error message.
 */
using JobManager.CmdTools.Contracts;
using VALSALOR.Tools;

namespace JobManager.CmdTools.GB_SAPIntegration_2017_01
{
    public class Main_cls : ICmdTool
    {
        #region Empty_Template_Block
        public VALSALOR.Tools.CLA.CLA_Base_cls LocalCLAs
        {
            get { return CLAs_Obj; }
        }
        /// <summary>
        /// Holds the arguments given at construction; MainExecute reads the sub-action from this
        /// object.
        /// </summary>
        private CLAs_cls CLAs_Obj;

        public string VersionStamp
        {
            get { return ("(V2019-11-14.02/X.Dev)"); }
        }
        public string CmdToolName
        {
            get
            {
                return ("GB_SAPIntegration_2017_01");
            }
        }
        public Main_cls(CLAs_cls CLAs_Obj_p)
        {
            this.CLAs_Obj = CLAs_Obj_p;
        }
        #endregion  Empty_Template_Block

        public JF_Return_cls MainExecute()
        {
            var retVar = new JF_Return_cls();
            switch (CLAs_Obj.SubAction_Enum)
            {
                case CLAs_cls.SubAction_Enums.GB_SAPUnlock:
                    // The object is passed by ref, so a runner could replace the field itself and
                    // not only change its contents.
                    retVar = new GB_SAPUnlock_RunAndEVAL_cls(ref CLAs_Obj).Run();
                    break;
                case CLAs_cls.SubAction_Enums.GB_SAPExpo:
                    retVar = new GB_SAPExpo_RunAndEVAL_cls(ref CLAs_Obj).Run();
                    break;
                // These four sub-actions all go to the same processing class.
                case CLAs_cls.SubAction_Enums.GB_SAPNxCBProcessVari1:
                case CLAs_cls.SubAction_Enums.GB_SAPNxCBProcessVari3:
                case CLAs_cls.SubAction_Enums.GB_SAPRefileWithNxCBProcessVari4:
                case CLAs_cls.SubAction_Enums.GB_SAPRefileProcessVari6:
                    retVar = new GB_SAP_NXDataProcessAndEVAL_cls(ref CLAs_Obj).Run();
                    break;
                default:
                    // Puts the raw sub-action text into the message for debugging.
                    retVar.ErrMsg = string.Format("No valid value vor SubAction found. Please check value of parameter: -SubAction\r\n#Debug Info: Value was [-SubAction {0}]", CLAs_Obj.SubAction);
                    break;

            }
            return (retVar);
        }
    }
}
