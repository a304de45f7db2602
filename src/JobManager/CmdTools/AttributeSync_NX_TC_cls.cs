/*
 * Builds a CSV input for an external attribute-sync program from the item revisions of the current
 * job, runs that program once, and writes a result back to each revision and its datasets. Run
 * sorts the job objects into dataset, revision and item lists, then calls RunForObject per
 * revision; that call picks one dataset, reads its checkbox extract XML and appends one filled
 * template row. AttributeSyncExecute then writes all rows to one file, runs the program and parses
 * its log per revision. The per-revision result containers and the cached template lines live in
 * fields, so every RunForObject call must finish before AttributeSyncExecute runs.
 */
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using JobManager.CmdTools.CheckBox;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.CustomCmdTools_2016_04;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JobManager.CmdTools
{
    public class AttributeSync_NX_TC_cls
    {
        /// <summary>
        /// Caller's option object, held by reference; CheckboxDataGet rewrites its CBConfigXml path
        /// in place, so later calls see the resolved path.
        /// </summary>
        private CLAs_cls CLAs_Obj;
        /// <summary>
        /// Result container for the revision being processed; ResetToDefaultValues replaces it with
        /// a new instance for each revision, and the previous instance stays referenced from
        /// IRObjectsProcessResults.
        /// </summary>
        private JobManagerResultSections.ResultSecs_cls ResultSecs_Obj;
        private JobManagerResultSections.ResultSec_cls DataSet_ResultSec_Obj;
        private JobManagerResultSections.ResultSec_cls CheckBox_ResultSec_Obj;
        private JobManagerResultSections.ResultSec_cls ImportFile_ResultSec_Obj;
        /// <summary>
        /// Filled by Run from the job's objects whose class is "DS"; DatasetsForItemRevGet and
        /// ResultToAllObjectsSet look up a revision's datasets here by ItemNameRev.
        /// </summary>
        private List<ObjectData_cls> objectDataSet_objs = new List<ObjectData_cls>();
        private List<ObjectData_cls> objectItemRev_objs = new List<ObjectData_cls>();
        private List<ObjectData_cls> objectItem_objs = new List<ObjectData_cls>();
        /// <summary>
        /// One result container per processed item revision, added in RunForObject and read in
        /// AttributeSyncExecute, where the sync section is appended and the final codes are taken.
        /// </summary>
        private Dictionary<ObjectData_cls, JobManagerResultSections.ResultSecs_cls> IRObjectsProcessResults = new Dictionary<ObjectData_cls, JobManagerResultSections.ResultSecs_cls>();

        /// <summary>
        /// Template data row holding #Token# placeholders; it stays empty until the template is
        /// first read, and that emptiness is what triggers the one-time read in
        /// AttributeSyncInputFileContentGen.
        /// </summary>
        private string dataCsvLineToReplace = "";
        /// <summary>
        /// Accumulates the template's other lines once, then one filled data row per revision that
        /// passed all checks; AttributeSyncExecute writes this list as the program's input file.
        /// </summary>
        private List<string> attrSyncCSVInputFileLines = new List<string>();

        /// <summary>
        /// The options are only stored here; ResetToDefaultValues runs so the result fields are
        /// never null before Run.
        /// </summary>
        public AttributeSync_NX_TC_cls(ref CLAs_cls CLAs_Obj_p)
        {
            CLAs_Obj = CLAs_Obj_p;
            ResetToDefaultValues();
        }

        /// <summary>
        /// Creates a fresh result container with three sections, DS for dataset choice, CB for
        /// checkbox data and IF for the import file, each starting with code "0" and "OK". Later
        /// stages in RunForObject run only while EntireResOK holds on this container.
        /// </summary>
        public void ResetToDefaultValues()
        {
            ResultSecs_Obj = new JobManagerResultSections.ResultSecs_cls("AttributeSync", "0001");
            ResultSecs_Obj.ResultSec_Objs.Clear();
            DataSet_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("DS", "0", "OK", false);
            CheckBox_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("CB", "0", "OK", false);
            ImportFile_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("IF", "0", "OK", false);
        }

        /// <summary>
        /// Drives the whole job: classify objects, build a row per item revision, execute the sync
        /// once, interpret process states, drop revisions from the job data and write the job
        /// result. Exceptions from the main part are stored in ret.Ex and do not stop the cleanup
        /// and the final write.
        /// </summary>
        public JF_Return_cls Run()
        {
            JF_Return_cls ret = new JF_Return_cls();
            try
            {
                // sort job objects by object class
                foreach (ObjectData_cls ObjectData_obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    // Objects whose class is none of "DS", "IR" or "I" go into no list and take no
                    // part in the sync.
                    if (ObjectData_obj.ObjectClass.Equals("DS"))
                    {
                        objectDataSet_objs.Add(ObjectData_obj);
                    }
                    else if (ObjectData_obj.ObjectClass.Equals("IR"))
                    {
                        objectItemRev_objs.Add(ObjectData_obj);
                    }
                    else if (ObjectData_obj.ObjectClass.Equals("I"))
                    {
                        objectItem_objs.Add(ObjectData_obj);
                    }
                }

                // With no revisions the error is printed and the job pauses with a message; after
                // that the run continues with the remaining steps.
                if (objectItemRev_objs.Count == 0)
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "No ItemRevision objects have been found in the Job.", true, "");
                    Tools.Pause("Please add ItemRev objects to the job packet.", false);
                }

                foreach (ObjectData_cls ItemRev_ObjectData_objCur in objectItemRev_objs)
                {
                    // The loop variable cannot be passed by ref, so it is copied into a local
                    // first.
                    ObjectData_cls ItemRev_ObjectData_obj = ItemRev_ObjectData_objCur;
                    RunForObject(ref ItemRev_ObjectData_obj);
                }
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "", true, "");
                // Runs only after every revision has added its row, because it writes the single
                // input file from attrSyncCSVInputFileLines and parses results for all entries of
                // IRObjectsProcessResults.
                AttributeSyncExecute();
                ProcessStateInterpreted_cls ProcessStateInterpreted_Obj = new ProcessStateInterpreted_cls();
                foreach (var itemCur in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    var item = itemCur;
                    // Each object takes the job-wide process-state column before its state is
                    // interpreted from the job data.
                    item.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                    item.ObjectProcStateColStatusCur = ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref item, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
                    // An end time equal to the value compared here means no stage set one, so the
                    // current time is filled in; datasets already received their end time from
                    // ResultToAllObjectsSet and keep it.
                    if (DateTime.Compare(item.ProcessData_Obj.ProcessTimeEnd, new DateTime(1900, 1, 1)) == 0)
                    {
                        item.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
                    }
                }
                CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
            }
            catch (Exception ex)
            {
                ret.Ex = ex;
            }

            // Revisions only serve to group datasets, so they are removed from both the to-process
            // and the result dictionaries before the result is written; any exception in this
            // cleanup is ignored.
            try
            {
                // remove item revisions from job data to process
                foreach (var item in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.ToList())
                {
                    if (String.CompareOrdinal(item.Value.ObjectClass, "IR") == 0)
                    {
                        CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Remove(item.Key);
                    }
                }
                // remove item revisions from job data result
                foreach (var item in CLAGlobal.Instance.JobData2Result.ObjectDataSet_Obj.ToList())
                {
                    if (String.CompareOrdinal(item.Value.ObjectClass, "IR") == 0)
                    {
                        CLAGlobal.Instance.JobData2Result.ObjectDataSet_Obj.Remove(item.Key);
                    }
                }
            }
            catch (Exception)
            {
            }

            // write job data result
            ret = CLAGlobal.Instance.JobData2Result_Write();

            // The returned object is the one produced by JobData2Result_Write, which replaces the
            // ret built above.
            return ret;
        }

        /// <summary>
        /// Handles one item revision: finds its datasets, picks one, reads its checkbox data and
        /// appends a CSV row, and records the revision's result container. Each stage after the
        /// dataset choice runs only while the container is still OK, so the first failing stage
        /// decides the codes.
        /// </summary>
        public void RunForObject(ref ObjectData_cls IRObjectData_ObjCur_p)
        {
            // Resets the three sections so codes from the previous revision do not leak into this
            // one.
            ResetToDefaultValues();
            // Start
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "", true, "");
            Tools.PrintLine(Tools.PrintType_enum.DoPrint, '.', "");
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Start CB Attributes get for", IRObjectData_ObjCur_p.ObjectCliName, true, "");

            IRObjectData_ObjCur_p.ProcessData_Obj.ProcessTimeStart = DateTime.Now;

            // Datasets are matched by equal ItemNameRev of the revision they belong to.
            List<ObjectData_cls> DSObjectDatasOfIR_objs = DatasetsForItemRevGet(ref IRObjectData_ObjCur_p);

            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "", true, "");

            ObjectData_cls DataSetToSyncAttr_Obj = null;
            // Zero datasets sets DS code 101 and leaves DataSetToSyncAttr_Obj null; EntireResOK
            // then fails, so neither the checkbox read nor the row generation receives the null
            // dataset.
            if (DSObjectDatasOfIR_objs.Count == 0)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "No Datasets for this Item Rev have been found.", true, "");
                DataSet_ResultSec_Obj.ResCode = "101";
                DataSet_ResultSec_Obj.ResMsg = "No datasets found for IR";
            }
            else if (DSObjectDatasOfIR_objs.Count == 1)
            {
                DataSetToSyncAttr_Obj = DSObjectDatasOfIR_objs[0];
            }
            else
            {
                // With two or more datasets the selection rules run; these already read checkbox
                // data for each candidate and may set CB error codes on the current container.
                DataSetToSyncAttr_Obj = DatasetToSyncAttrGet(DSObjectDatasOfIR_objs);
            }

            if (DataSetToSyncAttr_Obj != null)
            {
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Dataset for sync attributes to tc:", DataSetToSyncAttr_Obj.ObjectCliNameForOutput, true, "");
            }
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "", true, "");

            CheckBox.Data_cls CheckBoxData = null;
            if (ResultSecs_Obj.EntireResOK())
            {
                // The chosen dataset's extract XML is read again here, even when
                // DatasetToSyncAttrGet already read it during selection.
                CheckBoxData = CheckboxDataGet(ref DataSetToSyncAttr_Obj);
            }

            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "", true, "");

            if (ResultSecs_Obj.EntireResOK())
            {
                AttributeSyncInputFileContentGen(ref DataSetToSyncAttr_Obj, CheckBoxData);
            }

            // Recorded even when a stage failed, so AttributeSyncExecute still writes the failure
            // codes to this revision and its datasets.
            IRObjectsProcessResults.Add(IRObjectData_ObjCur_p, ResultSecs_Obj);

            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "", true, "");
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "End CB Attributes get for", IRObjectData_ObjCur_p.ObjectCliName, true, "");
            // End

        }


        /// <summary>
        /// Copies the result code, message, link, extended data and start and end times from a
        /// revision to every dataset in objectDataSet_objs with the same ItemNameRev, so datasets
        /// report the same outcome as their revision.
        /// </summary>
        private void ResultToAllObjectsSet(ref ObjectData_cls itemRev_ObjectData_obj_p)
        {
            foreach (ObjectData_cls ds_objs in objectDataSet_objs)
            {
                if (ds_objs.ObjectIr.ItemNameRev.Equals(itemRev_ObjectData_obj_p.ObjectIr.ItemNameRev))
                {
                    ds_objs.ProcessData_Obj.ProcessResultCode = itemRev_ObjectData_obj_p.ProcessData_Obj.ProcessResultCode;
                    ds_objs.ProcessData_Obj.ProcessResultMsg = itemRev_ObjectData_obj_p.ProcessData_Obj.ProcessResultMsg;
                    ds_objs.ProcessData_Obj.ProcessResultLink = itemRev_ObjectData_obj_p.ProcessData_Obj.ProcessResultLink;
                    ds_objs.ProcessData_Obj.ProcessResultExtendedData = itemRev_ObjectData_obj_p.ProcessData_Obj.ProcessResultExtendedData;
                    ds_objs.ProcessData_Obj.ProcessTimeStart = itemRev_ObjectData_obj_p.ProcessData_Obj.ProcessTimeStart;
                    ds_objs.ProcessData_Obj.ProcessTimeEnd = itemRev_ObjectData_obj_p.ProcessData_Obj.ProcessTimeEnd;
                }
            }
        }

        /// <summary>
        /// Linear scan over all datasets of the job; the result keeps the order of
        /// objectDataSet_objs and is empty when none match.
        /// </summary>
        private List<ObjectData_cls> DatasetsForItemRevGet(ref ObjectData_cls itemRev_ObjectData_obj_p)
        {
            List<ObjectData_cls> DatasetsOfItemRev_objs = new List<ObjectData_cls>();
            // datasets by item rev
            foreach (ObjectData_cls ObjectData_obj_cur in objectDataSet_objs)
            {
                if (ObjectData_obj_cur.ObjectIr.ItemNameRev.Equals(itemRev_ObjectData_obj_p.ObjectIr.ItemNameRev))
                {
                    DatasetsOfItemRev_objs.Add(ObjectData_obj_cur);
                }
            }
            return DatasetsOfItemRev_objs;
        }


        /// <summary>
        /// Picks one dataset out of several by applying checks in order and stopping at the first
        /// one that leaves exactly one candidate: a single dataset with pattern drawings, a single
        /// name containing the item id, a single newest modification date, a single SF_REVNO value
        /// fitting the revision, and otherwise the last name in alphabetical order.
        /// </summary>
        private ObjectData_cls DatasetToSyncAttrGet(List<ObjectData_cls> datasetsOfIr)
        {
            Dictionary<ObjectData_cls, Data_cls> DatasetsCBData_obj = new Dictionary<ObjectData_cls, Data_cls>();
            // checkbox data of each dataset
            Data_cls CBData_cur_obj;
            // Each candidate's extract XML is read; a candidate is kept for the checkbox-based
            // checks only while the container is OK. The CB section is not reset inside this loop,
            // so after one failed read every later candidate is also left out.
            foreach (ObjectData_cls objTmpCur in datasetsOfIr)
            {
                ObjectData_cls objTmp = objTmpCur;
                CBData_cur_obj = CheckboxDataGet(ref objTmp);
                if (ResultSecs_Obj.EntireResOK())
                {
                    DatasetsCBData_obj.Add(objTmp, CBData_cur_obj);
                }
            }

            List<ObjectData_cls> outputList = new List<ObjectData_cls>();
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "", true, "");
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "More than one dataset for ir was found, start checks to get dataset for attr sync:", true, "");
            // check 1: if xmls only one with drawings --> the one with drawings
            outputList.Clear();
            // A dataset is added once per drawing that has patterns, so a single dataset with two
            // such drawings yields a count of two and this check does not decide.
            foreach (var item in DatasetsCBData_obj)
            {
                ObjectData_cls key_cur = item.Key;
                Data_cls CBData_cur = item.Value;
                if (CBData_cur.Data.CheckBoxData.Drawings != null)
                {
                    foreach (Data_cls.Drawing d in CBData_cur.Data.CheckBoxData.Drawings)
                    {
                        if (d.hasPatterns)
                        {
                            outputList.Add(key_cur);
                        }
                    }
                }
            }
            ObjectData_cls ObjectData_cur_retValue;
            if (outputList.Count == 1)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Eineindeutigkeit für UGPart enthält Zeichnungsdaten -> True : " + outputList[0].ObjectCliNameForOutput, true, "");
                ObjectData_cur_retValue = outputList[0];
            }
            else
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Eineindeutigkeit für UGPart enthält Zeichnungsdaten -> False", true, "");
                // check 2: dataset name with itemId
                outputList.Clear();
                // Uses all candidates, including any dropped from the checkbox dictionary.
                // Example: item name "4711" matches the dataset name "4711_model" and "4711_draw"
                // alike, giving two entries and passing on to the next check.
                foreach (ObjectData_cls item in datasetsOfIr)
                {
                    if (item.ObjectName.Contains(item.ObjectIr.ItemName))
                    {
                        outputList.Add(item);
                    }
                }
                if (outputList.Count == 1)
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Eineindeutigkeit für UGPart enthält ItemID -> True : " + outputList[0].ObjectCliNameForOutput, true, "");
                    ObjectData_cur_retValue = outputList[0];
                }
                else
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Eineindeutigkeit für UGPart enthält ItemID -> False", true, "");
                    // check 3: dataset with newest last mod date
                    outputList.Clear();
                    // Keeps every candidate sharing the latest ObjectLastModDate: a later date
                    // clears the list, an equal date appends. Example: dates D1 < D2 = D2 leave
                    // two entries, so the check does not decide.
                    foreach (ObjectData_cls item in datasetsOfIr)
                    {
                        if (outputList.Count > 0)
                        {
                            if (DateTime.Compare(outputList[0].ObjectLastModDate, item.ObjectLastModDate) < 0)
                            {
                                outputList.Clear();
                                outputList.Add(item);
                            }
                            else if (DateTime.Compare(outputList[0].ObjectLastModDate, item.ObjectLastModDate) == 0)
                            {
                                outputList.Add(item);
                            }
                        }
                        else
                        {
                            outputList.Add(item);
                        }
                    }
                    if (outputList.Count == 1)
                    {
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Eineindeutigkeit für UGPart mit neuestem Änderungsdatum -> True : " + outputList[0].ObjectCliNameForOutput, true, "");
                        ObjectData_cur_retValue = outputList[0];
                    }
                    else
                    {
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Eineindeutigkeit für UGPart mit neuestem Änderungsdatum -> False", true, "");
                        // check 4: SF_REVNO fits the revision (rev 0: empty, other revs: filled)
                        outputList.Clear();
                        // Revision "0" accepts an SF_REVNO value that is empty, blank or "." after
                        // trimming; any other revision needs a value that is none of these. Only
                        // the first attribute titled SF_REVNO (compared upper-case) is used per
                        // dataset, and datasets without it are not added.
                        foreach (var item in DatasetsCBData_obj)
                        {
                            ObjectData_cls key_cur = item.Key;
                            Data_cls CBData_cur = item.Value;
                            foreach (Data_cls.Attribute attrFromCbData in CBData_cur.Data.CheckBoxData.PartHeader.Attributes)
                            {
                                if (attrFromCbData.Titel.ToUpper().Equals("SF_REVNO"))
                                {
                                    if (key_cur.ObjectIr.Rev.Equals("0"))
                                    {
                                        if (String.IsNullOrEmpty(attrFromCbData.Value.Trim()) || attrFromCbData.Value.Trim().Equals("."))
                                        {
                                            outputList.Add(key_cur);
                                        }
                                    }
                                    else
                                    {
                                        if (!String.IsNullOrEmpty(attrFromCbData.Value.Trim()) && !attrFromCbData.Value.Trim().Equals("."))
                                        {
                                            outputList.Add(key_cur);
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                        if (outputList.Count == 1)
                        {
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Eineindeutigkeit für SF_REVNO Attributewert -> True : " + outputList[0].ObjectCliNameForOutput, true, "");
                            ObjectData_cur_retValue = outputList[0];
                        }
                        else
                        {
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Eineindeutigkeit für SF_REVNO Attributewert -> False", true, "");
                            // final check: select r.UGPart at the end of sorted list 
                            outputList.Clear();
                            // outputList now refers to the caller's list, so the descending sort
                            // below reorders datasetsOfIr itself.
                            outputList = datasetsOfIr;
                            // Comparing y to x sorts names in descending order, so index 0 holds
                            // the alphabetically last name; for "A_part" and "B_part", "B_part" is
                            // chosen.
                            outputList.Sort(delegate (ObjectData_cls x, ObjectData_cls y)
                            {
                                return y.ObjectName.CompareTo(x.ObjectName);
                            });
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Eineindeutigkeit für letzter in der alphabetischen Reihenfolge der UGPart-Namen:", true, "");
                            int i = 0;
                            foreach (ObjectData_cls item in outputList)
                            {
                                if (i == 0)
                                {
                                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, " |-> TRUE  : ", item.ObjectCliNameForOutput, true, "");
                                }
                                else
                                {
                                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, " |-> FALSE : ", item.ObjectCliNameForOutput, true, "");
                                }
                                i++;
                            }
                            ObjectData_cur_retValue = outputList[0];
                        }
                    }
                }
            }
            return ObjectData_cur_retValue;
        }


        /// <summary>
        /// Reads the checkbox extract XML of one dataset and reports failures on the CB section:
        /// 201 for a missing config, 202 for a missing extract, 203 for a read that reports an
        /// error and 204 for an exception. It returns null for 201 and 202 but a Data_cls object
        /// for 203 and 204, so callers check the result container, not null.
        /// </summary>
        private Data_cls CheckboxDataGet(ref ObjectData_cls objectDataCur_obj_p)
        {
            Data_cls CBData_obj = null;

            // set cbconfig xml path
            if (!File.Exists(CLAs_Obj.CBConfigXml))
            {
                // A config path that is not an existing file is taken as relative to the
                // "02-BinClient.Custom" folder under the %JobMgr_Root_DP% environment value; the
                // combined path is stored back into CLAs_Obj, so this resolution happens once.
                string JobMgrRoot_DP = JF_ToolsString.StringEnvironValuesGet("%JobMgr_Root_DP%");
                if (Directory.Exists(JobMgrRoot_DP))
                {
                    string JobMgrCBSettingsDP = Path.Combine(JobMgrRoot_DP, "02-BinClient.Custom");
                    CLAs_Obj.CBConfigXml = Path.Combine(JobMgrCBSettingsDP, CLAs_Obj.CBConfigXml);
                }
            }

            if (!File.Exists(CLAs_Obj.CBConfigXml))
            {
                CheckBox_ResultSec_Obj.ResCode = "201";
                CheckBox_ResultSec_Obj.ResMsg = "CBConfigXml file was not found";
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "CBConfig.xml fnf. ERR", CLAs_Obj.CBConfigXml, true, "");
            }
            else
            {
                CheckBoxConfigSettings.CBConfig_Settings_cls CBConfig_Settings_Obj = new CheckBoxConfigSettings.CBConfig_Settings_cls();
                CBConfig_Settings_Obj.LoadSettings(CLAs_Obj.CBConfigXml, ref CBConfig_Settings_Obj);
                // Write setting to global
                CLAGlobal.Instance.JobMgrDataOrg_Root_DP = CBConfig_Settings_Obj.JobMgrDataOrg_Root_DP;
                CLAGlobal.Instance.JobMgrDataOrg_BaseNameSchema = CBConfig_Settings_Obj.JobMgrDataOrg_BaseNameSchema;
                CLAGlobal.Instance.JobMgrDataOrg_FileNameSchema = CBConfig_Settings_Obj.JobMgrDataOrg_FileNameSchema;
                CLAGlobal.Instance.ResultClassification_DPNE = CBConfig_Settings_Obj.CBExtractionResultClassification_DPNE;

                CBTools_2012_05.Main_cls.CBDataArchivOrg_cls CBDataArchivOrg_Obj = new CBTools_2012_05.Main_cls.CBDataArchivOrg_cls(CLAGlobal.Instance);

                string CBExtractSuffixFromConf = CBConfig_Settings_Obj.CBExtractionSuffix1;
                // The second extraction suffix is used only when CBConfVersionExt equals "VER2"
                // ignoring case; any other value keeps the first suffix.
                if (CLAs_Obj.CBConfVersionExt.ToUpper().Equals("VER2"))
                {
                    CBExtractSuffixFromConf = CBConfig_Settings_Obj.CBExtractionSuffix2;
                }

                // Derives the extract XML path for this dataset from the archive layout, the
                // chosen suffix and the ".xml" extension.
                string AttributeSyncInputCBExtractXmlFileDPNE = CBDataArchivOrg_Obj.CBDataOrg_DPNE(objectDataCur_obj_p, CBExtractSuffixFromConf, ".xml");
                if (!File.Exists(AttributeSyncInputCBExtractXmlFileDPNE))
                {
                    CheckBox_ResultSec_Obj.ResCode = "202";
                    CheckBox_ResultSec_Obj.ResMsg = "CBExtractXml file was not found";
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "CBExtractXml.xml fnf. ERR", AttributeSyncInputCBExtractXmlFileDPNE, true, "");
                }
                else
                {
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "CBExtractXml file:", AttributeSyncInputCBExtractXmlFileDPNE, true, "");
                    CBData_obj = new Data_cls();
                    try
                    {
                        CBData_obj.ReadFromXMLFile(AttributeSyncInputCBExtractXmlFileDPNE);
                        if (!CBData_obj.ExecutingReturn.ResultIsEverythingOk)
                        {
                            CheckBox_ResultSec_Obj.ResCode = "203";
                            CheckBox_ResultSec_Obj.ResMsg = "err on reading CBExtractXml file";
                            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Err reading CBExtractXml.xml", AttributeSyncInputCBExtractXmlFileDPNE, true, "");
                            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "CBData Err.Msg:", CBData_obj.ExecutingReturn.ErrMsg, true, "");
                            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "CBData Exp.Msg:", CBData_obj.ExecutingReturn.Ex, true, "");
                            return CBData_obj;
                        }
                    }
                    catch (Exception ex)
                    {
                        CheckBox_ResultSec_Obj.ResCode = "204";
                        CheckBox_ResultSec_Obj.ResMsg = "ex on reading CBExtractXml file";
                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "ex on reading CBExtractXml.xml", AttributeSyncInputCBExtractXmlFileDPNE, true, "");
                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "ex message", ex, true, "");
                    }
                }
            }

            return CBData_obj;
        }

        /// <summary>
        /// Appends one CSV data row for the chosen dataset to attrSyncCSVInputFileLines. The first
        /// call reads the template, takes its last non-empty line as the data row and stores all
        /// other lines once; later calls reuse the cached row. Failures set IF codes 301 to 304 and
        /// add no row.
        /// </summary>
        private void AttributeSyncInputFileContentGen(ref ObjectData_cls DSObjectData_obj_p, Data_cls CBData_p)
        {
            if (!File.Exists(CLAs_Obj.AttrSyncInputTemplateFile_DPNE))
            {
                ImportFile_ResultSec_Obj.ResCode = "301";
                ImportFile_ResultSec_Obj.ResMsg = "input template file not found";
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Attr sync input csv file not found: ", CLAs_Obj.AttrSyncInputTemplateFile_DPNE, true, "");
                return;
            }
            // The template is read only while no data row is cached, so a failure leaves the row
            // empty and the next revision tries the read again.
            if (String.IsNullOrEmpty(dataCsvLineToReplace))
            {
                try
                {
                    JF_ToolsFile.JF_FileProcessing_cls CsvFileCopy_cls = new JF_ToolsFile.JF_FileProcessing_cls(CLAs_Obj.AttrSyncInputTemplateFile_DPNE);
                    CsvFileCopy_cls.FileReadAllText();
                    if (!CsvFileCopy_cls.Result.ResultIsEverythingOk)
                    {
                        ImportFile_ResultSec_Obj.ResCode = "304";
                        ImportFile_ResultSec_Obj.ResMsg = "err on reading input csv file";
                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "error on reading input csv file:", CsvFileCopy_cls.Result.ErrMsg, true, "");
                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "exception:", CsvFileCopy_cls.Result.Ex, true, "");
                        return;
                    }
                    // The last non-empty line is the data row; a template with no non-empty line
                    // makes this index -1, which throws and is reported as 303.
                    string lastLine = CsvFileCopy_cls.ListOfString_LinesWithOutEmpty_TextLines[CsvFileCopy_cls.ListOfString_LinesWithOutEmpty_TextLines.Count - 1];
                    if (!String.IsNullOrEmpty(lastLine.Trim()))
                    {
                        dataCsvLineToReplace = lastLine;
                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "csv data line to replace: ", dataCsvLineToReplace, true, "");
                    }
                    else
                    {
                        ImportFile_ResultSec_Obj.ResCode = "302";
                        ImportFile_ResultSec_Obj.ResMsg = "csv data line to replace is empty";
                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "csv data line to replace is empty, check csv input template file: ", CsvFileCopy_cls.ListOfString_TextString, true, "");
                        return;
                    }
                    // Every line equal to the data row text is left out, so only the lines before
                    // it and any others that differ are kept, once for the whole job.
                    foreach (string csvLine in CsvFileCopy_cls.ListOfString_LinesWithOutEmpty_TextLines)
                    {
                        if (!csvLine.Equals(dataCsvLineToReplace))
                        {
                            attrSyncCSVInputFileLines.Add(csvLine);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ImportFile_ResultSec_Obj.ResCode = "303";
                    ImportFile_ResultSec_Obj.ResMsg = "ex on reading input csv file";
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "exception on reading input csv file:", CLAs_Obj.AttrSyncInputTemplateFile_DPNE, true, "");
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "exception:", ex, true, "");
                    return;
                }
            }
            // Fills placeholders with this dataset's values; the row text is always taken from the
            // cached template, never from a previously filled row.
            string dataLineForDs = FillGitterVar(dataCsvLineToReplace, ref DSObjectData_obj_p, ref CBData_p);
            // delete all #<Value># left overs
            string[] splitDataLineForDs = dataCsvLineToReplace.Split(CLAs_Obj.AttrSyncInputCsvFileDelimiter);
            for (int i = 0; i < splitDataLineForDs.Length; i++)
            {
                String csvTextTmp = splitDataLineForDs[i];
                if (dataLineForDs.Contains(csvTextTmp) && csvTextTmp.StartsWith("#") && csvTextTmp.EndsWith("#"))
                {
                    dataLineForDs = dataLineForDs.Replace(csvTextTmp, "");
                }
            }
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, string.Format("CSV data {0}:", DSObjectData_obj_p.ObjectIr.ItemNameRev), dataLineForDs, true, "");
            attrSyncCSVInputFileLines.Add(dataLineForDs);
        }

        /// <summary>
        /// Replaces #Name# placeholders with CSV-safe values: first fixed fields of the dataset and
        /// its revision, then one #Titel# token for each header attribute of the checkbox data.
        /// Because fixed fields go first, a header attribute titled like a fixed token, such as
        /// "ItemId", finds nothing left to replace.
        /// </summary>
        private string FillGitterVar(string textToReplace_p, ref ObjectData_cls ObjectDataItem_Obj, ref Data_cls CBData_p)
        {

            string retString = textToReplace_p;

            retString = retString.Replace("#ItemId#", CSVConformValueGet(ObjectDataItem_Obj.ObjectIr.ItemName));
            retString = retString.Replace("#Rev#", CSVConformValueGet(ObjectDataItem_Obj.ObjectIr.Rev));
            retString = retString.Replace("#IrId#", CSVConformValueGet(ObjectDataItem_Obj.ObjectIr.ItemNameRev));
            retString = retString.Replace("#Ir_Puid#", CSVConformValueGet(ObjectDataItem_Obj.ObjectIr.ir_puid));

            retString = retString.Replace("#ObjectId#", CSVConformValueGet(ObjectDataItem_Obj.ObjectId));
            retString = retString.Replace("#ObjectName#", CSVConformValueGet(ObjectDataItem_Obj.ObjectName));
            retString = retString.Replace("#ObjectType#", CSVConformValueGet(ObjectDataItem_Obj.ObjectType));
            retString = retString.Replace("#ObjectOwningSiteId#", CSVConformValueGet(ObjectDataItem_Obj.ObjectOwningSiteID));
            retString = retString.Replace("#ObjectFromSiteId#", CSVConformValueGet(ObjectDataItem_Obj.ObjectFromSiteID));
            retString = retString.Replace("#ObjectCliName#", CSVConformValueGet(ObjectDataItem_Obj.ObjectCliName));
            retString = retString.Replace("#ObjectFs_Vol#", CSVConformValueGet(ObjectDataItem_Obj.ObjectFs_Vol));
            retString = retString.Replace("#ObjectFs_NE#", CSVConformValueGet(ObjectDataItem_Obj.ObjectFs_NE));
            retString = retString.Replace("#ObjectFs_DPNE#", CSVConformValueGet(ObjectDataItem_Obj.ObjectFs_DPNE));
            retString = retString.Replace("#ObjectGroup#", CSVConformValueGet(ObjectDataItem_Obj.ObjectGroup));
            retString = retString.Replace("#ObjectOwner#", CSVConformValueGet(ObjectDataItem_Obj.ObjectOwner));
            retString = retString.Replace("#ObjectPuid#", CSVConformValueGet(ObjectDataItem_Obj.ObjectPuid));
            retString = retString.Replace("#IrNameCLI#", CSVConformValueGet(ObjectDataItem_Obj.ObjectCliNameParse_Obj.IrNameCLI));
            retString = retString.Replace("#ItemIdCLI#", CSVConformValueGet(ObjectDataItem_Obj.ObjectCliNameParse_Obj.ItemIdCLI));
            // Dates are turned into text with the current culture's default format before
            // escaping.
            retString = retString.Replace("#ObjectCreateDate#", CSVConformValueGet(Convert.ToString(ObjectDataItem_Obj.ObjectCreateDate)));
            retString = retString.Replace("#ObjectFs_DPNE#", CSVConformValueGet(ObjectDataItem_Obj.ObjectFs_DPNE));
            retString = retString.Replace("#ObjectLastModDate#", CSVConformValueGet(Convert.ToString(ObjectDataItem_Obj.ObjectLastModDate)));
            retString = retString.Replace("#ObjectLastModUser#", CSVConformValueGet(ObjectDataItem_Obj.ObjectLastModUser));
            retString = retString.Replace("#ObjectUgMaster_Type#", CSVConformValueGet(ObjectDataItem_Obj.ObjectUgMaster_Type));

            retString = retString.Replace("#ProcStateCol01#", CSVConformValueGet(ObjectDataItem_Obj.ProcStateCol01));
            retString = retString.Replace("#ProcStateCol02#", CSVConformValueGet(ObjectDataItem_Obj.ProcStateCol02));
            retString = retString.Replace("#ProcStateCol03#", CSVConformValueGet(ObjectDataItem_Obj.ProcStateCol03));
            retString = retString.Replace("#ProcStateCol04#", CSVConformValueGet(ObjectDataItem_Obj.ProcStateCol04));
            retString = retString.Replace("#ProcStateCol05#", CSVConformValueGet(ObjectDataItem_Obj.ProcStateCol05));
            retString = retString.Replace("#ProcStateCol06#", CSVConformValueGet(ObjectDataItem_Obj.ProcStateCol06));
            retString = retString.Replace("#ProcStateCol07#", CSVConformValueGet(ObjectDataItem_Obj.ProcStateCol07));
            retString = retString.Replace("#ProcStateCol08#", CSVConformValueGet(ObjectDataItem_Obj.ProcStateCol08));
            retString = retString.Replace("#ProcStateCol09#", CSVConformValueGet(ObjectDataItem_Obj.ProcStateCol09));
            retString = retString.Replace("#ProcStateCol10#", CSVConformValueGet(ObjectDataItem_Obj.ProcStateCol10));
            retString = retString.Replace("#ProcStateCol11#", CSVConformValueGet(ObjectDataItem_Obj.ProcStateCol11));
            retString = retString.Replace("#ProcStateCol12#", CSVConformValueGet(ObjectDataItem_Obj.ProcStateCol12));
            retString = retString.Replace("#ProcStateCol13#", CSVConformValueGet(ObjectDataItem_Obj.ProcStateCol13));
            retString = retString.Replace("#ProcStateCol14#", CSVConformValueGet(ObjectDataItem_Obj.ProcStateCol14));
            retString = retString.Replace("#ProcStateCol15#", CSVConformValueGet(ObjectDataItem_Obj.ProcStateCol15));
            retString = retString.Replace("#ProcStateCol16#", CSVConformValueGet(ObjectDataItem_Obj.ProcStateCol16));
            retString = retString.Replace("#ProcStateCol17#", CSVConformValueGet(ObjectDataItem_Obj.ProcStateCol17));
            retString = retString.Replace("#ProcStateCol18#", CSVConformValueGet(ObjectDataItem_Obj.ProcStateCol18));
            retString = retString.Replace("#ProcStateCol19#", CSVConformValueGet(ObjectDataItem_Obj.ProcStateCol19));
            retString = retString.Replace("#ProcStateCol20#", CSVConformValueGet(ObjectDataItem_Obj.ProcStateCol20));
            retString = retString.Replace("#ProcStateColRf#", CSVConformValueGet(ObjectDataItem_Obj.ProcStateColRf));
            retString = retString.Replace("#ProcStateColMc#", CSVConformValueGet(ObjectDataItem_Obj.ProcStateColMc));

            //datahead attribs from checkbox
            foreach (var attrFromCbData in CBData_p.Data.CheckBoxData.PartHeader.Attributes)
            {
                // Example: an attribute titled "MATERIAL" replaces "#MATERIAL#"; the match is
                // case-sensitive, unlike the SF_REVNO check.
                string tmp = string.Format(@"#" + "{0}" + "#", attrFromCbData.Titel);
                retString = retString.Replace(tmp, CSVConformValueGet(attrFromCbData.Value));
            }

            return retString;
        }

        /// <summary>
        /// Escapes one value for the CSV row: embedded quotes are doubled, and the value is wrapped
        /// in quotes when it holds a quote or the delimiter. Example with ';': a"b becomes "a""b"
        /// and x;y becomes "x;y". The value must not be null, since Replace is called on it
        /// directly.
        /// </summary>
        private string CSVConformValueGet(string value_p)
        {
            string ret = value_p;
            // value with " to ""
            ret = ret.Replace("\"", "\"\"");
            // value with " or csv delimiter to "value"
            if (ret.Contains("\"") | ret.Contains(Convert.ToString(CLAs_Obj.AttrSyncInputCsvFileDelimiter)))
            {
                ret = "\"" + ret + "\"";
            }
            return ret;
        }

        /// <summary>
        /// Puts a backslash before each double quote so the value can sit inside the quoted -u, -p
        /// and -g arguments; example: a"b becomes a\"b.
        /// </summary>
        private static string CmdArgValueEscape(object value_p)
        {
            return Convert.ToString(value_p).Replace("\"", "\\\"");
        }

        /// <summary>
        /// Runs the sync once for all revisions: writes the input file, calls the configured shell
        /// program, saves its output and reads its log. Its own AS section starts with code "0" and
        /// is copied into every revision's container before that revision's log lines are checked.
        /// </summary>
        private void AttributeSyncExecute()
        {
            JobManagerResultSections.ResultSec_cls AS_Execute_ResultSec_Obj = new JobManagerResultSections.ResultSec_cls("AS", "0", "", false);
            // The input file keeps the template's extension, so its format follows the template
            // the rows came from.
            string inputFile_DPNE = Path.Combine(CLAs_Obj.JobTemp_DP, "01-AttributeSyncInputFile" + JF_ToolsFile.ParsePath_E(CLAs_Obj.AttrSyncInputTemplateFile_DPNE));
            string logFile_DPNE = Path.Combine(CLAs_Obj.JobTemp_DP, "02-AttributeSync.log");
            List<string> logFileLines = new List<string>();
            // Write csv input file
            try
            {
                JF_ToolsFile.JF_FileProcessing_cls file1 = new JF_ToolsFile.JF_FileProcessing_cls(inputFile_DPNE);
                file1.ListOfString_AddRange(attrSyncCSVInputFileLines);
                file1.FileWriteAllText(false);
                if (!file1.Result.ResultIsEverythingOk)
                {
                    AS_Execute_ResultSec_Obj.ResCode = "401";
                    AS_Execute_ResultSec_Obj.ResMsg = "err on writing cs input file";
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Err on writing csv input file", inputFile_DPNE, true, "");
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Error message: ", file1.Result.ErrMsg, true, "");
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Ex message: ", file1.Result.Ex, true, "");
                }
                // Checked separately from the write result, so a file that is missing after a
                // write reported as OK still stops execution with 403.
                if (!File.Exists(inputFile_DPNE))
                {
                    AS_Execute_ResultSec_Obj.ResCode = "403";
                    AS_Execute_ResultSec_Obj.ResMsg = "err csv input file not found";
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "err csv input file not found", inputFile_DPNE, true, "");
                }
            }
            catch (Exception ex)
            {
                AS_Execute_ResultSec_Obj.ResCode = "402";
                AS_Execute_ResultSec_Obj.ResMsg = "err on writing csv input file";
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Err on writing csv input file", inputFile_DPNE, true, "");
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Ex message: ", ex, true, "");
            }


            // Execute Bat
            if (AS_Execute_ResultSec_Obj.ResOk)
            {
                // Single quotes around the configured arguments are trimmed; the call options are
                // ordered as input file, log file, optional -nodryrun, then the configured
                // arguments, then -u, -p and -g.
                string batchAttrSyncCallArgs = CLAGlobal.Instance.ShellExecArguments.Trim('\'');
                // replace placeholders with values
                batchAttrSyncCallArgs = String.Format("-input={0} -log={1} {2}", inputFile_DPNE, logFile_DPNE, (!CLAs_Obj.AttrSyncDryRun ? "-nodryrun" : "")) + batchAttrSyncCallArgs;
                batchAttrSyncCallArgs = batchAttrSyncCallArgs + String.Format(" -u=\"{0}\" -p=\"{1}\" -g=\"{2}\"", CmdArgValueEscape(CLAGlobal.Instance.u), CmdArgValueEscape(CLAGlobal.Instance.p), CmdArgValueEscape(CLAGlobal.Instance.g));

                string retOutput = "";
                string retOutErr = "";
                TimeSpan timeSpanMaxShellExec = TimeSpan.FromSeconds(CLAGlobal.Instance.ShellMaxDurationSEC);
                string executeLogFile_DPNE = Path.Combine(CLAs_Obj.JobTemp_DP, "03-CmdJobLog.txt");
                string executeErrorLogFile_DPNE = Path.Combine(CLAs_Obj.JobTemp_DP, "04-CmdErrorOutputLog.txt");
                try
                {
                    //exec shell
                    bool shellWaitForExit = true;
                    // Example: ShellMaxDurationSEC 90 gives 90000 ms; the limit must fit an int of
                    // milliseconds, otherwise Convert.ToInt32 throws and the exception is reported
                    // as 411.
                    int shellMaxDurationMS = Convert.ToInt32(Math.Floor(timeSpanMaxShellExec.TotalMilliseconds));
                    // Any non-zero ResultCode from ShellExecute counts as failure and sets 410.
                    if (Tools.ShellExecute("NX - TC attribute sync", CLAGlobal.Instance.ShellExecProg_DPNE, batchAttrSyncCallArgs, ref shellWaitForExit, ref retOutput, ref retOutErr, shellMaxDurationMS, null, null, "", "", "").ResultCode != 0)
                    {
                        AS_Execute_ResultSec_Obj.ResCode = "410";
                        AS_Execute_ResultSec_Obj.ResMsg = "error executing attr sync";
                    }
                }
                catch (Exception ex)
                {
                    AS_Execute_ResultSec_Obj.ResCode = "411";
                    AS_Execute_ResultSec_Obj.ResMsg = "ex on executing attr sync";
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "exception on executing attr sync: ", ex, true, "");
                }
                try
                {
                    // Standard output and error are appended to separate files in the job temp
                    // folder even after a failed run; a failure to write them is only printed and
                    // does not change the result code.
                    System.IO.File.AppendAllText(executeLogFile_DPNE, retOutput);
                }
                catch (Exception ex)
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, String.Format("Error on writing file: {0}", executeLogFile_DPNE), true, "");
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true, "");
                }
                try
                {
                    System.IO.File.AppendAllText(executeErrorLogFile_DPNE, retOutErr);
                }
                catch (Exception ex)
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, String.Format("Error on writing file: {0}", executeErrorLogFile_DPNE), true, "");
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true, "");
                }


                // Reimport file to add all results into resultsection
                if (AS_Execute_ResultSec_Obj.ResOk && File.Exists(logFile_DPNE))
                {
                    try
                    {
                        JF_ToolsFile.JF_FileProcessing_cls CsvFileCopy_cls = new JF_ToolsFile.JF_FileProcessing_cls(logFile_DPNE);
                        CsvFileCopy_cls.FileReadAllText();
                        logFileLines.AddRange(CsvFileCopy_cls.ListOfString);
                    }
                    catch (Exception ex)
                    {
                        AS_Execute_ResultSec_Obj.ResCode = "413";
                        AS_Execute_ResultSec_Obj.ResMsg = "ex on reading attr sync log file";
                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "ex on reading attr sync log file", logFile_DPNE, true, "");
                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "ex message", ex, true, "");
                    }
                }
                else
                {
                    AS_Execute_ResultSec_Obj.ResCode = "412";
                    AS_Execute_ResultSec_Obj.ResMsg = "err attr sync log does not exist";
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "Err attr sync log does not exist ", logFile_DPNE, true, "");
                }
            }

            // process log file data and write result in objects
            // for each item rev
            foreach (var item in IRObjectsProcessResults)
            {
                // Each revision gets an AS section with the execution's code and message; its log
                // lines are parsed only when the whole container, including that new section, is
                // still OK.
                ObjectData_cls itemRev_ObjectData_obj_p = item.Key;
                JobManagerResultSections.ResultSecs_cls JobDataResult_Obj = item.Value;
                // 3. Result section log parse
                JobManagerResultSections.ResultSec_cls AttrSync_ResultSec_Obj = JobDataResult_Obj.AddNewResultSection(AS_Execute_ResultSec_Obj.Key, AS_Execute_ResultSec_Obj.ResCode, AS_Execute_ResultSec_Obj.ResMsg, AS_Execute_ResultSec_Obj.ResHasWRN);
                if (JobDataResult_Obj.EntireResOK())
                {
                    AttrSyncLogFileParse(ref itemRev_ObjectData_obj_p, ref AttrSync_ResultSec_Obj, logFileLines);
                }
                // Section codes are joined with ':' and the messages combined into the revision's
                // result, the link points to the sync log, and the same result is then copied to
                // the revision's datasets.
                itemRev_ObjectData_obj_p.ProcessData_Obj.ProcessResultCode = JobDataResult_Obj.EntireResCodes(false, ':');
                itemRev_ObjectData_obj_p.ProcessData_Obj.ProcessResultMsg = JobDataResult_Obj.EntireResMsg(false);
                itemRev_ObjectData_obj_p.ProcessData_Obj.ProcessResultLink = Tools.JobLog_lnkGen(logFile_DPNE);
                itemRev_ObjectData_obj_p.ProcessData_Obj.ProcessTimeEnd = DateTime.Now;
                ResultToAllObjectsSet(ref itemRev_ObjectData_obj_p);
            }
        }


        /// <summary>
        /// Decides a revision's sync result from the program log: the first line that contains the
        /// revision's ItemNameRev, compared upper-case, sets 0/OK when it also contains "SUCCESS"
        /// and 420/ERR otherwise. Later lines are not read, and no matching line gives 421.
        /// </summary>
        private void AttrSyncLogFileParse(ref ObjectData_cls IRObjectData_obj_p, ref JobManagerResultSections.ResultSec_cls AttrSync_ResultSec_Obj_p, List<string> LogFileLines_p)
        {
            foreach (var item in LogFileLines_p)
            {
                if (item.ToUpper().Contains(IRObjectData_obj_p.ObjectIr.ItemNameRev.ToUpper()))
                {
                    if (item.ToUpper().Contains("SUCCESS"))
                    {
                        AttrSync_ResultSec_Obj_p.ResCode = "0";
                        AttrSync_ResultSec_Obj_p.ResMsg = "OK";
                    }
                    else
                    {
                        AttrSync_ResultSec_Obj_p.ResCode = "420";
                        AttrSync_ResultSec_Obj_p.ResMsg = "ERR";
                    }
                    return;
                }
            }
            AttrSync_ResultSec_Obj_p.ResCode = "421";
            AttrSync_ResultSec_Obj_p.ResMsg = "ERR: not found in log";
        }
    }
}
