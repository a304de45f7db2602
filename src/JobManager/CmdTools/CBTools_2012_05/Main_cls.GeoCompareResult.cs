/*
 * Runs the geometry comparison result analysis for each object of the current job and writes the
 * outcome back to the job. For each object, a CBGeomComp_cls record is read from a CSV in the
 * inProcess folder, and the two XML extract files are located. The second file is found through
 * GetCbXmlFileFromCsv, which briefly points the object at the counterpart site and revision. The
 * comparison then runs, and its result goes to the object's process data, a per-dataset result
 * folder and a timestamped result CSV. Data gathered across all objects goes into one shared
 * collection that is exported to Excel after the loop, and each object then gets the job's times
 * and a re-evaluated state before the job result is written.
 */
using Microsoft.VisualBasic;
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
using System.Timers;

using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
using CheckBoxConfigSettings;
using JobManager.CmdTools.CheckBox;

namespace JobManager.CmdTools.CBTools_2012_05
{
    public partial class Main_cls : JobManager.CmdTools.Contracts.ICmdTool
    {
        #region "CBTool-Routines"
        /// <summary>
        /// Returns a JF_Return_cls whose Ex is set only when an exception escapes the per-object
        /// handling; failures for a single object are recorded as result codes on that object
        /// instead. CBExtrName1_p names the extract for the object's own file, and CBExtrName2_p
        /// the extract for the counterpart file.
        /// </summary>
        private JF_Return_cls CBGeoCompair_ResultAnalyse_ZENRAVIA(string CBExtrName1_p, string CBExtrName2_p)
        {
            JF_Return_cls ResultRet_Obj = new JF_Return_cls();
            // Only its ResultMsg is used, copied into the drawing comparison message when an image
            // is generated.
            JF_Return_cls ResultBitmapCreate_Obj = new JF_Return_cls();

            try
            {
                // Both folders sit under the working directory, for example
                // ...\ProcessData\01-Jobs\inProcess and ...\ProcessData\02-Results with a
                // backslash separator. The CSV input is read from the first, and the result CSVs
                // are written to the second.
                string CBGeom_inProcessDir = System.IO.Path.Combine(CLAs_Obj.CBGeoCompWorkingDirectory_DP, String.Format(@"ProcessData{0}01-Jobs{0}inProcess", System.IO.Path.DirectorySeparatorChar));
                string CBGeom_ResultDir = System.IO.Path.Combine(CLAs_Obj.CBGeoCompWorkingDirectory_DP, String.Format(@"ProcessData{0}02-Results", System.IO.Path.DirectorySeparatorChar));
                // One collection is shared by every object of the loop below; CB_CompareExcute
                // adds to it by ref, and it is exported to Excel once after the loop.
                CheckBoxDataCollection_cls CB_DataColl_Common_Obj = new CheckBoxDataCollection_cls();
                CB_DataColl_Common_Obj.JobDataObj = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj;
                // Only the first object is used to set the Excel file paths, hence the break; with
                // no objects the paths stay unset.
                foreach (ObjectData_cls ObjectDataSetCur_Loop in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    if (CBConfig_Settings_Obj.CBAttrDiffsToExcel)
                    {
                        CB_DataColl_Common_Obj.AttributeDataCollFile_DPNE = CmdTools.Controller.Tools.CBAttributeCollectionXLSFileGet(ObjectDataSetCur_Loop);
                    }
                    if (CBConfig_Settings_Obj.CBPrototypeVolDiffsToExcel)
                    {
                        CB_DataColl_Common_Obj.PrototypeVolumeDataCollFile_DPNE = CmdTools.Controller.Tools.CBPrototypeVolumeCollectionXLSFileGet(ObjectDataSetCur_Loop);
                    }
                    break;
                }

                foreach (ObjectData_cls ObjectDataSetCur_Item in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    // A local copy is needed because a foreach variable cannot be passed by ref to
                    // ProcessStateInterpreted below.
                    ObjectData_cls ObjectDataSetCur_Loop = ObjectDataSetCur_Item;
                    CBReportSettings_cls CBReportSettings_Obj = new CBReportSettings_cls();
                    CBReportSettings_Obj.CB1DescFull = CLAs_Obj.Cb1DescFull;
                    CBReportSettings_Obj.CB1DescShort = CLAs_Obj.Cb1DescShort;
                    CBReportSettings_Obj.CB2DescFull = CLAs_Obj.Cb2DescFull;
                    CBReportSettings_Obj.CB2DescShort = CLAs_Obj.Cb2DescShort;
                    CBReportSettings_Obj.CBReportDesc = CLAs_Obj.CbReportDesc;

                    // A new evaluator and a new CSV record are created for each object.
                    CheckBox_EvaluateResult_cls CB_Tools_LoopObj = new CheckBox_EvaluateResult_cls(CLAGlobal.Instance.CB_Setting_DPNE, CBReportSettings_Obj, this.VersionStamp);
                    CBGeomComp_cls CBGeomComp_obj = new CBGeomComp_cls();
                    CBGeomComp_obj.Item_ID = ObjectDataSetCur_Loop.ObjectCliNameParse_Obj.Item;
                    // Fills the sites, revisions and other fields for this item from the CSV in
                    // the inProcess folder; these drive the counterpart file name, the result
                    // folder name and the result CSV.
                    CBGeomComp_obj.ReadCSVByItemID(CBGeomComp_obj.Item_ID, CBGeom_inProcessDir);
                    string DataFile1;
                    DataFile1 = CBDataArchivOrg_Obj.CBDataOrg_DPNE(ObjectDataSetCur_Loop, CBExtrName1_p, ".xml");
                    string DataFile2;
                    DataFile2 = GetCbXmlFileFromCsv(ObjectDataSetCur_Loop, CBGeomComp_obj, CBExtrName2_p);
                    // The default call builds a UGMASTER dataset name with '-' between item and
                    // revision; if that file does not exist, a second try uses '/'. For other
                    // types both tries give the same name, because the delimiter is not used for
                    // them.
                    if (!System.IO.File.Exists(DataFile2))
                    {
                        DataFile2 = GetCbXmlFileFromCsv(ObjectDataSetCur_Loop, CBGeomComp_obj, CBExtrName2_p, "/");
                    }
                    // Swaps when the name part of DataFile1 ends with CBExtrName2. Example: if
                    // DataFile1 ends with CBExtrName2 and DataFile2 ends with CBExtrName1, they
                    // are exchanged here, and the second check then no longer matches.
                    if (!String.IsNullOrEmpty(CLAs_Obj.CBExtrName2) && JF_ToolsFile.ParsePath_N(DataFile1).EndsWith(CLAs_Obj.CBExtrName2))
                    {
                        string StringSwap = DataFile1;
                        DataFile1 = DataFile2;
                        DataFile2 = StringSwap;
                    }
                    // Checked on the values after the first swap, so it fires only when DataFile2
                    // still ends with CBExtrName1.
                    if (!String.IsNullOrEmpty(CLAs_Obj.CBExtrName1) && JF_ToolsFile.ParsePath_N(DataFile2).EndsWith(CLAs_Obj.CBExtrName1))
                    {
                        string StringSwap = DataFile2;
                        DataFile2 = DataFile1;
                        DataFile1 = StringSwap;
                    }
                    CB_Tools_LoopObj.CB_DataFile1_DPNE = DataFile1;
                    CB_Tools_LoopObj.CB_DataFile2_DPNE = DataFile2;
                    try
                    {
                        // If either file is missing, no comparison runs, and the message reports
                        // for each extract name whether its file was found.
                        if (!CB_Tools_LoopObj.CB_DataFile1_Exist | !CB_Tools_LoopObj.CB_DataFile2_Exist)
                        {
                            ObjectDataSetCur_Loop.ProcessData_Obj.ProcessResultCode = "CB-104";
                            ObjectDataSetCur_Loop.ProcessData_Obj.ProcessResultMsg = String.Format("CB-FileError:CB-File1:[{0}:{1}] CB-File2:[{2}:{3}]", CBExtrName1_p, CmdTools.Controller.Tools.FileFoundMsg(CB_Tools_LoopObj.CB_DataFile1_Exist), CBExtrName2_p, CmdTools.Controller.Tools.FileFoundMsg(CB_Tools_LoopObj.CB_DataFile2_Exist));
                        }
                        else
                        {
                            string CB_Result_Dir_Dataset;
                            CB_Result_Dir_Dataset = System.IO.Path.Combine(CLAs_Obj.CBGeoCompWorkingDirectory_DP, @"ResultData");
                            // Example: item A100, sites S1 and S2, revisions 01 and 02 give the
                            // folder ResultData/A100_S1_Rev01_S2_Rev02 under the working
                            // directory. The same name, extended by type, object name and
                            // _CBDiv.txt, is used for the report file below.
                            CB_Result_Dir_Dataset = System.IO.Path.Combine(CB_Result_Dir_Dataset, CBGeomComp_obj.Item_ID + @"_" + CBGeomComp_obj.ObjectFromSite1 + @"_Rev" + CBGeomComp_obj.Rev_Id1 + @"_" + CBGeomComp_obj.ObjectFromSite2 + @"_Rev" + CBGeomComp_obj.Rev_Id2);
                            if (!System.IO.Directory.Exists(CB_Result_Dir_Dataset))
                            {
                                System.IO.Directory.CreateDirectory(CB_Result_Dir_Dataset);
                            }
                            // Compares the two files and adds this object's data to the shared
                            // collection; the result code read below comes from this call.
                            CB_Tools_LoopObj.CB_CompareExcute(ObjectDataSetCur_Loop, ref CB_DataColl_Common_Obj, ref CBConfig_Settings_Obj);

                            // The rule is matched case-insensitively, and an unknown rule value
                            // leaves image generation off. With ControlByCheckBoxResults, an image
                            // is made only when the overall result code is not "0".
                            bool GenDrwBitmap = false;

                            if (string.Compare(CLAs_Obj.CBImageGenRule.ToUpper(), "Never".ToUpper()) == 0)
                                GenDrwBitmap = false;

                            if (string.Compare(CLAs_Obj.CBImageGenRule.ToUpper(), "Always".ToUpper()) == 0)
                                GenDrwBitmap = true;

                            if (string.Compare(CLAs_Obj.CBImageGenRule.ToUpper(), "ControlByCheckBoxResults".ToUpper()) == 0)
                                if (string.Compare(CB_Tools_LoopObj.CB_Tools_Obj.CheckBoxData_CompairResult.EntireResultData.ResultCode, "0") != 0)
                                    GenDrwBitmap = true;

                            if (GenDrwBitmap)
                            {
                                // The image step's message becomes the drawing comparison short
                                // message and is set before the report write call below.
                                ResultBitmapCreate_Obj = CBTifGen_for_ObjectData_CBGeoComp_ZENRAVIA(ObjectDataSetCur_Loop, CBExtrName1_p, CBExtrName2_p, CBGeomComp_obj, CB_Result_Dir_Dataset);
                                CB_Tools_LoopObj.CB_Tools_Obj.CheckBoxData_CompairResult.DrawingsCompRes.ResultMsgShort = ResultBitmapCreate_Obj.ResultMsg;
                            }
                            else
                            {
                                CB_Tools_LoopObj.CB_Tools_Obj.CheckBoxData_CompairResult.DrawingsCompRes.ResultMsgShort = "Not.Req.";
                            }

                            // The report path must be set before the write call that follows.
                            CB_Tools_LoopObj.CB_Tools_Obj.CompairEntireResultFile_DPNE = System.IO.Path.Combine(CB_Result_Dir_Dataset, CBGeomComp_obj.Item_ID + "_" + CBGeomComp_obj.ObjectFromSite1 + "_Rev" + CBGeomComp_obj.Rev_Id1 + "_" + CBGeomComp_obj.ObjectFromSite2 + "_Rev" + CBGeomComp_obj.Rev_Id2 + "_" + ObjectDataSetCur_Loop.ObjectType + "_" + ObjectDataSetCur_Loop.ObjectName + "_CBDiv.txt");
                            CB_Tools_LoopObj.CB_Tools_Obj.CB_ResultReportEntire_DoWrite_To_CompairEntireResultFile_DPNE();
                            // Semicolons in the result code are turned into commas before the code
                            // goes into the CSV record. Below, semicolons in the dataset name are
                            // likewise replaced by the token #CHR(59)#.
                            CBGeomComp_obj.CB_RESCode = CB_Tools_LoopObj.CB_Tools_Obj.CheckBoxData_CompairResult.EntireResultData.ResultCode;
                            if (CBGeomComp_obj.CB_RESCode.Contains(";"))
                            {
                                CBGeomComp_obj.CB_RESCode = CBGeomComp_obj.CB_RESCode.Replace(';', ',');
                            }
                            CBGeomComp_obj.CB_RESULTMsg = CB_Tools_LoopObj.CB_Tools_Obj.CheckBoxData_CompairResult.EntireResultData.ResultMsgShort;
                            CBGeomComp_obj.ResultFile = CB_Tools_LoopObj.CB_Tools_Obj.CompairEntireResultFile_DPNE;
                            CBGeomComp_obj.ResultLink_DP = JF_ToolsFile.ParsePath_DP(CB_Tools_LoopObj.CB_Tools_Obj.CompairEntireResultFile_DPNE);
                            // Both input files are copied into the result folder next to the
                            // report, overwriting earlier copies of the same name.
                            System.IO.File.Copy(DataFile1, System.IO.Path.Combine(CB_Result_Dir_Dataset, JF_ToolsFile.ParsePath_NE(DataFile1)), true);
                            System.IO.File.Copy(DataFile2, System.IO.Path.Combine(CB_Result_Dir_Dataset, JF_ToolsFile.ParsePath_NE(DataFile2)), true);

                            CBGeomComp_obj.DatasetType = ObjectDataSetCur_Loop.ObjectType;
                            CBGeomComp_obj.DatasetName = ObjectDataSetCur_Loop.ObjectName.Replace(";", @"#CHR(59)#");
                            string CSVResultFileName;
                            // The timestamp has minute precision, so two runs for the same item
                            // and site pair within one minute produce the same file name.
                            CSVResultFileName = CBGeomComp_obj.Item_ID + "_" + CBGeomComp_obj.ObjectFromSite1 + "_" + CBGeomComp_obj.ObjectFromSite2 + "_Result_" + System.DateTime.Now.ToString("dd-MM-yyyy--HH-mm") + ".csv";
                            CBGeomComp_obj.writeCSV(CSVResultFileName, CBGeom_ResultDir);


                            // Only this success branch copies the comparison results into the
                            // object's process data; the missing-file and exception branches set
                            // their own code and message.
                            ObjectDataSetCur_Loop.ProcessData_Obj.ProcessResultCode = CB_Tools_LoopObj.CB_Tools_Obj.CheckBoxData_CompairResult.EntireResultData.ResultCode;
                            ObjectDataSetCur_Loop.ProcessData_Obj.ProcessResultMsg = CB_Tools_LoopObj.CB_Tools_Obj.CheckBoxData_CompairResult.EntireResultData.ResultMsgShort;
                            ObjectDataSetCur_Loop.ProcessData_Obj.ProcessResultExtendedData = CB_Tools_LoopObj.CB_Tools_Obj.CheckBoxData_CompairResult.EntireResultData.ResultMsgExtendedData;
                            ObjectDataSetCur_Loop.ProcessData_Obj.ProcessResultLink = CB_Tools_LoopObj.CB_Tools_Obj.CompairEntireResultFile_DPNE;
                            ObjectDataSetCur_Loop.ProcessData_Obj.ProcessResultHasWarning = CB_Tools_LoopObj.CB_Tools_Obj.CheckBoxData_CompairResult.EntireResultData.ResultHasWarning;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure in one object is recorded as CB-105 and the loop goes on with
                        // the next object. The message carries the text of the exception.
                        ProjectData.SetProjectError(ex);
                        ObjectDataSetCur_Loop.ProcessData_Obj.ProcessResultCode = "CB-105";

                        if ((CB_Tools_LoopObj) is object)
                        {
                            ObjectDataSetCur_Loop.ProcessData_Obj.ProcessResultMsg = String.Format("CB-ERR:" + JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex, "CB-COMPAIR"));
                        }
                        else
                        {
                            ObjectDataSetCur_Loop.ProcessData_Obj.ProcessResultMsg = String.Format("CB-ERR:" + JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex, "CB-COMPAIR"));
                        }

                        ProjectData.ClearProjectError();
                    }
                    // Logged once per object whichever branch ran, with the state before and after
                    // interpretation, the result code, the warning flag and the message.
                    CmdTools.Controller.Tools.LogFilesWrite_zzTracActionInfo_logS(String.Format("P.Res:#Part:[{0}] #PState:[{1}->{2}] #RCode:[{3}/WRN:[{4}] #RMsg:[{5}]", ObjectDataSetCur_Loop.ObjectCliNameCompactInfoForOutput, ObjectDataSetCur_Loop.ObjectProcStateColStatusCur, CmdTools.Controller.Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref ObjectDataSetCur_Loop, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj), ObjectDataSetCur_Loop.ProcessData_Obj.ProcessResultCode, ObjectDataSetCur_Loop.ProcessData_Obj.ProcessResultHasWarning, ObjectDataSetCur_Loop.ProcessData_Obj.ProcessResultMsg));
                }

