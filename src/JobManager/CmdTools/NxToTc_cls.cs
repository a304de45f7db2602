/*
 * Builds one import control log for every object in the current job, runs an external import
 * program once on that log, then queries the Tc database for each object to check the import and
 * records every outcome in the object's result sections. The constructor creates a result group of
 * four sections, and Run copies it into each object before any section is looked up. Run first
 * analyses each object's BOM and metadata and appends part entries to an in-memory log, then
 * writes the log, then calls RunForObjects, which runs NxToTcExecute, and finally validates each
 * object. NxToTc_Log_forJob_DPNE must be set by Run before NxToTcExecute runs, because the import
 * program receives that path. LogFileHasErr, raised while the log is built, makes NxToTcExecute
 * skip the external program.
 */
#region "Imports"
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Web;
using System.Windows.Forms;

using System.IO;
using System.ServiceModel.Description;
using System.ServiceModel;
using Microsoft.VisualBasic;
using JobManager.CmdTools.DomainModel;
using VALSALOR.Tools;
#endregion

namespace JobManager.CmdTools
{
    /// <summary>
    /// One instance serves one job pass. LogFileHasErr is only ever set to true after construction,
    /// so an instance keeps an error flag from one Run into any later call.
    /// </summary>
    public class NxToTc_cls
    {
        #region "***** Variablen *****"
        /// <summary>
        /// Argument object from the caller; supplies the job temp folder, the Tc options (part
        /// type, owner, group, destination folder, overwrite check) and the shell program, its
        /// arguments and its time limit.
        /// </summary>
        NxDataProcessing_2013_09.CLAs_cls CLAs_Obj;
        /// <summary>
        /// Full path of the import log, set in Run and used both as the -l argument of the import
        /// program and in the start and end banners.
        /// </summary>
        private string NxToTc_Log_forJob_DPNE;
        /// <summary>
        /// Handed unchanged to every PLMMetaData_cls built in this class.
        /// </summary>
        private Dictionary<string, string> Materials;
        /// <summary>
        /// Template group "Nx2Tc" with the four sections below. Run copies it into each object's
        /// process data, and the section fields then act as keys for ResSecGet on each object's own
        /// copy.
        /// </summary>
        private JobManagerResultSections.ResultSecs_cls ResGroupDefault;
        /// <summary>
        /// Metadata result: 11 when a top object's or component's metadata is not ok, 015 when a
        /// component file is missing, 12 when the import was skipped because of test mode or an
        /// earlier error.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls RSecMetaData;
        /// <summary>
        /// Outcome of the single external import run: set ok, the shell result code with its error
        /// text, or 08 when an exception escapes.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls RSecNx2Tc;
        /// <summary>
        /// Post-import extract from the Tc database; receives a copy of the extract result and is
        /// set ok once a matching revision is found.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls RSecTcDataExtract;
        /// <summary>
        /// Final verdict of the validation pass: 31 when no matching revision exists, 41 when the
        /// dataset is missing, a warning when the dataset date did not advance, otherwise ok.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls RSecNxImp;
        /// <summary>
        /// Set when metadata of a top object or of one of its components fails; NxToTcExecute then
        /// skips the external program for the whole job.
        /// </summary>
        private bool LogFileHasErr;
        #endregion

        #region "***** C'tors *****"
        /// <summary>
        /// Creates the result group first, so that Run can copy it into each object. All four
        /// sections start with code "0". The ref parameter is only read and stored.
        /// </summary>
        public NxToTc_cls(ref NxDataProcessing_2013_09.CLAs_cls CLAs_Obj_p)
        {
            this.ResGroupDefault = new JobManagerResultSections.ResultSecs_cls("Nx2Tc", "0");
            RSecMetaData = ResGroupDefault.AddNewResultSection("Src.MetaData", "0");
            RSecNx2Tc = ResGroupDefault.AddNewResultSection("Nx2Tc.Imp", "0");
            RSecTcDataExtract = ResGroupDefault.AddNewResultSection("Tc.Data.Extr.", "0");
            RSecNxImp = ResGroupDefault.AddNewResultSection("Nx2Tc.Res", "0");
            this.LogFileHasErr = false;

            CLAs_Obj = CLAs_Obj_p;
        }
        #endregion

        #region "***** Methode *****"
        /// <summary>
        /// Three stages in fixed order: build the log from every object, run the import once, then
        /// validate every object against the Tc database. The returned value comes from
        /// CLAGlobal.Instance.JobData2Result_Write after all sections are filled; SubResult does
        /// not feed into it.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls Run()
        {
            VALSALOR.Tools.JF_Return_cls SubResult = new VALSALOR.Tools.JF_Return_cls();

            // Each object gets its own copy of the result group here. This has to happen before
            // any ResSecGet below, because the sections are looked up in these per-object copies.
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataCurrent in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                ObjectDataCurrent.ProcessData_Obj.ResGroupCopyAdd(ref this.ResGroupDefault, true, false);
            }

            string job_Temp_DP = CLAs_Obj.JobTemp_DP;
            // The log is named ImportProcess.clone and placed in the job temp folder. It is
            // written to disk once, after every object has been added.
            NxToTc_Log_forJob_DPNE = System.IO.Path.Combine(job_Temp_DP, "ImportProcess.clone"); 
            // Holds the header lines in memory; part sections are appended per object below.
            VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls logfile = CreateLogFile();

