/*
 * Part of the command tool that compares two extractions of each job object and turns the outcome
 * into job results; it also pushes drawing text and dimension entities into a drawing indexing
 * search store. CBCompair_ResultAnalyse walks every object in the job package and does several
 * steps per object: it resolves the two extraction XML files through CBDataArchivOrg_Obj, runs the
 * comparison, optionally generates images, writes the entire-result report, cleans up files on a
 * clean pass, and copies codes, messages and links onto the object's process data. A second pass
 * stamps job-wide start and end times on each object and fills the caller's result section.
 * CBDrawingIndexingSearchDataImport builds one search record from a parsed data object and reports
 * success or failure as a "DIS" result section. Both methods read the configuration and argument
 * objects held in fields, and turn caught errors into result codes instead of rethrowing them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Description;


using VALSALOR.PlmJobManager.JobServer;

using VALSALOR.Tools;

using JobManager.CmdTools.Controller;

using JobManager.CmdTools.CheckBox; //Any Namespace within the CheckBox Lib


using JobManagerResultClassification;



namespace JobManager.CmdTools.CBTools_2012_05
{
    public partial class Main_cls : JobManager.CmdTools.Contracts.ICmdTool
    {

        #region Properties


        /// <summary>
        /// Holds the outcome of the comparison run. CBCompair_ResultAnalyse stores a caught
        /// exception here and returns this same instance, so its state carries over between calls
        /// unless the property is reassigned.
        /// </summary>
        private VALSALOR.Tools.JF_Return_cls _Result_CBCompairProcess_r = new VALSALOR.Tools.JF_Return_cls();
        public VALSALOR.Tools.JF_Return_cls Result_CBCompairProcess_r
        {
            get { return _Result_CBCompairProcess_r; }

            set { _Result_CBCompairProcess_r = value; }
        }
        
        
        private VALSALOR.Tools.JF_Return_cls _Result_CBxmlAnlayseAndMoveToCBArchiv_r;
        
        private VALSALOR.Tools.JF_Return_cls _Result_LogFileAnalyse_r;

        /// <summary>
        /// Resolves the path of each object's extraction XML file from the object and an extraction
        /// name, as CBCompair_ResultAnalyse uses it.
        /// </summary>
        public Main_cls.CBDataArchivOrg_cls CBDataArchivOrg_Obj = new Main_cls.CBDataArchivOrg_cls();


        private VALSALOR.Tools.JF_Return_cls _Result_NXCBPara_partListGen_r = new VALSALOR.Tools.JF_Return_cls();

        
        private VALSALOR.Tools.JF_Return_cls _Result_PartHistoryCheck_r;
        private VALSALOR.Tools.JF_Return_cls _Result_CBUpStrucResultAnalyse_Process_r;
        

        private VALSALOR.Tools.JF_Return_cls _Result_Initialise_r = new VALSALOR.Tools.JF_Return_cls();
        
        
        private bool _Initialise_Done;

        private VALSALOR.Tools.JF_Return_cls _Result_XXProcess_r = new VALSALOR.Tools.JF_Return_cls();



        #endregion




        private VALSALOR.Tools.JF_Return_cls _Result_NXCBExtractProcess_r;


        /// <summary>
        /// Argument holder built from the global instance. It supplies the report descriptions, the
        /// two extraction names used to put the data files in order, and the image generation rule.
        /// </summary>
        private CLAs_cls CLAs_Obj = new CLAs_cls(CLAGlobal.Instance);


        /// <summary>
        /// Comparison configuration: Excel collection flags, the clean-up flag and the extraction
        /// suffixes. It is passed by reference to CB_CompareExcute, so that call may replace the
        /// instance used for the rest of the loop and for later objects.
        /// </summary>
        private CheckBoxConfigSettings.CBConfig_Settings_cls CBConfig_Settings_Obj = new CheckBoxConfigSettings.CBConfig_Settings_cls();
        private List<JobManager.CmdTools.CheckBox.Data_cls.PartHeader_cls.PartHistoryItem_cls> _partHistoryMetric;
        private bool _reverseList;



        private const string LoadDurationKey = "Dur.Loa";
        private const string UpdateDurationKey = "Dur.Upd";
        private const string ExtractDurationKey = "Dur.Ext";
        private const string EntireDurationKey = "Dur.Ent";



        #region DrawingIndexingSearchDataImport

        /// <summary>
        /// Builds one drawing indexing search record for the object's table ID from the parsed
        /// entities and stores it through the data source connector. It returns a "DIS" section
        /// that is "0"/"OK" on success and "ERR" with a code otherwise. Only view-dependent
        /// entities with non-blank text are indexed.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls CBDrawingIndexingSearchDataImport(ref ObjectData_cls ObjectDataSetCur_Obj, ref JobManager.CmdTools.CheckBox.Data_cls CbData_obj_p)
        {
            VALSALOR.PlmJobManager.JobServer.DrawingIndexingSearch_cls DrawingIndexingSearch_loc = new VALSALOR.PlmJobManager.JobServer.DrawingIndexingSearch_cls();
            DrawingIndexingSearch_loc.ObjectTblID = ObjectDataSetCur_Obj.Objects_tbl_ID;
            VALSALOR.Tools.JF_Return_cls DompAccess_Result = new VALSALOR.Tools.JF_Return_cls();

            try
            {
                foreach (var entity_loc in CbData_obj_p.Data.CheckBoxData.Entities)
                {
                    VALSALOR.PlmJobManager.JobServer.DrawingIndexingValue_cls DrwIVal_loc = new VALSALOR.PlmJobManager.JobServer.DrawingIndexingValue_cls()
                    {
                        EntityHandel = entity_loc.HandleForCompair,
                    };

                    // Coordinates are copied only for the axes that have a value, so a missing
                    // axis keeps the record's default.
                    if (entity_loc.Origin.XHasValue) DrwIVal_loc.CoordinateX = Convert.ToDouble(entity_loc.Origin.X);
                    if (entity_loc.Origin.YHasValue) DrwIVal_loc.CoordinateY = Convert.ToDouble(entity_loc.Origin.Y);
                    if (entity_loc.Origin.ZHasValue) DrwIVal_loc.CoordinateZ = Convert.ToDouble(entity_loc.Origin.Z);

                    // Entities without a ViewDependent value are skipped entirely and never reach
                    // the record.
                    if (!string.IsNullOrEmpty(entity_loc.ViewDependent))
                    {
                        DrwIVal_loc.inView = entity_loc.ViewDependent;
                        string DrawingName_loc = "";

                        //search for the matching View
                        foreach (var drawing_loc in CbData_obj_p.Data.CheckBoxData.Drawings)
                        {
                            foreach (var view_loc in drawing_loc.Views)
                            {
                                if (view_loc.Name.Equals(entity_loc.ViewDependent))
                                {
                                    DrawingName_loc = drawing_loc.Name;
                                    break;
                                }
                            }
                            // The inner break only leaves the views loop, and this check also
                            // stops the drawings loop. The first drawing that owns a view with
                            // exactly this name (ordinal, case-sensitive match) wins.
                            if (!string.IsNullOrEmpty(DrawingName_loc)) break;
                        }
                        // Fallback when no drawing owns the view: take the first drawing that has
                        // no views at all. FirstOrDefault yields null when there is none, and the
                        // next check turns that into an empty sheet name.
                        if (string.IsNullOrEmpty(DrawingName_loc))
                            DrawingName_loc = (from drawing_loc in CbData_obj_p.Data.CheckBoxData.Drawings where drawing_loc.Views.Count == 0 select drawing_loc.Name).FirstOrDefault();

                        if (string.IsNullOrEmpty(DrawingName_loc))
                            DrawingName_loc = "";

                        DrwIVal_loc.inSheet = DrawingName_loc;


                        // Entity type "25" maps to TXT and "26" maps to DIM. Any other type leaves
                        // Type at its default, and the entity can still be indexed.
                        switch (entity_loc.Type)
                        {
                            case "25":
                                {
                                    DrwIVal_loc.Type = VALSALOR.PlmJobManager.JobServer.DrawingIndexingTypeEnum.TXT;
                                    break;
                                }

                            case "26":
                                {
                                    DrwIVal_loc.Type = VALSALOR.PlmJobManager.JobServer.DrawingIndexingTypeEnum.DIM;
                                    break;
                                }
                        }

                        // Displayed texts are used when at least one of them is non-empty. All
                        // entries, empty ones included, are joined with single spaces, e.g. ["A",
                        // "", "B"] gives "A  B" with two spaces.
                        if (entity_loc.DisplayedTexts != null && entity_loc.DisplayedTexts.DisplayedText.Count > 0 && entity_loc.DisplayedTexts.DisplayedText.Where(x => !string.IsNullOrEmpty(x)).Count() > 0)
                        {
                            DrwIVal_loc.Value = string.Join(" ", entity_loc.DisplayedTexts.DisplayedText);
                        }
                        else
                        {
                            // Otherwise the original-XML text values of every text block are
                            // concatenated in block order. With no text blocks, Value stays as
                            // constructed.
                            if (entity_loc.TextInfoBlocks != null && entity_loc.TextInfoBlocks.Count > 0)
                            {
                                List<string> visibleTexts_loc = new List<string>();
                                foreach (var TextInfoBlock_loc in entity_loc.TextInfoBlocks)
                                {
                                    if (TextInfoBlock_loc.Texts != null && TextInfoBlock_loc.Texts.TextValues_OrigXml != null && TextInfoBlock_loc.Texts.TextValues_OrigXml.Count > 0)
                                    {
                                        visibleTexts_loc.AddRange(TextInfoBlock_loc.Texts.TextValues_OrigXml);
                                    }
                                }
                                DrwIVal_loc.Value = string.Join(" ", visibleTexts_loc);
                            }
                        }

                        // Records whose text is blank after trimming are dropped, so
                        // whitespace-only entities add nothing.
                        if (!string.IsNullOrEmpty(DrwIVal_loc.Value.Trim()))
                            DrawingIndexingSearch_loc.DrawingIndexingValues.Add(DrwIVal_loc);
                    }
                }


                // Logs the provider, the masked connection string and the settings file before the
                // write, so the target database can be traced.
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "DB Provider", CLAGlobal.Instance.JobMgr_Settings_Obj.ServerSettings.MyAppl_DBProvider, true);
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "DB Con String", CLAGlobal.Instance.JobMgr_Settings_Obj.ServerSettings.MyAppl_DBConnectionString_PasswordMask, true);
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "JobMgr-Settings File", VALSALOR.PlmJobManager.JobServer.GlobalInststances.MyAppl_CmdArgs.ServerSettingsXML_DPNE, true);

                // The whole record, with all collected values, is written in a single call, and
                // its result decides the section built below.
                DompAccess_Result = new VALSALOR.PlmJobManager.JobServer.MyAppl_DataSource_cls("DrwIdxSearchDataSourceConnector", CLAGlobal.Instance.JobMgr_Settings_Obj.ServerSettings).DrawingIndexingSearchObjectAddToDB(DrawingIndexingSearch_loc);
            }
            catch (Exception ex)
            {
                // Any exception, whether from collecting or from the write, is recorded on the
                // result with code DIS-102 for the failure branch below.
                DompAccess_Result.Ex = ex;
                DompAccess_Result.ResultCodeAsString = "DIS-102";
            }

            JobManagerResultSections.ResultSec_cls DisResultSec_loc = new JobManagerResultSections.ResultSec_cls("DIS", "0", "OK", false);
            if (!DompAccess_Result.ResultIsEverythingOk)
            {
                DisResultSec_loc.ResMsg = "ERR";
                // A specific result code is kept unless it is empty or "0". In that case the
                // generic DIS-101 is used, so a failed section never carries code "0".
                if (!string.IsNullOrEmpty(DompAccess_Result.ResultCodeAsString) && !DompAccess_Result.ResultCodeAsString.Equals("0"))
                    DisResultSec_loc.ResCode = DompAccess_Result.ResultCodeAsString;
                else
                    DisResultSec_loc.ResCode = "DIS-101";
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on getting Drawing Indexing Search Informations");
                if (DompAccess_Result.ExitMsgExist)
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Exit Message", DompAccess_Result.ExitMsg, true);
                if (DompAccess_Result.Ex != null)
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, DompAccess_Result.Ex, "Exception:"));
            }
            // The section is returned in both cases; failures inside the try reach the caller
            // through it and are not rethrown.
            return DisResultSec_loc;
        }

        #endregion

        #region CBCompair_ResultAnalyse
            /// <summary>
            /// Compares the two named extractions for every object in the package and writes each
            /// object's code, message, extended data, link, warning flag and program version into
            /// its process data. When CBcResultSec_p is given, the same results also go into that
            /// section, and ProcessDataWrite_p decides whether the job result is written at the
            /// end. Per-object failures become CB-104 (a data file missing) or CB-105 (exception)
            /// and do not stop the loop.
            /// </summary>
            public VALSALOR.Tools.JF_Return_cls CBCompair_ResultAnalyse(string CBExtrName1_p, string CBExtrName2_p, ref VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls JobDataToProcess_pr, JobManagerResultSections.ResultSec_cls CBcResultSec_p, bool ProcessDataWrite_p)
            {    
                // - JobDataWithPreScan->JobDataToProcess->JobDataResult
                VALSALOR.Tools.JF_Return_cls Result_rt = new VALSALOR.Tools.JF_Return_cls();
                try
                {
                    CheckBoxDataCollection_cls CheckBoxDataCollection_Obj = new CheckBoxDataCollection_cls();
                    // The collection is tied to the global job data, not to JobDataToProcess_pr.
                    CheckBoxDataCollection_Obj.JobDataObj = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj;
                    if (CBConfig_Settings_Obj.CBAttrDiffsToExcel)
                    {
                        // The Excel collection files are named from the first object in the
                        // package.
                        CheckBoxDataCollection_Obj.AttributeDataCollFile_DPNE = Tools.CBAttributeCollectionXLSFileGet(JobDataToProcess_pr.ObjectDataSet_Obj.Values.ElementAtOrDefault(0));
                    }
                    if (CBConfig_Settings_Obj.CBPrototypeVolDiffsToExcel)
                    {
                        CheckBoxDataCollection_Obj.PrototypeVolumeDataCollFile_DPNE = Tools.CBPrototypeVolumeCollectionXLSFileGet(JobDataToProcess_pr.ObjectDataSet_Obj.Values.ElementAtOrDefault(0));
                    }

                    foreach (ObjectData_cls objectDataItem_loc in JobDataToProcess_pr.ObjectDataSet_Obj.Values)
                    {
                        ObjectData_cls objectData_loc = objectDataItem_loc;

                        CheckBox_EvaluateResult_cls CheckBoxEvaluateResult_ObjCur;
                        // Report descriptions are copied from the argument holder for each object,
                        // so each evaluation object carries its own settings.
                        JobManager.CmdTools.CheckBox.CBReportSettings_cls CBReportSettings_Obj_loc = new JobManager.CmdTools.CheckBox.CBReportSettings_cls();
                        CBReportSettings_Obj_loc.CB1DescFull = CLAs_Obj.Cb1DescFull;
                        CBReportSettings_Obj_loc.CB1DescShort = CLAs_Obj.Cb1DescShort;
                        CBReportSettings_Obj_loc.CB2DescFull = CLAs_Obj.Cb2DescFull;
                        CBReportSettings_Obj_loc.CB2DescShort = CLAs_Obj.Cb2DescShort;
                        CBReportSettings_Obj_loc.CBReportDesc = CLAs_Obj.CbReportDesc;
                        CheckBoxEvaluateResult_ObjCur = new CheckBox_EvaluateResult_cls(CLAGlobal.Instance.CB_Setting_DPNE, CBReportSettings_Obj_loc, VersionStamp);

                        string CBDataFile1_loc;
                        string CBDataFile2_loc;
                        CBDataFile1_loc = CBDataArchivOrg_Obj.CBDataOrg_DPNE(objectData_loc, CBExtrName1_p, ".xml");
                        CBDataFile2_loc = CBDataArchivOrg_Obj.CBDataOrg_DPNE(objectData_loc, CBExtrName2_p, ".xml");

                        // Puts the files in order. If file 1's name (ParsePath_N) ends with the
                        // second configured extraction name, the pair is swapped: with CBExtrName2
                        // "B", files "x_B" and "x_A" become file 1 "x_A" and file 2 "x_B".
                        if (!string.IsNullOrEmpty(CLAs_Obj.CBExtrName2) && VALSALOR.Tools.JF_ToolsFile.ParsePath_N(CBDataFile1_loc).EndsWith(CLAs_Obj.CBExtrName2))
                        {
                            string temp_loc;
                            temp_loc = CBDataFile1_loc;
                            CBDataFile1_loc = CBDataFile2_loc;
                            CBDataFile2_loc = temp_loc;
                        }

                        // Mirror check: if file 2's name ends with the first configured extraction
                        // name, the pair is swapped so that this file becomes file 1.
                        if (!string.IsNullOrEmpty(CLAs_Obj.CBExtrName1) && VALSALOR.Tools.JF_ToolsFile.ParsePath_N(CBDataFile2_loc).EndsWith(CLAs_Obj.CBExtrName1))
                        {
                            string temp_loc;
                            temp_loc = CBDataFile2_loc;
                            CBDataFile2_loc = CBDataFile1_loc;
                            CBDataFile1_loc = temp_loc;
                        }

                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "CB1_DPNE", CBDataFile1_loc, true);
                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "CB2_DPNE", CBDataFile2_loc, true);

                        CheckBoxEvaluateResult_ObjCur.CB_DataFile1_DPNE = CBDataFile1_loc;
                        CheckBoxEvaluateResult_ObjCur.CB_DataFile2_DPNE = CBDataFile2_loc;

                        try
                        {
                            // The non-short-circuit | evaluates both existence flags. If either
                            // file is missing, the object gets CB-104 with a message naming each
                            // extraction and whether its file was found, and no comparison runs.
                            if ((!CheckBoxEvaluateResult_ObjCur.CB_DataFile1_Exist | !CheckBoxEvaluateResult_ObjCur.CB_DataFile2_Exist))
                            {
                                objectData_loc.ProcessData_Obj.ProcessResultCode = "CB-104";
                                objectData_loc.ProcessData_Obj.ProcessResultMsg = string.Format("CB-FileError:CB-File1:[{0}:{1}] CB-File2:[{2}:{3}]", CBExtrName1_p, Tools.FileFoundMsg(CheckBoxEvaluateResult_ObjCur.CB_DataFile1_Exist), CBExtrName2_p, Tools.FileFoundMsg(CheckBoxEvaluateResult_ObjCur.CB_DataFile2_Exist));
                            }
                            else
                            {
                                // Runs the comparison with the shared data collection. Everything
                                // below reads its outcome from
                                // CB_Tools_Obj.CheckBoxData_CompairResult.
                                CheckBoxEvaluateResult_ObjCur.CB_CompareExcute(objectData_loc, ref CheckBoxDataCollection_Obj, ref CBConfig_Settings_Obj);

                                //' ''Prüfen ob DrawingImage Erstellt werden soll
                                Boolean ImageGen;
                                ImageGen = false;
                                // Rule values are compared case-insensitively. "Never" gives no
                                // image, "Always" gives one, and "ControlByCheckBoxResults" gives
                                // one only when the entire result code is not "0"; any other value
                                // leaves ImageGen false.
                                if (string.Compare(CLAs_Obj.CBImageGenRule.ToUpper(), "Never".ToUpper()) == 0)
                                {
                                    ImageGen = false;
                                }
                                if (string.Compare(CLAs_Obj.CBImageGenRule.ToUpper(), "Always".ToUpper()) == 0)
                                {
                                    ImageGen = true;
                                }
                                if (string.Compare(CLAs_Obj.CBImageGenRule.ToUpper(), "ControlByCheckBoxResults".ToUpper()) == 0)
                                {
                                    if (string.Compare(CheckBoxEvaluateResult_ObjCur.CB_Tools_Obj.CheckBoxData_CompairResult.EntireResultData.ResultCode, "0") != 0)
                                    {
                                        ImageGen = true;
                                    }
                                }
                                if (ImageGen)
                                {
                                    // Result_rt receives the image generation outcome. Its message
                                    // and warning flag go into the drawings comparison result
                                    // before the entire result is evaluated.
                                    Result_rt = CBTifGen_for_ObjectData(objectData_loc, CBExtrName1_p, CBExtrName2_p);
                                    CheckBoxEvaluateResult_ObjCur.CB_Tools_Obj.CheckBoxData_CompairResult.DrawingsCompRes.ResultMsgShort = Result_rt.ResultMsg;
                                    CheckBoxEvaluateResult_ObjCur.CB_Tools_Obj.CheckBoxData_CompairResult.DrawingsCompRes[""] = Result_rt.ResultHasWarning;
                                }
                                else
                                {
                                    // Without an image, the drawings result is marked "Not.Req.".
                                    CheckBoxEvaluateResult_ObjCur.CB_Tools_Obj.CheckBoxData_CompairResult.DrawingsCompRes.ResultMsgShort = "Not.Req.";
                                }

                                // Evaluation follows the drawings update so the image outcome
                                // counts in the entire result, and the report is written only
                                // after evaluation.
                                CheckBoxEvaluateResult_ObjCur.CB_Tools_Obj.CheckBoxData_CompairResult.EntireResultDoEvaluate();

                                CheckBoxEvaluateResult_ObjCur.CB_Tools_Obj.CB_ResultReportEntire_DoWrite_To_CompairEntireResultFile_DPNE();
                                
                                // Clean-up needs all three conditions: the config flag, entire
                                // result code "0" and no warning. The non-short-circuit &
                                // evaluates every operand.
                                if (CBConfig_Settings_Obj.CBFileCleanUPIfCompairIsOK & CheckBoxEvaluateResult_ObjCur.CB_Tools_Obj.CheckBoxData_CompairResult.EntireResultData.ResultCode.Equals("0") & !CheckBoxEvaluateResult_ObjCur.CB_Tools_Obj.CheckBoxData_CompairResult.EntireResultData.ResultHasWarning)
                                {
                                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Clean Up CB data", "TRUE", true);

                                    var p_p = CheckBoxEvaluateResult_ObjCur.CB_Tools_Obj.CompairEntireResultFile_DPNE;

                                    //Files to Remove
                                    //CBEntireResultFile -> BaseFileN/ObjDescWithExtr1Type+extr2Type+xml
                                    //CB1CompareResZipFile -> BaseFileN/ObjDescWithExtr1Type+extr1Type.zip
                                    //CB2CompareResZipFile -> BaseFileN/ObjDescWithExtr2Type+extr2Type.zip
                                    string Base_loc = VALSALOR.Tools.JF_ToolsFile.ParsePath_N(p_p);
                                    string ext1 = CBConfig_Settings_Obj.CBExtractionSuffix1;
                                    string ext2 = CBConfig_Settings_Obj.CBExtractionSuffix2;
                                    // The base prefix is the report file name up to its first
                                    // "_#". A name without "_#" makes IndexOf return -1, Substring
                                    // then throws, and the per-object catch records CB-105.
                                    string RemoveBaseF = Base_loc.Substring(0, Base_loc.IndexOf("_#"));

                                    // Only top-level files of the report folder are matched. A
                                    // file's full path must contain the prefix and both extraction
                                    // suffixes and end in .xml or .zip: with prefix "P1" and
                                    // suffixes "E1" and "E2", "P1_#E1E2.xml" matches but
                                    // "P1_#E1.zip" does not.
                                    var filePattern2Del = Directory.EnumerateFiles(VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(CheckBoxEvaluateResult_ObjCur.CB_Tools_Obj.CompairEntireResultFile_DPNE), "*.*", SearchOption.TopDirectoryOnly).Where(x => x.Contains(RemoveBaseF) && x.Contains(ext1) && x.Contains(ext2) && (x.EndsWith(".xml") || x.EndsWith(".zip")));
                                    foreach (var Fn2Del in filePattern2Del)
                                    {
                                        try
                                        {
                                            // A failed delete is logged, and the loop goes on with
                                            // the next file.
                                            System.IO.File.Delete(Fn2Del);
                                            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Cleaned Up file", Fn2Del);
                                        }
                                        catch (Exception ex)
                                        {

                                            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "ERR deleting", Fn2Del);
                                        }
                                    }

                                    var Part_PrtDir = new DirectoryInfo(VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(CheckBoxEvaluateResult_ObjCur.CB_Tools_Obj.CompairEntireResultFile_DPNE));
                                    // Removes the report folder and then up to three parent
                                    // folders, stopping at the first level that still holds any
                                    // file in any subfolder. Deletion errors are ignored.
                                    if (Part_PrtDir.Exists && Part_PrtDir.GetFiles("*", SearchOption.AllDirectories).Count() < 1)
                                    {
                                        try { Part_PrtDir.Delete(true); } catch (Exception ex) { }

                                        if (Part_PrtDir.Parent.Exists && Part_PrtDir.Parent.GetFiles("*", SearchOption.AllDirectories).Count() < 1)
                                        {
                                            try { Part_PrtDir.Parent.Delete(true); } catch (Exception ex) { }

                                            if (Part_PrtDir.Parent.Parent.Exists && Part_PrtDir.Parent.Parent.GetFiles("*", SearchOption.AllDirectories).Count() < 1)
                                            {
                                                try { Part_PrtDir.Parent.Parent.Delete(true); } catch (Exception ex) { }

                                                if (Part_PrtDir.Parent.Parent.Parent.Exists && Part_PrtDir.Parent.Parent.Parent.GetFiles("*", SearchOption.AllDirectories).Count() < 1)
                                                {
                                                    try { Part_PrtDir.Parent.Parent.Parent.Delete(true); } catch (Exception ex) { }
                                                }
                                            }
                                        }
                                    }

                                }
                                else
                                {
                                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Clean Up CB data", "FALSE", true);
                                }

                                // The entire result is copied onto the object. The link joins the
                                // report path and the config file name with the "#CBConfigXml#"
                                // marker between them.
                                objectData_loc.ProcessData_Obj.ProcessResultCode = CheckBoxEvaluateResult_ObjCur.CB_Tools_Obj.CheckBoxData_CompairResult.EntireResultData.ResultCode;
                                objectData_loc.ProcessData_Obj.ProcessResultMsg = CheckBoxEvaluateResult_ObjCur.CB_Tools_Obj.CheckBoxData_CompairResult.EntireResultData.ResultMsgShort;
                                objectData_loc.ProcessData_Obj.ProcessResultExtendedData = CheckBoxEvaluateResult_ObjCur.CB_Tools_Obj.CheckBoxData_CompairResult.EntireResultData.ResultMsgExtendedData;
                                objectData_loc.ProcessData_Obj.ProcessResultLink = CheckBoxEvaluateResult_ObjCur.CB_Tools_Obj.CompairEntireResultFile_DPNE + "#CBConfigXml#" + VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(CLAGlobal.Instance.CBConfigXml);
                                objectData_loc.ProcessData_Obj.ProcessResultHasWarning = CheckBoxEvaluateResult_ObjCur.CB_Tools_Obj.CheckBoxData_CompairResult.EntireResultData.ResultHasWarning;
                                objectData_loc.ProcessData_Obj.ProcessPrgUsedVer = CheckBoxEvaluateResult_ObjCur.CB_Tools_Obj.CheckBoxData_CompairResult.EntireResultData.ResultProcessPrgUsedVer;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception in the steps above marks the object CB-105. The
                            // message then comes from the entire result's short message when the
                            // evaluation object is set.
                            objectData_loc.ProcessData_Obj.ProcessResultCode = "CB-105";
                            if (CheckBoxEvaluateResult_ObjCur != null)
                                objectData_loc.ProcessData_Obj.ProcessResultMsg = CheckBoxEvaluateResult_ObjCur.CB_Tools_Obj.CheckBoxData_CompairResult.EntireResultData.ResultMsgShort;
                            else
                                objectData_loc.ProcessData_Obj.ProcessResultMsg = string.Format("CB-ERR:" + VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_ExToStr(VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex, "CB-COMPAIR"));
                        }

                        // Writes one trace line per object with its name, its stored state and the
                        // freshly interpreted one, code, warning and message.
                        JobManager.CmdTools.Controller.Tools.LogFilesWrite_zzTracActionInfo_logS(string.Format("P.Res:#Part:[{0}] #PState:[{1}->{2}] #RCode:[{3}] #RWrn:[{4}] #RMsg:[{5}]", objectData_loc.ObjectCliNameCompactInfoForOutput, objectData_loc.ObjectProcStateColStatusCur, Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref objectData_loc, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj), objectData_loc.ProcessData_Obj.ProcessResultCode, objectData_loc.ProcessData_Obj.ProcessResultHasWarning, objectData_loc.ProcessData_Obj.ProcessResultMsg));
                        
                    }

                    // The Excel collections are handed on once, after all objects have contributed
                    // to the shared collection.
                    CheckBox_EvaluateResult_cls.CBDataColl_AttributeDiffToExcelAdd(CBConfig_Settings_Obj, CheckBoxDataCollection_Obj, 0);
                    CheckBox_EvaluateResult_cls.CBDataColl_PrototypeVolumeDiffToExcelAdd(CBConfig_Settings_Obj, ref CheckBoxDataCollection_Obj, 0);


                    // The end time is set after the loop, so every object in the next pass gets
                    // the same job-wide start and end.
                    CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = Microsoft.VisualBasic.DateAndTime.Now;
                    
                    foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_item in JobDataToProcess_pr.ObjectDataSet_Obj.Values)
                    {
                        VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_cur = ObjectData_item;
                        VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_cur_loc = ObjectData_cur;
                        ObjectData_cur.ProcessData_Obj.ProcessTimeStart = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeStart;
                        ObjectData_cur.ProcessData_Obj.ProcessTimeEnd = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd;
                        // State is re-interpreted after the result codes are in place, and the
                        // result section below reads it.
                        ObjectData_cur.ObjectProcStateColStatusCur = JobManager.CmdTools.Controller.Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref ObjectData_cur, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
                        if (CBcResultSec_p != null)
                        {
                            // The message is the state with every "D." removed, e.g. "D.OK"
                            // becomes "OK".
                            ObjectData_cur.ProcessData_Obj.ResGroups.Default.ResSecGet(CBcResultSec_p).ResCode = ObjectData_cur_loc.ProcessData_Obj.ProcessResultCode;
                            ObjectData_cur.ProcessData_Obj.ResGroups.Default.ResSecGet(CBcResultSec_p).ResMsg = ObjectData_cur_loc.ObjectProcStateColStatusCur.Replace("D.", "");
                            ObjectData_cur.ProcessData_Obj.ResGroups.Default.ResSecGet(CBcResultSec_p).ResLink = ObjectData_cur.ProcessData_Obj.ProcessResultLink;

                            // Sections that are not OK get a bracketed diagnostic line with the
                            // section key, state, code and message.
                            if (!ObjectData_cur.ProcessData_Obj.ResGroups.Default.ResSecGet(CBcResultSec_p).ResOk)
                                ObjectData_cur.ProcessData_Obj.ResGroups.Default.ResSecGet(CBcResultSec_p).ResMsgExtendet.AppendLine(string.Format("[#{0}:ExtractIssue#][#{1}.RPStatus:{2}#][#{3}.RCode:{4}#][#{5}.RMsg:{6}#]", CBcResultSec_p.Key, CBcResultSec_p.Key, ObjectData_cur_loc.ObjectProcStateColStatusCur, CBcResultSec_p.Key, ObjectData_cur_loc.ProcessData_Obj.ProcessResultCode, CBcResultSec_p.Key, ObjectData_cur_loc.ProcessData_Obj.ProcessResultMsg));
                        }
                        ObjectData_cur_loc = null;
                    }

                    // The job result is written only on request, after every object has been
                    // updated.
                    if (ProcessDataWrite_p)
                    {
                        CLAGlobal.Instance.JobData2Result_Write();
                    }

                }
                catch (Exception ex)
                {
                    // An exception outside the per-object handling is stored on the shared result
                    // field, which is what the method returns. Result_rt only carries the image
                    // generation outcome and is not returned.
                    Result_CBCompairProcess_r.Ex = ex;
                }


                return Result_CBCompairProcess_r;
            }

        #endregion


    }
}
