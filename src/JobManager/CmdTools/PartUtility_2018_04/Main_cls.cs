/*
 * Runs one part-utility job step chosen by the parsed command-line arguments. MainExecute reads
 * SubAction_Enum from the CLAs_cls object given to the constructor and hands that object, and
 * mostly the global settings too, to a single worker class. For PROCESSDATASETS and EVALUATE it
 * then runs UpdateImanFileProps_EXE_DPNE_RunIfNeedet, which may launch an external tool and write
 * into the same result object.
 */
using System;
using Microsoft.VisualBasic;
using System.IO;
using VALSALOR.Tools;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.Contracts;

namespace JobManager.CmdTools.PartUtility_2018_04
{
    /// <summary>
    /// Root class for all main functions
    /// </summary>
    public class Main_cls : ICmdTool
    {
        CLAs_cls CLAs_Obj;
        /// <summary>
        /// Static, so every constructor call overwrites it and all instances see the value from the
        /// most recently constructed one.
        /// </summary>
        public static ICLAGlobal CLAGlobal_Obj;

        public string VersionStamp
        {
            get
            {
                return PartUtility_2018_04_Main_VersionStamp.VersionStampStatic;
            }
        }

        public string CmdToolName
        {
            get
            {
                return "PartUtility_2018_04";
            }
        }

        public VALSALOR.Tools.CLA.CLA_Base_cls LocalCLAs
        {
            get
            {
                return CLAs_Obj;
            }
        }
        
        /// <summary>
        /// Default constructor
        /// </summary>
        public Main_cls(CLAs_cls cla_p, ICLAGlobal claGlobal_p)
        {
            CLAs_Obj = cla_p;
            CLAGlobal_Obj = claGlobal_p;
        }


        public JF_Return_cls MainExecute()
        {
            // Each handled case replaces this object; only the default case keeps ResultCode -100
            // and "nothing done", adding an ErrMsg.
            JF_Return_cls Result_Obj = new JF_Return_cls();
            Result_Obj.ResetToDefaultValues();
            Result_Obj.ResultCode = -100;
            Result_Obj.ResultMsg = "nothing done";

            // SubAction_Enum falls back to UnKown when Enum.Parse fails. A combined value such as
            // "EXTRACT,RUN" parses to 3, matches no case and also ends in default, as does
            // EVALUATE_Custom03 (16).
            switch (CLAs_Obj.SubAction_Enum)
            {
                case CLAs_cls.SubAction_Enums.EXTRACT:
                    Result_Obj = (new PartUtility_cls(CLAs_Obj, CLAGlobal_Obj)).ExtractLists();
                    break;
                case CLAs_cls.SubAction_Enums.RUN:
                    Result_Obj = (new PartUtility_cls(CLAs_Obj, CLAGlobal_Obj)).PartUtilityExecute();
                    break;
                case CLAs_cls.SubAction_Enums.PROCESSDATASETS:
                    Result_Obj = (new PartUtilityProcessDataSets_cls(CLAs_Obj)).Run();
                    UpdateImanFileProps_EXE_DPNE_RunIfNeedet(ref Result_Obj);
                    break;

                case CLAs_cls.SubAction_Enums.EVALUATE:
                    Result_Obj = (new EvalResult_cls(CLAs_Obj, CLAGlobal_Obj)).EvaluateResult();
                    UpdateImanFileProps_EXE_DPNE_RunIfNeedet(ref Result_Obj);
                    break;
                case CLAs_cls.SubAction_Enums.EVALUATE_TCDataSetNamedRefCleanUp:
                    Result_Obj = (new EvalResult_Custom04(CLAs_Obj)).EvaluateResult();
                    break;
                default:
                    Result_Obj.ErrMsg = "No valid value vor SubAction found. Please check value of parameter: -SubAction" + Environment.NewLine
                                        + String.Format("#Debug Info: Value was [-SubAction {0}]", CLAs_Obj.SubAction);
                    break;
            }            
            return Result_Obj;
        }

        /// <summary>
        /// Execute tool
        /// </summary>
        /// From Jira_Issue: PLM-173
        /// Date: 08.02.2017
        private JF_Return_cls UpdateImanFileProps_EXE_DPNE_RunIfNeedet(ref JF_Return_cls Return_Obj_pr)
        {
            // An empty path skips the step entirely and the result is returned unchanged.
            if (!String.IsNullOrEmpty(CLAs_Obj.UpdateImanFileProps_EXE_DPNE))
            {
                Tools.PrintLine(Tools.PrintType_enum.DoPrint, '#');
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Update Iman File Props", "Aktive");

                // A missing exe is only printed as an error; the result code from the preceding
                // worker stays as it was.
                if (File.Exists(CLAs_Obj.UpdateImanFileProps_EXE_DPNE))
                {
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Using tool", CLAs_Obj.UpdateImanFileProps_EXE_DPNE);
                    (new RfUpdateImanFileProps(ref CLAs_Obj)).Run(ref Return_Obj_pr);
                }
                else
                {
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "but missing tool", CLAs_Obj.UpdateImanFileProps_EXE_DPNE);
                }

                Tools.PrintLine(Tools.PrintType_enum.DoPrint, '#');
            }

            // Returns the same object that was passed by ref; the callers in MainExecute ignore
            // this return value.
            return Return_Obj_pr;
        }
    }
}
