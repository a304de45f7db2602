/*
 * Runs one job that fetches NX part data from SAP, produces JT files from it with two external
 * programs and reports a result for every object of the job package. Run drives six counted steps
 * in a fixed order: the site and web-service check, the SAP checkout, the meta-info program, the
 * JT converter, the evaluation of their logs, and the SAP check-in and unlock. After these, Run
 * writes the job's result file. Shared job state lives in CLAGlobal.Instance; each step copies
 * what it needs into a local, passes it by ref and writes it back afterwards. Every object carries
 * its own copy of the six result sections, and the three per-object stages skip any object whose
 * combined result is no longer OK, marking their own section "np". The check-in step runs even
 * when an earlier step has recorded an issue.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
using Microsoft.VisualBasic.CompilerServices;
using System.IO;
using VALSALOR.PlmJobManager.JobServer.SettingsManager;
using Microsoft.Win32;
using System.Diagnostics;
using JobManager.CmdTools;
using JobManagerResultClassification;
using VALSALOR.PlmJobManager.JobServer.SAPPLM;
using NU = Microsoft.VisualBasic.CompilerServices.NewLateBinding;
using FileIO = Microsoft.VisualBasic.FileIO;

using System.Security.AccessControl;
using System.Management.Instrumentation;
using System.Reflection;
using JobManager;
using JobManager.CmdTools.RefileNative_2016_02;

namespace JobManager.CmdTools.DSC_SAPIntegration_2017_12
{
    /// <summary>
    /// Holds the state of one job run: the command-line values, the result-section template with
    /// its six sections, and the SAP checkout data. The checkout data is produced in step two and
    /// must survive until the check-in step. Construct one instance for the job, then call Run.
    /// </summary>
    public class DSC_SAPIntegration_2017_12_42_JTProcess_cls
    {
        //
        //
        //
        //##########
        //	member object
        private CLAs_cls CLAs_Obj;

        //##########
        //	static object's
        private static Tools_cls DSCSAP_Tools;
        private JF_ToolsList.INC_cls StepCounter;

        //##########
        //	object's for commen use
        private JobManagerResultSections.ResultSecs_cls PResToJobMgr_ResultSecs; // this Class
        // This loads a ready made set of results
        // RESULT SECTION
        private JobManagerResultSections.ResultSec_cls RSec01_PC; // RESULT SECTION 1 for Process
        /// <summary>
        /// One section per stage. Apart from RSec01_PC, which Run writes directly, these instances
        /// are used as lookup keys into each object's own copy of the result group (ResSecGet).
        /// They are not written themselves after the copy is taken.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls RSec10_SAPget;
        private JobManagerResultSections.ResultSec_cls RSec20_MetaInfGet;
        private JobManagerResultSections.ResultSec_cls RSec30_JTGen;
        private JobManagerResultSections.ResultSec_cls RSec40_JTEval;
        private JobManagerResultSections.ResultSec_cls RSec50_SAPback;


        //##########
        //	creat exportable or shared Zeugs

        private VALSALOR.PlmJobManager.JobServer.SAPPLM.DSCData_cls DSC_SAP01JobCheckOutLockYES;
        private VALSALOR.PlmJobManager.JobServer.SAPPLM.DSCData_cls GB_SAP11JobCheckInResult;
        private VALSALOR.PlmJobManager.JobServer.SAPPLM.DSCData_cls GB_SAP21JobUnlockResult;

        //##########
        //	meta info file name, read once
        private String MetaInfoFileNE_Static = null;

        //##########
        //	constractor

        public DSC_SAPIntegration_2017_12_42_JTProcess_cls(ref CLAs_cls CLAs_Obj_p)
        {
            // The counter and the result-section set must exist before ResetToDefaultValues runs
            // at the end of the constructor, because the reset clears and refills that set.
            StepCounter = new JF_ToolsList.INC_cls();
            PResToJobMgr_ResultSecs = new JobManagerResultSections.ResultSecs_cls("JTGen", "JT-0001");
            //	clear local's
            DSC_SAP01JobCheckOutLockYES = null;
            GB_SAP11JobCheckInResult = null;
            GB_SAP21JobUnlockResult = null;

            //	read Command Line Arguments
            CLAs_Obj = CLAs_Obj_p;

            // DSCSAP_Tools is static, so every new instance replaces the tools object for all
            // instances, built from the newest command-line arguments.
            DSCSAP_Tools = new Tools_cls(ref CLAs_Obj);
            this.ResetToDefaultValues();
        }

        /// <summary>
        /// Passes through ResultSecs_Obj_ResetToDefaultValues to
        /// ProcessResultToJobMgr_ResultSecs_ResetToDefaultValues, which does the actual work.
        /// </summary>
        public void ResetToDefaultValues()
        {
            ResultSecs_Obj_ResetToDefaultValues();
        }

        public void ProcessResultToJobMgr_ResultSecs_ResetToDefaultValues()
        {
            // The clear comes first so that a repeated reset does not add a second set of
            // sections. The combined result starts with an empty code and message.
            PResToJobMgr_ResultSecs.ResultSec_Objs.Clear();
            PResToJobMgr_ResultSecs.EntireResult_Obj = new JobManagerResultSections.ResultSec_cls() { ResCode = "", ResMsg = "" };


            // The controller section starts as "OK" and every stage section starts as "np". Only
            // RSec01_PC_SetIssuesMsg changes the controller section, so a section still reading
            // "OK" at the end means the controller itself found no issue.
            RSec01_PC = new JobManagerResultSections.ResultSec_cls("PContr", "0", "OK", false);
            RSec10_SAPget = new JobManagerResultSections.ResultSec_cls("SAPget", "0", "np", false);
            RSec20_MetaInfGet = new JobManagerResultSections.ResultSec_cls("MetaInfGet", "0", "np", false);
            RSec30_JTGen = new JobManagerResultSections.ResultSec_cls("JTGen", "0", "np", false);
            RSec40_JTEval = new JobManagerResultSections.ResultSec_cls("JTEval", "0", "np", false);
            RSec50_SAPback = new JobManagerResultSections.ResultSec_cls("SAPback", "0", "np", false);
            // The sections are added in stage order, from the controller section 01 through the
            // SAP return section 50. Every object copies this set at the start of Run.
            PResToJobMgr_ResultSecs.AddResultSection(RSec01_PC);
            PResToJobMgr_ResultSecs.AddResultSection(RSec10_SAPget);
            PResToJobMgr_ResultSecs.AddResultSection(RSec20_MetaInfGet);
            PResToJobMgr_ResultSecs.AddResultSection(RSec30_JTGen);
            PResToJobMgr_ResultSecs.AddResultSection(RSec40_JTEval);
            PResToJobMgr_ResultSecs.AddResultSection(RSec50_SAPback);
        }

        public void ResultSecs_Obj_ResetToDefaultValues()
        {
            ProcessResultToJobMgr_ResultSecs_ResetToDefaultValues();
        }


        //
        //########## ############################################################
        //##########
        //## RUN 
        public VALSALOR.Tools.JF_Return_cls Run()
        {
            // On a normal finish this is replaced by the outcome of JobData2Result_Write. If an
            // exception occurs, it carries that exception back to the caller.
            VALSALOR.Tools.JF_Return_cls JF_Return_Obj = new VALSALOR.Tools.JF_Return_cls();

            VALSALOR.PlmJobManager.JobServer.SiteDef_cls SiteDef_Obj = new VALSALOR.PlmJobManager.JobServer.SiteDef_cls();
            VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls JobData1ToProcess_Loc;
            VALSALOR.PlmJobManager.JobServer.SettingsManager.Settings_cls JobMgr_Settings_Loc;

            //##########
            // Report RESULT STATUS - Count Steps
            StepCounter.I = 0;
            // Iincr is called six times on the full path. When an issue is found early, the middle
            // increments are skipped, and the next increment is the one before the check-in step,
            // so that step's message shows a lower count.
            StepCounter.N = 6;

            // The default temp directory is the JobRoot_DP path combined with
            // "01-NxDataToProcess". It is only used when nothing has set the temp directory
            // beforehand.
            if (string.IsNullOrEmpty(CLAGlobal.Instance.JobTemp_DP))
            {
                // set Job Temp dir
                CLAGlobal.Instance.JobTemp_DP = System.IO.Path.Combine(CLAGlobal.Instance.JobRoot_DP, "01-NxDataToProcess");
            }

            //##########
            //##########
            try
            {
                //
                //##########
                //	creat local copies of result status for each Object, for quick processing
                foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataObj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    // this Class - withdraw copy as primare
                    ObjectDataObj.ProcessData_Obj.ResGroupCopyAdd(ref PResToJobMgr_ResultSecs, true, true);
                }
                DSCSAP_Tools.DebugPrintResults("add/set a copy of ResSecGroup");

                //
                //##########
                // Report Step
                StepCounter.Iincr(1);
                // ProcessResult
                SiteDef_Obj = CLAGlobal.Instance.GetSiteDefObjOfJobPackage();

                // There are three outcomes here: the site definition is missing, the site is not
                // active, or processing continues. Either issue skips the SAP checkout and all NX
                // stages and goes straight to the check-in step.
                if (!SiteDef_Obj.SiteDefFound_bol)
                {
                    RSec01_PC_SetIssuesMsg("ISSUE:Job.SiteDef data NOT found in JobPacket", StepCounter);
                }
                else if (!SiteDef_Obj.SiteAktive_bol)
                {
                    RSec01_PC_SetIssuesMsg($"ISSUE:Job.SiteDef '{ SiteDef_Obj.SiteInfoWith_SiteId_and_pName}' is NOT ative", StepCounter);
                }
                else
                {

                    Controller.Tools.PrintLineWithHeaderText(Controller.Tools.PrintType_enum.DoPrintMSG, $"#Step:{StepCounter.StatMsg()} Chk.WebServices", '-');
                    Controller.Tools.Pause("");

                    //
                    //##########
                    // Check Web Services Access
                    if (!CLAGlobal.Instance.Test && !new VALSALOR.PlmJobManager.JobServer.SAPPLM.SAPDataSourceConnector_cls(SiteDef_Obj, null, CLAGlobal.Instance.JobMgr_Settings_Obj).WebServiceIsAvailable())
                    {
                        // The job-control arguments name this computer with type JobComputer and
                        // status Inactiv. ControlActivStatus_cls.Run then reports that status and
                        // writes its outcome into JF_Return_Obj.
                        JobManager.CmdTools.JobControl_2018_10.CLAs_cls JobControl_CLAs_Obj = new JobControl_2018_10.CLAs_cls()
                        {
                            Name = JobManager.CmdTools.My.MyProject.Computer.Name,
                            Type = JobControlActivStatusTypeEnum.JobComputer.ToString(),
                            Status = JobControlActivStatusEnum.Inactiv.ToString(),
                            Description = String.Format("set C.Activ={0} because WebServices not avilabel", JobControlActivStatusEnum.Inactiv.ToString())
                        };
                        RSec01_PC_SetIssuesMsg(String.Format("ISSUE:Chk:WebServices not avilabel set:{0} C.Activ={1}", JobManager.CmdTools.My.MyProject.Computer.Name, JobControlActivStatusEnum.Inactiv.ToString()), StepCounter);
                        JobControl_2018_10.ControlActivStatus_cls JobControl_ControlActivStatus_Obj = new JobControl_2018_10.ControlActivStatus_cls(ref JobControl_CLAs_Obj);
                        JobControl_ControlActivStatus_Obj.Run(ref JF_Return_Obj);
                    }
                    else
                    {
                        //
                        //##########
                        // Report Step
                        StepCounter.Iincr(1);
                        Controller.Tools.PrintLineWithHeaderText(Controller.Tools.PrintType_enum.DoPrintMSG, $"#Step: {StepCounter.StatMsg()} DSC_SAPGetData", '-');
                        Controller.Tools.Pause("");


                        //
                        //##########
                        // get Data
                        VALSALOR.Tools.JF_Return_cls JF_Return_Obj_SAPGet = new VALSALOR.Tools.JF_Return_cls();

                        //==> SAPGet
                        JobData1ToProcess_Loc = CLAGlobal.Instance.JobData1ToProcess;
                        JobMgr_Settings_Loc = CLAGlobal.Instance.JobMgr_Settings_Obj;
                        // Copying the CLAGlobal members into locals, passing them by ref and
                        // writing them back afterwards lets the call replace the job package or
                        // the result section. The returned checkout data is kept in a field
                        // because the check-in step at the end of Run needs it.
                        VALSALOR.PlmJobManager.JobServer.SAPPLM.DSCData_cls TempVar = DSCSAP_Tools.DSC_SAPGetData(
                                ref JobData1ToProcess_Loc,
                                ref RSec10_SAPget,
                                ref JobMgr_Settings_Loc,
                                ref JF_Return_Obj_SAPGet,
                                JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P02_PNone_DP,
                                true);
                        CLAGlobal.Instance.JobData1ToProcess = JobData1ToProcess_Loc;
                        DSC_SAP01JobCheckOutLockYES = TempVar;
                        // Missing checkout data and a failed checkout both record a controller
                        // issue. Both also skip the meta-info, JT and evaluation stages for every
                        // object.
                        if (DSC_SAP01JobCheckOutLockYES == null)
                        {
                            RSec01_PC_SetIssuesMsg("ISSUE:CO no data", StepCounter);
                        }
                        else if (!JF_Return_Obj_SAPGet.ResultIsEverythingOk)
                        {
                            RSec01_PC_SetIssuesMsg($"ISSUE:CO {JF_Return_Obj_SAPGet.ErrMsg}", StepCounter);
                        }
                        else
                        {
                            //
                            JobManagerResultClassification.ResultClassificationEngine_cls ResCL_Custom_Obj = null;
                            // The custom classification engine is only built when a path is set
                            // and the file exists. When it stays null, both the meta-info and the
                            // JT syslog checks skip rule matching and use only their fixed checks.
                            if (!String.IsNullOrEmpty(CLAGlobal.Instance.ResultClassificationCustom_DPNE))
                            {
                                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Syslog:ResCLR.Custom", $"{CLAGlobal.Instance.ResultClassificationCustom_DPNE}", true);
                                if (File.Exists(CLAGlobal.Instance.ResultClassificationCustom_DPNE))
                                {
                                    ResCL_Custom_Obj = new JobManagerResultClassification.ResultClassificationEngine_cls(CLAGlobal.Instance.ResultClassificationCustom_DPNE);
                                }
                                if (ResCL_Custom_Obj != null)
                                {
                                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Syslog:ResCLR.Custom", $"OK {ResCL_Custom_Obj.ResultClassi_Obj.ResultClassiRules_Obj.Count} n Rules read OK", true);
                                }
                                else
                                {
                                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Syslog:ResCLR.Custom", $"ERR ff.nf -or- no rules read -or- ERR in ResultClassification file.", true);
                                }
                            }

                            // The three UGII values from the command line are copied into the
                            // shared CLAGlobal instance before the meta-info and JT stages start.
                            CLAGlobal.Instance.UGII_LOAD_OPTIONS_NE = CLAs_Obj.NXPU_UGII_LOAD_OPTIONS_NE;
                            CLAGlobal.Instance.UGII_LOCAL_USER_DEFAULTS_NE = CLAs_Obj.NXPU_UGII_LOCAL_USER_DEFAULTS_NE;
                            CLAGlobal.Instance.UGII_SITE_DIR = CLAs_Obj.NXPU_UGII_SITE_DIR;


                            //
                            //##########
                            // Report Step
                            StepCounter.Iincr(1);
                            Controller.Tools.PrintLineWithHeaderText(Controller.Tools.PrintType_enum.DoPrintMSG, $"#Step:{StepCounter.StatMsg()} Meta Info File get", '-');

                            //==> MetaInfo
                            JobData1ToProcess_Loc = CLAGlobal.Instance.JobData1ToProcess;
                            // The meta-info, JT generation and JT evaluation stages run in this
                            // order. Each one skips objects whose combined result is already not
                            // OK, so a meta-info error for an object stops JT generation and
                            // evaluation for that object only.
                            MetaInfoFileGet(
                                ref JobData1ToProcess_Loc,
                                    RSec20_MetaInfGet,
                                    ResCL_Custom_Obj);
                            CLAGlobal.Instance.JobData1ToProcess = JobData1ToProcess_Loc;

                            //
                            //##########
                            // Report Step
                            StepCounter.Iincr(1);
                            Controller.Tools.PrintLineWithHeaderText(Controller.Tools.PrintType_enum.DoPrintMSG, $"#Step:{StepCounter.StatMsg()} export JT file", '-');

                            //==> JTGen
                            JobData1ToProcess_Loc = CLAGlobal.Instance.JobData1ToProcess;
                            JTGenExecute(
                                    ref JobData1ToProcess_Loc,
                                    RSec30_JTGen);
                            CLAGlobal.Instance.JobData1ToProcess = JobData1ToProcess_Loc;


                            //
                            //##########
                            // Report Step
                            StepCounter.Iincr(1);
                            Controller.Tools.PrintLineWithHeaderText(Controller.Tools.PrintType_enum.DoPrintMSG, $"#Step:{StepCounter.StatMsg()} evalueate JT file", '-');

                            //==> JT-SysLog-Eval
                            //## LOG EVAL
                            JobData1ToProcess_Loc = CLAGlobal.Instance.JobData1ToProcess;
                            // The evaluation gets the same custom classification engine as the
                            // meta-info stage, or null when no engine was loaded.
                            JTLogEvalParse(
                                    ref JobData1ToProcess_Loc,
                                    RSec40_JTEval,
                                    ResCL_Custom_Obj);
                            CLAGlobal.Instance.JobData1ToProcess = JobData1ToProcess_Loc;
                        }
                    }
                }


                //
                //##########
                //==> Back to NX-DataStore
                // ...: now send NX Data back to SAP if requested
                // ...:
                StepCounter.Iincr(1);
                Controller.Tools.PrintLineWithHeaderText(Controller.Tools.PrintType_enum.DoPrintMSG, $"#Step:{StepCounter.StatMsg()} NX-DIS SAP CheckIn/Unlog", '-');
                // TryRun only changes the printed message here. The flag itself is handed to
                // DSC_SAPsendData, which decides what is actually sent.
                if (CLAs_Obj.TryRun_isON)
                {
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintWRN, $"TryRun = {CLAs_Obj.TryRun}", $" NX-DIS will !!-- NOT --!! be checkedin to SAP", true);
                }
                else
                {
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintMSG, $"TryRun = {CLAs_Obj.TryRun}", $" NX-DIS will be checkedin to SAP if 'OK'", true);
                }

                // prepare the PARAMETERS for cmem  COM101-4028100
                VALSALOR.PlmJobManager.JobServer.SAPPLM.PARAMETERS PARAMETERS_Obj = new VALSALOR.PlmJobManager.JobServer.SAPPLM.PARAMETERS();
                // UPDATE_STRUCTURE is added only when the command-line flag is set.
                // CHECKIN_ADDITIONALS and SKIP_CHECKIN_MAIN are always added with the value "X".
                if (CLAs_Obj.UpdateStructureOnCheckIn == true)
                {
                    VALSALOR.PlmJobManager.JobServer.SAPPLM.PARAMETER PARAMETERUpdateStructure = new VALSALOR.PlmJobManager.JobServer.SAPPLM.PARAMETER();
                    PARAMETERUpdateStructure.NAME = "UPDATE_STRUCTURE";
                    PARAMETERUpdateStructure.VALUE = "X";
                    PARAMETERS_Obj.PARAMETER.Add(PARAMETERUpdateStructure);
                }
                VALSALOR.PlmJobManager.JobServer.SAPPLM.PARAMETER PARAMETERADD = new VALSALOR.PlmJobManager.JobServer.SAPPLM.PARAMETER();
                PARAMETERADD.NAME = "CHECKIN_ADDITIONALS";
                PARAMETERADD.VALUE = "X";
                PARAMETERS_Obj.PARAMETER.Add(PARAMETERADD);
                VALSALOR.PlmJobManager.JobServer.SAPPLM.PARAMETER PARAMETERMAIN = new VALSALOR.PlmJobManager.JobServer.SAPPLM.PARAMETER();
                PARAMETERMAIN.NAME = "SKIP_CHECKIN_MAIN";
                PARAMETERMAIN.VALUE = "X";
                PARAMETERS_Obj.PARAMETER.Add(PARAMETERMAIN);
                // prepare the TABLE for cmem  COM101-4028100
                List<VALSALOR.PlmJobManager.JobServer.SAPPLM.TABLE> PTAB = new List<VALSALOR.PlmJobManager.JobServer.SAPPLM.TABLE>();
                // The DELETE_ORIGINALS table has one header name, "WSAPPL" at index 0, and one row
                // per semicolon-separated entry, with empty entries dropped. For example,
                // "jt;;pdf;" gives two rows, "jt" and "pdf". When the setting is empty, no table
                // is sent.
                if (!String.IsNullOrEmpty(CLAs_Obj.DeleteOriginalsOnCheckIn))
                {
                    VALSALOR.PlmJobManager.JobServer.SAPPLM.TABLE TABLE_DELETE_ORIGINALS = new VALSALOR.PlmJobManager.JobServer.SAPPLM.TABLE();
                    TABLE_DELETE_ORIGINALS.NAME = "DELETE_ORIGINALS";
                    VALSALOR.PlmJobManager.JobServer.SAPPLM.NAME NAME1 = new VALSALOR.PlmJobManager.JobServer.SAPPLM.NAME();
                    NAME1.Text = "WSAPPL";
                    NAME1.Idx = "0";
                    TABLE_DELETE_ORIGINALS.HEADER.NAME.Add(NAME1);

                    //--  DELETE_ORIGINALS
                    String[] DeleteOriginalsArray = CLAs_Obj.DeleteOriginalsOnCheckIn.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    foreach (String DeleteOriginalsExtIt in DeleteOriginalsArray)
                    {
                        VALSALOR.PlmJobManager.JobServer.SAPPLM.SAPDIS DeleteOriginalsSAPDIS = new VALSALOR.PlmJobManager.JobServer.SAPPLM.SAPDIS();
                        VALSALOR.PlmJobManager.JobServer.SAPPLM.VALUE DeleteOriginalsValue = new VALSALOR.PlmJobManager.JobServer.SAPPLM.VALUE();
                        DeleteOriginalsValue.Text = DeleteOriginalsExtIt;
                        DeleteOriginalsValue.Idx = "0";
                        DeleteOriginalsSAPDIS.VALUE.Add(DeleteOriginalsValue);
                        TABLE_DELETE_ORIGINALS.ROWS.SAPDIS.Add(DeleteOriginalsSAPDIS);
                    }

                    PTAB.Add(TABLE_DELETE_ORIGINALS);
                }

                // TEST PAUSE
                Controller.Tools.Pause("Befor send data to SAP");

                //
                //##########
                // call cmen to check in and unlog
                JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P0X_NXDataBackToSAPLog_TP = CLAs_Obj.NXDataBackToSAPLog_TP;
                bool CiOverwriteNewerSAPVersions_Loc = CLAs_Obj.CiOverwriteNewerSAPVersions_isON;
                JobData1ToProcess_Loc = CLAGlobal.Instance.JobData1ToProcess;
                JobMgr_Settings_Loc = CLAGlobal.Instance.JobMgr_Settings_Obj;
                String JobTemp_DP_Loc = CLAGlobal.Instance.JobTemp_DP;
                String JobTemp_DP_Loc2 = CLAGlobal.Instance.JobTemp_DP;
                // The send runs for every outcome of the earlier steps. After an early issue, the
                // checkout data passed here can still be null.
                VALSALOR.Tools.JF_Return_cls JF_Return_Obj_SAPsend = DSCSAP_Tools.DSC_SAPsendData(
                    ref CiOverwriteNewerSAPVersions_Loc,
                    CLAs_Obj.TryRun_isON,
                    CLAs_Obj.CheckOutStatusSet_isON,
                    ref JobData1ToProcess_Loc,
                    ref RSec50_SAPback,
                    ref JobMgr_Settings_Loc,
                    ref DSC_SAP01JobCheckOutLockYES,
                    ref JobTemp_DP_Loc,
                    ref JobTemp_DP_Loc2,
                    PARAMETERS_Obj, PTAB);
                CLAGlobal.Instance.JobTemp_DP = JobTemp_DP_Loc2;
                CLAGlobal.Instance.JobTemp_DP = JobTemp_DP_Loc;
                CLAGlobal.Instance.JobData1ToProcess = JobData1ToProcess_Loc;
                // A failed send records a controller issue stamped with the current step number.
                if (!JF_Return_Obj_SAPsend.ResultIsEverythingOk)
                {
                    RSec01_PC_SetIssuesMsg($"ISSUE:send data to SAP", StepCounter);
                }

                DSCSAP_Tools.DebugPrintResults(Controller.Tools.PrintMsgLastHeaderText);

                //
                //##########
                // ProcessResult
                Controller.Tools.Pause("After send data to SAP");
                foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataIt in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataObj = ObjectDataIt;
                    // When the controller found an issue, its section is copied over each object's
                    // own controller section, so the same issue appears on every object.
                    if (!RSec01_PC.ResOk)
                    {
                        // overwrite this result with maincontroller result
                        ObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(RSec01_PC).CopyResultData(RSec01_PC);
                    }

                    JobManagerResultSections.ResultSecs_cls ResultSecsLoc = ObjectDataObj.ProcessData_Obj.ResGroups.Default;
                    // Each object's message, codes joined with ':', extended data and warning flag
                    // are built from all sections of its own result group.
                    ObjectDataObj.ProcessData_Obj.ProcessResultMsg = ResultSecsLoc.EntireResMsg(false);
                    ObjectDataObj.ProcessData_Obj.ProcessResultCode = ResultSecsLoc.EntireResCodes(false, ':');
                    ObjectDataObj.ProcessData_Obj.ProcessResultExtendedData = ResultSecsLoc.EntireResMsgExt(false);
                    ObjectDataObj.ProcessData_Obj.ProcessResultHasWarning = ResultSecsLoc.EntireResHasWRN();
                    ResultSecsLoc = null;


                    // The object's process-state column comes from the job, and its current status
                    // is worked out from the object together with the job data.
                    ObjectDataObj.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                    ObjectDataObj.ObjectProcStateColStatusCur = Controller.Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref ObjectDataObj, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);

                    ObjectDataObj.ProcessData_Obj.ProcessOnComputer = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessOnComputer;
                    // The command line and the result link are filled only when still empty, which
                    // keeps any value set earlier.
                    if (String.IsNullOrEmpty(ObjectDataObj.ProcessData_Obj.ProcessCMDLine))
                    {
                        ObjectDataObj.ProcessData_Obj.ProcessCMDLine = CLAs_Obj.CLAs_RfnObj.RfParam;
                    }
                    if (String.IsNullOrEmpty(ObjectDataObj.ProcessData_Obj.ProcessResultLink))
                    {
                        ObjectDataObj.ProcessData_Obj.ProcessResultLink = Controller.Tools.JobLog_lnkGen(JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.Rf10_RefileLog_DPNE);
                    }
                    // The start time is the whole job's start, so every object gets the same start
                    // time and its own end time.
                    ObjectDataObj.ProcessData_Obj.ProcessTimeEnd = System.DateTime.Now;
                    ObjectDataObj.ProcessData_Obj.ProcessTimeStart = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeStart;
                }


                //
                //##########
                //##########
                // End Job time stamp - Job Entrie Done Time
                CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = System.DateTime.Now;

                //
                //##########
                //##########
                // Create Result File needed from Job Manager
                // ...:
                JF_Return_Obj = CLAGlobal.Instance.JobData2Result_Write();
            }

            catch (System.Exception ex)
            {
                // An exception from any step ends Run here. The per-object finalization and the
                // result-file write are skipped for it, and the exception is returned in Ex.
                JF_Return_Obj.Ex = ex;
            }



            //
            //##########
            // END
            return JF_Return_Obj;
        }

        //
        //##########
        // SET VARS for JTGEN Call from JM
        private void EnvironmentJTGenSet(VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectData_obj_p)
        {
            // Sets process-level variables for the JT converter of one object. PLM_SESS_DIR points
            // to the shared job temp directory, while the log, scratch and temp-root variables
            // point to this object's working directory. JTGenExecute calls this just before
            // launching the converter for that object, so each object's output goes to its own
            // directory.
            string WorkingDirecotry_DPN = DSCWorkingDirecotryGet(objectData_obj_p);

            // ...: Directory Environment Variables – NX Translator
            // SHOULD be set for every job run - needed for JT generation
            VALSALOR.Tools.JF_Tools_OS.SetEnvironmentVariables(CLAGlobal.Instance.JobTemp_DP, EnvironmentVariableTarget.Process, new List<String> { "PLM_SESS_DIR" }.ToArray());
            VALSALOR.Tools.JF_Tools_OS.SetEnvironmentVariables(WorkingDirecotry_DPN, EnvironmentVariableTarget.Process, new List<String> { "PLM_LOGDIR" }.ToArray());
            VALSALOR.Tools.JF_Tools_OS.SetEnvironmentVariables(WorkingDirecotry_DPN, EnvironmentVariableTarget.Process, new List<String> { "PLM_SCRATCHDIR" }.ToArray());
            VALSALOR.Tools.JF_Tools_OS.SetEnvironmentVariables(WorkingDirecotry_DPN, EnvironmentVariableTarget.Process, new List<String> { "PLM_TEMPROOT" }.ToArray());
            // The value for PLM_NONASCII_DIRNAME is the fixed string "allow". The three
            // installation variables come straight from the command line.
            VALSALOR.Tools.JF_Tools_OS.SetEnvironmentVariables("allow", EnvironmentVariableTarget.Process, new List<String> { "PLM_NONASCII_DIRNAME" }.ToArray());
            VALSALOR.Tools.JF_Tools_OS.SetEnvironmentVariables(CLAs_Obj.PLM_INSTID, EnvironmentVariableTarget.Process, new List<String> { "PLM_INSTID" }.ToArray());
            VALSALOR.Tools.JF_Tools_OS.SetEnvironmentVariables(CLAs_Obj.PLM_INSTDIR, EnvironmentVariableTarget.Process, new List<String> { "PLM_INSTDIR" }.ToArray());
            VALSALOR.Tools.JF_Tools_OS.SetEnvironmentVariables(CLAs_Obj.PLM_INSTDIR_CONF, EnvironmentVariableTarget.Process, new List<String> { "PLM_INSTDIR_CONF" }.ToArray());


            // print to console
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "ENV for Object", objectData_obj_p.ObjectCliNameForOutput, true);
            // The values printed are read back from the environment rather than taken from the
            // inputs, so they show what is actually set for the process.
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "ENV - PLM_SESS_DIR", VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet("%PLM_SESS_DIR%"), true);
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "ENV - PLM_LOGDIR", VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet("%PLM_LOGDIR%"), true);
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "ENV - PLM_SCRATCHDIR", VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet("%PLM_SCRATCHDIR%"), true);
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "ENV - PLM_TEMPROOT", VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet("%PLM_TEMPROOT%"), true);
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "ENV - PLM_NONASCII_DIRNAME", VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet("%PLM_NONASCII_DIRNAME%"), true);
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "ENV - PLM_INSTID", VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet("%PLM_INSTID%"), true);
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "ENV - PLM_INSTDIR", VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet("%PLM_INSTDIR%"), true);
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "ENV - PLM_INSTDIR_CONF", VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet("%PLM_INSTDIR_CONF%"), true);
        }

        //
        //##########
        // Set Issue
        private void RSec01_PC_SetIssuesMsg(string IssueMessage_p, JF_ToolsList.INC_cls StepCounter_p)
        {
            // Each call overwrites the message, so after several issues only the last one remains
            // in the controller section.
            RSec01_PC.ResMsg = IssueMessage_p;
            // The "-" entry holds the step number padded to three digits. For example,
            // StepCounter.I = 2 is stored as "002".
            RSec01_PC["-"] = StepCounter_p.I.ToString("000");

            Controller.Tools.PrintLine(Controller.Tools.PrintType_enum.DoPrintERR, '#');
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, $"ISSUE R.Msg", RSec01_PC.ResMsgEvaluated, true);
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, $"ISSUE R.MsgExtendet", RSec01_PC.ResMsgExtendet, true);
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, $"ISSUE ResultSec {RSec01_PC.KeyOut}", RSec01_PC.ToString(), true);
            Controller.Tools.Pause("ISSUE happend please check settings");
            Controller.Tools.PrintLine(Controller.Tools.PrintType_enum.DoPrintERR, '#');
        }

        //
        // META INFO File get
        private void MetaInfoFileGet(ref VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls JobDataObjectsPackage_Obj_pr, JobManagerResultSections.ResultSec_cls MetaInfResSecObj_p, JobManagerResultClassification.ResultClassificationEngine_cls ResCl_Custom_Obj_p)
        {
            // For each object, the meta-info program is run, its output is appended to log files,
            // and then the meta-info file and an NX syslog are checked. Codes written to the
            // meta-info section: 201 launch exception, 202 nonzero exit, 203 meta file missing,
            // 204 no stdout, 205 "Failed to load:" in stdout, 206 no syslog, 207 the failed-search
            // text in the syslog, 208 syslog read error.
            foreach (var ObjectDataIt in JobDataObjectsPackage_Obj_pr.ObjectDataSet_Obj.Values)
            {
                var ObjectDataObj = ObjectDataIt;
                String WorkingDirecotry_DPN = DSCWorkingDirecotryGet(ObjectDataObj);
                String MetaInfDir_DP = Path.Combine(WorkingDirecotry_DPN, "NXTemp_MetaInf");

                // The NX directory is set up before the result check, so it is also prepared for
                // objects that are skipped.
                GlobalTools_NX.NX_DIR_SET(MetaInfDir_DP, CLAs_Obj.NXCachePath_Use_DP);

                // An object that already failed an earlier section is not processed; its meta-info
                // section is marked "np".
                if (!ObjectDataObj.ProcessData_Obj.ResGroups.Default.EntireResOK())
                {
                    ObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(MetaInfResSecObj_p).ResMsg = "np";
                }
                else
                {
                    //
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "");
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, $"Start {VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(CLAs_Obj.MetaInfoFileGetProg_DPNE)} execution for object " + ObjectDataObj.ObjectCliNameForOutput);

                    //
                    //##########
                    // set vars and put them into a CMD Prog
                    String MetaInfoFileGetArgumentsMerged = $" {GitterVarReplace(CLAs_Obj.MetaInfoFileGetArguments, ref ObjectDataObj)} ".Trim(new char[] { '"' }).Trim(new char[] { '\'' }); // spaces around to avoid empty args!!

                    //
                    //##########
                    // Execute CMD Prog
                    String StdOutput = "";
                    String StdError_Output = "";

                    // set a timeout for the whole job
                    var ProcessRuntime_TS = System.TimeSpan.FromSeconds(CLAs_Obj.MetaInfoFileGetDurationSEC);

                    // Both logs sit in the object's working directory and are appended to, so
                    // repeated runs collect their output in the same files.
                    String output_file = Path.Combine(WorkingDirecotry_DPN, "MetaInfoFileGet_CMDProgJobLog.txt");
                    String error_output_file = Path.Combine(WorkingDirecotry_DPN, "MetaInfoFileGet_CMDProgErrorOutputLog.txt");
                    var StdHashOutput_HighNOk = CLAGlobal.Instance.Verbose == true ? true : false;

                    VALSALOR.Tools.JF_Return_cls ToolsShellExecute = new VALSALOR.Tools.JF_Return_cls();
                    try
                    {
                        // The timeout in seconds is turned into whole milliseconds; for example,
                        // 600 seconds gives 600000. The standard output and error text come back
                        // through the ref arguments.
                        ToolsShellExecute = JobManager.CmdTools.Controller.Tools.ShellExecute(
                                JF_ToolsFile.ParsePath_NE(CLAs_Obj.MetaInfoFileGetProg_DPNE),
                                CLAs_Obj.MetaInfoFileGetProg_DPNE,
                                MetaInfoFileGetArgumentsMerged,
                                ref StdHashOutput_HighNOk,
                                ref StdOutput, //put
                                ref StdError_Output, //error_output
                                (int)Math.Round(Math.Floor(ProcessRuntime_TS.TotalMilliseconds)),
                                null,
                                null,
                                "",
                                "",
                                "");
                        // A nonzero exit code records 202, and an exception while launching
                        // records 201. Either one keeps the section from being OK, so the
                        // meta-file checks further down are skipped.
                        if (ToolsShellExecute.ResultCode != 0)
                        {
                            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "res code", ToolsShellExecute.ResultCode);
                            var ResultSecsLoc = ObjectDataObj.ProcessData_Obj.ResGroups.Default;
                            ResultSecsLoc.ResSecGet(MetaInfResSecObj_p).ResMsg = "ERR";
                            ResultSecsLoc.ResSecGet(MetaInfResSecObj_p).ResCode = "202";
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Controller.Tools.PrintObjectValue(
                            Controller.Tools.PrintType_enum.DoPrintEXC,
                            $"ex on executing {VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(CLAs_Obj.MetaInfoFileGetProg_DPNE)}",
                            ex);
                        var ResultSecsLoc = ObjectDataObj.ProcessData_Obj.ResGroups.Default;
                        ResultSecsLoc.ResSecGet(MetaInfResSecObj_p).ResMsg = "ERR";
                        ResultSecsLoc.ResSecGet(MetaInfResSecObj_p).ResCode = "201";
                    }


                    //
                    //##########
                    //##########
                    // get Log Files
                    if (!Directory.Exists(VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(output_file)))
                    {
                        // A failure to create the directory is ignored here. The file writes below
                        // then report their own errors.
                        try
                        {
                            Directory.CreateDirectory(VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(output_file));
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                    System.Threading.Thread.Sleep(50);

                    try
                    {
                        File.AppendAllText(output_file, StdOutput);
                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, $"Meta-Info Get - output file: {output_file}");
                    }
                    catch (System.Exception ex)
                    {
                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, $"Error on writing file: {output_file}");
                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, $"{ex.Message}");
                    }

                    try
                    {
                        File.AppendAllText(error_output_file, StdError_Output);
                    }
                    catch (System.Exception ex)
                    {
                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, $"Error on writing file: {error_output_file}");
                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, $"{ex.Message}");
                    }

                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, $"End {VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(CLAs_Obj.MetaInfoFileGetProg_DPNE)} execution");

                    //
                    //##########
                    //##########
                    // get Meta Info File
                    if (ObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(MetaInfResSecObj_p).ResOk)
                    {
                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "");
                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, $"Check if meta inf file exists for [{ObjectDataObj.ObjectCliNameForOutput}]");
                        // The path is the object's working directory combined with the meta-info
                        // file name, which is looked up once per instance.
                        JF_FileDef_cls MetaInfoFilegetFileDef = MetaInfoFileDPNEGet(ObjectDataObj);
                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, $"meta info file [{MetaInfoFilegetFileDef.File_DPNE}], Exists [{MetaInfoFilegetFileDef.File_Exists}]");
                        // A missing meta-info file records 203, and the syslog is not examined.
                        if (!MetaInfoFilegetFileDef.File_Exists)
                        {
                            var ResultSecsLoc = ObjectDataObj.ProcessData_Obj.ResGroups.Default;
                            ResultSecsLoc.ResSecGet(MetaInfResSecObj_p).ResMsg = "ERR: fnf";
                            ResultSecsLoc.ResSecGet(MetaInfResSecObj_p).ResCode = "203";
                        }
                        else
                        {
                            //
                            //##########
                            // Check syslog
                            var tstInfo = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(MetaInfDir_DP, "*.syslog", FileIO.SearchOption.SearchTopLevelOnly);
                            // Only the first *.syslog file directly inside NXTemp_MetaInf is used.
                            // If none is found, the section records 206.
                            if (String.IsNullOrEmpty(tstInfo))
                            {
                                var ResultSecsLoc = ObjectDataObj.ProcessData_Obj.ResGroups.Default;
                                ResultSecsLoc.ResSecGet(MetaInfResSecObj_p).ResMsg = "ERR: fnf syslog";
                                ResultSecsLoc.ResSecGet(MetaInfResSecObj_p).ResCode = "206";
                            }
                            else
                            {
                                try
                                {
                                    String InfoText = File.ReadAllText(tstInfo);

                                    //
                                    //##########
                                    // Result Classification
                                    if (ResCl_Custom_Obj_p != null)
                                    {
                                        // Each rule is wrapped in a set of its own and run over
                                        // every line before the next rule is tried. In this stage
                                        // the rule order therefore decides which match is written
                                        // last. A match on any line overwrites the message and
                                        // code, and each match also appends to the extended
                                        // message.
                                        foreach (JobManagerResultClassification.ResultClassiRule_cls ResCl_RuleIt in ResCl_Custom_Obj_p.ResultClassi_Obj.ResultClassiRules_Obj)
                                        {
                                            var ResCl_UseRule_Obj = new ResultClassiRules_cls();
                                            ResCl_UseRule_Obj.ResultClassiRules_Obj.Add(ResCl_RuleIt);

                                            JobManagerResultClassification.ResultClassiRule_cls ResCl_ResultClassiRule_Obj = null;
                                            // The split treats CR and LF each as separators and
                                            // drops empty entries, so a CRLF file yields one entry
                                            // per text line. An ERR match ends the line scan for
                                            // the current rule.
                                            foreach (String SyslogIt in InfoText.Split("\r\n".ToArray(), StringSplitOptions.RemoveEmptyEntries))
                                            {
                                                ResCl_ResultClassiRule_Obj = JobManagerResultClassification.ResultClassificationEngine_cls.StringMatch(ResCl_UseRule_Obj, SyslogIt, default(ResultStatus_enum));

                                                JobManagerResultSections.ResultSecs_cls ResultSecsLoc = ObjectDataObj.ProcessData_Obj.ResGroups.Default;
                                                if (ResCl_ResultClassiRule_Obj.ResultStatus != JobManagerResultClassification.ResultStatus_enum.UNK)
                                                {
                                                    ResultSecsLoc.ResSecGet(MetaInfResSecObj_p).ResMsg = ResCl_ResultClassiRule_Obj.ResultMsg;
                                                    ResultSecsLoc.ResSecGet(MetaInfResSecObj_p).ResCode = ResCl_ResultClassiRule_Obj.ResultCode;
                                                    ResultSecsLoc.ResSecGet(MetaInfResSecObj_p).ResMsgExtendet.Append(ResCl_ResultClassiRule_Obj.ResultMsgExtData);

                                                    if (ResCl_ResultClassiRule_Obj.ResultStatus == JobManagerResultClassification.ResultStatus_enum.ERR)
                                                    {
                                                        break; // EOR... End Of Results
                                                    }
                                                }
                                            }
                                            // The variable holds the match for the last line
                                            // checked, which is ERR only when the line loop
                                            // stopped on an ERR match. That ERR also ends the rule
                                            // loop. The variable stays null when the syslog has no
                                            // non-empty lines.
                                            if (ResCl_ResultClassiRule_Obj != null)
                                            {
                                                if (ResCl_ResultClassiRule_Obj.ResultStatus == JobManagerResultClassification.ResultStatus_enum.ERR)
                                                {
                                                    break; // EOR... End Of Results
                                                }
                                            }

                                        }
                                        // When a rule left the section not OK, continue moves on
                                        // to the next object. This skips the failed-search check
                                        // and the stdout checks below.
                                        if (!ObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(MetaInfResSecObj_p).ResOk)
                                        {
                                            // if ERR return to OOR Loop
                                            continue;
                                        }
                                    }


                                    // Failed to find file using current search options
                                    if (InfoText.Contains("Failed to find file using current search options"))
                                    {
                                        // The failed-search text in the syslog records 207 and
                                        // moves on to the next object.
                                        var ResultSecsLoc = ObjectDataObj.ProcessData_Obj.ResGroups.Default;
                                        ResultSecsLoc.ResSecGet(MetaInfResSecObj_p).ResMsg = "ERR: failed to load prt(s)";
                                        ResultSecsLoc.ResSecGet(MetaInfResSecObj_p).ResCode = "207";

                                        continue; // Next Trip
                                    }
                                }

                                catch (System.Exception)
                                {
                                    // Any exception while reading or classifying the syslog
                                    // records 208 and moves on to the next object.
                                    var ResultSecsLoc = ObjectDataObj.ProcessData_Obj.ResGroups.Default;
                                    ResultSecsLoc.ResSecGet(MetaInfResSecObj_p).ResMsg = "ERR: reading syslog";
                                    ResultSecsLoc.ResSecGet(MetaInfResSecObj_p).ResCode = "208";

                                    continue; // Next Trip
                                }


                                //
                                //##########
                                // Check Return Codes
                                if (String.IsNullOrEmpty(StdOutput))
                                {
                                    // These stdout checks are reached only when the syslog was
                                    // read without error and no earlier check moved on to the next
                                    // object. Empty output records 204, and output containing
                                    // "Failed to load:" records 205.
                                    var ResultSecsLoc = ObjectDataObj.ProcessData_Obj.ResGroups.Default;
                                    ResultSecsLoc.ResSecGet(MetaInfResSecObj_p).ResMsg = "ERR: no output";
                                    ResultSecsLoc.ResSecGet(MetaInfResSecObj_p).ResCode = "204";
                                }
                                else if (StdOutput.Contains("Failed to load:"))
                                {
                                    var ResultSecsLoc = ObjectDataObj.ProcessData_Obj.ResGroups.Default;
                                    ResultSecsLoc.ResSecGet(MetaInfResSecObj_p).ResMsg = "ERR: failed to load prt(s)";
                                    ResultSecsLoc.ResSecGet(MetaInfResSecObj_p).ResCode = "205";
                                }
                            }
                        } //file exists
                    }
                } //CheckResok
            } //FOR object in ObjSet
        }

        //
        //##########
        //##########
        // get Directory Needed for Meta inf and JT
        private string DSCWorkingDirecotryGet(VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataObj_p)
        {
            // The variable is read from the process environment on every call. The meta-info, JT
            // generation and evaluation stages all derive their directories from this method.
            String DSC_ADD_DIR_CUT_EXTENSIONS = VALSALOR.Tools.JF_Tools_OS.GetEnvironmentVariable("PLM_ADD_DIR_CUT_EXTENSIONS", EnvironmentVariableTarget.Process);
            String WorkingDirecotry_DPN;
            // The test is case-insensitive. A value such as "PRT" or "jt;prt" makes the working
            // directory the ParsePath_DPN result itself.
            if (!string.IsNullOrEmpty(DSC_ADD_DIR_CUT_EXTENSIONS) && DSC_ADD_DIR_CUT_EXTENSIONS.ToLower().Contains("prt"))
            {
                WorkingDirecotry_DPN = VALSALOR.Tools.JF_ToolsFile.ParsePath_DPN(ObjectDataObj_p.ObjectFs_DPNE);
            }
            else
            {
                // Otherwise ",prt" is appended to the ParsePath_DPN result. For example, a result
                // of D:\w\p1 becomes the directory D:\w\p1,prt.
                WorkingDirecotry_DPN = VALSALOR.Tools.JF_ToolsFile.ParsePath_DPN(ObjectDataObj_p.ObjectFs_DPNE) + ",prt";
            }
            return WorkingDirecotry_DPN;
        }

        //
        //##########
        // get Path
        private JF_FileDef_cls MetaInfoFileDPNEGet(VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataObj_p)
        {
            // The file name is worked out on the first call and kept for the life of the instance,
            // so a later change to UGII_D_ATR_FN_CAD has no effect.
            if (MetaInfoFileNE_Static == null)
            {
                MetaInfoFileNE_Static = MetaInfoFileNEGet();
            }

            String WorkingDirecotry_DPN = DSCWorkingDirecotryGet(ObjectDataObj_p);

            // The meta-info file is expected directly in the object's working directory, not in
            // NXTemp_MetaInf.
            String MetaInfoFile_DPNE = Path.Combine(WorkingDirecotry_DPN, MetaInfoFileNE_Static);

            return new JF_FileDef_cls(MetaInfoFile_DPNE);
        }

        private String MetaInfoFileNEGet()
        {
            // "plm_metainf-cad.xml" is used unless UGII_D_ATR_FN_CAD is set to a non-empty value,
            // in which case that value is the file name.
            String MetaInfoFileNE = "plm_metainf-cad.xml";
            String UGII_D_ATR_FN_CAD = VALSALOR.Tools.JF_Tools_OS.GetEnvironmentVariable("UGII_D_ATR_FN_CAD", EnvironmentVariableTarget.Process);
            if (!String.IsNullOrEmpty(UGII_D_ATR_FN_CAD))
            {
                MetaInfoFileNE = UGII_D_ATR_FN_CAD;
            }
            return MetaInfoFileNE;
        }

        //
        //##########
        // replace #...# placeholders by object data
        private string GitterVarReplace(string searchpattern_p, ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectData_obj_p)
        {
            string ObjectString_loc = searchpattern_p;



            //
            //##########
            // replace var in file pattern by ObjectIr data
            ObjectString_loc = CaseInsesitiveReplace(ObjectString_loc, "#Ir.Puid#", objectData_obj_p.ObjectIr.ir_puid, StringComparison.CurrentCultureIgnoreCase);
            // The three fixed placeholders are replaced first and case-insensitively. For example,
            // "-i=#item# -r=#REV#" with ItemName "4711" and Rev "B" gives "-i=4711 -r=B".
            ObjectString_loc = CaseInsesitiveReplace(ObjectString_loc, "#ITEM#", objectData_obj_p.ObjectIr.ItemName, StringComparison.CurrentCultureIgnoreCase);
            ObjectString_loc = CaseInsesitiveReplace(ObjectString_loc, "#REV#", objectData_obj_p.ObjectIr.Rev, StringComparison.CurrentCultureIgnoreCase);

            // Every public property of ObjectData_cls can then be used as #PropertyName#. A
            // property whose value is null throws on ToString, and the empty catch leaves its
            // placeholder as it was.
            System.Reflection.PropertyInfo[] PropInfArr = typeof(VALSALOR.PlmJobManager.JobServer.ObjectData_cls).GetProperties();
            for (int i = 0; i <= PropInfArr.Length - 1; i++)
            {
                System.Reflection.PropertyInfo PropInfIt = PropInfArr[i];
                try
                {
                    ObjectString_loc = CaseInsesitiveReplace(ObjectString_loc, $"#{PropInfIt.Name}#", $"{PropInfIt.GetValue(objectData_obj_p).ToString()}", StringComparison.CurrentCultureIgnoreCase);
                }
                catch (Exception)
                {
                }
            }

            return ObjectString_loc;

        }

        public static string CaseInsesitiveReplace(string s, string oldValue, string newValue, StringComparison comparisonType)
        {
            // An empty or null input gives "". An empty search value returns the input unchanged;
            // without that check, IndexOf would keep finding the empty string at the same position
            // and the loop would never end.
            if (string.IsNullOrEmpty(s)) { return ""; } else if (string.IsNullOrEmpty(oldValue)) { return s; } else
            {
                // The capacity is only the starting size, capped at 4096 characters. The builder
                // grows past it as needed.
                var result = new StringBuilder(Math.Min(4096, s.Length));
                int pos = 0;
                while (true)
                {
                    // The search resumes after the end of the previous match, so replacement text
                    // is never searched again. For example, "aXbx" with "x" to "-" finds index 1,
                    // then index 3, and gives "a-b-".
                    int i = s.IndexOf(oldValue, pos, comparisonType);
                    if (i < 0) { break; }
                    result.Append(s, pos, i - pos);
                    result.Append(newValue);
                    pos = i + oldValue.Length;
                }
                // The text after the last match is appended. When nothing matched, this is the
                // whole input.
                result.Append(s, pos, s.Length - pos);
                return result.ToString();
            }
        }

        //
        //##########
        //##########
        // [JT GEN EXECUTE]
        private void JTGenExecute(ref VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls JobDataObjectsPackage_Obj_pr, JobManagerResultSections.ResultSec_cls JTGenResSecObj_p)
        {
            // For each object still OK, the process environment is set and the JT converter is run
            // with "-d <working directory>" followed by the configured arguments. Its output is
            // then appended to log files in the working directory.
            foreach (var ObjectDataObj in JobDataObjectsPackage_Obj_pr.ObjectDataSet_Obj.Values)
            {
                String WorkingDirecotry_DPN = DSCWorkingDirecotryGet(ObjectDataObj);
                String NXTemp_JT = Path.Combine(WorkingDirecotry_DPN, "NXTemp_JT");
                // NXTemp_JT is prepared before the result check, including for skipped objects.
                // JTLogEvalParse later looks for the syslog in this directory.
                GlobalTools_NX.NX_DIR_SET(NXTemp_JT, CLAs_Obj.NXCachePath_Use_DP);


                // An object that already failed an earlier section is skipped here, and its JT
                // section is marked "np".
                if (!ObjectDataObj.ProcessData_Obj.ResGroups.Default.EntireResOK())
                {
                    ObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(JTGenResSecObj_p).ResMsg = "np";
                }
                else
                {
                    //
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "");
                    // The environment must be set for this object before the launch, because the
                    // working-directory variables differ from object to object.
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, $"Start {VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(CLAs_Obj.JTGenProg_DPNE)} execution");


                    // Evaluate ENV
                    EnvironmentJTGenSet(ObjectDataObj);

                    //
                    //##########
                    //##########
                    // ready to run JT GEN
                    String JTGenArgumentsMerged = $"-d {DSCWorkingDirecotryGet(ObjectDataObj)} {CLAs_Obj.JTGenArguments} ".Trim(new char[] { '"' }).Trim(new char[] { '\'' }); // spaces around to avoid empty args!!

                    String StdOutput = "";
                    String StdError_Output = "";

                    // set a timeout for the whole job
                    var ProcessRuntime_TS = System.TimeSpan.FromSeconds(CLAs_Obj.JTGenDurationSEC);

                    String output_file = Path.Combine(WorkingDirecotry_DPN, "JTGen_CMDProgJobLog.txt");
                    String error_output_file = Path.Combine(WorkingDirecotry_DPN, "JTGen_CMDProgErrorOutputLog.txt");

                    var StdHashOutput_HighNOk = CLAGlobal.Instance.Verbose == true ? true : false;
                    VALSALOR.Tools.JF_Return_cls ToolsShellExecute = new VALSALOR.Tools.JF_Return_cls();
                    try
                    {
                        ToolsShellExecute = JobManager.CmdTools.Controller.Tools.ShellExecute(
                        JF_ToolsFile.ParsePath_NE(CLAs_Obj.JTGenProg_DPNE),
                        CLAs_Obj.JTGenProg_DPNE,
                        JTGenArgumentsMerged,
                        ref StdHashOutput_HighNOk,
                        ref StdOutput, //put
                        ref StdError_Output, //error_output
                        (int)Math.Round(Math.Floor(ProcessRuntime_TS.TotalMilliseconds)),
                        null,
                        null,
                        "",
                        "",
                        "");
                        // A nonzero exit code is only printed here and leaves the JT section
                        // unchanged. Whether the run succeeded is decided later by JTLogEvalParse.
                        if (ToolsShellExecute.ResultCode != 0)
                        {
                            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "res code", ToolsShellExecute.ResultCode);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // An exception while launching the converter records 301 for the object.
                        Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintEXC, $"ex on executing {VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(CLAs_Obj.JTGenProg_DPNE)}", ex);
                        var ResultSecsLoc = ObjectDataObj.ProcessData_Obj.ResGroups.Default;
                        ResultSecsLoc.ResSecGet(JTGenResSecObj_p).ResMsg = "ERR";
                        ResultSecsLoc.ResSecGet(JTGenResSecObj_p).ResCode = "301";
                    }

                    //
                    //##########
                    //##########
                    // get Log Files
                    if (!Directory.Exists(VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(output_file)))
                    {
                        try
                        {
                            Directory.CreateDirectory(VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(output_file));
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                    System.Threading.Thread.Sleep(50);

                    //
                    //##########
                    //
                    try
                    {
                        // The output is appended to the log file, as in the meta-info stage.
                        File.AppendAllText(output_file, StdOutput);
                    }
                    catch (System.Exception ex)
                    {
                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, $"Error on writing file: {output_file}");
                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, $"{ex.Message}");
                    }

                    try
                    {
                        File.AppendAllText(error_output_file, StdError_Output);
                    }
                    catch (System.Exception ex)
                    {
                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, $"Error on writing file: {error_output_file}");
                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, $"{ex.Message}");
                    }

                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, $"End {VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(CLAs_Obj.JTGenProg_DPNE)} execution");
                }
            }
        }


        //
        //##########
        //##########
        // [[JTLogEval]]
        // get result from JT Log
        private void JTLogEvalParse(ref VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls JobDataObjectsPackage_Obj_pr, JobManagerResultSections.ResultSec_cls JTLogEvalResSecObj_p, JobManagerResultClassification.ResultClassificationEngine_cls ResCl_Custom_Obj_p)
        {
            // For each object still OK, the evaluation checks three things in turn: the NX syslog
            // with the custom rules, the converter log, and whether a JT file exists. Codes
            // written: 401 no conversion log, 402 no JT file, 403 no syslog, 404 syslog read
            // error. A part without geometry gets a warning with code "0" instead.
            foreach (var ObjectDataIt in JobDataObjectsPackage_Obj_pr.ObjectDataSet_Obj.Values)
            {
                var ObjectDataObj = ObjectDataIt;
                if (!ObjectDataObj.ProcessData_Obj.ResGroups.Default.EntireResOK())
                {
                    ObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(JTLogEvalResSecObj_p).ResMsg = "np";
                }
                else
                {
                    //
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "");
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, $"Start JT Log File Eval for {ObjectDataObj.ObjectCliNameForOutput}");

                    //
                    //##########
                    // get Syslog and search for error patterns
                    String SysLog_DPNE = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(Path.Combine(DSCWorkingDirecotryGet(ObjectDataObj), "NXTemp_JT"), $"*.syslog", FileIO.SearchOption.SearchTopLevelOnly);
                    // Only the first *.syslog directly inside NXTemp_JT is used. When none is
                    // found, the no-geometry check decides between the warning and 403.
                    if (!String.IsNullOrEmpty(SysLog_DPNE) && File.Exists(SysLog_DPNE))
                    {
                        try
                        {
                            // In this stage the rules are matched as one set against each line,
                            // unlike the rule-by-rule loop in the meta-info stage.
                            String[] FileInf_FromFn = File.ReadAllLines(SysLog_DPNE);

                            //
                            //##########
                            // Result Classification
                            if (ResCl_Custom_Obj_p != null)
                            {
                                foreach (String Item in FileInf_FromFn)
                                {
                                    // Here the whole rule set is matched per line, and a later
                                    // matching line overwrites ResMsg and ResCode until an ERR
                                    // match ends the scan; ResMsgExtendet keeps growing with each
                                    // match.
                                    JobManagerResultClassification.ResultClassiRule_cls ResCTRuleItem_res = JobManagerResultClassification.ResultClassificationEngine_cls.StringMatch(ResCl_Custom_Obj_p.ResultClassi_Obj, Item, default(ResultStatus_enum));

                                    JobManagerResultSections.ResultSecs_cls ResultSecsLoc = ObjectDataObj.ProcessData_Obj.ResGroups.Default;

                                    if (ResCTRuleItem_res.ResultStatus != ResultStatus_enum.UNK)
                                    {
                                        ResultSecsLoc.ResSecGet(JTLogEvalResSecObj_p).ResMsg = ResCTRuleItem_res.ResultMsg;
                                        ResultSecsLoc.ResSecGet(JTLogEvalResSecObj_p).ResCode = ResCTRuleItem_res.ResultCode;
                                        ResultSecsLoc.ResSecGet(JTLogEvalResSecObj_p).ResMsgExtendet.Append(ResCTRuleItem_res.ResultMsgExtData);

                                        if (ResCTRuleItem_res.ResultStatus == ResultStatus_enum.ERR)
                                        {
                                            break; // EOR... End Of Results
                                        }
                                    }
                                }
                            }
                        }
                        catch (System.Exception)
                        {
                            // A read or classification exception records 404 and skips the
                            // converter-log and JT-file checks for this object.
                            var ResultSecsLoc = ObjectDataObj.ProcessData_Obj.ResGroups.Default;
                            ResultSecsLoc.ResSecGet(JTLogEvalResSecObj_p).ResMsg = "ERR:reading syslog";
                            ResultSecsLoc.ResSecGet(JTLogEvalResSecObj_p).ResCode = "404";
                            continue;
                        }
                    }
                    else
                    {
                        // PartHasNoGeometryCheck always writes the section first. When it returns
                        // false, its 401 is replaced by 403 here.
                        if (PartHasNoGeometryCheck(ref ObjectDataObj, ref JTLogEvalResSecObj_p))
                        {
                            continue;
                        }
                        else
                        {
                            var ResultSecsLoc = ObjectDataObj.ProcessData_Obj.ResGroups.Default;
                            ResultSecsLoc.ResSecGet(JTLogEvalResSecObj_p).ResMsg = "ERR:syslog fnf";
                            ResultSecsLoc.ResSecGet(JTLogEvalResSecObj_p).ResCode = "403";
                            continue;
                        }
                    }

                    //
                    //##########
                    // get JT converter log
                    String JTLogDir_DP = System.IO.Path.Combine(DSCWorkingDirecotryGet(ObjectDataObj), "convlogs", "converter_logs");
                    // The converter log is searched in convlogs\converter_logs under the working
                    // directory, using a mask built from the ParsePath_N part of the object's path
                    // followed by "*.jt.log".
                    String JTLogSearchMask = $"{VALSALOR.Tools.JF_ToolsFile.ParsePath_N(ObjectDataObj.ObjectFs_DPNE)}*.jt.log";
                    String JTLog_DPNE = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(JTLogDir_DP, JTLogSearchMask, FileIO.SearchOption.SearchTopLevelOnly);
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.Verbose, $"JT Log Dir", JTLogDir_DP);
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.Verbose, $"JT Log SearchMask", JTLogSearchMask);
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, $"JT Log File", JTLog_DPNE);
                    // When the converter log is found, JTLogFileParse writes its findings into
                    // this object's JT-evaluation section.
                    if (System.IO.File.Exists(JTLog_DPNE))
                    {
                        NxDataProcessing_2013_09_05_JTLogEval_cls NxDataProcessing_Obj = new NxDataProcessing_2013_09_05_JTLogEval_cls();
                        NxDataProcessing_Obj.JTLogFileParse(JTLog_DPNE, ref ObjectDataObj, JTGen.NXNativ, JTLogEvalResSecObj_p);
                    }
                    else
                    {
                        // Without a converter log, a part with no geometry ends here with the
                        // warning. Otherwise the check has recorded 401 and evaluation goes on to
                        // the JT-file check.
                        if (PartHasNoGeometryCheck(ref ObjectDataObj, ref JTLogEvalResSecObj_p))
                        {
                            continue;
                        }
                    }

                    //
                    //##########
                    // get file one more time
                    JF_FileDef_cls JTFile_FileDef = JTFileDPNEGet(ObjectDataObj);
                    // The JT file is looked for again after the log checks, so that the check
                    // below sees the current state of the directory.
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, $"JT file name", JTFile_FileDef.File_DPNE);

                    //
                    //##########
                    // no JT file
                    if (ObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(JTLogEvalResSecObj_p).ResOk && !ObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(JTLogEvalResSecObj_p).ResHasWRN && !JTFile_FileDef.File_Exists)
                    {
                        // A missing JT file records 402 only while the section is still OK and has
                        // no warning. This way an earlier error, or the no-geometry warning, is
                        // kept.
                        var ResultSecsLoc = ObjectDataObj.ProcessData_Obj.ResGroups.Default;
                        ResultSecsLoc.ResSecGet(JTLogEvalResSecObj_p).ResMsg = "ERR:jt fnf";
                        ResultSecsLoc.ResSecGet(JTLogEvalResSecObj_p).ResCode = "402";
                    }
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, $"End JT Log File Eval for {ObjectDataObj.ObjectCliNameForOutput}");
                }
            }
        }

        /// <summary>
        /// Returns true and writes a warning with code "0" when the NX_Create3DViewables log under
        /// convlogs states that the part has no geometry. Otherwise it writes 401 and returns
        /// false. The caller decides whether to keep that code.
        /// </summary>
        private bool PartHasNoGeometryCheck(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataObj_p, ref JobManagerResultSections.ResultSec_cls JTLogEvalResSecObj_p)
        {
            //
            //##########
            // serach for log file:
            String SapPrp_NXCreate3DViewables_FI = JF_ToolsFile.FileFindFirstFileInSubDir(Path.Combine(DSCWorkingDirecotryGet(ObjectDataObj_p), "convlogs"), $"NX_Create3DViewables*.log", FileIO.SearchOption.SearchTopLevelOnly);


            //
            //##########
            // parse the content
            String tstUfSta = "";
            // A missing log, or a failed read, leaves the text empty, which leads to the 401
            // branch.
            if (File.Exists(SapPrp_NXCreate3DViewables_FI))
            {
                try
                {
                    tstUfSta = File.ReadAllText(SapPrp_NXCreate3DViewables_FI);
                }
                catch (System.Exception)
                {
                }
            }
            // Only this exact phrase counts as a part without geometry; any other log content is
            // treated as a missing conversion log.
            if (tstUfSta.Contains("NX Partfile contains no geometry, nothing to convert"))
            {
                var ResultSecsLoc = ObjectDataObj_p.ProcessData_Obj.ResGroups.Default;
                ResultSecsLoc.ResSecGet(JTLogEvalResSecObj_p).ResMsg = "WRN: no JT generated (no geometry in part)";
                ResultSecsLoc.ResSecGet(JTLogEvalResSecObj_p).ResCode = "0";
                ResultSecsLoc.ResSecGet(JTLogEvalResSecObj_p).ResHasWRN = true;
                return true;
            }
            else
            {
                var ResultSecsLoc = ObjectDataObj_p.ProcessData_Obj.ResGroups.Default;
                ResultSecsLoc.ResSecGet(JTLogEvalResSecObj_p).ResMsg = "ERR:log fnf";
                ResultSecsLoc.ResSecGet(JTLogEvalResSecObj_p).ResCode = "401";
                return false;
            }
        }

        private JF_FileDef_cls JTFileDPNEGet(VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataObj_p)
        {
            // Only the first *.jt file directly inside the object's working directory is taken,
            // whatever its name.
            String tstFile = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(DSCWorkingDirecotryGet(ObjectDataObj_p), $"*.jt", FileIO.SearchOption.SearchTopLevelOnly);

            return new JF_FileDef_cls(tstFile);
        }
    }
}
