/*
 * Runs an external TCXML export command for each object in the global job data and checks each
 * produced file. Run calls RunForObject per object; that method resets three result sections
 * (export, evaluation, duration), prepares a per-object temp directory, builds and runs the
 * command line, then EvalResult inspects the output file. The result sections are instance state
 * shared by these steps and rebuilt for every object, so a returned ResultSecs_cls only reflects
 * the latest object. After all exports, Run merges process-state information into every object,
 * stamps the job end time and writes the job result.
 */
using System;
using Microsoft.VisualBasic;
using JobManager.CmdTools.Controller;
using JobManagerResultSections;


namespace JobManager.CmdTools.TcPLMxml_Export_2016_02
{
    /// <summary>
    /// OVERVIEW over Methods:
    /// 
    ///      New
    ///      Run
    ///      RunForObject
    ///      
    /// </summary>
    public class TcXml_EXPORT_and_EVAL_cls
    {
        #region "Fields"

        private CLAs_cls CLAs_Obj;

        /// <summary>
        /// Collection that the overall result is aggregated from through EntireResOK, EntireResMsg,
        /// EntireResCodes and EntireResHasWRN in RunForObject.
        /// </summary>
        private ResultSecs_cls ResultSecs_Obj;
        /// <summary>
        /// The three section fields below are reassigned by every ResetToDefaultValues, so they
        /// always point into the current contents of ResultSecs_Obj.
        /// </summary>
        private ResultSec_cls PLMxmlExpo_ResultSec_Obj;
        private ResultSec_cls PLMxmlEval_ResultSec_Obj;
        private ResultSec_cls PLMxmlDura_ResultSec_Obj;
        #endregion

        #region "Constructor"

