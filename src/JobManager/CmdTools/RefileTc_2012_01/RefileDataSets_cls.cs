/*
 * Refiles a list of NX datasets one at a time and records a result for each. Run reads part names
 * from the input list file and matches each name to a dataset in the job's result data. For every
 * match it creates a per-part temp directory, points the temp environment variables at it, starts
 * the refile program and evaluates that program's job log. Per-part outcomes go into each
 * dataset's ProcessData_Obj. The highest process result code is kept in exitCode and published as
 * RfPrgExitCode. Finally every matched dataset gets a state and an end time, and the result data
 * is written through CLAGlobal.
 */
using JobManager.CmdTools.Controller;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;


namespace JobManager.CmdTools.RefileTc_2012_01
{
    public class RefileDataSets_cls
    {
        CLAs_cls CLAs_Obj;
        /// <summary>
        /// Highest ResultCode seen from any refile run so far. It starts at 0 and only grows; for
        /// example, runs returning 0, 3, 1 leave 3.
        /// </summary>
        int exitCode;
        /// <summary>
        /// Set for each dataset in Run before RefileExecute and EvaluateResult, which both read it.
        /// EvaluateResult may also change it, because it is passed by ref to RfJobLogs_Get.
        /// </summary>
        string RfJobLog_DPNE;
        /// <summary>
        /// Also set for each dataset; EvaluateResult uses it only after passing it through
        /// ParsePath_NE for the log lookup.
        /// </summary>
        string RfFailedLog_DPNE;

