/*
 * Stamps process results and times on a job's objects, driven by its Items. Run sorts the job's
 * objects by class into dataset, item-revision and item lists, then calls RunForObject for each
 * Item. RunForObject records start and end times and a duration, then copies the Item's result
 * fields onto revisions with the same item name, and through those revisions onto datasets with
 * the same item-name-revision. Afterwards every job object gets its process state interpreted and
 * a missing end time filled. The results are then written out, even when processing threw.
 */
namespace JobManager.CmdTools.TcMultiSite_2012_02
{
    using VALSALOR.PlmJobManager.JobServer;
    using VALSALOR.Tools;
    using JobManager.CmdTools.Controller;
    using JobManagerResultSections;
    using Microsoft.VisualBasic;
    using System;
    using System.Collections.Generic;

    public class MultiSiteRepair_cls
    {
        #region Variables
        ClAs_cls CLAs_Obj;
        #region JobResultSec_cls
        ResultSecs_cls ResultSecs_Obj;
        ResultSec_cls PEval_ResultSec_Obj;
        ResultSec_cls Durat_ResultSec_Obj;
        #endregion
        #region IR + Existence
        List<ObjectData_cls> objectDataSet_objs;
        List<ObjectData_cls> objectItemRev_objs;
        List<ObjectData_cls> objectItem_objs;
        #endregion
        #endregion
        #region Constructor
        public MultiSiteRepair_cls(ref ClAs_cls CLAs_Obj_p)
        {
            ResultSecs_Obj = new ResultSecs_cls("TcMultiSiteRepair", "0001");

            objectDataSet_objs = new List<ObjectData_cls>();
            objectItemRev_objs = new List<ObjectData_cls>();
            objectItem_objs = new List<ObjectData_cls>();

            this.CLAs_Obj = CLAs_Obj_p;
            ResetToDefaultValues();
        }
        /// <summary>
        /// Clears all result sections and recreates Eval and Durat. RunForObject calls this for
        /// each Item, so the sections only ever describe the Item processed last.
        /// </summary>
        public void ResetToDefaultValues()
        {
            ResultSecs_Obj.ResultSec_Objs.Clear();
            PEval_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("Eval", "0", "", false);
            Durat_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("Durat", "0", "", false);
        }
        #endregion
        #region Functions
        public JF_Return_cls Run()
        {
            JF_Return_cls jfr_Obj = new JF_Return_cls();
            try
            {
                foreach (ObjectData_cls item in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    if (item.ObjectClass.Equals("DS"))
                    {
                        ObjectData_cls ObjectCur_DS_Obj = item;
                        objectDataSet_objs.Add(ObjectCur_DS_Obj);
                    }
                    else if (item.ObjectClass.Equals("IR"))
                    {
                        ObjectData_cls ObjectCur_IR_Obj = item;
                        objectItemRev_objs.Add(ObjectCur_IR_Obj);
                    }
                    else if (item.ObjectClass.Equals("I"))
                    {
                        ObjectData_cls ObjectCur_I_Obj = item;
                        objectItem_objs.Add(ObjectCur_I_Obj);
                    }
                }
                // Only Items are processed directly; revisions and datasets receive their results
                // through ResultToAllObjectsSet.
                foreach (ObjectData_cls ObjectForeach_I_Obj in objectItem_objs)
                {
                    ObjectData_cls ObjectCur_I_Obj = ObjectForeach_I_Obj;
                    RunForObject(ref ObjectCur_I_Obj);
                }
                ProcessStateInterpreted_cls ProcStateInterpreted_Obj = new ProcessStateInterpreted_cls();
                foreach (ObjectData_cls odForeach_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    ObjectData_cls odCur_Obj = odForeach_Obj;
                    odCur_Obj.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                    odCur_Obj.ObjectProcStateColStatusCur = ProcStateInterpreted_Obj.ProcessStateInterpreted(ref odCur_Obj ,CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
                    // An end time equal to the fixed sentinel compared here is replaced by the
                    // current time, which covers objects that no Item's result reached.
                    if (DateTime.Compare(odCur_Obj.ProcessData_Obj.ProcessTimeEnd, new DateTime(1900, 1, 1)) == 0)
                        odCur_Obj.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
                }
                CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
            }
            catch (Exception e_Obj)
            {
                jfr_Obj.Ex = e_Obj;
            }
            // This runs even after an exception, and its return value replaces jfr_Obj; the caught
            // exception is carried over to it.
            Exception e_Run = jfr_Obj.Ex;
            jfr_Obj = CLAGlobal.Instance.JobData2Result_Write();
            if (e_Run != null)
                jfr_Obj.Ex = e_Run;
            return jfr_Obj;
        }
        /// <summary>
        /// Start and end are set from two back-to-back reads of the clock, so the duration is close
        /// to zero, formatted with two decimals, for example "0.00". A failure while formatting it
        /// is swallowed and leaves ResMsg as it was.
        /// </summary>
        public ResultSecs_cls RunForObject(ref ObjectData_cls ObjectData_ObjCur_p)
        {
            ResetToDefaultValues();
            Tools.PrintLine(Tools.PrintType_enum.DoPrint, '.', "");

            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Start TCMultiSiteRepair for", ObjectData_ObjCur_p.ObjectCliName, true, "");
            ObjectData_ObjCur_p.ProcessData_Obj.ProcessTimeStart = DateAndTime.Now;
            ObjectData_ObjCur_p.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;

            try
            {
                Durat_ResultSec_Obj.ResMsg = ((ObjectData_ObjCur_p.ProcessData_Obj.ProcessTimeEnd.Subtract(ObjectData_ObjCur_p.ProcessData_Obj.ProcessTimeStart)).TotalSeconds).ToString("0.00");
            }
            catch (Exception e_Obj)
            {
            }

            ResultToAllObjectsSet(ref ObjectData_ObjCur_p);

            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "End TCMultiSiteRepair for", ObjectData_ObjCur_p.ObjectCliName, true, "");
            return ResultSecs_Obj;
        }

