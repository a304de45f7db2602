/*
 * Runs a structure update for every dataset object ("DS") in the current job and records each
 * step's outcome in per-object result sections. Run adds the template result sections to every job
 * object, then calls RunForObject once per dataset. For each dataset, RunForObject extracts the TC
 * BOM and CheckBox data, reads the check-out state through an external shell program, and checks
 * the object out to the job user. It then runs the NX update with a second extract, extracts the
 * TC BOM again and restores the original check-out state. After that it compares the two BOMs,
 * checks named references and sends a mail. Each step runs only when the result sections of the
 * steps it depends on are OK. The per-object log directory and the shell program path are held in
 * fields that RunForObject sets, and the helper methods read them afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using VALSALOR;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
using JobManager;
using JobManager.CmdTools;
using JobManager.CmdTools.CBTools;
using JobManagerResultSections;

namespace JobManager.CmdTools.NXUpdateStructure_2018_12
{
    /// <summary>
    /// Keeps the result-section templates, step counter and per-object log directory across all
    /// datasets of one Run call, so one instance handles one job at a time.
    /// </summary>
    public class UpdateStructure_and_EVAL_cls
    {
        /// <summary>
        /// Settings object passed to the constructor. It supplies the sub-action settings files, TC
        /// group, role, the check-out option and the shell program path. RunForObject rewrites that
        /// path in place for each object.
        /// </summary>
        private CLAs_cls CLAs_Obj;

        /// <summary>
        /// Reset and set to 10 for each dataset, then advanced with Iincr once per step. Its
        /// StatMsg text appears in the step headers.
        /// </summary>
        private VALSALOR.Tools.JF_ToolsList.INC_cls StepCounter;

        /// <summary>
        /// Template group whose sections Run adds to every job object with ResGroupCopyAdd. Later
        /// code finds an object's own section with ResSecGet, passing either the template section
        /// or its Key.
        /// </summary>
        private JobManagerResultSections.ResultSecs_cls ResGroupDefault;
        /// <summary>
        /// Outcome of the list-only check-out status run (COStatusCheck). Steps 4 onward need it OK
        /// before the check-out is moved to the job user.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls CoStatusPreGetRSec;
        /// <summary>
        /// Outcome of the pre-update TC BOM extract. Step 2 requires it OK, and step 8 compares
        /// against it.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls TCDataExtrac1PreRSec;
        /// <summary>
        /// Receives the pre-update NXCB extract result. Step 5 runs only if this section is OK.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls NXDataExtrPostRSec;
        /// <summary>
        /// Set OK only when the object, and its BOM view if present, are confirmed checked out to
        /// the job user. It gates step 5, the restore in step 7 and the restore in the exception
        /// handler.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls CICOStatusSet;
        /// <summary>
        /// Outcome of the NXCB update/save/extract run in step 5. Step 6 and the named-reference
        /// check require it OK, and a failed named-reference check copies its code and message into
        /// it.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls NXDataUpdExtrPreRSec;
        /// <summary>
        /// Passed by ref to CompareNamedRef, which decides whether it is OK.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls TcNxDSSaved;
        /// <summary>
        /// Outcome of restoring the original check-out state. CICORestoreCOState sets code 0001
        /// here on a nonzero exit, and CICOCheckInObject marks it OK or 0013.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls CICOStatusRes;
        private JobManagerResultSections.ResultSec_cls TCDataExtrac2PreRSec;
        /// <summary>
        /// Filled by ComparePreAndPostTC_BOM in step 8.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls TCBOMCompairRSec;
        /// <summary>
        /// Its Key is handed to sendMail. The section is set OK on success or to code 0008 on an
        /// exception.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls SendMailRSec;

        /// <summary>
        /// Log directory of the dataset being processed, JobRoot_DP combined with the object name.
        /// Assigned at the start of RunForObject. COStatusCheck, TransToUser, CICOCheckInObject and
        /// the other helpers write their input and log files under it, so they must only run after
        /// it is set for the current object.
        /// </summary>
        private string CurCoCiObjectDataLogs_DP;
        private string Group;

        /// <summary>
        /// Builds the counter and the template group with its ten sections, each created with "0"
        /// as second argument. The keys given here are the names the sections carry in every
        /// object.
        /// </summary>
        public UpdateStructure_and_EVAL_cls(ref CLAs_cls CLAs_Obj_p)
        {
            StepCounter = new VALSALOR.Tools.JF_ToolsList.INC_cls();

            ResGroupDefault = new JobManagerResultSections.ResultSecs_cls("GrDef", "0");
            CoStatusPreGetRSec = ResGroupDefault.AddNewResultSection("CoSt.GetPre", "0");
            TCDataExtrac1PreRSec = ResGroupDefault.AddNewResultSection("TCData.Pre", "0");
            NXDataExtrPostRSec = ResGroupDefault.AddNewResultSection("NXData.ExPre", "0");
            CICOStatusSet = ResGroupDefault.AddNewResultSection("CoSt.Set", "0");
            NXDataUpdExtrPreRSec = ResGroupDefault.AddNewResultSection("NXData.UpdStrExPost", "0");
            TcNxDSSaved = ResGroupDefault.AddNewResultSection("NXPrt.Saved", "0");
            CICOStatusRes = ResGroupDefault.AddNewResultSection("CoSt.Restore", "0");
            TCDataExtrac2PreRSec = ResGroupDefault.AddNewResultSection("TCData.Post", "0");
            TCBOMCompairRSec = ResGroupDefault.AddNewResultSection("TC.BOMComp", "0");
            SendMailRSec = ResGroupDefault.AddNewResultSection("E-Mail", "0");

            CLAs_Obj = CLAs_Obj_p;
            ResetToDefaultValues();
        }
        public void ResetToDefaultValues()
        {


        }

        /// <summary>
        /// Processes all datasets and writes the job result. Both Return_Obj_pr and the return
        /// value end up holding what JobData2Result_Write returns.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls Run(ref VALSALOR.Tools.JF_Return_cls Return_Obj_pr)
        {

            // This try wraps the whole dataset loop. An exception escaping RunForObject ends
            // processing of the remaining datasets, but the clearing and result writing below
            // still run.
            try
            {

                // Every job object gets the template sections, including IR objects, so the
                // ResSecGet calls made later for any object find its own sections.
                foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    obj.ProcessData_Obj.ResGroupCopyAdd(ref ResGroupDefault, true, false);
                }


                //NXCB-UpdateStructure
                foreach (var ObjectData_obj_loopVariable in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.Where(obj => { return obj.ObjectClass == "DS"; }))
                {
                    // A foreach iteration variable cannot be passed by ref, so it is copied into a
                    // local before going to the CiCo_Obj constructor.
                    var ObjectData_obj = ObjectData_obj_loopVariable;

                    // The counter restarts for each dataset so that step numbers in the headers
                    // begin at the same value for every object.
                    StepCounter.ResetToDefaultValue();
                    StepCounter.N = 10;

                    // Wraps the dataset. RunForObject and its helpers fill the wrapper's check-out
                    // fields, user, description and BOM view state.
                    CiCo_Obj CiCo_Obj_Cur = new CiCo_Obj(ref ObjectData_obj);
                    RunForObject(ref CiCo_Obj_Cur);
                }

            }
            catch (Exception)
            {
            }

            //REset Error-Messages to have only Error-Messages from this from this TcBOMExtract
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                var dummy = obj.ProcessData_Obj.ResGroups.Default;

                // The four process result fields are set to empty strings, not null, on every
                // object, both datasets and item revisions.
                obj.ProcessData_Obj.ProcessResultMsg = "";
                obj.ProcessData_Obj.ProcessResultCode = "";
                obj.ProcessData_Obj.ProcessResultExtendedData = "";
                obj.ProcessData_Obj.ProcessResultLink = "";

            }

            //Restet OK Falgg
            foreach (ObjectData_cls ObjectData_obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.Where(obj => { return obj.ObjectClass == "IR"; }))
            {
                // Every default-group section of each item revision is set OK, so only datasets
                // carry the step outcomes in the written result.
                foreach (ResultSec_cls ResultSec_obj_p in ObjectData_obj.ProcessData_Obj.ResGroups.Default.ResultSec_Objs)
                {
                    ResultSec_obj_p.SetDefaultOk(null);
                }
            }
            //Set Results to Job
            Return_Obj_pr = CLAGlobal.Instance.JobData2Result_Write();

            return Return_Obj_pr;
        }



        /// <summary>
        /// Runs the update steps for one dataset. Steps 1 to the named-reference check share one
        /// try block. An exception there skips the remaining steps, and the catch restores the
        /// check-out if it had been transferred and not yet restored. The mail step runs afterwards
        /// in its own try whether or not the steps failed. Each step checks the result sections of
        /// the steps it depends on, so one failure makes later steps skip rather than run on bad
        /// data.
        /// </summary>
        public void RunForObject(ref CiCo_Obj CiCo_Obj_p)
        {
            JobManager.CmdTools.Controller.Tools.Pause("NXUpdateStructure Run for Onject" + CiCo_Obj_p.ObjectCLIName);


            // Declared before the try because the mail step uses the component counts, which stay
            // 0 when no CheckBox result could be read.
            CheckBox.Data_cls CheckBoxData_Pre_Obj = new CheckBox.Data_cls();
            CheckBox.Data_cls CheckBoxData_Post_Obj = new CheckBox.Data_cls();
            Int32 CheckBoxData_PreComp = 0;
            Int32 CheckBoxData_PosComp = 0;
            // The restore file paths live outside the try so the exception handler can pass them
            // to CICOCheckInObject.
            string CORestoreStateRes_DPNE_p = null;
            string CORestoreStateLog_DPNE_p = null;
            // True from the moment TransToUser has been called until step 7 starts. The exception
            // handler uses it to decide whether a restore is still due.
            bool COTransferred = false;

            try
            {
                // For example, a job root "D:\Jobs\J1" and object name "P100" give
                // "D:\Jobs\J1\P100". The directory is created when missing, so the same path is
                // reused if the object is run again in the job.
                CurCoCiObjectDataLogs_DP = Path.Combine(CLAGlobal.Instance.JobRoot_DP, CiCo_Obj_p.ObjectData.ObjectName);
                if (!Directory.Exists(CurCoCiObjectDataLogs_DP))
                {
                    Directory.CreateDirectory(CurCoCiObjectDataLogs_DP);
                }

                // The CO1 pair goes to COStatusCheck, the CO2 pair to TransToUser, and the CO3
                // pair to CICOCheckInObject in step 7 or the handler.
                string coStatusOutputFile_DPNE_p = Path.Combine(CurCoCiObjectDataLogs_DP, "CO1_StatusBeforeUpdate.txt");
                string coStatusReportFile_DPNE_p = Path.Combine(CurCoCiObjectDataLogs_DP, "CO1_StatusBeforeUpdate_Res.txt");
                string coTransUserReportFile_DPNE_p = Path.Combine(CurCoCiObjectDataLogs_DP, "CO2_TransUser_Res.txt");
                string coTransUserLog_DPNE_p = Path.Combine(CurCoCiObjectDataLogs_DP, "CO2_TransUser_Log.txt");
                string InputForCO_DPNE_p = Path.Combine(CurCoCiObjectDataLogs_DP, "CO3_RestoreInputFile.txt");
                CORestoreStateRes_DPNE_p = Path.Combine(CurCoCiObjectDataLogs_DP, "CO3_RestoreState_Res.txt");
                CORestoreStateLog_DPNE_p = Path.Combine(CurCoCiObjectDataLogs_DP, "CO3_RestoreState_Log.txt");
                string CiCoDataResXml_DPNE_p = Path.Combine(CurCoCiObjectDataLogs_DP, "CO4_Data_Res.txt");
                string CiCoDataLog_DPNE_p = Path.Combine(CurCoCiObjectDataLogs_DP, "CO4_Data_Log.txt");

                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "CO1_StatusBeforeUpdate_DPNE",
                    coStatusOutputFile_DPNE_p, true);
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "CO1_StatusBeforeUpdateRes_DPNE Object",
                    coStatusReportFile_DPNE_p, true);
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "CO2_TransUserRes_DPNE", coTransUserReportFile_DPNE_p, true);
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "CO3_RestoreStateRes_DPNE",
                    CORestoreStateRes_DPNE_p, true);
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "CO3_RestoreStateLog_DPNE",
                    CORestoreStateLog_DPNE_p, true);

                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "CO4_DataRes_DPNE",
                    CiCoDataResXml_DPNE_p, true);
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "CO4_DataLog_DPNE",
                    CiCoDataLog_DPNE_p, true);
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "JobScripts_DP",
                    CLAGlobal.Instance.JobMgr_Settings_Obj.ServerSettings.Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts, true);
                // Scripts directory from the server settings; the shell program path is resolved
                // against it below.
                string JobScripts_DPNE = CLAGlobal.Instance.JobMgr_Settings_Obj.ServerSettings.Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts;

                // A leading slash or backslash is stripped. Path.Combine would otherwise treat the
                // value as rooted and drop the scripts directory. A path already combined by an earlier
                // object (rooted on Unix too) is kept as it is.
                if ((CLAs_Obj.ShellExecProg_DPNE.StartsWith("/") | CLAs_Obj.ShellExecProg_DPNE.StartsWith("\\")) & !CLAs_Obj.ShellExecProg_DPNE.StartsWith(JobScripts_DPNE))
                {
                    // For example, "\cico.cmd" becomes "cico.cmd" before it is combined with the
                    // scripts directory.
                    CLAs_Obj.ShellExecProg_DPNE = CLAs_Obj.ShellExecProg_DPNE.Remove(0, 1);
                }

                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "DP", JobScripts_DPNE, true);
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "NE", CLAs_Obj.ShellExecProg_DPNE, true);
                // For example, a scripts directory "D:\Scripts" and "cico.cmd" give
                // "D:\Scripts\cico.cmd", the program every later ShellExecute call runs.
                var SPath_DPNE = Path.Combine(JobScripts_DPNE, CLAs_Obj.ShellExecProg_DPNE);
                // The field is overwritten with the full path; for the objects after the first,
                // Path.Combine keeps that rooted path.
                CLAs_Obj.ShellExecProg_DPNE = SPath_DPNE;

                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "JobScripts", SPath_DPNE, true);

                JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, '.');

                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Start NxUpdateStructure for", CiCo_Obj_p.ObjectCLIName, true);

                // Start time is set before step 1, and the end time only after the mail step, so
                // the span covers failed runs as well.
                CiCo_Obj_p.ObjectData.ProcessData_Obj.ProcessTimeStart = DateTime.Now;

                #region "Step 1 - Extract TCBOM PRE"

                // N is set to 10 again here, so numbering does not depend on the reset done in
                // Run.
                StepCounter.N = 10;
                StepCounter.Iincr();

                JobManager.CmdTools.Controller.Tools.PrintLineWithHeaderText(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Extract TC BOM pre");
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Extract TCBOM", CiCo_Obj_p.ObjectCLIName, true);
                // This extract is not inside a Test check, so it also runs in test mode. Its
                // result section gates step 2 and step 8.
                Tools_cls.ExtractTC_BOM(ref CiCo_Obj_p, TcExtractData_2013_10.CLAs_cls.ExtractMethodEnum.pre, CLAs_Obj.TcBOMExtract_SubActionSettingsXml, TCDataExtrac1PreRSec);
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "TCBOMExtract_pre Result OK?", CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TCDataExtrac1PreRSec).ResOk, true);

                #endregion

                #region "Step 2 - NXCB-Extract PRE"

                StepCounter.Iincr();
                // Shared with step 5, which passes the same list by ref. Both steps read element 0
                // of it.
                List<CB_Result_cls> TcMfgExtractResult_Obj_Lst = new List<CB_Result_cls>();

                try
                {
                    // In test mode no extract is started, the list stays empty and the pre
                    // component count stays 0.
                    if (!CLAGlobal.Instance.Test)
                    {
                        JobManager.CmdTools.Controller.Tools.PrintLineWithHeaderText(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("#Step:{0} NXCB - CBDataExtract", StepCounter.StatMsg()));
                        if (CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TCDataExtrac1PreRSec).ResOk)
                        {
                            JobDataObjectsPackage_cls JobDataObjectsPackage_Obj = null;
                            // The pre extract records into NXDataExtrPostRSec, which step 5
                            // requires OK. Step 5 calls the same method with true, true and its
                            // own settings file.
                            Tools_cls.CheckBoxStartExtractAndUpdate(ref JobDataObjectsPackage_Obj, ref CiCo_Obj_p.ObjectData, CLAs_Obj.NXCB1Extract_SubActionSettingsXml,
                                false, false, NXDataExtrPostRSec, CLAs_Obj.TCGroup, ref TcMfgExtractResult_Obj_Lst);
                            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "NXCB Extract Result OK?", CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(NXDataExtrPostRSec).ResOk, true);
                        }
                    }

                    if (TcMfgExtractResult_Obj_Lst.Count > 0)
                    {
                        // Element 0's CheckBox XML archive is read back, and its component count
                        // goes into the mail as the pre value.
                        CheckBoxData_Pre_Obj.ReadFromXMLFile(TcMfgExtractResult_Obj_Lst[0].CBxmlArchiv_fd.File_DPNE);
                        CheckBoxData_PreComp = CheckBoxData_Pre_Obj.Data.CheckBoxData.AssemblyData.Components.Count;
                    }
                    else
                    {
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "no cb result found", CiCo_Obj_p.ObjectData.ObjectName, true);
                    }
                }
                catch (Exception ex)
                {
                    string ExMsg = "Exception in CB1: Extract CB Pre Data";
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, ex, ExMsg, true);
                    // The rethrow leaves the step's try and goes to the outer catch. COTransferred
                    // is still false then, so no restore runs, and the mail step follows.
                    throw ex;
                }

                #endregion

                #region "Step 3 - Extract CO Status"

                StepCounter.Iincr();
                JobManager.CmdTools.Controller.Tools.PrintLineWithHeaderText(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("#Step:{0} Check CO State", StepCounter.StatMsg()));
                JobManager.CmdTools.Controller.Tools.Pause("before check co state");
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Check CO State", CiCo_Obj_p.ObjectCLIName, true);


                if (!CLAGlobal.Instance.Test)
                {
                    // Runs the list-only status action and, on success, fills the check-out flag,
                    // user, description and BOM view state of CiCo_Obj_p. Steps 4 and 7 depend on
                    // these values.
                    COStatusCheck(ref CiCo_Obj_p, coStatusOutputFile_DPNE_p, coStatusReportFile_DPNE_p);
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "COStatus Result OK?", CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(CoStatusPreGetRSec).ResOk, true);
                }

                #endregion

                #region "Step 4 - Transfer CO if needed"

                StepCounter.Iincr();

                JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, '-');
                // Only the header text depends on the current check-out state; the transfer below
                // runs the same way in both cases.
                if (CiCo_Obj_p.isCheckedOut)
                {
                    JobManager.CmdTools.Controller.Tools.PrintLineWithHeaderText(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("#Step:{0} Transfer CO State", StepCounter.StatMsg()));
                }
                else
                {
                    JobManager.CmdTools.Controller.Tools.PrintLineWithHeaderText(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("#Step:{0} CheckOut Object", StepCounter.StatMsg()));
                }

                if (!CLAGlobal.Instance.Test)
                {
                    // The transfer happens only when the status check succeeded. Without a known
                    // original state, the restore in step 7 could not rebuild it.
                    if (CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(CoStatusPreGetRSec).ResOk)
                    {
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Transfer CO State to", CLAGlobal.Instance.u, true);
                        TransToUser(ref CiCo_Obj_p, coTransUserReportFile_DPNE_p, coTransUserLog_DPNE_p);
                        // Set as soon as TransToUser returns, whatever its outcome. The restore
                        // paths still also require CICOStatusSet OK.
                        COTransferred = true;
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "CoTrans Result OK?", CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(CICOStatusSet).ResOk, true);
                    }
                }
                #endregion

                #region "Step 5 - Update StructureCB if needed"

                StepCounter.Iincr();

                if (!CLAGlobal.Instance.Test)
                {
                    JobManager.CmdTools.Controller.Tools.PrintLineWithHeaderText(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("#Step:{0} NXCB - UpdateStructure - SaveWorkpart - CBDataExtract", StepCounter.StatMsg()));

                    // The update runs only when the pre extract succeeded and the object is
                    // confirmed checked out to the job user.
                    if (CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(NXDataExtrPostRSec).ResOk && CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(CICOStatusSet).ResOk)
                    {
                        JobDataObjectsPackage_cls CheckBoxReadData_SubAction_Obj = null;
                        Tools_cls.CheckBoxStartExtractAndUpdate(ref CheckBoxReadData_SubAction_Obj, ref CiCo_Obj_p.ObjectData, CLAs_Obj.NXCB2Extract_SubActionSettingsXml,
                            true, true, NXDataUpdExtrPreRSec, CLAs_Obj.TCGroup, ref TcMfgExtractResult_Obj_Lst);

                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "NXCB Extract Result OK?", CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(NXDataUpdExtrPreRSec).ResOk, true);
                    }
                }

                // Runs outside the Test check. In test mode the list is empty and the post count
                // stays 0.
                if (TcMfgExtractResult_Obj_Lst.Count > 0)
                {
                    CheckBoxData_Post_Obj.ReadFromXMLFile(TcMfgExtractResult_Obj_Lst[0].CBxmlArchiv_fd.File_DPNE);
                    CheckBoxData_PosComp = CheckBoxData_Post_Obj.Data.CheckBoxData.AssemblyData.Components.Count;
                }
                else
                {
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "no CB.Data result found", CiCo_Obj_p.ObjectData.ObjectName, true);
                }

                // The counter advances here rather than at the start of step 6, so step 6's header
                // shows the value set here.
                StepCounter.Iincr();
                #endregion

                #region "Step 6 - Extract TCBOM POST"

                if (!CLAGlobal.Instance.Test)
                {
                    JobManager.CmdTools.Controller.Tools.PrintLineWithHeaderText(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("#Step:{0} Extract TC BOM post", StepCounter.StatMsg()));

                    // The post BOM is extracted only after a successful update run; otherwise step
                    // 8 has nothing to compare.
                    if (CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(NXDataUpdExtrPreRSec).ResOk)
                    {
                        Tools_cls.ExtractTC_BOM(ref CiCo_Obj_p, TcExtractData_2013_10.CLAs_cls.ExtractMethodEnum.post, CLAs_Obj.TcBOMExtract_SubActionSettingsXml, TCDataExtrac2PreRSec);
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "TCBOMExtract_post Result OK?", CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TCDataExtrac2PreRSec).ResOk, true);
                    }
                }
                #endregion

                #region "Step 7 - restorcheckout Status"
                JobManager.CmdTools.Controller.Tools.Pause("before CO-Restore");
                StepCounter.Iincr();
                // Reset before the restore, so an exception in step 7 or later does not make the
                // handler restore a second time.
                COTransferred = false;

                if (!CLAGlobal.Instance.Test)
                {
                    // The restore input is built from the state read in step 3 and written with
                    // the CO3 report and log paths.
                    if (CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(CICOStatusSet).ResOk)
                    {
                        CICOCheckInObject(ref CiCo_Obj_p, CORestoreStateRes_DPNE_p, CORestoreStateLog_DPNE_p);
                    }
                }

                #endregion

                #region "Step 8 - Compare Pre- and Post-Extract-Task"

                StepCounter.Iincr();

                if (!CLAGlobal.Instance.Test)
                {
                    JobManager.CmdTools.Controller.Tools.PrintLineWithHeaderText(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Compare Extract TC BOM Results");

                    // The comparison needs both BOM extracts OK; it fills TCBOMCompairRSec.
                    if (CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TCDataExtrac1PreRSec).ResOk && CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TCDataExtrac2PreRSec).ResOk)
                    {
                        Tools_cls.ComparePreAndPostTC_BOM(ref CiCo_Obj_p, TCBOMCompairRSec);
                    }
                }
                #endregion

                #region "CheckNamedRef"
                JobManager.CmdTools.Controller.Tools.Pause("before NamedRefCheck");
                StepCounter.Iincr();

                if (!CLAGlobal.Instance.Test)
                {
                    // The named-reference check runs only after a successful update run.
                    if (CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(NXDataUpdExtrPreRSec).ResOk)
                    {
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "CheckNamedRef", CiCo_Obj_p.ObjectData.ObjectCliName, true);

                        //Create Dummy ResSec used in CompareNamedRef to avoid global Default-Cmd-Rs-update
                        ResultSec_cls ResSecSuppress_Obj = new ResultSec_cls();
                        // The inactive section with its own Key is handed to CompareNamedRef as
                        // the second section, next to the object's TcNxDSSaved section.
                        ResSecSuppress_Obj.Key = "TSODummy";
                        ResSecSuppress_Obj.Activ = false;

                        ResultSec_cls TcNxDSSaved_Obj = CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TcNxDSSaved);
                        Tools_cls.CompareNamedRef(ref CiCo_Obj_p.ObjectData, CLAs_Obj.TcBOMExtract_SubActionSettingsXml,
                                                 ref TcNxDSSaved_Obj, ref ResSecSuppress_Obj);
                        // A failed check overwrites the update section's code and message with its
                        // own, so the update step reports the failure.
                        if (!CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TcNxDSSaved).ResOk)
                        {
                            ResultSec_cls Occ = CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(NXDataUpdExtrPreRSec);
                            Occ.ResCode = CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TcNxDSSaved).ResCode;
                            Occ.ResMsg = CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TcNxDSSaved).ResMsg;
                        }
                    }
                }
                #endregion

            }
            catch (Exception ex)
            {
                // The exception is only printed. The object's result sections keep whatever the
                // failed step had set.
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, "ERR", ex, true);
                // A step after the check-out transfer and before step 7 threw: the check-out is
                // restored here, so the objects do not stay with the service user.
                if (COTransferred && CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(CICOStatusSet).ResOk)
                {
                    CICOCheckInObject(ref CiCo_Obj_p, CORestoreStateRes_DPNE_p, CORestoreStateLog_DPNE_p);
                }
            }

            try
            {
                #region Send Mail
                // Reached after both normal completion and the exception path, so a mail is
                // attempted for every dataset.
                StepCounter.Iincr();
                JobManager.CmdTools.Controller.Tools.PrintLineWithHeaderText(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("#Step:{0} Send EMail", StepCounter.StatMsg()));
                // The counts are 0 when the matching CheckBox XML was never read.
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "PreComp", string.Format("{0}", CheckBoxData_PreComp), true);
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "PostComp", string.Format("{0}", CheckBoxData_PosComp), true);

                // The mail section is set OK only when sendMail reports everything OK. Otherwise
                // this line leaves the section untouched.
                if (Tools_cls.sendMail(CiCo_Obj_p, CLAs_Obj.SendMail_SubActionSettingsXml_DPNE_p, SendMailRSec.Key, CheckBoxData_PreComp, CheckBoxData_PosComp).ResultIsEverythingOk)
                {
                    CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(SendMailRSec).SetDefaultOk(null);
                }
                #endregion
            }
            catch (Exception ex)
            {
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "SendingMail Failed", CiCo_Obj_p.ObjectCLIName, true);

                // Codes used in this code: 0001 nonzero shell exit, 0008 mail exception, 0010
                // status log error, 0011 transfer log error, 0012 check-out not confirmed, 0013
                // restore not confirmed.
                CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(SendMailRSec).ResCode = "0008";
                CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(SendMailRSec).ResMsg = "Sending Mail Failed";
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, "Send Mail Fail", ex, true);
            }

            CiCo_Obj_p.ObjectData.ProcessData_Obj.ProcessTimeEnd = DateTime.Now;
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "End NxUpdateStructure for", CiCo_Obj_p.ObjectCLIName, true);
        }


        /// <summary>
        /// Writes a restore input file from the state saved in step 3, runs the restore action with
        /// it, reads the report back and compares the new state with the saved one. The outcome
        /// goes into CICOStatusRes. Each input line has the form name;flag;user;description.
        /// </summary>
        private void CICOCheckInObject(ref CiCo_Obj cico_obj_p, string CORestoreStateRes_DPNE_p, string CORestoreStateLog_DPNE_p)
        {

            ///-------Checkin--------
            string coStatusCheckInInputFile = Path.Combine(CurCoCiObjectDataLogs_DP, "coStatusCheckIn.txt");
            JF_ToolsFile.JF_FileProcessing_cls JF_FileProcessingCheckIn_obj = new JF_ToolsFile.JF_FileProcessing_cls(coStatusCheckInInputFile);

            //For objectItem
            if (cico_obj_p.NeedCheckIn)
            {
                // NeedCheckIn is true when the object was not checked out before, or was already
                // checked out by the job user, so the restore line returns it to checked in, e.g.
                // "X;0;;".
                JF_FileProcessingCheckIn_obj.ListOfString_AddString(cico_obj_p.ObjectData.ObjectCliName + ";" + 0 + ";;");
            }
            else
            {
                // Otherwise the original owner gets it back, e.g. "X;1;user1;edit" for a check-out
                // by user1 with description edit.
                JF_FileProcessingCheckIn_obj.ListOfString_AddString(cico_obj_p.ObjectData.ObjectCliName + ";" + 1 + ";" + cico_obj_p.CheckOutUser + ";" + cico_obj_p.CheckOutDescription);
            }

            //For BomViewObject
            if (cico_obj_p.HasBOMView)
            {
                // The BOM view line uses irCLIName, the name captured from the status file in
                // getCOStateResult.
                if (cico_obj_p.BomViewObject.NeedCheckIn)
                {
                    JF_FileProcessingCheckIn_obj.ListOfString_AddString(cico_obj_p.irCLIName + ";" + 0 + ";;");
                }
                else
                {
                    JF_FileProcessingCheckIn_obj.ListOfString_AddString(cico_obj_p.irCLIName + ";" + 1 + ";" + cico_obj_p.BomViewObject.CheckOutUser + ";" + cico_obj_p.BomViewObject.CheckOutDescription);
                }
            }
            JF_FileProcessingCheckIn_obj.FileWriteAllText(false);
            // The report is written to CORestoreStateRes_DPNE_p, which getCOStateResult reads
            // next.
            CICORestoreCOState(ref cico_obj_p, coStatusCheckInInputFile, CORestoreStateRes_DPNE_p, CORestoreStateLog_DPNE_p);

            //GetResponse
            CiCo_Obj CiCo_res_Obj_Res = new CiCo_Obj(ref cico_obj_p.ObjectData);
            getCOStateResult(ref CiCo_res_Obj_Res, CORestoreStateRes_DPNE_p);

            // Only the report's user is trimmed; both sides are lowercased. A user differing after
            // the restore is flagged as CoStateChanged.
            if (CiCo_res_Obj_Res.CheckOutUser.Trim().ToLower() != cico_obj_p.CheckOutUser.ToLower())
            {
                cico_obj_p.CoStateChanged = true;
            }


            // With && binding tighter than ||, this reads: BOM view NeedCheckIn, or else (object
            // flag and user match, or object NeedCheckIn) and BOM view flag and user match. For
            // example, an object needing check-in and a BOM view whose flag and user match gives
            // OK.
            if ((CiCo_res_Obj_Res.isCheckedOut.Equals(cico_obj_p.isCheckedOut) && CiCo_res_Obj_Res.CheckOutUser.Trim().ToLower() == cico_obj_p.CheckOutUser.ToLower() || cico_obj_p.NeedCheckIn)
                && CiCo_res_Obj_Res.BomViewObject.isCheckedOut.Equals(cico_obj_p.BomViewObject.isCheckedOut) && CiCo_res_Obj_Res.BomViewObject.CheckOutUser.Trim().ToLower() == cico_obj_p.BomViewObject.CheckOutUser.Trim().ToLower()
                || cico_obj_p.BomViewObject.NeedCheckIn)
            {
                cico_obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(this.CICOStatusRes).SetDefaultOk(null);
            }
            else
            {
                ResultSec_cls ResSec_obj_Restore = cico_obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(this.CICOStatusRes);
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Restore ERR", "Error Checking Out", true);
                // Restore did not reproduce the saved state: code 0013.
                ResSec_obj_Restore.ResCode = "0013";
                ResSec_obj_Restore.ResMsg = "ERR: Restore";
            }


        }

        /// <summary>
        /// Checks the object, and its BOM view if present, out to the job user. It writes one input
        /// line per object and runs the restore action with that file. It then reads the report and
        /// requires each written object to be checked out to that user. The parameters receive the
        /// CO2 report and log paths from RunForObject.
        /// </summary>
        private void TransToUser(ref CiCo_Obj cico_obj_p, string CORestoreStateRes_DPNE_p, string CORestoreStateLog_DPNE_p)
        {

            ///-------Checkout--------
            string coStatusCheckOutInputFile = Path.Combine(CurCoCiObjectDataLogs_DP, "coStatusCheckOut.txt");
            JF_ToolsFile.JF_FileProcessing_cls JF_FileProcessingCheckOut_obj = new JF_ToolsFile.JF_FileProcessing_cls(coStatusCheckOutInputFile);

            //For objectItem
            JF_FileProcessingCheckOut_obj.ListOfString_AddString(cico_obj_p.ObjectData.ObjectCliName + ";" + 1 + ";" + CLAGlobal.Instance.u + ";" + "JobMgrStrucUpdate");

            //For BomViewObject
            if (cico_obj_p.HasBOMView)
            {
                JF_FileProcessingCheckOut_obj.ListOfString_AddString(cico_obj_p.irCLIName + ";" + 1 + ";" + CLAGlobal.Instance.u + ";" + "JobMgrStrucUpdate");
            }
            JF_FileProcessingCheckOut_obj.FileWriteAllText(false);
            // A nonzero exit is recorded in CICOStatusRes by CICORestoreCOState. This method then
            // still decides CICOStatusSet from the report.
            CICORestoreCOState(ref cico_obj_p, coStatusCheckOutInputFile, CORestoreStateRes_DPNE_p, CORestoreStateLog_DPNE_p);

            //GetResponse
            CiCo_Obj CiCo_res_Obj_Res = new CiCo_Obj(ref cico_obj_p.ObjectData);
            getCOStateResult(ref CiCo_res_Obj_Res, CORestoreStateRes_DPNE_p);


            if (cico_obj_p.HasBOMView)
            {
                // With a BOM view, both entries must show flag 1 and the job user, compared
                // trimmed and lowercased; one mismatch gives 0012.
                if ((CiCo_res_Obj_Res.isCheckedOut && CiCo_res_Obj_Res.CheckOutUser.Trim().ToLower() == CLAGlobal.Instance.u.Trim().ToLower() && CiCo_res_Obj_Res.BomViewObject.isCheckedOut && CiCo_res_Obj_Res.BomViewObject.CheckOutUser.Trim().ToLower() == CLAGlobal.Instance.u.Trim().ToLower()))
                {
                    cico_obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(this.CICOStatusSet.Key).SetDefaultOk(null);
                }
                else
                {
                    ResultSec_cls ResSec_obj_Restore = cico_obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(this.CICOStatusSet.Key);
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Trans User ERR", "Error Checking Out", true);
                    ResSec_obj_Restore.ResCode = "0012";
                    ResSec_obj_Restore.ResMsg = "ERR: CheckOut";
                }
            }
            else
            {
                // Without a BOM view only the object entry is checked.
                if (CiCo_res_Obj_Res.isCheckedOut && CiCo_res_Obj_Res.CheckOutUser.Trim().ToLower() == CLAGlobal.Instance.u.Trim().ToLower())
                {
                    cico_obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(this.CICOStatusSet.Key).SetDefaultOk(null);
                }
                else
                {
                    ResultSec_cls ResSec_obj_Restore = cico_obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(this.CICOStatusSet.Key);
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Trans User ERR", "Error Checking Out", true);
                    ResSec_obj_Restore.ResCode = "0012";
                    ResSec_obj_Restore.ResMsg = "ERR: CheckOut";
                }
            }

        }



        /// <summary>
        /// runs the Executeable
        /// </summary>
        /// <param name="CiCo_Obj_p"></param>
        /// <param name="coStatusReportFile_DPNE_p"></param>
        private void COStatusCheck(ref CiCo_Obj CiCo_Obj_p, string coStatusOutputFile_DPNE_p, string coStatusReportFile_DPNE_p)
        {
            // The log path is stored on CiCo_Obj_p before the run. LastProcessHadError and
            // ProcessErrorMsg are consulted after a zero exit code.
            string executeLog_DPNE_p = Path.Combine(CurCoCiObjectDataLogs_DP, "coStatusBeforeUpdate_Log.txt");
            CiCo_Obj_p.LastProcessLog_DPNE = executeLog_DPNE_p;
            string Action_p = "ListOnly";

            var stdErr = "";
            var stdOut = "";
            var timeoutSpan = TimeSpan.FromSeconds(CLAGlobal.Instance.ShellMaxDurationSEC);

            string CmdArgs;

            // Compared case-insensitively. A UGMASTER dataset is addressed through its item, e.g.
            // item P100 gives -Object="@DB/P100"; others use their own CLI name.
            if (CiCo_Obj_p.ObjectData.ObjectType.ToUpper() == "UGMASTER".ToUpper())
            {
                CmdArgs = "-Object=\"@DB/" + CmdArgValue(CiCo_Obj_p.ObjectData.ObjectIr.ItemName) + "\" -Action=\"" + Action_p + "\"";
            }
            else
            {
                CmdArgs = "-Object=\"" + CmdArgValue(CiCo_Obj_p.ObjectData.ObjectCliName) + "\" -Action=\"" + Action_p + "\"";
            }

            // Lists all object types and all sub-objects, so the output also holds the BOM view
            // line that getCOStateResult looks for.
            CmdArgs += " -ObjectTypes=* -SubObjects=All";

            // The output file receives the state lines parsed below; the report file and log are
            // separate.
            CmdArgs += " -coStatusSaveOutputFile=\"" + coStatusOutputFile_DPNE_p + "\" -coStatusReportFile=\"" + coStatusReportFile_DPNE_p + "\" -log=\"" + executeLog_DPNE_p + "\"";
            if ((CLAGlobal.Instance.ShellExecArguments.Trim() != ""))
            {
                // Single quotes are trimmed from both ends and the text is appended directly, with
                // no separator added, so the configured value has to bring its own leading space.
                CmdArgs += CLAGlobal.Instance.ShellExecArguments.Trim('\'');
            }
            // Group values go through CmdArgValue so embedded double quotes do not end the quoted
            // argument.
            CmdArgs += " -u=\"" + CLAGlobal.Instance.u + "\" " + CLAGlobal.Instance.p_pf_PwOptGet + " -g=\"" + CmdArgValue(CiCo_Obj_p.ObjectGroup) + "\" -r=\"" + CLAs_Obj.Role + "\"";

            VALSALOR.Tools.JF_Return_cls iRet_pr = new VALSALOR.Tools.JF_Return_cls();
            try
            {
                bool shellExecOption = false;
                // The timeout is passed in milliseconds, e.g. ShellMaxDurationSEC 600 gives
                // 600000.
                iRet_pr = JobManager.CmdTools.Controller.Tools.ShellExecute("NXUpdateStructure:" + CiCo_Obj_p.ObjectCLIName,
                        CLAs_Obj.ShellExecProg_DPNE,
                     CmdArgs,
                    ref shellExecOption,
                    ref stdOut,
                    ref stdErr,
                    Convert.ToInt32(Math.Round(Math.Floor(timeoutSpan.TotalMilliseconds))));

                // A nonzero exit sets code 0001 with the exit code in the message, e.g. "ERR:3",
                // and the state is not read.
                if (iRet_pr.ResultCode != 0)
                {
                    ResultSec_cls CoStatusGet_rSec = CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(CoStatusPreGetRSec.Key);
                    CoStatusGet_rSec.ResCode = "0001";
                    CoStatusGet_rSec.ResMsg = "ERR:" + iRet_pr.ResultCode.ToString();
                }
                else
                {
                    // A zero exit can still carry a process error; that gives code 0010 with the
                    // process message.
                    if (CiCo_Obj_p.LastProcessHadError())
                    {
                        ResultSec_cls CoStatusGet_rSec = CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(CoStatusPreGetRSec.Key);
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Checking CO Status ERR", CiCo_Obj_p.ProcessErrorMsg, true);
                        CoStatusGet_rSec.ResCode = "0010";
                        CoStatusGet_rSec.ResMsg = CiCo_Obj_p.ProcessErrorMsg;
                    }
                    else
                    {
                        // The state is parsed only after a clean run, from the output file, not
                        // from the report file.
                        CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(CoStatusPreGetRSec.Key).SetDefaultOk(false);

                        getCOStateResult(ref CiCo_Obj_p, coStatusOutputFile_DPNE_p);
                    }
                }

            }
            catch (Exception ex)
            {
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, "ExceptionMsg",ex.Message, true);
                // Exceptions from the run are kept in the status section instead of rising to
                // RunForObject.
                CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(CoStatusPreGetRSec.Key).SetDefaultException(ex);
            }
        }



        /// <summary>
        /// Parses a check-out state file into CiCo_p. UGMASTER datasets are read line by line with
        /// a pattern built from the item name and revision; other types are read as one
        /// name;flag;user;description record. Afterwards it marks whether the object and its BOM
        /// view need check-in on restore.
        /// </summary>
        private void getCOStateResult(ref CiCo_Obj CiCo_p, string CiCo_res_DPNE)
        {
            VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls JF_FileProcessing_obj = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(CiCo_res_DPNE);
            JF_FileProcessing_obj.FileReadAllText();
            // The item revision is looked up by this puid among the job's IR objects.
            string ir_puid = CiCo_p.ObjectData.ObjectIr.ir_puid;

            // When no item revision with this puid is in the job, the dataset's own item and
            // revision (its ObjectIr) are used.
            VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p = CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.Where(obj => { return obj.ObjectClass == "IR" && obj.ObjectPuid == ir_puid; }).FirstOrDefault() ?? CiCo_p.ObjectData;

            string BomViewName = "BOMView Revision";
            CiCo_Obj BomViewState_obj = new CiCo_Obj();

            if (CiCo_p.ObjectData.ObjectType == "UGMASTER")
            {
                #region COStatus
                // Case-insensitive. The name may use "#" or "/" as separator, must hold item,
                // revision, a type of ugmaster, master or bomview revision, then item-rev. For
                // example, "@DB/P100/A/UGMASTER/P100/A;1;user1;edit" gives flag 1, user "user1"
                // and description "edit".
                Regex COStatusRegExRev_obj = new Regex("^(?<CLIName>@DB[#/]" + ObjectDataSetCur_Obj_p.ObjectIr.ItemName + "[#/]" + ObjectDataSetCur_Obj_p.ObjectIr.Rev + "[#/](ugmaster|master|bomview revision)[#/]" + ObjectDataSetCur_Obj_p.ObjectIr.ItemName + "[-/]" + ObjectDataSetCur_Obj_p.ObjectIr.Rev + ".*?);(?<checkOutFlag>\\d);(?<username>.*?);(?<desc>.*?)$", RegexOptions.IgnoreCase);

                foreach (string Liste in JF_FileProcessing_obj.ListOfString)
                {

                    var match = COStatusRegExRev_obj.Match(Liste);
                    if (match.Success)
                    {
                        //----------ugmaster---------
                        if (Liste.ToLower().Contains(BomViewName.ToLower()))
                        {
                            BomViewState_obj.irCLIName = match.Groups["CLIName"].ToString();
                            if (match.Groups["checkOutFlag"].ToString() == "1")
                            {
                                BomViewState_obj.isCheckedOut = true;
                            }
                            else
                            {
                                BomViewState_obj.isCheckedOut = false;
                            }
                            BomViewState_obj.CheckOutUser = match.Groups["username"].ToString();
                            BomViewState_obj.CheckOutDescription = match.Groups["desc"].ToString();
                        }
                        //------------masterform-----
                        else
                        {
                            if (match.Groups["checkOutFlag"].ToString() == "1")
                            {
                                CiCo_p.isCheckedOut = true;
                            }
                            else
                            {
                                CiCo_p.isCheckedOut = false;
                            }
                            CiCo_p.CheckOutUser = match.Groups["username"].ToString();
                            CiCo_p.CheckOutDescription = match.Groups["desc"].ToString();
                        }
                    }
                    //----------ugmaster-end----------
                }
                #endregion
            }
            else
            {
                #region coState
                // The whole text is split on ';', so at least four fields are needed; fewer throw
                // IndexOutOfRangeException. For example, "X;0;;" gives not checked out with empty
                // user and description.
                string[] fileLine = JF_FileProcessing_obj.ListOfString_TextString.Split(';'); //for coState.txt File
                //ObjectState ==1
                if (fileLine[1] == "1")
                {
                    CiCo_p.isCheckedOut = true;
                }
                else
                {
                    CiCo_p.isCheckedOut = false;
                }
                CiCo_p.CheckOutUser = $"{fileLine[2]}";
                CiCo_p.CheckOutDescription = $"{fileLine[3]}";
                #endregion
            }

            // Always replaced with the state collected here. For non-UGMASTER datasets that is a
            // new, unfilled CiCo_Obj.
            CiCo_p.BomViewObject = BomViewState_obj;
            CiCo_p.irCLIName = BomViewState_obj.irCLIName;

            // Needs check-in when the owner is the job user (case-insensitive) or the object is
            // not checked out. The flag is only ever set true here, never reset to false.
            if (CiCo_p.CheckOutUser.ToLower() == CLAGlobal.Instance.u.ToLower() | CiCo_p.isCheckedOut == false)
            {
                CiCo_p.NeedCheckIn = true;
            }
            // Same rule for the BOM view, using the state just assigned above.
            if (CiCo_p.BomViewObject.CheckOutUser.ToLower() == CLAGlobal.Instance.u.ToLower() | CiCo_p.BomViewObject.isCheckedOut == false)
            {
                CiCo_p.BomViewObject.NeedCheckIn = true;
            }
        }

        /// <summary>
        /// Runs the external TransferUser action for one object. It then reads the report into a
        /// new wrapper and requires the object to be checked out to the job user. Outcomes go into
        /// CICOStatusSet as 0001 on a nonzero exit, 0011 on a logged process error, 0012 on a user
        /// mismatch, or OK.
        /// </summary>
        private void CoTransferToUser(ref CiCo_Obj CiCo_Obj_p, string coTransUserReportFile_DPNE_p)
        {

            string coTransUserLog_DPNE_p = Path.Combine(CurCoCiObjectDataLogs_DP, "coTransUser_Log.txt");
            CiCo_Obj_p.LastProcessLog_DPNE = coTransUserLog_DPNE_p;
            string Action_p = "TransferUser";

            var stdErr = "";
            var stdOut = "";
            var timeoutSpan = TimeSpan.FromSeconds(CLAGlobal.Instance.ShellMaxDurationSEC);

            string CmdArgs = "-Object=\"" + CmdArgValue(CiCo_Obj_p.ObjectCLIName) + "\" ";
            CmdArgs += "-Action=\"" + Action_p + "\"";
            if (CiCo_Obj_p.ObjectData.ObjectType == "UGMASTER")
            {
                // For UGMASTER datasets the transfer covers the dataset type and the BOM view
                // revision with all sub-objects.
                CmdArgs += " -ObjectTypes=\"UGMASTER,#BOMView Revision#\" -SubObjects=\"All\"";
            }
            // The option value is passed as-is from the settings object.
            CmdArgs += " -onlyIfCoUserNotLoggedin=\"" + CLAs_Obj.onlyIfCoUserNotLoggedin + "\"";
            CmdArgs += " -transferUserName=\"" + CLAGlobal.Instance.u + "\"";
            CmdArgs += " -coStatusReportFile=\"" + coTransUserReportFile_DPNE_p + "\" -log=\"" + coTransUserLog_DPNE_p + "\" -r=\"" + CLAs_Obj.Role + "\"";

            if ((CLAGlobal.Instance.ShellExecArguments.Trim() != ""))
            {
                CmdArgs += CLAGlobal.Instance.ShellExecArguments.Trim('\'');
            }


            CmdArgs += " -u=\"" + CLAGlobal.Instance.u + "\" " + CLAGlobal.Instance.p_pf_PwOptGet + " -g=\"" + CmdArgValue(CiCo_Obj_p.ObjectGroup) + "\"";

            VALSALOR.Tools.JF_Return_cls iRet_pr = new VALSALOR.Tools.JF_Return_cls();
            try
            {
                bool shellExecOption = false;
                iRet_pr = JobManager.CmdTools.Controller.Tools.ShellExecute("CICO:" + CiCo_Obj_p.ObjectCLIName,
                        CLAs_Obj.ShellExecProg_DPNE,
                     CmdArgs,
                    ref shellExecOption,
                    ref stdOut,
                    ref stdErr,
                    Convert.ToInt32(Math.Round(Math.Floor(timeoutSpan.TotalMilliseconds))));
                if (iRet_pr.ResultCode != 0)
                {
                    ResultSec_cls CoTransUser_rSec = CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(CICOStatusSet.Key);
                    CoTransUser_rSec.ResCode = "0001";
                    CoTransUser_rSec.ResMsg = string.Format("ERR:{0}", iRet_pr.ResultCode.ToString());
                }
                else
                {
                    //ckeck if the object has been Checkout yourself
                    CiCo_Obj CiCo_res_Obj_Res = new CiCo_Obj(ref CiCo_Obj_p.ObjectData);
                    // The report is parsed before the process error check, so a missing or short
                    // report can throw here and land in the catch.
                    getCOStateResult(ref CiCo_res_Obj_Res, coTransUserReportFile_DPNE_p);
                    if (CiCo_Obj_p.LastProcessHadError())
                    {
                        ResultSec_cls CoTransUser_rSec = CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(CICOStatusSet.Key);
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Trans User ERR", CiCo_Obj_p.ProcessErrorMsg, true);
                        CoTransUser_rSec.ResCode = "0011";
                        CoTransUser_rSec.ResMsg = CiCo_Obj_p.ProcessErrorMsg;

                    }
                    else if (CiCo_res_Obj_Res.isCheckedOut && CiCo_res_Obj_Res.CheckOutUser.Trim().ToLower() == CLAGlobal.Instance.u.Trim().ToLower())
                    {
                        CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(CICOStatusSet.Key).SetDefaultOk(null);
                    }
                    else
                    {
                        ResultSec_cls CoTransUser_rSec = CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(CICOStatusSet.Key);
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Trans User ERR", "Error Checking Out", true);
                        CoTransUser_rSec.ResCode = "0012";
                        CoTransUser_rSec.ResMsg = "ERR: CheckOut Object";
                    }
                }
            }
            catch (Exception ex)
            {
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, "ExceptionMsg", ex.Message, true);
                CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(CICOStatusSet.Key).SetDefaultException(ex);
            }
        }


        /// <summary>
        /// creates the CO input File 
        /// </summary>
        /// <param name="CiCo_Obj_p"></param>
        /// <returns>the location of created file</returns>
        private string createFileForCO(CiCo_Obj CiCo_Obj_p)
        {
            string InputForCO_DPNE = Path.Combine(CurCoCiObjectDataLogs_DP, "InputForCO.txt");

            VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls JF_FileProcessing_CO = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(InputForCO_DPNE);
            JF_FileProcessing_CO.ListOfString_AddString($"{CiCo_Obj_p.ObjectCLIName};1;{CLAGlobal.Instance.u};StructureUpdate");
            JF_FileProcessing_CO.FileWriteAllText(false);

            return InputForCO_DPNE;


        }

        /// <summary>
        /// Runs the external RestoreCheckoutState action with the given input file. This is used
        /// both to check out to the job user and to restore the original state. Only a nonzero exit
        /// or an exception is recorded here, in CICOStatusRes; callers judge the result from the
        /// report file.
        /// </summary>
        private void CICORestoreCOState(ref CiCo_Obj CiCo_Obj_p, string InputForCO_DPNE_p, string CheckOutReportFile_DPNE_p, string executeLog_DPNE_p)
        {

            // The TC_ROOT bin directory is put in front of the process Path with a ';' separator.
            // Each call prepends it again. An unset TC_ROOT makes Path.Combine throw
            // ArgumentNullException, outside this method's try, so the exception reaches the
            // caller.
            string varPATH = System.Environment.GetEnvironmentVariable("TC_ROOT");
            string myPath = System.Environment.GetEnvironmentVariable("Path");
            string myNewPath = System.IO.Path.Combine(varPATH, "bin");
            System.Environment.SetEnvironmentVariable("Path", myNewPath + ";" + myPath);



            // Stored on the wrapper so later LastProcessHadError checks refer to this run's log.
            CiCo_Obj_p.LastProcessLog_DPNE = executeLog_DPNE_p;
            string Action_p = "RestoreCheckoutState";

            var stdErr = "";
            var stdOut = "";
            var timeoutSpan = TimeSpan.FromSeconds(CLAGlobal.Instance.ShellMaxDurationSEC);

            // Arguments order: input file, action, check-out option, report file and log, the
            // optional extra arguments, then user, password option, group and role.
            string CmdArgs = "-coStatusRestoreInputFile=\"" + InputForCO_DPNE_p + "\" -Action=\"" + Action_p + "\"";
            CmdArgs += " -onlyIfCoUserNotLoggedin=\"" + CLAs_Obj.onlyIfCoUserNotLoggedin + "\"";
            CmdArgs += " -coStatusReportFile=\"" + CheckOutReportFile_DPNE_p + "\" -log=\"" + executeLog_DPNE_p + "\"";

            if ((CLAGlobal.Instance.ShellExecArguments.Trim() != ""))
            {
                CmdArgs += CLAGlobal.Instance.ShellExecArguments.Trim('\'');
            }


            CmdArgs += " -u=\"" + CLAGlobal.Instance.u + "\" " + CLAGlobal.Instance.p_pf_PwOptGet + " -g=\"" + CmdArgValue(CiCo_Obj_p.ObjectGroup) + "\" -r=\"" + CLAs_Obj.Role + "\"";

            VALSALOR.Tools.JF_Return_cls iRet_pr = new VALSALOR.Tools.JF_Return_cls();
            try
            {
                bool shellExecOption = false;
                iRet_pr = JobManager.CmdTools.Controller.Tools.ShellExecute("NXUpdateStructure:" + CiCo_Obj_p.ObjectCLIName,
                        CLAs_Obj.ShellExecProg_DPNE,
                     CmdArgs,
                    ref shellExecOption,
                    ref stdOut,
                    ref stdErr,
                    Convert.ToInt32(Math.Round(Math.Floor(timeoutSpan.TotalMilliseconds))));
                // A nonzero exit sets code 0001 with the exit code. A zero exit leaves the section
                // unchanged here.
                if (iRet_pr.ResultCode != 0)
                {
                    ResultSec_cls COStatusRestore_rSec = CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(CICOStatusRes);
                    COStatusRestore_rSec.ResCode = "0001";
                    COStatusRestore_rSec.ResMsg = "ERR:" + iRet_pr.ResultCode.ToString();
                }
            }
            catch (Exception ex)
            {
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, "ExceptionMsg",ex.Message, true);
                CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(CICOStatusRes).SetDefaultException(ex);
            }
        }

        /// <summary>
        /// Escapes each double quote with a backslash, e.g. ab"c becomes ab\"c. Null is returned
        /// unchanged.
        /// </summary>
        private static string CmdArgValue(string value_p)
        {
            return value_p == null ? value_p : value_p.Replace("\"", "\\\"");
        }

        /// <summary>
        /// Returns the directory combined with "01_ExpoXML_Log.txt" after forbidden characters are
        /// replaced by "_".
        /// </summary>
        private string Para_log_DPNE_Get(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p, string tempDir_DP_p)
        {
            return Path.Combine(tempDir_DP_p, JF_ToolsFile.FileNameRemoveForbiddenChars($"01_ExpoXML_Log.txt", "_"));
        }

        /// <summary>
        /// Returns the directory combined with "CMDJobLog.txt".
        /// </summary>
        private string CmdJobLogGet(string tempDir_DP_p)
        {
            return Path.Combine(tempDir_DP_p, "CMDJobLog.txt");
        }

        /// <summary>
        /// Returns the directory combined with "CMDErrorOutputLog.txt".
        /// </summary>
        private string CmdErrorOutputLogGet(string tempDir_DP_p)
        {
            return Path.Combine(tempDir_DP_p, "CMDErrorOutputLog.txt");
        }

        /// <summary>
        /// Combines the directory with the item-revision XML name from Para_xml_file_NE_Get.
        /// </summary>
        private string XXX_Action_file_DPNE_Get(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p, string ExpoProcessTemp_DP)
        {
            return Path.Combine(ExpoProcessTemp_DP, Para_xml_file_NE_Get(ref ObjectDataSetCur_Obj_p));
        }

        /// <summary>
        /// Builds "&lt;ItemName&gt;_&lt;Rev&gt;.xml" with forbidden characters replaced by "_",
        /// e.g. item P100 revision A gives "P100_A.xml".
        /// </summary>
        public static string Para_xml_file_NE_Get(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            return JF_ToolsFile.FileNameRemoveForbiddenChars($"{ObjectDataSetCur_Obj_p.ObjectIr.ItemName}_{ObjectDataSetCur_Obj_p.ObjectIr.Rev}.xml", "_");
        }




    }
}
