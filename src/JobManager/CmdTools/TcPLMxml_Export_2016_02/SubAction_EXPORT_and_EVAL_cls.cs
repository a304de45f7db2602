/*
 * Exports each object of the current job to a PLMxml file with an external export program, then
 * archives the file. Run walks the job's objects twice: first RunForObject processes each object,
 * then a second pass interprets process state, fills missing end times and the job end time, and
 * writes the job result. For each object the steps are temp directory, export process, file check,
 * move to archive and duration. Each step records its outcome in one of four shared result
 * sections, which are cleared for every object, and most steps run only while EntireResOK is true.
 */
using System;
using Microsoft.VisualBasic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace JobManager.CmdTools.TcPLMxml_Export_2016_02
{
    public class SubAction_EXPORT_and_EVAL_cls
    {
        private CLAs_cls CLAs_Obj;

        /// <summary>
        /// Container for the four sections below. RunForObject returns this same instance for every
        /// object, so its content changes on the next call.
        /// </summary>
        private JobManagerResultSections.ResultSecs_cls ResultSecs_Obj;
        private JobManagerResultSections.ResultSec_cls MoveToArch_ResultSec_Obj;
        private JobManagerResultSections.ResultSec_cls PLMxmlExpo_ResultSec_Obj;
        private JobManagerResultSections.ResultSec_cls PLMxmlEval_ResultSec_Obj;
        private JobManagerResultSections.ResultSec_cls PLMxmlDura_ResultSec_Obj;

        public SubAction_EXPORT_and_EVAL_cls(ref CLAs_cls CLAs_Obj_p)
        {
            ResultSecs_Obj = new JobManagerResultSections.ResultSecs_cls("PLMxml_Expo", "0001");
            CLAs_Obj = CLAs_Obj_p;
            ResetToDefaultValues();
        }

        public void ResetToDefaultValues()
        {
            // Clearing first keeps sections from piling up across objects. Each field is then
            // re-pointed at a freshly added section that starts with code "0" and message "~".
            ResultSecs_Obj.ResultSec_Objs.Clear();
            PLMxmlExpo_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("XmlEx", "0", "~", false);
            MoveToArch_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("MtoAr", "0", "~", false);
            PLMxmlEval_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("PEval", "0", "~", false);
            PLMxmlDura_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("Durat", "0", "~", false);
        }

        public VALSALOR.Tools.JF_Return_cls Run()
        {
            VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls ProcessStateInterpreted_Obj = new VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls();
            // First pass: run the export for every object. The returned sections are not kept,
            // because each object's outcome is copied into its ProcessData_Obj inside
            // RunForObject.
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetLoop_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj = ObjectDataSetLoop_Obj;
                RunForObject(ref ObjectDataSetCur_Obj);
            }
            // Second pass, after all exports: attach the job's process state collection to each
            // object and compute the object's current status from it.
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetLoop_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj = ObjectDataSetLoop_Obj;
                ObjectDataSetCur_Obj.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                ObjectDataSetCur_Obj.ObjectProcStateColStatusCur = ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref ObjectDataSetCur_Obj, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
                // An end time equal to the value built here counts as never set and is replaced by
                // the current time.
                if (System.DateTime.Compare(ObjectDataSetCur_Obj.ProcessData_Obj.ProcessTimeEnd, new System.DateTime(1900, 1, 1)) == 0)
                {
                    ObjectDataSetCur_Obj.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
                }
            }
            CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
            // The job end time is set before writing, and the write's return object becomes the
            // tool's result.
            return CLAGlobal.Instance.JobData2Result_Write();
        }

        public JobManagerResultSections.ResultSecs_cls RunForObject(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_ObjCur_p)
        {
            // Resets all four sections so that this object's result carries nothing over from the
            // previous one.
            ResetToDefaultValues();
            Controller.Tools.PrintLine(Controller.Tools.PrintType_enum.DoPrint, '.');
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Start PLMxml_Export for", ObjectData_ObjCur_p.ObjectCliName);
            ObjectData_ObjCur_p.ProcessData_Obj.ProcessTimeStart = DateAndTime.Now;

            string tempDir_DP = TempDirGet(ref ObjectData_ObjCur_p);
            // TempDirGet only logs a creation failure, so the directory's existence is checked
            // here; if it is missing, the export section gets code PLMxml_Expo-0002.
            if (!System.IO.Directory.Exists(tempDir_DP))
            {
                PLMxmlExpo_ResultSec_Obj.ResCode = "PLMxml_Expo-0002";
                PLMxmlExpo_ResultSec_Obj.ResMsg = "ERR:Create JobTemp";
            }
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.Verbose, "ExpoProcessTemp_DP", tempDir_DP);
            // The temp directory goes to TCNXOS_TMP_DIR_SET only while no section reports a
            // failure, and the export below is gated the same way.
            if (ResultSecs_Obj.EntireResOK())
            {
                GlobalTools_PLM.TCNXOS_TMP_DIR_SET(tempDir_DP);
            }
            if (ResultSecs_Obj.EntireResOK())
            {
                PLMxml_ExportExecute(ref ObjectData_ObjCur_p, ref tempDir_DP);
            }
            // EvalResult runs even when the export was skipped, so a missing XML file is always
            // recorded in the evaluation section and the log link is always set.
            EvalResult(ref ObjectData_ObjCur_p, tempDir_DP);
            if (ResultSecs_Obj.EntireResOK())
            {
                // The move requires every section to be OK, including the file check just done.
                MoveToArchive(ref ObjectData_ObjCur_p, tempDir_DP);
            }
            ObjectData_ObjCur_p.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
            try
            {
                // Duration is in seconds with two decimals; for example, a start at 10:00:00 and
                // an end at 10:01:15.2 gives "75.20".
                PLMxmlDura_ResultSec_Obj.ResMsg = ObjectData_ObjCur_p.ProcessData_Obj.ProcessTimeEnd.Subtract(ObjectData_ObjCur_p.ProcessData_Obj.ProcessTimeStart).TotalSeconds.ToString("0.00");
            }
            catch (Exception ex)
            {
            }
            // The combined message and the codes joined by ':' are copied onto the object before
            // the sections are reset for the next one.
            ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultMsg = ResultSecs_Obj.EntireResMsg(false);
            ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultCode = ResultSecs_Obj.EntireResCodes(false, ':');

            if (ResultSecs_Obj.EntireResOK())
            {
                ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultHasWarning = ResultSecs_Obj.EntireResHasWRN();
            }
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "End PLMxml export for", ObjectData_ObjCur_p.ObjectCliName);
            return ResultSecs_Obj;
        }

        private string TempDirGet(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            // The directory sits under the job root and is named item_rev_type, for example
            // 1000_A_<type>, after FileNameRemoveForbiddenChars replaces disallowed characters
            // with "_". Objects that share item, revision and type share one directory.
            string TempDir_DP = System.IO.Path.Combine(CLAGlobal.Instance.JobRoot_DP, VALSALOR.Tools.JF_ToolsFile.FileNameRemoveForbiddenChars(string.Format("{0}_{1}_{2}", ObjectDataSetCur_Obj_p.ObjectIr.ItemName, ObjectDataSetCur_Obj_p.ObjectIr.Rev, ObjectDataSetCur_Obj_p.ObjectUgMaster_Type), "_"));
            try
            {
                // CreateDirectory does nothing if the directory already exists. Other failures are
                // printed and swallowed, and the path is returned either way.
                System.IO.Directory.CreateDirectory(TempDir_DP);
            }
            catch (Exception ex)
            {
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "Error on creating directory", TempDir_DP);
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintEXC, "ExceptionMsg", ex.Message);
            }
            return TempDir_DP;
        }

        private void PLMxml_ExportExecute(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p, ref string ExpoProcessTemp_DP)
        {
            string Para_xml_file_DPNE = Para_xml_file_DPNE_Get(ref ObjectDataSetCur_Obj_p, ExpoProcessTemp_DP);
            string Para_log_DPNE = Para_log_DPNE_Get(ref ObjectDataSetCur_Obj_p, ExpoProcessTemp_DP);
            // When no program is configured, a default path is built from TC_ROOT through
            // StringEnvironValuesGet and written back to the global settings, so later objects
            // reuse it.
            if (CLAGlobal.Instance.ShellExecProg_DPNE.Trim() == "") { CLAGlobal.Instance.ShellExecProg_DPNE = VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet(@"%TC_ROOT%\bin\plmxml_export.exe"); }
            // Every value is escaped and wrapped in double quotes; for example, item 1000 and
            // revision A give -item="1000" -rev="A".
            string EX_Commands = string.Format(@"-item=""{0}"" -rev=""{1}""", CmdArgEscape(ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Item), CmdArgEscape(ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Rev));
            EX_Commands = EX_Commands + string.Format(@" -transfermode=""{0}"" -export_bom=""{1}"" -rev_rule=""{2}"" -xml_file=""{3}"" -log=""{4}""", CmdArgEscape(CLAs_Obj.transfermode), CmdArgEscape(CLAs_Obj.export_bom), CmdArgEscape(CLAs_Obj.rev_rule), CmdArgEscape(Para_xml_file_DPNE), CmdArgEscape(Para_log_DPNE));
            // Extra arguments have surrounding single quotes trimmed and are appended with no
            // separator, so the configured text must begin with its own space.
            if (CLAGlobal.Instance.ShellExecArguments.Trim() != "") { EX_Commands = EX_Commands + CLAGlobal.Instance.ShellExecArguments.Trim('\''); }
            EX_Commands = EX_Commands + string.Format(@" -u=""{0}"" -p=""{1}"" -g=""{2}""", CmdArgEscape(CLAGlobal.Instance.u), CmdArgEscape(CLAGlobal.Instance.p), CmdArgEscape(CLAGlobal.Instance.g));
            string ProcessStdOut = "";
            string ProcessStdErr = "";
            // ShellMaxDurationSEC is in seconds; for example, 90 becomes 90000 milliseconds in the
            // call below.
            TimeSpan _ExProcessDuration = TimeSpan.FromSeconds(CLAGlobal.Instance.ShellMaxDurationSEC);
            string CmdJobLogGet_Value = CmdJobLogGet(ExpoProcessTemp_DP);
            string CmdErrorOutputLogGet_Value = CmdErrorOutputLogGet(ExpoProcessTemp_DP);
            VALSALOR.Tools.JF_Return_cls JF_Return_ExportPLM = new VALSALOR.Tools.JF_Return_cls();
            try
            {
                bool ShellExecOption = false;
                // The checked cast throws OverflowException for limits beyond int.MaxValue
                // milliseconds (about 24.8 days), which lands in the catch with code
                // PLMxml_Expo-0003. A nonzero exit code such as 1 gives PLMxml_Expo-0004 with
                // message "ERR:1".
                JF_Return_ExportPLM = Controller.Tools.ShellExecute("PLMxml_Export of IR:" + ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.ItemRev, CLAGlobal.Instance.ShellExecProg_DPNE, EX_Commands, ref ShellExecOption, ref ProcessStdOut, ref ProcessStdErr, checked((int)Math.Round(Math.Floor(_ExProcessDuration.TotalMilliseconds))), null);
                if (JF_Return_ExportPLM.ResultCode != 0)
                {
                    PLMxmlExpo_ResultSec_Obj.ResCode = "PLMxml_Expo-0004";
                    PLMxmlExpo_ResultSec_Obj.ResMsg = "ERR:" + JF_Return_ExportPLM.ResultCode.ToString();
                }
                else
                {
                    // Success here only means a zero result code; EvalResult still checks that the
                    // XML file exists.
                    PLMxmlExpo_ResultSec_Obj.ResCode = "0";
                    PLMxmlExpo_ResultSec_Obj.ResMsg = "OK";
                }
            }
            catch (Exception ex)
            {
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintEXC, "ExceptionMsg", ex.Message);
                PLMxmlExpo_ResultSec_Obj.ResMsg = "ERR: Exeption on Executing PLMxml export process";
                PLMxmlExpo_ResultSec_Obj.ResCode = "PLMxml_Expo-0003";
            }
        }

        /// <summary>
        /// Escapes a value for use inside double quotes under the usual Windows command-line
        /// parsing rules. Backslashes directly before a quote are doubled and the quote is escaped,
        /// so a"b becomes a\"b and a\"b becomes a\\\"b. Trailing backslashes are doubled, so
        /// C:\tmp\ becomes C:\tmp\\ and cannot escape the closing quote. Null converts to an empty
        /// string, which is returned as is.
        /// </summary>
        private static string CmdArgEscape(object Value_p)
        {
            string Value = Convert.ToString(Value_p);
            if (string.IsNullOrEmpty(Value)) { return Value; }
            Value = System.Text.RegularExpressions.Regex.Replace(Value, @"(\\*)""", @"$1$1\""");
            return System.Text.RegularExpressions.Regex.Replace(Value, @"(\\+)$", "$1$1");
        }

        /// <summary>
        /// The only check is that the XML file exists; the export's exit code is not consulted
        /// here. Whatever the outcome, the object's result link is set to the export log, which
        /// MoveToArchive later replaces with the archived file path.
        /// </summary>
        private void EvalResult(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p, string tempDir_DP_p)
        {
            string Para_xml_file_DPNE = Para_xml_file_DPNE_Get(ref ObjectDataSetCur_Obj_p, tempDir_DP_p);
            string Para_log_DPNE = Para_log_DPNE_Get(ref ObjectDataSetCur_Obj_p, tempDir_DP_p);
            try
            {
                if (System.IO.File.Exists(Para_xml_file_DPNE))
                {
                    PLMxmlEval_ResultSec_Obj.ResMsg = "OK";
                    PLMxmlEval_ResultSec_Obj.ResCode = "0";
                }
                else
                {
                    PLMxmlEval_ResultSec_Obj.ResMsg = "ERR";
                    PLMxmlEval_ResultSec_Obj.ResCode = "PLMxml_Expo-0005";
                }

            }
            catch (Exception ex)
            {
                // An exception from the check gets its own code, PLMxml_Expo-0006, separate from a
                // plain missing file.
                PLMxmlEval_ResultSec_Obj.ResMsg = "ERR";
                PLMxmlEval_ResultSec_Obj.ResCode = "PLMxml_Expo-0006";
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "EXP", Para_xml_file_DPNE);
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintEXC, "ex.Message", ex.Message);
            }
            ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultLink = Controller.Tools.JobLog_lnkGen(Para_log_DPNE);
        }

        private void MoveToArchive(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p, string tempDir_DP_p)
        {
            VALSALOR.Tools.JF_Return_cls JF_Return_Other = new VALSALOR.Tools.JF_Return_cls();
            string MoveToArchiveDir_DP = "";
            string Para_xml_file_DPNE = Para_xml_file_DPNE_Get(ref ObjectDataSetCur_Obj_p, tempDir_DP_p);
            string Para_log_DPNE = Para_log_DPNE_Get(ref ObjectDataSetCur_Obj_p, tempDir_DP_p);
            // Target directory precedence: CustomMoveToArchive_DP if set, otherwise a directory
            // derived from JobMgrDataOrg_Root_DP for this object, otherwise none.
            if (!string.IsNullOrEmpty(CLAs_Obj.CustomMoveToArchive_DP)) { MoveToArchiveDir_DP = CLAs_Obj.CustomMoveToArchive_DP; } else if (!string.IsNullOrEmpty(CLAGlobal.Instance.JobMgrDataOrg_Root_DP)) { MoveToArchiveDir_DP = Controller.Tools.JobMgrDataOrg_ObjectDataSet_GetRootDir_DP(ObjectDataSetCur_Obj_p, CLAGlobal.Instance.JobMgrDataOrg_Root_DP); }
            // With no target, the step counts as a success with message "NO", and the XML file
            // stays in the temp directory.
            if (string.IsNullOrEmpty(MoveToArchiveDir_DP))
            {
                MoveToArch_ResultSec_Obj.ResMsg = "NO";
                MoveToArch_ResultSec_Obj.ResCode = "0";
                ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
                return;
            }
            JF_Return_Other = VALSALOR.Tools.JF_ToolsFile.DirCreate(MoveToArchiveDir_DP);
            // A creation failure is recorded with code "1", but the copy is still attempted. A
            // later success or exception overwrites these values.
            if (!JF_Return_Other.ResultIsEverythingOk)
            {
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, string.Format("Error creating dir: {0}", MoveToArchiveDir_DP));
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, JF_Return_Other.Ex.Message);
                MoveToArch_ResultSec_Obj.ResMsg = "ERR:Create Archiv Dir";
                MoveToArch_ResultSec_Obj.ResCode = "1";
            }
            // Only the file name and extension of the XML file are kept, for example 1000_A.xml,
            // placed in the archive directory.
            string PLMxml_MoveToDPNE = System.IO.Path.Combine(MoveToArchiveDir_DP, VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(Para_xml_file_DPNE));            
            try
            {
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.Verbose, "Move from", Para_xml_file_DPNE);
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.Verbose, "Move to", PLMxml_MoveToDPNE);
                // The move is a copy that overwrites any existing archived file, followed by
                // deleting the source only once the target exists.
                System.IO.File.Copy(Para_xml_file_DPNE, PLMxml_MoveToDPNE, true);
                if (System.IO.File.Exists(PLMxml_MoveToDPNE))
                {
                    System.IO.File.Delete(Para_xml_file_DPNE);
                }
                ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultLink = PLMxml_MoveToDPNE;
                MoveToArch_ResultSec_Obj.ResMsg = "OK";
                MoveToArch_ResultSec_Obj.ResCode = "0";
            }
            catch (Exception ex)
            {
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "EX on processing file", Para_xml_file_DPNE + "->" + PLMxml_MoveToDPNE);
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintEXC, "ExceptionMsg", ex.Message);
                MoveToArch_ResultSec_Obj.ResMsg = "ERR";
                MoveToArch_ResultSec_Obj.ResCode = "PLMxml_Expo-0007";
            }
        }

        private string Para_log_DPNE_Get(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p, string tempDir_DP_p)
        {
            // The log name is the fixed 01_ExpoXML_Log.txt. The format string has no placeholders,
            // so the item and revision passed to it change nothing, and logs are told apart only
            // by their temp directory.
            return System.IO.Path.Combine(tempDir_DP_p, VALSALOR.Tools.JF_ToolsFile.FileNameRemoveForbiddenChars(string.Format("01_ExpoXML_Log.txt", ObjectDataSetCur_Obj_p.ObjectIr.ItemName, ObjectDataSetCur_Obj_p.ObjectIr.Rev), "_"));
        }

        private string CmdJobLogGet(string tempDir_DP_p)
        {
            return System.IO.Path.Combine(tempDir_DP_p , "CMDJobLog.txt");
        }

        private string CmdErrorOutputLogGet(string tempDir_DP_p)
        {
            return System.IO.Path.Combine(tempDir_DP_p, "CMDErrorOutputLog.txt");
        }

        private string Para_xml_file_DPNE_Get(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p, string ExpoProcessTemp_DP)
        {
            return System.IO.Path.Combine(ExpoProcessTemp_DP, Para_xml_file_NE_Get(ref ObjectDataSetCur_Obj_p));
        }

        /// <summary>
        /// Public and static, so the XML file name can be computed from an object alone; item 1000
        /// with revision A gives 1000_A.xml. Unlike the temp directory name, the type is not part
        /// of it.
        /// </summary>
        public static string Para_xml_file_NE_Get(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            return VALSALOR.Tools.JF_ToolsFile.FileNameRemoveForbiddenChars(string.Format("{0}_{1}.xml", ObjectDataSetCur_Obj_p.ObjectIr.ItemName, ObjectDataSetCur_Obj_p.ObjectIr.Rev), "_");
        }
    }
}
