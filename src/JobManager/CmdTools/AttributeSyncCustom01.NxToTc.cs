/*
 * Builds two semicolon-separated input files for an external attribute sync command-line tool from
 * the job's objects, runs the tool on each, and turns the tool's log into per-object result codes.
 * Run walks every object in the global job data. For each one it copies a template result group
 * onto the object, reads part metadata from the object's file and fetches item, revision and
 * dataset information by item id. When both succeed, it appends a row to the attribute file and,
 * if release state setting is on, one row per dataset to the release state file. After the loop
 * the files are written under the job temp folder. AttributeSyncExecute then launches the tool
 * (skipped in test mode) and parses its log, and the job result is written out.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic;

namespace JobManager.CmdTools {
    
    
    /// <summary>
    ///AttributeSyncCustom01_NxToTc_cls
    ///</summary>
    public class AttributeSyncCustom01_NxToTc_cls {
        /// <summary>
        /// Job options used by every method: mapping file paths, the job temp folder, the release
        /// status text, the dry run flag and the tool path.
        /// </summary>
        NxDataProcessing_2013_09.CLAs_cls CLAs_Obj;
        /// <summary>
        /// Lookup read once from the mapping list in the constructor and handed to every
        /// PLMMetaData_cls built in Run. The log parsers pass null instead, because they only need
        /// the item id and revision.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> Materials;
        
        /// <summary>
        /// Template result group named AttrSync. Its three sections start with code "0" and are
        /// never written directly. Each object gets its own copy in Run, and the per-object copy is
        /// found by passing one of the section fields below to ResSecGet.
        /// </summary>
        private JobManagerResultSections.ResultSecs_cls ResGroupDefault;
        /// <summary>
        /// Template key for the per-object section that records whether metadata could be read; Run
        /// sets it to code 11 or to the default OK.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls RSecMetaData;
        /// <summary>
        /// Template key for the per-object attribute sync outcome. AttributeSyncExecute and
        /// AttrSyncLogFileParse write it with 0, 410, 411, 420 or 421.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls RSecAttrSync;
        /// <summary>
        /// Template key for the per-object release state outcome. It is deactivated per object when
        /// release state setting is off, and otherwise filled like the attribute sync section.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls RSecSetReleaseState;
        
        /// <summary>
        /// Builds the template result group first, then stores the options and reads the materials
        /// lookup. The options must be assigned before ReadExcel, because the mapping path comes
        /// from CLAs_Obj.
        /// </summary>
        public AttributeSyncCustom01_NxToTc_cls(ref NxDataProcessing_2013_09.CLAs_cls CLAs_Obj_p) {
            this.ResGroupDefault = new JobManagerResultSections.ResultSecs_cls("AttrSync", "0");
            this.RSecMetaData = this.ResGroupDefault.AddNewResultSection("MetaData", "0");
            this.RSecAttrSync = this.ResGroupDefault.AddNewResultSection("AttrSync", "0");
            this.RSecSetReleaseState = this.ResGroupDefault.AddNewResultSection("RelStatus", "0");
            this.CLAs_Obj = CLAs_Obj_p;

            // Reads the materials mapping before any object is processed; every metadata object in
            // Run receives this same dictionary instance.
            Materials = PLMMetaData_cls.ReadExcel(CLAs_Obj.MappingList_DPNE);

        }
        public VALSALOR.Tools.JF_Return_cls Run() {
            VALSALOR.Tools.JF_Return_cls ret = new VALSALOR.Tools.JF_Return_cls();
            // Created with an empty path and used as an in-memory list of lines. It receives the
            // header from CreateCSVTemplate and one row per valid object, and is only written to
            // disk after the loop.
            VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls CSV_TemplateFile = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls("");
            this.CreateCSVTemplate(ref CSV_TemplateFile);
            // Second in-memory line list for the release state tool input. Its header is always
            // built, but it is only written and executed when SetReleaseStateCheck_ON is true.
            VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls CSV_ReleaseStateFile = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls("");
            this.CreateReleaseStateTemplate(ref CSV_ReleaseStateFile);


            // Global flag set for the whole run before any object is touched; it is not reset in
            // this method.
            CLAGlobal.Instance.HashCodeGenOFF = true;
            foreach(VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_iv in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values) {

                // Copies the template group into this object's result groups, so that ResSecGet
                // with the template sections below returns this object's own sections.
                ObjectData_iv.ProcessData_Obj.ResGroupCopyAdd(ref this.ResGroupDefault,true,false);
                // With release state setting off, the object's release state section is marked
                // inactive. No release state row is written for the object, and the second tool
                // run is skipped.
                if (CLAs_Obj.SetReleaseStateCheck_ON==false) {
                    ObjectData_iv.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecSetReleaseState).Activ = false;
                }
                
                string ObjectFs_DPNE = ObjectData_iv.ObjectFs_DPNE;
                // The constructor receives the file path by ref and may rewrite it. The value is
                // copied back to the object, so that later steps, including the log parsers that
                // rebuild the metadata, use the same path.
                PLMMetaData_cls MetaData = new PLMMetaData_cls(ref ObjectFs_DPNE, Materials, CLAs_Obj);
                ObjectData_iv.ObjectFs_DPNE = ObjectFs_DPNE;
                // Only the item id is filled in before the call. The extraction fills ItemRevInfos
                // and their DatasetInfos, which later feed both CSV files.
                VALSALOR.PlmJobManager.JobServer.I_IR_BOM_DS_Info_cls I_IR_BOM_DS_Info = new VALSALOR.PlmJobManager.JobServer.I_IR_BOM_DS_Info_cls();
                I_IR_BOM_DS_Info.ItemID = MetaData.TcName;
                VALSALOR.Tools.JF_Stopwatchs_cls JF_Stopwatchs = new VALSALOR.Tools.JF_Stopwatchs_cls("");
                JF_Stopwatchs.ResetToDefaultValue();
                // Returns a result section describing the extraction. The section is attached to
                // the object as is, so its code appears in the object's results whether or not the
                // extraction succeeded.
                JobManagerResultSections.ResultSec_cls TcItemDataExtractResultSec = TcExtractData_2013_10.I_IR_BOM_DS_extract_cls.DataFromTCDBGet(
                    ref I_IR_BOM_DS_Info, ref JF_Stopwatchs, CLAGlobal.Instance.extract_FromSiteID);

                //Transfer the results to the object..
                ObjectData_iv.ProcessData_Obj.ResGroups.Default.AddResultSection(TcItemDataExtractResultSec);

                // A metadata failure marks the object with code 11 and skips both CSV files for
                // it. The object is still visited by the log parsers later; since no row was
                // written for it, they will not normally find it in the log.
                if (MetaData.Result.ResultIsEverythingOk ==false) {
                    //fehlerhaft
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, String.Format("{0} MetaData: ", ObjectData_iv.ObjectIr.ir_puid) + MetaData.Result.ErrMsg, true);
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, MetaData.Result.Ex, "", true);
                    // Fetches this object's copy of the metadata section; the local name shadows
                    // the template field of the same name.
                    JobManagerResultSections.ResultSec_cls RSecMetaData = ObjectData_iv.ProcessData_Obj.ResGroups.Default.ResSecGet(this.RSecMetaData);
                    RSecMetaData.ResCode = "11";
                    RSecMetaData.ResMsg = MetaData.Result.ResultMsg;
                }
                else {
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, String.Format("{0}: ", MetaData.SourceMetadata_fd) + MetaData.Result.ResultMsg, true);
                    // Metadata was read, so this object's metadata section gets its default OK
                    // state before the extraction result is checked.
                    JobManagerResultSections.ResultSec_cls RSecMetaData = ObjectData_iv.ProcessData_Obj.ResGroups.Default.ResSecGet(this.RSecMetaData);
                    RSecMetaData.SetDefaultOk();

                    if(TcItemDataExtractResultSec.ResOk==true) {
                        //Wenn extraction erfolgreich ist, dann attribute übernehmen,
                        //ansonsten wird der ganze Datensatz nicht in die CSV geschrieben und nicht bei der Attribute synchronisation berücksichtigt.
                        AddAttributesToCSVTemplate(MetaData, ref CSV_TemplateFile, ObjectData_iv.ObjectUgMaster_Type, I_IR_BOM_DS_Info);

                        if(CLAs_Obj.SetReleaseStateCheck_ON==true) {
                            // Each dataset of every item revision gets one release state row. Each
                            // row carries the revision being iterated, with the date of that
                            // revision.
                            foreach(VALSALOR.PlmJobManager.JobServer.ItemRev_Info_cls ItemRevInfo_iv in I_IR_BOM_DS_Info.ItemRevInfos) {
                                JobManager.CmdTools.Controller.Tools.PrintLine(Controller.Tools.PrintType_enum.Verbose, '-');
                                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "Item Revioson", ItemRevInfo_iv.ItemRevID);
                                // The creation date is shown in local time, the same conversion
                                // AddReleaseStateToCSV applies before formatting it into the row.
                                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verb6, "creation Date", ItemRevInfo_iv.ItemRevCreationDate.ToLocalTime());
                                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "last mod date", ItemRevInfo_iv.ItemRevLastModDate);

                                foreach(VALSALOR.PlmJobManager.JobServer.Dataset_Info_cls DataSetInfo_iv in ItemRevInfo_iv.DatasetInfos) {
                                    // One call per dataset, so an item with two revisions of three
                                    // datasets each adds six release state rows.
                                    AddReleaseStateToCSV(MetaData, ItemRevInfo_iv, DataSetInfo_iv, ref CSV_ReleaseStateFile);
                                }
                            }
                        }
                    }
                    else {
                        //Am 20210603 kam Fehler bei Revision O005_1, da die Revision eine Attribute synchronisation bekommen sollte,
                        //aber die Extraction nach TC fehlgeschlagen hatte. Die Ursache wurde nicht ermittelt.
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Extract res code", TcItemDataExtractResultSec.ResCode);
                        // The object keeps its metadata OK state, but no rows are written for it;
                        // its sync section is later set only from the tool outcome or the log.
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Extract res msg", TcItemDataExtractResultSec.ResMsgEvaluated);
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Extract res msg extended", TcItemDataExtractResultSec.ResMsgExtendet.ToString());
                    }
                }
            }

            #region writing csvInputFile to the filesystem

            // Fixed file name under the job temp folder. The subfolder is created first, because
            // it may not exist yet when the file is written.
            string csvInputFile_DPNE = System.IO.Path.Combine(CLAs_Obj.JobTemp_DP, "01-AttributeSyncInputFile", "IB_MIG_AttrSyncInputFile.csv");
            VALSALOR.Tools.JF_ToolsFile.DirCreate(VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(csvInputFile_DPNE));
            // Writes every collected line, header included, into the file. Even when no object
            // produced a row, the file still holds the template header.
            CSV_TemplateFile.FileWriteAllText(csvInputFile_DPNE, false);

            #endregion

            #region attribtue sync execution
            string attrSyncLog_DPNE = System.IO.Path.Combine(CLAs_Obj.JobTemp_DP, "02-AttributeSync.log");
            // false selects the attribute sync section for error codes and AttrSyncLogFileParse
            // for the log.
            AttributeSyncExecute(csvInputFile_DPNE, attrSyncLog_DPNE,false);
            #endregion

            #region writing releaseStateFile to the filesystem

            // The release state file is written and executed only here. The attribute sync run
            // above always happens first, and both runs append their tool output to the same
            // native and error log files.
            if (CLAs_Obj.SetReleaseStateCheck_ON == true)
            {
                string releaseStateInputFile_DPNE = System.IO.Path.Combine(CLAs_Obj.JobTemp_DP, "01-AttributeSyncInputFile", "IB_MIG_SetReleaseStatusInputFile.csv");
                VALSALOR.Tools.JF_ToolsFile.DirCreate(VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(releaseStateInputFile_DPNE));
                CSV_ReleaseStateFile.FileWriteAllText(releaseStateInputFile_DPNE, false);
                #endregion

                #region releaseState execution
                string releaseStateSyncLog_DPNE = System.IO.Path.Combine(CLAs_Obj.JobTemp_DP, "03-SetReleaseStatusSync.log");
                // true routes tool errors to the release state section and the log through
                // ReleaseStateLogFileParse.
                AttributeSyncExecute(releaseStateInputFile_DPNE, releaseStateSyncLog_DPNE,true);
            }
            #endregion

            //Logfilelink zuweisen...
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_iv in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                // Every object links to the attribute sync log, including when a release state run
                // also took place.
                ObjectData_iv.ProcessData_Obj.ProcessResultLink = JobManager.CmdTools.Controller.Tools.JobLog_lnkGen(attrSyncLog_DPNE);
            }

            // Marks the end of the whole job before the job data is written; the method returns
            // the outcome of that write.
            CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;

            //result to filesystem
            return CLAGlobal.Instance.JobData2Result_Write();

        }

        /// <summary>
        /// Fills the release state line list with the tool's header block. It writes three marker
        /// lines, the seven column names twice, their types, and an empty data row. It must be
        /// called before any AddReleaseStateToCSV call, because rows are appended after these
        /// lines.
        /// </summary>
        public void CreateReleaseStateTemplate(ref VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls CSV_ReleaseStateFile_p)
        {
            // Each column name carries its own trailing separator except the last, so plain
            // concatenation yields a semicolon-separated line with no separator at the end.
            List<string> IBAttributes = new List<string>(
                new string[] { "ITEM.item_id;"
                , "REV.item_revision_id;"
                , "DS1.object_name;"
                , "DS1.object_type;"
                , "DS1.relation;"
                , "DS1.release_status;"
                , "DS1.date_released"});

            // One type per column in the same order as the names. The date type's pattern
            // corresponds to the "yyyy-MM-dd:HH-mm" format used when the rows are built.
            List<string> IBAttributeTypes = new List<string>(
                new string[] {"STRING 64;"
                , "STRING 64;"
                , "STRING 64;"
                , "STRING 64;"
                , "STRING 64;"
                , "STRING 64;"
                , "DATE %Y-%m-%d:%H-%M"});

            string IBAttributesStr = "";

            foreach (string str in IBAttributes)
            {
                IBAttributesStr += str;
            }
            CSV_ReleaseStateFile_p.ListOfString_AddString("#;#");
            CSV_ReleaseStateFile_p.ListOfString_AddString("#01#");
            CSV_ReleaseStateFile_p.ListOfString_AddString("#ZENRAVIA.IBERICA SET RELEASE STATUS");
            CSV_ReleaseStateFile_p.ListOfString_AddString(IBAttributesStr);
            CSV_ReleaseStateFile_p.ListOfString_AddString(IBAttributesStr);

            string IBAttributeTypesStr = "";

            foreach (string str in IBAttributeTypes)
            {
                IBAttributeTypesStr += str;
            }
            CSV_ReleaseStateFile_p.ListOfString_AddString(IBAttributeTypesStr);

            string IBAttributeData = "";

            // Writes Count - 1 separators: for seven columns this gives an empty row of six
            // semicolons, which means seven empty fields.
            for (int i = 0; i < IBAttributes.Count - 1; i++)
            {
                IBAttributeData += ";";
            }
            CSV_ReleaseStateFile_p.ListOfString_AddString(IBAttributeData);
        }

        /// <summary>
        /// Same header layout as CreateReleaseStateTemplate, but for the eighteen attribute
        /// columns. AddAttributesToCSVTemplate appends its rows after this block, so the column
        /// order of both methods must stay aligned.
        /// </summary>
        public void CreateCSVTemplate(ref VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls CSV_TemplateFile_p) {
            List<string> IBAttributes = new List<string>(
                new string[] {"ITEM.item_id;"
                , "ITEM.kb6_IM_OLD_NR;"
                , "ITEM.object_desc;"
                , "ITEM.object_name;"
                , "Item.kb6_IM_PART_NAME_ENGL;"
                , "REV.item_revision_id;"
                , "REV.release_status;"
                , "REV.date_released;"
                , "IRM.release_status;"
                , "IRM.date_released;"
                , "BVR.release_status;"
                , "BVR.date_released;"
                , "IRM.kb6_IRM_OBERFL;"
                , "IRM.ZENRAVIA_IRM_WERKST2;"
                , "IM.ZENRAVIA_IM_SACHNR_ROHTEIL;"
                , "IRM.ZENRAVIA_IRM_ERST;"
                , "IRM.ZENRAVIA_IRM_ERST_DAT;"
                , "IRM.kb6_IRM_WAERMEBEH"});

            // Types line up with the names one to one. The three date columns are the
            // date_released entries of REV, IRM and BVR.
            List<string> IBAttributeTypes = new List<string>(
                new string[] {"STRING 64;"
                , "STRING 64;"
                , "STRING 64;"
                , "STRING 64;"
                , "STRING 64;"
                , "STRING 64;"
                , "STRING 64;"
                , "DATE %Y-%m-%d:%H-%M;"
                , "STRING 64;"
                , "DATE %Y-%m-%d:%H-%M;"
                , "STRING 64;"
                , "DATE %Y-%m-%d:%H-%M;"
                , "STRING 64;"
                , "STRING 64;"
                , "STRING 64;"
                , "STRING 64;"
                , "STRING 64;"
                , "STRING 64"});

            string IBAttributesStr = "";
            
            foreach (string str in IBAttributes) {
                IBAttributesStr += str;
            }
            CSV_TemplateFile_p.ListOfString_AddString("#;#");
            CSV_TemplateFile_p.ListOfString_AddString("#01#");
            CSV_TemplateFile_p.ListOfString_AddString("#ZENRAVIA.IBERICA UGPART ATTRS");
            CSV_TemplateFile_p.ListOfString_AddString(IBAttributesStr);
            CSV_TemplateFile_p.ListOfString_AddString(IBAttributesStr);

            
            string IBAttributeTypesStr = "";

            foreach (string str in IBAttributeTypes) {
                IBAttributeTypesStr += str;
            }
            CSV_TemplateFile_p.ListOfString_AddString(IBAttributeTypesStr);

            string IBAttributeData = "";

            // Eighteen columns give an empty row of seventeen semicolons.
            for (int i = 0; i < IBAttributes.Count - 1; i++) {
                IBAttributeData += ";";
            }
            CSV_TemplateFile_p.ListOfString_AddString(IBAttributeData);
        }
        /// <summary>
        /// Builds one release state row with the seven columns of CreateReleaseStateTemplate: item
        /// id, revision id, dataset name, type and relation, the configured release status, and the
        /// revision's creation date in local time.
        /// </summary>
        public void AddReleaseStateToCSV(PLMMetaData_cls MetaData_p, VALSALOR.PlmJobManager.JobServer.ItemRev_Info_cls ItemRevisionInfo_p
            , VALSALOR.PlmJobManager.JobServer.Dataset_Info_cls DataSetInfo_p
            ,ref VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls CSV_ReleaseStatusFile_p)
        {
            string VaildRecord = MetaData_p.TcName + ";";
            VaildRecord += ItemRevisionInfo_p.RevId + ";";
            VaildRecord += DataSetInfo_p.DatasetName + ";";
            VaildRecord += DataSetInfo_p.DatasetType + ";";
            VaildRecord += DataSetInfo_p.DatasetRelation + ";";
            VaildRecord += this.CLAs_Obj.ReleaseStatus + ";";
            // Formatted to match the header's date type; for example, a local time of 14:05 ends
            // in ":14-05". The last field has no trailing separator.
            VaildRecord += ItemRevisionInfo_p.ItemRevCreationDate.ToLocalTime().ToString("yyyy-MM-dd:HH-mm");

            CSV_ReleaseStatusFile_p.ListOfString_AddString(VaildRecord);
        }
        /// <summary>
        /// Builds one attribute row with the eighteen columns of CreateCSVTemplate. The object name
        /// column is derived from the description, and the release fields come from the options and
        /// from the extracted revision data.
        /// </summary>
        public void AddAttributesToCSVTemplate(PLMMetaData_cls MetaData_p
            , ref VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls CSV_TemplateFile_p
            , string ObjectUGMasterType_p, VALSALOR.PlmJobManager.JobServer.I_IR_BOM_DS_Info_cls I_IR_BOM_DS_Info_p) {
            // The object name starts empty. It is set from the mapping sheet or from the fallback
            // by master type, and stays empty only if the split succeeds but both of those
            // branches are skipped.
            string IBObjectType = "";
            try {
                // Splits on single spaces, so repeated spaces produce empty pieces. Those are
                // skipped below. A null description throws here, and the catch applies the master
                // type fallback.
                String[] names = MetaData_p.Description.Split(' ');

                if (names.Length > 0) {

                    // The mapping workbook is loaded again for every row. A missing or unreadable
                    // file throws into the catch, which applies the same fallback as a word with
                    // no match.
                    Infragistics.Documents.Excel.Workbook workbook = Infragistics.Documents.Excel.Workbook.Load(this.CLAs_Obj.ObjectNameMapping_DPNE);
                    bool NameFound = false;
                    foreach (String nameString in names) {
                        //Wenn der String null wäre (mach man mal so wenn man nur 1 fach trennzeichen hat.)
                        if (nameString == " " || nameString == "") {

                        }
                        else {
                            // Compares each word, trimmed and upper-cased, with the first cell of
                            // every row in the first worksheet. The first word that matches any
                            // row wins, and the word is kept as written in the description. For a
                            // description of "BRACKET LEFT" with "bracket" in the sheet, the
                            // result is "BRACKET".
                            foreach (Infragistics.Documents.Excel.WorksheetRow row in workbook.Worksheets[0].Rows) {
                                if (row.Cells[0].GetText().Trim().ToUpper() == nameString.Trim().ToUpper()) {
                                    IBObjectType = nameString;
                                    NameFound = true;
                                    break;
                                }
                            }
                            if (NameFound) { break; }

                        }
                    }

                    // No word matched: master type "AP" maps to "Conjunto" and every other value,
                    // including null, to "Pieza".
                    if (NameFound == false) {
                        switch (ObjectUGMasterType_p) {
                            case "AP":
                                IBObjectType = "Conjunto";
                                break;
                            default:
                                IBObjectType = "Pieza";
                                break;
                        }
                    }

                }
            }
            catch (Exception ex) {
                // Any exception while matching gives the same mapping by master type as an
                // unmatched description.
                switch (ObjectUGMasterType_p) {
                    case "AP":
                        IBObjectType = "Conjunto";
                        break;
                    default:
                        IBObjectType = "Pieza";
                        break;
                }
            }

            string ValidRecord = MetaData_p.TcName + ";";
            ValidRecord += MetaData_p.OldPartNumber + ";";
            ValidRecord += MetaData_p.Description + ";";
            ValidRecord += IBObjectType + ";";
            ValidRecord += MetaData_p.DenomIng + ";";
            ValidRecord += MetaData_p.Revision + ";";
            // With release state setting on, the REV, IRM and BVR column pairs each get the
            // configured status and a date. The date is the creation date of the extracted
            // revision whose RevId equals the metadata revision (ordinal, case-sensitive match).
            if (this.CLAs_Obj.SetReleaseStateCheck_ON) {
                ValidRecord += this.CLAs_Obj.ReleaseStatus + ";";
                // When no extracted revision carries the metadata revision id, a fixed fallback
                // date in the same format is written instead.
                if (I_IR_BOM_DS_Info_p.ItemRevInfos.FirstOrDefault(x => string.Equals(x.RevId, MetaData_p.Revision)) == null) {
                    
                    ValidRecord += "2018-01-01:11-11;";
                }
                else {
                    ValidRecord += I_IR_BOM_DS_Info_p.ItemRevInfos.FirstOrDefault(x => string.Equals(x.RevId, MetaData_p.Revision)).ItemRevCreationDate.ToLocalTime().ToString("yyyy-MM-dd:HH-mm") + ";";
                }
                ValidRecord += this.CLAs_Obj.ReleaseStatus + ";";
                if (I_IR_BOM_DS_Info_p.ItemRevInfos.FirstOrDefault(x => string.Equals(x.RevId, MetaData_p.Revision)) == null) {
                    ValidRecord += "2018-01-01:11-11;";
                }
                else {
                    ValidRecord += I_IR_BOM_DS_Info_p.ItemRevInfos.FirstOrDefault(x => string.Equals(x.RevId, MetaData_p.Revision)).ItemRevCreationDate.ToLocalTime().ToString("yyyy-MM-dd:HH-mm") + ";";
                }
                ValidRecord += this.CLAs_Obj.ReleaseStatus + ";";
                if (I_IR_BOM_DS_Info_p.ItemRevInfos.FirstOrDefault(x => string.Equals(x.RevId, MetaData_p.Revision)) == null) {
                    ValidRecord += "2018-01-01:11-11;";
                }
                else {
                    ValidRecord += I_IR_BOM_DS_Info_p.ItemRevInfos.FirstOrDefault(x => string.Equals(x.RevId, MetaData_p.Revision)).ItemRevCreationDate.ToLocalTime().ToString("yyyy-MM-dd:HH-mm") + ";";
                }
            }
            else {
            
                // With release state setting off, the six status and date columns are left empty,
                // keeping the later columns in their header positions.
                ValidRecord += ";";
                ValidRecord += ";";
                ValidRecord += ";";
                ValidRecord += ";";
                ValidRecord += ";";
                ValidRecord += ";";
            
            }
            // The final six columns follow the header order, from surface to heat treatment. The
            // last value has no trailing separator, closing the row at eighteen fields.
            ValidRecord += MetaData_p.Surface + ";";
            ValidRecord += MetaData_p.Material + ";";
            ValidRecord += MetaData_p.Rohteil + ";";
            ValidRecord += MetaData_p.ModifiedBy + ";";
            ValidRecord += MetaData_p.ModifiedOn + ";";
            ValidRecord += MetaData_p.WaermeBeh;
            CSV_TemplateFile_p.ListOfString_AddString(ValidRecord);

            
        }
        
        /// <summary>
        /// Runs the sync tool on one input file unless global test mode is on, then always parses
        /// the log file. setStatus_p chooses which result section receives error codes and which
        /// parser reads the log. A nonzero tool result gives 410 and an exception gives 411 on
        /// every object. The log parsers may then overwrite these codes object by object.
        /// </summary>
        private void AttributeSyncExecute(string csvInputFile_DPNE_p, string attrSyncLog_DPNE_p, bool setStatus_p) {
            if (CLAGlobal.Instance.Test == false) {
                #region attribute sync
                //Check if a dryrun should be executed or not,
                // if the check box inside the meta modeling is unchecked, then a nodryrun shall be executed
                string dryrun = "";

                // Only the value TRUE, in any case, keeps the dry run. Any other value, including
                // an empty string, adds -nodryrun, so the tool applies the changes.
                if (CLAs_Obj.AttrSyncDryRun.ToUpper() == "TRUE") {
                    dryrun = "";
                } else {
                    dryrun = "-nodryrun";
                }


                string AttrSyncArgs = CLAGlobal.Instance.ShellExecArguments.Trim('\'');
                // Credentials, input file and log path are each wrapped in double quotes after
                // escaping. The update mode and dataset options are fixed for both runs.
                AttrSyncArgs = string.Format("-u=\"{0}\" -p=\"{1}\" -g=\"{2}\" ", EscapeArgValue(CLAGlobal.Instance.u), EscapeArgValue(CLAGlobal.Instance.p), EscapeArgValue(CLAGlobal.Instance.g));
                AttrSyncArgs += string.Format("-input=\"{0}\" -update_mode=MatchOnly -log=\"{1}\" -dataset=TypeOnlyEnabled {2}", EscapeArgValue(csvInputFile_DPNE_p), EscapeArgValue(attrSyncLog_DPNE_p), dryrun);

                string ProcessOutputTxt = "";
                string ErrorOutputTxt = "";
                // The configured limit in seconds is converted to whole milliseconds; 600 seconds
                // gives a limit of 600000.
                TimeSpan ts_maxDuration = TimeSpan.FromSeconds(CLAGlobal.Instance.ShellMaxDurationSEC);

                #region write to filesystem: the native output and the potential error output

                string nativeLogFile_DPNE = System.IO.Path.Combine(CLAs_Obj.JobTemp_DP, "03-CmdJobLog.txt");
                string errorLogFile_DPNE = System.IO.Path.Combine(CLAs_Obj.JobTemp_DP, "04-CmdErrorOutputLog.txt");
                VALSALOR.Tools.JF_Return_cls ret = new VALSALOR.Tools.JF_Return_cls();
                try {
                    bool ShellExecOption_ON = true;
                    // Blocks for at most the timeout and fills the standard and error output
                    // strings through ref. The return code decides whether every object is marked
                    // as failed.
                    ret = JobManager.CmdTools.Controller.Tools.ShellExecute("NX - TC attribute sync"
                        , CLAs_Obj.ShellExecProg_AttrSync_DPNE, AttrSyncArgs
                        , ref ShellExecOption_ON, ref ProcessOutputTxt, ref ErrorOutputTxt, (int)Math.Round(Math.Floor(ts_maxDuration.TotalMilliseconds), 0));
                    // A nonzero tool result is recorded as 410 and an exception as 411, on each
                    // object's result section for this run.
                    if (ret.ResultCode != 0) {
                        // Applies code 410 to every object at once, since one tool run covers all
                        // objects in the input file.
                        ResultToObjectsSet(setStatus_p ? this.RSecSetReleaseState : this.RSecAttrSync, "410", "error executing attr sync");

                    }
                }
                catch (Exception ex) {
                    // The tool call threw: every object gets 411 and the exception is printed.
                    // Output captured so far is still appended to the log files below.
                    ResultToObjectsSet(setStatus_p ? this.RSecSetReleaseState : this.RSecAttrSync, "411", "ex on executing attr sync");
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, "exception on executing attr sync: ", ex);

                }
                try {
                    // Appended, not overwritten, so the attribute run and the release state run
                    // accumulate in the same file. A write failure is only printed.
                    System.IO.File.AppendAllText(nativeLogFile_DPNE, ProcessOutputTxt);
                }
                catch (Exception ex) {
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, String.Format("Error on writing file: {0}", nativeLogFile_DPNE), true);
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, ex.Message);
                }
                try {
                    // Same append behaviour for the tool's error output.
                    System.IO.File.AppendAllText(errorLogFile_DPNE, ErrorOutputTxt);
                }
                catch (Exception ex) {
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, String.Format("Error on writing file: {0}", errorLogFile_DPNE), true);
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, ex.Message);

                }
                #endregion
                #endregion
            }


            #region process the logfiles..., even if test mode is enabled

            // Reads the log the tool was told to write. In test mode the tool is not run, so this
            // reads whatever file already exists at that path.
            VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls attrSyncLogFile = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(attrSyncLog_DPNE_p);
            attrSyncLogFile.FileReadAllText();

            // Each object is parsed against the full list of log lines, so the cost grows with
            // objects times lines.
            if (setStatus_p == true) {
                foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_iv in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values) {
                    VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_t = ObjectData_iv;
                    ReleaseStateLogFileParse(ref ObjectData_t, attrSyncLogFile.ListOfString);
                }
            }
            else {
                foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_iv in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_t = ObjectData_iv;
                    AttrSyncLogFileParse(ref ObjectData_t, attrSyncLogFile.ListOfString);
                }
            }
            #endregion
        }

        /// <summary>
        /// Sets the same code and message on every object's copy of the given template section. It
        /// depends on each object already holding a copy made in Run.
        /// </summary>
        internal static void ResultToObjectsSet(JobManagerResultSections.ResultSec_cls RSecTemplate_p, string ResCode_p, string ResMsg_p) {
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_iv in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values) {
                JobManagerResultSections.ResultSec_cls ResultSec = ObjectData_iv.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecTemplate_p);
                ResultSec.ResCode = ResCode_p;
                ResultSec.ResMsg = ResMsg_p;
            }
        }

        /// <summary>
        /// Escapes a value for use inside double quotes on a command line. Backslashes before a
        /// quote are doubled and the quote is escaped, and trailing backslashes are doubled. For
        /// example, a"b becomes a\"b, and a value ending in one backslash ends in two. Null or
        /// empty values are returned unchanged.
        /// </summary>
        private static string EscapeArgValue(string value_p) {
            if (string.IsNullOrEmpty(value_p)) {
                return value_p;
            }
            string escaped = System.Text.RegularExpressions.Regex.Replace(value_p, "(\\\\*)\"", "$1$1\\\"");
            return System.Text.RegularExpressions.Regex.Replace(escaped, "(\\\\+)$", "$1$1");
        }

        /// <summary>
        /// Sucht den Status 
        /// </summary>
        private void AttrSyncLogFileParse(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_obj_p, System.Collections.Generic.List<string> LogFileLines_p) {
            
            VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_t = ObjectData_obj_p;
            string ObjectFs_DPNE = ObjectData_t.ObjectFs_DPNE;
            // Rebuilds the metadata from the object's file to get the item id and revision; null
            // is passed for the materials lookup. The possibly rewritten path is stored back as in
            // Run.
            PLMMetaData_cls MetaData = new PLMMetaData_cls(ref ObjectFs_DPNE, null, CLAs_Obj);
            ObjectData_t.ObjectFs_DPNE = ObjectFs_DPNE;

            // Lines are scanned in order. Every non-matching line sets 421, and the first line
            // containing "id/revision" sets 0 or 420 and stops the scan. For example, lines
            // [other, match with success] end at 0, while a log without a match ends at 421. An
            // empty log leaves the section as it was, including 410 or 411.
            foreach (string LogLine in LogFileLines_p)
            {
                //look for: "part/A1"
                if (LogLine.Contains($"{MetaData.TcName}/{MetaData.Revision}").Equals(true))
                {

                    // The word SUCCESS anywhere in the matching line, in any case, counts as
                    // success; every other matching line is 420.
                    if (LogLine.ToUpper().Contains("SUCCESS").Equals(true))
                    {
                        JobManagerResultSections.ResultSec_cls ResultSec = ObjectData_obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(this.RSecAttrSync);
                        ResultSec.ResCode = "0";
                        ResultSec.ResMsg = "OK";
                    }
                    else
                    {
                        JobManagerResultSections.ResultSec_cls ResultSec = ObjectData_obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(this.RSecAttrSync);
                        ResultSec.ResCode = "420";
                        ResultSec.ResMsg = "ERR";
                    }
                    break;
                }
                else
                {
                    JobManagerResultSections.ResultSec_cls ResultSec = ObjectData_obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(this.RSecAttrSync);
                    ResultSec.ResCode = "421";
                    ResultSec.ResMsg = "ERR: Not found in Log";
                }
            }
        }

        /// <summary>
        /// Same matching rules as AttrSyncLogFileParse, but the outcome goes to the release state
        /// section. The first line with "id/revision" decides the result, even though the release
        /// state file has one row per dataset and several revisions.
        /// </summary>
        private void ReleaseStateLogFileParse(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_obj_p, System.Collections.Generic.List<string> LogFileLines_p) {
            
            VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_t = ObjectData_obj_p;
            string ObjectFs_DPNE = ObjectData_t.ObjectFs_DPNE;
            PLMMetaData_cls MetaData = new PLMMetaData_cls(ref ObjectFs_DPNE, null, CLAs_Obj);
            ObjectData_t.ObjectFs_DPNE = ObjectFs_DPNE;

            foreach (string LogLine in LogFileLines_p)
            {
                //look for: "part/A1"
                if (LogLine.Contains($"{MetaData.TcName}/{MetaData.Revision}").Equals(true))
                {

                    // Only the first matching line is checked for SUCCESS; later lines for other
                    // datasets of the same item and revision are not read.
                    if (LogLine.ToUpper().Contains("SUCCESS").Equals(true))
                    {
                        JobManagerResultSections.ResultSec_cls ResultSec = ObjectData_obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(this.RSecSetReleaseState);
                        ResultSec.ResCode = "0";
                        ResultSec.ResMsg = "OK";
                    }
                    else
                    {
                        JobManagerResultSections.ResultSec_cls ResultSec = ObjectData_obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(this.RSecSetReleaseState);
                        ResultSec.ResCode = "420";
                        ResultSec.ResMsg = "ERR";
                    }
                    break;
                }
                else
                {
                    // Overwritten on every non-matching line before a match. If nothing matches,
                    // 421 is the final value, and an empty log leaves any 410 or 411 from the tool
                    // run in place.
                    JobManagerResultSections.ResultSec_cls ResultSec = ObjectData_obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(this.RSecSetReleaseState);
                    ResultSec.ResCode = "421";
                    ResultSec.ResMsg = "ERR: Not found in Log";
                }
            }
        }
    }
}
