/*
 * Runs an external tcxml_import command for each object in the global job data, judges each import
 * from the files the importer leaves behind, and then writes the job result. Run calls
 * RunForObject for every object, then interprets process state and stamps end times before handing
 * off to JobData2Result_Write. RunForObject resets three shared result sections (import,
 * evaluation, duration), creates a per-object temp directory, runs the import only while the
 * sections report OK, and always evaluates and records timing and combined codes on the object.
 * Because the sections are instance fields that are reset for each object, the returned collection
 * reflects only the object processed last.
 */
using System;
using System.Collections.Generic;
using System.IO;

using System.Linq;

using FS = VALSALOR.PlmJobManager.JobServer;

using VALSALOR;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using JobManager.CmdTools.Controller;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace JobManager.CmdTools.TcPLMxml_Export_2016_02
{
    public class TcXml_IMPORT_and_EVAL_cls
    {
        CLAs_cls CLAs_Obj;

        /// <summary>
        /// Combined result for one object: its overall OK state, messages and codes are copied onto
        /// the object at the end of RunForObject. It is created once per instance and emptied by
        /// ResetToDefaultValues.
        /// </summary>
        JobManagerResultSections.ResultSecs_cls ResultSecs_Obj = new JobManagerResultSections.ResultSecs_cls("TCXmlImport", "0001");
        /// <summary>
        /// Import-step section (added as "XmlImp"). It is set by TCXml_ImportExecute, and by
        /// RunForObject when the temp directory is missing.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls PLMxmlExpo_ResultSec_Obj;
        /// <summary>
        /// Evaluation section, set only by EvalResult from the importer's log and results files.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls PLMxmlEval_ResultSec_Obj;
        /// <summary>
        /// Duration section; its message receives the elapsed seconds of one object's run.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls PLMxmlDura_ResultSec_Obj;

        public TcXml_IMPORT_and_EVAL_cls(ref CLAs_cls CLAs_Obj_p)
        {
            CLAs_Obj = CLAs_Obj_p;
            // Builds the three sections so the fields are never null before Run or RunForObject
            // use them.
            ResetToDefaultValues();
        }
        public void ResetToDefaultValues()
        {

            // Clearing first keeps repeated resets from piling up sections, and the three fields
            // are re-pointed at the fresh ones.
            ResultSecs_Obj.ResultSec_Objs.Clear();
            PLMxmlExpo_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("XmlImp", "0", "~", false);
            PLMxmlEval_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("PEval", "0", "~", false);
            PLMxmlDura_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("Durat", "0", "~", false);

        }

        public JF_Return_cls Run()
        {
            // First pass: imports every object. The foreach variable is read-only and cannot be
            // passed by ref, so it is copied into a local.
            foreach (ObjectData_cls item in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                ObjectData_cls ObjectData_Item_Cur = item;
                RunForObject(ref ObjectData_Item_Cur);
            }
            ProcessStateInterpreted_cls ProcessStateInterpreted_Obj = new ProcessStateInterpreted_cls();
            // Second pass runs only after every import has finished, so state interpretation sees
            // each object's final result.
            foreach (ObjectData_cls item in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                ObjectData_cls ObjectData_Item_Cur = item;
                // Each object gets the job-level process state column before its state is
                // interpreted.
                ObjectData_Item_Cur.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                ObjectData_Item_Cur.ObjectProcStateColStatusCur = ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref ObjectData_Item_Cur, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
                // Fallback end time for any object whose end time still equals the reset date.
                if ((DateTime.Compare(ObjectData_Item_Cur.ProcessData_Obj.ProcessTimeEnd, VALSALOR.Tools.JF_ToolsFile.JF_DateReset) == 0))
                    ObjectData_Item_Cur.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;

            }
            // The whole-job end time is stamped before writing, so the written result includes it.
            CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
            return CLAGlobal.Instance.JobData2Result_Write();
        }

        public JobManagerResultSections.ResultSecs_cls RunForObject(ref ObjectData_cls ObjectData_ObjCur_p)
        {
            // Resetting here keeps the previous object's codes out of this object's result.
            ResetToDefaultValues();
            Tools.PrintLine(Tools.PrintType_enum.DoPrint, '.');
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Start TCXml Import for", ObjectData_ObjCur_p.ObjectCliName, true, "");

            ObjectData_ObjCur_p.ProcessData_Obj.ProcessTimeStart = DateAndTime.Now;
            // TempDirGet swallows creation errors, so the directory's existence is checked here
            // instead.
            string ImpProcessTemp_DP = TempDirGet(ref ObjectData_ObjCur_p);
            if (!Directory.Exists(ImpProcessTemp_DP))
            {
                // This error code is what the following EntireResOK checks see, which skips the
                // temp setting and the import.
                PLMxmlExpo_ResultSec_Obj.ResCode = "TCxml_Imp-0002";
                PLMxmlExpo_ResultSec_Obj.ResMsg = "ERR:Create JobTemp";
            }

            Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "ImpProcessTemp_DP", ImpProcessTemp_DP, true, "");
            if ((ResultSecs_Obj.EntireResOK()))
            {
                // Points the tool's temp directory at the per-object directory before the import
                // starts.
                GlobalTools_PLM.TCNXOS_TMP_DIR_SET(ImpProcessTemp_DP);
            }
            if ((ResultSecs_Obj.EntireResOK()))
            {
                TCXml_ImportExecute(ref ObjectData_ObjCur_p, ref ImpProcessTemp_DP);
            }

            // Evaluation runs even when the import was skipped or failed; it writes only the
            // evaluation section.
            EvalResult(ref ObjectData_ObjCur_p, ImpProcessTemp_DP);

            ObjectData_ObjCur_p.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;

            try
            {
                // Formats seconds with two decimals, e.g. 12.3456 s gives "12.35" (the separator
                // follows the current culture). Any exception is ignored, and the section keeps
                // its reset message.
                PLMxmlDura_ResultSec_Obj.ResMsg = ObjectData_ObjCur_p.ProcessData_Obj.ProcessTimeEnd.Subtract(ObjectData_ObjCur_p.ProcessData_Obj.ProcessTimeStart).TotalSeconds.ToString("0.00");
            }
            catch (Exception ex)
            {
            }

            ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultMsg = ResultSecs_Obj.EntireResMsg();
            ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultCode = ResultSecs_Obj.EntireResCodes(false);
            if ((ResultSecs_Obj.EntireResOK()))
            {
                // The warning flag is updated only when every section is OK; otherwise the
                // object's previous value stays.
                ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultHasWarning = ResultSecs_Obj.EntireResHasWRN();
            }


            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "End TcXml import for", ObjectData_ObjCur_p.ObjectCliName, true, "");

            // The same collection is reset by the next RunForObject call, so callers must read it
            // before then.
            return ResultSecs_Obj;
        }



        private string TempDirGet(ref ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            // The directory is JobRoot_DP plus the object's file-system name with leading and
            // trailing underscores trimmed, e.g. "_A_01_" becomes "A_01".
            string ResPath_DPN = Path.Combine(CLAGlobal.Instance.JobRoot_DP, string.Format("{0}", ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.ObjectCliName_FileSys.Trim('_')));


            try
            {
                // Creation failures are printed and swallowed, and the path is returned anyway;
                // RunForObject checks whether it exists.
                Directory.CreateDirectory(ResPath_DPN);
            }
            catch (Exception ex)
            {
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Error on creating directory", ResPath_DPN, true, "");
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "ExceptionMsg", ex.Message, true, "");
            }
            return ResPath_DPN;
        }

        private void TCXml_ImportExecute(ref ObjectData_cls ObjectDataSetCur_Obj_p, ref string ExpoProcessTemp_DP)
        {
            string Xml_Para_File_DPNE_Par = TcXml_EXPORT_and_EVAL_cls.Para_xml_file_DPNE_Get(ref ObjectDataSetCur_Obj_p);

            // The default program name is written back to the global setting, so later objects
            // reuse it.
            if (CLAGlobal.Instance.ShellExecProg_DPNE.Trim() == "")
                CLAGlobal.Instance.ShellExecProg_DPNE = "tcxml_import";
            string cmdArgsToExeName = "";

            // Example with user x and no group or password set: ` -low_level -file="<para file>"
            // -u="x" -g="dba" `.
            cmdArgsToExeName += string.Format(" -low_level -file=\"{0}\"", Xml_Para_File_DPNE_Par);
            // A missing group becomes "dba", stored globally for later objects.
            if (string.IsNullOrEmpty(CLAGlobal.Instance.g))
                CLAGlobal.Instance.g = "dba";
            cmdArgsToExeName += string.Format(" -u=\"{0}\" -g=\"{1}\" ", CLAGlobal.Instance.u, CLAGlobal.Instance.g);

            // The password argument is added only when one is set.
            if (!string.IsNullOrEmpty(CLAGlobal.Instance.p))
                cmdArgsToExeName += string.Format(" -p=\"{0}\" ", CLAGlobal.Instance.p);
            // Extra arguments lose surrounding single quotes. No space is inserted before them;
            // they rely on the trailing space of the -g or -p segment.
            if (CLAGlobal.Instance.ShellExecArguments.Trim() != "")
                cmdArgsToExeName += CLAGlobal.Instance.ShellExecArguments.Trim('\'');

            JF_Return_cls JF_ExeRun_Return_Obj = new JF_Return_cls();


            string ExeSysOut = "";
            string ExeSysErr = "";
            // The configured maximum duration in seconds becomes the timeout passed to
            // ShellExecute in milliseconds.
            TimeSpan SpanTimeOut = TimeSpan.FromSeconds(CLAGlobal.Instance.ShellMaxDurationSEC);
            // Both command output logs are written inside the per-object temp directory.
            string JobLogFile_DPN = CmdJobLogGet(ExpoProcessTemp_DP);
            string ErrorOutputLogFile_DPN = CmdErrorOutputLogGet(ExpoProcessTemp_DP);
            try
            {
                bool WaitForExit = true;
                // The checked cast throws OverflowException for timeouts above int.MaxValue
                // milliseconds, which the catch below records as TCxml_Imp-0003.
                JF_ExeRun_Return_Obj = Tools.ShellExecute(("TCXmlImport of Obj:" + ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.DefaultObjectCliName), CLAGlobal.Instance.ShellExecProg_DPNE, cmdArgsToExeName, ref WaitForExit, ref ExeSysOut, ref ExeSysErr, checked((int)Math.Round(Math.Floor(SpanTimeOut.TotalMilliseconds))), null, null, JobLogFile_DPN, ErrorOutputLogFile_DPN, "");
                if ((JF_ExeRun_Return_Obj.ResultCode != 0))
                {
                    // A non-zero exit result is recorded with its number, e.g. "ERR:1".
                    PLMxmlExpo_ResultSec_Obj.ResCode = "TCxml_Imp-0004";
                    PLMxmlExpo_ResultSec_Obj.ResMsg = ("ERR:" + JF_ExeRun_Return_Obj.ResultCode);
                }
                else
                {
                    PLMxmlExpo_ResultSec_Obj.ResCode = "0";
                    PLMxmlExpo_ResultSec_Obj.ResMsg = "OK";
                }
            }
            catch (Exception ex)
            {
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "ExceptionMsg", ex.Message, true, "");
                PLMxmlExpo_ResultSec_Obj.ResMsg = "ERR: Exeption on Executing TCxml import process";
                PLMxmlExpo_ResultSec_Obj.ResCode = "TCxml_Imp-0003";
            }
        }

        private void EvalResult(ref ObjectData_cls ObjectDataSetCur_Obj_p, string tempDir_DP_p)
        {
            // The log and results paths are derived from the same parameter file path that the
            // import used.
            string Xml_Para_File_DPNE_Par = TcXml_EXPORT_and_EVAL_cls.Para_xml_file_DPNE_Get(ref ObjectDataSetCur_Obj_p);
            string ImportResultsFileGet_DPNE = ImportResultsFileGet(Xml_Para_File_DPNE_Par);
            string ImportLogFileGet_DPNE = ImportLogFileGet(Xml_Para_File_DPNE_Par);
            try
            {

                // Stage one: the importer log must exist and report full success; a missing log
                // gives TCxml_Imp-0005.
                if (File.Exists(ImportLogFileGet_DPNE))
                {
                    try
                    {
           
                        string ImportLogFileGet_DPNE_FileData = System.IO.File.ReadAllText(ImportLogFileGet_DPNE);
                        ImportLogFileGet_DPNE_FileData = VALSALOR.Tools.JF_ToolsString.StringRemoveMultipleChars(ImportLogFileGet_DPNE_FileData.Trim(), ' ');
                        // Both phrases must appear. The second requires a space after "0", so
                        // "failed : 0 " matches, but "failed : 10" does not, nor a "failed : 0"
                        // that ends the trimmed text.
                        if (ImportLogFileGet_DPNE_FileData.Trim().Contains("The import operation is completed successfully") & ImportLogFileGet_DPNE_FileData.Trim().Contains("Number of Objects Import failed : 0 "))
                        {
                            PLMxmlEval_ResultSec_Obj.ResMsg = "OK";
                            PLMxmlEval_ResultSec_Obj.ResCode = "0";
                        }
                        else
                        {
                            PLMxmlEval_ResultSec_Obj.ResMsg = "ERR";
                            PLMxmlEval_ResultSec_Obj.ResCode = "TCxml_Imp-0008";
                        }

                    }
                    catch (Exception ex)
                    {
                        PLMxmlEval_ResultSec_Obj.ResMsg = "ERR";
                        PLMxmlEval_ResultSec_Obj.ResCode = "TCxml_Imp-0009";
                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "EXP", ImportLogFileGet_DPNE, true, "");
                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "ex.Message", ex.Message, true, "");
                    }
                }
                else
                {
                    PLMxmlEval_ResultSec_Obj.ResMsg = "ERR";
                    PLMxmlEval_ResultSec_Obj.ResCode = "TCxml_Imp-0005";
                }
            }
            catch (Exception ex)
            {
                PLMxmlEval_ResultSec_Obj.ResMsg = "ERR";
                PLMxmlEval_ResultSec_Obj.ResCode = "TCxml_Imp-0006";
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "EXP", ImportLogFileGet_DPNE, true, "");
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "ex.Message", ex.Message, true, "");
            }

            // Stage two reads the results file only when stage one passed.
            if ((PLMxmlEval_ResultSec_Obj.ResOk))
            {
                try
                {
                    if (File.Exists(ImportResultsFileGet_DPNE))
                    {
                        try
                        {
                            List<string> ResultLines = new List<string>();
                            ResultLines.AddRange(System.IO.File.ReadAllLines(ImportResultsFileGet_DPNE));
                            // Blank lines and lines starting with "#" are dropped. If none remain,
                            // the OK from stage one stands.
                            ResultLines = ResultLines.Where(s => (!string.IsNullOrWhiteSpace(s) & !string.IsNullOrEmpty(s) & !(s.StartsWith("#")))).ToList();
                            // For each line, the text after its first space must start with "0 ".
                            // "obj1   0 failed" passes, while "obj1 3 failed" sets TCxml_Imp-0010
                            // and stops. A line without a space throws in Substring and ends as
                            // TCxml_Imp-0011.
                            foreach (var Line_Cur in ResultLines)
                                if (Line_Cur.Substring(Line_Cur.IndexOf(' ')).Trim().StartsWith("0 "))
                                {

                                    PLMxmlEval_ResultSec_Obj.ResMsg = "OK";
                                    PLMxmlEval_ResultSec_Obj.ResCode = "0";
                                }
                                else
                                {
                                    PLMxmlEval_ResultSec_Obj.ResMsg = "ERR";
                                    PLMxmlEval_ResultSec_Obj.ResCode = "TCxml_Imp-0010";
                                    break;
                                }
                        }
                        catch (Exception ex)
                        {
                            PLMxmlEval_ResultSec_Obj.ResMsg = "ERR";
                            PLMxmlEval_ResultSec_Obj.ResCode = "TCxml_Imp-0011";
                            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "EXP", ImportLogFileGet_DPNE, true, "");
                            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "ex.Message", ex.Message, true, "");
                        }
                    }
                    else
                    {
                        PLMxmlEval_ResultSec_Obj.ResMsg = "ERR";
                        PLMxmlEval_ResultSec_Obj.ResCode = "TCxml_Imp-0012";
                    }
                }
                catch (Exception ex)
                {
                    PLMxmlEval_ResultSec_Obj.ResMsg = "ERR";
                    PLMxmlEval_ResultSec_Obj.ResCode = "TCxml_Imp-0013";
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "EXP", ImportLogFileGet_DPNE, true, "");
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "ex.Message", ex.Message, true, "");
                }
            }

            // The log path is linked whatever the outcome, including when the log does not exist.
            ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultLink = ImportLogFileGet_DPNE;
        }

        public static string ImportResultsFileGet(string TCXmlExportFile_DPNE_p)
        {

            // Appends "_import_results.txt" to what ParsePath_DPN returns for the given path.
            return string.Format("{0}_import_results.txt", VALSALOR.Tools.JF_ToolsFile.ParsePath_DPN(TCXmlExportFile_DPNE_p));
        }
        public static string ImportLogFileGet(string TCXmlExportFile_DPNE_p)
        {
            // Appends "_importer.log" to what ParsePath_DPN returns; EvalResult reads this file in
            // stage one.
            return string.Format("{0}_importer.log", VALSALOR.Tools.JF_ToolsFile.ParsePath_DPN(TCXmlExportFile_DPNE_p));
        }

        private string CmdJobLogGet(string tempDir_DP_p)
        {
            // Receives the import command's job log through ShellExecute.
            return Path.Combine(tempDir_DP_p, "CMDJobLog.txt");
        }

        private string CmdErrorOutputLogGet(string tempDir_DP_p)
        {
            // Receives the import command's error output through ShellExecute.
            return Path.Combine(tempDir_DP_p, "CMDErrorOutputLog.txt");
        }
    }
}
