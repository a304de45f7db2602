/*
 * Is the tool entry point that the CmdTools contract calls. It keeps the parsed arguments, reports
 * the tool name and version stamp, and routes MainExecute to the handler chosen by SubAction_Enum.
 */
using System.Windows.Forms;
using JobManager.CmdTools.Contracts;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager;

namespace JobManager.CmdTools.JobControl_2018_10
{
    public class Main_cls : JobManager.CmdTools.Contracts.ICmdTool
    {
        public const string VersionStampValue = "(V2018-10-30.01/S.Garrotix)";

        #region "private members"
        private CLAs_cls CLAs_Obj;
        #endregion

        #region "constructor"

        public Main_cls(CLAs_cls CLAs_Obj_p)
        {
            CLAs_Obj = CLAs_Obj_p;
        }
        #endregion

        #region "properties"
        public string VersionStamp
        {
            get { return VersionStampValue; }
        }

        public string CmdToolName
        {
            get
            {
                return "JobControl_2018_10";
            }
        }

        /// <summary>
        /// Returns the same argument object given to the constructor, typed as the CLA base class.
        /// </summary>
        public VALSALOR.Tools.CLA.CLA_Base_cls get_LocalCLAs()
        {
            return CLAs_Obj;
        }
        #endregion
        public VALSALOR.Tools.JF_Return_cls MainExecute()
        {
            VALSALOR.Tools.JF_Return_cls Return_Obj = new VALSALOR.Tools.JF_Return_cls();
            // Only ControlActivStatus has a handler; UnKown, which also covers any unparsable
            // -SubAction text, falls to the default branch.
            switch (CLAs_Obj.SubAction_Enum)
            {
                case CLAs_cls.SubAction_Enums.ControlActivStatus:
                    {
                        return new ControlActivStatus_cls(ref CLAs_Obj).Run(ref Return_Obj);
                    }

                default:
                    {
                        // Only ErrMsg is set here, along with the raw -SubAction text for
                        // diagnosis; ResultCode is left as the new result object has it.
                        Return_Obj.ErrMsg = "No valid value vor SubAction found. Please check value of parameter: -SubAction\r\n" + string.Format("#Debug Info: Value was [-SubAction {0}]", CLAs_Obj.SubAction);
                        return Return_Obj;
                    }

            }
        }

    }
}
