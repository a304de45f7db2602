/*
 * Evaluates CheckMate logs for the data set objects of a job packet, writes each checker's result
 * to the database and folds the outcome into the packet's process data. Run picks the packet and
 * sorts its objects by ObjectClass. For every "DS" object that passes the ObjectCliName filter, it
 * parses the log, sets the result code, warning flag and message, and inserts one table row per
 * checker. Afterwards it closes the shared SqlConnection, copies each DS result onto non-DS
 * objects with the same ItemNameRev, stamps end times and stores the packet back before returning
 * JobData2Result_Write.
 */
using Microsoft.VisualBasic;

using System;
using System.Collections.Generic;
using System.Data;

using System.Data.SqlClient;

 


namespace JobManager.CmdTools
{
  public class LOTAR_2014_02_01_CheckMateLogEval
  {
		/// <summary>
		/// Both fields are set only by the constructor, which must run before Run.
		/// </summary>
		JobManager.CmdTools.LongTermArchivement_2014_02.CLAs_cls CLAs_Obj;
		JobManager.CmdTools.Contracts.ICLAGlobal CLAGlobal_Obj;

    public LOTAR_2014_02_01_CheckMateLogEval(ref JobManager.CmdTools.LongTermArchivement_2014_02.CLAs_cls CLAs_Obj_p, ref JobManager.CmdTools.Contracts.ICLAGlobal CLAGlobal_Obj_p)
    {

			CLAs_Obj = CLAs_Obj_p;
			CLAGlobal_Obj = CLAGlobal_Obj_p;

    }


		public VALSALOR.Tools.JF_Return_cls Run()
		{
			bool rssfalg = false;
			VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls tJPA = default(VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls);
			// A packet that already holds results is evaluated as it is. Otherwise the input
			// packet is used, and rssfalg makes each DS start from code "0" and an empty message.
			if (CLAGlobal_Obj.JobData2Result.ObjectDataSet_Obj.Count > 0)
			{
				tJPA = CLAGlobal_Obj.JobData2Result;
			}
			else
			{
				tJPA = CLAGlobal_Obj.JobData1ToProcess;
				rssfalg = true;
			}
			// One connection serves every DS object. The explicit SQLConnectionString wins when it
			// is non-empty; otherwise the settings string is used.
			SqlConnection conVLadS = new SqlConnection();
			string passwordWithOutSalt = CLAGlobal.Instance.JobMgr_Settings_Obj.ServerSettings.MSSQL_DB_Password_Plaintext;
			if (!CLAGlobal.Instance.SQLConnectionString.Equals(""))
			{
				conVLadS.ConnectionString = CLAGlobal.Instance.SQLConnectionString;
			}
			else
			{
				conVLadS.ConnectionString = CLAGlobal.Instance.JobMgr_Settings_Obj.ServerSettings.MyAppl_DBConnectionString;
			}
			List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls> DSList = new List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls>();
			List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls> IRList = new List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls>();
			List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls> IList = new List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls>();
			//investigate the packet
			
			foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls t1 in tJPA.ObjectDataSet_Obj.Values)
			{
				//interpret objectclass
				if (t1.ObjectClass.Equals("DS"))
				{
					DSList.Add(t1);
				}
				else if (t1.ObjectClass.Equals("IR"))
				{
					IRList.Add(t1);
				}
				else if (t1.ObjectClass.Equals("I"))
				{
					IList.Add(t1);
				}
	
			}

			foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls tDS in DSList)
			{
				VALSALOR.PlmJobManager.JobServer.ObjectData_cls t1 = tDS;
				VALSALOR.PlmJobManager.JobServer.ObjectData_cls t2 = new VALSALOR.PlmJobManager.JobServer.ObjectData_cls();
				// Takes the first IR with the same ItemNameRev. With no match, t2 stays a new
				// ObjectData_cls, and its Objects_tbl_ID is written with every row below.
				foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls t3 in IRList)
				{
					if (t3.ObjectIr.ItemNameRev.Equals(t1.ObjectIr.ItemNameRev))
					{
						t2 = t3;
                        break;
					}
				}

