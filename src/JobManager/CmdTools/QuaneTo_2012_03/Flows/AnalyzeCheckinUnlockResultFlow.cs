/*
 * Reads a job data XML and a check-in/unlock result package, matches each processed top-level
 * object to its job data entry by database id, and records an ERR, WRN or OK status for step 090
 * on that entry. Process drives the run and hands each object to EvalObj. EvalObj turns the stored
 * step results into the final result code, message, warning flag and end time, copies the part
 * folder of failed objects to an error root, and writes the result report lines and process state
 * column. When the result package is null, every job data entry is marked as failed instead. The
 * updated job data is written back over the input XML file at the end.
 */
using System;
using System.IO;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Cryptography;

using Microsoft.VisualBasic;
using VALSALOR;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;

namespace JobManager.CmdTools.QuaneTo_2012_03.Flows
{
    /// <summary>
    /// Holds only static methods. Process is the entry point and calls EvalObj once for each object
    /// it handles.
    /// </summary>
    public class AnalyzeCheckinUnlockResultFlow
    {
        public AnalyzeCheckinUnlockResultFlow()
        {
        }

        /// <summary>
        /// jobDataXmlFile is both read and overwritten, and checkinUnlockResultXmlFile supplies the
        /// per-object messages. processMode, the error root path and CLAs_Obj_p are not used here
        /// directly but are passed on to EvalObj.
        /// </summary>
        public static void Process(FileInfo jobDataXmlFile, FileInfo checkinUnlockResultXmlFile, Process.ProcessMode processMode, string jobMgrDataOrg_ErrorRoot_DP_p, CLAs_cls CLAs_Obj_p)
        {

            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("Analyze CheckinUnlockResults and appropriate modify the JobData XML informations."), true, "");

            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, string.Format("Loading JobDataInput XML..."), true, "");
            // Every later step changes this in-memory package, and nothing reaches disk until
            // WriteToXml at the end.
            JobDataObjectsPackage_cls jobDataObjectsPackage = JobDataObjectsPackage_cls.ReadFromXml(jobDataXmlFile.FullName);

            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, string.Format("Loading CheckinUnlock Results XML..."), true, "");
            // A null result package sends control to the else branch, which fails every job data
            // entry with CIUL-103.
            ProcessedObjectsPackage _processedObjectsPackage = ProcessedObjectsPackage.DeserializeFrom(checkinUnlockResultXmlFile.FullName);

            // Declared outside the try so the catch block below can still report the error
            // messages.
            Message[] messagesWRN = null;
            Message[] messagesERR = null;

            ObjectData_cls objectDataSetCur_Obj = null;

            if (_processedObjectsPackage != null)
            {
                foreach (ProcessedToplevelObject processedToplevelObject in _processedObjectsPackage.ToplevelObjects)
                {
                    // Reset for each object so an entry matched for the previous object is never
                    // updated for this one. It stays null when no job data entry matches.
                    objectDataSetCur_Obj = null;

                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("Processing object: {0}", processedToplevelObject.JobServerIds.CliName), true, "");
                    try
                    {
                        /*do the messages stuff*/
                        Guid guid = processedToplevelObject.JobServerIds.DatabaseId;
                        messagesWRN = processedToplevelObject.GetMessages(Severity.Warning).ToArray();
                        messagesERR = processedToplevelObject.GetMessages(Severity.Error).ToArray();

                        int messagesWRNCount = messagesWRN.Count();
                        int messagesERRCount = messagesERR.Count();

                        // Scans all job data entries and compares Objects_tbl_ID with the
                        // processed object's DatabaseId. The first match wins, and null means no
                        // status is recorded for this object.
                        objectDataSetCur_Obj = jobDataObjectsPackage.ObjectDataSet_Obj.Values.Where(jdo => jdo.Objects_tbl_ID == guid).Select(jdo => jdo).FirstOrDefault();

                        if (objectDataSetCur_Obj != null)
                        {
                            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, string.Format("- Object has {0} warnings and {1} errors.", messagesWRNCount, messagesERRCount), true, "");

                            // IP is only a starting value, and each of the three branches below
                            // overwrites it.
                            JobManager.CmdTools.QuaneTo_2012_03.Process.ProcessStepStatus checkinProcessStatus = JobManager.CmdTools.QuaneTo_2012_03.Process.ProcessStepStatus.IP;
                            // Errors take precedence over warnings. An object with 2 errors and 5
                            // warnings gets ERR and result code CIUL-101, while one with 0 errors
                            // and 5 warnings gets WRN.
                            if (messagesERRCount > 0)
                            {
                                // Joins all error messages with " // " so they print on one line.
                                string messageErrors = Messages.ToString(messagesERR, " // ");

                                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("- set result code to ERROR"), true, "");
                                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("- {0}", messageErrors), true, "");

                                checkinProcessStatus = JobManager.CmdTools.QuaneTo_2012_03.Process.ProcessStepStatus.ERR;

                                objectDataSetCur_Obj.ProcessData_Obj.ProcessResultCode = "CIUL-101";
                            }
                            else if (messagesWRNCount > 0)
                            {
                                // Warnings, like the OK case, leave ProcessResultCode as it was,
                                // and EvalObj settles the code later.
                                string messageWarnings = Messages.ToString(messagesWRN, " // ");
                                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("- set result code to WARNING"), true, "");
                                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("- {0}", messageWarnings), true, "");

                                checkinProcessStatus = JobManager.CmdTools.QuaneTo_2012_03.Process.ProcessStepStatus.WRN;
                            }
                            else
                            {
                                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("- set result code to OK"), true, "");
                                checkinProcessStatus = JobManager.CmdTools.QuaneTo_2012_03.Process.ProcessStepStatus.OK;
                            }

                            /*Update the process results*/
                            using (JobManager.CmdTools.QuaneTo_2012_03.Process.ProcessResults processResults = JobManager.CmdTools.QuaneTo_2012_03.Process.ProcessResults.ParseResultsMessageFromObjectData(objectDataSetCur_Obj))
                            {
                                // The results are parsed from the entry's existing data and only
                                // step 090 is changed. ToolsCA then records that step in the
                                // entry's result report, and the using block disposes the parsed
                                // results afterwards.
                                processResults.Step090_CIUL.Status = checkinProcessStatus;

                                ToolsCA.ObjResultReportAddProcessStepResult(objectDataSetCur_Obj, processResults.Step090_CIUL);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception raised while recording the failure is discarded by the
                        // empty catch, so the loop moves on to EvalObj and the next object.
                        try
                        {
                            // Fallback text used when the exception occurred before the error
                            // array was filled.
                            string messageErrors = "no checkinUnlockErrors Messages avilable";
                            if (!(messagesERR == null))
                            {
                                messageErrors = Messages.ToString(messagesERR, " // ");
                            }

                            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("- set result code to Exception"), true, "");
                            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("- {0}", messageErrors), true, "");

                            using (JobManager.CmdTools.QuaneTo_2012_03.Process.ProcessResults processResults = JobManager.CmdTools.QuaneTo_2012_03.Process.ProcessResults.ParseResultsMessageFromObjectData(objectDataSetCur_Obj))
                            {

                                processResults.Step090_CIUL.Status = JobManager.CmdTools.QuaneTo_2012_03.Process.ProcessStepStatus.ERR;
                                {
                                    var withBlock = processResults.Step090_CIUL;
                                    // Appends the exception type to the existing step info. For
                                    // example, Info "abc" becomes
                                    // "abc:EXP:NullReferenceException".
                                    withBlock.Info = withBlock.Info + ":EXP:" + ex.GetType().Name;
                                }

                                // CIUL-102 marks an exception during analysis. This separates it
                                // from reported errors (CIUL-101) and a missing result package
                                // (CIUL-103).
                                objectDataSetCur_Obj.ProcessData_Obj.ProcessResultCode = "CIUL-102";
                                ToolsCA.ObjResultReportAddProcessStepResult(objectDataSetCur_Obj, processResults.Step090_CIUL);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }

                    try
                    {
                        // Runs for every processed object whether or not the status recording
                        // above succeeded. Its exceptions are discarded so one object cannot stop
                        // the remaining ones or the final save.
                        EvalObj(objectDataSetCur_Obj, processedToplevelObject, processMode, jobMgrDataOrg_ErrorRoot_DP_p, CLAs_Obj_p, jobDataObjectsPackage);
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            else // no processResult at all
            {
                // Without a result package, every job data entry is treated as failed, not only
                // the ones a package would have listed.
                foreach (ObjectData_cls objectDataSetCur_Obj_Loop in jobDataObjectsPackage.ObjectDataSet_Obj.Values)
                {
                    {
                        using (JobManager.CmdTools.QuaneTo_2012_03.Process.ProcessResults processResults = JobManager.CmdTools.QuaneTo_2012_03.Process.ProcessResults.ParseResultsMessageFromObjectData(objectDataSetCur_Obj_Loop))
                        {
                            processResults.Step090_CIUL.Status = JobManager.CmdTools.QuaneTo_2012_03.Process.ProcessStepStatus.ERR;
                            {
                                var withBlock = processResults.Step090_CIUL;
                                // Replaces any existing step info, whereas the exception path
                                // appends to it.
                                withBlock.Info = "NO CIUL.log files found";
                            }

                            objectDataSetCur_Obj_Loop.ProcessData_Obj.ProcessResultCode = "CIUL-103";
                            ToolsCA.ObjResultReportAddProcessStepResult(objectDataSetCur_Obj_Loop, processResults.Step090_CIUL);
                        }
                    }

                    // Passing null for the processed object means EvalObj never copies a part
                    // folder to the error root in this branch.
                    EvalObj(objectDataSetCur_Obj_Loop, null, processMode, jobMgrDataOrg_ErrorRoot_DP_p, CLAs_Obj_p, jobDataObjectsPackage);
                }
            }

            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, string.Format("Saving JobDataOutput XML..."), true, "");
            // Writes to the same path that was read, so the input job data is replaced by the
            // updated content.
            jobDataObjectsPackage.WriteToXml(jobDataXmlFile.FullName);
        }


        /// <summary>
        /// Parses the entry's ProcessResultMsg into step results and asks them for the final result
        /// under the given process mode. In Process it runs after the step 090 status has been
        /// recorded for the entry.
        /// </summary>
        public static void EvalObj(ObjectData_cls ObjectDataSetCur_Obj, ProcessedToplevelObject processedToplevelObject, Process.ProcessMode processMode, string jobMgrDataOrg_ErrorRoot_DP_p, CLAs_cls CLAs_Obj_p, JobDataObjectsPackage_cls JobDataObjectsPackage)
        {
            if (ObjectDataSetCur_Obj != null)
            {
                // translate the content of the processResult into the column ProcessResultCode, ProcessResultMsg, ProcessResultHasWarning
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("Evaluate and save final process result"), true, "");
                ObjectProcessData_cls processResultOp = ObjectDataSetCur_Obj.ProcessData_Obj;

                {
                    // calculate the final result code and add to MsgProcessStubStr
                    JobManager.CmdTools.QuaneTo_2012_03.Process.FinalResult finalResult = JobManager.CmdTools.QuaneTo_2012_03.Process.ProcessResults.ParseResultsMessageString(processResultOp.ProcessResultMsg).GetFinalResult(processMode);

                    {
                        // The flag is only ever set here, never cleared, so a warning flag set
                        // earlier survives a later result without warnings.
                        if (finalResult.HasWarning)
                        {
                            processResultOp.ProcessResultHasWarning = true; /*write variable only when true*/
                        }
                    }
                    // Appends the final status marker, such as "[FR:ERR]", to the message. This
                    // happens after parsing, so the marker plays no part in the result just
                    // computed.
                    processResultOp.ProcessResultMsg = processResultOp.ProcessResultMsg + string.Format("[FR:{0}]", finalResult.Status);

                    // The error copy happens only for a final ERR, a non-empty error root and a
                    // known processed object.
                    if (finalResult.Status == JobManager.CmdTools.QuaneTo_2012_03.Process.FinalResultStatus.ERR & !string.IsNullOrEmpty(jobMgrDataOrg_ErrorRoot_DP_p) && processedToplevelObject != null)
                    {
                        // Takes the first FileDPNE of the processed object that ends in ".prt",
                        // compared in lower case. The result is null when no file matches.
                        var ptoFile = processedToplevelObject.FilePropertiesCollection.Where(obj => obj.FileDPNE.ToLower().EndsWith(".prt")).Select(obj => obj.FileDPNE).FirstOrDefault();
                        if (!string.IsNullOrEmpty(ptoFile))
                        {
                            // The whole folder containing that file is what gets copied.
                            var ptoFileDir = Path.GetDirectoryName(ptoFile);
                            if (Directory.Exists(ptoFileDir))
                            {
                                var ug_vdName = JF_ToolsFile.ParsePath_PTop(ptoFile);
                                // The destination is a subfolder of the error root named by
                                // ParsePath_PTop of the file path.
                                var destFolderDP = Path.Combine(jobMgrDataOrg_ErrorRoot_DP_p, ug_vdName);

                                JobManager.CmdTools.Controller.Tools.LogFilesWrite_zzTracActionInfo_logS("Copy process data to:[" + destFolderDP + "]");

                                try
                                {
                                    // The final true lets the copy overwrite files already present
                                    // in the destination folder.
                                    JobManager.CmdTools.My.MyProject.Computer.FileSystem.CopyDirectory(ptoFileDir, destFolderDP, true);

                                    // Perform "Post-Processing Actions":
                                    if (!string.IsNullOrEmpty(CLAs_Obj_p.UGII_Load_Options_Template_DPNE))
                                    {
                                        ReadOnlyCollection<string> templatesFilesDPNE;

                                        // find all files in CLAs_Obj_p.UGII_Load_Options_Template_DPNE
                                        templatesFilesDPNE = JF_ToolsFile.FileFindAllFilesInSubDir(JF_ToolsFile.ParsePath_DP(CLAs_Obj_p.UGII_Load_Options_Template_DPNE), JF_ToolsFile.ParsePath_NE(CLAs_Obj_p.UGII_Load_Options_Template_DPNE), Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
                                        // Each template is found in the configured template's own
                                        // folder, top level only, with a name matching that
                                        // template's ParsePath_NE part. Each one produces one
                                        // generated file in the destination folder.
                                        foreach (string templateDPNE in templatesFilesDPNE)
                                        {
                                            // Every "_Template" in the template path is removed
                                            // before ParsePath_NE takes its part, so the generated
                                            // file name drops that marker.
                                            string loadOptionsFile_target = Path.Combine(destFolderDP, JF_ToolsFile.ParsePath_NE(templateDPNE.Replace("_Template", "")));

                                            // Receives the destination folder and the .prt path in
                                            // its source folder, not in the copy.
                                            ToolsCA.UGII_LOAD_Options_File_Gen_FromTemplate(templateDPNE, loadOptionsFile_target, destFolderDP, ptoFile);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                }
                            }
                        }
                    }

                    // The report link is set only when the report file exists on disk. Otherwise
                    // any earlier link is kept.
                    string resultReportFileDPNE = JobManager.CmdTools.Controller.Tools.JobMgrDataOrg_ObjectDataSet_ResultReport_DPNE(ObjectDataSetCur_Obj);
                    if (File.Exists(resultReportFileDPNE))
                    {
                        processResultOp.ProcessResultLink = resultReportFileDPNE;
                    }

                    processResultOp.ProcessTimeEnd = DateTime.Now.ToLocalTime();
                    // Three rules settle the code in order. A blank code with final OK becomes
                    // "0", a code still blank (any final status other than OK) becomes "FR-101",
                    // and "0" with final ERR becomes "FR-102". For example, blank plus OK ends as
                    // "0", blank plus ERR as "FR-101", and "0" plus ERR as "FR-102", while
                    // "CIUL-101" stays untouched.
                    if (processResultOp.ProcessResultCode.Trim() == "" & finalResult.Status == JobManager.CmdTools.QuaneTo_2012_03.Process.FinalResultStatus.OK)
                    {
                        processResultOp.ProcessResultCode = "0"; // Konvention
                    }

                    if (processResultOp.ProcessResultCode.Trim() == "")
                    {
                        processResultOp.ProcessResultCode = "FR-101";
                    }

                    if (processResultOp.ProcessResultCode.Trim() == "0" && finalResult.Status == JobManager.CmdTools.QuaneTo_2012_03.Process.FinalResultStatus.ERR)
                    {
                        processResultOp.ProcessResultCode = "FR-102";
                    }
                }

                /*Finalize the ObjectDataSet.log*/
                {
                    // Writes the final message, state, warning flag, code and link to the result
                    // report in this order. These are followed by the process log path and a
                    // closing info block with the program description and version.
                    JobManager.CmdTools.Controller.Tools.ObjectDataSetLog.TextLineAdd(JobManager.CmdTools.Controller.Tools.ObjectDataSetLog.LogTyp.ResultReport, ObjectDataSetCur_Obj, "Entire Res.Msg", processResultOp.ProcessResultMsg, true, true);
                    JobManager.CmdTools.Controller.Tools.ObjectDataSetLog.TextLineAdd(JobManager.CmdTools.Controller.Tools.ObjectDataSetLog.LogTyp.ResultReport, ObjectDataSetCur_Obj, "Entire Res.State", processResultOp.ProcessState, true, true);
                    JobManager.CmdTools.Controller.Tools.ObjectDataSetLog.TextLineAdd(JobManager.CmdTools.Controller.Tools.ObjectDataSetLog.LogTyp.ResultReport, ObjectDataSetCur_Obj, "Entire Res.Warning", processResultOp.ProcessResultHasWarning.ToString(), true, true);
                    JobManager.CmdTools.Controller.Tools.ObjectDataSetLog.TextLineAdd(JobManager.CmdTools.Controller.Tools.ObjectDataSetLog.LogTyp.ResultReport, ObjectDataSetCur_Obj, "Entire Res.Code", processResultOp.ProcessResultCode, true, true);
                    JobManager.CmdTools.Controller.Tools.ObjectDataSetLog.TextLineAdd(JobManager.CmdTools.Controller.Tools.ObjectDataSetLog.LogTyp.ResultReport, ObjectDataSetCur_Obj, "Entire Res.Link", processResultOp.ProcessResultLink, true, true);

                    JobManager.CmdTools.Controller.Tools.ObjectDataSetLog.TextLineAdd(JobManager.CmdTools.Controller.Tools.ObjectDataSetLog.LogTyp.ResultReport, ObjectDataSetCur_Obj, "Process Log", JobManager.CmdTools.Controller.Tools.JobMgrDataOrg_ObjectDataSet_ProcessLog_DPNE(ObjectDataSetCur_Obj), true, true);

                    JobManager.CmdTools.Controller.Tools.ObjectDataSetLog.TextBrickAdd(JobManager.CmdTools.Controller.Tools.ObjectDataSetLog.LogTyp.ResultReport, ObjectDataSetCur_Obj, JobManager.CmdTools.Controller.Tools.ObjectDataSetLog.TextBrick_enum.ProcessInfoEnde, Main_cls.DescriptionAndVersionGet(), true, true);
                }
            }

            // Update ObjectData.TableProcStateColumn
            {
                // Runs after the evaluation block and copies the job-level state column into the
                // entry first, so the interpreter below sees the column set here.
                ObjectDataSetCur_Obj.ObjectDataTableProcStateCol = JobDataObjectsPackage.JobData_Obj.ProcessProcStateCol;

                // Passed by ref, so ProcessStateInterpreted can replace the entry the variable
                // points to before its result is stored.
                ObjectDataSetCur_Obj.ObjectProcStateColStatusCur = JobManager.CmdTools.Controller.Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref ObjectDataSetCur_Obj, JobDataObjectsPackage.JobData_Obj);
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, string.Format("- set ProcStateCol [{0}] to [{1}]", ObjectDataSetCur_Obj.ObjectDataTableProcStateCol, ObjectDataSetCur_Obj.ObjectProcStateColStatusCur), true, "");
            }
        }
    }
}
