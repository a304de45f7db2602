/*
 * Runs the SolidEdge2TC_2019_11 job: it prints the tool name and version, hands the parsed
 * arguments to the runner for the chosen sub-action and returns that runner's result. The argument
 * object from the constructor is shared by reference with the runner, and MainExecute relies on it
 * having been set.
 */
using System;
using VALSALOR.Tools;
using VALSALOR.Tools.CLA;
using JobManager.CmdTools;
using JobManager.CmdTools.Contracts;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.SolidEdge2TC_2019_11;

namespace JobManager.CmdTools.SolidEdge2TC_2019_11 {
    public class Main_cls : ICmdTool
    {
        /// <summary>
        /// Kept as a constant so VersionStamp and the startup message report the same text.
        /// </summary>
        public const string VersionStampValue = "(V2020-01-13.03/B.Roe)";


        private CLAs_cls CLAs_Obj;

        #region IJobManBaseCs Members

        /// <summary>
        /// Version Stamp
        /// </summary>
        /// <value></value>
        public string VersionStamp
        {
            get
            {
                return VersionStampValue;
            }
        }

        /// <summary>
        /// Defines the main name of this CmdTool
        /// </summary>
        /// <remarks>
        /// This value activates the CmdTool`s configuration <br/>
        /// example [App.Config]: <CmdTools>[add key="SolidEdge2TC_2019_11" value="Bin\JobManager.CmdTools.SolidEdge2TC_2019_11.dll"/]</CmdTools>
        /// </remarks>
        public string CmdToolName
        {
            get
            {
                return "SolidEdge2TC_2019_11";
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
            // This initial result is passed by ref into the chosen runner, and the runner's return
            // value then replaces it; in the default branch it is returned with only ErrMsg set.
            JF_Return_cls result = new JF_Return_cls();


            //Output the actived Version Stamp
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, $"Tool [{ CmdToolName}], Version[{ VersionStamp}]");

            switch (CLAs_Obj.SubAction_Enum)
            {
                case CLAs_cls.SubAction_Enums.SolidEdgeAttributeExtract:
                    result = new SolidEdgeAttributeExtract_cls(ref CLAs_Obj).Run(ref result);
                    break;
                case CLAs_cls.SubAction_Enums.SolidEdgeTCImport:
                    result = new SolidEdgeTCImport_cls(ref CLAs_Obj).Run(ref result);
                    break;
                case CLAs_cls.SubAction_Enums.SolidEdgeTCBOMImport:
                    // The BOM import sub-action is run by SolidEdgeTCBOMRefImport_cls, whose name
                    // differs from the enum member.
                    result = new SolidEdgeTCBOMRefImport_cls(ref CLAs_Obj).Run(ref result);
                    break;
                default:
                    // UnKown, which is the fallback for unparsable SubAction text, and numeric
                    // values outside the enum both land here.
                    result.ErrMsg = "No valid value vor SubAction found. Please check value of parameter: -SubAction"
                    + $"\r\n" + $"#Debug Info: Value was [-SubAction {CLAs_Obj.SubAction}]";
                    break;
            }

            return result;
        }
    }
}