				// An empty ObjectCliName argument processes every DS. Otherwise only DS objects
				// whose name matches case-insensitively are evaluated, and the rest keep their
				// process data.
				if (string.IsNullOrEmpty (CLAs_Obj.ObjectCliName) || t1.ObjectCliName.ToUpper().Equals(CLAs_Obj.ObjectCliName.ToUpper()))
				{
					if (rssfalg)
					{
						t1.ProcessData_Obj.ProcessResultCode = "0";
						t1.ProcessData_Obj.ProcessResultMsg = "";

					}
				 

					int exitcode = default(int);
					// With a custom bit set, the incoming code is saved in exitcode (0 if it does
					// not parse) and reset to "0", so the checks below decide pass or fail alone.
					// The saved code is used again after the table insert.
					if (CLAs_Obj.CustomErrResultCodeBit != 0)
					{
						int.TryParse(t1.ProcessData_Obj.ProcessResultCode, out exitcode);
						t1.ProcessData_Obj.ProcessResultCode = "0";
					}

					LOTAR_2014_02_01_CheckMate_cls t4 = new LOTAR_2014_02_01_CheckMate_cls(CLAs_Obj.CheckMateLogFile, CLAs_Obj.Convert_Report_Settings, t1.ObjectFromSiteID);

					if (t4.CheckMateProfiles.Count == 0)
					{
						t1.ProcessData_Obj.ProcessResultCode = "103";
                        VALSALOR.PlmJobManager.JobServer.ObjectProcessData_cls tOPD = t1.ProcessData_Obj;
						tOPD.ProcessResultMsg += "[CheckMate:ERR:No CheckMate Levels, check CheckMate XML]";
					}
					else
					{
						foreach (CheckMateProfile t5 in t4.CheckMateProfiles)
						{
							// Any failing profile sets "103", while a warning counts only while
							// the code is still "0", so order matters. For example, [warning,
							// fail] leaves HasWarning true with code 103, but [fail, warning]
							// leaves it false. Every profile appends "[name:status]" to the
							// message.
							if (t5.status.ToUpper().Equals("fail".ToUpper()))
							{
								t1.ProcessData_Obj.ProcessResultCode = "103";
							}
							if (t5.status.ToUpper().Equals("warning".ToUpper()) & t1.ProcessData_Obj.ProcessResultCode.Equals("0"))
							{
								t1.ProcessData_Obj.ProcessResultHasWarning = true;
							}
                            VALSALOR.PlmJobManager.JobServer.ObjectProcessData_cls tOPD = t1.ProcessData_Obj;
							tOPD.ProcessResultMsg += "[" + t5.name + ":" + t5.status + "]";
						}

					}


                    // A non-empty def file path that does not contain the base path (compared
                    // case-insensitively) adds a warning message. It raises the flag only if
                    // nothing has failed.
                    if (!t4.CheckMateDefFile_DPNE.Equals("") && !t4.CheckMateDefFile_DPNE.ToUpper().Contains(t4.checkMateDefFileBasePath_DP.ToUpper()))
					{
                        VALSALOR.PlmJobManager.JobServer.ObjectProcessData_cls tOPD = t1.ProcessData_Obj;
						tOPD.ProcessResultMsg += "[CheckMateDefFile:WRN:Def file does not contain the base path, check 'cur_file' in CheckMate xml!]";
						if (t1.ProcessData_Obj.ProcessResultCode.Equals("0"))
						{
							t1.ProcessData_Obj.ProcessResultHasWarning = true;
						}
					}




					//write into table Objects
					JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "DEBUG: before LTSettingsVersionGet", true);
					string _LTSettingsVersion = LOTAR_Tools_cls.LTSettingsVersionGet();

					//check if ir already there
					string ir_puid = LOTAR_Tools_cls.IrPuidFromDataSetGet(ref t1, ref IRList);