        public TcXml_EXPORT_and_EVAL_cls(ref CLAs_cls CLAs_Obj_p)
        {
            // The collection must exist before ResetToDefaultValues runs, because that method
            // clears it and adds the sections to it.
            this.ResultSecs_Obj = new ResultSecs_cls("TCXmlExport", "0001");

            this.CLAs_Obj = CLAs_Obj_p;

            this.ResetToDefaultValues();
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Discards the previous sections and creates fresh export, evaluation and duration
        /// sections, each starting with code "0" and message "~", so results from an earlier object
        /// never carry into the next one.
        /// </summary>
        public void ResetToDefaultValues()
        {
            this.ResultSecs_Obj.ResultSec_Objs.Clear();

            this.PLMxmlExpo_ResultSec_Obj = this.ResultSecs_Obj.AddNewResultSection("XmlEx", "0", "~");
            this.PLMxmlEval_ResultSec_Obj = this.ResultSecs_Obj.AddNewResultSection("PEval", "0", "~");
            this.PLMxmlDura_ResultSec_Obj = this.ResultSecs_Obj.AddNewResultSection("Durat", "0", "~");
        }

        /// <summary>
        /// Runs the export for every object first, then makes a second pass to interpret process
        /// states; the per-object ResultSecs_cls returned by RunForObject is not kept, and the
        /// method returns the outcome of writing the job result.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls Run()
        {
            VALSALOR.Tools.JF_Return_cls JF_Return_Obj = new VALSALOR.Tools.JF_Return_cls();

            foreach (var ObjectDataSetCur_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                // A foreach iteration variable cannot be passed by ref, so it is copied into a
                // local first.
                var ObjectData_ObjCur = ObjectDataSetCur_Obj;
                this.RunForObject(ref ObjectData_ObjCur);
            }


            // merge process log info into object data related list
            var ProcStatesInterpreter_Obj = new VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls();
            foreach (var ObjectDataCur_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                var ObjectData_Obj = ObjectDataCur_Obj;
                ObjectData_Obj.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                // Each object receives the job-level process-state collection and then gets its
                // current status derived from it together with the job data.
                ObjectData_Obj.ObjectProcStateColStatusCur = ProcStatesInterpreter_Obj.ProcessStateInterpreted(ref ObjectData_Obj, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
                // An end time still equal to the JF_DateReset marker means none was recorded, so
                // the current time is used instead.
                if (DateTime.Compare(ObjectData_Obj.ProcessData_Obj.ProcessTimeEnd, VALSALOR.Tools.JF_ToolsFile.JF_DateReset) == 0)
                {
                    ObjectData_Obj.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
                }
            }


            // Set before JobData2Result_Write so the written result includes the job-wide end
            // time.
            CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
            JF_Return_Obj = CLAGlobal.Instance.JobData2Result_Write();

            return JF_Return_Obj;
        }

        /// <summary>
        /// Steps run in a fixed order: reset, temp directory, TMP directory setting, export,
        /// evaluation, duration, then the object's process protocol; the TMP setting and the export
        /// are each gated on EntireResOK, while evaluation always runs.
        /// </summary>
        public ResultSecs_cls RunForObject(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_ObjCur_p)
        {
            // Resetting first keeps the previous object's error codes from blocking the
            // EntireResOK checks below.
            this.ResetToDefaultValues();
            Tools.PrintLine(Tools.PrintType_enum.DoPrint, '.');
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Start TCXml Export for", ObjectData_ObjCur_p.ObjectCliName);
            ObjectData_ObjCur_p.ProcessData_Obj.ProcessTimeStart = DateAndTime.Now;


            string ExpoProcessTemp_DP = this.TempDirGet(ref ObjectData_ObjCur_p);
            // TempDirGet only logs creation errors, so this existence check is where a failed
            // directory is recorded as TCxml_Expo-0002.
            if (!System.IO.Directory.Exists(ExpoProcessTemp_DP))
            {
                this.PLMxmlExpo_ResultSec_Obj.ResCode = "TCxml_Expo-0002";
                this.PLMxmlExpo_ResultSec_Obj.ResMsg = "ERR:Create JobTemp";
            }
            Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "ExpoProcessTemp_DP", ExpoProcessTemp_DP);


            // Execute only if prior steps run with OK
            if (this.ResultSecs_Obj.EntireResOK())
            {
                // Points the tool's temporary directory at the per-object directory before the
                // export runs.
                GlobalTools_PLM.TCNXOS_TMP_DIR_SET(ExpoProcessTemp_DP);
            }


            // Execute only if prior steps run with OK
            if (this.ResultSecs_Obj.EntireResOK())
            {
                this.TCXml_ExportExecute(ref ObjectData_ObjCur_p, ref ExpoProcessTemp_DP);
            }


            // Runs even when the export was skipped, so a missing output file is still reported in
            // the evaluation section.
            this.EvalResult(ref ObjectData_ObjCur_p, ExpoProcessTemp_DP);

            ObjectData_ObjCur_p.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
            try
            {
                // Duration in seconds with two decimals, e.g. 12.3456 s becomes "12.35"; if this
                // throws, the message keeps its reset value "~".
                this.PLMxmlDura_ResultSec_Obj.ResMsg = ObjectData_ObjCur_p.ProcessData_Obj.ProcessTimeEnd.Subtract(ObjectData_ObjCur_p.ProcessData_Obj.ProcessTimeStart).TotalSeconds.ToString("0.00");
            } catch ( Exception exc)
            {

            }
            

            // Update Process(!) Protocol
            ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultMsg = this.ResultSecs_Obj.EntireResMsg();
            // Codes are gathered from all three sections, so export, evaluation and duration all
            // feed the process protocol.
            ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultCode = this.ResultSecs_Obj.EntireResCodes();
            // The warning flag is only written when the overall result is OK; otherwise it keeps
            // whatever value it had.
            if (this.ResultSecs_Obj.EntireResOK())
            {
                ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultHasWarning = this.ResultSecs_Obj.EntireResHasWRN();
            }
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "End TcXml Export for", ObjectData_ObjCur_p.ObjectCliName);
            return this.ResultSecs_Obj;
        }

