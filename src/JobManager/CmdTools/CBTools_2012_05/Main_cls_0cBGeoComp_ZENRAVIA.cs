/*
 * Compares an object's geometry output between two sites. CGM files that match the object's base
 * name and first extract name are each paired with a partner file whose path
 * GetCbCgmOrTifFileFromCsv builds. Both files are copied into the compare result folder and
 * converted to TIFs. The TIFs are then paired the same way, and TifMerg_cls produces a merged
 * image and a PPM difference value, which sets the warning state, the result fields on
 * ObjectDataSet_Obj_p and the returned JF_Return_cls. CBCompairPartHistory_Costum03 checks the
 * part history of every object in the global job data, then reinterprets all process states and
 * writes the job result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;

using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using JobManager.CmdTools.CheckBox;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.Contracts;
using Microsoft.VisualBasic;
using FileIO = Microsoft.VisualBasic.FileIO;


namespace JobManager.CmdTools.CBTools_2012_05
{
    //Start genTifPage
    public partial class Main_cls : ICmdTool
    {
//#Start GenTif

        private JF_Return_cls CBTifGen_for_ObjectData_CBGeoComp_ZENRAVIA(ObjectData_cls ObjectDataSet_Obj_p, string CBExtrName1_p, string CBExtrName2_p, CBGeomComp_cls CBGeomComp_obj_p, string CbCompareResult_DP)
        {
            //Setup Environment

            JF_FileDef_cls CBTifGen_CompareExe_FileDef = new JF_FileDef_cls(Path.Combine(CLAs_Obj.ImageMagick_DP, "compare.exe"));
            JF_FileDef_cls CBTifGen_CompositeExe_FileDef = new JF_FileDef_cls(Path.Combine(CLAs_Obj.ImageMagick_DP, "composite.exe"));
            JF_FileDef_cls CBTifGen_ConvertExe_FileDef = new JF_FileDef_cls(Path.Combine(CLAs_Obj.ImageMagick_DP, "convert.exe"));
            JF_FileDef_cls CBTifGen_IdentifyExe_FileDef = new JF_FileDef_cls(Path.Combine(CLAs_Obj.ImageMagick_DP, "identify.exe"));

            // pcCBTif2_Return is the object handed back to the caller and carries the codes,
            // messages and warning state. pcCBTif1_Return only gathers the message total and the
            // no-CGM code.
            var pcCBTif1_Return = new JF_Return_cls();
            pcCBTif1_Return.ResultCodeAsString = "0";

            var pcCBTif2_Return = new JF_Return_cls();
            pcCBTif2_Return.ResultCodeAsString = "0";

            var strCbMessageCollectionTotal = "";

            // Stays null until a TIF pair with both files present is found, so the copy to the
            // merge collection after the loop checks for null before reading HistoPPm.
            HistoResult_cls pcCBTif2_HistoResult = null;
            // Created only in the merge branch, so the failure message checks it for null before
            // reading its exception.
            TifMerg_cls pcCBTif2_HistoImageSave = null;

            // Overwritten for each processed pair, so after the loop it holds the merge image path
            // of the last pair, and only that image can be copied to the collection.
            var strCB_HistoImageMergName_FileDName = "";

            // Archive folder of the object, used as the result link when no CGM is found and when
            // the main block throws.
            var CB_GenAndCompairTifs_workingdir = CBDataArchivOrg_Obj[ObjectDataSet_Obj_p];

            try
            {
                // CGM conversion runs only when the CgmToTif setting is non-empty and not "OFF" in
                // any letter case. Otherwise the method goes straight to comparing TIFs that
                // already exist in the result folder.
                if ((CLAs_Obj.CgmToTif ?? "") != ("") && (CLAs_Obj.CgmToTif.ToUpper() ?? "") != ("OFF"))
                {
                    string fileMask = "";
                    // Searches only the top level of the archive folder for
                    // "<baseName>*<CBExtrName1_p>.cgm". A null collection is treated as no match.
                    ReadOnlyCollection<string> d1FilesColl = JF_ToolsFile.FileFindAllFilesInSubDir(CBDataArchivOrg_Obj[ObjectDataSet_Obj_p], CBDataArchivOrg_Obj.get_CBDataOrg_BaseName(ObjectDataSet_Obj_p) + "*" + CBExtrName1_p + ".cgm", FileIO.SearchOption.SearchTopLevelOnly);
                    fileMask = CBDataArchivOrg_Obj.get_CBDataOrg_BaseName(ObjectDataSet_Obj_p);
                    // For CLI type "master", a missing match is retried with the master base name.
                    // The mask then follows that base name so the partner lookup strips the right
                    // prefix from each file name.
                    if (d1FilesColl == null & (ObjectDataSet_Obj_p.ObjectCliNameParse_Obj.ObjectTypeCLI ?? "") == ("master"))
                    {
                        d1FilesColl = JF_ToolsFile.FileFindAllFilesInSubDir(CBDataArchivOrg_Obj[ObjectDataSet_Obj_p], CBDataArchivOrg_Obj.get_CBDataOrg_BaseNameForNxMaster(ObjectDataSet_Obj_p) + "*" + CBExtrName1_p + ".cgm", FileIO.SearchOption.SearchTopLevelOnly);
                        fileMask = CBDataArchivOrg_Obj.get_CBDataOrg_BaseNameForNxMaster(ObjectDataSet_Obj_p);
                    }

                    // Filled in pairs: the copied first-side file, then its copied partner.
                    var d1FilesToProcessColl = new Collection<string>();
                    if (d1FilesColl != null)
                    {
                        foreach (var d1File in d1FilesColl)
                        {
                            // The partner path is first built with "-" between item and revision
                            // for UGMASTER names. If no file exists there, it is rebuilt with "/".
                            string d2File = GetCbCgmOrTifFileFromCsv(ObjectDataSet_Obj_p, CBGeomComp_obj_p, CBExtrName1_p, CBExtrName2_p, "-", d1File, fileMask, "cgm");
                            if (!File.Exists(d2File))
                            {
                                d2File = GetCbCgmOrTifFileFromCsv(ObjectDataSet_Obj_p, CBGeomComp_obj_p, CBExtrName1_p, CBExtrName2_p, "/", d1File, fileMask, "cgm");
                            }

                            // Only name and extension are kept, so both sides land flat in the
                            // compare result folder, and File.Copy with true overwrites earlier
                            // copies of the same name.
                            string cgmToProcessFile_KDPNE = Path.Combine(CbCompareResult_DP, JF_ToolsFile.ParsePath_NE(d1File));
                            string cgmToProcessFile_MDPNE = Path.Combine(CbCompareResult_DP, JF_ToolsFile.ParsePath_NE(d2File));
                            // A file whose partner does not exist is not copied and never reaches
                            // conversion, and no message is written for it.
                            if (File.Exists(d2File))
                            {
                                File.Copy(d1File, cgmToProcessFile_KDPNE, true);
                                File.Copy(d2File, cgmToProcessFile_MDPNE, true);
                                d1FilesToProcessColl.Add(cgmToProcessFile_KDPNE);
                                d1FilesToProcessColl.Add(cgmToProcessFile_MDPNE);
                            }
                        }

                        List<CgmToTifOrPdfRes_cls> cgmToTifColl = default;

                        // All collected CGMs are converted in one call at the configured
                        // resolution. Each result reports its own TIF path and outcome.
                        cgmToTifColl = this.CgmToTif(d1FilesToProcessColl, CLAs_Obj.CgmToTif_Resolution);

                        foreach (var cgmToTif in cgmToTifColl)
                        {
                            // Each failed conversion appends an entry naming its TIF. CBTif-101
                            // means no exception was recorded; CBTif-102 also adds the exception
                            // type name. A later failure overwrites the code, so the last failing
                            // file sets it.
                            if (!cgmToTif.Process_Result_Obj_r.ResultIsEverythingOk)
                            {
                                if ((cgmToTif.Process_Result_Obj_r.Ex is null))
                                {
                                    pcCBTif2_Return.ResultMsg = pcCBTif2_Return.ResultMsg + string.Format("/ERR:genTif:[{0}]", JF_ToolsFile.ParsePath_NE(cgmToTif.tif_DPNE));
                                    pcCBTif2_Return.ResultCodeAsString = "CBTif-101";
                                }
                                else
                                {
                                    pcCBTif2_Return.ResultMsg = pcCBTif2_Return.ResultMsg + string.Format("/EXP:{0}:genTif:[{1}]", cgmToTif.Process_Result_Obj_r.Ex.GetType().Name, JF_ToolsFile.ParsePath_NE(cgmToTif.tif_DPNE));
                                    pcCBTif2_Return.ResultCodeAsString = "CBTif-102";
                                }
                            }
                        }
                    }
                    else
                    {
                        // With no CGM found, the message records "No.CGM" and the archive folder
                        // becomes the link. Processing still continues to the TIF comparison.
                        pcCBTif2_Return.ResultMsg = pcCBTif2_Return.ResultMsg + string.Format("/Tif:{0}", "No.CGM");
                        pcCBTif2_Return.ReturnString = CB_GenAndCompairTifs_workingdir;
                        pcCBTif1_Return.ResultCode = 102;
                        pcCBTif1_Return.ResultMsg = pcCBTif1_Return.ResultMsg + pcCBTif2_Return.ResultMsgLast;
                    }
                }

                // Entries are appended as "/...", so the leading slash of the first entry is
                // removed here.
                pcCBTif2_Return.ResultMsg = pcCBTif2_Return.ResultMsg.TrimStart('/');



                // ######################  CB Compare Generated Tifs
                Controller.Tools.LogFilesWrite_zzTracActionInfo_logS(string.Format("Mask: [{0}]; Ordner:[{1}]", CBDataArchivOrg_Obj.get_CBDataOrg_BaseName(ObjectDataSet_Obj_p) + "*" + CBExtrName1_p + ".tif*", CB_GenAndCompairTifs_workingdir));
                string fileMask2 = "";
                // Searches the compare result folder including all subfolders. The ".tif*" ending
                // matches both .tif and .tiff names.
                var d1FilesColl2 = JF_ToolsFile.FileFindAllFilesInSubDir(CbCompareResult_DP, CBDataArchivOrg_Obj.get_CBDataOrg_BaseName(ObjectDataSet_Obj_p) + "*" + CBExtrName1_p + ".tif*", FileIO.SearchOption.SearchAllSubDirectories);
                fileMask2 = CBDataArchivOrg_Obj.get_CBDataOrg_BaseName(ObjectDataSet_Obj_p);
                // The master fallback searches only the top level of the result folder.
                if (d1FilesColl2 == null & (ObjectDataSet_Obj_p.ObjectCliNameParse_Obj.ObjectTypeCLI ?? "") == ("master"))
                {
                    d1FilesColl2 = JF_ToolsFile.FileFindAllFilesInSubDir(CbCompareResult_DP, CBDataArchivOrg_Obj.get_CBDataOrg_BaseNameForNxMaster(ObjectDataSet_Obj_p) + "*" + CBExtrName1_p + ".tif*", FileIO.SearchOption.SearchTopLevelOnly);
                    fileMask2 = CBDataArchivOrg_Obj.get_CBDataOrg_BaseNameForNxMaster(ObjectDataSet_Obj_p);
                }

                // When no TIF matches, the histogram step is skipped and the code keeps whatever
                // the conversion step left.
                if (d1FilesColl2 != null)
                {
                    foreach (var d1File in d1FilesColl2)
                    {
                        // In "tif" mode the partner is looked for in the same folder as the first
                        // TIF, trying "-" and then "/" as with the CGMs.
                        string d2File = GetCbCgmOrTifFileFromCsv(ObjectDataSet_Obj_p, CBGeomComp_obj_p, CBExtrName1_p, CBExtrName2_p, "-", d1File, fileMask2, "tif");
                        if (!File.Exists(d2File))
                        {
                            d2File = GetCbCgmOrTifFileFromCsv(ObjectDataSet_Obj_p, CBGeomComp_obj_p, CBExtrName1_p, CBExtrName2_p, "/", d1File, fileMask2, "tif");
                        }

                        // A merge and a PPM value are produced only when both TIFs of the pair
                        // exist.
                        if (File.Exists(d1File) & File.Exists(d2File))
                        {
                            {// Generate Png Histogram  -differenz
                                // Builds the merge name as: partner path without extension, "-",
                                // the first file's name with its first Item_ID.Length+1 characters
                                // removed, "_1Merge", then the first file's extension. Example:
                                // Item_ID "4711", first "4711_A_x1.tif", partner
                                // "C:\r\4711_B_x2.tif" give "C:\r\4711_B_x2-A_x1_1Merge.tif". A
                                // shorter name throws, and the outer catch then sets code 101.
                                strCB_HistoImageMergName_FileDName = JF_ToolsFile.ParsePath_DPN(d2File) + "-" + JF_ToolsFile.ParsePath_N(d1File).Substring(CBGeomComp_obj_p.Item_ID.Length + 1) + "_1Merge" + JF_ToolsFile.ParsePath_E(d1File);
                                Path.Combine(Path.GetTempPath(), JF_ToolsFile.ParsePath_N(d2File) + "_" + CBExtrName1_p + "_2Dif" + JF_ToolsFile.ParsePath_E(d1File));
                                Path.Combine(Path.GetTempPath(), JF_ToolsFile.ParsePath_N(d2File) + CBExtrName1_p + "_3DifHistoDat.txt");
                                // A fresh result for each pair, so the checks below look only at
                                // the current pair.
                                pcCBTif2_HistoResult = new HistoResult_cls();
                                // The merge runs for the exact value "default" or for "merge" in
                                // any letter case.
                                if ((CLAs_Obj.CBcompDifMergTifgen ?? "") == ("default") | (CLAs_Obj.CBcompDifMergTifgen.ToLower() ?? "") == ("merge"))
                                {// CBcompDifMergTifgen = merge
                                    pcCBTif2_HistoImageSave = new TifMerg_cls();
                                    Controller.Tools.PrintLine(Controller.Tools.PrintType_enum.DoPrint, '.');
                                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("MergTif+PPM Value.: [{0}]", DateAndTime.Now.ToLocalTime()));
                                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("Start.............: [{0}]", JF_Time_cls.DateTimeF(DateAndTime.Now, JF_Time_cls.DateTimeF_enum.dd_MM_yyyy_hh_mm_ss)));
                                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("Tif1_DPNE.........: [{0}]", d1File));
                                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("Tif2_DPNE.........: [{0}]", d2File));
                                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("TifMerg_DPNE......: [{0}]", strCB_HistoImageMergName_FileDName));
                                    // Hands over both TIFs and the merge path and gets back the
                                    // PPM value. Success is read afterwards from the merger's
                                    // Return_Obj_r, and the duration from its stopwatch.
                                    pcCBTif2_HistoResult.HistoPPm = pcCBTif2_HistoImageSave.TifGenAndGetPPMValue(d1File, d2File, strCB_HistoImageMergName_FileDName);
                                    pcCBTif2_HistoResult.HistoPPmValueGetWasSuccesFullProcessed = pcCBTif2_HistoImageSave.Return_Obj_r.ResultIsEverythingOk;
                                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("Duration..........: [{0}]", pcCBTif2_HistoImageSave.Return_Obj_r.DurationStopWatch.TimeUsed_str()));
                                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("End...............: [{0}]", JF_Time_cls.DateTimeF(DateAndTime.Now, JF_Time_cls.DateTimeF_enum.dd_MM_yyyy_hh_mm_ss)));
                                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("Result.PPM Value..: [{0}]", pcCBTif2_HistoResult.HistoPPm));
                                }
                                if (pcCBTif2_HistoResult.HistoPPmValueGetWasSuccesFullProcessed)
                                {
                                    // Classifies the PPM value: up to 100 gives no warning, 101 to
                                    // 199 gives a warning, and above 200 also marks the object
                                    // itself. Example: PPM 150 sets ResultHasWarning true and
                                    // later yields "Dif.Tif:WRN/PPM:150".
                                    if (pcCBTif2_HistoResult.HistoPPm <= 100L)
                                        pcCBTif2_Return.ResultHasWarning = false;
                                    else if (pcCBTif2_HistoResult.HistoPPm > 100L & pcCBTif2_HistoResult.HistoPPm < 200L)
                                        pcCBTif2_Return.ResultHasWarning = true;
                                    else if (pcCBTif2_HistoResult.HistoPPm > 200L)
                                    {
                                        ObjectDataSet_Obj_p.ProcessData_Obj.ProcessResultHasWarning = true;
                                        pcCBTif2_Return.ResultHasWarning = true;
                                    }
                                    // The object's warning flag is overwritten with the return's
                                    // flag, so it mirrors the classification of the last pair.
                                    ObjectDataSet_Obj_p.ProcessData_Obj.ProcessResultHasWarning = pcCBTif2_Return.ResultHasWarning;

                                    string strReturnHasWarning = "OK";
                                    if (pcCBTif2_Return.ResultHasWarning)
                                        strReturnHasWarning = "WRN";
                                    // Appended without a leading slash, unlike the error entries.
                                    pcCBTif2_Return.ResultMsg = pcCBTif2_Return.ResultMsg + string.Format("Dif.Tif:{0}/PPM:{1}", strReturnHasWarning, pcCBTif2_HistoResult.HistoPPm.ToString());
                                }
                                else
                                {
                                    // CBTif-113 means no usable PPM value was obtained for this
                                    // pair. When a merger exists, the type of its exception is
                                    // added to the message.
                                    pcCBTif2_Return.ResultCodeAsString = "CBTif-113";
                                    pcCBTif2_Return.ResultMsg = pcCBTif2_Return.ResultMsg + string.Format("/PPM:{0}", "ERR:Not generated");
                                    if (pcCBTif2_HistoImageSave != null)
                                    {
                                        pcCBTif2_Return.ResultMsg = pcCBTif2_Return.ResultMsg + string.Format("/TifMerg EXP:{0}", pcCBTif2_HistoImageSave.Return_Obj_r.Ex.GetType().Name);
                                    }
                                }
                            }
                        }
                    }
                }

                // Copies the final code, message and link onto the object. The link is
                // ReturnString, which is set only in the no-CGM branch.
                ObjectDataSet_Obj_p.ProcessData_Obj.ProcessResultCode = pcCBTif2_Return.ResultCodeAsString;
                ObjectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg = pcCBTif2_Return.ResultMsg;
                ObjectDataSet_Obj_p.ProcessData_Obj.ProcessResultLink = pcCBTif2_Return.ReturnString;
                // The total is built from this one return message, then stored on pcCBTif1_Return.
                strCbMessageCollectionTotal = strCbMessageCollectionTotal + pcCBTif2_Return.ResultMsg;

                pcCBTif1_Return.ResultMsg = strCbMessageCollectionTotal;

                // Uses its own try block so a failed copy to the collection is only printed and
                // leaves the result code and message unchanged.
                try
                {
                    // Copies the last merge image only when its PPM is at least the configured
                    // threshold and the merge file exists.
                    if (pcCBTif2_HistoResult != null && pcCBTif2_HistoResult.HistoPPm >= CLAs_Obj.CBTifMergCopyToTifMergCollectionIfPPMgt && (strCB_HistoImageMergName_FileDName ?? "") != ("") && File.Exists(strCB_HistoImageMergName_FileDName))
                    {
                        // The collection folder "_TifMergCollection" is resolved under the
                        // object's site root. The image keeps its file name there.
                        var Site_TifMergColl_DP = Controller.Tools.JobMgrDataOrg_ObjectDataSet_GetSiteRootDir_DP(ObjectDataSet_Obj_p, "_TifMergCollection");
                        var Site_TifMergColl_KDPNE = Path.Combine(Site_TifMergColl_DP, JF_ToolsFile.ParsePath_NE(strCB_HistoImageMergName_FileDName));
                        // Copy Image to
                        Controller.Tools.PrintLine(Controller.Tools.PrintType_enum.DoPrint, '.');
                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("MergTif to Collec.: [{0}]", DateAndTime.Now.ToLocalTime()));
                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("TifMerg_DPNE......: [{0}]", strCB_HistoImageMergName_FileDName));
                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("TifMerg_DPNE......: [{0}]", Site_TifMergColl_KDPNE));
                        // The copy runs only when creating the folder reports success, and it
                        // overwrites an existing file of the same name.
                        if (JF_ToolsFile.DirCreate(Site_TifMergColl_DP).ResultIsEverythingOk)
                        {
                            if (File.Exists(strCB_HistoImageMergName_FileDName))
                            {
                                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, string.Format("#Debug in do copy: [{0}]", "IN Process"));
                                My.MyProject.Computer.FileSystem.CopyFile(strCB_HistoImageMergName_FileDName, Site_TifMergColl_KDPNE, true);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Prints the exception with the context "Copy TO _TifMergCollection".
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("MergTif to Collec.: [{0}]", JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex, "Copy TO _TifMergCollection")));
                }
            }
            catch (Exception ex)
            {
                // Any exception in the main block sets code "101", the exception type name and the
                // archive folder as link. pcCBTif2_Return is still returned with whatever it had
                // gathered up to that point.
                ObjectDataSet_Obj_p.ProcessData_Obj.ProcessResultCode = "101";
                ObjectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg = ex.GetType().Name;
                ObjectDataSet_Obj_p.ProcessData_Obj.ProcessResultLink = CB_GenAndCompairTifs_workingdir;
            }

            // Removes slashes at both ends of the final message before it is returned.
            pcCBTif2_Return.ResultMsg = pcCBTif2_Return.ResultMsg.Trim('/');
            return pcCBTif2_Return;
        }
        //End GenTif



        public string GetCbCgmOrTifFileFromCsv(ObjectData_cls ObjectDataSetCur_Obj_p, CBGeomComp_cls CBGeomComp_obj_p, string CBExtrName1_p, string CBExtrName2_p, string DatasetMasterNameDelimitter_p, string File1_DPNE_p, string File1_BaseName_p, string fileType)
        {
            // Stays empty when fileType contains neither "cgm" nor "tif", and an empty path then
            // fails the callers' File.Exists checks.
            string tmpFileName = "";

            // Change File to Compare
            string tmpsNewCur = ObjectDataSetCur_Obj_p.ObjectFromSiteID;
            // Saves the four fields rewritten below so they can be restored before returning. The
            // caller's object is changed only while the partner name is being built.
            string tmpsRevCur = ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Rev;
            string tmpsItemCur = ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Item;
            string tmpsObjectClinameCur = ObjectDataSetCur_Obj_p.ObjectCliName;

            // An object from site 1 is switched to site 2 with Rev_Id2. Any other object is
            // switched to site 1 with Rev_Id1. The item always becomes Item_ID.
            if (ObjectDataSetCur_Obj_p.ObjectFromSiteID.Equals(CBGeomComp_obj_p.ObjectFromSite1))
            {
                ObjectDataSetCur_Obj_p.ObjectFromSiteID = CBGeomComp_obj_p.ObjectFromSite2;
                ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Rev = CBGeomComp_obj_p.Rev_Id2;
                ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Item = CBGeomComp_obj_p.Item_ID;
                // For UGMASTER the dataset name is rebuilt as Item + delimiter + Rev, so with Item
                // "4711", Rev "B" and "-" it becomes "4711-B". This is why callers try both
                // delimiters. Other types keep ObjectName.
                if (ObjectDataSetCur_Obj_p.ObjectType.Equals("UGMASTER"))
                    ObjectDataSetCur_Obj_p.ObjectCliName = ObjectCliName_cls.ObjectCliName_gen(ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Item, ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Rev, ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Item + DatasetMasterNameDelimitter_p + ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Rev, ObjectDataSetCur_Obj_p.ObjectType);
                else
                    ObjectDataSetCur_Obj_p.ObjectCliName = ObjectCliName_cls.ObjectCliName_gen(ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Item, ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Rev, ObjectDataSetCur_Obj_p.ObjectName, ObjectDataSetCur_Obj_p.ObjectType);
            }
            else
            {
                ObjectDataSetCur_Obj_p.ObjectFromSiteID = CBGeomComp_obj_p.ObjectFromSite1;
                ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Rev = CBGeomComp_obj_p.Rev_Id1;
                ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Item = CBGeomComp_obj_p.Item_ID;
                if (ObjectDataSetCur_Obj_p.ObjectType.Equals("UGMASTER"))
                    ObjectDataSetCur_Obj_p.ObjectCliName = ObjectCliName_cls.ObjectCliName_gen(ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Item, ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Rev, ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Item + DatasetMasterNameDelimitter_p + ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Rev, ObjectDataSetCur_Obj_p.ObjectType);
                else
                    ObjectDataSetCur_Obj_p.ObjectCliName = ObjectCliName_cls.ObjectCliName_gen(ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Item, ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Rev, ObjectDataSetCur_Obj_p.ObjectName, ObjectDataSetCur_Obj_p.ObjectType);
            }

            if (fileType.Contains("cgm"))
            {
                // The base name is taken after the switch, so it reflects the partner's site and
                // revision. CLI type "master" uses the master base name.
                string Cgm1BaseName = CBDataArchivOrg_Obj.get_CBDataOrg_BaseName(ObjectDataSetCur_Obj_p);
                if ((ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.ObjectTypeCLI ?? "") == ("master"))
                {
                    Cgm1BaseName = CBDataArchivOrg_Obj.get_CBDataOrg_BaseNameForNxMaster(ObjectDataSetCur_Obj_p);
                }
                // Removes the first side's mask prefix from the file name without extension; with
                // mask "BASE", the name "BASE_s1_x1" becomes "_s1_x1". StringTrimRNChars then
                // shortens it by the length of CBExtrName1_p, and CBExtrName2_p plus the original
                // extension are appended.
                string tmpF1BaseName = JF_ToolsFile.ParsePath_N(File1_DPNE_p).Substring(File1_BaseName_p.Length);
                tmpF1BaseName = JF_ToolsString.StringTrimRNChars(tmpF1BaseName, CBExtrName1_p.Length) + CBExtrName2_p + JF_ToolsFile.ParsePath_E(File1_DPNE_p);
                // The CGM partner is placed in the archive folder of the switched object, because
                // the indexer is read while the fields still hold the partner's values.
                tmpFileName = Path.Combine(CBDataArchivOrg_Obj[ObjectDataSetCur_Obj_p], Cgm1BaseName + tmpF1BaseName);
            }
            else if (fileType.Contains("tif"))
            {
                string Tif1BaseName = CBDataArchivOrg_Obj.get_CBDataOrg_BaseName(ObjectDataSetCur_Obj_p);
                if ((ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.ObjectTypeCLI ?? "") == ("master"))
                {
                    Tif1BaseName = CBDataArchivOrg_Obj.get_CBDataOrg_BaseNameForNxMaster(ObjectDataSetCur_Obj_p);
                }
                string tmpF1BaseName = JF_ToolsFile.ParsePath_N(File1_DPNE_p).Substring(File1_BaseName_p.Length);
                tmpF1BaseName = JF_ToolsString.StringTrimRNChars(tmpF1BaseName, CBExtrName1_p.Length) + CBExtrName2_p + JF_ToolsFile.ParsePath_E(File1_DPNE_p);
                // The TIF partner stays in the first TIF's folder, since both sides were converted
                // into the compare result folder.
                tmpFileName = Path.Combine(JF_ToolsFile.ParsePath_DP(File1_DPNE_p), Tif1BaseName + tmpF1BaseName);
            }

            // Restores the saved fields so the caller's later base-name and folder lookups use the
            // original object again.
            ObjectDataSetCur_Obj_p.ObjectFromSiteID = tmpsNewCur;
            ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Rev = tmpsRevCur;
            ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Item = tmpsItemCur;
            ObjectDataSetCur_Obj_p.ObjectCliName = tmpsObjectClinameCur;

            return tmpFileName;
        }
        #region ' ######################## def in code to fine change

        public List<Data_cls.PartHeader_cls.PartHistoryItem_cls> partHistoryMetric
        {
            get { return _partHistoryMetric; }
            set { _partHistoryMetric = value; }
        }

        public bool reverseList
        {
            get { return _reverseList; }
            set { _reverseList = value; }
        }

        /// <summary>
        /// Handles every object in the global job data. An exception for one object is printed and
        /// the loop moves on. A second pass then reinterprets each object's state and sets end
        /// times, and the outcome of writing the job result is returned.
        /// </summary>
        public JF_Return_cls CBCompairPartHistory_Costum03()
        {
            {
                foreach (var ObjectDataItem_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    var ObjectDataCur_Obj = ObjectDataItem_Obj;
                    string tmp_XMLDataFile = "";
                    try
                    {
                        // The XML extract path comes from the archive helper with CBExtrName1 and
                        // the ".xml" extension.
                        tmp_XMLDataFile = CBDataArchivOrg_Obj.CBDataOrg_DPNE(ObjectDataCur_Obj, CLAs_Obj.CBExtrName1, ".xml");
                        if (!File.Exists(tmp_XMLDataFile))
                        {
                            // A missing XML gives CB-104, with a message built from FileFoundMsg
                            // for a file not found. No link is set in this case.
                            ObjectDataCur_Obj.ProcessData_Obj.ProcessResultCode = "CB-104";
                            ObjectDataCur_Obj.ProcessData_Obj.ProcessResultMsg = string.Format("CB-FileError:CB-File1:[{0}:{1}]", CLAs_Obj.CBExtrName1, Controller.Tools.FileFoundMsg(File.Exists(tmp_XMLDataFile)));
                        }
                        else
                        {
                            var cbData = new Data_cls();
                            cbData.ReadFromXMLFile(tmp_XMLDataFile);
                            // The protocol file sits next to the XML. Its name is ItemNameRev with
                            // forbidden characters replaced by "_", followed by
                            // "_PartHistoCompare.txt".
                            var tmpResultProtFilename = Path.Combine(JF_ToolsFile.ParsePath_DP(tmp_XMLDataFile), JF_ToolsFile.FileNameRemoveForbiddenChars(ObjectDataCur_Obj.ObjectIr.ItemNameRev, "_") + "_PartHistoCompare.txt");

                            // The histories are logged before the check, so the protocol exists
                            // whichever branch follows.
                            WritePartHistoriesToLogFile(cbData.Data.CheckBoxData.PartHeader, tmpResultProtFilename);

                            // When CheckPartHistory_Custom returns true, DeletePartFile gets the
                            // object by ref together with the XML's folder, and this method sets
                            // no code or message of its own for that branch.
                            if (CheckPartHistory_Custom(cbData.Data.CheckBoxData.PartHeader.PartHistory_Data.PartHistoryList) )
                            {
                                DeletePartFile(ref ObjectDataCur_Obj, JF_ToolsFile.ParsePath_DP(tmp_XMLDataFile));
                            }
                            else
                            {
                                // Otherwise the result is code "0", with a message stating that
                                // the histories differ and the part file is not deleted.
                                ObjectDataCur_Obj.ProcessData_Obj.ProcessResultCode = "0";
                                ObjectDataCur_Obj.ProcessData_Obj.ProcessResultMsg = "[partHist:different][prtFileDelete:NO]";
                            }

                            // The link points to the protocol file in both branches.
                            ObjectDataCur_Obj.ProcessData_Obj.ProcessResultLink = tmpResultProtFilename;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Only the message is printed. The object's result fields keep whatever
                        // was set before the failure.
                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, ex.Message);
                    }



                }
            }

            // Revalidate Erbebnisse
            var ProcStateInterpreted = new ProcessStateInterpreted_cls();
            // Runs over all objects, including those whose first pass failed.
            foreach (var ObjectDataItem_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                var ObjectDataCur_Obj = ObjectDataItem_Obj;
                // Each object gets the job-wide process-state column before
                // ProcessStateInterpreted evaluates it by ref against the job data.
                ObjectDataCur_Obj.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                ObjectDataCur_Obj.ObjectProcStateColStatusCur = ProcStateInterpreted.ProcessStateInterpreted(ref ObjectDataCur_Obj, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
                // The per-object end time is stamped after interpretation. The job-wide end time
                // follows after the loop.
                ObjectDataCur_Obj.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
            }

            CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
            // Returns the outcome of writing the job result, not any per-object result.
            return CLAGlobal.Instance.JobData2Result_Write();
        }

        #endregion
    }
}
