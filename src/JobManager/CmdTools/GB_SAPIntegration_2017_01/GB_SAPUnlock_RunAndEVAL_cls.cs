/*
 * Drives one SAP job-unlock run for the objects in CLAGlobal.Instance.JobData1ToProcess and
 * records a result code and message on each. Run defaults the unlock job's parameters and writes
 * the process file. It then runs the connector unless test mode is on, and evaluates the result
 * file in GB_SAPJobProcessEval. Step failures go to the entire-result part of
 * PResToJobMgr_ResultSecs, while per-object outcomes come from RSec10_SAPBackUnlock, which is
 * recreated before each object. A last pass fills objects still lacking a code, stamps state,
 * computer and times, and writes the job result.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml.Serialization;
using static System.Convert;
using VALSALOR.Tools;
using VALSALOR.Tools.Extensions;
using JobManager.CmdTools.Controller;
using GB_SAPJobMgr.JobObjects;


namespace JobManager.CmdTools.GB_SAPIntegration_2017_01
{
    public class GB_SAPUnlock_RunAndEVAL_cls
    {
        /// <summary>
        /// Selects which checks GB_SAPJobProcessEval makes; P1UL enables the result-file read and
        /// the per-object evaluation.
        /// </summary>
        [Flags]
        public enum GB_SAPJobProcessEval_what
        {
            P1UL = 1
        };

        /// <summary>
        /// Static, so each constructor call replaces these for every instance; Tools is built from
        /// the CLAs object given to the latest constructor.
        /// </summary>
        private static CLAs_cls CLAs_Obj;
        private static Tools_cls Tools;

        private JobManagerResultSections.ResultSecs_cls PResToJobMgr_ResultSecs;

        /// <summary>
        /// Replaced on every reset, so it is read only after ResultSecs_Obj_ResetToDefaultValues,
        /// which the constructor calls.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls RSec10_SAPBackUnlock;

        /// <summary>
        /// Unlock job object, used in this order: parameters defaulted, written to the process
        /// file, given to the connector, refilled from its result file.
        /// </summary>
        private GB_SAPJobMgr.JobObjects.JobObj _GB_SAP21Unlock;
        private JF_Return_cls _GB_SAP21JobUnlock_ReadRes;

        public GB_SAPUnlock_RunAndEVAL_cls(ref CLAs_cls CLAs_Obj_p)
        {
            this.PResToJobMgr_ResultSecs = new JobManagerResultSections.ResultSecs_cls($"SAPBack", $"SAPBack:UL-001");

            this.GB_SAP21Unlock = new GB_SAPJobMgr.JobObjects.JobObj();
            this.GB_SAP21JobUnlock_ReadRes = new JF_Return_cls();

            CLAs_Obj = CLAs_Obj_p;
            Tools = new Tools_cls(ref CLAs_Obj);

            ResetToDefaultValues();

        }


        public void ResetToDefaultValues()
        {
            this.ResultSecs_Obj_ResetToDefaultValues();


        }
        /// <summary>
        /// Clears all sections and adds one labelled SAPBack:UL, so codes appended for one object
        /// never reach the next; the field is pointed at the new section.
        /// </summary>
        public void ResultSecs_Obj_ResetToDefaultValues()
        {
            this.PResToJobMgr_ResultSecs.ResultSec_Objs.Clear();

            this.RSec10_SAPBackUnlock = this.PResToJobMgr_ResultSecs.AddNewResultSection($"SAPBack:UL", $"001");


        }

        private GB_SAPJobMgr.JobObjects.JobObj GB_SAP21Unlock { get => _GB_SAP21Unlock; set => _GB_SAP21Unlock = value; }
        private JF_Return_cls GB_SAP21JobUnlock_ReadRes { get => _GB_SAP21JobUnlock_ReadRes; set => _GB_SAP21JobUnlock_ReadRes = value; }

        /// <summary>
        /// Fetches Params, lets Tools fill defaults for the JobUnlock action through ref, and
        /// assigns the possibly replaced object back to Params.
        /// </summary>
        public void GB_SAPJobMgr_JobObj_Params_DefaultAll()
        {
            GB_SAPJobMgr.JobObjects.JobObj GB_SAPJobObj_xz = GB_SAP21Unlock;
            GB_SAPJobMgr.JobObjects.JobObj GB_SAPJobObj_xp_wr = GB_SAPJobObj_xz; /// write and ... read back
            GB_SAPJobMgr.JobObjects.Params_cls Params_Obj_pr = GB_SAPJobObj_xp_wr.Params;
            GB_SAPJobMgr.JobObjects.Action_enum DefaultAll_enum_p = GB_SAPJobMgr.JobObjects.Action_enum.JobUnlock;
            Tools.GB_SAPJobMgr_JobObj_Params_Default(ref Params_Obj_pr, ref DefaultAll_enum_p, ref CLAs_Obj);
            GB_SAPJobObj_xp_wr.Params = Params_Obj_pr;
        }

        /// <summary>
        /// Steps run in order and stop at the first failure, recorded in EntireResult_Obj: 002 when
        /// the process file or the connector fails, 003 when evaluation fails. The per-object pass
        /// and result write follow unless an exception is thrown.
        /// </summary>
        public JF_Return_cls Run()
        {
            JF_Return_cls Return_Obj = new JF_Return_cls();


            /// *** GB_SAP21Unlock
            GB_SAPJobMgr_JobObj_Params_DefaultAll();

            try
            {
                JobManager.CmdTools.Controller.Tools.Pause($"-- #Step: SAPJobProcess: Generates Object and Files for Unlock", false);

                if (!Tools.GB_SAPJobObj_WriteProcessFile(GB_SAP21Unlock,ref Return_Obj).ResultIsEverythingOk)
                {
                    PResToJobMgr_ResultSecs.EntireResult_Obj.ResMsg = $"GB_SAPJobObj_WriteProcessFile:SAP10JobUnlock";
                    PResToJobMgr_ResultSecs.EntireResult_Obj.ResCode = "002";
                }
                else
                {
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, $"-- #Step: SAPJobProcess: Run SAP Connector for Me.GB_SAP01JobCheckUnlock", true);
                    // Starts true so that in test mode the connector is skipped but the result
                    // file is still evaluated.
                    bool RunConnector_Ok = true;
                    if (!CLAGlobal.Instance.Test)
                    {
                        // A property cannot be a ref argument, so the job object is copied to a
                        // local and written back after the call.
                        var aaa = GB_SAP21Unlock;
                        RunConnector_Ok = Tools.GB_SAPJobObj_RunConnector(ref aaa, ref Return_Obj).ResultIsEverythingOk;
                        GB_SAP21Unlock = aaa;
                        if (!RunConnector_Ok)
                        {
                            PResToJobMgr_ResultSecs.EntireResult_Obj.ResMsg = $"GB_SAPJobObj_RunConnector:GB_SAP21Unlock";
                            PResToJobMgr_ResultSecs.EntireResult_Obj.ResCode = "002";
                        }

                    }

                    if (RunConnector_Ok)
                    {
                        JobManager.CmdTools.Controller.Tools.Pause($"-- #Step: Evaluate Result Unlock", false);
                        if (!GB_SAPJobProcessEval(ref Return_Obj, GB_SAPJobProcessEval_what.P1UL).ResultIsEverythingOk)
                        {
                            PResToJobMgr_ResultSecs.EntireResult_Obj.ResMsg = $"GB_SAPJobProcessEval";
                            PResToJobMgr_ResultSecs.EntireResult_Obj.ResCode = "003";
                        }
                    }

                }

                // Objects still without a code take the entire-result code and message; every
                // object gets the job's state column, interpreted state and computer.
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
                    // JF_DateReset marks an unset time: an unset end becomes now, an unset start
                    // becomes the job's overall start.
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
                // Replaces Return_Obj with the outcome of writing the job result, so this is what
                // the caller receives when no exception occurs.
                Return_Obj = CLAGlobal.Instance.JobData2Result_Write();

            }
            catch (Exception EX)
            {

                // The exception is returned in Ex; steps after the throwing one are not run.
                Return_Obj.Ex = EX;
            }




            return Return_Obj;

        }
        /// <summary>
        /// Returns the read result at once when the result file cannot be read, so no object gets a
        /// per-object code here and Run's final pass gives objects still without a code the
        /// entire-result code. Otherwise returns Return_Obj_pr, created if null.
        /// </summary>
        private JF_Return_cls GB_SAPJobProcessEval(ref JF_Return_cls Return_Obj_pr, GB_SAPJobProcessEval_what GB_SAPJobProcessEval_what_p)
        {
            if (Return_Obj_pr is null)
            {
                Return_Obj_pr = new JF_Return_cls();
            }

            if (GB_SAPJobProcessEval_what_p.JFEqualsAnyOf(GB_SAPJobProcessEval_what.P1UL))
            {
                var aaa = GB_SAP21Unlock;
                // The read outcome is stored in GB_SAP21JobUnlock_ReadRes and checked right after.
                Tools.GB_SAPJobObj_ReadFromJobResultFile(ref aaa, GB_SAP21JobUnlock_ReadRes);
                GB_SAP21Unlock = aaa;
                if (!GB_SAP21JobUnlock_ReadRes.ResultIsEverythingOk)
                {
                    return GB_SAP21JobUnlock_ReadRes;
                }
            }

            /// for each comp
            foreach (var aObjectData in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                // Reset per object so each object's code and message start from a new section.
                ResultSecs_Obj_ResetToDefaultValues();
                var GBSAP21JDObj = Tools.SAPJobData_FindFor_ObjectDataSet(GB_SAP21Unlock, aObjectData);
                // A null lookup means the connector answer has no entry for this object.
                if (GBSAP21JDObj == null)
                {
                    // Appends "1" to mark an object with no entry in the connector answer.
                    RSec10_SAPBackUnlock.ResCode = RSec10_SAPBackUnlock.ResCode + "1";
                    RSec10_SAPBackUnlock.ResMsg = $"ERR:CO.Process no JobMgr-SAP RefData found";
                    aObjectData.ProcessData_Obj.ProcessResultCode = PResToJobMgr_ResultSecs.EntireResCodes(false, ':');
                    aObjectData.ProcessData_Obj.ProcessResultMsg = PResToJobMgr_ResultSecs.EntireResMsg(false);
                }

                else
                {

                    if (GB_SAPJobProcessEval_what_p.JFEqualsAnyOf(GB_SAPJobProcessEval_what.P1UL))
                    {
                        RSec10_SAPBackUnlock.ResCode = GBSAP21JDObj.DIS.SAPResult.ResultCode;
                        // ResultCode "0" yields OK; any other code stays in the section with SAP's
                        // message after "ERR:".
                        if (GBSAP21JDObj.DIS.SAPResult.ResultCode == "0")
                        {
                            RSec10_SAPBackUnlock.ResCode = GBSAP21JDObj.DIS.SAPResult.ResultCode;
                            RSec10_SAPBackUnlock.ResMsg = $"OK";
                        }
                        else
                        {
                            /// SAP ERROR
                            RSec10_SAPBackUnlock.ResMsg = $"ERR:{GBSAP21JDObj.DIS.SAPResult.ResultMsg}".Trim();
                        }
                    }

                    // Every found object gets the section's code and message, joined with ':' for
                    // the code.
                    aObjectData.ProcessData_Obj.ProcessResultCode = PResToJobMgr_ResultSecs.EntireResCodes(false, ':');
                    aObjectData.ProcessData_Obj.ProcessResultMsg = PResToJobMgr_ResultSecs.EntireResMsg(false);
                }
            }
            return Return_Obj_pr;
        }
    }
}
