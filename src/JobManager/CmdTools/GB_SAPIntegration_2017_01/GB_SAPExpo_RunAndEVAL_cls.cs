/*
 * Drives one SAP export job for the objects in CLAGlobal.Instance.JobData1ToProcess and records a
 * result code and message on each object. Run first defaults the job object's parameters and
 * writes the process file. It then runs the connector unless test mode is on, and evaluates the
 * connector's result file through GB_SAPJobProcessEval. Step failures set the entire-result code
 * of PResToJobMgr_ResultSecs, while per-object outcomes come from the single section
 * RSec10_SAPExpo, which ResultSecs_Obj_ResetToDefaultValues recreates before each object. A final
 * pass fills any object still lacking a code, stamps state, computer and times, and writes the job
 * result.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using static System.Convert;
using VALSALOR.Tools;
using VALSALOR.Tools.Extensions;
using JobManager.CmdTools.Controller;
using GB_SAPJobMgr.JobObjects;


namespace JobManager.CmdTools.GB_SAPIntegration_2017_01
{
    public class GB_SAPExpo_RunAndEVAL_cls
    {
        /// <summary>
        /// Selects which checks GB_SAPJobProcessEval performs; P1Expo enables both the result-file
        /// read and the per-object SAP result evaluation.
        /// </summary>
        [Flags]
        public enum GB_SAPJobProcessEval_what
        {
            P1Expo = 1
        };

        /// <summary>
        /// Static, so each constructor call replaces these for every instance of the class; Tools
        /// is built from the CLAs object passed to the latest constructor.
        /// </summary>
        private static CLAs_cls CLAs_Obj;
        private static Tools_cls Tools;

        /// <summary>
        /// Holds the step-failure result in EntireResult_Obj plus the per-object section; its codes
        /// and messages become each object's ProcessResultCode and ProcessResultMsg.
        /// </summary>
        private JobManagerResultSections.ResultSecs_cls PResToJobMgr_ResultSecs;

        /// <summary>
        /// Points at the section added by the last reset; a reference taken before a reset no
        /// longer belongs to PResToJobMgr_ResultSecs.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls RSec10_SAPExpo;

        /// <summary>
        /// Job object shared by every step of Run: its parameters are defaulted, it is written out,
        /// passed to the connector and refilled from the result file before evaluation.
        /// </summary>
        private GB_SAPJobMgr.JobObjects.JobObj _GB_SAP21Expo_CheckOutLockNO;
        private JF_Return_cls _GB_SAP21Expo_ReadRes;

        /// <summary>
        /// Result sections must exist before ResetToDefaultValues runs, because the reset clears
        /// and refills them.
        /// </summary>
        public GB_SAPExpo_RunAndEVAL_cls(ref CLAs_cls CLAs_Obj_p)
        {
            this.PResToJobMgr_ResultSecs = new JobManagerResultSections.ResultSecs_cls($"SAPExpo", $"SAPExpo:DIS-001");

            this.GB_SAP21Expo_CheckOutLockNO = new GB_SAPJobMgr.JobObjects.JobObj();
            this.GB_SAP21Expo_ReadRes = new JF_Return_cls();

            CLAs_Obj = CLAs_Obj_p;
            Tools = new Tools_cls(ref CLAs_Obj);

            ResetToDefaultValues();

        }


        public void ResetToDefaultValues()
        {
            this.ResultSecs_Obj_ResetToDefaultValues();


        }
        /// <summary>
        /// Clears all sections and adds a fresh one, so codes appended for a previous object do not
        /// carry into the next; RSec10_SAPExpo is reassigned to the new section.
        /// </summary>
        public void ResultSecs_Obj_ResetToDefaultValues()
        {
            this.PResToJobMgr_ResultSecs.ResultSec_Objs.Clear();

            this.RSec10_SAPExpo = this.PResToJobMgr_ResultSecs.AddNewResultSection("", $"001");


        }


        private GB_SAPJobMgr.JobObjects.JobObj GB_SAP21Expo_CheckOutLockNO { get => _GB_SAP21Expo_CheckOutLockNO; set => _GB_SAP21Expo_CheckOutLockNO = value; }
        private JF_Return_cls GB_SAP21Expo_ReadRes { get => _GB_SAP21Expo_ReadRes; set => _GB_SAP21Expo_ReadRes = value; }

        /// <summary>
        /// Fetches the job object's Params, lets Tools fill defaults for the Expo action through
        /// ref, and assigns the possibly replaced object back to Params.
        /// </summary>
        public void GB_SAPJobMgr_JobObj_Params_DefaultAll()
        {
            GB_SAPJobMgr.JobObjects.JobObj GB_SAPJobObj_xz = GB_SAP21Expo_CheckOutLockNO;
            GB_SAPJobMgr.JobObjects.JobObj GB_SAPJobObj_xp_wr = GB_SAPJobObj_xz; /// write and ... read back
            GB_SAPJobMgr.JobObjects.Params_cls Params_Obj_pr = GB_SAPJobObj_xp_wr.Params;
            GB_SAPJobMgr.JobObjects.Action_enum DefaultAll_enum_p = GB_SAPJobMgr.JobObjects.Action_enum.Expo;
            Tools.GB_SAPJobMgr_JobObj_Params_Default(ref Params_Obj_pr, ref DefaultAll_enum_p, ref CLAs_Obj);
            GB_SAPJobObj_xp_wr.Params = Params_Obj_pr;
        }



        /// <summary>
        /// Runs the steps in order and stops at the first failing one, recording its code in
        /// EntireResult_Obj: 002 for the process file, 003 for the connector, 004 for evaluation.
        /// The per-object pass and the result write run after any of these outcomes unless an
        /// exception is thrown.
        /// </summary>
        public JF_Return_cls Run()
        {
            JF_Return_cls Return_Obj = new JF_Return_cls();


            /// *** GB_SAP21Expo
            GB_SAPJobMgr_JobObj_Params_DefaultAll();

            try
            {
                JobManager.CmdTools.Controller.Tools.Pause($"-- #Step: SAPJobProcess: gen P.File:GB_SAP21Expo_CheckOutLockNO", false);

                if (!Tools.GB_SAPJobObj_WriteProcessFile(GB_SAP21Expo_CheckOutLockNO, ref Return_Obj).ResultIsEverythingOk)
                {
                    PResToJobMgr_ResultSecs.EntireResult_Obj.ResMsg = $"GB_SAPJobObj_WriteProcessFile:GB_SAP21Expo_CheckOutLockNO";
                    PResToJobMgr_ResultSecs.EntireResult_Obj.ResCode = "002";
                }
                else
                {
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, $"-- #Step: SAPJobProcess: SAP Connector for GB_SAP21Expo_CheckOutLockNO", true);
                    // Starts true so that in test mode, where the connector is skipped, evaluation
                    // still runs on whatever result file is read.
                    bool RunConnector_Ok = true;
                    if (!CLAGlobal.Instance.Test)
                    {
                        // Properties cannot be passed by ref, so the job object goes through a
                        // local and is assigned back after the call.
                        var aaa = GB_SAP21Expo_CheckOutLockNO;
                        RunConnector_Ok = Tools.GB_SAPJobObj_RunConnector(ref aaa, ref Return_Obj).ResultIsEverythingOk;
                        GB_SAP21Expo_CheckOutLockNO = aaa;
                        if (!RunConnector_Ok)
                        {
                            PResToJobMgr_ResultSecs.EntireResult_Obj.ResMsg = $"GB_SAPJobObj_RunConnector:GB_SAP21Expo_CheckOutLockNO";
                            PResToJobMgr_ResultSecs.EntireResult_Obj.ResCode = "003";
                        }
                    }

                    if (RunConnector_Ok)
                    {
                        JobManager.CmdTools.Controller.Tools.Pause($"-- #Step: Evaluate Result Unlock", false);
                        // A failed read of the connector's result file makes this return the read
                        // result instead of Return_Obj, which leads to code 004.
                        if (!GB_SAPJobProcessEval(ref Return_Obj, GB_SAPJobProcessEval_what.P1Expo).ResultIsEverythingOk)
                        {
                            PResToJobMgr_ResultSecs.EntireResult_Obj.ResMsg = $"GB_SAPJobProcessEval";
                            PResToJobMgr_ResultSecs.EntireResult_Obj.ResCode = "004";
                        }
                    }

                }

                // Objects the evaluation left without a code, for example after an earlier step
                // failed, take the entire-result code and message; every object gets the job's
                // state column, interpreted state and computer.
                foreach (var aObjectData_cur in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    var aObjectData = aObjectData_cur;
                    if (string.IsNullOrEmpty(aObjectData.ProcessData_Obj.ProcessResultCode))
                    {
                        aObjectData.ProcessData_Obj.ProcessResultCode = PResToJobMgr_ResultSecs.EntireResult_Obj.ResCodeWithSecKey(':');
                        aObjectData.ProcessData_Obj.ProcessResultMsg = PResToJobMgr_ResultSecs.EntireResult_Obj.ResMsgEvaluated_SecKey_OK_WRN_ERR_ResMsg;
                    }
                    aObjectData.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                    aObjectData.ObjectProcStateColStatusCur = JobManager.CmdTools.Controller.Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref aObjectData, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
                    aObjectData.ProcessData_Obj.ProcessOnComputer = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessOnComputer;
                    // JF_DateReset marks an unset time: a missing end time becomes now, a missing
                    // start time becomes the job's overall start.
                    if (DateTime.Compare(aObjectData.ProcessData_Obj.ProcessTimeEnd, VALSALOR.Tools.JF_ToolsFile.JF_DateReset) == 0)
                    {
                        aObjectData.ProcessData_Obj.ProcessTimeEnd = Microsoft.VisualBasic.DateAndTime.Now;
                    }
                    if (DateTime.Compare(aObjectData.ProcessData_Obj.ProcessTimeStart, VALSALOR.Tools.JF_ToolsFile.JF_DateReset) == 0)
                    {
                        aObjectData.ProcessData_Obj.ProcessTimeStart = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeStart;
                    }
                }
                CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = Microsoft.VisualBasic.DateAndTime.Now;
                // The value returned by JobData2Result_Write replaces Return_Obj, so the caller
                // sees the outcome of this write; earlier step failures reach it through the
                // per-object codes written above.
                Return_Obj = CLAGlobal.Instance.JobData2Result_Write();
            }
            catch (Exception ex)
            {

                // An exception leaves the remaining steps undone and is returned in Ex of
                // whichever Return_Obj is current.
                Return_Obj.Ex = ex;
            }

            return Return_Obj;

        }
        /// <summary>
        /// Returns the result-file read result when that read fails, skipping the per-object loop;
        /// otherwise sets each object's code and message from a freshly reset section and returns
        /// Return_Obj_pr, created here if null.
        /// </summary>
        private JF_Return_cls GB_SAPJobProcessEval(ref JF_Return_cls Return_Obj_pr, GB_SAPJobProcessEval_what GB_SAPJobProcessEval_what_p)
        {

            if (Return_Obj_pr is null)
            {
                Return_Obj_pr = new JF_Return_cls();

            }

            JF_FileDef_cls File0_Partx_SAPGenl_FileDef_CachePro = null;
            JF_FileDef_cls File0_Cache_SAPGenl_FileDef_CachePro = null;

            if (GB_SAPJobProcessEval_what_p.JFEqualsAnyOf(GB_SAPJobProcessEval_what.P1Expo))
            {

                GB_SAP21Expo_ReadRes = new JF_Return_cls();
                var aaa = GB_SAP21Expo_CheckOutLockNO;
                Tools.GB_SAPJobObj_ReadFromJobResultFile(ref aaa, GB_SAP21Expo_ReadRes);
                GB_SAP21Expo_CheckOutLockNO = aaa;
                if (!GB_SAP21Expo_ReadRes.ResultIsEverythingOk)
                {
                    return GB_SAP21Expo_ReadRes;
                }
            }

            /// for each comp
            foreach (var aObjectData in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                // Reset per object so each object's code and message are built from a new section.
                ResultSecs_Obj_ResetToDefaultValues();
                // Looks up this object's entry in the connector answer; null means the answer has
                // none for it.
                var GBSAP21JDObj = Tools.SAPJobData_FindFor_ObjectDataSet(GB_SAP21Expo_CheckOutLockNO, aObjectData);

                if (GBSAP21JDObj == null)
                {
                    var aaa = RSec10_SAPExpo;
                    // Appends "1" to the section's code to mark an object missing from the
                    // connector answer; its process result is set here from that section.
                    aaa.ResCode = aaa.ResCode + "1";
                    RSec10_SAPExpo.ResMsg = $"ERR:Exp.Prosses no JobMgr-SAP RefData found";
                    aObjectData.ProcessData_Obj.ProcessResultCode = PResToJobMgr_ResultSecs.EntireResCodes(false, ':');
                    aObjectData.ProcessData_Obj.ProcessResultMsg = PResToJobMgr_ResultSecs.EntireResMsg(false);
                }

                else
                {

                    if (GB_SAPJobProcessEval_what_p.JFEqualsAnyOf(GB_SAPJobProcessEval_what.P1Expo))
                    {
                        RSec10_SAPExpo.ResCode = GBSAP21JDObj.DIS.SAPResult.ResultCode;

                        // ResultCode "0" means success: the exported part is then searched and the
                        // section reads OK only if that file exists, otherwise the code gets "2"
                        // appended. Any other code keeps SAP's code and message after "ERR:".
                        if (GBSAP21JDObj.DIS.SAPResult.ResultCode == "0")
                        {
                            var aaa = GB_SAP21Expo_CheckOutLockNO;
                            File0_Partx_SAPGenl_FileDef_CachePro = Tools.GB_SAPJobMgr_NXPartSearchInCO_DP(ref File0_Partx_SAPGenl_FileDef_CachePro, ref aaa, GBSAP21JDObj);
                            GB_SAP21Expo_CheckOutLockNO = aaa;
                            
                            if (File0_Partx_SAPGenl_FileDef_CachePro.File_Exists)
                            {
                                RSec10_SAPExpo.ResCode = GBSAP21JDObj.DIS.SAPResult.ResultCode;
                                RSec10_SAPExpo.ResMsg = $"OK";

                                if (GBSAP21JDObj.ComponentDISs != null)
                                {
                                    // Each component DIS is searched in the cache; the file
                                    // definition returned by one search is passed back as the ref
                                    // argument of the next.
                                    foreach (GB_SAPJobMgr.JobObjects.DIS_cls GB_SAPJobObjSub_DIS in GBSAP21JDObj.ComponentDISs)
                                    {
                                        var aaa1 = GB_SAP21Expo_CheckOutLockNO;
                                        File0_Cache_SAPGenl_FileDef_CachePro = Tools.GB_SAPJobMgr_NXPartSearchInCache_DP(ref File0_Cache_SAPGenl_FileDef_CachePro, ref aaa1, GB_SAPJobObjSub_DIS);
                                        GB_SAP21Expo_CheckOutLockNO = aaa1;
                                    }
                                }
                            }
                            else
                            {
                                var aaa1 = RSec10_SAPExpo;
                                aaa1.ResCode = aaa1.ResCode + "2";
                                RSec10_SAPExpo.ResMsg = $"ERR:fnf.CO.Returns.OK but NX.prt NOT found";
                            }

                        }
                        else
                        {
                            /// SAP ERROR
                            RSec10_SAPExpo.ResMsg = $"ERR:{GBSAP21JDObj.DIS.SAPResult.ResultMsg}".Trim();
                        }
                    }

                    // Reached for every found object; with the P1Expo flag clear the section keeps
                    // the code it had after the reset.
                    aObjectData.ProcessData_Obj.ProcessResultCode = PResToJobMgr_ResultSecs.EntireResCodes(false, ':');
                    aObjectData.ProcessData_Obj.ProcessResultMsg = PResToJobMgr_ResultSecs.EntireResMsg(false);
                }


            }
            return Return_Obj_pr;
        }



    }
}