        /// <summary>
        /// Builds the directory from JobRoot_DP and the object's file-system name with leading and
        /// trailing underscores trimmed, e.g. "_P1_" gives JobRoot_DP\P1; an existing directory is
        /// reused.
        /// </summary>
        private string TempDirGet(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            // Create Temp-Dir for JobMgr2Export
            string _LocalJobTempDir = System.IO.Path.Combine(CLAGlobal.Instance.JobRoot_DP, string.Format("{0}", ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.ObjectCliName_FileSys.Trim('_')));
            try
            {
                System.IO.Directory.CreateDirectory(_LocalJobTempDir);
            }
            catch (Exception ex)
            {
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Error on creating directory", _LocalJobTempDir);
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "ExceptionMsg", ex.Message);
            }

            return _LocalJobTempDir;
        }

        /// <summary>
        /// Excute runString for general appliciation's execution module
        /// 1) Build command line arguments
        /// 2) execute runstring on apllication file
        /// 3) Evaluate exit code
        /// </summary>
        /// <param name="ObjectDataSetCur_Obj_p"></param>
        /// <param name="ExpoProcessTemp_DP"></param>
        private void TCXml_ExportExecute(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p,
                                       ref string ExpoProcessTemp_DP)
        {
            // Create Parameter files (as string)
            var RunStrArgParameterPFNE = Para_xml_file_DPNE_Get(ref ObjectDataSetCur_Obj_p);
            var RunStrArgParameterPFNE_log = this.Para_log_DPNE_Get(RunStrArgParameterPFNE);


            // Fix Executeable
            if (CLAGlobal.Instance.ShellExecProg_DPNE.Trim() == "")
            {
                // When no executable is configured the default is written back into the global
                // settings, so later objects reuse it.
                CLAGlobal.Instance.ShellExecProg_DPNE = "tcxml_export";
            }


            // Fix Execute RunString and CmdLineArguments
            var RunStrArgProg = "";

            // Only classes "I" and "IR" add item arguments; any other class leaves the string
            // empty, so only the file, credential and custom arguments are passed.
            switch (ObjectDataSetCur_Obj_p.ObjectClass)
            {
                case "I":
                    {
                        RunStrArgProg = string.Format("-item=\"{0}\"", CmdArgQuoteEscape(ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Item));
                        break;
                    }

                case "IR":
                    {
                        // Example: item A"1 with revision B gives -item="A\"1" -rev="B".
                        RunStrArgProg = string.Format("-item=\"{0}\" -rev=\"{1}\"", CmdArgQuoteEscape(ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Item), CmdArgQuoteEscape(ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Rev));
                        break;
                    }
            }

            // The -file value is the same path EvalResult later checks, so export target and
            // evaluation always refer to one file.
            RunStrArgProg = RunStrArgProg + string.Format(" -low_level -file=\"{0}\"", CmdArgQuoteEscape(RunStrArgParameterPFNE));

            // Apply tc - user credentials
            if (string.IsNullOrEmpty(CLAGlobal.Instance.g))
            {
                // A missing group falls back to "dba" and is stored globally, so later objects use
                // it too.
                CLAGlobal.Instance.g = "dba";
            }
            // The user argument is always passed, even when empty; the trailing space separates it
            // from anything appended next.
            RunStrArgProg = RunStrArgProg + string.Format(" -u=\"{0}\" -g=\"{1}\" ", CmdArgQuoteEscape(CLAGlobal.Instance.u), CmdArgQuoteEscape(CLAGlobal.Instance.g));
            // The password argument is only added when one is configured.
            if (!string.IsNullOrEmpty(CLAGlobal.Instance.p))
            {
                RunStrArgProg = RunStrArgProg + string.Format(" -p=\"{0}\" ", CmdArgQuoteEscape(CLAGlobal.Instance.p));
            }

            // Custom arguments are appended as configured, minus any surrounding single quotes;
            // the trailing space from the credential arguments keeps them separate.
            if (CLAGlobal.Instance.ShellExecArguments.Trim() != "")
            {
                // Append Custom Arguments
                RunStrArgProg = RunStrArgProg + CLAGlobal.Instance.ShellExecArguments.Trim('\'');
            }

            string ShellExecStdOutTxt;
            ShellExecStdOutTxt = "";
            string ShellExecStdErrTxt;
            ShellExecStdErrTxt = "";
            // The configured maximum is passed to ShellExecute as whole milliseconds, e.g. 90.5 s
            // becomes 90500.
            var MaxDurationMaxTS = TimeSpan.FromSeconds(CLAGlobal.Instance.ShellMaxDurationSEC);

            // Both log files go into the per-object temp directory created by TempDirGet.
            var CmdJobLogDPNE = CmdJobLogGet(ExpoProcessTemp_DP);
            var CmdErrorOutputLogTXTDPNE = CmdErrorOutputLogGet(ExpoProcessTemp_DP);

            VALSALOR.Tools.JF_Return_cls JF_Return_Obj = new VALSALOR.Tools.JF_Return_cls();
            try
            {
                bool ShellExecWaitForExit = true;
                JF_Return_Obj = Tools.ShellExecute("PLMxml_Export of Obj:" + ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.DefaultObjectCliName,
                                                   CLAGlobal.Instance.ShellExecProg_DPNE,
                                                   RunStrArgProg,
                                                   ref ShellExecWaitForExit,
                                                   ref ShellExecStdOutTxt,
                                                   ref ShellExecStdErrTxt,
                                                   (int)Math.Round(Math.Floor(MaxDurationMaxTS.TotalMilliseconds)),
                                                   null,
                                                   null,
                                                   CmdJobLogDPNE,
                                                   CmdErrorOutputLogTXTDPNE);


                // A nonzero result code becomes TCxml_Expo-0004 with the code in the message, e.g.
                // 3 gives "ERR:3"; zero sets "0"/"OK".
                if (JF_Return_Obj.ResultCode != 0)
                {
                    this.PLMxmlExpo_ResultSec_Obj.ResCode = "TCxml_Expo-0004";
                    this.PLMxmlExpo_ResultSec_Obj.ResMsg = "ERR:" + JF_Return_Obj.ResultCode;
                }
                else
                {
                    this.PLMxmlExpo_ResultSec_Obj.ResCode = "0";
                    this.PLMxmlExpo_ResultSec_Obj.ResMsg = "OK";
                }
            }
            catch (Exception ex)
            {
                // An exception while launching or running the command is recorded as
                // TCxml_Expo-0003 instead of propagating to RunForObject.
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "ExceptionMsg", ex.Message);
                this.PLMxmlExpo_ResultSec_Obj.ResMsg = "ERR: Exeption on Executing TCxml export process";
                this.PLMxmlExpo_ResultSec_Obj.ResCode = "TCxml_Expo-0003";
            }
        }

        /// <summary>
        /// Example: ab"c becomes ab\"c, a\"b becomes a\\\"b, and C:\dir\ becomes C:\dir\\ so the
        /// closing quote stays unescaped.
        /// </summary>
        private static string CmdArgQuoteEscape(string value_p)
        {
            // Double quotes are escaped and backslashes before a quote or at the end are doubled,
            // so a value can't close its own quoted argument; null
            // is passed through unchanged and is formatted as empty.
            return value_p == null ? value_p : System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(value_p, @"(\\*)""", @"$1$1\"""), @"(\\+)\z", "$1$1");
        }

        /// <summary>
        /// 1)check export file exists
        /// 2)check export file is complete
        /// 3)set log file as result link
        /// </summary>
        /// <param name="ObjectDataSetCur_Obj_p"></param>
        /// <param name="tempDir_DP_p"></param>
        private void EvalResult(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p,
                                string tempDir_DP_p)
        {
            // Recomputes the path used for -file; this call also recreates the data directory if
            // it is missing.
            var ExpExpoResultDPNE = Para_xml_file_DPNE_Get(ref ObjectDataSetCur_Obj_p);
            var ExpoResultLogFile = this.Para_log_DPNE_Get(ExpExpoResultDPNE);

            try
            {
                if (System.IO.File.Exists(ExpExpoResultDPNE))
                {
                    try
                    {
                        // The whole file is read and must contain the case-sensitive text
                        // "</TCXML>" anywhere; an export cut off before its closing tag gives
                        // TCxml_Expo-0008, a read failure 0009, a missing file 0005.
                        if (System.IO.File.ReadAllText(ExpExpoResultDPNE).Trim().Contains("</TCXML>"))
                        {
                            this.PLMxmlEval_ResultSec_Obj.ResMsg = "OK";
                            this.PLMxmlEval_ResultSec_Obj.ResCode = "0";
                        }
                        else
                        {
                            this.PLMxmlEval_ResultSec_Obj.ResMsg = "ERR";
                            this.PLMxmlEval_ResultSec_Obj.ResCode = "TCxml_Expo-0008";
                        }
                    }
                    catch (Exception ex)
                    {
                        this.PLMxmlEval_ResultSec_Obj.ResMsg = "ERR";
                        this.PLMxmlEval_ResultSec_Obj.ResCode = "TCxml_Expo-0009";
                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "EXP", ExpExpoResultDPNE);
                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "ex.Message", ex.Message);
                    }
                }
                else
                {
                    this.PLMxmlEval_ResultSec_Obj.ResMsg = "ERR";
                    this.PLMxmlEval_ResultSec_Obj.ResCode = "TCxml_Expo-0005";
                }
            }
            catch (Exception exc)
            {
                this.PLMxmlEval_ResultSec_Obj.ResMsg = "ERR";
                this.PLMxmlEval_ResultSec_Obj.ResCode = "TCxml_Expo-0006";
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "EXP", ExpExpoResultDPNE);
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "ex.Message", exc.Message);
            }

            // The log path is set as the result link whatever the evaluation outcome.
            ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultLink = ExpoResultLogFile;

        }

        #region "Export"

        /// <summary>
        /// Derives the log path from the export file path via ParsePath_DPN and appends ".log".
        /// </summary>
        public string Para_log_DPNE_Get(string tcXmlExportFile_DPNE_p)
        {
            return String.Format("{0}.log", VALSALOR.Tools.JF_ToolsFile.ParsePath_DPN(tcXmlExportFile_DPNE_p));
        }

        /// <summary>
        /// Fixed file names; objects differ only through the temp directory passed in.
        /// </summary>
        private string CmdJobLogGet(string tempDir_DP_p)
        {
            return System.IO.Path.Combine(tempDir_DP_p, "CMDJobLog.txt");
        }

        private string CmdErrorOutputLogGet(string tempDir_DP_p)
        {
            return System.IO.Path.Combine(tempDir_DP_p, "CMDErrorOutputLog.txt");
        }

        #endregion

        #endregion



        /// <summary>
        /// Resolves the object's data directory under JobMgrDataOrg_Root_DP and creates it if
        /// needed; creation errors are only logged, and the combined path is returned either way.
        /// </summary>
        public static string Para_xml_file_DPNE_Get(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            string DestDir = Tools.JobMgrDataOrg_ObjectDataSet_GetRootDir_DP(ObjectDataSetCur_Obj_p, CLAGlobal.Instance.JobMgrDataOrg_Root_DP);

            // Create Directory if not exists
            if (!System.IO.Directory.Exists(DestDir))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(DestDir);
                }
                catch (Exception ex)
                {
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "EX on creating direcotry", string.Format("{0}", DestDir));
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "ExceptionMsg", ex.Message);
                }
            }

            return System.IO.Path.Combine(DestDir, Para_xml_file_NE_Get(ref ObjectDataSetCur_Obj_p));
        }

        public static string Para_xml_file_NE_Get(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            // Example: file-system name "_P1_" gives "TCXmlExport_P1.tcxml"; characters not
            // allowed in file names are replaced by "_".
            return VALSALOR.Tools.JF_ToolsFile.FileNameRemoveForbiddenChars(string.Format("TCXmlExport_{0}.tcxml", ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.ObjectCliName_FileSys.Trim('_')), "_");
        }
    }
}