            // Top-object paths already written to the log. It is used to skip a second top section
            // for a repeated object and to drop components whose path was already logged as a top
            // object.
            List<string> alreadyIncludedFiles = new List<string>();
            // Snapshot of Tc data taken before the import, keyed by TcName. It is filled only when
            // the overwrite check is on and the extract succeeds, and the validation pass compares
            // dataset dates against it.
            Dictionary<string,VALSALOR.PlmJobManager.JobServer.I_IR_BOM_DS_Info_cls> createdItems = new Dictionary<string, VALSALOR.PlmJobManager.JobServer.I_IR_BOM_DS_Info_cls>();
            // Set for the remainder of the job; nothing in this class resets it.
            CLAGlobal.Instance.HashCodeGenOFF = true;

            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataCurrent in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                // BOM analysis of the object's file. A null result leaves includedFiles empty, so
                // the object is logged as a single Part rather than a TOP_ASSEMBLY.
                VALSALOR.PlmJobManager.JobServer.NxBOMNode_cls all_NxBOMNode_ref_obj = VALSALOR.PlmJobManager.JobServer.NxBOM_Analyse.RunShared(ObjectDataCurrent.ObjectFs_DPNE, "", false, false);

                List<string> includedFiles = new List<string>();
                bool fileIsAlreadyInLog;
                // Evaluated before this object is added to alreadyIncludedFiles, so the first
                // occurrence of a path is false and later duplicates are true.
                if (alreadyIncludedFiles.Contains(ObjectDataCurrent.ObjectFs_DPNE)) fileIsAlreadyInLog = true;
                else fileIsAlreadyInLog = false;

                if (all_NxBOMNode_ref_obj != null)
                {
                    // Keeps only component paths not yet logged as a top object; the order of
                    // UniquePartList is preserved.
                    foreach (string normalizedPath in all_NxBOMNode_ref_obj.UniquePartList)
                    {
                        if (!alreadyIncludedFiles.Contains(normalizedPath))
                        {
                            includedFiles.Add(normalizedPath);
                        }
                    }
                }

