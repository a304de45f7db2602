/*
 * Drives one job-manager run over a set of parts: it writes and runs the connector job objects,
 * runs the CB extract and compare steps, the external Rf program and the checkin and unlock jobs,
 * then evaluates the results per part and writes them into CLAGlobal.Instance.JobData1ToProcess.
 * Run picks the steps by CLAs_Obj.SubAction_Enum (Vari1, Vari4 or Vari6) and calls
 * GB_SAPJobProcessEval several times with different flag sets. Each of those calls re-reads the
 * job result files, rebuilds the result sections for every object and copies codes and messages
 * into that object's ProcessData_Obj. The section objects are fields shared between methods, and
 * the same section can sit in several collections at once, so a reset must come before a section
 * is filled. The P5gC evaluation builds and writes the checkin and unlock job files, Run starts
 * those jobs only when the files exist, and the P6CI evaluation reads their results back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic;

using RfJobFile_Org = JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org;

namespace JobManager.CmdTools.GB_SAPIntegration_2017_01
{
    /// <summary>
    /// Holds the job objects, result sections and settings for one run. The public methods all work
    /// on these shared fields, so the order of calls on one instance matters: Run defaults the job
    /// Params first and then moves through the steps that fill the sections.
    /// </summary>
    public class GB_SAP_NXDataProcessAndEVAL_cls
    {
        /// <summary>
        /// Settings passed to the constructor. SubAction_Enum, CBConfig12Xml, CBConfig23Xml, the
        /// mode and flag values and CLAs_RfnObj decide which steps run and which folders and files
        /// are used.
        /// </summary>
        CLAs_cls CLAs_Obj;

        /// <summary>
        /// Static, so every instance shares it. Each constructor call replaces it with a Tools_cls
        /// built on that instance's CLAs_Obj.
        /// </summary>
        static Tools_cls Tools;

        /// <summary>
        /// Main per-object result, holding every section from CO to CI. Its EntireResCodes and
        /// EntireResMsg become the object's ProcessResultCode and ProcessResultMsg, and Run writes
        /// its step error codes "002" to "010" into EntireResult_Obj.
        /// </summary>
        private JobManagerResultSections.ResultSecs_cls PResToJobMgr_ResultSecs;
        /// <summary>
        /// Holds only the ByteBeforRf, ByteAfterRf and ByteDifRf sections. They are added per
        /// object when the P3Rf step finds the refiled part, and every reset clears them.
        /// </summary>
        private JobManagerResultSections.ResultSecs_cls PResExtendedData_ResultSecs; /* Refile EvalResult in Extended Data */
        /// <summary>
        /// Holds only RSec20_CBc12 and RSec30_RF. The P5gC step passes it to
        /// Tools.ObjectDataTranstoSAPDis.
        /// </summary>
        private JobManagerResultSections.ResultSecs_cls PResToSAP_ResultSecs;
        /// <summary>
        /// Groups CB1, CB1.NxSyslog, CB2, CB2.NxSyslog and CBC1-2. In the P2CBc12 step its totals
        /// become the object's result.
        /// </summary>
        private JobManagerResultSections.ResultSecs_cls CBc12_ResultSecs;
        /// <summary>
        /// Groups CB2, CB3 and CBC2-3 for the P4CBc23 step. RSec20_CB2 is the same section object
        /// as in CBc12_ResultSecs, so a value written in one step shows in both collections.
        /// </summary>
        private JobManagerResultSections.ResultSecs_cls CBc23_ResultSecs;

        /// <summary>
        /// Every reset assigns new sections to these fields. A collection filled from the fields
        /// before that keeps the older objects, which is why ResultSecs_Obj_ResetToDefaultValues
        /// refills the three side collections right after the main reset.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls RSec10_CO;
        private JobManagerResultSections.ResultSec_cls RSec20_CB1;
        private JobManagerResultSections.ResultSec_cls RSec20_CB1_NxSyslog;
        private JobManagerResultSections.ResultSec_cls RSec20_CB2;
        private JobManagerResultSections.ResultSec_cls RSec20_CB2_NxSyslog;
        private JobManagerResultSections.ResultSec_cls RSec20_CBc12;
        private JobManagerResultSections.ResultSec_cls RSec40_CB3;
        private JobManagerResultSections.ResultSec_cls RSec40_CBc23;
        /// <summary>
        /// The Rf section. The P3Rf evaluation fills it, a failed CBc1-2 compare sets its message
        /// to "Rf:NO", and parts taken in from the checkin list get "0" with "OK AsComp".
        /// </summary>
        private JobManagerResultSections.ResultSec_cls RSec30_RF;
        /// <summary>
        /// These three stay null until the P3Rf step finds the refiled part and adds them to
        /// PResExtendedData_ResultSecs. Every main reset sets them back to null.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls RSec31_EvalByteBefor;
        private JobManagerResultSections.ResultSec_cls RSec32_EvalByteAfter;
        private JobManagerResultSections.ResultSec_cls RSec33_EvalByteDif;
        private JobManagerResultSections.ResultSec_cls RSec34_nRfLogEval;

        /// <summary>
        /// Only ResultSec11_SAPChkInUnlogEvaluate fills this section.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls RSec50_CI;

        /// <summary>
        /// Created the first time GB_SAPJobProcessEval needs it and kept for later calls.
        /// </summary>
        private RefileTools_cls RefileTools_Obj;

        /// <summary>
        /// Order matters here. The five collections and the job objects must exist, and CLAs_Obj
        /// must be stored, before ResetToDefaultValues runs, because the reset reads
        /// CLAs_Obj.SubAction_Enum and adds sections to these collections. Each collection gets a
        /// fixed pair of identifiers; for example "RfSAP" with "RfSAP-0001" is the main result and
        /// "RfSAP-0002" the extended data.
        /// </summary>
        public GB_SAP_NXDataProcessAndEVAL_cls(ref CLAs_cls CLAs_Obj_p)
        {

            PResToJobMgr_ResultSecs = new JobManagerResultSections.ResultSecs_cls("RfSAP", "RfSAP-0001");
            PResExtendedData_ResultSecs = new JobManagerResultSections.ResultSecs_cls("RfSAP", "RfSAP-0002");
            PResToSAP_ResultSecs = new JobManagerResultSections.ResultSecs_cls("Rf", "Rf-0001");
            CBc12_ResultSecs = new JobManagerResultSections.ResultSecs_cls("CBP6", "CBP6-0001");
            CBc23_ResultSecs = new JobManagerResultSections.ResultSecs_cls("CBP7", "CBP7-0001");


            // Four job objects, one per connector job, plus two holders for what the checkin and
            // unlock result reads return. Their Params stay unset until Run calls
            // GB_SAPJobMgr_JobObj_Params_DefaultAll.
            _GB_SAP01JobCheckOutLockYES = new GB_SAPJobMgr.JobObjects.JobObj();
            _GB_SAP03JobCheckOutLockNO = new GB_SAPJobMgr.JobObjects.JobObj();
            _GB_SAP11JobCheckInResult = new GB_SAPJobMgr.JobObjects.JobObj();
            _GB_SAP11JobCheckIn_ReadRes = new VALSALOR.Tools.JF_Return_cls();
            _GB_SAP21JobUnlockResult = new GB_SAPJobMgr.JobObjects.JobObj();
            _GB_SAP21JobUnlock_ReadRes = new VALSALOR.Tools.JF_Return_cls();

            CLAs_Obj = CLAs_Obj_p;
            Tools = new Tools_cls(ref CLAs_Obj);
            ResetToDefaultValues();
        }

        /// <summary>
        /// Public reset. It delegates to ResultSecs_Obj_ResetToDefaultValues, so both the main
        /// sections and the three side collections are rebuilt for the current sub-action.
        /// </summary>
        public void ResetToDefaultValues()
        {
            ResultSecs_Obj_ResetToDefaultValues();
        }

        /// <summary>
        /// Recreates the ten sections of PResToJobMgr_ResultSecs in a fixed order (CO, CB1,
        /// CB1.NxSyslog, CB2, CB2.NxSyslog, CBC1-2, RF, CB3, CBC2-3, CI), each added with "0",
        /// "UNK" and false, then adjusts them per sub-action. Called on its own, it leaves
        /// PResToSAP_ResultSecs, CBc12_ResultSecs and CBc23_ResultSecs holding the previous section
        /// objects. GB_SAPJobProcessEval does that for the objects it adds at its end, and
        /// afterwards it reads only this collection.
        /// </summary>
        public void ProcessResultToJobMgr_ResultSecs_ResetToDefaultValues()
        {
            /* Zusammengebautes resultat für JobMgr */
            PResToJobMgr_ResultSecs.ResultSec_Objs.Clear();
            // A fresh EntireResult_Obj drops any step error code that Run wrote into the previous
            // one.
            PResToJobMgr_ResultSecs.EntireResult_Obj = new JobManagerResultSections.ResultSec_cls();
            RSec10_CO = PResToJobMgr_ResultSecs.AddNewResultSection("CO", "0", "UNK", false);
            RSec20_CB1 = PResToJobMgr_ResultSecs.AddNewResultSection("CB1", "0", "UNK", false);
            RSec20_CB1_NxSyslog = PResToJobMgr_ResultSecs.AddNewResultSection("CB1.NxSyslog", "0", "UNK", false);
            RSec20_CB2 = PResToJobMgr_ResultSecs.AddNewResultSection("CB2", "0", "UNK", false);
            RSec20_CB2_NxSyslog = PResToJobMgr_ResultSecs.AddNewResultSection("CB2.NxSyslog", "0", "UNK", false);
            RSec20_CBc12 = PResToJobMgr_ResultSecs.AddNewResultSection("CBC1-2", "0", "UNK", false);
            RSec30_RF = PResToJobMgr_ResultSecs.AddNewResultSection("RF", "0", "UNK", false);
            RSec40_CB3 = PResToJobMgr_ResultSecs.AddNewResultSection("CB3", "0", "UNK", false);
            RSec40_CBc23 = PResToJobMgr_ResultSecs.AddNewResultSection("CBC2-3", "0", "UNK", false);

            RSec50_CI = PResToJobMgr_ResultSecs.AddNewResultSection("CI", "0", "UNK", false);

            /*  Eingeschaltet  */
            RSec50_CI.Activ = true;

            RSec20_CB1_NxSyslog.Activ = false;
            RSec20_CB2_NxSyslog.Activ = false;

            // Run starts no CB step for Vari6, so the five CB sections are reset with "0" here
            // rather than keeping the values they were added with.
            if (CLAs_Obj.SubAction_Enum == CLAs_cls.SubAction_Enums.GB_SAPRefileProcessVari6)
            {
                RSec20_CB1.ResetToDefaultValues("0");
                RSec20_CB2.ResetToDefaultValues("0");
                RSec20_CBc12.ResetToDefaultValues("0");
                RSec40_CB3.ResetToDefaultValues("0");
                RSec40_CBc23.ResetToDefaultValues("0");
            }
            else if (CLAs_Obj.SubAction_Enum == CLAs_cls.SubAction_Enums.GB_SAPNxCBProcessVari1)
            {
                RSec20_CB1.Key = "CB1.PL";
                RSec20_CB1_NxSyslog.ResetToDefaultValues("0");

                RSec20_CB2.Key = "CB2.PL";
                RSec20_CB2_NxSyslog.ResetToDefaultValues("0");

                RSec20_CB1_NxSyslog.Activ = true;
                RSec20_CB2_NxSyslog.Activ = true;

                RSec30_RF.Activ = false;
                RSec50_CI.Activ = false;
            }

            // Extended data starts empty for each object. The byte sections come back only when
            // P3Rf finds the refiled part again.
            PResExtendedData_ResultSecs.ResultSec_Objs.Clear();
            RSec31_EvalByteBefor = null;
            RSec32_EvalByteAfter = null;
            RSec33_EvalByteDif = null;
        }

        /// <summary>
        /// Full reset: it rebuilds the main sections, then refills the three side collections with
        /// the new section objects. GB_SAPJobProcessEval calls it at the start of each object, so
        /// no section value carries over from one object to the next.
        /// </summary>
        public void ResultSecs_Obj_ResetToDefaultValues()
        {
            ProcessResultToJobMgr_ResultSecs_ResetToDefaultValues();

            {
                // PResToSAP_ResultSecs gets only CBC1-2 and RF, the two results that
                // Tools.ObjectDataTranstoSAPDis receives in the P5gC step.
                JobManagerResultSections.ResultSecs_cls withBlock = PResToSAP_ResultSecs;
                withBlock.ResultSec_Objs.Clear();
                withBlock.AddResultSection(RSec20_CBc12);
                withBlock.AddResultSection(RSec30_RF);
            }

            {
                JobManagerResultSections.ResultSecs_cls withBlock = CBc12_ResultSecs;
                withBlock.ResultSec_Objs.Clear();
                withBlock.AddResultSection(RSec20_CB1);
                withBlock.AddResultSection(RSec20_CB1_NxSyslog);
                withBlock.AddResultSection(RSec20_CB2);
                withBlock.AddResultSection(RSec20_CB2_NxSyslog);
                withBlock.AddResultSection(RSec20_CBc12);
            }

            {
                // RSec20_CB2 is added here as well as to CBc12_ResultSecs, so both collections
                // read the same section.
                JobManagerResultSections.ResultSecs_cls withBlock = CBc23_ResultSecs;
                withBlock.ResultSec_Objs.Clear();
                withBlock.AddResultSection(RSec20_CB2);
                withBlock.AddResultSection(RSec40_CB3);
                withBlock.AddResultSection(RSec40_CBc23);
            }
        }

        /// <summary>
        /// Marks the Rf section as passed. The objects that GB_SAPJobProcessEval adds at its end
        /// and the parts taken in by GB_SAPJobProcess4AnalyseAddionalSavedParts use it, since their
        /// Rf result is not read from the Rf log.
        /// </summary>
        private void ResultSec20_RF_SetOKAsComp()
        {
            RSec30_RF.ResCode = "0";
            RSec30_RF.ResMsg = "OK AsComp";
        }

        /// <summary>
        /// Fills RSec50_CI for one object and returns its job data from the checkin job, else from
        /// the unlock job, or null. A job is searched only when its Params.ProcessEnd is later than
        /// DateTime.MinValue, so a job that never ended is passed over. The prefix tells which job
        /// answered: "" for checkin, "UL:" for unlock, "Skip:" for SKIP and "CI:UNK" for any other
        /// action. Example: the checkin job ended without this object and the unlock job holds it
        /// with ResultCode "0". RfJobData_Obj becomes the unlock job, the prefix is "UL:", and with
        /// COLocCiModeActive_lp set and ResOk true the message is "UL:OK".
        /// </summary>
        private GB_SAPJobMgr.JobObjects.JobData_cls ResultSec11_SAPChkInUnlogEvaluate(VALSALOR.PlmJobManager.JobServer.ObjectData_cls JobData1_ObjectData_Obj_p)
        {
            GB_SAPJobMgr.JobObjects.JobObj RfJobData_Obj = new GB_SAPJobMgr.JobObjects.JobObj();
            GB_SAPJobMgr.JobObjects.JobData_cls ResultSec1_Obj = new GB_SAPJobMgr.JobObjects.JobData_cls();

            string ResultMsgEvaluatedPrefix_txt;

            ResultSec1_Obj = null;

            {
                // Switches CI on even where the Vari1 reset turned it off, so the section is
                // active whenever this method fills it.
                RSec50_CI.Activ = true;
            }

            if (DateTime.Compare(GB_SAP11JobCheckInResult.Params.ProcessEnd, DateTime.MinValue) > 0)
            {
                ResultSec1_Obj = Tools.SAPJobData_FindFor_ObjectDataSet(GB_SAP11JobCheckInResult, JobData1_ObjectData_Obj_p);
                if (ResultSec1_Obj != null)
                {
                    RfJobData_Obj = GB_SAP11JobCheckInResult;
                }
            }

            // The unlock job is searched only when the checkin job gave no match, so an object
            // found in both jobs is reported from the checkin job.
            if (ResultSec1_Obj == null & DateTime.Compare(GB_SAP21JobUnlockResult.Params.ProcessEnd, DateTime.MinValue) > 0)
            {
                ResultSec1_Obj = Tools.SAPJobData_FindFor_ObjectDataSet(GB_SAP21JobUnlockResult, JobData1_ObjectData_Obj_p);
                if (ResultSec1_Obj != null)
                {
                    RfJobData_Obj = GB_SAP21JobUnlockResult;
                }
            }

            // A job that supplied the object always has ProcessEnd past MinValue, so this branch
            // runs only with the JobObj created at the top. Its Action is then read from the
            // checkin job's process file through a temporary object, so the prefix still follows
            // that file.
            if (DateTime.Compare(RfJobData_Obj.Params.ProcessEnd, DateTime.MinValue) == 0)
            {
                GB_SAPJobMgr.JobObjects.JobObj tempGB_SAP10JobCheckInResult = new GB_SAPJobMgr.JobObjects.JobObj();
                VALSALOR.Tools.JF_Return_cls tempRes_rr = new VALSALOR.Tools.JF_Return_cls();
                tempGB_SAP10JobCheckInResult.Params.JobProcessFile_DPNE = GB_SAP11JobCheckInResult.Params.JobProcessFile_DPNE;
                Tools.GB_SAPJobObj_ReadFromJobProcessFile(ref tempGB_SAP10JobCheckInResult, tempRes_rr);
                RfJobData_Obj.Params.Action = tempGB_SAP10JobCheckInResult.Params.Action;
            }

            switch (RfJobData_Obj.Params.Action)
            {
                case GB_SAPJobMgr.JobObjects.Action_enum.SAP_OLE_PRT_CHECKIN:
                    ResultMsgEvaluatedPrefix_txt = "";
                    break;
                case GB_SAPJobMgr.JobObjects.Action_enum.SAP_OLE_PRT_UNLOCK:
                    ResultMsgEvaluatedPrefix_txt = "UL:";
                    break;
                case GB_SAPJobMgr.JobObjects.Action_enum.SKIP:
                    ResultMsgEvaluatedPrefix_txt = "Skip:";
                    break;
                default:
                    ResultMsgEvaluatedPrefix_txt = "CI:UNK";
                    break;
            }

            // The checks run in order. With no match the code is "1" and the message ends in
            // "ERR:NOT Processed". Next, with COLocCiModeActive_lp off, the code is "0" and the
            // COLocCiMode value is appended after a colon. Only in the remaining case does the job
            // data's DIS.SAPResult decide the code and message.
            if (RfJobData_Obj == null | ResultSec1_Obj == null)
            {
                /* ERR */
                RSec50_CI.ResCode = "1";
                RSec50_CI.ResMsg = String.Format("{0}ERR:NOT Processed", ResultMsgEvaluatedPrefix_txt);
                return ResultSec1_Obj;
            }
            else if (!(CLAs_Obj.COLocCiModeActive_lp))
            {
                /* No CheckIn */
                RSec50_CI.ResCode = "0"; /* np */
                RSec50_CI.ResMsg = String.Format("{0}np because -COLocCiMode", ResultMsgEvaluatedPrefix_txt);
                // The console line is printed before ":" and the COLocCiMode value are appended,
                // so the printed message lacks that suffix.
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, RSec50_CI.ResMsg, CLAs_Obj.COLocCiMode);
                RSec50_CI.ResMsg = RSec50_CI.ResMsg + String.Format(":{0}", CLAs_Obj.COLocCiMode);
                return ResultSec1_Obj;
            }
            else if (ResultSec1_Obj != null)
            {
                // On success the message is the prefix plus "OK". Otherwise
                // DIS.SAPResult.ResultMsg follows the prefix, for example "UL:" followed by that
                // text.
                RSec50_CI.ResCode = ResultSec1_Obj.DIS.SAPResult.ResultCode;
                if (RSec50_CI.ResOk)
                {
                    RSec50_CI.ResMsg = String.Format("{0}OK", ResultMsgEvaluatedPrefix_txt);
                }
                else
                {
                    RSec50_CI.ResMsg = String.Format("{0}{1}", ResultMsgEvaluatedPrefix_txt, ResultSec1_Obj.DIS.SAPResult.ResultMsg);
                }
            }

            return ResultSec1_Obj;
        }

        /// <summary>
        /// Selects which parts of GB_SAPJobProcessEval run. The values skip 8, and callers pass
        /// several members as separate params entries, each tested with JFEqualsAnyOf, rather than
        /// combining them with |. P5gC builds and writes the checkin and unlock lists, and P6CI
        /// reads those jobs' results back.
        /// </summary>
        [System.Flags]
        public enum GB_SAPJobProcessEval_what
        {
            P1CO = 1, /* => 01 */
            P2CBc12 = 2, /* => 02 */
            P3Rf = 4, /* => 04 */
            P4CBc23 = 16, /* => 16 */
            P5gC = 32, /* gC global Checkin Parts */
            P6CI = 64, /* CheckIn SAP */
        }

        /// <summary>
        /// Job objects for the CO jobs. Object 01 is defaulted with SAP_GETDATA and object 03 with
        /// SAP_OLE_PRT_COPY; most steps use whichever one GB_SAP0XJobCheckOutLockXX_Used selects.
        /// </summary>
        private GB_SAPJobMgr.JobObjects.JobObj _GB_SAP01JobCheckOutLockYES;
        GB_SAPJobMgr.JobObjects.JobObj GB_SAP01JobCheckOutLockYES { get { return _GB_SAP01JobCheckOutLockYES; } set { _GB_SAP01JobCheckOutLockYES = value; } }
        private GB_SAPJobMgr.JobObjects.JobObj _GB_SAP03JobCheckOutLockNO;
        GB_SAPJobMgr.JobObjects.JobObj GB_SAP03JobCheckOutLockNO { get { return _GB_SAP03JobCheckOutLockNO; } set { _GB_SAP03JobCheckOutLockNO = value; } }
        /// <summary>
        /// Picks GB_SAP03JobCheckOutLockNO when CLAs_Obj.ConectorCheckOutAction_Enum is
        /// SAP_OLE_PRT_COPY, else GB_SAP01JobCheckOutLockYES. The choice is made again on every
        /// read. The CB3 and CBc2-3 steps, the added-object loop and the additional-parts search
        /// use GB_SAP01JobCheckOutLockYES directly instead.
        /// </summary>
        GB_SAPJobMgr.JobObjects.JobObj GB_SAP0XJobCheckOutLockXX_Used
        {
            get
            {
                return (VALSALOR.Tools.Extensions.Extensions_Enum.JFEqualsAnyOf(CLAs_Obj.ConectorCheckOutAction_Enum, GB_SAPJobMgr.JobObjects.Action_enum.SAP_OLE_PRT_COPY)) ? GB_SAP03JobCheckOutLockNO : GB_SAP01JobCheckOutLockYES;
            }
        }
        /// <summary>
        /// Checkin job. Entries come from the P5gC step and from
        /// GB_SAPJobProcess4AnalyseAddionalSavedParts; the list is written to its
        /// JobProcessFile_DPNE, run by Run and read back by P6CI. GB_SAP11JobCheckIn_ReadRes
        /// receives the return of that read.
        /// </summary>
        private GB_SAPJobMgr.JobObjects.JobObj _GB_SAP11JobCheckInResult;
        GB_SAPJobMgr.JobObjects.JobObj GB_SAP11JobCheckInResult { get { return _GB_SAP11JobCheckInResult; } set { _GB_SAP11JobCheckInResult = value; } }
        private VALSALOR.Tools.JF_Return_cls _GB_SAP11JobCheckIn_ReadRes;
        VALSALOR.Tools.JF_Return_cls GB_SAP11JobCheckIn_ReadRes { get { return _GB_SAP11JobCheckIn_ReadRes; } set { _GB_SAP11JobCheckIn_ReadRes = value; } }
        /// <summary>
        /// Unlock job. In the P5gC step it receives the objects whose ProcessResultCode is not "0",
        /// and it then follows the same write, run and read path as the checkin job.
        /// </summary>
        private GB_SAPJobMgr.JobObjects.JobObj _GB_SAP21JobUnlockResult;
        GB_SAPJobMgr.JobObjects.JobObj GB_SAP21JobUnlockResult { get { return _GB_SAP21JobUnlockResult; } set { _GB_SAP21JobUnlockResult = value; } }
        private VALSALOR.Tools.JF_Return_cls _GB_SAP21JobUnlock_ReadRes;
        VALSALOR.Tools.JF_Return_cls GB_SAP21JobUnlock_ReadRes { get { return _GB_SAP21JobUnlock_ReadRes; } set { _GB_SAP21JobUnlock_ReadRes = value; } }

        /// <summary>
        /// Sets default Params on all four job objects, each with its own action. Params is copied
        /// into a local, passed by ref and assigned back, so whatever the default call leaves in
        /// tParams ends up on the job object. Run calls this first, before any job file is written.
        /// </summary>
        public void GB_SAPJobMgr_JobObj_Params_DefaultAll()
        {
            GB_SAPJobMgr.JobObjects.JobObj tObj;
            GB_SAPJobMgr.JobObjects.Params_cls tParams;
            GB_SAPJobMgr.JobObjects.Action_enum tAction;

            /* Params_DefaultGB_SAP for Checkout */
            tObj = GB_SAP01JobCheckOutLockYES;
            tParams = tObj.Params;
            tAction = GB_SAPJobMgr.JobObjects.Action_enum.SAP_GETDATA;
            Tools.GB_SAPJobMgr_JobObj_Params_Default(ref tParams, ref tAction, ref CLAs_Obj);
            tObj.Params = tParams;

            tObj = GB_SAP03JobCheckOutLockNO;
            tParams = tObj.Params;
            tAction = GB_SAPJobMgr.JobObjects.Action_enum.SAP_OLE_PRT_COPY;
            Tools.GB_SAPJobMgr_JobObj_Params_Default(ref tParams, ref tAction, ref CLAs_Obj);
            tObj.Params = tParams;

            /* Params_DefaultGB_SAP for CheckIn */
            tObj = GB_SAP11JobCheckInResult;
            tParams = tObj.Params;
            tAction = GB_SAPJobMgr.JobObjects.Action_enum.SAP_OLE_PRT_CHECKIN;
            Tools.GB_SAPJobMgr_JobObj_Params_Default(ref tParams, ref tAction, ref CLAs_Obj);
            tObj.Params = tParams;

            /* Params_DefaultGB_SAP for Unlock */
            tObj = GB_SAP21JobUnlockResult;
            tParams = tObj.Params;
            tAction = GB_SAPJobMgr.JobObjects.Action_enum.SAP_OLE_PRT_UNLOCK;
            Tools.GB_SAPJobMgr_JobObj_Params_Default(ref tParams, ref tAction, ref CLAs_Obj);
            tObj.Params = tParams;
        }


        /// <summary>
        /// Runs the whole process for the current sub-action and returns what JobData2Result_Write
        /// reports. A failed step writes a code and message to EntireResult_Obj and jumps to
        /// DoLast: "002" for the job file, "003" for the CO connector, "004" for the first CO
        /// evaluation, "010" for the CB evaluation, "005" for Rf, "006" and "009" for the later
        /// evaluations, "007" for checkin and "008" for unlock. DoLast still runs after such a
        /// jump. An exception skips it, and results is returned with Ex set.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls Run()
        {
            VALSALOR.Tools.JF_Return_cls results = new VALSALOR.Tools.JF_Return_cls();
            GB_SAPJobMgr_JobObj_Params_DefaultAll();

            try
            {
                GB_SAPJobMgr.JobObjects.JobObj tJobObj;
                VALSALOR.Tools.JF_Return_cls tRunRes;

                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, "Process description", VALSALOR.Tools.Extensions.Extensions_Enum.JFGetDescription<CLAs_cls.SubAction_Enums>(CLAs_Obj.SubAction_Enum, VALSALOR.Tools.Extensions.Extensions_Enum.MemNameAdd.atBEGIN), true);
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "SAP CO/CI Mode", CLAs_Obj.ConectorCheckOutAction_Enum.ToString(), true);
                // The CO job file is written before the connector runs. If writing fails, the run
                // ends with "002" and DoLast, and no connector or part step starts.
                JobManager.CmdTools.Controller.Tools.Pause(String.Format("-- #Step: SAPJobProcess: Generates Object and Files using:{0}", CLAs_Obj.ConectorCheckOutAction_Enum.ToString()));

                /* Create SAP Connector Ini-JobObject-Files inkl. Parts Tgt_Target */
                if (!Tools.GB_SAPJobObj_WriteProcessFile(GB_SAP0XJobCheckOutLockXX_Used, ref results).ResultIsEverythingOk)
                {
                    PResToJobMgr_ResultSecs.EntireResult_Obj.ResMsg = String.Format("GB_SAPJobObj_WriteProcessFile:{0}", CLAs_Obj.ConectorCheckOutAction_Enum.ToString());
                    PResToJobMgr_ResultSecs.EntireResult_Obj.ResCode = "002";
                    goto DoLast;

                }

                /* get updated Parts from SAP CO and write Results */
                if (!CLAGlobal.Instance.Test)
                {
                    // When CLAGlobal.Instance.Test is set, the CO connector is not started, and
                    // the evaluation below works from the job result file without a new connector
                    // run.
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, String.Format("-- #Step: SAPJobProcess: Run SAP Connector for GB_SAPGetData using:{0}", CLAs_Obj.ConectorCheckOutAction_Enum.ToString()), true);
                    tJobObj = GB_SAP0XJobCheckOutLockXX_Used;
                    if (!Tools.GB_SAPJobObj_RunConnector(ref tJobObj, ref results).ResultIsEverythingOk)
                    {
                        PResToJobMgr_ResultSecs.EntireResult_Obj.ResMsg = String.Format("GB_SAPJobObj_RunConnector:{0}", CLAs_Obj.ConectorCheckOutAction_Enum.ToString());
                        PResToJobMgr_ResultSecs.EntireResult_Obj.ResCode = "003";
                        goto DoLast;
                    }
                }

                /* GB_SAPJobProcess9:Eval: */
                JobManager.CmdTools.Controller.Tools.Pause("-- #Step: Evaluate Result CO");
                // First CO evaluation, run for every sub-action. Objects whose CO code is not "0"
                // are set to DoStop here, and every later evaluation in this run skips them.
                if (!GB_SAPJobProcessEval(ref results, GB_SAPJobProcessEval_what.P1CO).ResultIsEverythingOk)
                {
                    PResToJobMgr_ResultSecs.EntireResult_Obj.ResMsg = String.Format("GB_SAPJobProcess9:Eval:{0}", GB_SAPJobProcessEval_what.P1CO.ToString());
                    PResToJobMgr_ResultSecs.EntireResult_Obj.ResCode = "004";
                    goto DoLast;
                }

                // Vari1 extracts CB1 without component loading and CB2 with it, then compares the
                // two. With CLAGlobal.Instance.Test set only the compare runs, working on whatever
                // CB1 and CB2 results are already present.
                if (VALSALOR.Tools.Extensions.Extensions_Enum.JFEqualsAnyOf(CLAs_Obj.SubAction_Enum, CLAs_cls.SubAction_Enums.GB_SAPNxCBProcessVari1))
                {
                    /* Extract CB Data from NX-Part-CB1/CB2 */
                    if (CLAGlobal.Instance.Test == false)
                    {
                        /* kein Verifikation von Daten:loadComp:NO */
                        Tools.GB_SAPJobProcessNxCheckBoxActionStart("CB-Step1",
                                                                    "CB1 loadComp:NO",
                                                                    RfJobFile_Org.P02_PNone_DP,
                                                                    GB_SAP0XJobCheckOutLockXX_Used,
                                                                    CLAs_Obj.CBConfig12Xml,
                                                                    Tools_cls.CBVer_enum.Ver1,
                                                                    Tools_cls.NXVer_enum.NXVer2,
                                                                    Tools_cls.CB_Action_enum.NxCB_Extract,
                                                                    Tools_cls.NXCB_ResData_pp_Enum.CB1,
                                                                    Tools_cls.UseLoadOpt_enum.LoadCompNo,
                                                                    true,
                                                                    true);

                        /* NX2+ Part laden mit set load_options=LoadCompYes NO_FMTC */
                        Tools.GB_SAPJobProcessNxCheckBoxActionStart("CB-Step2",
                                                                    "CB2 loadComp:YES",
                                                                    RfJobFile_Org.P02_PNone_DP,
                                                                    GB_SAP0XJobCheckOutLockXX_Used,
                                                                    CLAs_Obj.CBConfig12Xml,
                                                                    Tools_cls.CBVer_enum.Ver2,
                                                                    Tools_cls.NXVer_enum.NXVer2,
                                                                    Tools_cls.CB_Action_enum.NxCB_Extract,
                                                                    Tools_cls.NXCB_ResData_pp_Enum.CB2,
                                                                    Tools_cls.UseLoadOpt_enum.LoadCompYes,
                                                                    true,
                                                                    true);
                    }

                    /* Vergleiche Checkboxdaten */
                    Tools.GB_SAPJobProcessNxCheckBoxActionStart("CB-Step3",
                                                                "CBc1-2 Data",
                                                                RfJobFile_Org.P02_PNone_DP,
                                                                GB_SAP0XJobCheckOutLockXX_Used,
                                                                CLAs_Obj.CBConfig12Xml,
                                                                Tools_cls.CBVer_enum.Ver2,
                                                                Tools_cls.NXVer_enum.NXVer2,
                                                                Tools_cls.CB_Action_enum.CB_Compare,
                                                                Tools_cls.NXCB_ResData_pp_Enum.CBc12,
                                                                Tools_cls.UseLoadOpt_enum.NotUsed,
                                                                true,
                                                                true);
                }

                // Vari4 runs the same three CB steps, also when Test is set, and evaluates CBc1-2
                // at once. A failed compare moves the part from its Rf02 RfNONE path to the
                // DoNotRefile path before the Rf step below runs.
                if (VALSALOR.Tools.Extensions.Extensions_Enum.JFEqualsAnyOf(CLAs_Obj.SubAction_Enum, CLAs_cls.SubAction_Enums.GB_SAPRefileWithNxCBProcessVari4))
                {
                    /* ##CB-(Step1+2+3) ProcessVari4 Step 1 */
                    Tools.GB_SAPJobProcessNxCheckBoxActionStart("CB-Step1",
                                                                "CB1 loadComp:NO",
                                                                RfJobFile_Org.P02_PNone_DP,
                                                                GB_SAP0XJobCheckOutLockXX_Used,
                                                                CLAs_Obj.CBConfig12Xml,
                                                                Tools_cls.CBVer_enum.Ver1,
                                                                Tools_cls.NXVer_enum.NXVer2,
                                                                Tools_cls.CB_Action_enum.NxCB_Extract,
                                                                Tools_cls.NXCB_ResData_pp_Enum.CB1,
                                                                Tools_cls.UseLoadOpt_enum.LoadCompNo,
                                                                true,
                                                                true);

                    /* NX2+ Part laden mit set load_options=LoadCompYes NO_FMTC ProcessVari4 Step 2 */
                    Tools.GB_SAPJobProcessNxCheckBoxActionStart("CB-Step2",
                                                                "CB2 loadComp:YES",
                                                                RfJobFile_Org.P02_PNone_DP,
                                                                GB_SAP0XJobCheckOutLockXX_Used,
                                                                CLAs_Obj.CBConfig12Xml,
                                                                Tools_cls.CBVer_enum.Ver2,
                                                                Tools_cls.NXVer_enum.NXVer2,
                                                                Tools_cls.CB_Action_enum.NxCB_Extract,
                                                                Tools_cls.NXCB_ResData_pp_Enum.CB2,
                                                                Tools_cls.UseLoadOpt_enum.LoadCompYes,
                                                                true,
                                                                true);


                    /* ##CB-(Step1+2+3)  ProcessVari4 Step 3   */
                    Tools.GB_SAPJobProcessNxCheckBoxActionStart("CB-Step3",
                                                                "CBc1-2 Data",
                                                                RfJobFile_Org.P02_PNone_DP,
                                                                GB_SAP0XJobCheckOutLockXX_Used,
                                                                CLAs_Obj.CBConfig12Xml,
                                                                Tools_cls.CBVer_enum.Ver2,
                                                                Tools_cls.NXVer_enum.NXVer2,
                                                                Tools_cls.CB_Action_enum.CB_Compare,
                                                                Tools_cls.NXCB_ResData_pp_Enum.CBc12,
                                                                Tools_cls.UseLoadOpt_enum.NotUsed,
                                                                true,
                                                                true);

                    if (!GB_SAPJobProcessEval(ref results, GB_SAPJobProcessEval_what.P2CBc12).ResultIsEverythingOk)
                    {
                        PResToJobMgr_ResultSecs.EntireResult_Obj.ResMsg = String.Format("GB_SAPJobProcess9:Eval:{0}", GB_SAPJobProcessEval_what.P2CBc12.ToString());
                        PResToJobMgr_ResultSecs.EntireResult_Obj.ResCode = "010";
                        goto DoLast;
                    }
                }

                /* Refile Each Object/Part */
                if (VALSALOR.Tools.Extensions.Extensions_Enum.JFEqualsAnyOf(CLAs_Obj.SubAction_Enum, CLAs_cls.SubAction_Enums.GB_SAPRefileWithNxCBProcessVari4, CLAs_cls.SubAction_Enums.GB_SAPRefileProcessVari6))
                {
                    // Vari4 and Vari6 run the external Rf program once over the whole P02 folder,
                    // not once per part. A result that is not everything-ok ends the run with
                    // "005".
                    JobManager.CmdTools.Controller.Tools.Pause("-- #Step: Update Data in RfJobFile_Org.Rf02_Parts_RfNONE_DP");
                    if (!GB_SAPJobProcess3RunRfviaFromToDir().ResultIsEverythingOk)
                    {
                        PResToJobMgr_ResultSecs.EntireResult_Obj.ResMsg = String.Format("GB_SAPJobProcess3:RunRfviaFromToDir");
                        PResToJobMgr_ResultSecs.EntireResult_Obj.ResCode = "005";
                        goto DoLast;
                    }
                }

                /* CB3 and CBc2-3 on refiled parts in P03 */
                if (VALSALOR.Tools.Extensions.Extensions_Enum.JFEqualsAnyOf(CLAs_Obj.SubAction_Enum, CLAs_cls.SubAction_Enums.GB_SAPRefileWithNxCBProcessVari4))
                {
                    // CB3 and the CB2/CB3 compare run on the refiled parts in P03_PDone_DP and use
                    // GB_SAP01JobCheckOutLockYES. Without CBConfig23Xml both sections are reset
                    // with "0" instead.
                    if (String.Compare(CLAs_Obj.CBConfig23Xml, "", false) != 0)
                    {
                        Tools.GB_SAPJobProcessNxCheckBoxActionStart("CB-ProcessVari4-Step5",
                                                                    "CB3 loadComp:YES",
                                                                    RfJobFile_Org.P03_PDone_DP,
                                                                    GB_SAP01JobCheckOutLockYES,
                                                                    CLAs_Obj.CBConfig23Xml,
                                                                    Tools_cls.CBVer_enum.Ver2,
                                                                    Tools_cls.NXVer_enum.NXVer2,
                                                                    Tools_cls.CB_Action_enum.NxCB_Extract,
                                                                    Tools_cls.NXCB_ResData_pp_Enum.CB3,
                                                                    Tools_cls.UseLoadOpt_enum.LoadCompYes,
                                                                    true,
                                                                    true);

                        Tools.GB_SAPJobProcessNxCheckBoxActionStart("CB-ProcessVari4-Step6",
                                                                    "CBc2-3 Data",
                                                                    RfJobFile_Org.P03_PDone_DP,
                                                                    GB_SAP01JobCheckOutLockYES,
                                                                    CLAs_Obj.CBConfig23Xml,
                                                                    Tools_cls.CBVer_enum.Ver2,
                                                                    Tools_cls.NXVer_enum.NXVer2,
                                                                    Tools_cls.CB_Action_enum.CB_Compare,
                                                                    Tools_cls.NXCB_ResData_pp_Enum.CBc23,
                                                                    Tools_cls.UseLoadOpt_enum.NotUsed,
                                                                    true,
                                                                    true);
                    }
                    else
                    {
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, "CB3 CBc2-3 np", "because -CBConfig23Xml is not set");
                        RSec40_CB3.ResetToDefaultValues("0");
                        RSec40_CBc23.ResetToDefaultValues("0");
                    }
                }

                // For Vari4 the second evaluation includes P5gC, which builds and writes the
                // checkin and unlock job files tested below. Vari1 re-evaluates only CO and the
                // CBc1-2 compare, and Vari6 has no evaluation at this point.
                if (CLAs_Obj.SubAction_Enum == CLAs_cls.SubAction_Enums.GB_SAPRefileWithNxCBProcessVari4)
                {
                    JobManager.CmdTools.Controller.Tools.Pause("-- #Step: Evaluate Result CO + CB + Rf + Cr.CheckIn-Unlog SAPJob");
                    if (!GB_SAPJobProcessEval(ref results, GB_SAPJobProcessEval_what.P1CO, GB_SAPJobProcessEval_what.P2CBc12, GB_SAPJobProcessEval_what.P3Rf, GB_SAPJobProcessEval_what.P4CBc23, GB_SAPJobProcessEval_what.P5gC).ResultIsEverythingOk)
                    {
                        PResToJobMgr_ResultSecs.EntireResult_Obj.ResMsg = "GB_SAPJobProcess9:Eval:P1CO+P2CBc+P3Rf+P4CBc+P5gC";
                        PResToJobMgr_ResultSecs.EntireResult_Obj.ResCode = "006";
                        goto DoLast;
                    }
                }
                else if (VALSALOR.Tools.Extensions.Extensions_Enum.JFEqualsAnyOf(CLAs_Obj.SubAction_Enum, CLAs_cls.SubAction_Enums.GB_SAPNxCBProcessVari1))
                {
                    JobManager.CmdTools.Controller.Tools.Pause("-- #Step: Evaluate Result CO + P2CBc12");
                    if (!GB_SAPJobProcessEval(ref results, GB_SAPJobProcessEval_what.P1CO, GB_SAPJobProcessEval_what.P2CBc12).ResultIsEverythingOk)
                    {
                        PResToJobMgr_ResultSecs.EntireResult_Obj.ResMsg = "GB_SAPJobProcess9:Eval:P1CO+P3Rf+P4gC";
                        PResToJobMgr_ResultSecs.EntireResult_Obj.ResCode = "006";
                        goto DoLast;
                    }
                }

                /* JobManager/SAP-CheckIn */
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "#Step", "CheckIn NX Data into SAP required: ", false);
                // The checkin job runs only if its process file exists. Within Run only the Vari4
                // P5gC evaluation writes that file, and only when the list has entries. The job
                // object goes through a local by ref and is assigned back, so the run call's
                // changes stay on the field.
                if (System.IO.File.Exists(GB_SAP11JobCheckInResult.Params.JobProcessFile_DPNE))
                {
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "YES");
                    tJobObj = GB_SAP11JobCheckInResult;
                    tRunRes = Tools.GB_SAPJobObj_RunConnector(ref tJobObj, ref results);
                    GB_SAP11JobCheckInResult = tJobObj;
                    if (!tRunRes.ResultIsEverythingOk)
                    {
                        PResToJobMgr_ResultSecs.EntireResult_Obj.ResMsg = String.Format("GB_SAPJobObj_RunConnector:GB_SAP10JobCheckIn");
                        PResToJobMgr_ResultSecs.EntireResult_Obj.ResCode = "007";
                        goto DoLast;
                    }
                }
                else
                {
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "NO");
                }

                /* JobManager/SAP-Unlock */
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "#Step", "Unlog NX Data in SAP required: ", false);
                // The unlock job follows the same rule; its file holds the objects whose
                // ProcessResultCode was not "0" at the P5gC step.
                if (System.IO.File.Exists(GB_SAP21JobUnlockResult.Params.JobProcessFile_DPNE))
                {
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "YES");
                    tJobObj = GB_SAP21JobUnlockResult;
                    tRunRes = Tools.GB_SAPJobObj_RunConnector(ref tJobObj, ref results);
                    GB_SAP21JobUnlockResult = tJobObj;
                    if (!tRunRes.ResultIsEverythingOk)
                    {
                        PResToJobMgr_ResultSecs.EntireResult_Obj.ResMsg = String.Format("GB_SAPJobObj_RunConnector:GB_SAP21JobUnlock");
                        PResToJobMgr_ResultSecs.EntireResult_Obj.ResCode = "008";
                        goto DoLast;
                    }
                }
                else
                {
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "NO");
                }


                // The final evaluation with P6CI reads the checkin and unlock results back into
                // each object's CI section. Vari4 repeats all earlier parts, Vari6 only CO and Rf,
                // and Vari1 ends without this step.
                if (CLAs_Obj.SubAction_Enum == CLAs_cls.SubAction_Enums.GB_SAPRefileWithNxCBProcessVari4)
                {
                    JobManager.CmdTools.Controller.Tools.Pause("-- #Step: Evaluate Result CO + CB + RF + CI-Unlock");
                    if (!GB_SAPJobProcessEval(ref results, GB_SAPJobProcessEval_what.P1CO, GB_SAPJobProcessEval_what.P2CBc12, GB_SAPJobProcessEval_what.P3Rf, GB_SAPJobProcessEval_what.P4CBc23, GB_SAPJobProcessEval_what.P6CI).ResultIsEverythingOk)
                    {
                        PResToJobMgr_ResultSecs.EntireResult_Obj.ResMsg = "GB_SAPJobProcess9:Eval:P1CO+P2CBc+P3Rf";
                        PResToJobMgr_ResultSecs.EntireResult_Obj.ResCode = "009";
                        goto DoLast;
                    }
                }
                else if (VALSALOR.Tools.Extensions.Extensions_Enum.JFEqualsAnyOf(CLAs_Obj.SubAction_Enum, CLAs_cls.SubAction_Enums.GB_SAPRefileProcessVari6))
                {
                    JobManager.CmdTools.Controller.Tools.Pause("-- #Step: Evaluate Result CO + RF + CI-Unlock");
                    if (!GB_SAPJobProcessEval(ref results, GB_SAPJobProcessEval_what.P1CO, GB_SAPJobProcessEval_what.P3Rf, GB_SAPJobProcessEval_what.P6CI).ResultIsEverythingOk)
                    {
                        PResToJobMgr_ResultSecs.EntireResult_Obj.ResMsg = "GB_SAPJobProcess9:Eval:P1CO+P3Rf+P5CI";
                        PResToJobMgr_ResultSecs.EntireResult_Obj.ResCode = "009";
                        goto DoLast;
                    }
                }

                // Reached after the last step and after every failure jump. Only objects whose
                // ProcessResultCode is still empty take the totals of PResToJobMgr_ResultSecs;
                // objects already filled by an evaluation keep their own code and message.
                DoLast:

                /* Übernehme JobObj-Result in JobMgr_Result . */
                foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls tObjectItem in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    VALSALOR.PlmJobManager.JobServer.ObjectData_cls tObject = tObjectItem;

                    if (string.Compare(tObject.ProcessData_Obj.ProcessResultCode, "", false) == 0)
                    {
                        tObject.ProcessData_Obj.ProcessResultMsg = PResToJobMgr_ResultSecs.EntireResMsg(false);
                        tObject.ProcessData_Obj.ProcessResultCode = PResToJobMgr_ResultSecs.EntireResCodes(false, ':');
                    }

                    // The state column and the interpreted state are set on every object,
                    // including those a step already filled.
                    tObject.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                    tObject.ObjectProcStateColStatusCur = JobManager.CmdTools.Controller.Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref tObject, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);

                    tObject.ProcessData_Obj.ProcessOnComputer = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessOnComputer;


                    // The command line, the result link and both times are filled only where they
                    // are still empty or equal to JF_DateReset. The start time comes from the
                    // job's ProcessEntireTimeStart and the end time is the current time.
                    if (String.Compare(tObject.ProcessData_Obj.ProcessCMDLine, "", false) == 0)
                    {
                        tObject.ProcessData_Obj.ProcessCMDLine = CLAs_Obj.CLAs_RfnObj.RfParam;
                    }
                    if (String.Compare(tObject.ProcessData_Obj.ProcessResultLink, "", false) == 0)
                    {
                        tObject.ProcessData_Obj.ProcessResultLink = JobManager.CmdTools.Controller.Tools.JobLog_lnkGen(RfJobFile_Org.Rf10_RefileLog_DPNE);
                    }
                    /* Set endtime if not set already */
                    if (DateTime.Compare(tObject.ProcessData_Obj.ProcessTimeEnd, VALSALOR.Tools.JF_ToolsFile.JF_DateReset) == 0) // "1/1/0001 12:00:00 AM"
                    {
                        tObject.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
                    }
                    /* Set starttime if not set already */
                    if (DateTime.Compare(tObject.ProcessData_Obj.ProcessTimeStart, VALSALOR.Tools.JF_ToolsFile.JF_DateReset) == 0)
                    {
                        tObject.ProcessData_Obj.ProcessTimeStart = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeStart;
                    }
                }
                // The job end time is set after every object, so it is never earlier than any
                // object's end time set above.
                CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;

                // results is replaced by the write result, so the step returns gathered in results
                // above are not what Run returns.
                results = CLAGlobal.Instance.JobData2Result_Write((System.Text.Encoding)null);
            }
            catch (Exception ex)
            {
                results.Ex = ex;
            }
            return results;
        }
        // - - - - - - - - - - - Sub GB_SAPJobProcess9:Eval:
        private VALSALOR.Tools.JF_Return_cls GB_SAPJobProcessEval(ref VALSALOR.Tools.JF_Return_cls Return_Obj_pr, params GB_SAPJobProcessEval_what[] GB_SAPJobProcessEvals_what_p)
        {
            // Evaluates every object of CLAGlobal.Instance.JobData1ToProcess for the parts named
            // in the params list and writes the results into each object's ProcessData_Obj. The CB
            // packages below are read from their XML files the first time a step needs them and
            // are kept for the rest of this call, so all objects share one read. Return_Obj_pr is
            // created when null, receives the CO result read and is returned.
            VALSALOR.Tools.JF_FileDef_cls tPartFilesInDir_FileDef_Obj = null;
            VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls CB_ObjectDataSet_P02_Obj = null;
            VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls CB_ObjectDataSet_P03_Obj = null;
            VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls CB_ObjectDataSet_P04_Obj = null;
            VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls CB_ObjectDataSet_P05_Obj = null;
            VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls CB_ObjectDataSet_Cb12_Obj = null;
            GB_SAPJobMgr.JobObjects.JobObj tJobObj;

            if (RefileTools_Obj == null)
                RefileTools_Obj = new RefileTools_cls();

            if (Return_Obj_pr == null)
                Return_Obj_pr = new VALSALOR.Tools.JF_Return_cls();

            // The CO result file is read again on every call. With P6CI the checkin and unlock
            // result files are read too, each into its own ReadRes holder, and the objects are
            // assigned back to the fields.
            tJobObj = GB_SAP0XJobCheckOutLockXX_Used;
            Tools.GB_SAPJobObj_ReadFromJobResultFile(ref tJobObj, Return_Obj_pr);
            if (VALSALOR.Tools.Extensions.Extensions_Enum.JFEqualsAnyOf(GB_SAPJobProcessEval_what.P6CI, GB_SAPJobProcessEvals_what_p))
            {
                tJobObj = GB_SAP11JobCheckInResult;
                Tools.GB_SAPJobObj_ReadFromJobResultFile(ref tJobObj, GB_SAP11JobCheckIn_ReadRes);
                GB_SAP11JobCheckInResult = tJobObj;
                tJobObj = GB_SAP21JobUnlockResult;
                Tools.GB_SAPJobObj_ReadFromJobResultFile(ref tJobObj, GB_SAP21JobUnlock_ReadRes);
                GB_SAP21JobUnlockResult = tJobObj;
            }

            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls tObjectDataItem in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                VALSALOR.PlmJobManager.JobServer.ObjectData_cls JobData1_ObjectData_Obj = tObjectDataItem;
                // Reset per object: every section starts fresh, so an object's code and message
                // are built from its own data only.
                ResultSecs_Obj_ResetToDefaultValues();

                /* Search for JobData-Object in GB_SAPJob.GB_SAPJob_Objects */
                if (JobData1_ObjectData_Obj.ProcessData_Obj.ProcessControl != VALSALOR.PlmJobManager.JobServer.ObjectProcessData_cls.ProcessControl_enum.DoStop)
                {
                    // With no job data in the CO job for this object, the CO section gets an error
                    // message and none of the parts below runs for it.
                    GB_SAPJobMgr.JobObjects.JobData_cls tJobProcessObject = Tools.SAPJobData_FindFor_ObjectDataSet(GB_SAP0XJobCheckOutLockXX_Used, JobData1_ObjectData_Obj);
                    if (tJobProcessObject == null)
                    {
                        /* This job/part no longer on CO-list */
                        {
                            var withBlock = RSec10_CO;
                            withBlock.ResCode += "1";
                            withBlock.ResMsg = "ERR:CO.Process no JobMgr-SAP RefData found";
                        }
                    }
                    else
                    {
                        // P1CO takes the CO code from DIS.SAPResult. Code "0" with no part file
                        // found becomes "90" unless Test is set. Any other code keeps the
                        // connector message, and when the part file exists and deleting it
                        // succeeds, "//CO:END with ERROR->NX.prt:deleted" is appended.
                        if (VALSALOR.Tools.Extensions.Extensions_Enum.JFEqualsAnyOf(GB_SAPJobProcessEval_what.P1CO, GB_SAPJobProcessEvals_what_p))
                        {
                            /*#Region " - - - Collect Process Data - - - "*/
                            tJobObj = GB_SAP0XJobCheckOutLockXX_Used;
                            tPartFilesInDir_FileDef_Obj = Tools.GB_SAPJobMgr_NXPartSearchInCO_DP(ref tPartFilesInDir_FileDef_Obj, ref tJobObj, tJobProcessObject);
                            RSec10_CO.ResCode = tJobProcessObject.DIS.SAPResult.ResultCode;
                            if (String.Compare(tJobProcessObject.DIS.SAPResult.ResultCode, "0", false) == 0)
                            {
                                RSec10_CO.ResCode = tJobProcessObject.DIS.SAPResult.ResultCode;
                                RSec10_CO.ResMsg = "OK";

                                if ((!tPartFilesInDir_FileDef_Obj.File_Exists) & CLAGlobal.Instance.Test == false)
                                {
                                    RSec10_CO.ResCode = "90";
                                    RSec10_CO.ResMsg = "ERR:CO:OK but NX.prt fnf";

                                }
                            }
                            else
                            {
                                RSec10_CO.ResMsg = String.Format("{0}", tJobProcessObject.DIS.SAPResult.ResultMsg).Trim();
                                if (tPartFilesInDir_FileDef_Obj.File_Exists && VALSALOR.Tools.JF_ToolsFile.FileDelete(tPartFilesInDir_FileDef_Obj.File_DPNE))
                                {
                                    RSec10_CO.ResMsg += "//CO:END with ERROR->NX.prt:deleted";
                                }
                            }


                            // Any CO code other than "0" stops the object. It is set to DoStop,
                            // ResultSecs_ResetAllToResCode is called with "0" and the CO section,
                            // a CO code of "2" is turned into "0", and the totals are written
                            // before continue skips the remaining parts. Example: CO code "90"
                            // stays "90" and the object stops; code "2" also stops it, but CO then
                            // reports "0".
                            if (String.Compare(RSec10_CO.ResCode, "0", false) != 0)
                            {
                                JobData1_ObjectData_Obj.ProcessData_Obj.ProcessControl = VALSALOR.PlmJobManager.JobServer.ObjectProcessData_cls.ProcessControl_enum.DoStop;
                                string tResCode = "0";
                                PResToJobMgr_ResultSecs.ResultSecs_ResetAllToResCode(ref tResCode, RSec10_CO);
                                if (String.Compare(RSec10_CO.ResCode, "2", false) == 0)
                                {
                                    RSec10_CO.ResCode = "0";
                                }
                                JobData1_ObjectData_Obj.ProcessData_Obj.ProcessResultMsg = PResToJobMgr_ResultSecs.EntireResMsg(false);
                                JobData1_ObjectData_Obj.ProcessData_Obj.ProcessResultExtendedData = PResExtendedData_ResultSecs.EntireResMsgExt(false);
                                JobData1_ObjectData_Obj.ProcessData_Obj.ProcessResultCode = PResToJobMgr_ResultSecs.EntireResCodes(true, '-');
                                continue;
                            }
                        }


                        /*#Region " P03 Analyse the NX/Rf-"ProcessLog" for ObjectDS_Obj "*/
                        if (VALSALOR.Tools.Extensions.Extensions_Enum.JFEqualsAnyOf(GB_SAPJobProcessEval_what.P3Rf, GB_SAPJobProcessEvals_what_p))
                        {
                            VALSALOR.Tools.JF_Return_cls tempRes1_rr = null;

                            string tempRf10_RefileLog_DP = JobManager.CmdTools.Custom.GB.Globals.RfResultEvalCustom_MxGB_Get_CB_Archiv_DP(JobData1_ObjectData_Obj);
                            string File_DP = JobData1_ObjectData_Obj.ObjectName;
                            RefileTools_cls.Rf_Convert_branelor_Res_cls tempRfBranelorRes_Obj = new RefileTools_cls.Rf_Convert_branelor_Res_cls();

                            CLAGlobal.Instance.RfLog_fp_Obj.FileDef.File_DPNE = RfJobFile_Org.Rf10_RefileLog_DPNE;
                            CLAGlobal.Instance.RfBRANELORLog_fp_Obj.FileDef.File_DPNE = RfJobFile_Org.Rf11_RefileBranelorLog_DPNE;
                            GlobalTools_OS.Files.Exist("RfLog", CLAGlobal.Instance.RfLog_fp_Obj.FileDef.File_DPNE, ref tempRes1_rr, JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose);
                            if (String.Compare(RSec30_RF.ResMsg, "UNK", false) == 0)
                            {
                                RefileTools_Obj.RfNativ_ResultEval_For_Object(ref JobData1_ObjectData_Obj, CLAGlobal.Instance.RfLog_fp_Obj, CLAGlobal.Instance.RfBRANELORLog_fp_Obj, RfJobFile_Org.P03_PDone_DP, RfJobFile_Org.P02_PNone_DP, tempRf10_RefileLog_DP, File_DP, ref tempRfBranelorRes_Obj, ref RSec30_RF);

                                if (String.Compare(RSec30_RF.ResCode, "RF-100", false) == 0)
                                {
                                    /* dieser  ResCode kann übersprungen werden den Inhalt übernehme ich */
                                    RSec30_RF.ResCode = "0";
                                }

                                tempRes1_rr = null;
                                GlobalTools_OS.Files.Exist("Rf NX.prt", JobData1_ObjectData_Obj.ObjectFs_DPNE, ref tempRes1_rr, JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose);

                                // ObjectFs_DPNE_Find takes the path by ref, so it goes through a
                                // local and is written back to the object. The refiled part is
                                // searched in P03_PDone_DP by its file name.
                                string tObjectFs_DPNE = JobData1_ObjectData_Obj.ObjectFs_DPNE;
                                bool tObjectFsFound = Tools.ObjectFs_DPNE_Find(ref tObjectFs_DPNE, RfJobFile_Org.P03_PDone_DP, JobData1_ObjectData_Obj.ObjectFs_NE);
                                JobData1_ObjectData_Obj.ObjectFs_DPNE = tObjectFs_DPNE;
                                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Refiled part ff", tObjectFsFound.ToString());

                                /* Read only if NX File Exists */
                                tObjectFs_DPNE = JobData1_ObjectData_Obj.ObjectFs_DPNE;
                                tObjectFsFound = Tools.ObjectFs_DPNE_Find(ref tObjectFs_DPNE, RfJobFile_Org.P03_PDone_DP, JobData1_ObjectData_Obj.ObjectFs_NE);
                                JobData1_ObjectData_Obj.ObjectFs_DPNE = tObjectFs_DPNE;
                                // Byte statistics: "before" is the size of the same file name in
                                // P02_PNone_DP and "after" is the size of the refiled file. The
                                // difference is checked, so an overflow throws. Example: 1000
                                // bytes before and 1250 after give "1000", "1250" and "250"; a
                                // file that shrank gives a negative difference.
                                if (tObjectFsFound)
                                {
                                    /* - - - - - Just a information - - - */
                                    VALSALOR.Tools.JF_FileDef_cls File_RfIn_Org_FileDef_Obj = new VALSALOR.Tools.JF_FileDef_cls(System.IO.Path.Combine(RfJobFile_Org.P02_PNone_DP, JobData1_ObjectData_Obj.ObjectFs_NE));
                                    VALSALOR.Tools.JF_FileDef_cls File_RfOut_Org_FileDef_Obj = new VALSALOR.Tools.JF_FileDef_cls(JobData1_ObjectData_Obj.ObjectFs_DPNE);
                                    RSec31_EvalByteBefor = PResExtendedData_ResultSecs.AddNewResultSection("ByteBeforRf", "-", "UNK", false);
                                    RSec32_EvalByteAfter = PResExtendedData_ResultSecs.AddNewResultSection("ByteAfterRf", "-", "UNK", false);
                                    RSec33_EvalByteDif = PResExtendedData_ResultSecs.AddNewResultSection("ByteDifRf", "-", "UNK", false);

                                    RSec31_EvalByteBefor.ResMsg = File_RfIn_Org_FileDef_Obj.SizeInByte.ToString();
                                    RSec32_EvalByteAfter.ResMsg = File_RfOut_Org_FileDef_Obj.SizeInByte.ToString();
                                    RSec33_EvalByteDif.ResMsg = checked(File_RfOut_Org_FileDef_Obj.SizeInByte - File_RfIn_Org_FileDef_Obj.SizeInByte).ToString();
                                }
                                else
                                {
                                    // When no refiled part is found and Test is not set, an Rf
                                    // code of "0" turns into "21" and ",ERR:fnf" is appended, so a
                                    // success with no output file is reported as an error.
                                    if (String.Compare(RSec30_RF.ResCode, "0", false) == 0 & CLAGlobal.Instance.Test == false)
                                    {
                                        RSec30_RF.ResCode = "21";
                                        RSec30_RF.ResMsg += ",ERR:fnf";
                                    }
                                }
                            }

                            /* Der Moment wo Eval/Result Rf in Objektdaten übernommen wird ( ProcessData_Obj.ProcessResultMsg ) */
                            JobData1_ObjectData_Obj.ProcessData_Obj.ProcessResultLink = JobManager.CmdTools.Controller.Tools.JobLog_lnkGen(RfJobFile_Org.Rf10_RefileLog_DPNE);
                        }

                        /*#End Region*/


                        /*#Region " - - - P2CBc12 Compare CB1 CB2 = CBc12 - - - "*/
                        if (VALSALOR.Tools.Extensions.Extensions_Enum.JFEqualsAnyOf(GB_SAPJobProcessEval_what.P2CBc12, GB_SAPJobProcessEvals_what_p))
                        {
                            // P2CBc12 reads the CB1, CB2 and CBc12 result packages once per call;
                            // the null checks keep the copies already read. Each section takes its
                            // text from this object's entry between a key such as "[PL:" and "]".
                            // doDeleteCBFiles collects whether any section failed.
                            bool doDeleteCBFiles = false;
                            {
                                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, "Evaluate CBc1-2", Tools.RfResultEvalCustom_GBSAP_Get_Part_N(JobData1_ObjectData_Obj));

                                string tempStringDP;

                                tempStringDP = Tools.NxCB_Process_DP(Tools_cls.NXCB_ResData_pp_Enum.CB1, Tools_cls.UseLoadOpt_enum.LoadCompNo);
                                if (CB_ObjectDataSet_P02_Obj == null)
                                {
                                    /* Array als JobMgr-ObjectDataSet */
                                    CB_ObjectDataSet_P02_Obj = VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.ReadFromXml(tempStringDP, VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                                }
                                tempStringDP = Tools.NxCB_Process_DP(Tools_cls.NXCB_ResData_pp_Enum.CB2, Tools_cls.UseLoadOpt_enum.LoadCompYes);
                                if (CB_ObjectDataSet_P03_Obj == null)
                                {
                                    /* Array als JobMgr-ObjectDataSet */
                                    CB_ObjectDataSet_P03_Obj = VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.ReadFromXml(tempStringDP, VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                                }
                                tempStringDP = Tools.NxCB_Process_DP(Tools_cls.NXCB_ResData_pp_Enum.CBc12, Tools_cls.UseLoadOpt_enum.NotUsed);
                                if (CB_ObjectDataSet_Cb12_Obj == null)
                                {
                                    /* Array als JobMgr-ObjectDataSet */
                                    CB_ObjectDataSet_Cb12_Obj = VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.ReadFromXml(tempStringDP, VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                                }

                                CBComp_EvalDetailResult(CB_ObjectDataSet_P02_Obj, ref RSec20_CB1, "[PL:", "]", ref JobData1_ObjectData_Obj, ref doDeleteCBFiles);
                                CBComp_EvalDetailResult(CB_ObjectDataSet_P02_Obj, ref RSec20_CB1_NxSyslog, "[NX.Syslog:", "]", ref JobData1_ObjectData_Obj, ref doDeleteCBFiles);
                                // If the "[NX.Syslog:" key yields "np", the "[NX.Syslog.END:" key
                                // is tried next on the same package.
                                if (String.Compare(RSec20_CB1_NxSyslog.ResMsg, "np", false) == 0)
                                {
                                    CBComp_EvalDetailResult(CB_ObjectDataSet_P02_Obj, ref RSec20_CB1_NxSyslog, "[NX.Syslog.END:", "]", ref JobData1_ObjectData_Obj, ref doDeleteCBFiles);
                                }
                                CBComp_EvalDetailResult(CB_ObjectDataSet_P03_Obj, ref RSec20_CB2, "[PL:", "]", ref JobData1_ObjectData_Obj, ref doDeleteCBFiles);
                                CBComp_EvalDetailResult(CB_ObjectDataSet_P03_Obj, ref RSec20_CB2_NxSyslog, "[NX.Syslog:", "]", ref JobData1_ObjectData_Obj, ref doDeleteCBFiles);
                                if (String.Compare(RSec20_CB2_NxSyslog.ResMsg, "np", false) == 0)
                                {
                                    CBComp_EvalDetailResult(CB_ObjectDataSet_P03_Obj, ref RSec20_CB2_NxSyslog, "[NX.Syslog.END:", "]", ref JobData1_ObjectData_Obj, ref doDeleteCBFiles);
                                }
                                CBComp_EvalDetailResult(CB_ObjectDataSet_Cb12_Obj, ref RSec20_CBc12, "[AS:", "]", ref JobData1_ObjectData_Obj, ref doDeleteCBFiles);


                                /* Der Moment wo Eval/Result CBc1-2 in Objektdaten übernommen wird ( ProcessData_Obj.ProcessResultMsg ) */
                                {
                                    // The object's result comes from CBc12_ResultSecs alone here.
                                    // The totals check further down can replace it when P3Rf is
                                    // also requested.
                                    JobData1_ObjectData_Obj.ProcessData_Obj.ProcessResultMsg = CBc12_ResultSecs.EntireResMsg(false);
                                    JobData1_ObjectData_Obj.ProcessData_Obj.ProcessResultHasWarning = CBc12_ResultSecs.EntireResHasWRN();
                                    JobData1_ObjectData_Obj.ProcessData_Obj.ProcessResultCode = CBc12_ResultSecs.EntireResCodes(false, ':');
                                    JobData1_ObjectData_Obj.ProcessData_Obj.ProcessResultLink = RSec20_CBc12.ResLink;
                                    // An OK compare, with or without warnings, only prints. A
                                    // failed compare moves the part from its Rf02 RfNONE path to
                                    // its Rf04 DoNotRefile path and sets the Rf message to
                                    // "Rf:NO".
                                    if (CBc12_ResultSecs.EntireResOK())
                                    {
                                        if (!CBc12_ResultSecs.EntireResHasWRN())
                                        {
                                            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "CBc1-2 OK", string.Format("{0}", JobData1_ObjectData_Obj.ProcessData_Obj.ProcessResultMsg));
                                        }
                                        else
                                        {
                                            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintWRN, "CBc1-2 OK but with WRN", string.Format("{0}", JobData1_ObjectData_Obj.ProcessData_Obj.ProcessResultMsg));
                                        }
                                    }
                                    else
                                    {
                                        /* Refile compare Error -> bring to Norefile */
                                        string tV_OldDp_txt = Tools.RfResultEvalCustom_GBSAP_GetPart_Rf02_RfNONE_DPNE(JobData1_ObjectData_Obj);
                                        string tV_NewDp_txt = Tools.RfResultEvalCustom_GBSAP_GetPart_Rf04_RfDoNotRefile_DPNE(JobData1_ObjectData_Obj);
                                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "CBc1-2 ERR", string.Format("{0}", JobData1_ObjectData_Obj.ProcessData_Obj.ProcessResultMsg));
                                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Move Part", VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(tV_OldDp_txt));
                                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "from (RfNone)", VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(tV_OldDp_txt));
                                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "to (DoNotRefile)", string.Format("{0}...", VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(tV_NewDp_txt)), false);
                                        // If the DoNotRefile file already exists, the source is
                                        // only deleted; otherwise it is moved. File errors are
                                        // caught without action, and OK or ERR is printed from
                                        // whether the target exists afterwards.
                                        try
                                        {
                                            if (System.IO.File.Exists(tV_NewDp_txt))
                                            {
                                                System.IO.File.Delete(tV_OldDp_txt);
                                            }
                                            else if (System.IO.File.Exists(tV_OldDp_txt))
                                            {
                                                System.IO.File.Move(tV_OldDp_txt, tV_NewDp_txt);
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        if (System.IO.File.Exists(tV_NewDp_txt))
                                        {
                                            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "OK");
                                        }
                                        else
                                        {
                                            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "ERR");
                                        }
                                        RSec30_RF.ResMsg = "Rf:NO";
                                    }
                                }
                            }
                        }
                        /*#End Region CBc1-2*/


                        /*#Region " - - - P4CBc23  Compare CB2 CB3 = CBc23 - - - "*/
                        if (VALSALOR.Tools.Extensions.Extensions_Enum.JFEqualsAnyOf(GB_SAPJobProcessEval_what.P4CBc23, GB_SAPJobProcessEvals_what_p))
                        {
                            // P4CBc23 uses the CB2 package (shared with P2CBc12 within one call),
                            // the CB3 package and the CBc23 package, and runs only when
                            // CBConfig23Xml is set. Otherwise CB3 and CBc2-3 are reset with "0",
                            // as Run does.
                            if (CLAs_Obj.CBConfig23Xml != "")                                                                               // -CBConfig23Xml
                            {
                                {
                                    bool tempDoDelCBFiles = false;

                                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, "Evaluate CBc2-3", Tools.RfResultEvalCustom_GBSAP_Get_Part_N(JobData1_ObjectData_Obj));

                                    string tempStringDP;

                                    tempStringDP = Tools.NxCB_Process_DP(Tools_cls.NXCB_ResData_pp_Enum.CB2, Tools_cls.UseLoadOpt_enum.LoadCompYes);
                                    if (CB_ObjectDataSet_P03_Obj == null)
                                    {
                                        /* Array als JobMgr-ObjectDataSet */
                                        CB_ObjectDataSet_P03_Obj = VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.ReadFromXml(tempStringDP, VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                                    }
                                    tempStringDP = Tools.NxCB_Process_DP(Tools_cls.NXCB_ResData_pp_Enum.CB3, Tools_cls.UseLoadOpt_enum.LoadCompYes);
                                    if (CB_ObjectDataSet_P04_Obj == null)
                                    {
                                        /* Array als JobMgr-ObjectDataSet */
                                        CB_ObjectDataSet_P04_Obj = VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.ReadFromXml(tempStringDP, VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                                    }
                                    tempStringDP = Tools.NxCB_Process_DP(Tools_cls.NXCB_ResData_pp_Enum.CBc23, Tools_cls.UseLoadOpt_enum.NotUsed);
                                    if (CB_ObjectDataSet_P05_Obj == null)
                                    {
                                        /* Array als JobMgr-ObjectDataSet */
                                        CB_ObjectDataSet_P05_Obj = VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.ReadFromXml(tempStringDP, VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                                    }

                                    CBComp_EvalDetailResult(CB_ObjectDataSet_P03_Obj, ref RSec20_CB2, "[PL:", "]", ref JobData1_ObjectData_Obj, ref tempDoDelCBFiles);
                                    CBComp_EvalDetailResult(CB_ObjectDataSet_P04_Obj, ref RSec40_CB3, "[PL:", "]", ref JobData1_ObjectData_Obj, ref tempDoDelCBFiles);
                                    CBComp_EvalDetailResult(CB_ObjectDataSet_P05_Obj, ref RSec40_CBc23, "[AS:", "]", ref JobData1_ObjectData_Obj, ref tempDoDelCBFiles);

                                    /* Der Moment wo Eval/Result CBc2-3 in Objektdaten übernommen wird ( ProcessData_Obj.ProcessResultMsg ) */
                                    JobData1_ObjectData_Obj.ProcessData_Obj.ProcessResultMsg = CBc23_ResultSecs.EntireResMsg(false);
                                    JobData1_ObjectData_Obj.ProcessData_Obj.ProcessResultHasWarning = CBc23_ResultSecs.EntireResHasWRN();
                                    JobData1_ObjectData_Obj.ProcessData_Obj.ProcessResultCode = CBc23_ResultSecs.EntireResCodes(false, ':');
                                    JobData1_ObjectData_Obj.ProcessData_Obj.ProcessResultLink = RSec40_CBc23.ResLink;

                                    // A failed CBc2-3 compare moves the part out of both places:
                                    // the RfNONE file to DoNotRefile and the refiled RfDONE file
                                    // to DoNotCheckIn, each only if it exists. OK is printed only
                                    // when the DoNotRefile file exists, so moving only the RfDONE
                                    // file still prints ERR.
                                    if (CBc23_ResultSecs.EntireResOK())
                                    {
                                        if (!CBc23_ResultSecs.EntireResHasWRN())
                                        {
                                            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "CBc2-3 OK", string.Format("{0}", JobData1_ObjectData_Obj.ProcessData_Obj.ProcessResultMsg));
                                        }
                                        else
                                        {
                                            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintWRN, "CBc2-3 OK but with WRN", string.Format("{0}", JobData1_ObjectData_Obj.ProcessData_Obj.ProcessResultMsg));
                                        }
                                    }
                                    else
                                    {
                                        /* Refile compare Error -> bring to Norefile */
                                        string tV_OldDp_rfNone_txt = Tools.RfResultEvalCustom_GBSAP_GetPart_Rf02_RfNONE_DPNE(JobData1_ObjectData_Obj);
                                        string tV_OldDp1_rfDone_txt = Tools.RfResultEvalCustom_GBSAP_GetPart_Rf03_RfDONE_DPNE(JobData1_ObjectData_Obj);
                                        string tV_NewDp_DoNotRefile_txt = Tools.RfResultEvalCustom_GBSAP_GetPart_Rf04_RfDoNotRefile_DPNE(JobData1_ObjectData_Obj);
                                        string tV_NewDp1_DoNotCheckIn_txt = Tools.RfResultEvalCustom_GBSAP_GetPart_Rf06_DoNotCheckIn_DPNE(JobData1_ObjectData_Obj);
                                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "CBc2-3 ERR", string.Format("{0}", JobData1_ObjectData_Obj.ProcessData_Obj.ProcessResultMsg));
                                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Move Part", VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(tV_OldDp_rfNone_txt));
                                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "from (RfNone)", VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(tV_OldDp_rfNone_txt));
                                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "to (DoNotRefile)", string.Format("{0}...DONE: ", VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(tV_NewDp_DoNotRefile_txt)), false);
                                        try
                                        {
                                            if (System.IO.File.Exists(tV_OldDp_rfNone_txt))
                                            {
                                                System.IO.File.Move(tV_OldDp_rfNone_txt, tV_NewDp_DoNotRefile_txt);
                                            }

                                            if (System.IO.File.Exists(tV_OldDp1_rfDone_txt))
                                            {
                                                /* Ci-Not */
                                                System.IO.File.Move(tV_OldDp1_rfDone_txt, tV_NewDp1_DoNotCheckIn_txt);
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        if (System.IO.File.Exists(tV_NewDp_DoNotRefile_txt))
                                        {
                                            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "OK");
                                        }
                                        else
                                        {
                                            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "ERR");
                                        }
                                    }
                                }
                            }
                            else
                            {
                                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, "CB3 CBc2-3 np", "because -CBConfig23Xml is not set");
                                RSec40_CB3.ResetToDefaultValues("0");
                                RSec40_CBc23.ResetToDefaultValues("0");
                            }
                        }
                        /*#End Region CBc2-3*/


                        /*#Region " - - - P6CI CheckIn-Eval - - - "*/
                        if (VALSALOR.Tools.Extensions.Extensions_Enum.JFEqualsAnyOf(GB_SAPJobProcessEval_what.P6CI, GB_SAPJobProcessEvals_what_p))
                        {
                            // P6CI fills the CI section from the checkin or unlock results. When
                            // CI is OK, RfNXcashUpdate is on and Test is not set, the checked-in
                            // file is copied over any file of the same name in the
                            // RfEnv_JobMgr_nRfNXcash_DP folder.
                            GB_SAPJobMgr.JobObjects.JobData_cls tempProcessResult;
                            tempProcessResult = ResultSec11_SAPChkInUnlogEvaluate(JobData1_ObjectData_Obj);
                            if (RSec50_CI.ResOk == true & CLAs_Obj.CLAs_RfnObj.RfNXcashUpdate == true & CLAGlobal.Instance.Test == false)
                            {
                                /* - - - Kopiere DS in Nxcash damit PartsStock immer auf dem neuesten Stand ist. */
                                if (tempProcessResult != null)
                                {
                                    /* Prüfe ob die Datei noch im CheckOut-Verz ist falls nein hole sie aus Done-Verz */
                                    string tempStringDP_oSrc;
                                    var tempPath = CLAs_Obj.CLAs_RfnObj.RfEnv_JobMgr_nRfNXcash_DP;
                                    string tempStringDP_oDst;

                                    {
                                        var withBlock = tempProcessResult.DIS;
                                        tempStringDP_oSrc = withBlock.checkin_DPNE;
                                        tempStringDP_oDst = System.IO.Path.Combine(tempPath, VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(tempStringDP_oSrc));
                                    }

                                    // If checkin_DPNE no longer exists, the same file name in
                                    // P03_PDone_DP is used as the source.
                                    if (!System.IO.File.Exists(tempStringDP_oSrc))
                                    {
                                        tempStringDP_oSrc = System.IO.Path.Combine(RfJobFile_Org.P03_PDone_DP, VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(tempStringDP_oSrc));
                                    }

                                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, String.Format("{0} from", "NXcashUp"), String.Format("{0,-30} to {1,-30} Result:", tempStringDP_oSrc, tempStringDP_oDst), false);
                                    // Copy errors are printed with their message and change no
                                    // result section.
                                    try
                                    {
                                        System.IO.File.Copy(tempStringDP_oSrc, tempStringDP_oDst, true);
                                        JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "OK");
                                    }
                                    catch (Exception ex)
                                    {
                                        JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, String.Format("Ex.Msg:{0}", ex.Message));
                                    }
                                }
                                else
                                {
                                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, String.Format("{0} not updatet with", "NXcashUp"), JobData1_ObjectData_Obj.ObjectFs_NE);
                                }
                            }
                        }
                        /*#End Region CheckIn*/



                        /*#Region " - - - P5gC CheckIn? Save part - - - "*/
                        if (!VALSALOR.Tools.Extensions.Extensions_Enum.JFEqualsAnyOf(GB_SAPJobProcessEval_what.P2CBc12, GB_SAPJobProcessEvals_what_p) || VALSALOR.Tools.Extensions.Extensions_Enum.JFEqualsAnyOf(GB_SAPJobProcessEval_what.P3Rf, GB_SAPJobProcessEvals_what_p))
                        {
                            // The totals of PResToJobMgr_ResultSecs overwrite the object's result
                            // unless this call has P2CBc12 without P3Rf. Example: Vari1's
                            // P1CO+P2CBc12 call keeps the CBc12 result written above, Vari4's call
                            // with P2CBc12 and P3Rf replaces it with the totals, and Vari6's
                            // P1CO+P3Rf+P6CI call also writes the totals.
                            JobData1_ObjectData_Obj.ProcessData_Obj.ProcessResultCode = PResToJobMgr_ResultSecs.EntireResCodes(true, '-');
                            JobData1_ObjectData_Obj.ProcessData_Obj.ProcessResultMsg = PResToJobMgr_ResultSecs.EntireResMsg(false);
                            JobData1_ObjectData_Obj.ProcessData_Obj.ProcessResultExtendedData = PResExtendedData_ResultSecs.EntireResMsg(false);
                        }

                        // For P5gC, an object with CO code "0" that ObjectDataTranstoSAPDis
                        // accepts is added to the checkin list when its ProcessResultCode is
                        // exactly "0", and to the unlock list otherwise. That code is the one just
                        // written above, so in Vari4 it is the totals code.
                        if (VALSALOR.Tools.Extensions.Extensions_Enum.JFEqualsAnyOf(GB_SAPJobProcessEval_what.P5gC, GB_SAPJobProcessEvals_what_p))
                        {
                            if (String.Compare(tJobProcessObject.DIS.SAPResult.ResultCode, "0", false) == 0)
                            {
                                GB_SAPJobMgr.JobObjects.JobData_cls tempTartgetObject = null;
                                if (Tools.ObjectDataTranstoSAPDis(JobData1_ObjectData_Obj, ref tempTartgetObject, PResToSAP_ResultSecs))
                                {
                                    if (String.Compare(JobData1_ObjectData_Obj.ProcessData_Obj.ProcessResultCode, "0", false) == 0)
                                    {
                                        GB_SAP11JobCheckInResult.JobData_Objs.Add(tempTartgetObject);
                                    }
                                    else
                                    {
                                        GB_SAP21JobUnlockResult.JobData_Objs.Add(tempTartgetObject);
                                    }
                                }
                            }
                        }

                        /*#End Region*/
                    }
                }
            }

            /*#Region " - - - Save ProcessResult - - - "*/
            if (VALSALOR.Tools.Extensions.Extensions_Enum.JFEqualsAnyOf(GB_SAPJobProcessEval_what.P5gC, GB_SAPJobProcessEvals_what_p))
            {
                // After all objects: with CheckInAdditionalRefiledParts and P3Rf, parts found by
                // GB_SAPJobProcess4AnalyseAddionalSavedParts join the checkin list before it is
                // written. Each list is written to its JobProcessFile_DPNE only when it has
                // entries, and Run starts a job only when that file exists.
                if (CLAs_Obj.CheckInAdditionalRefiledParts && VALSALOR.Tools.Extensions.Extensions_Enum.JFEqualsAnyOf(GB_SAPJobProcessEval_what.P3Rf, GB_SAPJobProcessEvals_what_p))
                {
                    GB_SAPJobProcess4AnalyseAddionalSavedParts();
                }

                if (GB_SAP11JobCheckInResult != null && GB_SAP11JobCheckInResult.JobData_Objs.Count > 0)
                {
                    GB_SAP11JobCheckInResult.WriteToXML(GB_SAP11JobCheckInResult.Params.JobProcessFile_DPNE);
                }
                if (GB_SAP21JobUnlockResult != null && GB_SAP21JobUnlockResult.JobData_Objs.Count > 0)
                {
                    GB_SAP21JobUnlockResult.WriteToXML(GB_SAP21JobUnlockResult.Params.JobProcessFile_DPNE);
                }
            }

            // With P6CI and CheckInAdditionalRefiledParts, each checkin entry with result "0" that
            // matches no object of the job data set becomes a new object. It gets fresh main
            // sections, CO from the matching DIS in GB_SAP01JobCheckOutLockYES, Rf "OK AsComp" and
            // its own CI evaluation, then is added with AddObjectTry; a refused add only prints
            // "ERR:not add to".
            if ((VALSALOR.Tools.Extensions.Extensions_Enum.JFEqualsAnyOf(GB_SAPJobProcessEval_what.P6CI, GB_SAPJobProcessEvals_what_p) & CLAs_Obj.CheckInAdditionalRefiledParts) && GB_SAP11JobCheckInResult != null)
            {
                foreach (GB_SAPJobMgr.JobObjects.JobData_cls tempTartgetObject in GB_SAP11JobCheckInResult.JobData_Objs)
                {
                    /* Überprüfung: neues Objekt, das noch nicht im JobData-Set enthalten ist */
                    if (String.Compare(tempTartgetObject.DIS.SAPResult.ResultCode, "0", false) == 0 && Tools.ObjectData_FindFor_SAPDis(tempTartgetObject.DIS, CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj) == null)
                    {

                        VALSALOR.PlmJobManager.JobServer.ObjectData_cls tempJobData1_ObjectData = new VALSALOR.PlmJobManager.JobServer.ObjectData_cls();
                        GB_SAPJobMgr.JobObjects.DIS_cls tempObjectDIS_cls = Tools.SAPJobData_FindIn_SAPJobObj(tempTartgetObject, GB_SAP01JobCheckOutLockYES);

                        // The new object is of class DS, takes its site from the job's
                        // ProcessOnSiteID and uses objectnameSAP as its id. Its file name comes
                        // from checkout_NE and its path from checkin_DPNE.
                        tempJobData1_ObjectData.ObjectFromSiteID = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessOnSiteID;

                        {
                            var withBlock = tempJobData1_ObjectData;
                            VALSALOR.PlmJobManager.JobServer.ObjectClass_enum tempVar = VALSALOR.PlmJobManager.JobServer.ObjectClass_enum.DS;
                            withBlock.ObjectClass = tempVar.ToString();
                            withBlock.ObjectId = tempTartgetObject.DIS.objectnameSAP;
                            withBlock.ObjectCliName = VALSALOR.PlmJobManager.JobServer.ObjectCliName_cls.ObjectCliName_gen("", "", tempTartgetObject.DIS.objectnameSAP, "");
                            withBlock.ObjectFs_NE = tempTartgetObject.DIS.checkout_NE;
                            withBlock.ObjectFs_DPNE = tempTartgetObject.DIS.checkin_DPNE;
                            DateTime tempDefaultDate = VALSALOR.Tools.JF_ToolsFile.JF_DateReset; // "1/1/0001 12:00:00 AM"
                            // JF_DateReset is passed as the default value for converting
                            // lastCheckin_date.
                            withBlock.ObjectFs_LastModDate = VALSALOR.Tools.JF_Tools.CTypeTryDefault<DateTime>(tempTartgetObject.DIS.lastCheckin_date, ref tempDefaultDate);
                            withBlock.ObjectLastModDate = withBlock.ObjectLastModDate;
                            withBlock.ObjectSpecialEditRuleSet = VALSALOR.PlmJobManager.JobServer.ObjectSpecialEditRule_enum.ObjectfindBy_FromSiteClassObjectName;
                        }

                        // Only the main collection is rebuilt here; the code and message set below
                        // are read from it alone.
                        ProcessResultToJobMgr_ResultSecs_ResetToDefaultValues();
                        {
                            var withBlock = RSec10_CO;
                            withBlock.ResCode = tempObjectDIS_cls.SAPResult.ResultCode;
                            withBlock.ResMsg = tempObjectDIS_cls.SAPResult.ResultMsg;
                        }
                        ResultSec20_RF_SetOKAsComp();
                        ResultSec11_SAPChkInUnlogEvaluate(tempJobData1_ObjectData);

                        tempJobData1_ObjectData.ProcessData_Obj.ProcessResultCode = PResToJobMgr_ResultSecs.EntireResCodes(false, ':');
                        tempJobData1_ObjectData.ProcessData_Obj.ProcessResultMsg = PResToJobMgr_ResultSecs.EntireResMsg(false);

                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, String.Format("{0} add", "AddionalSaveParts"), String.Format("{0} // {1} //  {2} .. ", tempJobData1_ObjectData.ObjectName, tempJobData1_ObjectData.ObjectFs_NE, VALSALOR.Tools.JF_Time_cls.DateTimeF(tempJobData1_ObjectData.ObjectLastModDate, VALSALOR.Tools.JF_Time_cls.DateTimeF_enum.dd_MM_yy_hh_mm_ss, false)), false);
                        if (CLAGlobal.Instance.JobData1ToProcess.AddObjectTry(tempJobData1_ObjectData))
                        {
                            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "OK");
                        }
                        else
                        {
                            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "ERR:not add to");
                        }
                    }
                }
            }

            /*#End Region*/

            return Return_Obj_pr;
        }
        // - - - - - - - - - - - EoSub GB_SAPJobProcess9:Eval.

        private void CBComp_EvalDetailResult(VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls CB_ObjectDataSet_Obj_p, ref JobManagerResultSections.ResultSec_cls CB_ResultSec_Obj_pr, string CB_KeyLeft_p, string CB_KeyRight_p, ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls JobData1_ObjectDataSet_Obj_pr, ref bool prtDelete_r)
        {
            // Copies one CB result into a section. It finds the first package entry with the same
            // Objects_tbl_ID, takes the text between the two keys (passing the current message as
            // the last argument) and the entry's code; a null package leaves the section
            // unchanged. Text "OK", or text starting with WRN in any case, sets code "0", and WRN
            // also sets ResHasWRN. Example: entry code "4" with text "wrn: slow" gives code "0"
            // plus the warning. prtDelete_r is only ever set to true here.
            if (CB_ObjectDataSet_Obj_p != null)
            {
                foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls tObject in CB_ObjectDataSet_Obj_p.ObjectDataSet_Obj.Values)
                {
                    if (tObject.Objects_tbl_ID == JobData1_ObjectDataSet_Obj_pr.Objects_tbl_ID)
                    {
                        CB_ResultSec_Obj_pr.ResMsg = VALSALOR.Tools.JF_ToolsString.StringFindNextWordBetweenWord(tObject.ProcessData_Obj.ProcessResultMsg, CB_KeyLeft_p, CB_KeyRight_p, 1, 0, CB_ResultSec_Obj_pr.ResMsg);
                        CB_ResultSec_Obj_pr.ResCode = tObject.ProcessData_Obj.ProcessResultCode;

                        if (String.Compare(CB_ResultSec_Obj_pr.ResMsg, "OK", false) == 0)
                        {
                            CB_ResultSec_Obj_pr.ResCode = "0";
                        }
                        else if (CB_ResultSec_Obj_pr.ResMsg.ToUpper().StartsWith("WRN"))
                        {
                            CB_ResultSec_Obj_pr.ResCode = "0";
                            CB_ResultSec_Obj_pr.ResHasWRN = true;
                        }

                        if (!CB_ResultSec_Obj_pr.ResOk)
                        {
                            prtDelete_r = true;
                        }
                        CB_ResultSec_Obj_pr.ResLink = tObject.ProcessData_Obj.ProcessResultLink;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the external Rf program once, with input from P02_PNone_DP and output to
        /// P03_PDone_DP, and returns the shell result. If P02 exists but holds no top-level *.prt
        /// file, it returns early with an fnf message and starts nothing. Top-level files in P03
        /// are deleted first, so the files there afterwards come from this run. The command is -d,
        /// -o, the optional RfParam, then -ll with the Rf10 log, and the folders are also set as
        /// environment variables of this process.
        /// </summary>
        private VALSALOR.Tools.JF_Return_cls GB_SAPJobProcess3RunRfviaFromToDir()
        {
            /* GB_SAPJobProcess3RunRfvia: Subroutine to get the refiled part into target dir */
            string RfCommandDisplay = "";
            string OutputDataStr = "";
            string OutputErrorStr = "";
            // The maximum runtime in seconds. It is turned into whole milliseconds below and cast
            // to int with overflow checking; for example 3600 s gives 3,600,000 ms, and anything
            // above about 24.8 days overflows into the catch block.
            TimeSpan ProcessIdsMaxWaitTime = TimeSpan.FromSeconds(CLAGlobal.Instance.ShellMaxDurationSEC);
            VALSALOR.Tools.JF_Return_cls Return_Obj = new VALSALOR.Tools.JF_Return_cls();

            try
            {
                // A missing P02 folder does not stop the run. Only an existing folder with no
                // *.prt file returns early, with ResultMsg set and no program started.
                if (System.IO.Directory.Exists(RfJobFile_Org.P02_PNone_DP))
                {
                    if (String.Compare(VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(RfJobFile_Org.P02_PNone_DP, "*.prt", Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly), "", false) == 0)
                    {
                        Return_Obj.ResultMsg = String.Format("fnf *.prt in:{0}", RfJobFile_Org.P02_PNone_DP);
                        goto gotoLast_Save_ProcessResult;
                    }
                }

                if (System.IO.Directory.Exists(RfJobFile_Org.P03_PDone_DP))
                {
                    /* Delete.. Rf-Out */
                    foreach (string tFile in System.IO.Directory.GetFiles(RfJobFile_Org.P03_PDone_DP, "*.*", System.IO.SearchOption.TopDirectoryOnly))
                    {
                        VALSALOR.Tools.JF_ToolsFile.FileDelete(tFile);
                    }
                }

                string RfCommand = String.Format("-d \"{0}\"", RfJobFile_Org.P02_PNone_DP);
                RfCommand += String.Format(" -o \"{0}\"", RfJobFile_Org.P03_PDone_DP);
                RfCommandDisplay = RfCommand;

                if (String.Compare(CLAs_Obj.CLAs_RfnObj.RfParam, "", false) != 0)
                {
                    RfCommand += " " + CLAs_Obj.CLAs_RfnObj.RfParam;
                    RfCommandDisplay += " " + CLAs_Obj.CLAs_RfnObj.RfParam;
                    if (RfCommand.Contains("-convert_branelor"))
                    {
                        // The "-convert_branelor" switch receives the BRANELOR log path as its value. The
                        // display copy of the command keeps the switch without the path.
                        RfCommand = RfCommand.Replace("-convert_branelor", String.Format("-convert_branelor \"{0}\"", RfJobFile_Org.Rf11_RefileBranelorLog_DPNE));
                    }
                }

                // The -ll switch is added after RfParam, so the log path is the last argument in
                // both the executed and the printed command.
                RfCommand += String.Format(" -ll \"{0}\"", RfJobFile_Org.Rf10_RefileLog_DPNE);
                RfCommandDisplay += String.Format(" -ll \"{0}\"", RfJobFile_Org.Rf10_RefileLog_DPNE);

                GlobalTools_NX.NX_DIR_SET(RfJobFile_Org.P01_RefileLog_DP, ""); /* Stay in this dir */

                System.Environment.SetEnvironmentVariable("JobMgr_nRfSource_DP", RfJobFile_Org.P02_PNone_DP, EnvironmentVariableTarget.Process);
                System.Environment.SetEnvironmentVariable("JobMgr_nRfTarget_DP", RfJobFile_Org.P03_PDone_DP, EnvironmentVariableTarget.Process);

                // When the DoNotRefile folder does not exist, JobMgr_nRfDoNotRefile_DP is set to
                // the output folder P03_PDone_DP.
                if (System.IO.Directory.Exists(RfJobFile_Org.Rf04_RfDoNotRefile_DP))
                {
                    System.Environment.SetEnvironmentVariable("JobMgr_nRfDoNotRefile_DP", RfJobFile_Org.Rf04_RfDoNotRefile_DP, EnvironmentVariableTarget.Process);
                }
                else
                {
                    System.Environment.SetEnvironmentVariable("JobMgr_nRfDoNotRefile_DP", RfJobFile_Org.P03_PDone_DP, EnvironmentVariableTarget.Process);
                }

                // This variable takes the folder from get_Rf05_CachePath_DP given the configured
                // RfEnv_JobMgr_nRfNXcash_DP, while the P6CI copy step uses the configured value
                // directly.
                System.Environment.SetEnvironmentVariable("JobMgr_nRfNXcash_DP", RfJobFile_Org.get_Rf05_CachePath_DP(CLAs_Obj.CLAs_RfnObj.RfEnv_JobMgr_nRfNXcash_DP), EnvironmentVariableTarget.Process);

                VALSALOR.Tools.JF_Tools_OS.PathEnvCleanUp(true, "", EnvironmentVariableTarget.Process);


                /* Support Evidence for NX Process variables. */
                JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, '.');
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "##- - - - NX settings: - - - -##", "## -- ##");
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "NX Info", String.Format("NX{0}", CLAGlobal.Instance.NXVer));
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "UGII_BASE_DIR", System.Environment.GetEnvironmentVariable("UGII_BASE_DIR"));
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "UGII_TMP_DIR", System.Environment.GetEnvironmentVariable("UGII_TMP_DIR"));
                // UGII_ROOT_DIR is printed only when CLAGlobal.Instance.NXVer11orLater is false.
                if (!CLAGlobal.Instance.NXVer11orLater)
                {
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "UGII_ROOT_DIR", System.Environment.GetEnvironmentVariable("UGII_ROOT_DIR"));
                }
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "UGII_SITE_DIR", System.Environment.GetEnvironmentVariable("UGII_SITE_DIR"));
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "UGII_LOCAL_USER_DEFAULTS", System.Environment.GetEnvironmentVariable("UGII_LOCAL_USER_DEFAULTS"));
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "UGII_LOAD_OPTIONS", CLAGlobal.Instance.UGII_LOAD_OPTIONS_ENVSet());
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "##- - - - - - - - Path..:  - -##", "## -- ##");
                JobManager.CmdTools.Controller.Tools.PrintXValEnvPath(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose);
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "##- - - - Rf.Environment:  - -##", "## -- ##");
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "ENV:JobMgr_nRfSource_DP", System.Environment.GetEnvironmentVariable("JobMgr_nRfSource_DP"));
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "ENV:JobMgr_nRfDoNotRefile_DP", System.Environment.GetEnvironmentVariable("JobMgr_nRfDoNotRefile_DP"));
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "ENV:JobMgr_nRfTarget_DP", System.Environment.GetEnvironmentVariable("JobMgr_nRfTarget_DP"));
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "ENV:JobMgr_nRfNXcash_DP", System.Environment.GetEnvironmentVariable("JobMgr_nRfNXcash_DP"));
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "##- - - - Job.Paramter..:  - -##", "## -- ##");
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "CheckIn additional Rf NX.Parts", VALSALOR.Tools.JF_Tools.BoolToTxt(CLAs_Obj.CheckInAdditionalRefiledParts, VALSALOR.Tools.JF_Tools.BoolToTxtType_enum.YesNo, VALSALOR.Tools.JF_Tools.BoolTxtFormat_enum.Default));
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "NXcashUpdate with Rf NX.Parts", VALSALOR.Tools.JF_Tools.BoolToTxt(CLAs_Obj.CLAs_RfnObj.RfNXcashUpdate, VALSALOR.Tools.JF_Tools.BoolToTxtType_enum.YesNo, VALSALOR.Tools.JF_Tools.BoolTxtFormat_enum.Default));
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "##- - - - Rf.Paramter: - - - -##", "## -- ##");

                var VerboseConsoleFlagHasOutput_lb = false;
                // The timeout in milliseconds is floored here and cast to int only at the
                // ShellExecute call.
                double ShellMaxDurationTime = Math.Floor(ProcessIdsMaxWaitTime.TotalMilliseconds);

                {
                    // Printing splits the display command on " -" and puts the dash back on every
                    // piece that lost it. Example: -d "a" -o "b" -ll "c" splits into -d "a", o "b"
                    // and ll "c", printed as -d "a", -o "b" and -ll "c". Empty pieces are skipped,
                    // and the executed command is never split.
                    string[] argumentStringArray = RfCommandDisplay.Trim().Split(new string[] { " -" }, System.StringSplitOptions.None);
                    for (int Cnt = 0, loopTo = argumentStringArray.Length - 1; Cnt <= loopTo; Cnt++)
                    {
                        var tStr1 = argumentStringArray[Cnt];
                        if (String.Compare(tStr1.Trim(), "", false) != 0)
                        {
                            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "", (!tStr1.StartsWith("-") ? "-" : "") + tStr1);
                        }

                    }
                }

                JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, '.');

                var ParentProcess = String.Format("Nativ Rf: {0}", RfJobFile_Org.P02_PNone_DP);
                var StartInfoFileName = CLAs_Obj.CLAs_RfnObj.RfProg_Use_DPNE;
                var StartInfoArguments = RfCommand.Trim();
                // Return_Obj is replaced by the ShellExecute result, which Run checks with
                // ResultIsEverythingOk.
                Return_Obj = JobManager.CmdTools.Controller.Tools.ShellExecute(ParentProcess, StartInfoFileName, StartInfoArguments, ref VerboseConsoleFlagHasOutput_lb, ref OutputDataStr, ref OutputErrorStr, checked((int)ShellMaxDurationTime));
            }
            catch (Exception ex)
            {
                // Exceptions, including the overflow from the checked cast, are printed and stored
                // in Return_Obj.Ex, and the method then returns normally.
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, "ExceptionMsg", ex.Message);
                Return_Obj.Ex = ex;
            }

            gotoLast_Save_ProcessResult:
            ;
            return Return_Obj;
        }

        /// <summary>
        /// Adds refiled parts listed by RfNativ_AdditionalSavedPrts_GetFrom_Nx_Syslog to the
        /// checkin list. Each key of that name-to-path map is matched against the lower-cased
        /// checkout_NE of the component DISs in GB_SAP01JobCheckOutLockYES, and the first match
        /// decides. A matched part is passed over when its file exists neither at its path nor
        /// under its name in the RfEnv_JobMgr_nRfNXcash_DP folder, or when a top-level CO job has
        /// that name. Otherwise a new checkin entry is added.
        /// </summary>
        private VALSALOR.Tools.JF_Return_cls GB_SAPJobProcess4AnalyseAddionalSavedParts()
        {
            string tStepName = "Analyse additional saved parts";
            VALSALOR.Tools.JF_Return_cls Return_Obj = new VALSALOR.Tools.JF_Return_cls();
            Dictionary<string, string> tAdditionalSavedParts = new Dictionary<string, string>();
            int tFileCnt = 0;

            JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, '.');
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, tStepName, String.Format("Start {0}", VALSALOR.Tools.JF_Time_cls.DateTimeF(DateAndTime.Now, VALSALOR.Tools.JF_Time_cls.DateTimeF_enum.dd_MM_yyyy_hh_mm_ss, false)));

            // The step only adds to an existing non-empty checkin list. With none, it prints an
            // error and returns the return object it just created.
            if (GB_SAP11JobCheckInResult == null)
            {
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, tStepName, "ERR: SAP20JobCheckIn is Nothing NO additional checkin will be done");
                return Return_Obj;
            }
            if (GB_SAP11JobCheckInResult.JobData_Objs.Count == 0)
            {
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, tStepName, "ERR: SAP20JobCheckIn.JobData_Objs.Count = 0 NO additional checkin will be done");
                return Return_Obj;
            }

            VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls tJobData1ToProcess = CLAGlobal.Instance.JobData1ToProcess;
            VALSALOR.PlmJobManager.JobServer.ObjectDataSet_cls tObjectDataSet = tJobData1ToProcess.ObjectDataSet_Obj;
            // The data set goes through a local by ref and is written back, so a replacement made
            // by the syslog reader reaches the job data.
            tAdditionalSavedParts = JobManager.CmdTools.RefileNative_2016_02.Tools.RfNativ_AdditionalSavedPrts_GetFrom_Nx_Syslog(ref tObjectDataSet);
            tJobData1ToProcess.ObjectDataSet_Obj = tObjectDataSet;

            if (GB_SAP01JobCheckOutLockYES != null)
            {
                foreach (KeyValuePair<string, string> tSavedPart in tAdditionalSavedParts)
                {
                    // tFileCnt only numbers the printed progress, for example "Process file 2/5".
                    tFileCnt++;
                    string tPartKey = tSavedPart.Key;
                    string tPartFile_DPNE = tSavedPart.Value;
                    bool tPartHandled = false;

                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, String.Format("Process file {0}/{1}", tFileCnt, tAdditionalSavedParts.Count), String.Format("{0}..", tSavedPart.Key), false);

                    foreach (GB_SAPJobMgr.JobObjects.JobData_cls tCOJobData in GB_SAP01JobCheckOutLockYES.JobData_Objs)
                    {
                        foreach (GB_SAPJobMgr.JobObjects.DIS_cls tComponentDIS in tCOJobData.ComponentDISs)
                        {
                            // Only checkout_NE is lower-cased, so a key matches only if it is
                            // already lower case. Example: key "abc.prt" matches checkout_NE
                            // "ABC.prt", but key "ABC.prt" matches nothing.
                            if (String.Compare(tComponentDIS.checkout_NE.ToLower(), tPartKey, false) == 0)
                            {
                                tPartHandled = true;

                                if (!System.IO.File.Exists(tPartFile_DPNE))
                                {
                                    // The fallback looks for the same file name in the
                                    // RfEnv_JobMgr_nRfNXcash_DP folder; if it is not there either,
                                    // the part is left out after printing fnf.
                                    tPartFile_DPNE = System.IO.Path.Combine(CLAs_Obj.CLAs_RfnObj.RfEnv_JobMgr_nRfNXcash_DP, VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(tPartFile_DPNE));
                                    if (!System.IO.File.Exists(tPartFile_DPNE))
                                    {
                                        JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, String.Format("Ci:NO because fnf:{0}", tPartFile_DPNE));
                                        break;
                                    }
                                }

                                // A part whose name matches a top-level CO job's checkout_NE is
                                // left out, so only parts that appear as components alone are
                                // added.
                                if (GB_SAP01JobCheckOutLockYES.JobData_Objs.Any(tListJobData => String.Compare(tListJobData.DIS.checkout_NE.ToLower(), tPartKey, false) == 0))
                                {
                                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, String.Format("MSG:Ignor because is already in Ci.List:{0}", tPartFile_DPNE));
                                    break;
                                }

                                // The new entry takes the component DIS with checkin_DPNE set to
                                // the found path. ResultSec20_RF_SetOKAsComp runs first, so the
                                // entry gets Rf code "0" and the evaluated Rf message. SAPResult
                                // code "-1" keeps it out of the "0" test in the added-object loop
                                // of GB_SAPJobProcessEval unless that code changes later.
                                GB_SAPJobMgr.JobObjects.JobData_cls tNewJobData = new GB_SAPJobMgr.JobObjects.JobData_cls();
                                tNewJobData.DIS = tComponentDIS;
                                tNewJobData.DIS.checkin_DPNE = tPartFile_DPNE;
                                ResultSec20_RF_SetOKAsComp();
                                tNewJobData.ProcessResult.ResultCode = RSec30_RF.ResCode;
                                tNewJobData.ProcessResult.ResultMsg = RSec30_RF.ResMsgEvaluated;
                                tNewJobData.DIS.SAPResult.ResultCode = "-1";
                                tNewJobData.DIS.SAPResult.ResultMsg = "";
                                GB_SAP11JobCheckInResult.JobData_Objs.Add(tNewJobData);
                                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, String.Format("add to Ci.List:{0}", tPartFile_DPNE));
                                break;
                            }
                        }
                        // Every break above leaves tPartHandled true, including the fnf and
                        // already-listed cases, so the search over CO jobs stops at the first
                        // matching component and the warning below is not printed for that part.
                        if (tPartHandled)
                        {
                            break;
                        }
                    }

                    if (!tPartHandled)
                    {
                        JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintWRN, String.Format("NO ref Part in CO List for Part:{0} File:{1}", tPartKey, tPartFile_DPNE));
                    }
                }
            }
            return Return_Obj;
        }
    }
}