        /// <summary>
        /// Works in two passes. First, revisions whose ItemName equals the Item's take its result
        /// code, message, link, extended data and times. Then datasets whose ItemNameRev equals
        /// that of any matched revision take the same values, copied from the Item. Example: Item A
        /// with revisions A/01 and A/02 updates both revisions and every dataset of either one. The
        /// string Equals calls are case-sensitive.
        /// </summary>
        private void ResultToAllObjectsSet(ref ObjectData_cls ObjectData_obj_p)
        {
            List<ObjectData_cls> ObjectData_objs = new List<ObjectData_cls>();
            foreach (ObjectData_cls odForeach_Obj in objectItemRev_objs)
            {
                if (odForeach_Obj.ObjectIr.ItemName.Equals(ObjectData_obj_p.ObjectIr.ItemName))
                {
                    odForeach_Obj.ProcessData_Obj.ProcessResultCode = ObjectData_obj_p.ProcessData_Obj.ProcessResultCode;
                    odForeach_Obj.ProcessData_Obj.ProcessResultMsg = ObjectData_obj_p.ProcessData_Obj.ProcessResultMsg;
                    odForeach_Obj.ProcessData_Obj.ProcessResultLink = ObjectData_obj_p.ProcessData_Obj.ProcessResultLink;
                    odForeach_Obj.ProcessData_Obj.ProcessResultExtendedData = ObjectData_obj_p.ProcessData_Obj.ProcessResultExtendedData;
                    odForeach_Obj.ProcessData_Obj.ProcessTimeStart = ObjectData_obj_p.ProcessData_Obj.ProcessTimeStart;
                    odForeach_Obj.ProcessData_Obj.ProcessTimeEnd = ObjectData_obj_p.ProcessData_Obj.ProcessTimeEnd;
                    ObjectData_objs.Add(odForeach_Obj);
                }
            }
            foreach (ObjectData_cls odForeach_Obj in ObjectData_objs)
            {
                foreach (ObjectData_cls odForeach_DS_Obj in objectDataSet_objs)
                {
                    if (odForeach_DS_Obj.ObjectIr.ItemNameRev.Equals(odForeach_Obj.ObjectIr.ItemNameRev))
                    {
                        odForeach_DS_Obj.ProcessData_Obj.ProcessResultCode = ObjectData_obj_p.ProcessData_Obj.ProcessResultCode;
                        odForeach_DS_Obj.ProcessData_Obj.ProcessResultMsg = ObjectData_obj_p.ProcessData_Obj.ProcessResultMsg;
                        odForeach_DS_Obj.ProcessData_Obj.ProcessResultLink = ObjectData_obj_p.ProcessData_Obj.ProcessResultLink;
                        odForeach_DS_Obj.ProcessData_Obj.ProcessResultExtendedData = ObjectData_obj_p.ProcessData_Obj.ProcessResultExtendedData;
                        odForeach_DS_Obj.ProcessData_Obj.ProcessTimeStart = ObjectData_obj_p.ProcessData_Obj.ProcessTimeStart;
                        odForeach_DS_Obj.ProcessData_Obj.ProcessTimeEnd = ObjectData_obj_p.ProcessData_Obj.ProcessTimeEnd;
                    }
                }
            }
        }

        #endregion
    }
}
