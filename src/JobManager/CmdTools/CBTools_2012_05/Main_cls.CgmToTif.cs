/*
 * Converts CGM plot files into TIF or PDF files with an external program, then compares the
 * drawings of two checkbox runs by merging each run-1 TIF with its run-2 counterpart and scoring
 * the difference as a PPM value. CBTifGen_WithPara_CBRunsToCompar splits the run-pair setting and
 * calls CBTifGen_for_JobData1ToProcess once per pair. That method hands the shared job data set to
 * CBTifGen_for_ObjectDataSet, then stamps times and states on every object and writes the job
 * result. CBTifGen_for_ObjectData pairs the CGM files of one object, calls CgmToTif, merges the
 * TIFs and writes codes and messages into that object's process data. Settings come from the
 * shared CLAs_Obj, CLAGlobal.Instance and CBDataArchivOrg_Obj.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using JobManager.CmdTools.Contracts;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.My;

namespace JobManager.CmdTools.CBTools_2012_05
{
    public partial class Main_cls : ICmdTool
    {
        /// <summary>
        /// Creates TIF-Files out of a list of cgm-files. The methode uses the external programm cgm2tiff.<br />
        /// </summary>
        /// <param name="CgmFilesList_p"></param>
        /// <param name="tif_resolution_p"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private List<CgmToTifOrPdfRes_cls> CgmToTif(Collection<string> CgmFilesList_p, int tif_resolution_p)
        {
            // Output path for the current file; it gets the CGM path with its extension replaced,
            // so "a.cgm" becomes "a.tif", or "a.pdf" in Pdf mode.
            string tif_DPNE_str = "";
            var CgmToTifResList = new List<CgmToTifOrPdfRes_cls>();
            // Set anew for each file from the program path, and decides whether the input.cgm work
            // file is cleaned up after conversion.
            bool cgm2tiffExe = false;
            // Label used in log text and error strings; it becomes "Pdf" once the argument setting
            // mentions PDF and keeps that value for the rest of the loop.
            string out_str = "Tif";
            foreach (var iFile in CgmFilesList_p)
            {
                var CgmToTifResItem = new CgmToTifOrPdfRes_cls();
                try
                {
                    tif_DPNE_str = VALSALOR.Tools.JF_ToolsFile.ParsePath_E_Replace(iFile, ".tif");
                    // Pdf mode is chosen only by the text of the argument setting, compared in
                    // upper case, so custom arguments containing "pdf" in any case switch the
                    // output extension.
                    if ((CLAs_Obj.CgmToTif_cmdArgs.ToUpper().Contains("PDF")))
                    {
                        tif_DPNE_str = VALSALOR.Tools.JF_ToolsFile.ParsePath_E_Replace(iFile, ".pdf");
                        out_str = "Pdf";
                    }

                    // A positive argument overrides the configured resolution and is written back
                    // into CLAs_Obj, so it also applies to later calls. Callers pass -1 to keep
                    // the configured value.
                    if ((tif_resolution_p > 0))
                    {
                        CLAs_Obj.CgmToTif_Resolution = tif_resolution_p;
                    }

                    // Fallback when neither argument nor configuration gives a usable value: with
                    // an argument of -1 and a configured 0, conversion runs at 150.
                    if ((CLAs_Obj.CgmToTif_Resolution <= 0))
                    {
                        CLAs_Obj.CgmToTif_Resolution = 150;
                    }


                    // Default program path and default arguments, used unless the settings hold
                    // something other than "default". The default arguments use the same '' and
                    // #...# placeholder syntax that is expanded below.
                    var cgm2tif_args_str = VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet("%UGII_BASE_DIR%\\NXPLOT\\cgm2tiff.exe");
                    var cgm2tif_cmdProgParas_str =
                        VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet("''#cgm_dpne#'' ''#tif_dpne#'' -mono -resolution=" +
                                                          CLAs_Obj.CgmToTif_Resolution);
                    // The "default" keyword is compared case-insensitively; any other value
                    // replaces the program path after resolving %...% values.
                    if ((CLAs_Obj.CgmToTif_cmdProg.ToLower() != "default"))
                    {
                        cgm2tif_args_str = VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet(CLAs_Obj.CgmToTif_cmdProg);
                    }

                    if ((CLAs_Obj.CgmToTif_cmdArgs.ToLower() != "default"))
                    {
                        cgm2tif_cmdProgParas_str =
                            VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet(CLAs_Obj.CgmToTif_cmdArgs);
                    }

                    if ((cgm2tif_args_str.Contains("cgm2tiff.exe")))
                    {
                        cgm2tiffExe = true;
                    }
                    else
                    {
                        cgm2tiffExe = false;
                    }

                    // Strips one surrounding double quote at each end, so a whole argument string
                    // quoted in the configuration is passed without those outer quotes.
                    if ((cgm2tif_cmdProgParas_str.StartsWith("\"")))
                    {
                        cgm2tif_cmdProgParas_str = cgm2tif_cmdProgParas_str.Substring(1);
                    }

                    if ((cgm2tif_cmdProgParas_str.EndsWith("\"")))
                    {
                        cgm2tif_cmdProgParas_str = VALSALOR.Tools.JF_ToolsString.StringTrimRNChars(cgm2tif_cmdProgParas_str, 1);
                    }

                    // 18.03.2016: Es gibt Parameterstrings, "CgmToTifOrPdf_cmdArgs": "''#cgm_dpne#'' ''#tif_dpne#''"
                    // 04.10.2011: CMD-Line muss für Statement ohne Ansführungsz.übergeben werden.
                    cgm2tif_cmdProgParas_str = cgm2tif_cmdProgParas_str.Replace("''", "\"");
                    // "~~" must be removed before single "~" become spaces, or each "~~" would
                    // turn into two spaces. All of this quote and tilde translation runs before
                    // paths are inserted, so a "~" inside a file path stays untouched.
                    cgm2tif_cmdProgParas_str = cgm2tif_cmdProgParas_str.Replace("~~", "");
                    cgm2tif_cmdProgParas_str = cgm2tif_cmdProgParas_str.Replace("~", " ");
                    // Example: "''#cgm_dpne#''~''#tif_dpne#''" becomes "\"D:\\a\\p.cgm\"
                    // \"D:\\a\\p.tif\"". Each placeholder ends in "#", so "#cgm_dpn#" never
                    // matches inside "#cgm_dpne#" and the order of these replacements does not
                    // matter.
                    cgm2tif_cmdProgParas_str = cgm2tif_cmdProgParas_str.Replace("#cgm_dpne#", iFile);
                    cgm2tif_cmdProgParas_str = cgm2tif_cmdProgParas_str.Replace("#cgm_dpn#",
                        VALSALOR.Tools.JF_ToolsFile.ParsePath_DPN(iFile));
                    cgm2tif_cmdProgParas_str = cgm2tif_cmdProgParas_str.Replace("#cgm_dp#", VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(iFile));
                    cgm2tif_cmdProgParas_str = cgm2tif_cmdProgParas_str.Replace("#cgm_ne#", VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(iFile));
                    cgm2tif_cmdProgParas_str = cgm2tif_cmdProgParas_str.Replace("#cgm_n#", VALSALOR.Tools.JF_ToolsFile.ParsePath_N(iFile));
                    cgm2tif_cmdProgParas_str = cgm2tif_cmdProgParas_str.Replace("#tif_dpne#", tif_DPNE_str);
                    cgm2tif_cmdProgParas_str = cgm2tif_cmdProgParas_str.Replace("#tif_dpn#",
                        VALSALOR.Tools.JF_ToolsFile.ParsePath_DPN(tif_DPNE_str));
                    cgm2tif_cmdProgParas_str = cgm2tif_cmdProgParas_str.Replace("#tif_dp#", VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(tif_DPNE_str));
                    cgm2tif_cmdProgParas_str = cgm2tif_cmdProgParas_str.Replace("#tif_ne#", VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(tif_DPNE_str));
                    cgm2tif_cmdProgParas_str = cgm2tif_cmdProgParas_str.Replace("#tif_n#", VALSALOR.Tools.JF_ToolsFile.ParsePath_N(tif_DPNE_str));
                    // The #pdf_* placeholders map to the same output path as #tif_*, so either
                    // naming works whatever the output mode is.
                    cgm2tif_cmdProgParas_str = cgm2tif_cmdProgParas_str.Replace("#pdf_dpne#", tif_DPNE_str);
                    cgm2tif_cmdProgParas_str = cgm2tif_cmdProgParas_str.Replace("#pdf_dpn#",
                        VALSALOR.Tools.JF_ToolsFile.ParsePath_DPN(tif_DPNE_str));
                    cgm2tif_cmdProgParas_str = cgm2tif_cmdProgParas_str.Replace("#pdf_dp#", VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(tif_DPNE_str));
                    cgm2tif_cmdProgParas_str = cgm2tif_cmdProgParas_str.Replace("#pdf_ne#", VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(tif_DPNE_str));
                    cgm2tif_cmdProgParas_str = cgm2tif_cmdProgParas_str.Replace("#pdf_n#", VALSALOR.Tools.JF_ToolsFile.ParsePath_N(tif_DPNE_str));
                    cgm2tif_cmdProgParas_str = cgm2tif_cmdProgParas_str.Replace("#resolution#",
                        CLAs_Obj.CgmToTif_Resolution.ToString());

                    Tools.PrintMsg(Tools.PrintType_enum.Verbose, $"CgmToTifOrPdf_cmdProg:[{cgm2tif_args_str}]");
                    Tools.PrintMsg(Tools.PrintType_enum.Verbose,
                        $"CgmToTifOrPdf_cmdArgs:[{cgm2tif_cmdProgParas_str}]");

                    // The paths are stored before any check so that error results still name the
                    // input and output files.
                    CgmToTifResItem.cgm_DPNE = iFile;
                    CgmToTifResItem.tif_DPNE = tif_DPNE_str;

                    // 07.06.2016/Problem: Prepare.Exe erwartet 2-Backslash auch bei Parameterangaben
                    if ((cgm2tif_args_str.ToLower().Contains("prepare.exe")))
                    {
                        // The verbatim literal is two backslashes, so only doubled backslashes
                        // become "//"; single backslashes in paths stay as they are.
                        cgm2tif_cmdProgParas_str = cgm2tif_cmdProgParas_str.Replace(@"\\", "//");
                    }

                    bool do_TifGen_bool = true;
                    // An existing output is kept only when it is newer than its CGM and the
                    // CgmToTif setting equals CGMNewerThenTif, compared in upper case. In every
                    // other case it is deleted, so a file found after the run must come from this
                    // conversion.
                    if (File.Exists(tif_DPNE_str))
                    {
                        bool checkDate_bool = File.GetLastWriteTime(tif_DPNE_str) > File.GetLastWriteTime(iFile);
                        if ((checkDate_bool & CLAs_Obj.CgmToTif.ToUpper()
                            .Equals(CheckBoxConfigSettings.CBConfig_Settings_cls.CGMToTifEnum.CGMNewerThenTif
                                .ToString().ToUpper())))
                        {
                            do_TifGen_bool = false;
                        }
                        else
                        {
                            //If Tif exists, delete this
                            VALSALOR.Tools.JF_ToolsFile.FileDelete(tif_DPNE_str);
                        }
                    }

                    // The program path must name an existing file; a bare program name that is not
                    // a path fails this test and leads to the not-found result.
                    if ((File.Exists(cgm2tif_args_str)))
                    {
                        if ((do_TifGen_bool))
                        {
                            bool shellFlag_bool = false;
                            string shellOut_str = "";
                            string shellErr_str = "";
                            // The shell result becomes the item's result; when generation was
                            // skipped, the item keeps the result it was created with.
                            CgmToTifResItem.Process_Result_Obj_r =
                                Tools.ShellExecute("Convert:Cgm to " + out_str, cgm2tif_args_str,
                                    cgm2tif_cmdProgParas_str, ref shellFlag_bool, ref shellOut_str, ref shellErr_str,
                                    -1, null, null, "", "", "");
                        }

                        // Output existence decides success: if the file is there after the run, or
                        // was kept as up to date, the result is reset to OK whatever the process
                        // reported.
                        if ((File.Exists(tif_DPNE_str)))
                        {
                            CgmToTifResItem.Process_Result_Obj_r.ResetResultValuesToOk();
                        }

                        // Only for cgm2tiff: deletes the first input.cgm found in the listed temp
                        // directories. The code treats delFile_bool as "a candidate was found" and
                        // the return value as "deleting it worked", and logs OK, ERR or "fnf" to
                        // match.
                        if ((cgm2tiffExe))
                        {
                            // Remove work file IF ".cgm"
                            string input_cgm_fne = "input.cgm";
                            bool delFile_bool = false;
                            bool do_delFile_bool = false;
                            string input_cgm_fpne_delOK = "";
                            do_delFile_bool = VALSALOR.Tools.JF_ToolsFile.FileDeleteFirstFound(ref input_cgm_fpne_delOK,
                                ref delFile_bool, new string[] {
                                $"%tmp%{System.IO.Path.DirectorySeparatorChar}{input_cgm_fne}",
                                $"%UGII_TMP_DIR%{System.IO.Path.DirectorySeparatorChar}{input_cgm_fne}",
                                $"%temp%{System.IO.Path.DirectorySeparatorChar}{input_cgm_fne}" });
                            if ((delFile_bool))
                            {
                                if ((do_delFile_bool))
                                {
                                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintOK, $"Del {input_cgm_fne}",
                                        $"{input_cgm_fpne_delOK}:{JF_Tools.BoolToTxt(do_delFile_bool)}");
                                }
                                else
                                {
                                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR,
                                        $"Del {input_cgm_fne}",
                                        $"{input_cgm_fpne_delOK}:{JF_Tools.BoolToTxt(do_delFile_bool)}");
                                }

                            }
                            else
                            {
                                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, $"MSG {input_cgm_fne}",
                                    "fnf");
                            }
                        }
                    }
                    else
                    {
                        // 17.10.2011: Fehler Mngt, tif_prog not found
                        CgmToTifResItem.Process_Result_Obj_r.ResultCode = 1;
                        // In Pdf mode this reads "CgmToPdf Prog Not Found", which the caller's
                        // match on the Tif wording does not catch, so it lands in the caller's
                        // generic error branch.
                        CgmToTifResItem.Process_Result_Obj_r.ResultCodeAsString = $"CgmTo{out_str} Prog Not Found";
                        CgmToTifResItem.Process_Result_Obj_r.ResultMsg =
                            $"CgmTo{out_str} Conver.Prg ({cgm2tif_args_str}) Not Found";
                        // The item is added here because break leaves the loop before the add at
                        // the end, so it is added once. The missing program also stops every
                        // remaining file from being tried.
                        CgmToTifResList.Add(CgmToTifResItem);
                        break;
                    }
                }
                catch (Exception ex)
                {
                    // An exception marks only this file; the item is still added below and the
                    // loop goes on with the next file.
                    CgmToTifResItem.Process_Result_Obj_r.ResultMsg = "CgmTo" + out_str;
                    CgmToTifResItem.Process_Result_Obj_r.Ex = ex;
                }

                CgmToTifResList.Add(CgmToTifResItem);
            }

            // Holds one entry per input file processed, in input order; it is shorter only when
            // the loop stopped at a missing program.
            return CgmToTifResList;
        }

        /// <summary>
        /// Main-Methode for "CBTifGen".  
        /// </summary>
        /// <returns>JFReturnObj</returns>
        /// <remarks> Creates for all CB-Jobs/Objects TIF a Merge-Tif-File 
        /// based on a JM-Check-Job-Dataset </remarks>
        private VALSALOR.Tools.JF_Return_cls CBTifGen_WithPara_CBRunsToCompar()
        {
            VALSALOR.Tools.JF_Return_cls ret_Obj_r = new VALSALOR.Tools.JF_Return_cls();
            try
            {
                // Example: "CBRun001-CBRun002;CBRun001-CBRun003" gives two pairs, each compared in
                // its own call. ";" and "~" both separate pairs.
                string[] CBRunsToCompareArray = CLAs_Obj.CBRunsToCompare.Split(';', '~');
                for (int i = 0; i < CBRunsToCompareArray.Length; i++)
                {
                    string[] CBRuns = CBRunsToCompareArray[i].Split('-');
                    // A token needs exactly one "-". An empty setting gives one empty token and
                    // thus the syntax message. Bad tokens only add text to ErrMsg, and the
                    // remaining pairs are still processed.
                    if ((CBRuns.Length == 2))
                    {
                        VALSALOR.Tools.JF_Return_cls CBTifGen_Ret =
                            CBTifGen_for_JobData1ToProcess(CBRuns[0], CBRuns[1]);
                        // Only error text is gathered from each pair; result codes of the calls
                        // are not carried into the returned object.
                        ret_Obj_r.ErrMsg += CBTifGen_Ret.ErrMsg;
                    }
                    else
                    {
                        ret_Obj_r.ErrMsg +=
                            $"Please check value of -CBRunsToCompare '{CLAs_Obj.CBRunsToCompare}'. There is an Syntax Error.";
                    }
                }
            }
            catch (Exception ex)
            {
                ret_Obj_r.ErrMsg += ex.Message;
            }

            return ret_Obj_r;
        }


        /// <summary>
        /// Create for a job of checkbox TIF-File out of 2 different cgm version's. That means CB-Main-Versioen "CBRun001" and "CBRun002"
        /// </summary>
        /// <remarks></remarks>
        private VALSALOR.Tools.JF_Return_cls CBTifGen_for_JobData1ToProcess(string CBExtrName1_p, string CBExtrName2_p)
        {
            VALSALOR.Tools.JF_Return_cls ret_Obj_r = new VALSALOR.Tools.JF_Return_cls();
            ret_Obj_r = CBTifGen_for_ObjectDataSet(CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj, CBExtrName1_p,
                CBExtrName2_p);
            // The end time is set after the whole data set has been processed, and each object
            // then gets the job's start and end times.
            CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateTime.Now;
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls objDataItem in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj
                .Values)
            {
                // A copy in a local variable is needed because a foreach iteration variable cannot
                // be passed by ref.
                VALSALOR.PlmJobManager.JobServer.ObjectData_cls objData = objDataItem;
                objDataItem.ProcessData_Obj.ProcessTimeStart = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj
                    .ProcessEntireTimeStart;
                objDataItem.ProcessData_Obj.ProcessTimeEnd = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj
                    .ProcessEntireTimeEnd;
                objDataItem.ObjectProcStateColStatusCur = Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(
                    ref objData, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
            }

            // Runs once per run pair, so with several pairs the job result is written again each
            // time, with the newest times and states.
            CLAGlobal.Instance.JobData2Result_Write();
            return ret_Obj_r;
        }

        /// <summary>
        /// Create for single CB-Job a Merge-TIF-File out of 2 cglm-Files.
        /// </summary>
        private VALSALOR.Tools.JF_Return_cls CBTifGen_for_ObjectData(VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSet_Obj_p, string CBExtrName1_p,
            string CBExtrName2_p)
        {
            // Two result objects: the returned one is retCgmErr_Obj_r, whose code and message are
            // also written into the object's process data.
            VALSALOR.Tools.JF_Return_cls CBTifGen_for_ObjectData = new VALSALOR.Tools.JF_Return_cls();
            CBTifGen_for_ObjectData.ResultCodeAsString = "0";
            VALSALOR.Tools.JF_Return_cls retCgmErr_Obj_r = new VALSALOR.Tools.JF_Return_cls();
            retCgmErr_Obj_r.ResultCodeAsString = "0";
            //2012 Protokoll für das Vergleichen schreiben
            string HistoResultMap_in_str = "";

            HistoResult_cls HistoResult_Obj = null;
            TifMerg_cls TifMergObj = null;
            string archivOrgMergDpne_str = "";
            // Archive directory of this object; it is read before the try, so a failure here is
            // not caught by this method.
            string ObjOrgDir = CBDataArchivOrg_Obj[ObjectDataSet_Obj_p];
            try
            {
                // 1. CGM to TIF generate
                ReadOnlyCollection<string> fileToCheckList = null; 
                // An empty CgmToTif setting or "OFF" skips conversion entirely; the merge step
                // below then works only on TIFs already in the archive.
                if ((CLAs_Obj.CgmToTif != "") && (CLAs_Obj.CgmToTif.ToUpper() != "OFF"))
                {
                    // Example mask: base name "P_A_part_1" and run "CBRun001" give
                    // "P_A_part_1*CBRun001.cgm", searched in the top level only.
                    fileToCheckList = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(CBDataArchivOrg_Obj[ObjectDataSet_Obj_p] ,
                        $"{CBDataArchivOrg_Obj.get_CBDataOrg_BaseName(ObjectDataSet_Obj_p)}*{CBExtrName1_p}.cgm", Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
                    // The fallback masks run only when the search returns null, not when it
                    // returns an empty list. Master objects use the NX master base name, others
                    // Item_Rev_Type_Id.
                    if (fileToCheckList == null)
                    {
                        //2012: Found Masterparts : There is no Rev-Info
                        if ((ObjectDataSet_Obj_p.ObjectCliNameParse_Obj.ObjectTypeCLI == "master"))
                        {
                            fileToCheckList = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(CBDataArchivOrg_Obj[ObjectDataSet_Obj_p] ,
                                $"{CBDataArchivOrg_Obj.get_CBDataOrg_BaseNameForNxMaster(ObjectDataSet_Obj_p)}*{CBExtrName1_p}.cgm", Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
                        }
                        else
                        {
                            fileToCheckList = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(CBDataArchivOrg_Obj[ObjectDataSet_Obj_p] ,
                                $"{ObjectDataSet_Obj_p.ObjectCliNameParse_Obj.Item}_" +
                                $"{ObjectDataSet_Obj_p.ObjectCliNameParse_Obj.Rev}_" +
                                $"{ObjectDataSet_Obj_p.ObjectCliNameParse_Obj.ObjectTypeCLI}_" +
                                $"{ObjectDataSet_Obj_p.ObjectCliNameParse_Obj.ObjectId}" 
                                + $"*{CBExtrName1_p}.cgm", Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
                        }
                    }
   
                    Collection<string> cgmFileList = new Collection<string>();
                    if ((fileToCheckList != null))
                    {
                        foreach (var iFile in fileToCheckList)
                        {
                            // Partner file of run 2: the run-1 name is cut from the end of the
                            // path without extension and the run-2 name appended. Example:
                            // "D:\\arc\\P_CBRun001.cgm" with run 2 "CBRun002" gives
                            // "D:\\arc\\P_CBRun002" plus the original extension.
                            string iFile2 = VALSALOR.Tools.JF_ToolsString.StringTrimRNChars(VALSALOR.Tools.JF_ToolsFile.ParsePath_DPN(iFile), CBExtrName1_p.Length) + CBExtrName2_p +
                                VALSALOR.Tools.JF_ToolsFile.ParsePath_E(iFile);
                            if (System.IO.File.Exists(iFile2))
                            {
                                // Files are added as pairs, run 1 then run 2, and only when both
                                // exist; a run-1 file without partner is skipped without a
                                // message.
                                cgmFileList.Add(iFile);
                                cgmFileList.Add(iFile2);
                            }
                        }

                        // Passing -1 keeps the resolution from CLAs_Obj, or 150 when none is set.
                        List<CgmToTifOrPdfRes_cls> CgmToTifResList = (CgmToTif(cgmFileList, -1));
                        foreach (CgmToTifOrPdfRes_cls CgmToTifResItem in CgmToTifResList)
                        {
                            // Each failed conversion adds a "/"-separated part to the message. The
                            // code string is overwritten by each failure, so the last failure
                            // decides between CBTif-102 (exception) and CBTif-101.
                            if (CgmToTifResItem.Process_Result_Obj_r.ResultIsEverythingOk == false)
                            {
                                if ((CgmToTifResItem.Process_Result_Obj_r.Ex != null))
                                {
                                    retCgmErr_Obj_r.ResultMsg +=
                                        $"/EXP:{CgmToTifResItem.Process_Result_Obj_r.Ex.GetType().Name}:genTif:[{VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(CgmToTifResItem.tif_DPNE)}]";
                                    retCgmErr_Obj_r.ResultCodeAsString = "CBTif-102";
                                }
                                else if ((CgmToTifResItem.Process_Result_Obj_r.ResultCodeAsString.Equals("CgmToTif Prog Not Found")))
                                {
                                    retCgmErr_Obj_r.ResultMsg +=
                                        $"/ERR:{CgmToTifResItem.Process_Result_Obj_r.ResultMsg}";
                                    retCgmErr_Obj_r.ResultCodeAsString = "CBTif-101";
                                }
                                else
                                {
                                    retCgmErr_Obj_r.ResultMsg +=
                                        $"/ERR:genTif:[{VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(CgmToTifResItem.tif_DPNE)}]";
                                    retCgmErr_Obj_r.ResultCodeAsString = "CBTif-101";
                                }
                            }
                        }
                    }
                    else
                    {
                        retCgmErr_Obj_r.ResultMsg +=
                            $"/Tif:{"No.CGM"}";
                        // The archive directory becomes the process result link, so the
                        // missing-CGM case points to where files were expected.
                        retCgmErr_Obj_r.ReturnString = ObjOrgDir;
                        CBTifGen_for_ObjectData.ResultCode = 102;
                        CBTifGen_for_ObjectData.ResultMsg += retCgmErr_Obj_r.ResultMsgLast;
                    }
                }
                // Removes the leading separator left by the first appended "/" part.
                retCgmErr_Obj_r.ResultMsg = retCgmErr_Obj_r.ResultMsg.TrimStart('/');

                Tools.LogFilesWrite_zzTracActionInfo_logS($"Mask: [{CBDataArchivOrg_Obj.get_CBDataOrg_BaseName(ObjectDataSet_Obj_p)}*{CBExtrName1_p}.tif*]; Dir:[{ObjOrgDir}]", null);

                // Merge file generate
                fileToCheckList = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(CBDataArchivOrg_Obj[ObjectDataSet_Obj_p] ,
                    $"{CBDataArchivOrg_Obj.get_CBDataOrg_BaseName(ObjectDataSet_Obj_p)}*{CBExtrName1_p}.tif*", Microsoft.VisualBasic.FileIO.SearchOption.SearchAllSubDirectories);
                if (fileToCheckList == null)
                {
                    //2012: Found Masterparts : There is no Rev-Info
                    if ((ObjectDataSet_Obj_p.ObjectCliNameParse_Obj.ObjectTypeCLI == "master"))
                    {
                        fileToCheckList = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(CBDataArchivOrg_Obj[ObjectDataSet_Obj_p] ,
                            $"{CBDataArchivOrg_Obj.get_CBDataOrg_BaseNameForNxMaster(ObjectDataSet_Obj_p)}*{CBExtrName1_p}.tif*", Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
                    }
                    else
                    {
                        fileToCheckList = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(CBDataArchivOrg_Obj[ObjectDataSet_Obj_p] ,
                            $"{ObjectDataSet_Obj_p.ObjectCliNameParse_Obj.Item}_" +
                            $"{ObjectDataSet_Obj_p.ObjectCliNameParse_Obj.Rev}_" +
                            $"{ObjectDataSet_Obj_p.ObjectCliNameParse_Obj.ObjectTypeCLI}_" +
                            $"{ObjectDataSet_Obj_p.ObjectCliNameParse_Obj.ObjectId}" +
                            $"*{CBExtrName1_p}.tif*", Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
                    }
                }
                if ((fileToCheckList != null) && (fileToCheckList.Count > 0))
                {
                    foreach (string iFile in fileToCheckList)
                    {
                        // Partner TIF of run 2, derived the same way as the CGM partner above.
                        string iFiile2 = VALSALOR.Tools.JF_ToolsString.StringTrimRNChars(VALSALOR.Tools.JF_ToolsFile.ParsePath_DPN(iFile), CBExtrName1_p.Length) + CBExtrName2_p + VALSALOR.Tools.JF_ToolsFile.ParsePath_E(iFile);
                        if (System.IO.File.Exists(iFile))
                        {
                            // Example: partner "D:\\arc\\P_CBRun002.tif" and run 1 "CBRun001" give
                            // "D:\\arc\\P_CBRun002_CBRun001_1Merge.tif", written next to the
                            // partner file.
                            archivOrgMergDpne_str = VALSALOR.Tools.JF_ToolsFile.ParsePath_DPN(iFiile2) + "_" + CBExtrName1_p + "_1Merge" + VALSALOR.Tools.JF_ToolsFile.ParsePath_E(iFile);
                            string MergedFileTmpDPNE = System.IO.Path.Combine(System.IO.Path.GetTempPath(), VALSALOR.Tools.JF_ToolsFile.ParsePath_N(iFiile2) + "_" + CBExtrName1_p + "_2Dif" + VALSALOR.Tools.JF_ToolsFile.ParsePath_E(iFile));
                            // Temporär kann im Temp-Dir die Differ.-Map gespeichert werden, weil die im XML mit dem CgmNameDaten kodiert ist
                            string ResultFileTmpDPNE = System.IO.Path.Combine(System.IO.Path.GetTempPath(), VALSALOR.Tools.JF_ToolsFile.ParsePath_N(iFiile2) + CBExtrName1_p + "_3DifHistoDat.txt");
                            // Fresh result for each TIF, so the success flag and PPM checked below
                            // belong to this file.
                            HistoResult_Obj = new HistoResult_cls();
                            // "default" is compared case-sensitively and "merge"
                            // case-insensitively; any other value skips merging, and the result
                            // depends only on the fresh HistoResult_Obj.
                            if ((CLAs_Obj.CBcompDifMergTifgen == "default") | (CLAs_Obj.CBcompDifMergTifgen.ToLower() == "merge"))
                            {
                                TifMergObj = new TifMerg_cls();
                                Tools.PrintLine(Tools.PrintType_enum.DoPrint, '.');
                                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "MergTif+PPM Value", DateTime.Now.ToLocalTime());
                                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Start", JF_Time_cls.DateTimeF(DateTime.Now));
                                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Tif1-Source_DPNE", iFile);
                                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Tif2-Source_DPNE", iFiile2);
                                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Tif3-Merg_DPNE", archivOrgMergDpne_str);
                                // Writes the merge file and returns the PPM value; success is
                                // taken from the merge object's own result, not from the PPM
                                // value.
                                HistoResult_Obj.HistoPPm = TifMergObj.TifGenAndGetPPMValue(
                                    iFile, iFiile2,
                                    archivOrgMergDpne_str);
                                HistoResult_Obj.HistoPPmValueGetWasSuccesFullProcessed = TifMergObj.Return_Obj_r.ResultIsEverythingOk;
                                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Duration", TifMergObj.Return_Obj_r.DurationStopWatch.TimeUsed_str());
                                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "End", JF_Time_cls.DateTimeF(DateTime.Now));
                                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Result.PPM Value", HistoResult_Obj.HistoPPm);
                            }

                            //#4 xml-proc-log schreiben
                            if ((HistoResult_Obj.HistoPPmValueGetWasSuccesFullProcessed))
                            {
                                JobManager.CmdTools.CheckBox.Settings_cls CBSettings_XLCRD_Obj_bool = new JobManager.CmdTools.CheckBox.Settings_cls();
                                CBSettings_XLCRD_Obj_bool.ResetToDefaultValue();
                                VALSALOR.Tools.JF_ObjectSerialization_cls CBConfig_Settings_Obj = new VALSALOR.Tools.JF_ObjectSerialization_cls();
                                // The settings are read from CB_Setting_DPNE for every TIF, and
                                // the object read replaces the instance that was just reset to
                                // defaults.
                                CBSettings_XLCRD_Obj_bool = CBConfig_Settings_Obj.ReadFromXML_DPNE<JobManager.CmdTools.CheckBox.Settings_cls>(CLAGlobal.Instance.CB_Setting_DPNE);
                                // The warning threshold is exclusive: with PPM_Deviation_AsWarning
                                // 100, a PPM of 99 is OK and 100 is a warning.
                                if ((HistoResult_Obj.HistoPPm < CBSettings_XLCRD_Obj_bool.PPM_Deviation_AsWarning))
                                {
                                    retCgmErr_Obj_r.ResultHasWarning = false;
                                }
                                else
                                {
                                    retCgmErr_Obj_r.ResultHasWarning = true;
                                }

                                ObjectDataSet_Obj_p.ProcessData_Obj.ProcessResultHasWarning = retCgmErr_Obj_r.ResultHasWarning;
                                string extraInfo_WARN = "OK";
                                if ((retCgmErr_Obj_r.ResultHasWarning))
                                {
                                    extraInfo_WARN = "WRN";
                                }

                                // Example text: "Dif.Tif:WRN/PPM:100". The warning flag is also
                                // stored on the object's process data above.
                                retCgmErr_Obj_r.ResultMsg += $"Dif.Tif:{extraInfo_WARN}/PPM:{HistoResult_Obj.HistoPPm.ToString()}";
                            }
                            else
                            {
                                //'Ergebnis für Tif-Dif.Erstellung
                                retCgmErr_Obj_r.ResultCodeAsString = "CBTif-113";
                                // A failed or skipped merge gives code CBTif-113; the exception
                                // type is added only when a merge object exists.
                                retCgmErr_Obj_r.ResultMsg +=
                                    $"/PPM:{"ERR:Not generated"}";
                                if ((TifMergObj != null))
                                {
                                    retCgmErr_Obj_r.ResultMsg +=
                                        $"/TifMerg EXP:{TifMergObj.Return_Obj_r.Ex.GetType().Name}";
                                }
                            }
                        }
                    }
                }

                // 2. Write ppm-value in to proc.log per job
                ObjectDataSet_Obj_p.ProcessData_Obj.ProcessResultCode = retCgmErr_Obj_r.ResultCodeAsString;
                // These three values are what the job result shows for this object; the link stays
                // as set only in the missing-CGM case.
                ObjectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg = retCgmErr_Obj_r.ResultMsg;
                ObjectDataSet_Obj_p.ProcessData_Obj.ProcessResultLink = retCgmErr_Obj_r.ReturnString;
                HistoResultMap_in_str += retCgmErr_Obj_r.ResultMsg;
                CBTifGen_for_ObjectData.ResultMsg = HistoResultMap_in_str;

                // Copy merge file to the merge collection dir, if the PPM value is too high
                try
                {
                    // Uses the PPM and merge path from the last TIF processed. Example: with a
                    // threshold of 50 and a last PPM of 80, the merge file is copied into the
                    // site's "_TifMergCollection" directory.
                    if ((HistoResult_Obj != null) && (HistoResult_Obj.HistoPPm >= CLAs_Obj.CBTifMergCopyToTifMergCollectionIfPPMgt) &&
                        (archivOrgMergDpne_str != "") && System.IO.File.Exists(archivOrgMergDpne_str))
                    {
                        string tifMergCollection_DP = Tools.JobMgrDataOrg_ObjectDataSet_GetSiteRootDir_DP(ObjectDataSet_Obj_p, "_TifMergCollection");
                        string tifMergCollection_DPNE = System.IO.Path.Combine(tifMergCollection_DP, VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(archivOrgMergDpne_str));
                        Tools.PrintLine(Tools.PrintType_enum.DoPrint, '.');
                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "copy TifMerg file", VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(archivOrgMergDpne_str));
                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "from", VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(archivOrgMergDpne_str));
                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "to TifMerg collecion Dir", VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(tifMergCollection_DPNE));
                        if (VALSALOR.Tools.JF_ToolsFile.DirCreate(tifMergCollection_DP).ResultIsEverythingOk)
                        {
                            // The copy overwrites a file of the same name and runs only after the
                            // target directory was created or already exists.
                            MyProject.Computer.FileSystem.CopyFile(archivOrgMergDpne_str, tifMergCollection_DPNE, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failed copy is logged only and does not change the result already written.
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "MergTif to Collec",
                        VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_ExToStr(VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex, "Copy TO _TifMergCollection"));
                }
            }
            catch (Exception ex)
            {
                // An unexpected error writes code "101", the exception type name and the archive
                // link only into the object's process data; the returned object does not carry
                // them.
                ObjectDataSet_Obj_p.ProcessData_Obj.ProcessResultCode = "101";
                ObjectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg = ex.GetType().Name;
                ObjectDataSet_Obj_p.ProcessData_Obj.ProcessResultLink = ObjOrgDir;
            }

            //2012
            retCgmErr_Obj_r.ResultMsg = retCgmErr_Obj_r.ResultMsg.Trim('/');
            return retCgmErr_Obj_r;
        }
    }

}
