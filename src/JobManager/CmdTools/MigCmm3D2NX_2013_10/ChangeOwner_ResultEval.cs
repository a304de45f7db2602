/*
 * Checks the owners of data sets belonging to the item revisions in the current job and writes a
 * result code and message back onto each object. The static Run builds an instance and calls the
 * private Run, which reads the extracted data XML named by the argument object and takes each
 * distinct revision uid of objects with class "DS". It looks that revision up in the extract and
 * records the outcome in one result section. Objects sharing that revision uid receive the
 * combined codes and messages, then all objects get an end time and an interpreted state before
 * the package is written out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using static JobManager.CmdTools.Controller.Tools;
using JobManager.CmdTools.TcExtractData_2013_10;


namespace JobManager.CmdTools.MigCmm3D2NX_2013_10
{
    public class ChangeOwner_ResultEval
    {
        /// <summary>
        /// Argument object for this run; it supplies the extract path, the owner pattern list and,
        /// through Globals, the job data package.
        /// </summary>
        readonly CLAs_cls CLAs_Obj;
        /// <summary>
        /// Holds the single "ChOwn" section whose combined codes and messages are copied onto
        /// objects.
        /// </summary>
        JobManagerResultSections.ResultSecs_cls ResultSecs_Obj;
        JobManagerResultSections.ResultSec_cls ChangeOwner_ResSec_Obj;

        /// <summary>
        /// Private, so outside code can only create an instance through the static Run.
        /// </summary>
        private ChangeOwner_ResultEval(
            CLAs_cls CLAs_Obj_p)
        {
            ResultSecs_Obj = new JobManagerResultSections.ResultSecs_cls("ChOwn", "1");
            CLAs_Obj = CLAs_Obj_p;
        }
        
        public static JF_Return_cls Run(
            CLAs_cls CLAs_Obj_p)
        {
            return new ChangeOwner_ResultEval(CLAs_Obj_p).Run();
        }

        private JF_Return_cls Run()
        {

            // Starting from an empty collection makes the combined codes reflect only the one
            // section added next.
            ResultSecs_Obj.ResultSec_Objs.Clear();
            ChangeOwner_ResSec_Obj = ResultSecs_Obj.AddNewResultSection("ChOwn", "0", "", false);

            TcExtractedData_cls TcExtractedData_Obj = TcExtractedData_cls.ReadFromXml(CLAs_Obj.TcDataSetExtract_DPNE);
            JobDataObjectsPackage_cls JobData1ToProcess_Obj = CLAs_Obj.Globals.JobData1ToProcess;

            // Get distinct itemRevisions with DS uids from XML
            IEnumerable<string> items_DSUids_List =
                JobData1ToProcess_Obj.ObjectDataSet_Obj
                .Where(objectData => objectData.Value.ObjectClass == "DS")
                .Select(objectData => objectData.Value.ObjectIr.ir_puid)
                .Distinct();

            foreach (var item_DSUid in items_DSUids_List)
            {
                ObjectDataSetOfItemRevision ObjectDataSetOfItemRevision_FromTcExtractedData =
                    TcExtractedData_Obj.ObjectDataSetOfItemRevisions.Where(element => element.IR_Puid == item_DSUid).FirstOrDefault();

                // The section is reused for every revision, so it is reset here; without this, a
                // failure on one revision would carry over to the next.
                ChangeOwner_ResSec_Obj.ResCode = "0";
                ChangeOwner_ResSec_Obj.ResMsg = "OK";

                // A revision missing from the extract gets code "200" instead of an owner check.
                if (ObjectDataSetOfItemRevision_FromTcExtractedData == null)
                {
                    ChangeOwner_ResSec_Obj.ResCode = "200";
                    ChangeOwner_ResSec_Obj.ResMsg = "ERR:Tc.Extractdata nf.";
                }
                else foreach (var DSObj in ObjectDataSetOfItemRevision_FromTcExtractedData.ObjectDataSets)
                {
                    // The owner is tested against the ';'-separated entries of
                    // ChangeOwner_FinalNotToLike; the first data set for which the helper reports
                    // ResultIsEverythingOk sets code "1" and stops the scan.
                    if (VALSALOR.Tools.JF_ToolsString.StringIsLikeOneElementInString(
                        CLAs_Obj.ChangeOwner_FinalNotToLike,
                        new[] { ';' },
                        DSObj.ObjectOwner).ResultIsEverythingOk)
                    {
                        ChangeOwner_ResSec_Obj.ResCode = "1";
                        ChangeOwner_ResSec_Obj.ResMsg = String.Format("ERR:Owner:{0} at leased at:{1}", DSObj.ObjectOwner, DSObj.ObjectName);
                        break;
                    }
                }

                // Writes this revision's outcome onto every object with the same revision uid,
                // whatever its ObjectClass.
                foreach (var ObjectData_Obj in JobData1ToProcess_Obj.ObjectDataSet_Obj.Values)
                {
                    if (ObjectData_Obj.ObjectIr.ir_puid == item_DSUid)
                    {
                        ObjectData_Obj.ProcessData_Obj.ProcessResultCode =
                            ResultSecs_Obj.EntireResCodes(false, ':');
                        ObjectData_Obj.ProcessData_Obj.ProcessResultMsg =
                            ResultSecs_Obj.EntireResMsg(false);
                    }
                }
            }

            // Runs for all objects, including those whose revision had no "DS" object and whose
            // result fields were not set above.
            foreach (var ObjectData_Obj in JobData1ToProcess_Obj.ObjectDataSet_Obj.Values)
            {
                ObjectData_cls objectData_Current = ObjectData_Obj;
                objectData_Current.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
                objectData_Current.ObjectProcStateColStatusCur = 
                    ProcessStateInterpreted_Obj.ProcessStateInterpreted(
                    ref objectData_Current, 
                    JobData1ToProcess_Obj.JobData_Obj);
            }

            // Persists the updated package; the returned JF_Return_cls is built with its defaults
            // whatever codes were set.
            CLAs_Obj.Globals.JobData2Result_Write(JobData1ToProcess_Obj);
            
            return new JF_Return_cls();
        }

        /// <summary>
        /// Copies the current combined message and codes onto the first object whose ObjectPuid
        /// matches the given one; the warning flag is set only when EntireResOK reports success,
        /// otherwise it keeps its previous value.
        /// </summary>
        public void Validate(
            JobDataObjectsPackage_cls JobData1ToProcess_p,
            ObjectData_cls ObjectData_Obj_p)
        {
            foreach (var ObjectData_Obj in JobData1ToProcess_p.ObjectDataSet_Obj.Values)
            {
                if (ObjectData_Obj.ObjectPuid == ObjectData_Obj_p.ObjectPuid)
                {
                    ObjectData_Obj.ProcessData_Obj.ProcessResultMsg = ResultSecs_Obj.EntireResMsg(false);
                    ObjectData_Obj.ProcessData_Obj.ProcessResultCode = ResultSecs_Obj.EntireResCodes(false, ':');

                    if (!ResultSecs_Obj.EntireResOK())
                    {
                        return;
                    }

                    ObjectData_Obj.ProcessData_Obj.ProcessResultHasWarning = ResultSecs_Obj.EntireResHasWRN();
                    return;
                }
            }
        }
    }
}
