/*
 * Loads the CB configuration into shared settings, pairs each object of the current job with its
 * entries in the result logs of two structure runs, and provides helpers for TIFF images.
 * Initialise reads the XML file named by CLAGlobal.Instance.CBConfigXml into
 * CBConfig_Settings_Obj, then copies its values into CLAGlobal.Instance and CLAs_Obj.
 * CBUpStruc_ResultAnalyse later reads CBConfig_Settings_Obj and CLAs_Obj. Both methods catch their
 * exceptions into a JF_Return_cls and keep it in a matching Result_…_r property. The image helpers
 * measure coloured pixels in parts per million and centre-crop the taller of two TIFF files to the
 * size of the other.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Drawing;

using VALSALOR.Tools.Extensions;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;


using JobManager.CmdTools;
using JobManager.CmdTools.Contracts;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.Controller.UnitTests;
using JobManager.CmdTools.CBTools;
using JobManager.CmdTools.CheckBox;

#endregion

namespace JobManager.CmdTools.CBTools_2012_05


{
    public partial class Main_cls : ICmdTool
    {

        /// <summary>
        /// generate TifBmp Reports for given ObjectDataSet
        /// </summary>
        VALSALOR.Tools.JF_Return_cls CBTifGen_for_ObjectDataSet(
            VALSALOR.PlmJobManager.JobServer.ObjectDataSet_cls ObjectDataSet_Obj_p,
            String CBExtrName1_p,
            String CBExtrName2_p)
        {
            JobManager.CmdTools.Controller.Tools.LogFilesWrite_zzTracActionInfo_logS(String.Format("CBTif: --- CBTifGen_for_ObjectDataSet is executing "), null);
            VALSALOR.Tools.JF_Return_cls LocalResult_r = new VALSALOR.Tools.JF_Return_cls();
            // Each call overwrites LocalResult_r, so the caller receives only the outcome for the
            // last object in the set. An empty set returns the fresh default result created above.
            foreach (ObjectData_cls ObjectData_Obj_l in ObjectDataSet_Obj_p.Values)
            {
                LocalResult_r = CBTifGen_for_ObjectData(ObjectData_Obj_l, CBExtrName1_p, CBExtrName2_p);
            }//end foreach
            return LocalResult_r;
        }//end CBTifGen_for_ObjectDataSet

        
        /// <summary>
        /// Returns how many pixels per million are neither pure black nor pure blue. The file at
        /// tif_DPNE is opened as a Bitmap and read with GetPixel, one pixel at a time.
        /// </summary>
        public double GetPPMFromPicture(String tif_DPNE)
        {
            var tempBitmap = new Bitmap(tif_DPNE);
            Double lm = 0;
            Double rm = 0;
            Double bm = 0;
            Double black = 0;
            Double nm = 0;
            // Width times height, kept as a double so the final division is not integer division.
            // For a zero-sized image the loops never run and the result is 0/0, which is NaN.
            Double area = tempBitmap.Width * tempBitmap.Height;
            for (int i = 0, loopTo = tempBitmap.Width - 1; i <= loopTo; i++)
            {
                for (int j = 0, loopTo1 = tempBitmap.Height - 1; j <= loopTo1; j++)
                {
                    Color c = tempBitmap.GetPixel(i, j);
                    // The comparisons use exact ARGB values, so an anti-aliased or slightly
                    // shifted colour falls through to the nm branch.
                    if (c.ToArgb() == Color.Black.ToArgb())
                    {
                        black += 1;
                    }
                    else if (c.ToArgb() == Color.Blue.ToArgb())
                    {
                        bm += 1;
                    }
                    else if (c.ToArgb() == Color.Red.ToArgb())
                    {
                        rm += 1;
                    }
                    else if (c.ToArgb() == Color.Lime.ToArgb())
                    {
                        lm += 1;
                    }
                    else
                    {
                        nm += 1;
                    }
                }
            }
            // Only the red, lime and other counts enter the result. For example, a 1000×1000 image
            // with 50 red, 30 lime and 20 other pixels gives (20+30+50)·1e6/1e6 = 100.
            return (nm + lm + rm) * 1e6 / area;
        }

        /// <summary>
        /// If the two images differ in height, the taller file is overwritten with a centred crop
        /// the size of the shorter one. If the heights are equal, neither file is touched, even
        /// when the widths differ.
        /// </summary>
        public void CutTifIfDifferent(String Tif1_DPNE, String Tif2_DPNE)
        {
            Image tempBitmap1;
            using (var fs = File.OpenRead(Tif1_DPNE))
            {
                // Each image is read from a stream that is closed right after loading. Only the
                // Width and Height of these two images are used afterwards.
                tempBitmap1 = Image.FromStream(fs);
            }

            Image tempBitmap2;
            using (var fs2 = File.OpenRead(Tif2_DPNE))
            {
                tempBitmap2 = Image.FromStream(fs2);
            }

            Int32 lineToDelete = 0;
            Int32 charToDelete = 0;
            String tif_DPNEOfTooLong = "";

            // The choice of which file to crop depends on height alone.
            if (tempBitmap1.Height != tempBitmap2.Height)
            {
                // The width difference is taken in the same direction as the height difference,
                // taller minus shorter. With 810×1010 against 800×1000 this gives lineToDelete 10
                // and charToDelete 10.
                if (tempBitmap2.Height > tempBitmap1.Height)
                {
                    lineToDelete = tempBitmap2.Height - tempBitmap1.Height;
                    charToDelete = tempBitmap2.Width - tempBitmap1.Width;
                    tif_DPNEOfTooLong = Tif2_DPNE;
                }
                else
                {
                    lineToDelete = tempBitmap1.Height - tempBitmap2.Height;
                    charToDelete = tempBitmap1.Width - tempBitmap2.Width;
                    tif_DPNEOfTooLong = Tif1_DPNE;
                }
            }

            // The crop starts at half of each difference, so equal margins are cut from opposite
            // sides. Math.Round uses banker's rounding by default: 10/2.0 gives 5, 3/2.0 = 1.5
            // gives 2 and 5/2.0 = 2.5 gives 2.
            Int32 charToDeleteYPos = (Int32)Math.Round(lineToDelete / 2.0);
            Int32 charToDeleteXPos = (Int32)Math.Round(charToDelete / 2.0);

            // The path stays empty when the heights match, which skips all cropping.
            if (!tif_DPNEOfTooLong.Equals(""))
            {
                Image tempBitmap;
                using (var fs3 = File.OpenRead(tif_DPNEOfTooLong))
                {
                    // The image is copied into a new Bitmap while its stream is still open, so
                    // drawing from it later does not depend on the closed stream.
                    tempBitmap = new Bitmap(Image.FromStream(fs3));
                }

                // The target size is the taller image minus both differences, which equals the
                // size of the shorter image. In the example above this is 800×1000, taken from
                // offset (5,5).
                Bitmap cropedTifImageOrg_Obj = new Bitmap(tempBitmap.Width - charToDelete, tempBitmap.Height - lineToDelete);
                using (Graphics gfx = Graphics.FromImage(cropedTifImageOrg_Obj))
                {
                    Rectangle imageRectCropedTifImage = new Rectangle(0, 0, cropedTifImageOrg_Obj.Width, cropedTifImageOrg_Obj.Height);
                    // The source rectangle starts at the offset and has the size of the target,
                    // so DrawImage copies pixels 1:1 from the centre.
                    Rectangle imageRectTifImageOrg = new Rectangle(charToDeleteXPos, charToDeleteYPos, cropedTifImageOrg_Obj.Width, cropedTifImageOrg_Obj.Height);

                    gfx.DrawImage(tempBitmap, imageRectCropedTifImage, imageRectTifImageOrg, GraphicsUnit.Pixel);
                }

                // The crop is saved as TIFF to a temporary file first; the original file is only
                // replaced once that Save has succeeded.
                String tifTmp_DPNE = tif_DPNEOfTooLong + ".tmp";
                cropedTifImageOrg_Obj.Save(tifTmp_DPNE, System.Drawing.Imaging.ImageFormat.Tiff);
                File.Delete(tif_DPNEOfTooLong);
                File.Move(tifTmp_DPNE, tif_DPNEOfTooLong);
            }
        }
        


        #region CBUpStruc_ResultAnalyse

        /// <summary>
        /// Holds the outcome of the last CBUpStruc_ResultAnalyse call, set just before that method
        /// returns.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls Result_CBUpStrucResultAnalyse_Process_r
        {
            get
            {
                return _Result_CBUpStrucResultAnalyse_Process_r;
            }
            set
            {
                _Result_CBUpStrucResultAnalyse_Process_r = value;
            }
        }

        /// <summary>
        /// For each object of JobData1ToProcess, this looks up the first matching entry in the
        /// result logs of run 1 and of run 2. It resolves each match's XML file under that log's
        /// directory and, when both runs match, loads both CheckBox data files. Any exception ends
        /// the loop and is stored in the result's Ex rather than thrown.
        /// </summary>
        VALSALOR.Tools.JF_Return_cls CBUpStruc_ResultAnalyse()
        {
            VALSALOR.Tools.JF_Return_cls Result_l = new VALSALOR.Tools.JF_Return_cls();
            try
            {
                List<JobManager.CmdTools.CBTools.CB_Result_cls> CBUpStrucRun1_CBResult_Data_l = new List<JobManager.CmdTools.CBTools.CB_Result_cls>();
                JobManager.CmdTools.CBTools.CB_Result_cls CBUpStrucRun1_CBResult_Data_Curr_l = new JobManager.CmdTools.CBTools.CB_Result_cls();
                List<JobManager.CmdTools.CBTools.CB_Result_cls> CBUpStrucRun2_CBResult_Data_l = new List<JobManager.CmdTools.CBTools.CB_Result_cls>();
                JobManager.CmdTools.CBTools.CB_Result_cls CBUpStrucRun2_CBResult_Data_Curr_l = new JobManager.CmdTools.CBTools.CB_Result_cls();

                // Both logs are read once, before the object loop. The same lists, and the flags
                // set on their entries, are reused for every object.
                CBUpStrucRun1_CBResult_Data_l = JobManager.CmdTools.CBTools.CBMethodes.CBResultReadFromFiles(CLAs_Obj.CBUpStrucRun1_ResultLog_DPNE);
                CBUpStrucRun2_CBResult_Data_l = JobManager.CmdTools.CBTools.CBMethodes.CBResultReadFromFiles(CLAs_Obj.CBUpStrucRun2_ResultLog_DPNE);
                
                foreach(ObjectData_cls ObjectData_Obj_l in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    //find result for Run1
                    foreach(JobManager.CmdTools.CBTools.CB_Result_cls CBuPStrucRun1_CBResult_Data_Undex_l in CBUpStrucRun1_CBResult_Data_l)
                    {
                        // Every entry visited is reset before testing. If no entry matches, the
                        // whole list is visited and reset, including the Curr entry kept from an
                        // earlier object. That makes the both-found test below fail instead of
                        // reusing a stale match. If a log list is empty, Curr stays the default
                        // instance created above.
                        CBuPStrucRun1_CBResult_Data_Undex_l.ObjectCLIRefObjFound = false;
                        if(JobManager.CmdTools.CBTools.CBMethodes.ObjectCli_DataSet_compare_with_CBResults(ObjectData_Obj_l, CBuPStrucRun1_CBResult_Data_Undex_l, CBConfig_Settings_Obj, CLAs_Obj.NXNativParts_DP) == true)
                        { 
                            CBuPStrucRun1_CBResult_Data_Undex_l.ObjectCLIRefObjFound = true;
                            // The stored CBxml_DPNE is reduced to its file name, and the first
                            // file with that name found below the run 1 log's directory replaces
                            // it. This changes the shared list entry, not a copy.
                            CBuPStrucRun1_CBResult_Data_Undex_l.CBxml_DPNE = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(CLAs_Obj.CBUpStrucRun1_ResultLog_DPNE), VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(CBuPStrucRun1_CBResult_Data_Undex_l.CBxml_DPNE));
                            CBUpStrucRun1_CBResult_Data_Curr_l = CBuPStrucRun1_CBResult_Data_Undex_l;
                            // Only the first matching entry counts; later entries for the same
                            // object are neither tested nor reset.
                            break;
                        }
                    }//end foreach

                    //find result for Run2
                    foreach (JobManager.CmdTools.CBTools.CB_Result_cls CBuPStrucRun2_CBResult_Data_Undex_l in CBUpStrucRun2_CBResult_Data_l)
                    {
                        CBuPStrucRun2_CBResult_Data_Undex_l.ObjectCLIRefObjFound = false;
                        if (JobManager.CmdTools.CBTools.CBMethodes.ObjectCli_DataSet_compare_with_CBResults(ObjectData_Obj_l, CBuPStrucRun2_CBResult_Data_Undex_l, CBConfig_Settings_Obj, CLAs_Obj.NXNativParts_DP) == true)
                        {
                            CBuPStrucRun2_CBResult_Data_Undex_l.ObjectCLIRefObjFound = true;
                            CBuPStrucRun2_CBResult_Data_Undex_l.CBxml_DPNE = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(CLAs_Obj.CBUpStrucRun2_ResultLog_DPNE), VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(CBuPStrucRun2_CBResult_Data_Undex_l.CBxml_DPNE));
                            CBUpStrucRun2_CBResult_Data_Curr_l = CBuPStrucRun2_CBResult_Data_Undex_l;
                            break;
                        }
                    }//end foreach
                    // The XML files are loaded only when a current match exists in both runs for
                    // this object.
                    if ((CBUpStrucRun1_CBResult_Data_Curr_l.ObjectCLIRefObjFound == true) && (CBUpStrucRun2_CBResult_Data_Curr_l.ObjectCLIRefObjFound == true))
                    {
                        JobManager.CmdTools.CheckBox.Data_cls CheckBoxDataRun1_l = new JobManager.CmdTools.CheckBox.Data_cls();
                        CheckBoxDataRun1_l.ReadFromXMLFile(CBUpStrucRun1_CBResult_Data_Curr_l.CBxml_DPNE);
                        JobManager.CmdTools.CheckBox.Data_cls CheckBoxDataRun2_l = new JobManager.CmdTools.CheckBox.Data_cls();
                        CheckBoxDataRun2_l.ReadFromXMLFile(CBUpStrucRun2_CBResult_Data_Curr_l.CBxml_DPNE);
                    }
                }//end foreach
            }
            catch (Exception ex)
            {
                Result_l.Ex = ex;
            }
            Result_CBUpStrucResultAnalyse_Process_r = Result_l;
            return Result_l;
        }
        #endregion

        #region Initialise

        /// <summary>
        /// Holds the outcome of Initialise. Error paths set its ErrMsg or Ex and return it, rather
        /// than throwing.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls Result_Initialise_r
        {
            get
            {
                return _Result_Initialise_r;
            }
            set
            {
                _Result_Initialise_r = value;
            }
        }

        /// <summary>
        /// Initialise if true, then do not initialize a second time 
        /// </summary>
        public Boolean Initialise_Done
        {
            get
            {
                return _Initialise_Done;
            }
            set
            {
                _Initialise_Done = value;
            }
        }

        /// <summary>
        /// Loads the CB configuration file and spreads its values into CLAGlobal.Instance and
        /// CLAs_Obj. Initialise_Done is set to true before any check, so a failed run is still
        /// marked as initialised. A missing config file is reported through ErrMsg; an exception is
        /// reported through Ex.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls Initialise()
        {
            // The shared result object is reset rather than replaced, so the Result_Initialise_r
            // property and the return value are the same instance.
            Result_Initialise_r.ResetToDefaultValues();
            Initialise_Done = true;
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "CBConfigXml parameter", CLAGlobal.Instance.CBConfigXml, true, "");
            try
            {
                // A config name that is not found as given is retried relative to the
                // JobMgr_Root_BinCustom_DP directory. The combined path is written back into the
                // global. Path.Combine keeps a rooted name unchanged, so an absolute path that is
                // missing fails here too.
                if (!System.IO.File.Exists(CLAGlobal.Instance.CBConfigXml))
                {
                    CLAGlobal.Instance.CBConfigXml = Path.Combine(VALSALOR.PlmJobManager.JobServer.GlobalInststances.JobMgr_Root_BinCustom_DP, CLAGlobal.Instance.CBConfigXml);
                    if (!System.IO.File.Exists(CLAGlobal.Instance.CBConfigXml))
                    {
                        Result_Initialise_r.ErrMsg = String.Format("ERR fnf:CBConfigXml:{0} cannot continue please fix Issue", CLAGlobal.Instance.CBConfigXml);
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, String.Format("ERR Init:'{0}'", this.CmdToolName), Result_Initialise_r.ErrMsg, true, "");
                        return Result_Initialise_r;
                    }
                    
                }



                if (!System.IO.File.Exists(CLAGlobal.Instance.CBConfigXml))
                {
                    Result_Initialise_r.ErrMsg = String.Format("ERR fnf:CBConfig.xml {0}", CLAGlobal.Instance.CBConfigXml);
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "ERROR cannot continue", Result_Initialise_r.ErrMsg,true,"");
                    return Result_Initialise_r;
                }
                // The settings object is passed by ref, so LoadSettings may replace the instance
                // held in CBConfig_Settings_Obj.
                CBConfig_Settings_Obj.LoadSettings(CLAGlobal.Instance.CBConfigXml, ref CBConfig_Settings_Obj);
                CLAGlobal.Instance.ResultClassification_DPNE = CBConfig_Settings_Obj.CBExtractionResultClassification_DPNE;
                CLAGlobal.Instance.JobMgrDataOrg_Root_DP = CBConfig_Settings_Obj.JobMgrDataOrg_Root_DP;
                // Under Mono the Unix root replaces the root set on the previous line.
                if (VALSALOR.Tools.JF_Tools.IsRunningInMono())
                {
                    CLAGlobal.Instance.JobMgrDataOrg_Root_DP = CBConfig_Settings_Obj.JobMgrDataOrg_Root_DP_Unix;
                }
                CLAGlobal.Instance.JobMgrDataOrg_BaseNameSchema = CBConfig_Settings_Obj.JobMgrDataOrg_BaseNameSchema;
                CLAGlobal.Instance.JobMgrDataOrg_FileNameSchema = CBConfig_Settings_Obj.JobMgrDataOrg_FileNameSchema;

                CLAs_Obj.CgmToTif_cmdProg = CBConfig_Settings_Obj.CgmToTif_cmdProg;
                CLAs_Obj.CgmToTif_cmdArgs = CBConfig_Settings_Obj.CgmToTif_cmdArgs;
                CLAs_Obj.CgmToTif_Resolution = CBConfig_Settings_Obj.CgmToTif_Resolution;

                CLAs_Obj.CBExtrName1 = CBConfig_Settings_Obj.CBExtractionSuffix1;
                CLAs_Obj.CBExtrName2 = CBConfig_Settings_Obj.CBExtractionSuffix2;

                CLAs_Obj.MoveFilesToArchiv = CBConfig_Settings_Obj.CBMoveExtractedFilesToArchive;
                CLAs_Obj.CBDurationsAnalyse = CBConfig_Settings_Obj.CBDurationsAnalyse;
                CLAs_Obj.CBDrwIdxSearchData_Import = CBConfig_Settings_Obj.CBDrawingDataToJobMgrDB;

                // Both settings are stored as text through ToString.
                CLAs_Obj.CgmToTif = CBConfig_Settings_Obj.CgmToTifConvert.ToString();
                CLAs_Obj.CBImageGenRule = CBConfig_Settings_Obj.CBImageGenRule.ToString();

                CLAs_Obj.Cb1DescShort = CBConfig_Settings_Obj.Cb1DescShort;
                CLAs_Obj.Cb2DescShort = CBConfig_Settings_Obj.Cb2DescShort;
                CLAs_Obj.Cb1DescFull = CBConfig_Settings_Obj.Cb1DescFull;
                CLAs_Obj.Cb2DescFull = CBConfig_Settings_Obj.Cb2DescFull;
                
                CLAs_Obj.CbReportDesc = CBConfig_Settings_Obj.CbReportDesc;
                CLAs_Obj.CBTifMergCopyToTifMergCollectionIfPPMgt = CBConfig_Settings_Obj.CBTifMergCopyToTifMergCollectionIfPPMgt;

                // Config version CB1 or VER1 selects suffix 1 as the archive file name extension;
                // every other version selects suffix 2.
                if (CLAs_Obj.CBMgrConfigXml_usesCBVerDef_Enum.JFEqualsAnyOf(CBVer_enum.CB1, CBVer_enum.VER1))
                {
                    CLAs_Obj.CBDataOrg_MoveToArchiv_WithNameExt = CBConfig_Settings_Obj.CBExtractionSuffix1;
                }
                else
                {
                    CLAs_Obj.CBDataOrg_MoveToArchiv_WithNameExt = CBConfig_Settings_Obj.CBExtractionSuffix2;
                }

                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "CBConfig: CBConfig.xml ff OK", CLAGlobal.Instance.CBConfigXml, true, "");
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "CBConfig: JobMgrData Root", CLAGlobal.Instance.JobMgrDataOrg_Root_DP, true, "");
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "CBConfig: Tif.Resolution", CLAs_Obj.CgmToTif_Resolution, true, "");
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "CBConfig: CBData to archiv", "",false,"");
                if (CLAs_Obj.MoveFilesToArchiv == true)
                {
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, String.Format("YES with file name extension :{0}",CLAs_Obj.CBDataOrg_MoveToArchiv_WithNameExt),true,"");
                }
                else
                {
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "NO",true,"");
                }
                try
                {
                    // The CheckBox settings file name is resolved relative to the config file's
                    // directory. CB_Setting_DPNE is set only if that file exists, otherwise it
                    // keeps its earlier value. An exception here returns early with Ex set, while
                    // a missing file does not count as an error.
                    String fileFullName = Path.Combine(VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(CLAGlobal.Instance.CBConfigXml), CBConfig_Settings_Obj.CheckBoxSettingsXml);
                    if (System.IO.File.Exists(fileFullName))
                    {
                        CLAGlobal.Instance.CB_Setting_DPNE = fileFullName;
                    }
                    
                }
                catch (Exception ex2)
                {
                    Result_Initialise_r.Ex = ex2;
                    return Result_Initialise_r;
                }
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "CBCompare: settings file", CLAGlobal.Instance.CB_Setting_DPNE, true, "");
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "CBCompare: result classification file", CLAGlobal.Instance.ResultClassification_DPNE, true, "");
            }
            catch (Exception ex)
            {
                Result_Initialise_r.Ex = ex;
                return Result_Initialise_r;
            }
            return Result_Initialise_r;
        } 
        #endregion


        #region XXProcess

        public VALSALOR.Tools.JF_Return_cls Result_XXProcess_r
        {
            get
            {
                return _Result_XXProcess_r;
            }
            set
            {
                _Result_XXProcess_r = value;
            }
        }
        #endregion
        

        #region NXCBExtractProcess used by SoQ

        /// <summary>
        /// Holds the outcome of the NX CB extract process.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls Result_NXCBExtractProcess_r
        {
            get
            {
                return _Result_NXCBExtractProcess_r;
            }
            set
            {
                _Result_NXCBExtractProcess_r = value;
            }
        }

        

        /// <summary>
        /// returns the Process DP
        /// </summary>
        public String NxCB_Process_DP(ref String NXCB_ResData_TP_p)
        {
            // Combines the job root with the given relative path. Formatting each part with "{0}"
            // turns a null into an empty string, so Path.Combine gets no null argument. If
            // NXCB_ResData_TP_p is rooted, Path.Combine returns it alone, without JobRoot_DP. The
            // ref parameter is only read, never assigned.
            return Path.Combine(String.Format("{0}", CLAGlobal.Instance.JobRoot_DP), String.Format("{0}", NXCB_ResData_TP_p));
        }

        #endregion
    }
}
