/*
 * Turns watch-file results into result codes, messages, warning flags and database rows for every
 * DS object of a job. Run picks the job package, sorts its objects into DS and IR lists, and for
 * each DS builds a LOTAR_2014_02_01_Cadiq_cls. It parses that object's compare and capture watch
 * files through CadiqWatchFileToJobManagerResultParse, sets ProcessData_Obj by whether each file
 * is missing, empty, failed or finished, and writes rows through one LotarResultsToTableV1_cls per
 * DS. The static AnalyzedIRsCapturePrtList limits capture evaluation to once per item revision.
 * Afterwards, DS results are copied to matching non-DS objects, work files are deleted outside
 * test mode, states are stamped and the package is written back.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Linq;
using System.Data.SqlClient;
using NameMapping = VALSALOR.PlmJobManager.JobServer.NameMapping;
namespace JobManager.CmdTools
{
	/// <summary>
	/// Holds the parsed options and the shared job context from the constructor; all per-DS state
	/// lives in Run's locals except JobPerfStopwatches_obj, which is replaced for each DS and so
	/// only holds the last DS's timings once Run returns.
	/// </summary>
	public class LOTAR_2014_02_01_CadiqLogEval
	{

		// ********************************
		// ***    Variables for     Start ***
		// ********************************
		private JobManager.CmdTools.LongTermArchivement_2014_02.CLAs_cls CLAs_Obj;

		/// <summary>
		/// Job context: Run reads JobData2Result, JobData1ToProcess and JobMgrDataOrg_Root_DP from
		/// it, stores the evaluated package back into JobData1ToProcess and returns what its
		/// JobData2Result_Write returns.
		/// </summary>
		private JobManager.CmdTools.Contracts.ICLAGlobal CLAGlobal_Obj;

		//JobPerf stopwatches. Each algo of the source code is measured for its performance
		private VALSALOR.Tools.JF_Stopwatchs_cls JobPerfStopwatches_obj;

		//Print header sa column header
		public bool printHeader;

		/// <summary>
		/// Item-revision keys (ItemNameRev) whose capture_prt results were already evaluated. Being
		/// static, it is shared by all instances and kept across Run calls, and nothing in this
		/// class removes entries, so a key added during one Run also suppresses capture evaluation
		/// for that revision in later Runs within the same process.
		/// </summary>
		static List<string> AnalyzedIRsCapturePrtList = new List<string>();
		// ********************************
		// ***    Variables for     End   ***
		// ********************************

		// ********************************
		// ***          CTOR        Start ***
		// ********************************
		public LOTAR_2014_02_01_CadiqLogEval(ref JobManager.CmdTools.LongTermArchivement_2014_02.CLAs_cls CLAs_Obj_p, ref JobManager.CmdTools.Contracts.ICLAGlobal CLAGlobal_Obj_p)
		{
			//Init Variables
			printHeader = false;

			// The ref parameters are only read; the fields keep the object references, so later
			// reassignment of the caller's variables is not seen here, while changes made to the
			// objects themselves are.
			CLAs_Obj = CLAs_Obj_p;

			CLAGlobal_Obj = CLAGlobal_Obj_p;
		}
		// ********************************
		// ***          CTOR        End   ***
		// ********************************

		// ********************************
		// ***          METHODS     Start ***
		// ********************************
		public VALSALOR.Tools.JF_Return_cls Run()
		{
			//Which dataset was given? JobData1ToProcess? JobData2Result?
			//set relevant dataset
			VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls JobData_Obj;

			// JobData2Result is used when it already holds at least one object, otherwise
			// JobData1ToProcess. The flag records the second case so that each DS's old code and
			// message are cleared before evaluation; e.g. an empty JobData2Result means every DS
			// of JobData1ToProcess starts from code "0" and an empty message.
			bool useResFrmJobData1ToProcess = false;
            if (CLAGlobal_Obj.JobData2Result.ObjectDataSet_Obj.Count > 0)
            {
                JobData_Obj = CLAGlobal_Obj.JobData2Result;
            }
            else
            {
                JobData_Obj = CLAGlobal_Obj.JobData1ToProcess;
                useResFrmJobData1ToProcess = true;
            }

			//DS is dataset group1
			//IR dataset is type ItemRev. In dataset group1 for each IR group1, if available there is an DS (iges or jt). In
			//both lists are identical entries of IRs. If neither iges nor jt is available, list DSs is empty.
			List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls> DSs = new List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls>();
            List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls> IRs = new List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls>();
            List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls> PRTs = new List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls>();

			// Objects are sorted by exact, case-sensitive ObjectClass matches on "DS", "IR" and
			// "I"; objects of any other class land in no list but still get results in the
			// copy-back loop and are stamped in the final state loop.
			foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls oneObjData_obj_it in JobData_Obj.ObjectDataSet_Obj.Values)
			{
				//Distinguish objects of JobData_Obj into 2 lists (only distinguish, no processing)
                if (oneObjData_obj_it.ObjectClass.Equals("DS"))
                {
                    //Collect objects of list DS
                    DSs.Add(oneObjData_obj_it);
                }
                else if (oneObjData_obj_it.ObjectClass.Equals("IR"))
                {
                    //Collect objects of list IR
                    IRs.Add(oneObjData_obj_it);
                }
                else if (oneObjData_obj_it.ObjectClass.Equals("I"))
                {
                    //Collect objects of list PRTs
                    PRTs.Add(oneObjData_obj_it);
                }
			}

			//Connect to Db
			System.Data.SqlClient.SqlConnection dbConn = new System.Data.SqlClient.SqlConnection();
            // The password value is handed to the process-result id lookup and to every
            // LotarResultsToTableV1_cls built below. The connection string comes from the global
            // SQLConnectionString when it is non-empty, otherwise from MyAppl_DBConnectionString
            // in the server settings; one connection object serves every DS and is closed once
            // after the loop.
            string dbPassPl = CLAGlobal.Instance.JobMgr_Settings_Obj.ServerSettings.MSSQL_DB_Password_Plaintext;
            if (!CLAGlobal.Instance.SQLConnectionString.Equals(""))
            {
                dbConn.ConnectionString = CLAGlobal.Instance.SQLConnectionString;
            }
            else
            {
                dbConn.ConnectionString = CLAGlobal.Instance.JobMgr_Settings_Obj.ServerSettings.MyAppl_DBConnectionString;
            }

			//Process all DSs by iterating list using loop
			foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls oneDS_obj_it in DSs)
			{
				// Copied into a local because a foreach variable can't be passed by ref; the Cadiq
				// object, the write helpers and InsertDataIntoTable all receive this same object,
				// and their changes to its ProcessData_Obj are what the copy-back loop later
				// spreads to the IR.
				VALSALOR.PlmJobManager.JobServer.ObjectData_cls oneDSObjectData_obj_it = oneDS_obj_it;

				// A fresh stopwatch set for each DS; it is passed by ref into the Cadiq object,
				// and the ResultsPrint output at the end of the iteration therefore only covers
				// this DS.
				JobPerfStopwatches_obj = new VALSALOR.Tools.JF_Stopwatchs_cls("");

				//As opposed to script there is only one pass needed for general init
				JobPerfStopwatches_obj.ResetToDefaultValue();

                // The IR with the same ItemNameRev is looked up and the first match wins. When
                // none matches, a new empty ObjectData_cls is used, and its Objects_tbl_ID and
                // ObjectPuid go into every database row written for this DS.
                VALSALOR.PlmJobManager.JobServer.ObjectData_cls IRObjectData_obj = new VALSALOR.PlmJobManager.JobServer.ObjectData_cls();
				foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls oneIR_obj in IRs)
				{
                    if (oneIR_obj.ObjectIr.ItemNameRev.Equals(oneDSObjectData_obj_it.ObjectIr.ItemNameRev))
					{
                        IRObjectData_obj = oneIR_obj;
						break;
					}
				}

                // Only when JobData1ToProcess is evaluated are earlier results discarded; with
                // JobData2Result the existing code and message are kept and the tags below are
                // appended to them.
                if (useResFrmJobData1ToProcess)
                {
                   oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode = "0";
                   oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultMsg = "";
                }

                // With CustomErrResultCodeBit set, the incoming code is saved as an integer and
                // the working code is reset to "0", so the evaluation builds a fresh code that is
                // merged with the saved value at the end of the iteration. TryParse leaves 0 for
                // non-numeric text, so "201,102" is saved as 0; after the JobData1ToProcess reset
                // the saved value is always 0.
                int intCustomErrResultCodeBit = 0;

                if (CLAs_Obj.CustomErrResultCodeBit != 0)
                {
                    int.TryParse(oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode, out intCustomErrResultCodeBit);
                    oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode = "0";
                }

                //Create Cadiq watch file objects
                LOTAR_2014_02_01_Cadiq_cls Cadiq_obj = new LOTAR_2014_02_01_Cadiq_cls(CLAs_Obj.CadiqJobFolder, ref oneDSObjectData_obj_it,ref JobPerfStopwatches_obj);

				//Create and collect watch file resuls in this object
				CadiqResultForJobManager_cls CayidqWatchFileResult_obj = new CadiqResultForJobManager_cls();

                //Parse results from cadiq checkers
				VALSALOR.Tools.JF_Stopwatch_cls stepResultStopwatch_obj = JobPerfStopwatches_obj.AddNewStopWatch("Get Step Results for JobManager");
				// Each of the three parses runs only for its case; otherwise its result stays
				// null, and every later read of stepResultParse_obj sits behind the same
				// STEP/StepAssemblyFile type test.
				CadiqResultForJobManager_cls stepResultParse_obj = null;

				stepResultStopwatch_obj.Start(true);
				// ObjectType is compared with the enum member names as strings, so the match is
				// exact and case-sensitive.
				if (oneDSObjectData_obj_it.ObjectType == NameMapping.UgDataSetTypeNamesTc_Enum.STEP.ToString() || oneDSObjectData_obj_it.ObjectType == NameMapping.UgDataSetTypeNamesTc_Enum.StepAssemblyFile.ToString())
				{
					stepResultParse_obj = this.CadiqWatchFileToJobManagerResultParse(Cadiq_obj.CadiqWatchFile_compare_stp, CadIQWatchFileType.StepCompare);
				}
				stepResultStopwatch_obj.Stop();

				VALSALOR.Tools.JF_Stopwatch_cls jtResultStopwatch_obj = JobPerfStopwatches_obj.AddNewStopWatch("Get JT Results for JobManager");
				CadiqResultForJobManager_cls jtResultParse_obj = null;

				jtResultStopwatch_obj.Start(true);
				// Same pattern for DirectModel and DirectModelAssembly datasets, which use the JT
				// compare watch file.
				if (oneDSObjectData_obj_it.ObjectType == NameMapping.UgDataSetTypeNamesTc_Enum.DirectModel.ToString() || oneDSObjectData_obj_it.ObjectType == NameMapping.UgDataSetTypeNamesTc_Enum.DirectModelAssembly.ToString())
				{
					jtResultParse_obj = this.CadiqWatchFileToJobManagerResultParse(Cadiq_obj.CadiqWatchFile_compare_jt, CadIQWatchFileType.JTCompare);
				}
				jtResultStopwatch_obj.Stop();

				VALSALOR.Tools.JF_Stopwatch_cls prtResultStopwatch_obj = JobPerfStopwatches_obj.AddNewStopWatch("Get NX Results for JobManager");
				CadiqResultForJobManager_cls prtResultParse_obj = null;

				prtResultStopwatch_obj.Start(true);
				// The capture_prt file belongs to the item revision rather than to one DS, so it
				// is parsed only when this ItemNameRev is not yet in AnalyzedIRsCapturePrtList;
				// when skipped, prtResultParse_obj stays null and every later read in this
				// iteration is guarded by the same membership test.
				if (!AnalyzedIRsCapturePrtList.Contains(oneDSObjectData_obj_it.ObjectIr.ItemNameRev))
				{
					prtResultParse_obj = this.CadiqWatchFileToJobManagerResultParse(Cadiq_obj.CadiqWatchFile_capture_prt, CadIQWatchFileType.PrtCapture);
				}
				prtResultStopwatch_obj.Stop();

                //Parse results for JobManager
				//No public jobmanager method available => use own method
				//The Processes must be set to error state if one error occured in one of the processes => different variables
				//are needed for STEP/TX and STEP/AP214/NX because perhaps one is ok other not
				string step_ExitStatus = "OK";
				string jt_ExitStatus = "OK";

				// Read once per DS and stored with every row written for it.
				string ltSettingsVersion = LOTAR_Tools_cls.LTSettingsVersionGet();

				VALSALOR.Tools.JF_Stopwatch_cls stopwatch2Results_obj = JobPerfStopwatches_obj.AddNewStopWatch("Open db connection");
				VALSALOR.Tools.JF_Stopwatch_cls stopwatch3Results_obj = JobPerfStopwatches_obj.AddNewStopWatch("Get process res id from db");

				//LOTAR stores the results into a separate table within the db. The table which contains the
				//results will get the jm objects id of the related process id (jm process result id).
				Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "JFProcessResultID", "Start");
				// In test mode the id is the fixed string "1234" and no lookup happens. Otherwise
				// the id is looked up from the DS's Objects_tbl_ID and the ProcessPacketName of
				// the global JobData1ToProcess, taken from there even when JobData2Result is being
				// evaluated, with the open and query times measured by the two stopwatches.
				string strJFProcessResultId = "";
                if (CLAGlobal.Instance.Test)
                {
                    strJFProcessResultId = "1234";
                }
                else
                {
				    strJFProcessResultId = LotarResultsToTableV1_cls.JMProcessResultIdGet(ref dbConn, oneDSObjectData_obj_it.Objects_tbl_ID.ToString(), JobManager.CmdTools.CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessPacketName, dbPassPl, ref stopwatch2Results_obj, ref stopwatch3Results_obj);
                }
				Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "JFProcessResultID", String.Format("{0}, for object: {1}", strJFProcessResultId, oneDSObjectData_obj_it.ObjectCliNameForOutput));
				Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "JFProcessResultID", "End");


				// One writer per DS, sharing dbConn; its console output at the end of the
				// iteration shows the rows gathered for this DS.
				LotarResultsToTableV1_cls LotarResultsToTableV1_obj = new LotarResultsToTableV1_cls(ref dbConn, dbPassPl);

				//Write ver checks T X and STP or JT NX to db. We have to generate
				//entries for the cases the check could not be executed
				if (oneDSObjectData_obj_it.ObjectType == NameMapping.UgDataSetTypeNamesTc_Enum.STEP.ToString() || oneDSObjectData_obj_it.ObjectType == NameMapping.UgDataSetTypeNamesTc_Enum.StepAssemblyFile.ToString())
				{
					// A STEP-type DS ends in one of four outcomes, each tagging the four check
					// types IQVer1_STP, IQVer2_STP, IQVal1_NX-STP and IQVal2_NX-STP. An empty
					// model gives code "0", a warning and "empty" rows; Finished/Success/100.0
					// defers to level evaluation; any other status gives 201 and "np" rows; a
					// missing watch file gives 200 and "np" rows.
					if (Cadiq_obj.CadiqWatchFile_compare_stp.IqwFileExists)
					{
						//Empty model not loaded error is not written to db as checkname entry. Cadiq_obj "STP;NX=100:empty"
						//cadiq_obj measures scan_cad time, 'hide_details time, ...' but in empty model no check was processed and only
						//load time is measured => cadiq_obj ends with no checker included (only level name entry with level status entry).
						//=> no value for col scan_cad in tx results file
						//=> Therefore => Assign
						if (stepResultParse_obj.EmptyModel)
						{
							//Move to archive standard because otherwise no VALSALOR results will be in the DS. Needed for standard: Even if ProcessResultCode=3 the results can have a result dataset (separate option)
							CadiqWatchFile_cls watchFile_obj = Cadiq_obj.CadiqWatchFile_compare_stp;
							// The log is parsed only in the non-success branches, filling
							// LogFileException for the extended-data text. The round trip through
							// a local is needed because a property can't be passed by ref, and
							// assigning it back makes the updated watch file visible through
							// Cadiq_obj.
							LOTAR_2014_02_01_Cadiq_cls.CadiqLogFileParse(ref watchFile_obj);
							Cadiq_obj.CadiqWatchFile_compare_stp = watchFile_obj;

							// The "empty" tags matter later: any ":empty]" in the message makes
							// DSCheckStatus Empty and keeps code 128 from being added.
							oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultMsg = oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultMsg + "[IQVal1_NX-STP:empty][IQVal2_NX-STP:empty][IQVer1_STP:empty][IQVer2_STP:empty]";
                            oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode = "0";

                            //Empty model is a warning => set global warning flag
						    oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultHasWarning = true;

							// The extended data records the watch file's Status, StatusExit and
							// StatusPercent and the last log exception, so a failed or empty run
							// can be diagnosed from the job data alone.
							oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultExtendedData = oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultExtendedData + String.Format("[compare_stp.iqw:Status:{0};StatusExit:{1};StatusPercent:{2}][compare_stp_last_iql_exeception:{3}]", Cadiq_obj.CadiqWatchFile_compare_stp.Status, Cadiq_obj.CadiqWatchFile_compare_stp.StatusExit, Cadiq_obj.CadiqWatchFile_compare_stp.StatusPercent, Cadiq_obj.CadiqWatchFile_compare_stp.LogFileException);

                            //Move to archived comment out=> junit test DsCreateMissingTest
						    oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultLink = LOTAR_2014_02_01_MoveToArchive_cls.JobMgrDataOrgDirGet(ref oneDSObjectData_obj_it, CLAGlobal_Obj.JobMgrDataOrg_Root_DP, CLAs_Obj.SubDir);

						    //results contain some ERR or WRN => set according flag
						    step_ExitStatus = "OK";
						    jt_ExitStatus = "OK";

						    // Set before the first write of a group; each write helper resets it
						    // after its insert, so only the first of the four rows carries the
						    // header flag.
						    LotarResultsToTableV1_obj.printHeader = true;
						    // Without these rows an empty model would leave no entries for the
						    // four check types, because no checker ran; each call writes one
						    // "AllChecks" row with status "empty".
						    this.EmptyModelCheckWriteToDb(ref LotarResultsToTableV1_obj, "IQVer1_STP", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_compare_stp.WatchFile_DPNE);
						    this.EmptyModelCheckWriteToDb(ref LotarResultsToTableV1_obj, "IQVer2_STP", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_compare_stp.WatchFile_DPNE);
						    this.EmptyModelCheckWriteToDb(ref LotarResultsToTableV1_obj, "IQVal1_NX-STP", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_compare_stp.WatchFile_DPNE);
						    this.EmptyModelCheckWriteToDb(ref LotarResultsToTableV1_obj, "IQVal2_NX-STP", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_compare_stp.WatchFile_DPNE);
                        }
						else if (Cadiq_obj.CadiqWatchFile_compare_stp.Status.ToUpper().Equals("Finished".ToUpper()) & Cadiq_obj.CadiqWatchFile_compare_stp.StatusExit.ToUpper().Equals("Success".ToUpper()) & Cadiq_obj.CadiqWatchFile_compare_stp.StatusPercent.ToUpper().Equals("100.0".ToUpper()))
						{
							// Only here do this file's levels join CayidqWatchFileResult_obj, the
							// sole input of the level loop. All three texts must match
							// case-insensitively through ToUpper, so a StatusPercent of "100"
							// instead of "100.0" falls into the failure branch.
							CayidqWatchFileResult_obj.CadiqLevelsForJobmanager.AddRange(stepResultParse_obj.CadiqLevelsForJobmanager);
						}
						else
						{
							CadiqWatchFile_cls watchFile_obj = Cadiq_obj.CadiqWatchFile_compare_stp;
							LOTAR_2014_02_01_Cadiq_cls.CadiqLogFileParse(ref watchFile_obj);
							Cadiq_obj.CadiqWatchFile_compare_stp = watchFile_obj;

                            oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultMsg = oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultMsg + "[IQVal1_NX-STP:np][IQVal2_NX-STP:np][IQVer1_STP:np][IQVer2_STP:np]";
                            // Codes in these branches are assigned, not appended, replacing
                            // whatever the DS carried so far; the later capture branch in the same
                            // iteration may replace them again.
                            oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode = "201";

                            oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultExtendedData = oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultExtendedData + String.Format("[compare_stp.iqw:Status:{0};StatusExit:{1};StatusPercent:{2}][compare_stp_last_iql_exeception:{3}]", Cadiq_obj.CadiqWatchFile_compare_stp.Status, Cadiq_obj.CadiqWatchFile_compare_stp.StatusExit, Cadiq_obj.CadiqWatchFile_compare_stp.StatusPercent, Cadiq_obj.CadiqWatchFile_compare_stp.LogFileException);

                            //Move to archived comment out=> junit test DsCreateMissingTest
						    oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultLink = LOTAR_2014_02_01_MoveToArchive_cls.JobMgrDataOrgDirGet(ref oneDSObjectData_obj_it, CLAGlobal_Obj.JobMgrDataOrg_Root_DP, CLAs_Obj.SubDir);

						    // Both statuses go to ERR whatever side failed, so a failed STEP
						    // compare also marks the JT status.
						    step_ExitStatus = "ERR";
						    jt_ExitStatus = "ERR";

						    LotarResultsToTableV1_obj.printHeader = true;
						    this.ChecksNotProcessedWriteToDb(ref LotarResultsToTableV1_obj, "IQVer1_STP", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_compare_stp.WatchFile_DPNE);
						    this.ChecksNotProcessedWriteToDb(ref LotarResultsToTableV1_obj, "IQVer2_STP", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_compare_stp.WatchFile_DPNE);
						    this.ChecksNotProcessedWriteToDb(ref LotarResultsToTableV1_obj, "IQVal1_NX-STP", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_compare_stp.WatchFile_DPNE);
						    this.ChecksNotProcessedWriteToDb(ref LotarResultsToTableV1_obj, "IQVal2_NX-STP", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_compare_stp.WatchFile_DPNE);
						}
					}
					else
					{
                        oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultMsg = oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultMsg + "[IQVal1_NX-STP:np][IQVal2_NX-STP:np][IQVer1_STP:np][IQVer2_STP:np]";
                        // A missing compare watch file is distinct from a failed run: 200 here
                        // against 201 above, and the extended data only notes "missing" because
                        // there is no status to report.
                        oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode = "200";

						oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultExtendedData = oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultExtendedData + "[compare_stp.iqw:missing]";

                        //Move to archived comment out=> junit test DsCreateMissingTest
						oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultLink = LOTAR_2014_02_01_MoveToArchive_cls.JobMgrDataOrgDirGet(ref oneDSObjectData_obj_it, CLAGlobal_Obj.JobMgrDataOrg_Root_DP, CLAs_Obj.SubDir);

						step_ExitStatus = "ERR";
						jt_ExitStatus = "ERR";

						LotarResultsToTableV1_obj.printHeader = true;
						// "np" rows keep one entry per check type in the table even though nothing
						// ran, so missing results can still be queried.
						this.ChecksNotProcessedWriteToDb(ref LotarResultsToTableV1_obj, "IQVer1_STP", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_compare_stp.WatchFile_DPNE);
						this.ChecksNotProcessedWriteToDb(ref LotarResultsToTableV1_obj, "IQVer2_STP", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_compare_stp.WatchFile_DPNE);
						this.ChecksNotProcessedWriteToDb(ref LotarResultsToTableV1_obj, "IQVal1_NX-STP", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_compare_stp.WatchFile_DPNE);
						this.ChecksNotProcessedWriteToDb(ref LotarResultsToTableV1_obj, "IQVal2_NX-STP", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_compare_stp.WatchFile_DPNE);
					}
				}
				// A separate test rather than an else branch; it handles DirectModel and
				// DirectModelAssembly DSs with the same four outcomes as the STEP block, using
				// codes 301 for a failed run and 300 for a missing watch file.
				if (oneDSObjectData_obj_it.ObjectType == NameMapping.UgDataSetTypeNamesTc_Enum.DirectModel.ToString() || oneDSObjectData_obj_it.ObjectType == NameMapping.UgDataSetTypeNamesTc_Enum.DirectModelAssembly.ToString())
				{
					if (Cadiq_obj.CadiqWatchFile_compare_jt.IqwFileExists)
					{
						//Empty model not loaded error is not written to db as checkname entry. ug_header-to-ja is measured but in empty model no check was processed and only
						//load time is measured => ug_header-to-ja ends with no checker included (only level name entry with level status entry).
						//=> no value for col scan_cad in tx results file
						//=> Therefore => Assign
						if (jtResultParse_obj.EmptyModel)
						{
							CadiqWatchFile_cls watchFile_obj = Cadiq_obj.CadiqWatchFile_compare_jt;
							LOTAR_2014_02_01_Cadiq_cls.CadiqLogFileParse(ref watchFile_obj);
							Cadiq_obj.CadiqWatchFile_compare_jt = watchFile_obj;

							oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultMsg = oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultMsg + "[IQVal1_NX-JT:empty][IQVal2_NX-JT:empty][IQVer1_JT:empty][IQVer2_JT:empty]";

							oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultExtendedData = oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultExtendedData + String.Format("[compare_jt.iqw:Status:{0};StatusExit:{1};StatusPercent:{2}][compare_jt_last_iql_exeception:{3}]", Cadiq_obj.CadiqWatchFile_compare_jt.Status, Cadiq_obj.CadiqWatchFile_compare_jt.StatusExit, Cadiq_obj.CadiqWatchFile_compare_jt.StatusPercent, Cadiq_obj.CadiqWatchFile_compare_jt.LogFileException);

							// An empty JT model gives code "0" plus a warning, replacing any
							// earlier code of this DS; the "empty" tags appended just above later
							// make DSCheckStatus Empty.
							oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode = "0";
							//Empty model is a warning => set global warning flag
						    oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultHasWarning = true;
						    oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultLink = LOTAR_2014_02_01_MoveToArchive_cls.JobMgrDataOrgDirGet(ref oneDSObjectData_obj_it, CLAGlobal_Obj.JobMgrDataOrg_Root_DP, CLAs_Obj.SubDir);

							step_ExitStatus = "OK";
							jt_ExitStatus = "OK";

							LotarResultsToTableV1_obj.printHeader = true;
							this.EmptyModelCheckWriteToDb(ref LotarResultsToTableV1_obj, "IQVer1_JT", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_compare_jt.WatchFile_DPNE);
							this.EmptyModelCheckWriteToDb(ref LotarResultsToTableV1_obj, "IQVer2_JT", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_compare_jt.WatchFile_DPNE);
							this.EmptyModelCheckWriteToDb(ref LotarResultsToTableV1_obj, "IQVal1_NX-JT", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_compare_jt.WatchFile_DPNE);
							this.EmptyModelCheckWriteToDb(ref LotarResultsToTableV1_obj, "IQVal2_NX-JT", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_compare_jt.WatchFile_DPNE);
						}
						else if (Cadiq_obj.CadiqWatchFile_compare_jt.Status.ToUpper().Equals("Finished".ToUpper()) & Cadiq_obj.CadiqWatchFile_compare_jt.StatusExit.ToUpper().Equals("Success".ToUpper()) & Cadiq_obj.CadiqWatchFile_compare_jt.StatusPercent.ToUpper().Equals("100.0".ToUpper()))
						{
							CayidqWatchFileResult_obj.CadiqLevelsForJobmanager.AddRange(jtResultParse_obj.CadiqLevelsForJobmanager);
						}
						else
						{
							CadiqWatchFile_cls watchFile_obj = Cadiq_obj.CadiqWatchFile_compare_jt;
							LOTAR_2014_02_01_Cadiq_cls.CadiqLogFileParse(ref watchFile_obj);
							Cadiq_obj.CadiqWatchFile_compare_jt = watchFile_obj;

							oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultMsg = oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultMsg + "[IQVal1_NX-JT:np][IQVal2_NX-JT:np][IQVer1_JT:np][IQVer2_JT:np]";
							oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultExtendedData = oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultExtendedData + String.Format("[compare_jt.iqw:Status:{0};StatusExit:{1};StatusPercent:{2}][compare_jt_last_iql_exeception:{3}]", Cadiq_obj.CadiqWatchFile_compare_jt.Status, Cadiq_obj.CadiqWatchFile_compare_jt.StatusExit, Cadiq_obj.CadiqWatchFile_compare_jt.StatusPercent, Cadiq_obj.CadiqWatchFile_compare_jt.LogFileException);

							// A JT run that did not reach Finished/Success/100.0 gives 301; the
							// parsed log's exception text goes into the extended data just above.
							oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode = "301";
							oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultLink = LOTAR_2014_02_01_MoveToArchive_cls.JobMgrDataOrgDirGet(ref oneDSObjectData_obj_it, CLAGlobal_Obj.JobMgrDataOrg_Root_DP, CLAs_Obj.SubDir);

							step_ExitStatus = "ERR";
							jt_ExitStatus = "ERR";

							LotarResultsToTableV1_obj.printHeader = true;
							this.ChecksNotProcessedWriteToDb(ref LotarResultsToTableV1_obj, "IQVer1_JT", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_compare_jt.WatchFile_DPNE);
							this.ChecksNotProcessedWriteToDb(ref LotarResultsToTableV1_obj, "IQVer2_JT", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_compare_jt.WatchFile_DPNE);
							this.ChecksNotProcessedWriteToDb(ref LotarResultsToTableV1_obj, "IQVal1_NX-JT", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_compare_jt.WatchFile_DPNE);
							this.ChecksNotProcessedWriteToDb(ref LotarResultsToTableV1_obj, "IQVal2_NX-JT", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_compare_jt.WatchFile_DPNE);
						}
					}
					else
					{
						oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultMsg = oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultMsg + "[IQVal1_NX-JT:np][IQVal2_NX-JT:np][IQVer1_JT:np][IQVer2_JT:np]";

						oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultExtendedData = oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultExtendedData + "[compare_jt.iqw:missing]";

						// No JT compare watch file at all gives 300, and the extended data gets
						// "[compare_jt.iqw:missing]".
						oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode = "300";
						oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultLink = LOTAR_2014_02_01_MoveToArchive_cls.JobMgrDataOrgDirGet(ref oneDSObjectData_obj_it, CLAGlobal_Obj.JobMgrDataOrg_Root_DP, CLAs_Obj.SubDir);

						step_ExitStatus = "ERR";
						jt_ExitStatus = "ERR";

						LotarResultsToTableV1_obj.printHeader = true;
						this.ChecksNotProcessedWriteToDb(ref LotarResultsToTableV1_obj, "IQVer1_JT", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_compare_jt.WatchFile_DPNE);
						this.ChecksNotProcessedWriteToDb(ref LotarResultsToTableV1_obj, "IQVer2_JT", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_compare_jt.WatchFile_DPNE);
						this.ChecksNotProcessedWriteToDb(ref LotarResultsToTableV1_obj, "IQVal1_NX-JT", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_compare_jt.WatchFile_DPNE);
						this.ChecksNotProcessedWriteToDb(ref LotarResultsToTableV1_obj, "IQVal2_NX-JT", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_compare_jt.WatchFile_DPNE);
					}
				}
				//The prt determined from the ir object in dataset group1 (siehe oben) can be used for more than one DS in dataset group1!
				//Compare DSs in group 1 may have the same ir in case of assemblies which will have iges (or jt) and stp representation.
				if (!AnalyzedIRsCapturePrtList.Contains(oneDSObjectData_obj_it.ObjectIr.ItemNameRev))
				{
					// Capture outcomes for a not-yet-analysed revision: empty gives code "0", a
					// warning and two "empty" rows; success adds the levels to level evaluation;
					// any other status gives 101; a missing file gives 100. Only jt_ExitStatus is
					// touched here, and every branch except success marks the revision as analysed
					// at once.
					if (Cadiq_obj.CadiqWatchFile_capture_prt.IqwFileExists)
					{
						if (prtResultParse_obj.EmptyModel)
						{
							CadiqWatchFile_cls watchFile_obj = Cadiq_obj.CadiqWatchFile_capture_prt;
							LOTAR_2014_02_01_Cadiq_cls.CadiqLogFileParse(ref watchFile_obj);
							Cadiq_obj.CadiqWatchFile_capture_prt = watchFile_obj;

                            oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultMsg = oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultMsg + "[IQVer1_NX:empty][IQVer2_NX:empty]";
                            oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode = "0";

                            //Empty model is a warning => set global warning flag
						    oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultHasWarning = true;

							oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultExtendedData = oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultExtendedData + String.Format("[capture_prt.iqw:Status:{0};StatusExit:{1};StatusPercent:{2}][capture_prt_last_iql_exeception:{3}]", Cadiq_obj.CadiqWatchFile_capture_prt.Status, Cadiq_obj.CadiqWatchFile_capture_prt.StatusExit, Cadiq_obj.CadiqWatchFile_capture_prt.StatusPercent, Cadiq_obj.CadiqWatchFile_capture_prt.LogFileException);

                            //Move to archived comment out=> junit test DsCreateMissingTest
						    oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultLink = LOTAR_2014_02_01_MoveToArchive_cls.JobMgrDataOrgDirGet(ref oneDSObjectData_obj_it, CLAGlobal_Obj.JobMgrDataOrg_Root_DP, CLAs_Obj.SubDir);

						    jt_ExitStatus = "OK";

						    LotarResultsToTableV1_obj.printHeader = true;
						    // Only the two capture check types IQVer1_NX and IQVer2_NX get rows
						    // here, each with the capture watch file's path.
						    this.EmptyModelCheckWriteToDb(ref LotarResultsToTableV1_obj, "IQVer1_NX", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId,Cadiq_obj.CadiqWatchFile_capture_prt.WatchFile_DPNE);
						    this.EmptyModelCheckWriteToDb(ref LotarResultsToTableV1_obj, "IQVer2_NX", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_capture_prt.WatchFile_DPNE);

						    // Marking the revision stops later DSs of the same revision from
						    // writing capture tags and rows again, and also makes the capture
						    // row-writing block further down skip this DS.
						    AnalyzedIRsCapturePrtList.Add(oneDSObjectData_obj_it.ObjectIr.ItemNameRev);
                        }
						else if (Cadiq_obj.CadiqWatchFile_capture_prt.Status.ToUpper().Equals("Finished".ToUpper()) & Cadiq_obj.CadiqWatchFile_capture_prt.StatusExit.ToUpper().Equals("Success".ToUpper()) & Cadiq_obj.CadiqWatchFile_capture_prt.StatusPercent.ToUpper().Equals("100.0".ToUpper()))
						{
							// On success the revision is deliberately left unmarked: the capture
							// row-writing block below must still find it absent, writes the
							// per-checker rows and marks it then.
							CayidqWatchFileResult_obj.CadiqLevelsForJobmanager.AddRange(prtResultParse_obj.CadiqLevelsForJobmanager);
						}
						else
						{
							CadiqWatchFile_cls watchFile_obj = Cadiq_obj.CadiqWatchFile_capture_prt;
							LOTAR_2014_02_01_Cadiq_cls.CadiqLogFileParse(ref watchFile_obj);
							Cadiq_obj.CadiqWatchFile_capture_prt = watchFile_obj;

                            oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultMsg = oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultMsg + "[IQVer1_NX:np][IQVer2_NX:np]";
                            // A capture run that did not finish successfully gives 101, again
                            // replacing any code set by the compare branches, e.g. a STEP 201
                            // becomes 101.
                            oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode = "101";

                            oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultExtendedData = oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultExtendedData + String.Format("[capture_prt.iqw:Status:{0};StatusExit:{1};StatusPercent:{2}][capture_prt_last_iql_exeception:{3}]", Cadiq_obj.CadiqWatchFile_capture_prt.Status, Cadiq_obj.CadiqWatchFile_capture_prt.StatusExit, Cadiq_obj.CadiqWatchFile_capture_prt.StatusPercent, Cadiq_obj.CadiqWatchFile_capture_prt.LogFileException);

                            //Move to archived comment out=> junit test DsCreateMissingTest
						    oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultLink = LOTAR_2014_02_01_MoveToArchive_cls.JobMgrDataOrgDirGet(ref oneDSObjectData_obj_it, CLAGlobal_Obj.JobMgrDataOrg_Root_DP, CLAs_Obj.SubDir);

						    jt_ExitStatus = "ERR";

						    LotarResultsToTableV1_obj.printHeader = true;
						    this.ChecksNotProcessedWriteToDb(ref LotarResultsToTableV1_obj, "IQVer1_NX", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_capture_prt.WatchFile_DPNE);
						    this.ChecksNotProcessedWriteToDb(ref LotarResultsToTableV1_obj, "IQVer2_NX", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_capture_prt.WatchFile_DPNE);

						    AnalyzedIRsCapturePrtList.Add(oneDSObjectData_obj_it.ObjectIr.ItemNameRev);
						}
					}
					else
					{
                        oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultMsg = oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultMsg + "[IQVer1_NX:np][IQVer2_NX:np]";
                        // A missing capture file gives 100; with a STEP compare file also missing,
                        // the DS holds 100 rather than 200 when level evaluation starts.
                        oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode = "100";

						oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultExtendedData = oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultExtendedData + "[capture_prt.iqw:missing]";

                        //Move to archived comment out=> junit test DsCreateMissingTest
						oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultLink = LOTAR_2014_02_01_MoveToArchive_cls.JobMgrDataOrgDirGet(ref oneDSObjectData_obj_it, CLAGlobal_Obj.JobMgrDataOrg_Root_DP, CLAs_Obj.SubDir);

						jt_ExitStatus = "ERR";

						LotarResultsToTableV1_obj.printHeader = true;
						this.ChecksNotProcessedWriteToDb(ref LotarResultsToTableV1_obj, "IQVer1_NX", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_capture_prt.WatchFile_DPNE);
						this.ChecksNotProcessedWriteToDb(ref LotarResultsToTableV1_obj, "IQVer2_NX", ref oneDSObjectData_obj_it, ref IRObjectData_obj, ltSettingsVersion, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_capture_prt.WatchFile_DPNE);

                        AnalyzedIRsCapturePrtList.Add(oneDSObjectData_obj_it.ObjectIr.ItemNameRev);
                    }
				}

				// Levels are evaluated in list order: the compare file's levels first, then the
				// capture levels, because that is the order in which the success branches appended
				// them.
				VALSALOR.Tools.JF_Stopwatch_cls stopwatch4Results_obj = JobPerfStopwatches_obj.AddNewStopWatch("Parse results for each level");

				stopwatch4Results_obj.Start(true);
				//Set Processes to Error if one result of the same thread is a warning or error
                CadiqStatusEnum STEPThreadValVal1Res = CadiqStatusEnum.fail;
                CadiqStatusEnum STEPThreadVerVer1Res = CadiqStatusEnum.fail;

				//Results of level iterator are stored in dic. Level itarator order determines how checks will be written into db(column order)
				foreach (CadiqLevelForJobmanager_cls oneLevelForJobmanager_obj_it in CayidqWatchFileResult_obj.CadiqLevelsForJobmanager)
				{
					string levelNameSwitch = oneLevelForJobmanager_obj_it.Level;
					switch (levelNameSwitch)
					{
						// Level 5 fail adds 102: a "0" code becomes "102", any other code gets
						// ",102" appended, e.g. "101" becomes "101,102"; a further level 4 fail
						// then gives "101,102,103".
						case "5":
							if (oneLevelForJobmanager_obj_it.Result == CadiqStatusEnum.fail)
							{
								if (oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode.Equals("0"))
								{
                                    oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode = "102";
								}
								else
								{
                                    oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode = oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode + ",102";
								}
								step_ExitStatus = "ERR";
							}
							else if (oneLevelForJobmanager_obj_it.Result == CadiqStatusEnum.warning)
							{
                                oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultHasWarning = true;

								//If al least one error the thread is already erroneous => leave error
								if (!step_ExitStatus.Equals("ERR"))
								{
									step_ExitStatus = "WRN";
								}
							}
							break;
						// Level 4 covers both IQVer1_STP/IQVer1_JT and the capture's IQVer1_NX, so
						// a failure in either appends 103 and sets jt_ExitStatus to ERR.
						case "4":
							if (oneLevelForJobmanager_obj_it.Result == CadiqStatusEnum.fail)
							{
								if (oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode.Equals("0"))
								{
                                    oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode = "103";
								}
								else
								{
                                    oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode = oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode + ",103";
								}
								jt_ExitStatus = "ERR";
							}
							else if (oneLevelForJobmanager_obj_it.Result == CadiqStatusEnum.warning)
							{
                                oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultHasWarning = true;

								//If al least one error the thread is already erroneous => leave error
								if (!jt_ExitStatus.Equals("ERR"))
								{
									jt_ExitStatus = "WRN";
								}
							}
							break;
						// Levels 3 and 2 never add a code: fail and warning are both treated as a
						// warning, e.g. a level 3 fail only sets the warning flag and WRN. Level 1
						// has no case, so it only contributes its message tag and the prefix
						// checks below.
						case "3":
							if (oneLevelForJobmanager_obj_it.Result == CadiqStatusEnum.fail | oneLevelForJobmanager_obj_it.Result == CadiqStatusEnum.warning)
							{
								if (!step_ExitStatus.Equals("ERR"))
								{
									step_ExitStatus = "WRN";
								}

                                oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultHasWarning = true;
							}
							break;
						case "2":
							if (oneLevelForJobmanager_obj_it.Result == CadiqStatusEnum.fail | oneLevelForJobmanager_obj_it.Result == CadiqStatusEnum.warning)
							{
								if (!jt_ExitStatus.Equals("ERR"))
								{
									jt_ExitStatus = "WRN";
								}

                                oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultHasWarning = true;
							}
							break;
					}

                    // Prefix checks are case-insensitive; "IQVal2" matches IQVal2_NX-STP and
                    // IQVal2_NX-JT, and "IQVer1" matches IQVer1_STP, IQVer1_JT and IQVer1_NX.
                    if (oneLevelForJobmanager_obj_it.Name.ToUpper().StartsWith("IQVal2".ToUpper()))
					{
						STEPThreadValVal1Res = oneLevelForJobmanager_obj_it.Result;
					}

                    if (oneLevelForJobmanager_obj_it.Name.ToUpper().StartsWith("IQVer1".ToUpper()))
					{
						STEPThreadVerVer1Res = oneLevelForJobmanager_obj_it.Result;
                    }

                    // Each level appends a tag of its name and result, e.g. "[IQVer1_STP:pass]",
                    // after any np or empty tags added by the branches above.
                    oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultMsg = oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultMsg + String.Format("[{0}:{1}]", oneLevelForJobmanager_obj_it.Name, oneLevelForJobmanager_obj_it.Result);
				}
				stopwatch4Results_obj.Stop();

                //If errors, e.g. 102 => warning status will be overwritten, e.g. warning+error(102). DS for each IR must be identical and I want to show errors and warnings
                if (!oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode.Equals("0"))
                {
                    // Any non-"0" code at this point clears the warning flag, including
                    // 100/200/300 from missing files; code 128 is only added after this step, so a
                    // DS whose sole problem is 128 keeps its warning flag.
                    oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultHasWarning = false;
                }


                // Only when a list file is configured are this revision's job files listed in it.
                if (!CLAs_Obj.MoveToSipInputFile.Equals(""))
                {
                    this.MoveToSipInputFileGen(ref oneDSObjectData_obj_it, CLAs_Obj.CadiqJobFolder, CLAs_Obj.MoveToSipInputFile);
                }

				//result for DS from IQ_Val1 IQ_Val2 IQ_Ver1  NX Cad-Check.STEPTools.Schema.Checks
				//stpThreadValValRes and stpThreadVerVerRes is for exampleDS Thread result
                string cadCheckStatus = "CheckError";
                // Any ":empty]" tag wins over the pass/fail test, e.g. an empty capture model next
                // to a successful STEP compare yields Empty and no code 128. With JobData2Result
                // the message was not cleared at the start, so tags already in it count as well.
                if (oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultMsg.Contains(":empty]"))
                {
                    cadCheckStatus = "Empty";
                }
                else if ((STEPThreadValVal1Res == CadiqStatusEnum.pass | STEPThreadValVal1Res == CadiqStatusEnum.warning) & (STEPThreadVerVer1Res == CadiqStatusEnum.pass | STEPThreadVerVer1Res == CadiqStatusEnum.warning))
                {
                    cadCheckStatus = "CheckOK";
                }
                else
                {
                    cadCheckStatus = "CheckError";
                    // CheckError always adds 128 in the usual way: "0" becomes "128" and "300"
                    // becomes "300,128".
                    if (oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode.Equals("0"))
                    {
                        oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode = "128";
                    }
                    else
                    {
                        oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode = oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode + ",128";
                    }
                }


                // The status tag is prepended, so the message reads e.g.
                // "[DSCheckStatus:CheckOK][IQVal2_NX-STP:pass]...".
                oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultMsg = String.Format("[DSCheckStatus:{0}]", cadCheckStatus) + oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultMsg;




				//No other dataset type occur on comparing prt.
				//Therefore parsing results of ver check (nx) is done in iterator over all dataset of type ltDataset.Type.STEP and ltDataset.Type.AP214
				if (!AnalyzedIRsCapturePrtList.Contains(oneDSObjectData_obj_it.ObjectIr.ItemNameRev))
				{
					// Capture rows are written only while the revision is still unmarked, the file
					// exists and the model is not empty, which after the branches above leaves
					// just the success case.
					if (Cadiq_obj.CadiqWatchFile_capture_prt.IqwFileExists)
					{
                        if (!prtResultParse_obj.EmptyModel)
						{
							VALSALOR.Tools.JF_Stopwatch_cls stopwatch5Results_obj = JobPerfStopwatches_obj.AddNewStopWatch("Write ver results from capture_prt to db");
							stopwatch5Results_obj.Start(true);


							// Header flag raised for the first capture row; each insert below
							// lowers it again.
							LotarResultsToTableV1_obj.printHeader = true;

                            ResultToTable_cls results2Print_TableOut_obj;
							//printHeader = true
							//print Header

                            foreach (CadiqLevelForJobmanager_cls oneLevelJobmanagerRes_obj_it in prtResultParse_obj.CadiqLevelsForJobmanager)
							{
								//Write Af results to db

								//Print checkname result of Level
								if (oneLevelJobmanagerRes_obj_it.CadiqCheckersForJobManager.Count > 0)
								{
									// One table row per checker; levels without checkers write
									// nothing.
									foreach (CadiqCheckerForJobManager_cls oneCheck_obj_it in oneLevelJobmanagerRes_obj_it.CadiqCheckersForJobManager)
									{

                                        // ********************************
										// * Generate params for db storage Start            *
										// ********************************

										//The function intentions is to store result in db. It should not be used to print the result to console.
										//Therefore the ResultToTable funcitons db column header titles are used.

										//Write table at run time to db
										results2Print_TableOut_obj = new ResultToTable_cls();
										// The row's Type is the level name from the parse mapping
										// and Check is the checker's Code, or its CadiqName when
										// Code is empty.
										results2Print_TableOut_obj.Type = oneLevelJobmanagerRes_obj_it.Name;
										results2Print_TableOut_obj.Check = oneCheck_obj_it.Name;
										results2Print_TableOut_obj.Status = oneCheck_obj_it.Result.ToString();
										results2Print_TableOut_obj.ErrCount = oneCheck_obj_it.ErrCount;
										results2Print_TableOut_obj.MaxErr = oneCheck_obj_it.MaxErr;

										// An EmptyMdl checker in the IQVer1_NX, IQVal1_NX-JT or
										// IQVal1_NX-STP level is stored as check "Empty Model",
										// with status "empty" instead of the enum text whenever it
										// did not pass.
										if ((oneLevelJobmanagerRes_obj_it.Name.Equals("IQVer1_NX") | oneLevelJobmanagerRes_obj_it.Name.Equals("IQVal1_NX-JT") | oneLevelJobmanagerRes_obj_it.Name.Equals("IQVal1_NX-STP")) & oneCheck_obj_it.Name.Equals("EmptyMdl"))
										{
											results2Print_TableOut_obj.Check = "Empty Model";
											if (oneCheck_obj_it.Result != CadiqStatusEnum.pass)
											{
												results2Print_TableOut_obj.Status = "empty";
											}
										}

										// ********************************
										// * Generate params for db storage End              *
										// ********************************

										// ********************************
										// * db storage                                    *
										// ********************************
                                        LotarResultsToTableV1_obj.InsertDataIntoTable(results2Print_TableOut_obj, ref oneDSObjectData_obj_it, ltSettingsVersion, oneCheck_obj_it.RunTime, IRObjectData_obj.Objects_tbl_ID.ToString(), IRObjectData_obj.ObjectPuid, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_capture_prt.WatchFile_DPNE);
                                        // Lowered after every insert, so within one group only the
                                        // first row is inserted with the header flag set.
                                        LotarResultsToTableV1_obj.printHeader = false;
									}
								}
							}

							//Used to analyze results of each IR only once
                            AnalyzedIRsCapturePrtList.Add(oneDSObjectData_obj_it.ObjectIr.ItemNameRev);


							stopwatch5Results_obj.Stop();
						}
					}
				}

				//Same procedure for each resource (for creo too, see other tool version)
				//Write results to db => mapping by fixed row col names is not necessary because it is not unique who set the corresponding entry.
				//DS is the cad_model thread or is the ja thread? => position of result can be different each time. Therefore write into empty fields
				//fields are sql db columns. Therefore the fields are ordered properly. If the corresponding results are not found insert a 'np' entry to
				//make the db analyzable

                //Filter resutls => Resut of stp, NX_STP

                bool stpResExists = Cadiq_obj.CadiqWatchFile_compare_stp.IqwFileExists;
                // STEP rows are written for a STEP-type DS whose compare file exists and finished
                // successfully with a non-empty model. The null parse result is never read here,
                // because the inner test only runs once the outer type test has passed.
                if (stpResExists & (oneDSObjectData_obj_it.ObjectType == NameMapping.UgDataSetTypeNamesTc_Enum.STEP.ToString() | oneDSObjectData_obj_it.ObjectType == NameMapping.UgDataSetTypeNamesTc_Enum.StepAssemblyFile.ToString()))
				{
                    if (!stepResultParse_obj.EmptyModel & Cadiq_obj.CadiqWatchFile_compare_stp.Status.ToUpper().Equals("Finished".ToUpper()) & Cadiq_obj.CadiqWatchFile_compare_stp.StatusExit.ToUpper().Equals("Success".ToUpper()) & Cadiq_obj.CadiqWatchFile_compare_stp.StatusPercent.ToUpper().Equals("100.0".ToUpper()))
                    {
				    	VALSALOR.Tools.JF_Stopwatch_cls stopwatch8Results_obj = JobPerfStopwatches_obj.AddNewStopWatch("Write ver/val results from step file to db");
		    			stopwatch8Results_obj.Start(true);


				    	LotarResultsToTableV1_obj.printHeader = true;
		    			//printHeader = true
				    	//print Header
                        foreach (CadiqLevelForJobmanager_cls oneLevelJobmanagerRes_obj_it in stepResultParse_obj.CadiqLevelsForJobmanager)
				    	{
				    		//Write Af results to db

							//Print checkname result of Level
							if (oneLevelJobmanagerRes_obj_it.CadiqCheckersForJobManager.Count > 0)
							{
								foreach (CadiqCheckerForJobManager_cls oneCheck_obj_it in oneLevelJobmanagerRes_obj_it.CadiqCheckersForJobManager)
								{
									//Write table at run time to db
									ResultToTable_cls results2Print_TableOut_obj = new ResultToTable_cls();
									// Same row mapping as for capture rows, with the compare watch
									// file's path and the checker's run time stored per row.
									results2Print_TableOut_obj.Type = oneLevelJobmanagerRes_obj_it.Name;
									results2Print_TableOut_obj.Check = oneCheck_obj_it.Name;
									results2Print_TableOut_obj.Status = oneCheck_obj_it.Result.ToString();
									results2Print_TableOut_obj.ErrCount = oneCheck_obj_it.ErrCount;
									results2Print_TableOut_obj.MaxErr = oneCheck_obj_it.MaxErr;

									if ((oneLevelJobmanagerRes_obj_it.Name.Equals("IQVer1_NX") | oneLevelJobmanagerRes_obj_it.Name.Equals("IQVal1_NX-JT") | oneLevelJobmanagerRes_obj_it.Name.Equals("IQVal1_NX-STP")) & oneCheck_obj_it.Name.Equals("EmptyMdl"))
									{
										results2Print_TableOut_obj.Check = "Empty Model";
										if (oneCheck_obj_it.Result != CadiqStatusEnum.pass)
										{
											results2Print_TableOut_obj.Status = "empty";
										}
									}

                                    // IR ids come from the IR matched at the start of the
                                    // iteration, so all rows of this DS share the same revision
                                    // ids and process-result id.
                                    LotarResultsToTableV1_obj.InsertDataIntoTable(results2Print_TableOut_obj, ref oneDSObjectData_obj_it, ltSettingsVersion, oneCheck_obj_it.RunTime, IRObjectData_obj.Objects_tbl_ID.ToString(), IRObjectData_obj.ObjectPuid, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_compare_stp.WatchFile_DPNE);
                                    LotarResultsToTableV1_obj.printHeader = false;
								}
							}
						}
						stopwatch8Results_obj.Stop();
					}
				}

                //Filter resutls => Result of dmc, NX_DMC
				bool jtResExists = Cadiq_obj.CadiqWatchFile_compare_jt.IqwFileExists;
                // JT rows follow the same conditions for DirectModel and DirectModelAssembly DSs
                // with a finished, successful, non-empty JT compare.
                if (jtResExists & (oneDSObjectData_obj_it.ObjectType == NameMapping.UgDataSetTypeNamesTc_Enum.DirectModel.ToString() | oneDSObjectData_obj_it.ObjectType == NameMapping.UgDataSetTypeNamesTc_Enum.DirectModelAssembly.ToString()))
				{
                    if (!jtResultParse_obj.EmptyModel & Cadiq_obj.CadiqWatchFile_compare_jt.Status.ToUpper().Equals("Finished".ToUpper()) & Cadiq_obj.CadiqWatchFile_compare_jt.StatusExit.ToUpper().Equals("Success".ToUpper()) & Cadiq_obj.CadiqWatchFile_compare_jt.StatusPercent.ToUpper().Equals("100.0".ToUpper()))
                    {
                        VALSALOR.Tools.JF_Stopwatch_cls stopwatch8bResults_obj = JobPerfStopwatches_obj.AddNewStopWatch("Write ver/val results from jt file to db");
                        stopwatch8bResults_obj.Start(true);


                        LotarResultsToTableV1_obj.printHeader = true;
                        //printHeader = true
                        //print Header
                        foreach (CadiqLevelForJobmanager_cls oneLevelJobmanagerRes_obj_it in jtResultParse_obj.CadiqLevelsForJobmanager)
                        {
                            //Write Af results to db

                            //Print checkname result of Level
                            if (oneLevelJobmanagerRes_obj_it.CadiqCheckersForJobManager.Count > 0)
                            {
                                foreach (CadiqCheckerForJobManager_cls oneCheck_obj_it in oneLevelJobmanagerRes_obj_it.CadiqCheckersForJobManager)
                                {
                                    //Write table at run time to db
                                    ResultToTable_cls results2Print_TableOut_obj = new ResultToTable_cls();
                                    // Same row mapping again; the Empty Model relabelling applies
                                    // to the IQVal1_NX-JT level here.
                                    results2Print_TableOut_obj.Type = oneLevelJobmanagerRes_obj_it.Name;
                                    results2Print_TableOut_obj.Check = oneCheck_obj_it.Name;
                                    results2Print_TableOut_obj.Status = oneCheck_obj_it.Result.ToString();
                                    results2Print_TableOut_obj.ErrCount = oneCheck_obj_it.ErrCount;
                                    results2Print_TableOut_obj.MaxErr = oneCheck_obj_it.MaxErr;

                                    if ((oneLevelJobmanagerRes_obj_it.Name.Equals("IQVer1_NX") | oneLevelJobmanagerRes_obj_it.Name.Equals("IQVal1_NX-JT") | oneLevelJobmanagerRes_obj_it.Name.Equals("IQVal1_NX-STP")) & oneCheck_obj_it.Name.Equals("EmptyMdl"))
                                    {
                                        results2Print_TableOut_obj.Check = "Empty Model";
                                        if (oneCheck_obj_it.Result != CadiqStatusEnum.pass)
                                        {
                                            results2Print_TableOut_obj.Status = "empty";
                                        }
                                    }

                                    LotarResultsToTableV1_obj.InsertDataIntoTable(results2Print_TableOut_obj, ref oneDSObjectData_obj_it, ltSettingsVersion, oneCheck_obj_it.RunTime, IRObjectData_obj.Objects_tbl_ID.ToString(), IRObjectData_obj.ObjectPuid, strJFProcessResultId, Cadiq_obj.CadiqWatchFile_compare_jt.WatchFile_DPNE);
                                    LotarResultsToTableV1_obj.printHeader = false;
                                }
                            }
                        }
                        stopwatch8bResults_obj.Stop();
                    }
				}

				//Print results in console at end of each iteration
				LotarResultsToTableV1_obj.PrintResultsToConsole();


				// Console block per DS: the writer's results, then the timings collected by this
				// DS's stopwatch set between separator lines.
				Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "");

				//Perf stopwatches of all objects per Job
				Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "-----------------------------------------------------------");
				Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, JobPerfStopwatches_obj.ResultsPrint(-1L));
				Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "-----------------------------------------------------------");
				Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "");


                // End of the custom-code mode: a non-"0" evaluated code is replaced by
                // GetResultCodeForCustomErrResultCodeBite applied to the saved incoming code and
                // the configured bit, while a "0" result restores the saved code. E.g. saved 0 and
                // evaluation "0" gives "0"; evaluation "300,128" is printed and then replaced.
                if (CLAs_Obj.CustomErrResultCodeBit != 0)
                {
                    if (!oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode.Equals("0"))
                    {
                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "Default Result code without CustomErrResultCode: " + oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode.ToString());

                        oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode = LOTAR_Tools_cls.GetResultCodeForCustomErrResultCodeBite(intCustomErrResultCodeBit, CLAs_Obj.CustomErrResultCodeBit);

                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "Result code with CustomErrResultCode...........: " + oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode.ToString());
                    }
                    else
                    {
                        oneDSObjectData_obj_it.ProcessData_Obj.ProcessResultCode = intCustomErrResultCodeBit.ToString();
                    }
                }
			}

			//Close db connection
			if (dbConn.State != System.Data.ConnectionState.Closed)
			{
				// A close failure is printed and does not stop Run; result copying, clean-up and
				// the final write still follow.
				try
				{
					dbConn.Close();
				}
				catch (Exception obj_excep)
				{
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "Error on closing db connection. Data source [" + dbConn.DataSource + "]");
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, obj_excep.Message);
				}
			}

			//Set result of Compare Tool to JobData2Result
			foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls oneCompObj_it in DSs)
			{
				// Every non-DS object with the DS's ItemNameRev receives its code, message,
				// extended data, link, state and warning flag. When two DSs share a revision, as a
				// STEP and a JT representation of one assembly can, the later DS in DSs order
				// overwrites the values copied from the earlier one.
				foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls oneObjDS in JobData_Obj.ObjectDataSet_Obj.Values)
				{
					//result must be collected only to N4 objects (there are only N4 objects - just to be sure)
					//collect results to all corresponding IR objects (IR belongs to DS)
					if (!oneObjDS.ObjectClass.Equals("DS"))
					{
						if (oneCompObj_it.ObjectIr.ItemNameRev.Equals(oneObjDS.ObjectIr.ItemNameRev))
						{
							oneObjDS.ProcessData_Obj.ProcessResultCode = oneCompObj_it.ProcessData_Obj.ProcessResultCode;
                            oneObjDS.ProcessData_Obj.ProcessResultMsg = oneCompObj_it.ProcessData_Obj.ProcessResultMsg;
                            oneObjDS.ProcessData_Obj.ProcessResultExtendedData = oneCompObj_it.ProcessData_Obj.ProcessResultExtendedData;
                            oneObjDS.ProcessData_Obj.ProcessResultLink = oneCompObj_it.ProcessData_Obj.ProcessResultLink;

                            oneObjDS.ProcessData_Obj.ProcessState = oneCompObj_it.ProcessData_Obj.ProcessState;
                            oneObjDS.ProcessData_Obj.ProcessResultHasWarning = oneCompObj_it.ProcessData_Obj.ProcessResultHasWarning;
						}
					}
				}
			}

			//Clean up job folder + Clean up tempfolder
			if (!CLAGlobal.Instance.Test)
			{
			    // In test mode the work files stay in place; otherwise the temp folder and the job
			    // folder are cleared of run files.
			    CleanUpCadiqFiles(CLAs_Obj.CadiqTempFolder, CLAs_Obj.CadiqJobFolder);	//cleans folders!!! only delete cadiq exec used files not org files!!!!!
            }

			//store process results in db
			VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls progressStateInterpreter = new VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls();
			// Every object of the package, DS objects included, is stamped with the job's
			// process-state column, an interpreted current state and an end time.
			foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls oneObjValue_it in JobData_Obj.ObjectDataSet_Obj.Values)
			{
				VALSALOR.PlmJobManager.JobServer.ObjectData_cls oneObj_it = oneObjValue_it;

				//Process state to interpreted enum JFPSTATE+JFC-specific
				oneObj_it.ObjectDataTableProcStateCol = JobData_Obj.JobData_Obj.ProcessProcStateCol;
				// The column is assigned before ProcessStateInterpreted is called with the object
				// by ref and the job data.
				oneObj_it.ObjectProcStateColStatusCur = progressStateInterpreter.ProcessStateInterpreted(ref oneObj_it,JobData_Obj.JobData_Obj);
                oneObj_it.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
			}

			JobData_Obj.JobData_Obj.ProcessEntireTimeEnd = System.DateTime.Now;
			// The evaluated package is stored as JobData1ToProcess even when it came from
			// JobData2Result, and whatever JobData2Result_Write returns is Run's result.
			CLAGlobal_Obj.JobData1ToProcess = JobData_Obj;

			//Write set of JobData1ToProcess objects => write changed 'work' objects = JobData1ToProcess to dir and later move to org dir with outputs
			//Return state
			return CLAGlobal_Obj.JobData2Result_Write();
		}


        /// <summary>
        /// Writes one placeholder row for a check type that did not run: check "AllChecks", status
        /// "np", ErrCount 1, MaxErr 100 and no run time, tied to the given IR's ids. Lowering
        /// printHeader afterwards means only the first of a group of calls carries the header flag.
        /// </summary>
        void ChecksNotProcessedWriteToDb(ref LotarResultsToTableV1_cls lotarResultsToTableV1_obj_p, string type_p, ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectDataset_obj_p, ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls currentItemRevObj_p, string ltSettingsVersion_p, string JFProcessResultId_p, string FileName_p)
		{
			ResultToTable_cls ResultToTable_obj = new ResultToTable_cls();
			ResultToTable_obj.Type = type_p;
			ResultToTable_obj.Check = "AllChecks";
			ResultToTable_obj.Status = "np";
			ResultToTable_obj.ErrCount = 1;
			ResultToTable_obj.MaxErr = 100;

			//Write table at run time to db
			lotarResultsToTableV1_obj_p.InsertDataIntoTable(ResultToTable_obj, ref objectDataset_obj_p, ltSettingsVersion_p, null, currentItemRevObj_p.Objects_tbl_ID.ToString(), currentItemRevObj_p.ObjectPuid, JFProcessResultId_p, FileName_p);
			lotarResultsToTableV1_obj_p.printHeader = false;
		}

        /// <summary>
        /// Identical to ChecksNotProcessedWriteToDb except for the status "empty", used when the
        /// model held nothing to check.
        /// </summary>
        void EmptyModelCheckWriteToDb(ref LotarResultsToTableV1_cls lotarResultsToTableV1_obj_p, string type_p, ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectDataset_obj_p, ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls currentItemRevObj_p, string ltSettingsVersion_p, string JFProcessResultId_p,string FileName_p)
		{
			ResultToTable_cls ResultToTable_obj = new ResultToTable_cls();
			ResultToTable_obj.Type = type_p;
			ResultToTable_obj.Check = "AllChecks";
			ResultToTable_obj.Status = "empty";
			ResultToTable_obj.ErrCount = 1;
			ResultToTable_obj.MaxErr = 100;

			//Write table at run time to db
			lotarResultsToTableV1_obj_p.InsertDataIntoTable(ResultToTable_obj, ref objectDataset_obj_p, ltSettingsVersion_p, null, currentItemRevObj_p.Objects_tbl_ID.ToString(), currentItemRevObj_p.ObjectPuid, JFProcessResultId_p, FileName_p);
			lotarResultsToTableV1_obj_p.printHeader = false;
        }

        /// <summary>
        /// Appends one line per file found directly in the revision's work folder, which is named
        /// ItemName_Rev under the job folder, e.g. Job\A1_B. Each line has the form
        /// "ObjectCliName;full file path". A missing or unreadable folder yields no lines, and a
        /// failed append only skips that file, so the list can end up partial.
        /// </summary>
        void MoveToSipInputFileGen(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectData_obj_p, string cadiqJobFolder_p, string moveToSipInputFile_DPNE_p)
        {
            string jobWorkFolderIr_DPNE = System.IO.Path.Combine(cadiqJobFolder_p, objectData_obj_p.ObjectIr.ItemName + "_" + objectData_obj_p.ObjectIr.Rev);

            List<string> jobWorkFolderIr_fileDPNE_list = new List<string>();

            try
            {
                //All files of Job Dir => files handles should get closed during queystate.
                jobWorkFolderIr_fileDPNE_list.AddRange(System.IO.Directory.GetFiles(jobWorkFolderIr_DPNE, "*.*", System.IO.SearchOption.TopDirectoryOnly));
            }
            catch (Exception obj_errDel_cm) { }

            foreach (string fileDPNE_it in jobWorkFolderIr_fileDPNE_list)
            {
                try
                {
                    // AppendAllText creates the list file when it does not exist, so lines from
                    // several DSs and Runs accumulate in one file.
                    System.IO.File.AppendAllText(moveToSipInputFile_DPNE_p, String.Format("{0};{1}{2}", objectData_obj_p.ObjectCliName, fileDPNE_it, System.Environment.NewLine));
                }
                catch (Exception fileAppendErr)
                {
                    //ignore
                }
            }
        }

		/// <summary>
		/// Cleans up all files in provided folders. Whole cadiq caller user directory should not
		/// contain files. If so, they should get archived.
		/// </summary>
        void CleanUpCadiqFiles(string cadiqTempFolder_p, string cadiqJobFolder_p)
		{
			// Collects top-level files only: every file in the temp folder, plus the run outputs
			// in the job folder matching *.iq* and *.stp. A missing folder is skipped.
			List<string> fileDPNEAll_list = new List<string>();

			//Delete .iq* from cadiq or USER temp dir
			if (System.IO.Directory.Exists(cadiqTempFolder_p))
			{
				//All .iq* files
				fileDPNEAll_list.AddRange(System.IO.Directory.GetFiles(cadiqTempFolder_p, "*.*", System.IO.SearchOption.TopDirectoryOnly));
			}

			//Delete .iqw from job dir
			if (System.IO.Directory.Exists(cadiqJobFolder_p))
			{
				//All .iq* files
				fileDPNEAll_list.AddRange(System.IO.Directory.GetFiles(cadiqJobFolder_p, "*.iq*", System.IO.SearchOption.TopDirectoryOnly));

				//Step files generated by cadiq orgFile.prt (CadIQ generates it)
				fileDPNEAll_list.AddRange(System.IO.Directory.GetFiles(cadiqJobFolder_p, "*.stp", System.IO.SearchOption.TopDirectoryOnly));

			}

			// Each delete is tried on its own; a failure, e.g. a locked file, is ignored and the
			// loop goes on, and only successful deletions are printed.
			foreach (string fileDPNE_it in fileDPNEAll_list)
			{
				try
				{
					System.IO.File.Delete(fileDPNE_it);
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, String.Format("file was successfully deleted: {0}", fileDPNE_it));
				}
				catch (Exception obj_errDel_cm)
				{
				}
			}
		}

		/// <summary>
		/// Parse results and write to own container
		/// </summary>
		private CadiqResultForJobManager_cls CadiqWatchFileToJobManagerResultParse(CadiqWatchFile_cls CadiqWatchFile_obj_p, CadIQWatchFileType CadIQWatchFileType_p)
		{
			// Builds one CadiqLevelForJobmanager_cls per watch-file level, in file order, then one
			// checker entry per checker of that level.
			CadiqResultForJobManager_cls CadiqResultForJobManager_obj = new CadiqResultForJobManager_cls();

			//Set Header names
            foreach (CadiqLevel_cls oneLevel_obj_it in CadiqWatchFile_obj_p.Levels)
			{
				CadiqLevelForJobmanager_cls ResultForJobmanager_obj = new CadiqLevelForJobmanager_cls();

				// Added to the result before it is filled; it is a reference, so the assignments
				// below still show up in the returned list.
				CadiqResultForJobManager_obj.CadiqLevelsForJobmanager.Add(ResultForJobmanager_obj);

				ResultForJobmanager_obj.Result = oneLevel_obj_it.JobMgrStatus;

				ResultForJobmanager_obj.Level = oneLevel_obj_it.Level;

				// Names depend on level and file type. Level 1 reuses the level 3 name for
				// compares (IQVal1_*) and the level 4 name for capture (IQVer1_NX). Levels 5 and 3
				// of a capture file, and any level outside "1" to "5", get no name.
				string levelNameSwitch = oneLevel_obj_it.Level;
				switch (levelNameSwitch)
				{
					case "5":
						if (CadIQWatchFileType_p == CadIQWatchFileType.StepCompare)
						{
							ResultForJobmanager_obj.Name = "IQVal2_NX-STP";
						}
						else if (CadIQWatchFileType_p == CadIQWatchFileType.JTCompare)
						{
							ResultForJobmanager_obj.Name = "IQVal2_NX-JT";
						}
						break;
					case "4":
						if (CadIQWatchFileType_p == CadIQWatchFileType.StepCompare)
						{
							ResultForJobmanager_obj.Name = "IQVer1_STP";
						}
						else if (CadIQWatchFileType_p == CadIQWatchFileType.JTCompare)
						{
							ResultForJobmanager_obj.Name = "IQVer1_JT";
						}
						else if (CadIQWatchFileType_p == CadIQWatchFileType.PrtCapture)
						{
							ResultForJobmanager_obj.Name = "IQVer1_NX";
						}
						break;
					case "3":
						if (CadIQWatchFileType_p == CadIQWatchFileType.StepCompare)
						{
							ResultForJobmanager_obj.Name = "IQVal1_NX-STP";
						}
						else if (CadIQWatchFileType_p == CadIQWatchFileType.JTCompare)
						{
							ResultForJobmanager_obj.Name = "IQVal1_NX-JT";
						}
						break;
					case "2":
						if (CadIQWatchFileType_p == CadIQWatchFileType.StepCompare)
						{
							ResultForJobmanager_obj.Name = "IQVer2_STP";
						}
						else if (CadIQWatchFileType_p == CadIQWatchFileType.JTCompare)
						{
							ResultForJobmanager_obj.Name = "IQVer2_JT";
						}
						else if (CadIQWatchFileType_p == CadIQWatchFileType.PrtCapture)
						{
							ResultForJobmanager_obj.Name = "IQVer2_NX";
						}
						break;
					case "1":
						if (CadIQWatchFileType_p == CadIQWatchFileType.StepCompare)
						{
							ResultForJobmanager_obj.Name = "IQVal1_NX-STP";
						}
						else if (CadIQWatchFileType_p == CadIQWatchFileType.JTCompare)
						{
							ResultForJobmanager_obj.Name = "IQVal1_NX-JT";
						}
						else if (CadIQWatchFileType_p == CadIQWatchFileType.PrtCapture)
						{
							ResultForJobmanager_obj.Name = "IQVer1_NX";
						}
						break;
				}

                foreach (CadiqChecker_cls oneChecker_obj_it in oneLevel_obj_it.CadiqCheckers)
				{

					// ********************************
					// * get only ver/val check from check results          *
					// ********************************
					string checkName = oneChecker_obj_it.Code;
					// The checker's Code is the name when present; an empty Code falls back to
					// CadiqName.
					if (checkName.Equals(""))
					{
						checkName = oneChecker_obj_it.CadiqName;
					}

					CadiqCheckerForJobManager_cls CheckerForJobManager_obj = new CadiqCheckerForJobManager_cls();

					CheckerForJobManager_obj.Name = checkName;

					CheckerForJobManager_obj.Result = oneChecker_obj_it.JobMgrStatus;

					// Hot becomes the error count and Time the run time stored with each database
					// row.
					CheckerForJobManager_obj.ErrCount = oneChecker_obj_it.Hot;

					CheckerForJobManager_obj.RunTime = oneChecker_obj_it.Time;

					// Any Extreme text containing "N/A" gives a null MaxErr; otherwise "1,5" is
					// read as 1.5.
					if (!oneChecker_obj_it.Extreme.Contains("N/A"))
					{
						//Cast Extreme string to number. It was missing. Now it is available by this modification.
						try
						{

							// A ',' is replaced by '.' before conversion with the invariant
							// culture. If conversion fails, MaxErr is set to int.MinValue
							// (-2147483648).
							CheckerForJobManager_obj.MaxErr = Convert.ToDouble(oneChecker_obj_it.Extreme.Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);
						}
						catch (Exception exc)
						{
							CheckerForJobManager_obj.MaxErr = -2147483648;
						}
					}
					else
					{
						CheckerForJobManager_obj.MaxErr = null;
					}

					// One non-passing EmptyMdl checker in any level marks the whole file as an
					// empty model; nothing in this method sets the flag back to false.
					if (CheckerForJobManager_obj.Name.Equals("EmptyMdl"))
					{
						if (CheckerForJobManager_obj.Result != CadiqStatusEnum.pass)
						{
							CadiqResultForJobManager_obj.EmptyModel = true;
						}
					}

					ResultForJobmanager_obj.CadiqCheckersForJobManager.Add(CheckerForJobManager_obj);
				}
			}
			return CadiqResultForJobManager_obj;
		}

		// ********************************
		// ***          METHODS     End   ***
		// ********************************
		// ********************************
		// ***    Enums - Start         ***
		// ********************************
        public enum CadIQWatchFileType : int
        {
            /// <summary>
            /// Chooses the level naming in CadiqWatchFileToJobManagerResultParse: StepCompare and
            /// JTCompare for the two compare files, PrtCapture for the capture file.
            /// </summary>
            StepCompare = 0,
            PrtCapture = 1,
            JTCompare = 2
        }
		// ********************************
		// ***    Enums - End           ***
		// ********************************
	}

}
