/*
 * Runs the command tool's main dispatch: MainExecute first calls Initialise and stops if it fails,
 * optionally runs the UpStruc result analysis, then switches on the sub-action parsed from the
 * command line and returns the result of the matching routine. Branches that work on the shared
 * job package copy CLAGlobal.Instance.JobData1ToProcess into a local, pass it by ref, and write it
 * back afterwards. ExcelDurationFileUpdate appends one timing row per object and category to a
 * "Durations" worksheet and keeps a measure count and running averages, retrying when the file is
 * busy. CBDurationGet turns two timestamps into seconds, and the constructor builds the per-run
 * result holders, the configuration settings and the archive organiser.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VALSALOR.Tools;
using VALSALOR.Tools.CLA;
using VALSALOR.PlmJobManager.JobServer;
using JobManager.CmdTools.Contracts;
using JobManagerResultSections;
using JobManager.CmdTools.Controller;
using Microsoft.VisualBasic.CompilerServices;
using System.Xml.Serialization;
using System.Linq.Expressions;

namespace JobManager.CmdTools.CBTools_2012_05
{
	public partial class Main_cls : ICmdTool
	{
        #region
        /// <summary>
        /// Loads the workbook or creates it with a header row, scans every row to find earlier
        /// measurements with the same ID and category, sums their durations, then writes a new row
        /// holding the current durations, the next measure number and the averages, and saves. On
        /// an IOException the whole method runs again from the start, reloading the file, so
        /// nothing from the failed attempt carries over.
        /// </summary>
        private void ExcelDurationFileUpdate(double entireDuration_p, double loadDuration_p, double updateDuration_p, double extractDuration_p, ref ObjectData_cls ObjectDataSetCur_Obj_p, int trysN_p = 0)
        {

            // An empty path only logs an error and returns, so no timing data is written when the
            // setting is missing.
            String excelResultFile = CBConfig_Settings_Obj.CBDurationToExcelFile_DPNE;

            // Check if configured
            if (String.IsNullOrEmpty(excelResultFile))
            {
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, "'CB Duration Excel File' is not configured in CB Config Settings. Please Check!!");
                return;
            }

            // Check Directory
            String Dir_DP = VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(CBConfig_Settings_Obj.CBDurationToExcelFile_DPNE);
            // A failure to create the directory is only logged. The method carries on, and the
            // later Save fails into one of the catch blocks below.
            if (!Directory.Exists(Dir_DP))
            {
                try { Directory.CreateDirectory(Dir_DP); }
                catch (Exception ex) { Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_ExToStr(VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex, String.Format("in ExcelDurationFileUpdate, err on creating dir: {0}", Dir_DP))); }
            }

            // Column positions shared by the header row and every data row. Existing files are
            // matched by position, not by header text, so changing an index misreads rows already
            // written.
            int indexID = 0;
            int indexCat = 1;
            int indexTimestamp = 2;
            int indexLoad = 3;
            int indexUpdate = 4;
            int indexExtract = 5;
            int indexEntireDur = 6;
            int indexMeasure = 7;
            int indexAverageLoad = 8;
            int indexAverageUpdate = 9;
            int indexAverageExtract = 10;
            int indexAverageEntireDur = 11; 

            // Header texts are written only when a new workbook is created. Existing files keep
            // whatever headers they already have.
            String columnNameID = "ID";
            String columnNameCategory = "Category";
            String columnNameTimestamp = "Timestamp";
            String columnNameLoad = "Load (sec)";
            String columnNameUpdate = "Update (sec)";
            String columnNameExtract = "Extract (sec)";
            String columnNameEntireDur = "Entire Duration (sec)";
            String columnNameMeasure = "Measure Number";
            String columnNameAverageLoad = "Average Load Duration (sec)";
            String columnNameAverageUpdate = "Average Update Duration (sec)";
            String columnNameAverageExtract = "Average Extract Duration (sec)";
            String columnNameAverageEntireDur = "Average Entire Duration (sec)";
            //----------------------------------
            String worksheetName = "Durations";
            // The timestamp is stored as formatted text in this pattern, not as a date cell.
            String dateTimeFormatStr = "dd.MM.yyyy HH:mm:ss";

            try
            {
                Infragistics.Documents.Excel.Workbook workbook;
                Infragistics.Documents.Excel.Worksheet worksheet;

                if (System.IO.File.Exists(excelResultFile))
                {
                    // An existing file is reused as is, and the worksheet is looked up by the same
                    // name it was created with.
                    workbook = Infragistics.Documents.Excel.Workbook.Load(excelResultFile);
                    worksheet = workbook.Worksheets[worksheetName];
                }
                else
                {
                    // A new file gets the Excel 2007 format and the header in row 0. The header
                    // row never matches the data filter because its ID cell holds the literal
                    // column name.
                    workbook = new Infragistics.Documents.Excel.Workbook(Infragistics.Documents.Excel.WorkbookFormat.Excel2007);
                    worksheet = workbook.Worksheets.Add(worksheetName);

                    worksheet.Rows[0].Cells[indexID].Value = columnNameID;
                    worksheet.Rows[0].Cells[indexCat].Value = columnNameCategory;
                    worksheet.Rows[0].Cells[indexTimestamp].Value = columnNameTimestamp;
                    worksheet.Rows[0].Cells[indexLoad].Value = columnNameLoad;
                    worksheet.Rows[0].Cells[indexUpdate].Value = columnNameUpdate;
                    worksheet.Rows[0].Cells[indexExtract].Value = columnNameExtract;
                    worksheet.Rows[0].Cells[indexEntireDur].Value = columnNameEntireDur;
                    worksheet.Rows[0].Cells[indexMeasure].Value = columnNameMeasure;
                    worksheet.Rows[0].Cells[indexAverageLoad].Value = columnNameAverageLoad;
                    worksheet.Rows[0].Cells[indexAverageUpdate].Value = columnNameAverageUpdate;
                    worksheet.Rows[0].Cells[indexAverageExtract].Value = columnNameAverageExtract;
                    worksheet.Rows[0].Cells[indexAverageEntireDur].Value = columnNameAverageEntireDur;
                }

                // Get Current JobsIdmIdm and Category
                String categoryCur = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessPacketName;
                // Drops the last two underscore-separated segments. For "A_B_C_D", the last "_" is
                // at 5, the search from 4 finds 3, and the result is "A_B". With fewer than two
                // underscores the index arithmetic raises ArgumentOutOfRangeException, which the
                // general catch logs.
                categoryCur = categoryCur.Substring(0, categoryCur.LastIndexOf("_", categoryCur.LastIndexOf("_") - 1));

                // Compared with the ID column through ToString and an exact, case-sensitive
                // Equals.
                String idCur = ObjectDataSetCur_Obj_p.ObjectCliNameForOutput;

                // Check if job idm category exists already
                Infragistics.Documents.Excel.WorksheetRow latestMeasureRow = null; // measure row with highest measureN+1
                // Incremented for each row the enumeration yields, matching or not, and then used
                // as the index where the new row is written.
                int indexRowNew = 0; // row to write data next
                Double sumLoad = 0;
                Double sumUpdate = 0;
                Double sumExtract = 0;
                Double sumEntireDur = 0;

                foreach (var row in worksheet.Rows)
                {
                    // A row counts only if every duration cell, the measure cell and the
                    // average-entire cell are filled, and both ID and category match exactly.
                    // Partly filled rows are ignored entirely.
                    if((row.Cells[indexID].Value != null) &&
                       (row.Cells[indexCat].Value != null) &&
                       (row.Cells[indexMeasure].Value != null) &&
                       (row.Cells[indexLoad].Value != null) &&
                       (row.Cells[indexUpdate].Value != null) &&
                       (row.Cells[indexExtract].Value != null) &&
                       (row.Cells[indexEntireDur].Value != null) &&
                       (row.Cells[indexAverageEntireDur].Value != null) &&
                       (row.Cells[indexID].Value.ToString().Equals(idCur) && // NX ID
                       (row.Cells[indexCat].Value.ToString().Equals(categoryCur)))) // Category
                    {
                        // Collect total Time
                        if (latestMeasureRow == null)
                        {
                            // The first matching row is taken without checking its measure number.
                            // If that cell is not an integer, the int.Parse calls below throw and
                            // the general catch logs it.
                            latestMeasureRow = row;

                            // Values are parsed with the current culture, which matches how the
                            // rounded doubles stored by this method render through ToString.
                            sumLoad += double.Parse(row.Cells[indexLoad].Value.ToString());
                            sumUpdate += double.Parse(row.Cells[indexUpdate].Value.ToString());
                            sumExtract += double.Parse(row.Cells[indexExtract].Value.ToString());
                            sumEntireDur += double.Parse(row.Cells[indexEntireDur].Value.ToString());
                            
                        }
                        else
                        {
                            int measureN = 0;

                            // Later matches contribute only if their measure number parses and is
                            // higher than the latest one seen so far. For rows in file order 1, 2,
                            // 3, all three are summed; for order 1, 3, 2, the row with 2 is
                            // skipped.
                            if (int.TryParse(row.Cells[indexMeasure].Value.ToString(), out measureN)){
                                if (measureN > int.Parse(latestMeasureRow.Cells[indexMeasure].Value.ToString()))
                                {
                                    latestMeasureRow = row;

                                    sumLoad += double.Parse(row.Cells[indexLoad].Value.ToString());
                                    sumUpdate += double.Parse(row.Cells[indexUpdate].Value.ToString());
                                    sumExtract += double.Parse(row.Cells[indexExtract].Value.ToString());
                                    sumEntireDur += double.Parse(row.Cells[indexEntireDur].Value.ToString());

                                }
                            }
                        }
                    }


                    indexRowNew++;
                }

                // Get Measure Number
                int measure = 1;
                // With no earlier match, this is measurement 1 and each average equals the current
                // duration.
                DateTime curTimestamp = DateTime.Now;
                Double averageLoad = loadDuration_p;
                Double averageUpdate = updateDuration_p;
                Double averageExtract = extractDuration_p;
                Double averageEntire = entireDuration_p;

                if (latestMeasureRow != null){
                    // The new measure is the highest stored one plus one, and each average divides
                    // by that count. For example, stored loads 2, 4 and 6 with measures 1 to 3
                    // plus a current 8 give measure 4 and average (12 + 8) / 4 = 5.
                    measure = int.Parse(latestMeasureRow.Cells[indexMeasure].Value.ToString()) + 1;

                    averageLoad = (sumLoad + loadDuration_p) / measure;
                    averageUpdate = (sumUpdate + updateDuration_p) / measure;
                    averageExtract = (sumExtract + extractDuration_p) / measure;
                    averageEntire = (sumEntireDur + entireDuration_p) / measure;
                }

                // write row
                worksheet.Rows[indexRowNew].Cells[indexID].Value = idCur;
                worksheet.Rows[indexRowNew].Cells[indexCat].Value = categoryCur;
                worksheet.Rows[indexRowNew].Cells[indexTimestamp].Value = curTimestamp.ToString(dateTimeFormatStr);
                // Durations and averages are rounded to three decimals when stored, so later sums
                // add up the rounded values.
                worksheet.Rows[indexRowNew].Cells[indexLoad].Value = Math.Round(loadDuration_p, 3);
                worksheet.Rows[indexRowNew].Cells[indexUpdate].Value = Math.Round(updateDuration_p, 3);
                worksheet.Rows[indexRowNew].Cells[indexExtract].Value = Math.Round(extractDuration_p, 3);
                worksheet.Rows[indexRowNew].Cells[indexEntireDur].Value = Math.Round(entireDuration_p, 3);
                worksheet.Rows[indexRowNew].Cells[indexMeasure].Value = measure;
                worksheet.Rows[indexRowNew].Cells[indexAverageLoad].Value = Math.Round(averageLoad, 3);
                worksheet.Rows[indexRowNew].Cells[indexAverageUpdate].Value = Math.Round(averageUpdate, 3);
                worksheet.Rows[indexRowNew].Cells[indexAverageExtract].Value = Math.Round(averageExtract, 3);
                worksheet.Rows[indexRowNew].Cells[indexAverageEntireDur].Value = Math.Round(averageEntire, 3);

                // Overwrites the file in place. If another process holds it open, the write fails
                // with an IOException and is handled by the retry below.
                workbook.Save(excelResultFile);
            }
            catch (System.IO.IOException ioex)
            {
                // Allows up to 15 retries, each after a 250 ms sleep, so 16 attempts in all and
                // about 3.75 s of waiting.
                if (trysN_p < 15)
                {
                    // Try again
                    System.Threading.Thread.Sleep(250);
                    // Recursive retry with the same arguments and an increased counter. Load, scan
                    // and row write are all repeated.
                    ExcelDurationFileUpdate(entireDuration_p, loadDuration_p, updateDuration_p, extractDuration_p, ref ObjectDataSetCur_Obj_p, trysN_p + 1);
                }
                else
                {
                    // After the last retry the error is only logged. The caller gets no signal
                    // that the row was not written.
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_ExToStr(VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ioex, String.Format("in ExcelDurationFileUpdate on reading/creating excel file: {0}", excelResultFile)));
                }
            }
            catch (Exception ex)
            {
                // Any other exception, including parse failures and bad category names, is logged
                // once and not retried.
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_ExToStr(VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex, String.Format("in ExcelDurationFileUpdate on reading/creating excel file: {0}", excelResultFile)));
            }
        }
        #endregion

        /// <summary>
        /// Returns the seconds from start to end as a fractional double. For example, 10:00:00 to
        /// 10:01:30.5 gives 90.5, and an end before the start gives a negative value. The key is
        /// used only in the log message; if an exception is caught, the result stays 0.
        /// </summary>
        private double CBDurationGet(DateTime StartDateTime_p, DateTime EndDateTime_p, String durrationKey_p)
		{
			double entireDuration = 0;

			try
			{
				TimeSpan entireDuration_ts = EndDateTime_p.Subtract(StartDateTime_p);
				entireDuration = entireDuration_ts.TotalSeconds;
			}
			catch (Exception ex)
			{
				Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, "Exception in 'CBDurrationGet' function for " + durrationKey_p + "!");
				Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, ex.Message);
			}

			return entireDuration;
		}

		/// <summary>
		/// Also handed to the CheckBox Tools_cls in the Compair2XmlFiles branch.
		/// </summary>
		public string VersionStamp
		{
			get
			{
				return CBTools_2012_05_Main_VersionStamp.VersionStampStatic;
			}
		}

		public string CmdToolName
		{
			get
			{
				// Fixed tool name, independent of the configuration.
				return "CBTools_2012_05";
			}
		}
		/// <summary>
		/// Exposes the argument object stored by the constructor, so it holds only the values that
		/// were passed in at construction.
		/// </summary>
		public VALSALOR.Tools.CLA.CLA_Base_cls LocalCLAs
		{
			get
			{
				return CLAs_Obj;
			}
		}

		// ------ M A I N ------------------
		public Main_cls(JobManager.CmdTools.CBTools_2012_05.CLAs_cls CLAs_Obj_p, JobManager.CmdTools.Contracts.ICLAGlobal CLAGlobal_Obj_p)
		{
			//  -- new 2:-CBCompair_XxProcess_PartHist-------------------------
			Result_CBCompairProcess_r = new VALSALOR.Tools.JF_Return_cls();

			//  -- old 0:-CBXmlAnalyseToFile-----------------------------------
			Result_CBxmlAnlayseAndMoveToCBArchiv_r = new VALSALOR.Tools.JF_Return_cls();

			//  -- new 0:-XxProcess---------------------------------------
			Result_LogFileAnalyse_r = new VALSALOR.Tools.JF_Return_cls();

            //  -- old 4:-CBAnalysePartList------------------------------------
            Result_NXCBPara_partListGen_r = new VALSALOR.Tools.JF_Return_cls();

			//  -- old 5:-CBPartHistADAControll--------------------------------
			Result_PartHistoryCheck_r = new VALSALOR.Tools.JF_Return_cls();

			//  -- old 8:-CBUpStrucResultAnalyse-------------------------
			Result_CBUpStrucResultAnalyse_Process_r = new VALSALOR.Tools.JF_Return_cls();

            //  -- old all Subactions:-----------------------------------------
            Result_Initialise_r = new VALSALOR.Tools.JF_Return_cls();
            // Reset here; the flag is only reset in the code shown.
            Initialise_Done = false;


			//  -- old 4:-CBXmlAnalyseToFile
			Result_XXProcess_r = new VALSALOR.Tools.JF_Return_cls();

			//  -- Components
			Result_NXCBExtractProcess_r = new VALSALOR.Tools.JF_Return_cls();
            // A fresh settings object per instance. ExcelDurationFileUpdate reads the duration
            // file path from it, and the XML compare passes it on.
            CBConfig_Settings_Obj = new CheckBoxConfigSettings.CBConfig_Settings_cls();



			// A fixed sample of twelve part history entries, ordered newest first with sequence
			// numbers 12 down to 1.
			partHistoryMetric = new List<JobManager.CmdTools.CheckBox.Data_cls.PartHeader_cls.PartHistoryItem_cls> {
				(new JobManager.CmdTools.CheckBox.Data_cls.PartHeader_cls.PartHistoryItem_cls("12 31 Jul 2014 11:09 NT x64 usera NX 8.5.3.3 (NX Manager refile)")),
				(new JobManager.CmdTools.CheckBox.Data_cls.PartHeader_cls.PartHistoryItem_cls("11 13 Nov 2011 00:09 NT x64 userb NX 7.5.4.4 (NX Manager refile)")),
				(new JobManager.CmdTools.CheckBox.Data_cls.PartHeader_cls.PartHistoryItem_cls("10 25 Okt 2007 12:02 NT Intel userc NX 4.0.3.3")),
				(new JobManager.CmdTools.CheckBox.Data_cls.PartHeader_cls.PartHistoryItem_cls("9 13 Aug 2007 17:17 NT Intel userc NX 4.0.3.3")),
				(new JobManager.CmdTools.CheckBox.Data_cls.PartHeader_cls.PartHistoryItem_cls("8 13 Aug 2007 17:10 NT Intel userc NX 4.0.3.3")),
				(new JobManager.CmdTools.CheckBox.Data_cls.PartHeader_cls.PartHistoryItem_cls("7 13 Aug 2007 15:59 NT Intel userc NX 4.0.3.3")),
				(new JobManager.CmdTools.CheckBox.Data_cls.PartHeader_cls.PartHistoryItem_cls("6 13 Aug 2007 15:55 NT Intel userc NX 4.0.3.3")),
				(new JobManager.CmdTools.CheckBox.Data_cls.PartHeader_cls.PartHistoryItem_cls("5 13 Aug 2007 15:52 NT Intel userc NX 4.0.3.3")),
				(new JobManager.CmdTools.CheckBox.Data_cls.PartHeader_cls.PartHistoryItem_cls("4 07 Aug 2007 17:54 NT Intel userc NX 4.0.3.3")),
				(new JobManager.CmdTools.CheckBox.Data_cls.PartHeader_cls.PartHistoryItem_cls("3 07 Aug 2007 16:47 NT Intel userc NX 4.0.3.3")),
				(new JobManager.CmdTools.CheckBox.Data_cls.PartHeader_cls.PartHistoryItem_cls("2 12 Jul 2007 11:59 NT Intel userc NX 4.0.3.3")),
				(new JobManager.CmdTools.CheckBox.Data_cls.PartHeader_cls.PartHistoryItem_cls("1 22 Nov 2006 08:40 NT Intel ideasadm NX 4.0.2.2"))
			};

			// -- Parameter übergeben
			//-------------------------
			reverseList = true;
			// Must be set before MainExecute runs, because every branch reads its parameters from
			// this object.
			this.CLAs_Obj = CLAs_Obj_p;

			// CBArchivOrg
			CBDataArchivOrg_Obj = new CBDataArchivOrg_cls(CLAGlobal.Instance);
		}

		/// <summary>
		/// Returns the Initialise result on failure or for an unknown sub-action, and otherwise
		/// returns the result of exactly one branch, since every case ends in a return.
		/// </summary>
		public VALSALOR.Tools.JF_Return_cls MainExecute()
		{
			VALSALOR.Tools.JF_Return_cls result;
			JobDataObjectsPackage_cls jobData1ToProcess;
			ObjectData_cls objectDataSetCur;

			//  ------------------------------
			//  -- Check and Prepare---------
			//  ------------------------------
			result = Initialise();
			// Stops on the first preparation failure. Every branch below can therefore start from
			// a result that reports success.
			if (!result.ResultIsEverythingOk)
			{
				return result;
			}


			// Runs before the sub-action switch whenever the flag is set, whichever sub-action was
			// chosen.
			if ((CLAs_Obj.CBUpStruc_ResultAnalyse == true))
			{
				//  ------------------------------
				//  -- UpStruc - Extract Norminal.
				//  ------------------------------
				CBUpStruc_ResultAnalyse();
			}


			// Every case returns directly, so no sub-actions are combined in one call.
			switch (CLAs_Obj.SubAction_Enum)
			{
				case CLAs_cls.SubAction_Enums.CBExtractInputListGen:
					//  ----------------------------------------
					//  -- 4. generate native Input List for CB
					//	REMARK:-NXCBListGenARIS.xml Can Not be produced any longer
					//  ----------------------------------------
					jobData1ToProcess = CLAGlobal.Instance.JobData1ToProcess;
					// A null current object is passed by ref. The job package is written back so
					// that changes made by the callee, including a replaced instance, reach the
					// shared singleton.
					objectDataSetCur = null;
					result = NXCBInputListGen(ref jobData1ToProcess, ref objectDataSetCur, CLAs_Obj.NXNativParts_DP);
					CLAGlobal.Instance.JobData1ToProcess = jobData1ToProcess;
					return result;
				case CLAs_cls.SubAction_Enums.CBMoveCBFilesToCBArchiv:

					//  ------------------------------
					//  -- 9. scan XmlFilesAndMove:
					//  --	CGM2TIF (laut Definition im xml file)
					//  ------------------------------
					if (!System.IO.File.Exists(CLAGlobal.Instance.CBPara_result)) {
						// The else-if chain records only the first failed precondition in result
						// and does not return. The archive call below still runs, and these
						// messages are appended to its result.
						result.ErrMsg = string.Format("File for parameter -CBPara_result do not exist. Please check: 1:'If CBProcess did run' 2:'Value of parameter -CBPara_result' .");
						result.ResultMsgAdd(String.Format("Parameter: -CBPara_result [{0}]", CLAGlobal.Instance.CBPara_result), "\r\n");
					}
					else if ((string.Compare(CLAs_Obj.CBPara_ExtractCGM_toDir, "", false) != 0 && !System.IO.Directory.Exists(CLAs_Obj.CBPara_ExtractCGM_toDir))) {
						// An empty CGM target directory is allowed. Only a non-empty path that
						// does not exist is rejected.
						result.ErrMsg = string.Format("Directory for parameter -CBPara_ExtractCGM_toDir do not exist. Please check value of parameter.");
						result.ResultMsgAdd(string.Format("."), "\r\n");
						result.ResultMsgAdd(string.Format("Parameter: -CBPara_ExtractCGM_toDir [{0}]", CLAs_Obj.CBPara_ExtractCGM_toDir), "\r\n");
					}
					//Auslagerung des erstellens der benötigten Verzeichnisse
					else if ((string.Compare(CLAGlobal.Instance.JobMgrDataOrg_Root_DP, "", false) != 0 && !System.IO.Directory.Exists(CLAGlobal.Instance.JobMgrDataOrg_Root_DP) && !VALSALOR.Tools.JF_ToolsFile.DirCreate(CLAGlobal.Instance.JobMgrDataOrg_Root_DP).ResultIsEverythingOk))
					{
						// Reached only when the root is non-empty, missing, and DirCreate reports
						// failure. Because && short-circuits, creation is attempted only for a
						// directory that is missing.
						result.ErrMsg = string.Format("Directory for parameter -JobMgrDataOrg_Root_DP can not create dir. Please check reason.");
						result.ResultMsgAdd(string.Format("."), "\r\n");
						result.ResultMsgAdd(string.Format("Parameter: -CBDataOrg_RootDir_dp was passed"), "\r\n");
						result.ResultMsgAdd(string.Format("#Debug...: -CBDataOrg_RootDir_dp [{0}]", CLAGlobal.Instance.JobMgrDataOrg_Root_DP), "\r\n");
					}
					// CB Standard Archiv
					else if ((string.Compare(CLAs_Obj.CBDataOrg_RootDirBackup_DP, "", false) != 0 && !CLAs_Obj.CBDataOrg_RootDirBackup_DP.ToUpper().StartsWith("KEY:") && !System.IO.Directory.Exists(CLAs_Obj.CBDataOrg_RootDirBackup_DP) && !VALSALOR.Tools.JF_ToolsFile.DirCreate(CLAs_Obj.CBDataOrg_RootDirBackup_DP).ResultIsEverythingOk))
					{
						// Backup roots starting with "KEY:", in any letter case, skip the
						// existence check and directory creation.
						result.ErrMsg = string.Format("Directory for parameter -CBDataOrg_RootDirBackup_dp can not create dir. Please check reason.");
						result.ResultMsgAdd(string.Format("."), "\r\n");
						result.ResultMsgAdd(string.Format("Parameter: -CBDataOrg_RootDirBackup_dp was passed"), "\r\n");
						result.ResultMsgAdd(string.Format("#Debug...: -CBDataOrg_RootDirBackup_dp [{0}]", CLAGlobal.Instance.JobMgrDataOrg_Root_DP), "\r\n");
					}

					//  -- Give Result back
					VALSALOR.Tools.JF_Return_cls Result_CBxmlAnlayseAndMoveToCBArchive_r = new VALSALOR.Tools.JF_Return_cls();
					List<JobManager.CmdTools.CBTools.CB_Result_cls> cbResults = null;
					// Called with null inputs and a null result list passed by ref, so the
					// archiving routine works from its own state and the global settings.
					Result_CBxmlAnlayseAndMoveToCBArchive_r = CBxmlAnlayseAndMoveToCBArchiv(null, true, ref cbResults, null);

					// Validation messages from above are appended to the archive result, and its
					// error flag is taken over, so both kinds of failure reach the caller.
					if (!result.ResultIsEverythingOk)
					{
						Result_CBxmlAnlayseAndMoveToCBArchive_r.ResultMsgAdd(result.ErrMsg, "\r\n");
						Result_CBxmlAnlayseAndMoveToCBArchive_r.ResultMsgAdd(result.ResultMsg, "\r\n");
						Result_CBxmlAnlayseAndMoveToCBArchive_r.ErrUp = result.ErrUp;
					}
					result = Result_CBxmlAnlayseAndMoveToCBArchive_r;
					return result;

				case CLAs_cls.SubAction_Enums.CBDataOrg_CGMToCGMStore_Custom01:

					//  ------------------------------
					//  -- Custom01
					//  -- 9a. scan xmlFilesAndMove:
					//  --	CGM Files auf File Archive legen (ohne TIF Generierung)
					//  ------------------------------
					VALSALOR.Tools.JF_Return_cls Result_CBDataOrg_CGMToTifofPdf_FileResultToCBArchiv_Custom01;
					// Has no input checks of its own. It relies on the state set up by Initialise.
					Result_CBDataOrg_CGMToTifofPdf_FileResultToCBArchiv_Custom01 = CBDataOrg_CGMToCGMStore_Custom01();

					if (!result.ResultIsEverythingOk)
					{
						Result_CBDataOrg_CGMToTifofPdf_FileResultToCBArchiv_Custom01.ResultMsgAdd(result.ErrMsg, "\r\n");
						Result_CBDataOrg_CGMToTifofPdf_FileResultToCBArchiv_Custom01.ResultMsgAdd(result.ResultMsg, "\r\n");
						Result_CBDataOrg_CGMToTifofPdf_FileResultToCBArchiv_Custom01.ErrUp = result.ErrUp;
					}
					result = Result_CBDataOrg_CGMToTifofPdf_FileResultToCBArchiv_Custom01;
					return result;
				case CLAs_cls.SubAction_Enums.CBCompair_Custom03:

					//  ------------------------------
					//  -- Custom03
					//  -- compare part history
					//  ------------------------------
					result = CBCompairPartHistory_Costum03();
					return result;

				case CLAs_cls.SubAction_Enums.CBDataOrg_CGMToTifOrPdf_FileToFileArchiv_Custom01:

					//  ------------------------------
					//  -- 10. scan CGM2TIF-Files --> TIF-Files nach all2ARIS schieben, delete CGM
					//  ------------------------------
					VALSALOR.Tools.JF_Return_cls Result_CBDataOrg_CGMToTifofPdf_FileResultToFileArchiv_Custom01;
					Result_CBDataOrg_CGMToTifofPdf_FileResultToFileArchiv_Custom01 = CBDataOrg_CGMToTifofPdf_FileResultToFileArchiv_Custom01();


					if (!result.ResultIsEverythingOk)
					{
						Result_CBDataOrg_CGMToTifofPdf_FileResultToFileArchiv_Custom01.ResultMsgAdd(result.ErrMsg, "\r\n");
						Result_CBDataOrg_CGMToTifofPdf_FileResultToFileArchiv_Custom01.ResultMsgAdd(result.ResultMsg, "\r\n");
						Result_CBDataOrg_CGMToTifofPdf_FileResultToFileArchiv_Custom01.ErrUp = result.ErrUp;
					}

					result = Result_CBDataOrg_CGMToTifofPdf_FileResultToFileArchiv_Custom01;
					return result;
				case CLAs_cls.SubAction_Enums.CBResultGen:

					//  ------------------------------
					//  -- generate arbitrary result
					//	-- über die Parameter -CBExtrName1 oder -CBExtrName2 werden die AI Seitig
					//	-- vordefinierten Extraktionen
					//	-- spezifiziert
					//  ------------------------------
					jobData1ToProcess = CLAGlobal.Instance.JobData1ToProcess;
					// The two extraction names come straight from the command line, and the job
					// package makes the same ref round trip through the singleton as the input
					// list branch.
					result = CBCompair_ResultAnalyse(CLAs_Obj.CBExtrName1, CLAs_Obj.CBExtrName2, ref jobData1ToProcess, null, true);
					CLAGlobal.Instance.JobData1ToProcess = jobData1ToProcess;
					return result;
				
				case CLAs_cls.SubAction_Enums.CBGeomComp_Custom02:

					//  ------------------------------
					//  -- Custom02
					//  -- generate KBAIE18GeomCompairOutput Result for Harmony
					//  ------------------------------
					result = CBGeoCompair_ResultAnalyse_ZENRAVIA(CLAs_Obj.CBExtrName1, CLAs_Obj.CBExtrName2);
					return result;
				case CLAs_cls.SubAction_Enums.CBResultGenTIF:

					//  -----------------------
					//  -- generate tif pictures
					//  -----------------------
					if ((string.Compare(CLAGlobal.Instance.JobMgrDataOrg_Root_DP, "", false) != 0 && !System.IO.Directory.Exists(CLAGlobal.Instance.JobMgrDataOrg_Root_DP) && !VALSALOR.Tools.JF_ToolsFile.DirCreate(CLAGlobal.Instance.JobMgrDataOrg_Root_DP).ResultIsEverythingOk))
					{
						// Unlike the archive branch, each check in this branch returns as soon as
						// it fails.
						result.ErrMsg = string.Format("Directory for passed parameter -CBDataOrg_RootDir_dp can not create dir. Please check reason.");
						result.ResultMsgAdd(string.Format("."), "\r\n");
						result.ResultMsgAdd(string.Format("Parameter: -CBDataOrg_RootDir_dp was passed"), "\r\n");
						result.ResultMsgAdd(string.Format("#Debug...: -CBDataOrg_RootDir_dp [{0}]", CLAGlobal.Instance.JobMgrDataOrg_Root_DP), "\r\n");
						return result;
					}

					//  -- Check CLA
					if ((string.Compare(CLAs_Obj.ImageMagick_DP, "", false) == 0)) {
						// Only emptiness is checked; the path itself is not verified here.
						result.ErrMsg = string.Format("the required parameter -ImageMagick_DP was not passed.");
						return result;
					}

					// Logs the part-list parameter next to the job root to help trace the failing
					// setup.
					if ((!System.IO.Directory.Exists(CLAGlobal.Instance.JobRoot_DP))) {
						result.ErrMsg = string.Format("Directory '-JobRoot_DP' do not exist. Please check value of parameter.");
						result.ResultMsgAdd(string.Format("."), "\r\n");
						result.ResultMsgAdd(String.Format("#Debug: -CBPara_partListGen:[{0}]", CLAs_Obj.CBPara_partListGen), "\r\n");
						result.ResultMsgAdd(String.Format("#Debug: -JobRoot_DP........:[{0}]", CLAGlobal.Instance.JobRoot_DP), "\r\n");
						return result;
					}



					//Multi Compair Run for  CBTifGen ----------------------
					if ((string.Compare(CLAs_Obj.CBRunsToCompare, "", false) != 0))
					{

						// When a list of runs to compare is given, that path is taken and the two
						// extraction names are not required.
						result = CBTifGen_WithPara_CBRunsToCompar();

					}
					//------------------------------------------------------
					else
					{
						// CLA Extractions
						if ((string.Compare(CLAs_Obj.CBExtrName1, "", false) == 0)) {
							// Both extraction names are mandatory for the single-run TIF path.
							result.ErrMsg = string.Format("the required parameter -CBExtrName1 was not passed.");
							return result;
						}

						if ((string.Compare(CLAs_Obj.CBExtrName2, "", false) == 0)) {
							result.ErrMsg = string.Format("the required parameter -CBExtrName2 was not passed.");
							return result;
						}

						result = CBTifGen_for_JobData1ToProcess(CLAs_Obj.CBExtrName1, CLAs_Obj.CBExtrName2);

					}

					
					return result;
				
				case CLAs_cls.SubAction_Enums.Compair2XmlFiles:

					//  -----------------------
					//  -- Compair 2 XmlFiles
					//  -----------------------
					if ((string.Compare(CLAGlobal.Instance.InFile1, "", false) == 0 | (string.Compare(System.IO.Path.GetExtension(CLAGlobal.Instance.InFile1).ToUpper(), ".xml".ToUpper(), false) != 0))) {
						// The non-short-circuit | evaluates the extension test even for an empty
						// name, and Path.GetExtension returns "" in that case. The ToUpper on both
						// sides makes ".XML" and ".xml" equal.
						result.ErrMsg = string.Format("Please check 'InFile1' ! It must be a valid CB xml file");
						return result;
					}

					if ((string.Compare(CLAGlobal.Instance.InFile2, "", false) == 0 | (string.Compare(System.IO.Path.GetExtension(CLAGlobal.Instance.InFile2).ToUpper(), ".xml".ToUpper(), false) != 0))) {
						result.ErrMsg = string.Format("Please check 'InFile2' ! It must be a valid CB xml file");
						return result;
					}
					else
					{

						JobManager.CmdTools.CheckBox.CBReportSettings_cls cBReportSettings_cls = new JobManager.CmdTools.CheckBox.CBReportSettings_cls();
						var cBTools = new JobManager.CmdTools.CheckBox.Tools_cls(CLAGlobal.Instance.CB_Setting_DPNE, cBReportSettings_cls, this.VersionStamp);

						// Puts the file named after the first extraction into InFile1. For InFile1
						// "part_B.xml", InFile2 "part_A.xml", CBExtrName1 "A" and CBExtrName2 "B",
						// the first swap yields part_A and part_B, and the second test no longer
						// matches. The swaps are written into the global singleton.
						if (!string.IsNullOrEmpty(CLAs_Obj.CBExtrName2) && System.IO.Path.GetFileNameWithoutExtension(CLAGlobal.Instance.InFile1).EndsWith(CLAs_Obj.CBExtrName2))
						{
							string tempFile = CLAGlobal.Instance.InFile1;
							CLAGlobal.Instance.InFile1 = CLAGlobal.Instance.InFile2;
							CLAGlobal.Instance.InFile2 = tempFile;
						}

						if (!string.IsNullOrEmpty(CLAs_Obj.CBExtrName1) && System.IO.Path.GetFileNameWithoutExtension(CLAGlobal.Instance.InFile2).EndsWith(CLAs_Obj.CBExtrName1))
						{
							string tempFile = CLAGlobal.Instance.InFile2;
							CLAGlobal.Instance.InFile2 = CLAGlobal.Instance.InFile1;
							CLAGlobal.Instance.InFile1 = tempFile;
						}

						// 3. Do it
						string xmlExtractOne = (CLAGlobal.Instance.InFile1);
						string xmlExtractTwo = (CLAGlobal.Instance.InFile2);
						// A local that hides the instance field of the same name, so this compare
						// always runs with true.
						bool reverseList = true;
						CheckBoxDataCollection_cls lDataStorage = null;

                        // Only the execution return nested in the compare result is kept. The data
                        // collection filled through ref is discarded.
                        result = cBTools.Compair(xmlExtractOne, xmlExtractTwo, reverseList, ref lDataStorage, CBConfig_Settings_Obj).EntireResultData.ExecutionReturn;


						return result;
					}
				

				case CLAs_cls.SubAction_Enums.Debug:

					//  -----------------------
					//  -- Debug test
					//  -----------------------
					JobManager.CmdTools.CheckBox.Tools_cls cBTools4 = new JobManager.CmdTools.CheckBox.Tools_cls(CLAGlobal.Instance.CB_Setting_DPNE);
					JobManager.CmdTools.CheckBox.Data_cls cBTsstDataModel = new JobManager.CmdTools.CheckBox.Data_cls();
					result = cBTools4.Debug_test();


					return result;
				case CLAs_cls.SubAction_Enums.CBExtractExecute:

					// A fresh result section for each run, handed to the extract run together with
					// the shared job package and a null current object.
					JobManagerResultSections.ResultSec_cls ResultSec_Extract_obj = new ResultSec_cls();
					jobData1ToProcess = CLAGlobal.Instance.JobData1ToProcess;
					objectDataSetCur = null;
					result = NxCheckBoxExtractRun(ref jobData1ToProcess, ref objectDataSetCur, ResultSec_Extract_obj);
					CLAGlobal.Instance.JobData1ToProcess = jobData1ToProcess;
					return result;

				default:
					// Unknown sub-actions return the successful Initialise result without doing
					// anything else.
					return result;

			}

		} //  end  MainExecute

}

} // end  namespace