                // Exported once, after every object has added its data to the shared collection.
                CheckBox_EvaluateResult_cls.CBDataColl_AttributeDiffToExcelAdd(CBConfig_Settings_Obj, CB_DataColl_Common_Obj);
                CheckBox_EvaluateResult_cls.CBDataColl_PrototypeVolumeDiffToExcelAdd(CBConfig_Settings_Obj, ref CB_DataColl_Common_Obj);
                // The end time is set before the loop below, so every object receives the same
                // start and end times.
                CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
                foreach (ObjectData_cls ObjectDataSetCur_Item in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    ObjectData_cls ObjectDataSetCur_Loop = ObjectDataSetCur_Item;
                    ObjectDataSetCur_Loop.ProcessData_Obj.ProcessTimeStart = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeStart;
                    ObjectDataSetCur_Loop.ProcessData_Obj.ProcessTimeEnd = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd;
                    // The state is re-evaluated now that result code and times are final, and is
                    // stored on the object.
                    ObjectDataSetCur_Loop.ObjectProcStateColStatusCur = CmdTools.Controller.Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref ObjectDataSetCur_Loop, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
                }

                // Reached only when nothing failed outside the per-object handling; an exception
                // earlier in the outer try skips this write.
                CLAGlobal.Instance.JobData2Result_Write();
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                // The caller sees this failure only through Ex; no result code is set on the
                // objects here.
                ResultRet_Obj.Ex = ex;
                ProjectData.ClearProjectError();
            }