					Guid objects_tbl_id = t1.Objects_tbl_ID;
					string JMProcess_ResultIdFN = "";
					VALSALOR.Tools.JF_Stopwatch_cls aSW = null;
					VALSALOR.Tools.JF_Stopwatch_cls aSW_MSBuild = null;
					// The result id is looked up once per DS, using the packet name of
					// CLAGlobal.Instance.JobData1ToProcess rather than that of tJPA.
					JMProcess_ResultIdFN = LotarResultsToTableV1_cls.JMProcessResultIdGet(ref conVLadS, objects_tbl_id.ToString(), CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessPacketName, passwordWithOutSalt, ref aSW, ref aSW_MSBuild);
					LotarResultsToTableV1_cls CheckMateResults2Table = new LotarResultsToTableV1_cls(ref conVLadS, passwordWithOutSalt);
					// printHeader is true only for the first row this writer inserts and is
					// cleared after each insert, so each DS gets its header once.
					CheckMateResults2Table.printHeader = true;
					foreach (CheckMateProfile t5 in t4.CheckMateProfiles)
					{
						foreach (CheckMateChecker t6 in t5.checkMateCheckers)
						{	
							ResultToTable_cls aR = new ResultToTable_cls();
							aR.Type = t5.name;
							aR.Check = t6.name;
							aR.Status = t6.status;
							aR.ErrCount = t6.totalSetCount;
							aR.MaxErr = t6.maxErrorValue;
							// Inserts one row per checker of every profile. A DS whose profiles
							// have no checkers writes no rows, but PrintResultsToConsole is still
							// called.
							CheckMateResults2Table.InsertDataIntoTable(aR, ref t1, _LTSettingsVersion, null, t2.Objects_tbl_ID.ToString(), ir_puid, JMProcess_ResultIdFN, t4.CheckMateDefFile_DPNE);
							CheckMateResults2Table.printHeader = false;
						}
					}
					CheckMateResults2Table.PrintResultsToConsole();


					if (CLAs_Obj.CustomErrResultCodeBit != 0)
					{
						if (!t1.ProcessData_Obj.ProcessResultCode.Equals("0"))
						{
							JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Default Result code without CustomErrResultCode: " + t1.ProcessData_Obj.ProcessResultCode.ToString(), true);
							// A failed run gets a code computed from the saved exitcode and the
							// bit. A passing run gets the saved code back: an incoming "5" with
							// all profiles passing ends as "5", not "0".
							t1.ProcessData_Obj.ProcessResultCode = LOTAR_Tools_cls.GetResultCodeForCustomErrResultCodeBite(exitcode, CLAs_Obj.CustomErrResultCodeBit);
							JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Result code with CustomErrResultCode...........: " + t1.ProcessData_Obj.ProcessResultCode.ToString(), true);
						}
						else
						{
							t1.ProcessData_Obj.ProcessResultCode = exitcode.ToString();
						}
					}

				}


			}

            // Closed once, after all DS objects. A failure to close is printed with the connection
            // string and does not stop the run.
            if (conVLadS.State != ConnectionState.Closed)
            {
                try
                {
                    conVLadS.Close();
                }
                catch (System.Exception exSQL)
                {
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Error on closing db connection. Connection String [" + conVLadS.ConnectionString + "]", true);
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, exSQL.Message, true);
                }
            }

			// Copies each DS outcome onto every non-DS object with the same ItemNameRev. When
			// several DS objects share one ItemNameRev, the last one in DSList wins.
			foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls t1 in DSList)
			{
				foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls t2 in tJPA.ObjectDataSet_Obj.Values)
				{
					if (!t2.ObjectClass.Equals("DS") && t1.ObjectIr.ItemNameRev.Equals(t2.ObjectIr.ItemNameRev))
					{
						t2.ProcessData_Obj.ProcessResultCode = t1.ProcessData_Obj.ProcessResultCode;
						t2.ProcessData_Obj.ProcessResultMsg = t1.ProcessData_Obj.ProcessResultMsg;
						t2.ProcessData_Obj.ProcessResultExtendedData = t1.ProcessData_Obj.ProcessResultExtendedData;
						t2.ProcessData_Obj.ProcessResultLink = t1.ProcessData_Obj.ProcessResultLink;
						t2.ProcessData_Obj.ProcessState = t1.ProcessData_Obj.ProcessState;
						t2.ProcessData_Obj.ProcessResultHasWarning = t1.ProcessData_Obj.ProcessResultHasWarning;
					}
				}
			}


			VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls Interpr_Obj = new VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls();
			// Every object in the packet, not just the evaluated ones, gets the process state
			// column, its interpreted state and an end time.
			foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls tObj in tJPA.ObjectDataSet_Obj.Values)
			{
				VALSALOR.PlmJobManager.JobServer.ObjectData_cls t1 = tObj;
				t1.ObjectDataTableProcStateCol = tJPA.JobData_Obj.ProcessProcStateCol;
				t1.ObjectProcStateColStatusCur = Interpr_Obj.ProcessStateInterpreted(ref t1, tJPA.JobData_Obj);
				t1.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;

			}
			tJPA.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
			// The evaluated packet is stored as JobData1ToProcess, even when it was taken from
			// JobData2Result, before the result is written and returned.
			CLAGlobal_Obj.JobData1ToProcess = tJPA;

 
			return CLAGlobal_Obj.JobData2Result_Write ();
		}

	}

}