                //get Metadata from Namingfile
                string objectFs_DPNE = ObjectDataCurrent.ObjectFs_DPNE;
                // PLMMetaData_cls takes the path by ref and may change it. The value is written
                // back to ObjectFs_DPNE so that the log and the validation pass use the same path.
                PLMMetaData_cls MetaData = new PLMMetaData_cls(ref objectFs_DPNE, Materials, this.CLAs_Obj);
                ObjectDataCurrent.ObjectFs_DPNE = objectFs_DPNE;
                // On failure the object gets code 11 and no log section, and it is not added to
                // alreadyIncludedFiles. The raised flag later stops the import for all objects.
                if (!MetaData.Result.ResultIsEverythingOk)
                {
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, string.Format("{0} MetaData:  {1}",
                                                    ObjectDataCurrent.ObjectIr.ir_puid, MetaData.Result.ResultMsg));
                    JobManagerResultSections.ResultSec_cls RSec = ObjectDataCurrent.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecMetaData);
                    RSec.ResCode = "11";
                    RSec.ResMsg = MetaData.Result.ResultMsg;
                    this.LogFileHasErr = true;
                }
                else
                {
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, string.Format("{0}: Result: {1}", MetaData.SourceMetadata_fd, MetaData.Result.ResultMsg));

                    JobManagerResultSections.ResultSec_cls RSec = ObjectDataCurrent.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecMetaData);
                    RSec.SetDefaultOk();
                    // Only with the overwrite check on: reads the item as it exists before the
                    // import, so that its dataset date can be compared afterwards.
                    if (CLAs_Obj.TCOverwriteCheck_ON)
                    {
                        VALSALOR.PlmJobManager.JobServer.I_IR_BOM_DS_Info_cls ItemIrBomDs = new VALSALOR.PlmJobManager.JobServer.I_IR_BOM_DS_Info_cls();
                        ItemIrBomDs.ItemID = MetaData.TcName;
                        VALSALOR.Tools.JF_Stopwatchs_cls stopwatch = new VALSALOR.Tools.JF_Stopwatchs_cls("");
                        stopwatch.ResetToDefaultValue();

                        // Fills ItemIrBomDs by ref from the Tc database for the configured site
                        // and returns a result section describing the extract.
                        var RSecRes = JobManager.CmdTools.TcExtractData_2013_10.I_IR_BOM_DS_extract_cls.DataFromTCDBGet(ref ItemIrBomDs, ref stopwatch, CLAGlobal.Instance.extract_FromSiteID);
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "FromSiteID", CLAGlobal.Instance.extract_FromSiteID);

                        // The extract's own section is added to the object's group next to the
                        // four template sections.
                        ObjectDataCurrent.ProcessData_Obj.ResGroups.Default.AddResultSection(RSecRes);

                        if (RSecRes.ResOk)
                        {
                            // Indexer assignment, so a second object with the same TcName replaces
                            // the earlier snapshot instead of throwing.
                            createdItems[MetaData.TcName] = ItemIrBomDs;
                            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Dataset added to dic:", MetaData.TcName);
                        }
                        else
                        {
                            JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose);
                            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Extract Error:", RSecRes.ResMsg);
                        }
                    }

                    string CompPersonalName = MetaData.TcName;

                    // Appends this object's section and its component sections. It can also fail
                    // on a component's metadata, in which case it raises LogFileHasErr and writes
                    // nothing.
                    CreateLogFilePartInformation(ObjectDataCurrent, includedFiles, CompPersonalName, ref logfile, fileIsAlreadyInLog, MetaData);

                    // Records the path after its entries are written, so the list stays free of
                    // duplicates.
                    if (!alreadyIncludedFiles.Contains(ObjectDataCurrent.ObjectFs_DPNE))
                    {
                        alreadyIncludedFiles.Add(ObjectDataCurrent.ObjectFs_DPNE);
                    }
                }
            }

            // Must precede RunForObjects, because the import program reads this file through its
            // -l argument.
            logfile.FileWriteAllText(NxToTc_Log_forJob_DPNE, false);
            RunForObjects();

            //Validation
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataCurrent in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                //reevaluate which  namefile is ok.
                string objectFs_DPNE = ObjectDataCurrent.ObjectFs_DPNE;
                // Metadata is read again because the path may have been adjusted, and objects
                // whose metadata failed earlier are filtered by the check below.
                PLMMetaData_cls MetaData = new PLMMetaData_cls(ref objectFs_DPNE, Materials, this.CLAs_Obj);
                ObjectDataCurrent.ObjectFs_DPNE = objectFs_DPNE;

                //jump  notok namefiles
                if (MetaData.SourceMetadata_fd.File_Exists)
                {
                    VALSALOR.PlmJobManager.JobServer.I_IR_BOM_DS_Info_cls ItemIrBomDs = new VALSALOR.PlmJobManager.JobServer.I_IR_BOM_DS_Info_cls();
                    ItemIrBomDs.ItemID = MetaData.TcName;
                    VALSALOR.Tools.JF_Stopwatchs_cls stopwatch = new VALSALOR.Tools.JF_Stopwatchs_cls("");
                    stopwatch.ResetToDefaultValue();
                    // Second read of the same item, this time after the import, for the dates and
                    // datasets to check against.
                    var RSecRes = JobManager.CmdTools.TcExtractData_2013_10.I_IR_BOM_DS_extract_cls.DataFromTCDBGet(ref ItemIrBomDs, ref stopwatch, CLAGlobal.Instance.extract_FromSiteID);
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "FromSiteID", CLAGlobal.Instance.extract_FromSiteID);

                    // Copies the extract result into the object's Tc.Data.Extr. section, so its
                    // ResOk decides the branch below.
                    ObjectDataCurrent.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecTcDataExtract).CopyResultData(RSecRes);

                    if (ObjectDataCurrent.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecTcDataExtract).ResOk)
                    {
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "ItemRev Found", ItemIrBomDs.ItemRevInfos.Count);

                        // An item with no revisions ends in code 31, the same as when no revision
                        // matches.
                        if (ItemIrBomDs.ItemRevInfos.Count > 0)
                        {
                            foreach (VALSALOR.PlmJobManager.JobServer.ItemRev_Info_cls itemIRC in ItemIrBomDs.ItemRevInfos)
                            {
                                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "ItemRevName", itemIRC.ItemRevName);
                                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "ItemRevID", itemIRC.ItemRevID);
                                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "RevID", itemIRC.RevId);
                            }

                            VALSALOR.PlmJobManager.JobServer.ItemRev_Info_cls itemIrC = new VALSALOR.PlmJobManager.JobServer.ItemRev_Info_cls();
                            try
                            {
                                // Matches the revision by RevId with both sides trimmed, so "B "
                                // matches "B". If the lookup throws, the exception is discarded
                                // and itemIrC keeps the instance created just above rather than
                                // null.
                                itemIrC = ItemIrBomDs.ItemRevInfos.FirstOrDefault(x => x.RevId.Trim() == MetaData.Revision.Trim());
                            }
                            catch (Exception ex)
                            {}

                            if (itemIrC != null)
                            {
                                foreach (VALSALOR.PlmJobManager.JobServer.Dataset_Info_cls ds_I in itemIrC.DatasetInfos)
                                {
                                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "datasetname", ds_I.DatasetName);
                                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "datasetType", ds_I.DatasetType);
                                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "creationDate", ds_I.DatasetCreationDate);
                                }

                                // The dataset is expected to be named "<TcName>-<Revision>" and is
                                // compared in lower case. For example, TcName "P100" with Revision
                                // "B" matches a dataset named "p100-b".
                                VALSALOR.PlmJobManager.JobServer.Dataset_Info_cls Existing_ds_I = itemIrC.DatasetInfos.FirstOrDefault(x => x.DatasetName.ToLower() == MetaData.TcName.ToLower() + "-" + MetaData.Revision.ToLower());

                                // The revision exists but holds no such dataset: code 41.
                                if (Existing_ds_I == null)
                                {
                                    string itemid = MetaData.TcName + "-" + MetaData.Revision;
                                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Dataset not found", itemid);
                                    JobManagerResultSections.ResultSec_cls RSec = ObjectDataCurrent.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNxImp);
                                    RSec.ResCode = "41";
                                    RSec.ResMsg = "Dataset not found in TCBD";
                                }
                                else
                                {

                                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "Dataset found", MetaData.TcName);
                                    // With the overwrite check off, a found dataset is enough for
                                    // ok.
                                    if (CLAs_Obj.TCOverwriteCheck_ON)
                                    {
                                        // Without a prior snapshot that holds revisions there is
                                        // nothing to compare, so the item counts as ok.
                                        if (createdItems.ContainsKey(MetaData.TcName) && createdItems[MetaData.TcName].ItemRevInfos.Count > 0)
                                        {
                                            // Diagnostic listing of every snapshot key; it does
                                            // not affect the result.
                                            foreach (var kvp in createdItems)
                                            {
                                                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "DS-Info", kvp.Key);
                                            }

                                            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Get Info for", MetaData.TcName);
                                            VALSALOR.PlmJobManager.JobServer.I_IR_BOM_DS_Info_cls Info_Obj = createdItems[(MetaData.TcName)];
                                            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Item Found in Dic", MetaData.TcName);

                                            foreach (var item_rev in Info_Obj.ItemRevInfos)
                                            {
                                                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "ItemRef ITEMID Found in Dic", item_rev.ItemRevID);

                                                foreach (var dataset in item_rev.DatasetInfos)
                                                {
                                                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "DS DSNAME Found in Dic", dataset.DatasetName);
                                                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "DS lastmoddate", dataset.DatasetLastModDate);
                                                }
                                            }

                                            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "searching for: ", MetaData.TcName + "/" + MetaData.Revision);

                                            // Compares the date stored before the import with the
                                            // date after it. Here the revision is found by
                                            // "<TcName>/<Revision>" and the dataset by the name
                                            // "<TcName>-<Revision>", both compared without case. A
                                            // dataset that did not exist before counts as changed.
                                            var prevRev = Info_Obj.ItemRevInfos.FirstOrDefault(x => string.Equals(x.ItemRevID, MetaData.TcName + "/" + MetaData.Revision, StringComparison.OrdinalIgnoreCase));
                                            var prevDs = prevRev == null ? null : prevRev.DatasetInfos.FirstOrDefault(y => string.Equals(y.DatasetName, MetaData.TcName + "-" + MetaData.Revision, StringComparison.OrdinalIgnoreCase));
                                            // Example: a previous date of 10:00 against a current
                                            // date of 10:05 gives a value below zero, so the
                                            // result is ok. Equal dates, or a previous date that
                                            // is later, give zero or more and lead to the warning.
                                            int compareValue = prevDs == null ? -1 : DateTime.Compare(prevDs.DatasetLastModDate, Existing_ds_I.DatasetLastModDate);
                                            if (compareValue < 0)
                                            {
                                                JobManagerResultSections.ResultSec_cls RSec = ObjectDataCurrent.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNxImp);
                                                RSec.SetDefaultOk();
                                            }
                                            else
                                            {
                                                JobManagerResultSections.ResultSec_cls RSec = ObjectDataCurrent.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNxImp);
                                                // Only the warning flag and the message are set;
                                                // ResCode is left as it was.
                                                RSec.ResHasWRN = true;
                                                RSec.ResMsg = "The lastModDate of the existing dataset was newer or same as the imported file";
                                            }
                                        }
                                        else
                                        {
                                            JobManagerResultSections.ResultSec_cls RSec = ObjectDataCurrent.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNxImp);
                                            RSec.SetDefaultOk();
                                        }

                                    }
                                    else
                                    {
                                        JobManagerResultSections.ResultSec_cls RSec = ObjectDataCurrent.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNxImp);
                                        RSec.SetDefaultOk();
                                    }
                                }

                                // Set ok whenever a matching revision was found, whatever the
                                // dataset check above decided.
                                JobManagerResultSections.ResultSec_cls RSec5 = ObjectDataCurrent.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecTcDataExtract);
                                RSec5.SetDefaultOk();
                            }
                            else
                            {
                                JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose);
                                // Reported as "<TcName>/<Revision>", the same form as the revision
                                // ID searched for above.
                                string img_ref = MetaData.TcName + "/" + MetaData.Revision;
                                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "ItemRev not found", img_ref);
                                JobManagerResultSections.ResultSec_cls RSec = ObjectDataCurrent.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNxImp);
                                RSec.ResCode = "31";
                                RSec.ResMsg = "ItemRev not found in TCDB";
                            }
                        }
                        else
                        {
                            JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose);
                            string img_ref = MetaData.TcName + "/" + MetaData.Revision;
                            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "ItemRev not found", img_ref);
                            JobManagerResultSections.ResultSec_cls RSec = ObjectDataCurrent.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNxImp);
                            RSec.ResCode = "31";
                            RSec.ResMsg = "ItemRev not found in TCDB";
                        }
                    }
                    else
                    {
                        JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose);
                        // A failed extract is only printed; the Nx2Tc.Res section keeps its
                        // previous state.
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "Extract Error:", ObjectDataCurrent.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecTcDataExtract).ResMsg);
                    }

                    //Log file
                    ObjectDataCurrent.ProcessData_Obj.ProcessResultLink = JobManager.CmdTools.Controller.Tools.JobLog_lnkGen(CmdJobLogGet(this.CLAs_Obj.JobTemp_DP));
                }
            }
            return CLAGlobal.Instance.JobData2Result_Write();
        }

        /// <summary>
        /// Wraps the single import run in start and end banners. It relies on Run having set
        /// NxToTc_Log_forJob_DPNE first.
        /// </summary>
        public void RunForObjects()
        {
            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "");
            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("############# Start Nx to TC for [{0}] #############", NxToTc_Log_forJob_DPNE));
            NxToTcExecute();
            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("############# End Nx to TC for [{0}]   #############", NxToTc_Log_forJob_DPNE));
        }

        /// <summary>
        /// Builds a subfolder of the job temp folder named from ParsePath_N of the object's file
        /// name, with forbidden characters replaced by "_". If the folder cannot be created, the
        /// error is printed and the path is still returned.
        /// </summary>
        private string JobTempForObj_DPGet(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            string jobTemp_DP = Path.Combine(this.CLAs_Obj.JobTemp_DP, VALSALOR.Tools.JF_ToolsFile.FileNameRemoveForbiddenChars(string.Format("{0}", VALSALOR.Tools.JF_ToolsFile.ParsePath_N(ObjectDataSetCur_Obj_p.ObjectFs_NE)), "_"));
            try
            {
                Directory.CreateDirectory(jobTemp_DP);
            }
            catch (Exception ex)
            {
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, string.Format("Error on creating directory: {0}", jobTemp_DP));
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, ex.Message);
            }
            return jobTemp_DP;
        }

        /// <summary>
        /// Points the OS, TC and NX temporary directory settings at the same folder before the
        /// import program starts.
        /// </summary>
        private void NxTcTempVariablesSet(string tempDir_DP_p)
        {
            GlobalTools_OS.OS_TMP_DIR_SET(tempDir_DP_p);
            GlobalTools_TC.TC_TMP_DIR_SET(tempDir_DP_p);
            GlobalTools_NX.NX_DIR_SET(tempDir_DP_p, "");
        }
        #endregion

        #region "***** Logfile *****"
        /// <summary>
        /// Returns a new log that already holds the header and the default parameter block, ready
        /// for part sections to be appended.
        /// </summary>
        private VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls CreateLogFile()
        {
            VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls ImportLogFile_Obj = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls("");
            CreateLogFileDefaultParamters(ref ImportLogFile_Obj);
            return ImportLogFile_Obj;
        }

        /// <summary>
        /// Header block. The cloning action is OVERWRITE when the overwrite check is on and
        /// USE_EXISTING otherwise. The date is taken once here, and the part type is written as
        /// configured, even when empty.
        /// </summary>
        private void CreateLogFileDefaultParamters(ref VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls logfile_p)
        {
            logfile_p.ListOfString_AddString("===============================================");
            logfile_p.ListOfString_AddString("      TEAMCENTER INTEGRATION IMPORT LOG");
            // DateTime.Now in the current culture's default format, evaluated when the log is
            // created.
            logfile_p.ListOfString_AddString(string.Format("         Date - {0}", DateTime.Now));
            logfile_p.ListOfString_AddString("===============================================");
            logfile_p.ListOfString_AddString("");
            logfile_p.ListOfString_AddString("-----------------------------------------------");
            logfile_p.ListOfString_AddString("Default Parameters");
            logfile_p.ListOfString_AddString("-----------------------------------------------");
            logfile_p.ListOfString_AddString("&LOG Operation_Type: IMPORT_OPERATION");
            if (CLAs_Obj.TCOverwriteCheck_ON) logfile_p.ListOfString_AddString("&LOG Default_Cloning_Action: OVERWRITE");
            else logfile_p.ListOfString_AddString("&LOG Default_Cloning_Action: USE_EXISTING");
            logfile_p.ListOfString_AddString("&LOG Default_Naming_Technique: USER_NAME");
            logfile_p.ListOfString_AddString(string.Format("&LOG Default_Container: \"{0}\"", createDestFolderName()));
            logfile_p.ListOfString_AddString(string.Format("&LOG Default_Part_Type: {0}", this.CLAs_Obj.TC_PartType));
            logfile_p.ListOfString_AddString("&LOG Default_Part_Name: \"\"");
            logfile_p.ListOfString_AddString("&LOG Default_Part_Description: \"\"");
            logfile_p.ListOfString_AddString("&LOG Default_Non_Master_Copy: specification Yes");
            logfile_p.ListOfString_AddString("&LOG Default_Non_Master_Copy: manifestation Yes");
            logfile_p.ListOfString_AddString("&LOG Default_Non_Master_Copy: altrep Yes");
            logfile_p.ListOfString_AddString("&LOG Default_Non_Master_Copy: scenario Yes");
            logfile_p.ListOfString_AddString("&LOG Default_Non_Master_Copy: simulation Yes");
            logfile_p.ListOfString_AddString("&LOG Default_Non_Master_Copy: cae_motion Yes");
            logfile_p.ListOfString_AddString("&LOG Default_Non_Master_Copy: cae_solution Yes");
            logfile_p.ListOfString_AddString("&LOG Default_Non_Master_Copy: cae_mesh Yes");
            logfile_p.ListOfString_AddString("&LOG Default_Non_Master_Copy: cae_geometry Yes");
            logfile_p.ListOfString_AddString("&LOG Default_Associated_Files_Directory: \"\"");
            logfile_p.ListOfString_AddString(string.Format("&LOG Default_DB_Owner: {0} {1}", this.CLAs_Obj.TC_DB_Owner, this.CLAs_Obj.TC_DB_Group));
            logfile_p.ListOfString_AddString("&LOG Default_Validation_Mode: OFF");
            logfile_p.ListOfString_AddString("&LOG");
        }

        /// <summary>
        /// When the top object is not yet in the log, writes its section, as TOP_ASSEMBLY if it has
        /// components and as Part if not, after checking each component's metadata. Component
        /// sections are written in both cases. A component with failed metadata stops the method
        /// before anything is written, while a missing component file only records code 015 and the
        /// loop goes on.
        /// </summary>
        private void CreateLogFilePartInformation(VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectPart_p, List<string> NXPartWithComps, string TCPartName, ref VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls logfile_p, bool FileIsAlreadyInLog, PLMMetaData_cls MetaData_p)
        {
            if (!FileIsAlreadyInLog)
            {
                if (NXPartWithComps.Count > 0)
                {
                    foreach (string NXPartItem in NXPartWithComps)
                    {
                        // Copied so that the ref call can change the path without touching the
                        // loop variable.
                        string NXPartCUR = NXPartItem;

                        //get Metadata from Namingfile
                        PLMMetaData_cls MetaData = new PLMMetaData_cls(ref NXPartCUR, Materials, this.CLAs_Obj);

                        // Checks the path as possibly adjusted by PLMMetaData_cls.
                        if (File.Exists(NXPartCUR))
                        {
                            if (!MetaData.Result.ResultIsEverythingOk)
                            {
                                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, string.Format("{0}: ", MetaData.SourceMetadata_fd) + MetaData.Result.ResultMsg);
                                JobManagerResultSections.ResultSec_cls RSec = ObjectPart_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecMetaData);
                                RSec.ResCode = "11";
                                RSec.ResMsg = "ERR";
                                RSec.ResMsgExtendet.Append(MetaData.Result.ResultMsg);
                                this.LogFileHasErr = true;
                                // Leaves immediately: the top section and every component section
                                // for this object are left out of the log.
                                return;
                            }
                            else
                            {
                                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, string.Format("{0}: Result: {1}", MetaData.SourceMetadata_fd, MetaData.Result.ResultMsg));
                                JobManagerResultSections.ResultSec_cls RSec = ObjectPart_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecMetaData);
                                RSec.SetDefaultOk();
                            }
                        }
                        else
                        {
                            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, string.Format("{0}: ", NXPartCUR) + " File not found");
                            JobManagerResultSections.ResultSec_cls RSec = ObjectPart_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecMetaData);
                            // The code is the string "015" with its leading zero; it is not the
                            // number 15.
                            RSec.ResCode = "015";
                            RSec.ResMsg = "ERR";
                            // Appends to the extended message, so several missing components
                            // accumulate as "a.prt not found; b.prt not found; ".
                            RSec.ResMsgExtendet.Append(VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(NXPartCUR) + " not found; ");
                            
                        }

                    }

                    // Section heading uses ParsePath_N of the top object's path; component
                    // sections below use MetaData.Name instead.
                    logfile_p.ListOfString_AddString("-----------------------------------------------");
                    logfile_p.ListOfString_AddString(string.Format("     {0} Specific Information", VALSALOR.Tools.JF_ToolsFile.ParsePath_N(ObjectPart_p.ObjectFs_DPNE)));
                    logfile_p.ListOfString_AddString("-----------------------------------------------");
                    logfile_p.ListOfString_AddString("&LOG");
                    logfile_p.ListOfString_AddString(string.Format("&LOG TOP_ASSEMBLY Part: \"{0}\"", ObjectPart_p.ObjectFs_DPNE));
                    logfile_p.ListOfString_AddString("&LOG Cloning_Action: DEFAULT_DISP");
                    // Clone name takes the form "@DB/<TcName>/<Revision>", for example
                    // "@DB/P100/B".
                    logfile_p.ListOfString_AddString(string.Format("&LOG Naming_Technique: USER_NAME Clone_Name: @DB/{0}/{1}", MetaData_p.TcName, MetaData_p.Revision));
                    logfile_p.ListOfString_AddString(string.Format("&LOG Container: \"{0}\"", createDestFolderName()));
                    // An empty part type is written as "Item" in part sections, unlike the header,
                    // which writes the configured value as it is.
                    if (string.IsNullOrEmpty(this.CLAs_Obj.TC_PartType)) logfile_p.ListOfString_AddString("&LOG Part_Type: Item");
                    else logfile_p.ListOfString_AddString(string.Format("&LOG Part_Type: {0}", this.CLAs_Obj.TC_PartType));
                    logfile_p.ListOfString_AddString(string.Format("&LOG Part_Name: {0}", MetaData_p.TcName));
                    logfile_p.ListOfString_AddString(string.Format("&LOG Part_Description: \"{0}\"", MetaData_p.Description));
                    logfile_p.ListOfString_AddString(string.Format("&LOG DB_Owner: {0} {1}", this.CLAs_Obj.TC_DB_Owner, this.CLAs_Obj.TC_DB_Group));
                    logfile_p.ListOfString_AddString("&LOG");
                }
                else
                {
                    logfile_p.ListOfString_AddString("-----------------------------------------------");
                    logfile_p.ListOfString_AddString(string.Format("     {0} Specific Information", VALSALOR.Tools.JF_ToolsFile.ParsePath_N(ObjectPart_p.ObjectFs_DPNE)));
                    logfile_p.ListOfString_AddString("-----------------------------------------------");
                    logfile_p.ListOfString_AddString("&LOG");
                    logfile_p.ListOfString_AddString(string.Format("&LOG Part: \"{0}\"", ObjectPart_p.ObjectFs_DPNE));
                    logfile_p.ListOfString_AddString("&LOG Cloning_Action: DEFAULT_DISP");
                    logfile_p.ListOfString_AddString(string.Format("&LOG Naming_Technique: USER_NAME Clone_Name: @DB/{0}/{1}", MetaData_p.TcName, MetaData_p.Revision));
                    logfile_p.ListOfString_AddString(string.Format("&LOG Container: \"{0}\"", createDestFolderName()));
                    if (string.IsNullOrEmpty(this.CLAs_Obj.TC_PartType)) logfile_p.ListOfString_AddString("&LOG Part_Type: Item");
                    else logfile_p.ListOfString_AddString(string.Format("&LOG Part_Type: {0}", this.CLAs_Obj.TC_PartType));
                    logfile_p.ListOfString_AddString(string.Format("&LOG Part_Name: {0}", MetaData_p.TcName));
                    logfile_p.ListOfString_AddString(string.Format("&LOG Part_Description: \"{0}\"", MetaData_p.Description));
                    logfile_p.ListOfString_AddString(string.Format("&LOG DB_Owner: {0} {1}", this.CLAs_Obj.TC_DB_Owner, this.CLAs_Obj.TC_DB_Group));
                    logfile_p.ListOfString_AddString("&LOG");
                }

            }

            // Runs even when the top object was already logged, so a repeated object writes its
            // components' sections again. It does not check metadata or file existence.
            if (NXPartWithComps.Count > 0)
            {
                foreach (string NXPartItem in NXPartWithComps)
                {
                    string NXPartCUR = NXPartItem;

                    //get Metadata from Namingfile
                    PLMMetaData_cls MetaData = new PLMMetaData_cls(ref NXPartCUR, Materials, this.CLAs_Obj);

                    logfile_p.ListOfString_AddString("-----------------------------------------------");
                    logfile_p.ListOfString_AddString(string.Format("     {0} Specific Information", MetaData.Name));
                    logfile_p.ListOfString_AddString("-----------------------------------------------");
                    logfile_p.ListOfString_AddString("&LOG");
                    logfile_p.ListOfString_AddString(string.Format("&LOG Part: \"{0}\"", NXPartCUR));
                    logfile_p.ListOfString_AddString("&LOG Cloning_Action: DEFAULT_DISP");
                    logfile_p.ListOfString_AddString(string.Format("&LOG Naming_Technique: USER_NAME Clone_Name: @DB/{0}/{1}", MetaData.TcName, MetaData.Revision));
                    logfile_p.ListOfString_AddString(string.Format("&LOG Container: \"{0}\"", createDestFolderName()));
                    if (string.IsNullOrEmpty(this.CLAs_Obj.TC_PartType)) logfile_p.ListOfString_AddString("&LOG Part_Type: Item");
                    else logfile_p.ListOfString_AddString(string.Format("&LOG Part_Type: {0}", this.CLAs_Obj.TC_PartType));
                    logfile_p.ListOfString_AddString(string.Format("&LOG Part_Name: {0}", MetaData.TcName));
                    logfile_p.ListOfString_AddString(string.Format("&LOG Part_Description: \"{0}\"", MetaData.Description));
                    logfile_p.ListOfString_AddString(string.Format("&LOG DB_Owner: {0} {1}", this.CLAs_Obj.TC_DB_Owner, this.CLAs_Obj.TC_DB_Group));
                    logfile_p.ListOfString_AddString("&LOG");
                }
            }
        }
        #endregion

        #region "***** Process block *****"
        /// <summary>
        /// Runs the external import once for the whole job and records the outcome in every
        /// object's Nx2Tc.Imp section. The program's output is appended to the job logs whether or
        /// not it ran.
        /// </summary>
        private void NxToTcExecute()
        {
            string tempDir_DP = this.CLAs_Obj.JobTemp_DP;

            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, "NX", "to TC");
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, "via", VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(this.CLAs_Obj.ShellExecProg_DPNE));
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, "with", VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(this.NxToTc_Log_forJob_DPNE));
            // Strips single quotes from both ends of the configured arguments. The options are
            // appended with no space, so the configured string has to end with its own separator;
            // for example, "'-x '" becomes "-x -pim=...".
            string args = this.CLAs_Obj.ShellExecArguments.Trim('\'');
            // Each value is escaped before it is wrapped in double quotes, so an embedded quote
            // cannot end the argument early.
            args = args + string.Format("-pim=\"yes\" -u=\"{0}\" -p=\"{1}\" -g=\"{2}\" -o=\"{3}\" -l=\"{4}\"", ShellArgEscape(CLAGlobal.Instance.u), ShellArgEscape(CLAGlobal.Instance.p), ShellArgEscape(CLAGlobal.Instance.g), ShellArgEscape(this.CLAs_Obj.Operation_UG_Clone), ShellArgEscape(NxToTc_Log_forJob_DPNE));
            string output_OutStdStr_OUT = "";
            string error_OutCombination = "";
            // Minutes are converted to milliseconds for ShellExecute: 30 minutes gives 1,800,000
            // ms. The checked cast below throws for more than about 35,791 minutes (int.MaxValue
            // ms), and the catch then records code 08.
            TimeSpan shellExecMaxDuration = TimeSpan.FromMinutes(CLAs_Obj.ShellExecMaxDuration_min);
            //Logs Text
            string jobLog = CmdJobLogGet(tempDir_DP);
            // Both log paths are computed before the try, so the output can still be appended
            // after a failure.
            string jobErrorLog = CmdErrorOutputLogGet(tempDir_DP);

            // Stays in its default state when the program is not run, and the ok/error branch
            // below then follows that state.
            VALSALOR.Tools.JF_Return_cls FCSubResult = new VALSALOR.Tools.JF_Return_cls();

            try
            {
                NxTcTempVariablesSet(tempDir_DP);

                // In test mode, or after a metadata error, the program is not started at all.
                if (CLAGlobal.Instance.Test || this.LogFileHasErr)
                {
                    foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataCurrent in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                    {
                        // Only objects whose metadata section has no message yet get code 12, so
                        // objects with their own 11 or 015 error keep those messages.
                        if(string.IsNullOrEmpty(ObjectDataCurrent.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecMetaData).ResMsg))
                        {
                            JobManagerResultSections.ResultSec_cls RSec = ObjectDataCurrent.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecMetaData);
                            RSec.ResCode = "12";
                            RSec.ResMsg = "Furter ERR";
                        }
                    }
                }
                else
                {
                    bool shellExecOption = false;
                    // Blocks until the program ends or the time limit passes; stdout and the
                    // combined error text come back by ref.
                    FCSubResult = JobManager.CmdTools.Controller.Tools.ShellExecute("Nx to Tc import", this.CLAs_Obj.ShellExecProg_DPNE,
                                                                                     args, 
                                                                                     ref shellExecOption, 
                                                                                     ref output_OutStdStr_OUT, 
                                                                                     ref error_OutCombination,
                                                                                     checked((int)Math.Round(Math.Floor(shellExecMaxDuration.TotalMilliseconds))));
                }


                // The same result is written to every object, because a single run covers them
                // all.
                if (!FCSubResult.ResultIsEverythingOk)
                {
                    foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataCurrent in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                    {
                        JobManagerResultSections.ResultSec_cls RSec = ObjectDataCurrent.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNx2Tc);
                        RSec.ResCode = FCSubResult.ResultCodeAsString;
                        RSec.ResMsg = "ERR";
                        RSec.ResMsgExtendet.Append(FCSubResult.ErrMsg);
                    }
                }
                else
                {
                    foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataCurrent in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                    {
                        JobManagerResultSections.ResultSec_cls RSec = ObjectDataCurrent.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNx2Tc);
                        RSec.SetDefaultOk();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in this block, including the overflow of the time limit, marks
                // every object with code 08.
                foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataCurrent in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    JobManagerResultSections.ResultSec_cls RSec = ObjectDataCurrent.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNx2Tc);
                    RSec.ResCode = "08";
                    RSec.ResMsg = "ProcFail";
                    RSec.ResMsgExtendet.Append("NxToTc_UG_Clone process failed");
                }
                FCSubResult.Ex = ex;
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, "EXP NX to TC:");
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, ex.Message);
            }


            try
            {
                // Appends, not overwrites, so repeated runs in the same folder accumulate. An
                // empty string is appended when the program did not run.
                System.IO.File.AppendAllText(jobLog, output_OutStdStr_OUT);
            }
            catch (Exception ex)
            {
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, string.Format("Error on writing file: {0}", jobLog));
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, ex.Message);
            }

            try
            {
                // A failure here is only printed; it does not change any result section.
                System.IO.File.AppendAllText(jobErrorLog, error_OutCombination);
            }
            catch (Exception ex)
            {
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, string.Format("Error on writing file: {0}", jobErrorLog));
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, ex.Message);
            }

            JobManager.CmdTools.Controller.Tools.Pause("After NxToTc_UG_Clone Import");
        }
        #endregion

        #region "***** Helpers *****"
        /// <summary>
        /// Destination folder from the arguments, with the placeholder "#DateNowYYYY-MM-DD#"
        /// replaced by today's date in that format. It is evaluated on each call, once for the
        /// header and once per part section.
        /// </summary>
        private string createDestFolderName()
        {
            string destFolderName = CLAs_Obj.TC_DestFolder;
            if (destFolderName.Contains("#DateNowYYYY-MM-DD#"))
            {
                destFolderName = destFolderName.Replace("#DateNowYYYY-MM-DD#", VALSALOR.Tools.JF_ToolsFile.DateTimeForFileExtend(Microsoft.VisualBasic.DateAndTime.Now, VALSALOR.Tools.JF_ToolsFile.DateTimeFormat_enum.Format_YYYY_MM_DD));
            }
            return destFolderName;
        }
        /// <summary>
        /// Fixed file name in the given folder; Run uses the same path for ProcessResultLink.
        /// </summary>
        private string CmdJobLogGet(string tempDir_DP_p)
        {
            return Path.Combine(tempDir_DP_p, "CMDJobLog.txt");
        }
        /// <summary>
        /// Fixed file name for the program's combined error output.
        /// </summary>
        private string CmdErrorOutputLogGet(string tempDir_DP_p)
        {
            return Path.Combine(tempDir_DP_p, "CMDErrorOutputLog.txt");
        }
        /// <summary>
        /// Escapes embedded double quotes with a backslash, for example ab"c becomes ab\"c. Null is
        /// returned unchanged, and string.Format then writes it as empty.
        /// </summary>
        private static string ShellArgEscape(string value_p)
        {
            if (value_p == null) return value_p;
            return value_p.Replace("\"", "\\\"");
        }
        #endregion
    }
}
