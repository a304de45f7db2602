/*
 * Runs a confirm-export step for every object of the current job and records a per-object result.
 * Run walks the job's objects twice. In the first pass, RunForObject prepares a temp folder under
 * the job root and, while results stay OK, calls TCXml_ConfExportExecute, which launches an
 * external program and checks its output. In the second pass, each object's process state is
 * interpreted and a missing end time is filled in, and then the job results are written. The
 * result sections live in one shared ResultSecs_Obj that is rebuilt for each object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Microsoft.VisualBasic;


namespace JobManager.CmdTools.TcPLMxml_Export_2016_02
{
    public class TcXml_ConfirmExport_and_EVAL_cls
    {
        #region Globals

        private CLAs_cls CLAs_Obj;

        /// <summary>
        /// One collection is reused for every object. ResetToDefaultValues empties it, so the
        /// object that RunForObject returns is refilled on the next call.
        /// </summary>
        JobManagerResultSections.ResultSecs_cls ResultSecs_Obj = new JobManagerResultSections.ResultSecs_cls("TCXmlConfirm", "0001");

        /// <summary>
        /// The Confirm section carries the outcome of the external step as a code and message. The
        /// Durat section carries the elapsed seconds as text in its message.
        /// </summary>
        JobManagerResultSections.ResultSec_cls PLMxmlConfirm_ResultSec_Obj;
        JobManagerResultSections.ResultSec_cls PLMxmlDura_ResultSec_Obj;

        #endregion
        #region CTors

        public TcXml_ConfirmExport_and_EVAL_cls(ref CLAs_cls CLAs_Obj_p)
        {
            CLAs_Obj = CLAs_Obj_p;

            // Both sections exist as soon as the object is built, so the fields are set before the
            // first RunForObject call.
            ResetToDefaultValues();
        }

        public void ResetToDefaultValues()
        {
            ResultSecs_Obj.ResultSec_Objs.Clear();
            PLMxmlConfirm_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("Confirm", "0");
            PLMxmlDura_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("Durat", "0");
        }

        #endregion

        #region MainFunction

        public VALSALOR.Tools.JF_Return_cls Run()
        {
            VALSALOR.Tools.JF_Return_cls jfRet = new VALSALOR.Tools.JF_Return_cls();

            // In the first pass every object is processed before any state is interpreted.
            foreach (var ObjectDataSetItem_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj = ObjectDataSetItem_Obj;
                RunForObject(ref ObjectDataSetCur_Obj);
            }

            VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls ProcStateInterpreObj = new VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls();
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetItem_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj = ObjectDataSetItem_Obj;
                // The job's process-state column is copied onto each object before
                // ProcessStateInterpreted reads it.
                ObjectDataSetCur_Obj.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                ObjectDataSetCur_Obj.ObjectProcStateColStatusCur = ProcStateInterpreObj.ProcessStateInterpreted(ref ObjectDataSetCur_Obj, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
                // An end time still equal to the fixed DateTime in this comparison is replaced
                // with the current time, so each object leaves this loop with an end time.
                if (DateTime.Compare(ObjectDataSetCur_Obj.ProcessData_Obj.ProcessTimeEnd, new System.DateTime(1899, 12, 30, 0, 0, 0)) == 0)
                {
                    ObjectDataSetCur_Obj.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
                }
            }

            //finalize
    
            CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;

            // The caller receives whatever JobData2Result_Write returns. Per-object outcomes
            // travel only through the ProcessData fields set in RunForObject.
            return CLAGlobal.Instance.JobData2Result_Write();
        }
        public JobManagerResultSections.ResultSecs_cls RunForObject(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_ObjCur_p)
        {
            // Resetting here discards the previous object's sections, so codes and messages do not
            // carry over from one object to the next.
            this.ResetToDefaultValues();
            JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, '.');
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Start TCXml Confirm Export for", ObjectData_ObjCur_p.ObjectCliName);

            ObjectData_ObjCur_p.ProcessData_Obj.ProcessTimeStart = DateAndTime.Now;

            //prepare working dir
            String ExpoProcessTemp_DP = TempDirGet(ref ObjectData_ObjCur_p);
            // TempDirGet swallows creation errors, so existence is checked here. A missing folder
            // sets PLMxml_Conf-0002, and the following steps run only while EntireResOK() reports
            // success.
            if (!Directory.Exists(ExpoProcessTemp_DP))
            {
                PLMxmlConfirm_ResultSec_Obj.ResCode = "PLMxml_Conf-0002";
                PLMxmlConfirm_ResultSec_Obj.ResMsg = "ERR:Create JobTemp";
            }
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "ConfirmExportTemp_DP", ExpoProcessTemp_DP);


            if (ResultSecs_Obj.EntireResOK())
            { 
                //set Launch Pad
                GlobalTools_PLM.TCNXOS_TMP_DIR_SET(ExpoProcessTemp_DP);
            }

            if (ResultSecs_Obj.EntireResOK())
            {
                TCXml_ConfExportExecute(ref ObjectData_ObjCur_p, ref ExpoProcessTemp_DP);
            }


            ObjectData_ObjCur_p.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
            try
            {
                // Elapsed seconds are formatted with two decimals, for example 12.5 s gives
                // "12.50". An exception here leaves the Durat section as it was reset.
                PLMxmlDura_ResultSec_Obj.ResMsg = ObjectData_ObjCur_p.ProcessData_Obj.ProcessTimeEnd
                                                                                    .Subtract(ObjectData_ObjCur_p.ProcessData_Obj.ProcessTimeStart)
                                                                                        .TotalSeconds
                                                                          .ToString("0.00");
            }
            catch (Exception exc)
            { }
            ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultMsg = ResultSecs_Obj.EntireResMsg();
            ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultCode = ResultSecs_Obj.EntireResCodes();
            // The warning flag is written only on success. On failure it keeps whatever value the
            // object already had.
            if (ResultSecs_Obj.EntireResOK())
            {
                ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultHasWarning = ResultSecs_Obj.EntireResHasWRN();
            }

            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "End TcXml import for", ObjectData_ObjCur_p.ObjectCliName);

            return ResultSecs_Obj;
        }


        private string TempDirGet(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            // The folder is named after the object's file-system name with leading and trailing
            // underscores removed, for example "_A1_" becomes JobRoot_DP\A1.
            string ExpoProcessTemp_DP = Path.Combine(CLAGlobal.Instance.JobRoot_DP,
                                                                string.Format("{0}", ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.ObjectCliName_FileSys.Trim('_')));
            // CreateDirectory does nothing if the folder already exists. Any failure is only
            // printed, and the path is still returned.
            try
            {
                Directory.CreateDirectory(ExpoProcessTemp_DP);
            }
            catch (Exception exc)
            {
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Error on creating directory", ExpoProcessTemp_DP);
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, "ExceptionMsg", exc.Message);
            }

            return ExpoProcessTemp_DP;
        }


        private void TCXml_ConfExportExecute(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p, ref string ExpoProcessTemp_DP)
        {

            string ConfExpoCrit_DPNE = TcXml_EXPORT_and_EVAL_cls.Para_xml_file_DPNE_Get(ref ObjectDataSetCur_Obj_p);

            string ConfExpoImpoFile_DPNE = TcXml_IMPORT_and_EVAL_cls.ImportResultsFileGet(ConfExpoCrit_DPNE); //the 'ImportFile' in 'Confirm Mode' is also the resulting file of the export itself


            /// get Executable
            if ((CLAGlobal.Instance.ShellExecProg_DPNE.Trim() == ""))
            {
                // The default program name is written back into CLAGlobal.Instance, so it also
                // applies to every later object.
                CLAGlobal.Instance.ShellExecProg_DPNE = "tcxml_confirm_export";
            }


            string CMDLineArgWhole = "";
            // For the import file x.txt this yields  -low_level -file="x.txt", with embedded
            // double quotes escaped first.
            CMDLineArgWhole = (CMDLineArgWhole +
                               (string.Format(@" -low_level -file=""{0}""", CmdArgValueEscape(ConfExpoImpoFile_DPNE))));
            //////Call with "-u=xxxx -g=xxxx -p=xxxx" to ensure that only this user is allowed to change this object



            if (string.IsNullOrEmpty(CLAGlobal.Instance.g))
            {
                // An empty g is replaced in CLAGlobal.Instance itself, so "dba" persists for later
                // objects.
                CLAGlobal.Instance.g = "dba";
            }

            CMDLineArgWhole = (CMDLineArgWhole + (string.Format(@" -u=""{0}"" -g=""{1}"" ", CmdArgValueEscape(CLAGlobal.Instance.u), CmdArgValueEscape(CLAGlobal.Instance.g))));
            // p is added only when it is non-empty. Each fragment ends with a space so the next
            // one can follow directly.
            if (!string.IsNullOrEmpty(CLAGlobal.Instance.p))
            {
                CMDLineArgWhole = (CMDLineArgWhole + (string.Format(@" -p=""{0}"" ", CmdArgValueEscape(CLAGlobal.Instance.p))));
            }


            // Additional Arguments
            if ((CLAGlobal.Instance.ShellExecArguments.Trim() != ""))
            {
                // Only single quotes at the ends are stripped, for example '-x -y' becomes -x -y.
                // The trailing space of the previous fragment separates it.
                CMDLineArgWhole = (CMDLineArgWhole + CLAGlobal.Instance.ShellExecArguments.Trim(new char[] {'\''}));
            }


            /// execute the command
            String CMDOut_p = "";
            String CMDError_p = "";
            System.TimeSpan DTExeMax = System.TimeSpan.FromSeconds(CLAGlobal.Instance.ShellMaxDurationSEC);
            // The standard-output log sits beside the criteria file and is later stored as the
            // object's ProcessResultLink whatever the outcome. The error log goes into the
            // object's temp folder.
            String StdOutputLog_DPN = CmdJobLogGet(ConfExpoCrit_DPNE);
            String ErrorOutputLog_DPN = CmdErrorOutputLogGet(ExpoProcessTemp_DP);
            VALSALOR.Tools.JF_Return_cls jfRet = new VALSALOR.Tools.JF_Return_cls();
            try
            {
                bool blnWaitingForExit = true;
                // Seconds become whole milliseconds, for example 600 gives 600000. A value beyond
                // Int32 range makes Convert.ToInt32 throw inside this try, which is reported as
                // TCxml_Conf-0003.
                jfRet = JobManager.CmdTools.Controller.Tools.ShellExecute(sActionName_p: "TCXmlConfirmExport of Obj:" + ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.DefaultObjectCliName,
                                                                   CmdExeDPNE_p: CLAGlobal.Instance.ShellExecProg_DPNE,
                                                                   CmdLineArgWhole: CMDLineArgWhole,
                                                                   blnWaitingForExit: ref blnWaitingForExit,
                                                                   CMDOut: ref CMDOut_p,
                                                                   CMDError: ref CMDError_p,
                                                                   ShellDurationMaxInMilliSec: Convert.ToInt32(Math.Round(Math.Floor(DTExeMax.TotalMilliseconds))),
                                                                   StartFolderDPN_p: null,
                                                                   ShellCmdNCSuccessCodeArr_p: null,
                                                                   StdOutputLogFilDPN_p: StdOutputLog_DPN,
                                                                   ErrorOutputLogFilDPN_p: ErrorOutputLog_DPN,
                                                                   adiFilNameExtValue_p: ""
                                                              );

                // A nonzero ResultCode sets TCxml_Conf-0004. Zero only marks the step OK
                // provisionally, because the checks below can still overturn it.
                if ((jfRet.ResultCode != 0))
                {
                    PLMxmlConfirm_ResultSec_Obj.ResCode = "TCxml_Conf-0004";
                    PLMxmlConfirm_ResultSec_Obj.ResMsg = "ERR:" + jfRet.ResultCode.ToString();
                }
                else
                {
                    PLMxmlConfirm_ResultSec_Obj.ResCode = "0";
                    PLMxmlConfirm_ResultSec_Obj.ResMsg = "OK";
                }
            }
            catch (Exception exc)
            {
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, "ExceptionMsg", exc.Message);
                PLMxmlConfirm_ResultSec_Obj.ResMsg = "ERR: Exeption on Executing TCxml confirm export process";
                PLMxmlConfirm_ResultSec_Obj.ResCode = "TCxml_Conf-0003";
            }


            //check results if needed
            //   1. count objects in import file
            var txtLines = new List<string>();
            // This runs even when the external step failed; a read error is reported and leaves the
            // list empty.
            try
            {
                txtLines.AddRange(File.ReadAllLines(ConfExpoImpoFile_DPNE));
            }
            catch (Exception exc)
            {
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, "ExceptionMsg", exc.Message);
            }

            // Only data lines are counted. Blank lines and lines starting with # are skipped, so
            // the lines "a", "" and "#c" count as 1. A read failure leaves the count at 0.
            int iCountImportFile = txtLines.Where(
                s => !string.IsNullOrWhiteSpace(s) && !string.IsNullOrEmpty(s) && !s.StartsWith("#")).ToList().Count;

            //   2. check if confirm expo file exists
            if (PLMxmlConfirm_ResultSec_Obj.ResOk)
            {
                // This and the next check run only while ResOk holds. The confirm file is searched
                // for by pattern beside the criteria file, and no match or a missing file sets
                // TCxml_Conf-0005.
                String ConfirmExportFileF_DPNE = ConfirmExportFileGet(ConfExpoCrit_DPNE);
                if (String.IsNullOrEmpty(ConfirmExportFileF_DPNE) | !File.Exists(ConfirmExportFileF_DPNE))
                {
                    PLMxmlConfirm_ResultSec_Obj.ResMsg = "ERR";
                    PLMxmlConfirm_ResultSec_Obj.ResCode = "TCxml_Conf-0005";
                }
            }


            //   3. check if completed
            CMDOut_p = VALSALOR.Tools.JF_ToolsString.StringRemoveMultipleChars(CMDOut_p, ' ');
            if (PLMxmlConfirm_ResultSec_Obj.ResOk)
            {
                // The matched text is CMDOut_p after StringRemoveMultipleChars with ' '. For
                // example, 3 data lines require the output to contain "Number of updated Island
                // are 3"; otherwise TCxml_Conf-0006 is set.
                if (CMDOut_p.Contains("Number of updated Island are " + iCountImportFile.ToString()))
                {
                    PLMxmlConfirm_ResultSec_Obj.ResCode = "0";
                    PLMxmlConfirm_ResultSec_Obj.ResMsg = "OK";
                }
                else
                {
                    PLMxmlConfirm_ResultSec_Obj.ResCode = "TCxml_Conf-0006";
                    PLMxmlConfirm_ResultSec_Obj.ResMsg = "ERR";
                }
            }

            //add the logs

            ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultLink = StdOutputLog_DPN;
        }

        #endregion

        #region Tools

        /// <summary>
        /// Returns the first file found under the given file's directory whose name is the
        /// ParsePath_N part followed by anything and then confirm_export.txt.
        /// </summary>
        public static String ConfirmExportFileGet(String TCXmlExportFile_DPNE_p)
        {
            String TCXmlExportFile_DP_loc = VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(TCXmlExportFile_DPNE_p);
            String TCXmlExportFile_N_loc = VALSALOR.Tools.JF_ToolsFile.ParsePath_N(TCXmlExportFile_DPNE_p);

            return VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(TCXmlExportFile_DP_loc
                                                                 , TCXmlExportFile_N_loc + "*confirm_export.txt");
        }

        /// <summary>
        /// With directory D and ParsePath_N part N, the log path is
        /// D\N_confirm_export_StdOutpout.log.
        /// </summary>
        private String CmdJobLogGet(String TCXmlExportFile_DPNE_p)
        {
            String TCXmlExportFile_DP_loc = VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(TCXmlExportFile_DPNE_p);
            String TCXmlExportFile_N_loc = VALSALOR.Tools.JF_ToolsFile.ParsePath_N(TCXmlExportFile_DPNE_p);

            return Path.Combine(TCXmlExportFile_DP_loc, TCXmlExportFile_N_loc + "_confirm_export_StdOutpout.log");
        }

        private String CmdErrorOutputLogGet(String tempDir_DP_p)
        {
            return Path.Combine(tempDir_DP_p, "CMDErrorOutputLog.txt");
        }

        /// <summary>
        /// Null or empty values come back unchanged. Otherwise each double quote becomes \", so a"b
        /// becomes a\"b.
        /// </summary>
        private static String CmdArgValueEscape(String value_p)
        {
            if (String.IsNullOrEmpty(value_p))
            {
                return value_p;
            }
            return value_p.Replace("\"", "\\\"");
        }
        #endregion
    }
}