            return ResultRet_Obj;
        }

        /// <summary>
        /// Builds the XML path of the counterpart extract for an object. If the object's site
        /// equals the CSV's Site1, the file of Site2 at Rev_Id2 is used; otherwise that of Site1 at
        /// Rev_Id1. The item is taken from the CSV in both cases. The object's site, revision, item
        /// and name are changed for the path call and restored afterwards.
        /// </summary>
        public string GetCbXmlFileFromCsv(ObjectData_cls ObjectDataSetCur_Obj_p, CBGeomComp_cls CBGeomComp_obj_p, string CBExtrName_p, string DatasetMasterNameDelimitter_p = "-")
        {
            string FromSiteID_Orig;
            string Rev_Orig;
            string Item_Orig;
            string cliIdOrg;
            //Prepare item for calculation. Make sure SW refers to the other Extract as the other way round
            FromSiteID_Orig = ObjectDataSetCur_Obj_p.ObjectFromSiteID;
            Rev_Orig = ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Rev;
            Item_Orig = ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Item;
            cliIdOrg = ObjectDataSetCur_Obj_p.ObjectCliName;
            if (ObjectDataSetCur_Obj_p.ObjectFromSiteID.Equals(CBGeomComp_obj_p.ObjectFromSite1))
            {
                ObjectDataSetCur_Obj_p.ObjectFromSiteID = CBGeomComp_obj_p.ObjectFromSite2;
                ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Rev = CBGeomComp_obj_p.Rev_Id2;
                ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Item = CBGeomComp_obj_p.Item_ID;
                // For UGMASTER the dataset name is item, delimiter and revision, for example
                // A100-02 by default or A100/02 with "/"; other types keep their own object name.
                if (ObjectDataSetCur_Obj_p.ObjectType.Equals("UGMASTER"))
                {
                    ObjectDataSetCur_Obj_p.ObjectCliName = ObjectCliName_cls.ObjectCliName_gen(ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Item, ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Rev, ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Item + DatasetMasterNameDelimitter_p + ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Rev, ObjectDataSetCur_Obj_p.ObjectType);
                }
                else
                {
                    ObjectDataSetCur_Obj_p.ObjectCliName = ObjectCliName_cls.ObjectCliName_gen(ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Item, ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Rev, ObjectDataSetCur_Obj_p.ObjectName, ObjectDataSetCur_Obj_p.ObjectType);
                }
            }
            else
            {
                ObjectDataSetCur_Obj_p.ObjectFromSiteID = CBGeomComp_obj_p.ObjectFromSite1;
                ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Rev = CBGeomComp_obj_p.Rev_Id1;
                ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Item = CBGeomComp_obj_p.Item_ID;
                if (ObjectDataSetCur_Obj_p.ObjectType.Equals("UGMASTER"))
                {
                    ObjectDataSetCur_Obj_p.ObjectCliName = ObjectCliName_cls.ObjectCliName_gen(ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Item, ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Rev, ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Item + DatasetMasterNameDelimitter_p + ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Rev, ObjectDataSetCur_Obj_p.ObjectType);
                }
                else
                {
                    ObjectDataSetCur_Obj_p.ObjectCliName = ObjectCliName_cls.ObjectCliName_gen(ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Item, ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Rev, ObjectDataSetCur_Obj_p.ObjectName, ObjectDataSetCur_Obj_p.ObjectType);
                }
            }

            // Determine file name
            string CBData_DataFilename;
            CBData_DataFilename = this.CBDataArchivOrg_Obj.CBDataOrg_DPNE(ObjectDataSetCur_Obj_p, CBExtrName_p, ".xml");
            //Revert Current Item back to original to have it prepared for other uses
            ObjectDataSetCur_Obj_p.ObjectFromSiteID = FromSiteID_Orig;
            ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Rev = Rev_Orig;
            ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Item = Item_Orig;
            ObjectDataSetCur_Obj_p.ObjectCliName = cliIdOrg;

            return CBData_DataFilename;
        }
        #endregion





    }
}
