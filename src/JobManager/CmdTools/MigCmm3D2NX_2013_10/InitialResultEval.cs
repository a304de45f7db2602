/*
 * Sets a result code, message and end time on each job object of the current data package, using
 * the XML extract read from CLAs_Obj.TcDataSetExtract_DPNE. The package is then written back
 * through JobData2Result_Write. Job objects are grouped by their revision puid. For each puid, the
 * matching revision in the extract is run through Evaluate, and its per-dataset results are copied
 * onto job objects with the same ObjectPuid. Evaluate builds a binary error counter and a warning
 * flag for each dataset from release-state and NX-dataset checks, then puts an OK, WRN or ERR
 * verdict in front of each message. An unreadable extract, a revision missing from it, or a
 * revision with no datasets gives a fixed code instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.TcExtractData_2013_10;
using JobManager.CmdTools.MigCmm3D2NX_2013_10;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

// ReSharper disable VBUseTernaryOperator
// ReSharper disable VBRedundantStringEnumeratorActiveChecking

namespace JobManager.CmdTools.MigCmm3D2NX_2013_10
{
    public class InitialResultEval
    {
        /// <summary>
        /// Supplies the package, the extract path, the two status values compared in Evaluate, and
        /// the write-back target; it is set once per run.
        /// </summary>
        readonly CLAs_cls CLAs_Obj;

        /// <summary>
        /// Private, so an instance exists only inside the static Run, which creates one per call.
        /// </summary>
        InitialResultEval(CLAs_cls clAsObj_p)
        {
            CLAs_Obj = clAsObj_p;
        }

        public static JF_Return_cls Run(CLAs_cls clAsObj_p)
        {
            var initialResultEval = new InitialResultEval(clAsObj_p);
            return initialResultEval.Run();
        }

        /// <summary>
        /// Every path falls through to the write-back below, so the package is written even when
        /// the extract could not be read.
        /// </summary>
        JF_Return_cls Run()
        {
            JobDataObjectsPackage_cls dataPackage = CLAs_Obj.Globals.JobData1ToProcess;
            var extractedData = TcExtractedData_cls.ReadFromXml(CLAs_Obj.TcDataSetExtract_DPNE);

            // A null extract marks every job object in the package with code "200", and no
            // evaluation takes place.
            if ((extractedData == null))
            {
                // Read error -> set error status to all objects and return
                foreach (var thisJobObject in dataPackage.ObjectDataSet_Obj.Values)
                {
                    // The foreach variable is read-only and cannot be passed by ref, so it is
                    // copied to a local for ProcessStateInterpreted.
                    var jobObject = thisJobObject;
                    jobObject.ProcessData_Obj.ProcessResultCode = "200";
                    jobObject.ProcessData_Obj.ProcessResultMsg = "ERR:Tc.Extractdata nf.";
                    jobObject.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
                    // The state is worked out after the code and message are set, because it is
                    // derived from the object and the job data.
                    jobObject.ObjectProcStateColStatusCur = Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref jobObject, dataPackage.JobData_Obj);
                }
            }
            else
            {
                //get unique WorkingRevision_puids of the jobs to process
                IEnumerable<string> ReleaseworkingRevision_puids =
                    dataPackage.ObjectDataSet_Obj
                               .Select(objectData => objectData.Value.ObjectIr.ir_puid)
                               .Distinct();

                //for each WorkingRevision_puid process all data sets
                foreach (var thisRevPuid in ReleaseworkingRevision_puids)
                {
                    //find the tc extracted data that match the processed jobs
                    ObjectDataSetOfItemRevision thisDataSetOfItemRevision =
                                (from i in extractedData.ObjectDataSetOfItemRevisions
                                 where Operators.CompareString(i.IR_Puid, thisRevPuid, false) == 0
                                 select i).FirstOrDefault();
                    // A revision missing from the extract marks its own job objects with code "200".
                    if (thisDataSetOfItemRevision == null)
                    {
                        // Scans the whole package and updates only objects whose ir_puid equals
                        // the missing revision puid, using a case-sensitive comparison.
                        foreach (var thisMissingObject in dataPackage.ObjectDataSet_Obj.Values)
                        {
                            var missingObject = thisMissingObject;
                            if ((Operators.CompareString(missingObject.ObjectIr.ir_puid, thisRevPuid, false) == 0))
                            {
                                missingObject.ProcessData_Obj.ProcessResultCode = "200";
                                missingObject.ProcessData_Obj.ProcessResultMsg = "ERR:Tc.Extractdata nf.";
                                missingObject.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
                                missingObject.ObjectProcStateColStatusCur = Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref missingObject, dataPackage.JobData_Obj);
                            }
                        }
                        // Skips Evaluate for this revision, leaving the other revisions to go on.
                        continue;
                    }
                    //use the tc extracted dataset
                    thisDataSetOfItemRevision = Evaluate(thisDataSetOfItemRevision);

                    // A revision that is found but has no datasets gets code "100", which is kept
                    // apart from the "200" used for a missing extract or revision.
                    if ((thisDataSetOfItemRevision.GetCmm3D2DDatasets().Count == 0))
                    {
                        foreach (var objectTocessData in dataPackage.ObjectDataSet_Obj.Values)
                        {
                            var objectToProcessData = objectTocessData;
                            if ((Operators.CompareString(objectToProcessData.ObjectIr.ir_puid, thisRevPuid, false) == 0))
                            {
                                objectToProcessData.ProcessData_Obj.ProcessResultCode = "100";
                                // The message shows the log link with its "#JobLog_lnk#" marker
                                // replaced by ".."; ProcessResultLink below keeps the link as
                                // generated.
                                objectToProcessData.ProcessData_Obj.ProcessResultMsg = string.Format("No DataSet found in TC use J.Lnk to view:'{0}'", Tools.JobLog_lnkGen(CLAs_Obj.TcDataSetExtract_DPNE).Replace("#JobLog_lnk#", ".."));
                                objectToProcessData.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
                                objectToProcessData.ProcessData_Obj.ProcessResultLink = Tools.JobLog_lnkGen(CLAs_Obj.TcDataSetExtract_DPNE);
                                objectToProcessData.ObjectProcStateColStatusCur = Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref objectToProcessData, dataPackage.JobData_Obj);
                            }
                        }
                        continue;
                    }

                    foreach (var objectData_ext in thisDataSetOfItemRevision.GetCmm3D2DDatasets())
                    {
                        //find the matching job data set
                        string puid_bak = objectData_ext.ObjectPuid;
                        // SingleOrDefault throws if two job objects share this puid, and gives
                        // null if none do.
                        ObjectData_cls objectData_results = (from jds in dataPackage.ObjectDataSet_Obj.Values where Operators.CompareString(jds.ObjectPuid, puid_bak, false) == 0 select jds).SingleOrDefault();

                        // overtake the results from the extracted Tc data
                        if (objectData_results != null)
                        {
                            // The counter built by Evaluate is copied, and its text form becomes
                            // the result code; for example, counter 1 gives code "1" and counter 0
                            // gives "0".
                            objectData_results.ProcessData_Obj.ProcessResultCodeBinary = objectData_ext.ProcessData_Obj.ProcessResultCodeBinary;
                            objectData_results.ProcessData_Obj.ProcessResultCode = objectData_results.ProcessData_Obj.ProcessResultCodeBinary.ToString();
                            objectData_results.ProcessData_Obj.ProcessResultMsg = objectData_ext.ProcessData_Obj.ProcessResultMsg;
                            objectData_results.ProcessData_Obj.ProcessResultHasWarning = objectData_ext.ProcessData_Obj.ProcessResultHasWarning;
                            objectData_results.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
                            objectData_results.ObjectProcStateColStatusCur = Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref objectData_results, dataPackage.JobData_Obj);
                        }
                        // if there is no matching job data set report an error....
                        else
                        {
                            // An extract dataset with no job object is only logged; its results
                            // are dropped, and the loop goes on with the next dataset.
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("ERR: for extracted Tc Dataset:[{0}] no correspondending Dataset found in JobData1ToProcess.", objectData_ext.ObjectCliNameCompactInfoForOutput), true, "");
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("ERR:  |-> results are useless and will be ignored."), true, "");
                        }
                    }
                }
            }

            // Write back Result Job Data - package
            CLAs_Obj.Globals.JobData2Result_Write(dataPackage);

            // A default return object is built no matter which of the branches above ran.
            return new JF_Return_cls();
        }

        /// <summary>
        /// Changes the given revision in place and returns that same object. The order matters: the
        /// counters are reset, the status checks may add 1, the part checks may reset a part's
        /// counter, and the last loop reads the counter and warning flag to choose the verdict.
        /// </summary>
        public ObjectDataSetOfItemRevision Evaluate(ObjectDataSetOfItemRevision ObjectDataSetOfItemRevision_p)
        {
            // The helper is built over this revision, so its status and NX checks work on the
            // revision's own datasets.
            var tools = new VerificationAndEvalTools_cls(ObjectDataSetOfItemRevision_p);
            List<ObjectData_cls> cmm3DPartsAndAssemblies = ObjectDataSetOfItemRevision_p.GetCmm3DPartsAndAssemblies();
            List<ObjectData_cls> cmm2DDrawings = ObjectDataSetOfItemRevision_p.GetCmm2DDrawings();
            List<ObjectData_cls> cmm3D2DDatasets = ObjectDataSetOfItemRevision_p.GetCmm3D2DDatasets();


            //  -------------------------------------vvv----------------------------------------
            //  -------------------------------------vvv----------------------------------------
            //  -------------------------------------vvv----------------------------------------
            //  --- bin0 / error counter is the vessel that carries all the checks results   ---
            //  --- all checks are pushed to this vessel as binary information               ---
            //  --- checking of the vessel by is will either allow or prevent NX processing  ---
            //  -------------------------------------^^^----------------------------------------
            //  -------------------------------------^^^----------------------------------------
            //  -------------------------------------^^^----------------------------------------
            //  -------------------------------------^^^----------------------------------------

            // initialize the bit - container bin0 / transfer the containers
            // to the error result status of each dataSet-Wrapper

            foreach (ObjectData_cls TcDataSet in cmm3D2DDatasets)
                TcDataSet.ProcessData_Obj.ProcessResultCodeBinary = 0;

            // Each assignment here replaces the dataset's message, so text that came from the
            // extract is lost. Initial status gives OK; approved status gives a warning but no
            // error; any other status adds 1 to the counter.
            foreach (ObjectData_cls TcDataSet in cmm3D2DDatasets)
            {
                if (tools.DatasetHasCmmInitialStatus(TcDataSet))
                    TcDataSet.ProcessData_Obj.ProcessResultMsg = "[Status:OK:" + TcDataSet.ObjectReleaseState + "]";
                else if (tools.DatasetHasCmmApprovedStatus(TcDataSet))
                {
                    TcDataSet.ProcessData_Obj.ProcessResultHasWarning = true;
                    TcDataSet.ProcessData_Obj.ProcessResultMsg = "[Status:WRN:" + TcDataSet.ObjectReleaseState + "]";
                }
                else
                {
                    // checked turns an integer overflow into an OverflowException; a single
                    // increment after the reset leaves the counter at 1.
                    TcDataSet.ProcessData_Obj.ProcessResultCodeBinary = checked(TcDataSet.ProcessData_Obj.ProcessResultCodeBinary + 1);
                    TcDataSet.ProcessData_Obj.ProcessResultMsg = "[Status:ERR:wrong:" + TcDataSet.ObjectReleaseState + "]";
                }
            }

            //check if released 3D parts have a matching NX Dataset(UgMaster)
            if (true)
            {
                // This runs only on 3D parts and assemblies. The counter resets below change only
                // the part that matches, and only when an NX master already exists.
                foreach (ObjectData_cls cmmPart in cmm3DPartsAndAssemblies)
                {
                    // WRN and OK share one branch: both mean an NX master was found, so the part
                    // is flagged as a warning.
                    switch (tools.Cmm3DPartHasMatchingNxMaster(cmmPart))
                    {
                        case ProcessResult_enum.WRN:
                        case ProcessResult_enum.OK:
                            cmmPart.ProcessData_Obj.ProcessResultHasWarning = true;
                            // Case 1: revision and part are both in the initial status. The single
                            // & evaluates both comparisons.
                            if (((Operators.CompareString(ObjectDataSetOfItemRevision_p.IrReleaseState, CLAs_Obj.Status_CMMInitial, false) == 0) & (Operators.CompareString(cmmPart.ObjectReleaseState, CLAs_Obj.Status_CMMInitial, false) == 0)))
                            {
                                cmmPart.ProcessData_Obj.ProcessResultCodeBinary = 0;
                                cmmPart.ProcessData_Obj.ProcessResultMsg = string.Format("[Status:OK:Case1:DSrelStat:{0}/IRrelStat:{1}]", cmmPart.ObjectReleaseState, ObjectDataSetOfItemRevision_p.IrReleaseState);
                            }
                            // Case 2: the revision has a non-empty status other than initial, and
                            // the part is approved.
                            if ((ObjectDataSetOfItemRevision_p.IrReleaseState.StringIsNotEmptyAndisNotEqualTo(CLAs_Obj.Status_CMMInitial) & (Operators.CompareString(cmmPart.ObjectReleaseState, CLAs_Obj.Status_CMMApproved, false) == 0)))
                            {
                                cmmPart.ProcessData_Obj.ProcessResultCodeBinary = 0;
                                cmmPart.ProcessData_Obj.ProcessResultMsg = string.Format("[Status:WRN:Case2:DSrelStat:{0}/IRrelStat:{1}]", cmmPart.ObjectReleaseState, ObjectDataSetOfItemRevision_p.IrReleaseState);
                            }
                            // Case 3 may hold at the same time as case 2. Each case replaces the
                            // message, so when several match, the last one's text is the one kept.
                            if ((ObjectDataSetOfItemRevision_p.IrReleaseState.StringIsNotEmptyAndisNotEqualTo(CLAs_Obj.Status_CMMInitial) & cmmPart.ObjectReleaseState.StringIsNotEmptyAndisNotEqualTo(CLAs_Obj.Status_CMMInitial)))
                            {
                                cmmPart.ProcessData_Obj.ProcessResultCodeBinary = 0;
                                cmmPart.ProcessData_Obj.ProcessResultMsg = string.Format("[Status:WRN:Case3:DSrelStat:{0}/IRrelStat:{1}]", cmmPart.ObjectReleaseState, ObjectDataSetOfItemRevision_p.IrReleaseState);
                            }
                            // Appended whether or not a case matched, so with no match it follows
                            // the message set earlier.
                            cmmPart.ProcessData_Obj.ProcessResultMsg += "[NxObj:WRN: because NX.Dataset(UgMaster) do already exist]";
                            break;
                        // ERR from the check means no NX master exists, which is the case wanted
                        // here; the part's counter and warning flag stay as they were.
                        case ProcessResult_enum.ERR:
                            cmmPart.ProcessData_Obj.ProcessResultMsg += "[NxObj:OK: because NX.Dataset(UgMaster) do not exist]";
                            break;
                    }
                }
            }

            //check if matching 2D Drawings have a matching NX Part-Dataset 
            if (true)
            {
                // Unlike the part check, this adds only the warning flag and a note; it never
                // resets the counter.
                foreach (ObjectData_cls cmm2DDraw in cmm2DDrawings)
                {
                    switch (tools.Cmm2DDrawHasMatchingNxPart(cmm2DDraw))
                    {
                        case ProcessResult_enum.OK:
                        case ProcessResult_enum.WRN:
                            // A drawing whose NX part already exists is marked as a warning, which
                            // later makes its verdict WRN and "[CMM:Skip]" if it has no error.
                            cmm2DDraw.ProcessData_Obj.ProcessResultHasWarning = true;
                            cmm2DDraw.ProcessData_Obj.ProcessResultMsg += "[NxObj:WRN: because NX.Dataset(UgPart) do already exist]";
                            break;
                        case ProcessResult_enum.ERR:
                            cmm2DDraw.ProcessData_Obj.ProcessResultMsg += "[NxObj:OK: because NX.Dataset(UgPart) do not exist]";
                            break;
                    }
                }
            }
            //  -------------------------------------------vvv---------------------------------------------
            //  -------------------------------------------vvv---------------------------------------------
            //--- if no errors (container is still empty) Run processing of the CMM job / or not ------
            foreach (ObjectData_cls dataset in cmm3D2DDatasets)
            {
                // The verdict comes from two inputs: counter 0 with no warning runs the CMM job,
                // counter 0 with a warning skips it, and any non-zero counter blocks it.
                string dataset_procStatus_trail;
                string dataset_procStat;
                if (dataset.ProcessData_Obj.ProcessResultCodeBinary == 0)
                {
                    if (!dataset.ProcessData_Obj.ProcessResultHasWarning)
                    {
                        dataset_procStatus_trail = "[CMM:DoRun]";
                        dataset_procStat = "OK";
                    }
                    else
                    {
                        dataset_procStat = "WRN";
                        dataset_procStatus_trail = "[CMM:Skip]";
                    }
                }
                else
                {
                    dataset_procStat = "ERR";
                    dataset_procStatus_trail = "[CMM:DoNotRun]";
                }
                // Example: an approved dataset with counter 0 and the warning flag set gets
                // "[initial:WRN][Status:WRN:<state>][CMM:Skip]", and Run copies it onto the job
                // object.
                dataset.ProcessData_Obj.ProcessResultMsg = string.Format(
                                                                         "[initial:{0}]{1}{2}",
                                                                         dataset_procStat,
                                                                         dataset.ProcessData_Obj.ProcessResultMsg,
                                                                         dataset_procStatus_trail);
            }
            // send back the concludend extracted data
            return ObjectDataSetOfItemRevision_p;
        }
    }
}