        public RefileDataSets_cls(CLAs_cls cla)
        {
            exitCode = 0;
            CLAs_Obj = cla;
        }
        public VALSALOR.Tools.JF_Return_cls Run()
        {
            VALSALOR.Tools.JF_Return_cls Return_Obj_Final = new VALSALOR.Tools.JF_Return_cls();
            // The reader is built before the existence check. A missing or unreadable list returns
            // an error result at once, before any dataset is touched or any result data is
            // written.
            VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls FI_Obj = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(CLAs_Obj.RfInputList_DPNE);
            if (File.Exists(CLAs_Obj.RfInputList_DPNE))
            {
                try
                {
                    FI_Obj.FileReadAllText();
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "DSList Read OK", FI_Obj.FileDef.File_DPNE);
                }
                catch (Exception Ex)
                {
                    string localErrMsg = string.Format("Error on reading file: [{0}]", CLAs_Obj.RfInputList_DPNE);
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "InputFile Read", localErrMsg);
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, "InputFile Read", Ex.Message);
                    Return_Obj_Final.ErrMsg = localErrMsg;
                    Return_Obj_Final.Ex = Ex;
                    return Return_Obj_Final;
                }
            }
            else
            {
                string localErrMsg = string.Format("DSList Read file does not exist: [{0}]", CLAs_Obj.RfInputList_DPNE);
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "ERR", localErrMsg);
                Return_Obj_Final.ErrMsg = localErrMsg;
                return Return_Obj_Final;
            }

            List<ObjectData_cls> ObjectDataColList = new List<ObjectData_cls>();
            foreach (string PartName in FI_Obj.ListOfString_LinesWithOutEmptyOrCommentOut_TextLines)
            {
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "DS to find", PartName);
                // Each name picks at most the first dataset that matches, in the order of the
                // Values collection: a UGMASTER dataset whose name starts with it, or any dataset
                // whose name equals it. For example, the line P100 matches a UGMASTER dataset
                // named P100x by prefix. A name that matches nothing adds nothing to the list, and
                // a repeated line adds the same dataset again.
                foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj in CLAGlobal.Instance.JobData3ResultTemp.ObjectDataSet_Obj.Values)
                {
                    if (ObjectDataSetCur_Obj.ObjectType == NameMapping.UgDataSetTypeNamesTc_Enum.UGMASTER.ToString()
                         && ObjectDataSetCur_Obj.ObjectCliName.StartsWith(PartName) == true)
                    {
                        ObjectDataColList.Add(ObjectDataSetCur_Obj);
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "DS found", PartName);
                        break;
                    }
                    if (ObjectDataSetCur_Obj.ObjectCliName.Equals(PartName) == true)
                    {
                        ObjectDataColList.Add(ObjectDataSetCur_Obj);
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "DS found", PartName);
                        break;
                    }
                }
            }


            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetItem_Obj in ObjectDataColList)
            {
                // Copied into a local because the helpers take the dataset by ref, and a foreach
                // iteration variable cannot be passed by ref.
                VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj = ObjectDataSetItem_Obj;
                try
                {

                    string partName = ObjectDataSetCur_Obj.ObjectCliName;
                    if (ObjectDataSetCur_Obj.ObjectType == NameMapping.UgDataSetTypeNamesTc_Enum.UGMASTER.ToString())
                    {
                        // UGMASTER datasets are refiled under IrNameCLI from the parsed name
                        // instead of their full ObjectCliName.
                        partName = ObjectDataSetCur_Obj.ObjectCliNameParse_Obj.IrNameCLI;
                    }

                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "Rf ObjectCliName", ObjectDataSetCur_Obj.ObjectCliName);
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "Rf ObjectCliName for Refile", partName);

                    string tempDir_DP = TempDirGet(ref ObjectDataSetCur_Obj);
                    // TempDirGet only prints a failed creation, so the directory is checked here.
                    // If it is missing, the part is marked with code 10 and skipped before the
                    // refile program is started.
                    if (Directory.Exists(tempDir_DP) == false)
                    {
                        ObjectDataSetCur_Obj.ProcessData_Obj.ProcessResultCode = "10";
                        ObjectDataSetCur_Obj.ProcessData_Obj.ProcessResultMsg = "[Rf:ERR on creating temp dir]";
                        ObjectDataSetCur_Obj.ProcessData_Obj.ProcessResultExtendedData = string.Format("[Rf:ERR on creating JobTemp dir {0}]", tempDir_DP);
                        continue; // Next PartName
                    }
                    // Order matters: the environment and both log paths must be set for this part
                    // before the refile program starts and before its log is read.
                    TempVariablesSet(tempDir_DP);
                    RfJobLog_DPNE = RfJobLogGet(tempDir_DP);
                    RfFailedLog_DPNE = RfFailedLogGet(tempDir_DP);

                    RefileExecute(ref ObjectDataSetCur_Obj, tempDir_DP, partName);
                    EvaluateResult(ref ObjectDataSetCur_Obj, tempDir_DP, partName);
                }
                catch (Exception Ex)
                {
                    // An exception marks only this dataset and the loop moves on to the next one;
                    // this handler does not change exitCode.
                    ObjectDataSetCur_Obj.ProcessData_Obj.ProcessResultCode = "JM-999006";
                    ObjectDataSetCur_Obj.ProcessData_Obj.ProcessResultMsg = string.Format("[Rf:EX {0} happend!]", Ex.Message);

                    continue; // Next PartName
                }
            }
            // Sets the process temp variable to the job temp directory and publishes the highest
            // exit code. For example, it is 3 if any refile run returned 3.
            Environment.SetEnvironmentVariable("temp", CLAs_Obj.JobTemp_DP, EnvironmentVariableTarget.Process);
            Environment.SetEnvironmentVariable("RfPrgExitCode", exitCode.ToString(), EnvironmentVariableTarget.Process);

            VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls ProcStateInterp_Obj = new VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls();
            // Covers every matched dataset, including those skipped or failed above, so each one
            // gets the job's state collection, an interpreted state and an end time.
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetItem_Obj in ObjectDataColList)
            {
                VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj = ObjectDataSetItem_Obj;
                ObjectDataSetCur_Obj.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                ObjectDataSetCur_Obj.ObjectProcStateColStatusCur = ProcStateInterp_Obj.ProcessStateInterpreted(ref ObjectDataSetCur_Obj, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
                ObjectDataSetCur_Obj.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
            }

            // Stamps the overall end time before writing; Run returns whatever
            // JobData2Result_Write reports.
            CLAGlobal.Instance.JobData3ResultTemp.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
            Return_Obj_Final = CLAGlobal.Instance.JobData2Result_Write(CLAGlobal.Instance.JobData3ResultTemp);

            return Return_Obj_Final;
        }

        /// <summary>
        /// Returns JobTemp_DP joined with ObjectCliName_FileSys and creates that directory if it
        /// does not exist. A creation error is printed and swallowed, and the path is still
        /// returned, so the caller must check that the directory exists.
        /// </summary>
        private string TempDirGet(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            string tempDir_DP = Path.Combine(CLAs_Obj.JobTemp_DP, ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.ObjectCliName_FileSys);
            try
            {
                Directory.CreateDirectory(tempDir_DP);
            }
            catch (Exception ex)
            {
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, string.Format("Error on creating directory: {0}", tempDir_DP));
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, ex.Message);
            }
            return tempDir_DP;

        }
        /// <summary>
        /// Points four temp-directory variables of this process at the part's own directory.
        /// Processes started later from this process inherit them, so each refile run gets its own
        /// temp directory. The values are overwritten for the next part and are not reset inside
        /// the loop.
        /// </summary>
        private void TempVariablesSet(string tempDir_DP_p)
        {
            Environment.SetEnvironmentVariable("UGII_TMP_DIR", tempDir_DP_p, EnvironmentVariableTarget.Process);
            Environment.SetEnvironmentVariable("UGII_UGSOLIDS_TMP", tempDir_DP_p, EnvironmentVariableTarget.Process);
            Environment.SetEnvironmentVariable("TC_TMP_DIR", tempDir_DP_p, EnvironmentVariableTarget.Process);
            Environment.SetEnvironmentVariable("IMAN_TMP_DIR", tempDir_DP_p, EnvironmentVariableTarget.Process);
        }
        /// <summary>
        /// Builds the refile command line and starts CLAs_Obj.RfProg_DPNE for one dataset, logging
        /// to RfJobLog_DPNE. Any exception is printed and counted as ResultCode 1. In every case
        /// the finally block raises exitCode to this run's ResultCode when that is higher.
        /// </summary>
        private void RefileExecute(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p, string tempDir_DP_p, string partName_p)
        {
            VALSALOR.Tools.JF_Return_cls Return_Obj = new VALSALOR.Tools.JF_Return_cls();

            try
            {
                // Strips single quotes from both ends of RfPara, then passes the text through
                // StringEnvironValuesGet.
                string NxPara = CLAs_Obj.RfPara.Trim(new char[] { '\'' });
                NxPara = VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet(NxPara);
                if (ObjectDataSetCur_Obj_p.ObjectType == NameMapping.UgDataSetTypeNamesTc_Enum.UGMASTER.ToString())
                {
                    // For UGMASTER datasets a -non_masters=yes option is turned to no; for all
                    // other datasets the parameters are left as they are.
                    NxPara = NxPara.Replace("-non_masters=yes", "-non_masters=no");
                }

                // The same command line as the one built below, but with *** in place of the
                // password option; only this copy is printed.
                string NxParaLog = string.Format("{0} -part=\"{1}\" -u=\"{2}\" {3} -g=\"{4}\"",
                            NxPara, CmdArgEscape(partName_p), CmdArgEscape(CLAGlobal.Instance.u), "***", CmdArgEscape(CLAGlobal.Instance.g));
                NxPara = string.Format("{0} -part=\"{1}\" -u=\"{2}\" {3} -g=\"{4}\"",																 
                            NxPara, CmdArgEscape(partName_p), CmdArgEscape(CLAGlobal.Instance.u), CLAGlobal.Instance.p_pf_PwOptGet, CmdArgEscape(CLAGlobal.Instance.g));

                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "Rf Dataset", partName_p);
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "RfPara 1 input", CLAs_Obj.RfPara);
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "RfPara 2 final", NxParaLog);

                string AliasAdd = "";
                bool WaitForExit_Boo = true;
                string ApplicationLogStreamFileOutput_DP = null;
                string ApplicationLogStreamFileError_DP = null;
                
                // Passes WaitForExit as true together with ShellMaxDurationSEC_to_mSEC; the
                // returned ResultCode feeds exitCode in the finally block.
                Return_Obj = JobManager.CmdTools.Controller.Tools.ShellExecute("Refile NX Dataset:" + partName_p, CLAs_Obj.RfProg_DPNE, NxPara, ref WaitForExit_Boo, ref ApplicationLogStreamFileOutput_DP, ref ApplicationLogStreamFileError_DP,
                    CLAGlobal.Instance.ShellMaxDurationSEC_to_mSEC, null, 2000, RfJobLog_DPNE, AliasAdd, "");
            }
            catch (Exception Ex)
            {
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, string.Format("Error on refiling part: {0}", ObjectDataSetCur_Obj_p.ObjectCliName));
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, Ex.Message);
                Return_Obj.ResultCode = 1;
            }
            finally
            {
                if (Return_Obj.ResultCode > exitCode)  // Process err / EX level
                {
                    exitCode = Return_Obj.ResultCode;
                }

            }

        }
        /// <summary>
        /// Escapes double quotes for use inside the quoted arguments: an input a"b becomes a\"b.
        /// Null is returned as null, and all other characters, including backslashes, are left
        /// unchanged.
        /// </summary>
        private static string CmdArgEscape(string value_p)
        {
            if (value_p == null)
            {
                return value_p;
            }
            return value_p.Replace("\"", "\\\"");
        }
        /// <summary>
        /// Sets one dataset's result from the refile job log and then from the NX syslog. The
        /// default JM-999004 stays when the log has lines but none of them decides the outcome;
        /// JM-999005 is set when the log has no lines. A decision comes from a line that contains
        /// the part name, compared in upper case after StringRemoveSpecialChars on both. Such a
        /// line sets code 0 when it says Successfully refiled, or code Rf-DS when it says Failed to
        /// refile.
        /// </summary>
        private void EvaluateResult(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_ObjCur_p, string JobTemp_DP_p, string partName_p)
        {
            RfEvaluateResult_cls EvaOpt_Obj = null;
            EvaOpt_Obj = new RfEvaluateResult_cls(CLAs_Obj, CLAGlobal.Instance);
            RfJobLogs_cls RfJobLogs_Obj = null;
            RfJobLogs_Obj = EvaOpt_Obj.RfJobLogs_Get(JobTemp_DP_p, ref RfJobLog_DPNE, VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(RfFailedLog_DPNE));

            ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultCode = "JM-999004";
            ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultMsg = "[Rf:ERR:No refile results in RefileJobLogFile found!]";

            if (RfJobLogs_Obj.RfJobLogTxt.Count > 0)
            {
                bool success = true;
                // Scanning stops at the first success line for the part. After a failure line, the
                // next line of any part that starts with Error explanation: ends the scan and puts
                // the text from StringTrimOnWordL into the message. That check also runs on the
                // failure line itself.
                foreach (string Ln in RfJobLogs_Obj.RfJobLogTxt)
                {
                    if (VALSALOR.Tools.JF_ToolsString.StringRemoveSpecialChars(Ln, '_').ToUpper().Contains(VALSALOR.Tools.JF_ToolsString.StringRemoveSpecialChars(partName_p, '_').ToUpper()) == true)
                    {
                        if (Ln.ToUpper().Contains("Successfully refiled".ToUpper()) )
                        {
                            success = true;
                            ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultCode = "0";
                            ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultMsg = "[Rf:OK]";
                            break;
                        }
                        if (Ln.ToUpper().Contains("Failed to refile".ToUpper()))
                        {
                            ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultCode = string.Format("Rf-DS");
                            ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultMsg = string.Format("[Rf:ERR]");
                            success = false;
                        }
                    }
                    if (success == false)
                    {
                        if (Ln.ToUpper().StartsWith("Error explanation: ".ToUpper()))
                        {
                            ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultCode = "Rf-DS";
                            ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultMsg = string.Format("[Rf:ERR:{0}]", VALSALOR.Tools.JF_ToolsString.StringTrimOnWordL(Ln, "Error explanation: ", ""));
                            break;
                        }
                    }

                }
                // The log link is set whenever the log has lines, whatever the outcome.
                ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultLink = JobManager.CmdTools.Controller.Tools.JobLog_lnkGen(RfJobLog_DPNE);
            }
            else
            {
                ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultCode = "JM-999005";
                ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultMsg = "[Rf:ERR:No RefileJobLogFile found!]";
            }

            // The syslog parser runs in every case and receives the dataset by ref, so it may
            // change the code and message set above.
            JobManager.CmdTools.RefileTc_2012_01.RfEvaluateParse_NxSyslog_cls EvaluateNxSyslog_Obj = new RfEvaluateParse_NxSyslog_cls(RfJobLogs_Obj);
            EvaluateNxSyslog_Obj.forObjectData(ref ObjectData_ObjCur_p, CLAs_Obj);
            // A failed or undecided dataset is treated as done with a warning when its message
            // contains the full Rf.NX.Syslog OK summary. In that case the code becomes 0 and
            // ProcessResultHasWarning is set.
            if (ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultCode != "0" 
                    && ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultMsg.Contains("Rf.NX.Syslog:LoadUp:OK,LoadDisp:OK,Save:OK,SecEnd:OK") == true)
            {
                ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultCode = "0";
                ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultHasWarning = true;
            }

 
        }


        /// <summary>
        /// Fixed log file names inside the part's own temp directory, so each dataset's logs stay
        /// apart.
        /// </summary>
        private string RfJobLogGet(string tempDir_DP_p)
        {
            return Path.Combine(tempDir_DP_p, "Rf20_RefileJob.log");
        }
        private string RfFailedLogGet(string tempDir_DP_p)
        {
            return Path.Combine(tempDir_DP_p, "Rf21_RefileFailed.log");
        }
        private string RfCmdStdOutput_DP(string tempDir_DP_p)
        {
            return Path.Combine(tempDir_DP_p, "Rf22_RefileCmdStdOutput.log");
        }
        private string RfCmdERROutput_DP(string tempDir_DP_p)
        {
            return Path.Combine(tempDir_DP_p, "Rf23_RefileCmdERROutput.log");
        }
    }
}
