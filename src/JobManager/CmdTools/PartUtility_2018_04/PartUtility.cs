/*
 * Runs the refile program once for each dataset named in an input list, and prepares those input
 * lists from the job data. PartUtilityProcessDataSets_cls reads the list and matches each name
 * against the job's result data. For each match it creates a temp directory, points the temp
 * environment variables at it, runs the external program through Tools.ShellExecute, and reads the
 * log files to set a result code. It then writes the whole result package. PartUtility_cls loads
 * JobData1ToProcess, splits its objects into site-owned (SO) and replica (RO) groups, and writes a
 * deduplicated input list for each group into its own temp directory.
 */
using System;
using Microsoft.VisualBasic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;

using VALSALOR.Tools;
using static VALSALOR.Tools.JF_ToolsFile;
using static VALSALOR.Tools.JF_ToolsString;
using static VALSALOR.Tools.JF_ToolsList;
using VALSALOR.PlmJobManager.JobServer;
using static VALSALOR.PlmJobManager.JobServer.NameMapping;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.Contracts;
using JobManager.CmdTools.Controller.Manager.Lib;
using JobManager.CmdTools.Controller.Manager.LogLib;

namespace JobManager.CmdTools.PartUtility_2018_04
{
	/// <summary>
	/// Works on the shared CLAGlobal.Instance result data in place. Each matched dataset's
	/// ProcessData_Obj carries its result code and message, and Run persists them through
	/// JobData2Result_Write at the end.
	/// </summary>
	public class PartUtilityProcessDataSets_cls
	{
		CLAs_cls CLAs_Obj;
		/// <summary>
		/// Highest ResultCode returned by any RefileExecute call so far (exceptions count as 1).
		/// Run publishes it as RfPrgExitCode once every dataset has been processed.
		/// </summary>
		int exitCode;

		/// <summary>
		/// Per-dataset log paths, overwritten on each loop pass. They must be set before
		/// RefileExecute and EvaluateResult, which read these fields rather than taking parameters.
		/// </summary>
		string RfJobLog_DPNE;
		string RfFailedLog_DPNE;

		public PartUtilityProcessDataSets_cls(CLAs_cls cla_p)
		{
			exitCode = 0;
			CLAs_Obj = cla_p;
		}


		/// <summary>
		/// Early returns (input list missing or unreadable) carry only ErrMsg and leave the result
		/// data unwritten. Once datasets are being processed, a failure in one only sets that
		/// dataset's result code and the loop goes on.
		/// </summary>
		public JF_Return_cls Run()
		{
			JF_Return_cls return_cls = new JF_Return_cls();
			JF_FileProcessing_cls dataSetsToPU_FileOld_Obj = new JF_FileProcessing_cls(CLAs_Obj.RfInputList_DPNE);

			if (File.Exists(CLAs_Obj.RfInputList_DPNE))
			{
				try
				{
					// read all from input
					dataSetsToPU_FileOld_Obj.FileReadAllText();
					Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "DSList Read OK", dataSetsToPU_FileOld_Obj.FileDef.File_DPNE);
				}
				catch (Exception ex1)
				{
					string errText = string.Format("Error on reading file: [{0}]", CLAs_Obj.RfInputList_DPNE);
					Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "InputFile Read", errText);
					Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "InputFile Read", ex1.Message);

					return_cls.ErrMsg = errText;
					return_cls.Ex = ex1;
					return return_cls;
				}
			}
			else
			{
				string errText = string.Format("DSList Read file does not exist: [{0}]", CLAs_Obj.RfInputList_DPNE);
				Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "ERR", errText);

				return_cls.ErrMsg = errText;
				return return_cls;
			}

			List<ObjectData_cls> OD_DataSets_List = new List<ObjectData_cls>();

			// Each input line picks at most one dataset: the first one found in enumeration order.
			// A UGMASTER matches by prefix and any other type only by exact name. For example,
			// line "P100" matches a UGMASTER named "P100_a", but another type only if its name is
			// exactly "P100". Two lines that hit the same dataset add it twice, and it is then
			// refiled twice.
			foreach (string line in dataSetsToPU_FileOld_Obj.ListOfString_LinesWithOutEmptyOrCommentOut_TextLines)
			{
				Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "DS to find", line);

				// search all filtered dataset names of this job
				foreach (ObjectData_cls ObjectData_ObjCur in CLAGlobal.Instance.JobData3ResultTemp.ObjectDataSet_Obj.Values)
				{
					// fist: if is uguimaster2part create a ds-name from prtname instead of ucfname
					if ((ObjectData_ObjCur.ObjectType == UgDataSetTypeNamesTc_Enum.UGMASTER.ToString()) && ObjectData_ObjCur.ObjectCliName.StartsWith(line))
					{
						OD_DataSets_List.Add(ObjectData_ObjCur);
						Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "DS found", line);
						break;
					}
					else if (ObjectData_ObjCur.ObjectCliName.Equals(line))
					{
						OD_DataSets_List.Add(ObjectData_ObjCur);
						Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "DS found", line);
						break;
					}
				}
			}

			// execute all filtered datasets for refiling...
			foreach (ObjectData_cls ObjectDataSetCur_Item in OD_DataSets_List)
			{
				// Copied to a local because a foreach iteration variable cannot be passed by ref.
				ObjectData_cls ObjectDataSetCur_Rf = ObjectDataSetCur_Item;
				try
				{
					string NxPartName_str = ObjectDataSetCur_Rf.ObjectCliName;
					// A UGMASTER is refiled under its IrNameCLI rather than its own CLI name. This
					// matches the name written into the input list by CreateInputList_ForTc in DS
					// mode.
					if (ObjectDataSetCur_Rf.ObjectType == UgDataSetTypeNamesTc_Enum.UGMASTER.ToString()) NxPartName_str = ObjectDataSetCur_Rf.ObjectCliNameParse_Obj.IrNameCLI; // if is uguimaster2part create a ds-name from prtname instead of ucfname

					Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "Rf ObjectCliName", ObjectDataSetCur_Rf.ObjectCliName);
					Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "Rf ObjectCliName for Refile", NxPartName_str);

					// Create Job Temp
					string tempDir_DP = TempDirGet(ref ObjectDataSetCur_Rf);
					// TempDirGet logs creation errors instead of throwing, so this check is the
					// only signal of failure. Code "10" plus continue skips both the refile and
					// the log evaluation for this dataset.
					if (!Directory.Exists(tempDir_DP))
					{
						ObjectDataSetCur_Rf.ProcessData_Obj.ProcessResultCode = "10";
						ObjectDataSetCur_Rf.ProcessData_Obj.ProcessResultMsg = "[Rf:ERR on creating temp dir]";
						ObjectDataSetCur_Rf.ProcessData_Obj.ProcessResultExtendedData = string.Format("[Rf:ERR on creating JobTemp dir {0}]", tempDir_DP);

						continue;
					}
					// Set before RefileExecute so the child process inherits the per-dataset temp
					// directories.
					TempVariablesSet(tempDir_DP);
					RfJobLog_DPNE = RfJobLogGet(tempDir_DP);
					RfFailedLog_DPNE = RfFailedLogGet(tempDir_DP);

					// execute refile
					RefileExecute(ref ObjectDataSetCur_Rf, tempDir_DP, NxPartName_str);

					// Evaluate so Result
					EvaluateResult(ref ObjectDataSetCur_Rf, tempDir_DP, NxPartName_str);
				}
				catch (Exception ex1)
				{
					// Catches anything thrown by the refile or evaluation steps, so the remaining
					// datasets still run.
					ObjectDataSetCur_Rf.ProcessData_Obj.ProcessResultCode = "JM-999006";
					ObjectDataSetCur_Rf.ProcessData_Obj.ProcessResultMsg = string.Format("[Rf:EX {0} happend!]", ex1.Message);
				}
			}//end foreach
			 // all processed
			Environment.SetEnvironmentVariable("temp", CLAs_Obj.JobTemp_DP, EnvironmentVariableTarget.Process);
			Environment.SetEnvironmentVariable("RfPrgExitCode", exitCode.ToString(), EnvironmentVariableTarget.Process);

			// set process states
			ProcessStateInterpreted_cls ProcErrInterpreter_Obj = new ProcessStateInterpreted_cls();
			// Second pass over the same matched list, including datasets skipped with code "10".
			// Each one gets the state column from JobData1ToProcess, an interpreted status
			// computed from its result code, and an end time.
			foreach (ObjectData_cls ObjectDataSetCur_Item in OD_DataSets_List)
			{
				ObjectData_cls ObjectDataSetCur_Rf = ObjectDataSetCur_Item;
				ObjectDataSetCur_Rf.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
				ObjectDataSetCur_Rf.ObjectProcStateColStatusCur = ProcErrInterpreter_Obj.ProcessStateInterpreted(ref ObjectDataSetCur_Rf, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
				ObjectDataSetCur_Rf.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
			}
			CLAGlobal.Instance.JobData3ResultTemp.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
			// Writes the whole JobData3ResultTemp package, not only the matched datasets, and its
			// return value becomes Run's result.
			return_cls = CLAGlobal.Instance.JobData2Result_Write(CLAGlobal.Instance.JobData3ResultTemp);
			return return_cls;
		}


		/// <summary>
		/// Returns JobTemp_DP combined with the dataset's file-system-safe name. CreateDirectory
		/// does nothing if the directory already exists, so a rerun reuses the same directory.
		/// </summary>
		private string TempDirGet(ref ObjectData_cls ObjectDataSetCur_Obj_p)
		{
			string TempDir_DP_Rv = Path.Combine(CLAs_Obj.JobTemp_DP, ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.ObjectCliName_FileSys);

			// create JobTemp root directory if it doesn't exists
			try
			{
				Directory.CreateDirectory(TempDir_DP_Rv);
			}
			catch (Exception ex)
			{
				Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on creating directory: {0}", TempDir_DP_Rv));
				Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message);
			}

			// Create Process Job Temp
			return TempDir_DP_Rv;
		}
		/// <summary>
		/// Redirects the temp directories read by the refiled program (the UGII, TC and IMAN
		/// variables) at process level, so later child processes see them.
		/// </summary>
		private void TempVariablesSet(string tempDir_DP_p)
		{
			Environment.SetEnvironmentVariable("UGII_TMP_DIR", tempDir_DP_p, EnvironmentVariableTarget.Process);
			Environment.SetEnvironmentVariable("UGII_UGSOLIDS_TMP", tempDir_DP_p, EnvironmentVariableTarget.Process);
			Environment.SetEnvironmentVariable("TC_TMP_DIR", tempDir_DP_p, EnvironmentVariableTarget.Process);
			Environment.SetEnvironmentVariable("IMAN_TMP_DIR", tempDir_DP_p, EnvironmentVariableTarget.Process);
		}
		/// <summary>
		/// Builds the command line from PUPara. Example: "'-non_masters=yes -x'" loses its
		/// surrounding single quotes and has environment references expanded. For a UGMASTER it
		/// becomes "-non_masters=no -x". Then -part="name", -u="user", the password option and
		/// -g="group" are appended. The Replace is an exact, case-sensitive match on the text.
		/// </summary>
		private void RefileExecute(ref ObjectData_cls ObjectDataSetCur_Obj_p, string tempDir_DP_p, string partName_p)
		{
			JF_Return_cls return_cls = new JF_Return_cls();

			try
			{
				string PartUtility_strRep = CLAs_Obj.PUPara.Trim('\'');
				PartUtility_strRep = JF_ToolsString.StringEnvironValuesGet(PartUtility_strRep);

				if (ObjectDataSetCur_Obj_p.ObjectType == UgDataSetTypeNamesTc_Enum.UGMASTER.ToString())
				{
					PartUtility_strRep = PartUtility_strRep.Replace("-non_masters=yes", "-non_masters=no");
				}

				// complete cmd line
				PartUtility_strRep = string.Format("{0} -part=\"{1}\" -u=\"{2}\" {3} -g=\"{4}\"", PartUtility_strRep, partName_p, CLAGlobal.Instance.u, CLAGlobal.Instance.p_pf_PwOptGet, CLAGlobal.Instance.g);

				// Execcute part utility for every dataset
				string pwOpt_str = CLAGlobal.Instance.p_pf_PwOptGet;
				Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "Rf Dataset", partName_p);
				Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "RfPara 1 input", CLAs_Obj.PUPara);
				// The password option text is replaced with "***" so it never reaches the verbose
				// log.
				Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "RfPara 2 final", string.IsNullOrEmpty(pwOpt_str) ? PartUtility_strRep : PartUtility_strRep.Replace(pwOpt_str, "***"));

				bool shellWait_b = true;
				string shellStdOut_DPNE = null;
				string shellErrOut_DPNE = null;
				// Waits for the program, bounded by ShellMaxDurationSEC_to_mSEC. The 2000 ms gap
				// gives the program time to finish writing files, and RfJobLog_DPNE is passed as
				// the job log.
				return_cls = Tools.ShellExecute(
									 "Refile NX Dataset:" + partName_p,
									 CLAs_Obj.RfProg_DPNE,
									 PartUtility_strRep,
									 ref shellWait_b,
									 ref shellStdOut_DPNE,
									 ref shellErrOut_DPNE,
									 CLAGlobal.Instance.ShellMaxDurationSEC_to_mSEC,
									 null,
									 2000,// time gap for file writing
									 RfJobLog_DPNE,
									 ""
									 );
			}
			catch (Exception ex)
			{
				Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on refiling part: {0}", ObjectDataSetCur_Obj_p.ObjectCliName));
				Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message);
				return_cls.ResultCode = 1;
			}
			finally
			{
				// Runs on success and on exception, so exitCode only ever rises.
				if (return_cls.ResultCode > exitCode) exitCode = return_cls.ResultCode;
			}
		}
		/// <summary>
		/// Starts from the default JM-999004 and scans the refile log lines. A line is relevant
		/// when, after StringRemoveSpecialChars with '_' and upper-casing, it contains the part
		/// name. A success phrase sets "0" and stops the scan. A failure phrase sets PU-DS and
		/// keeps scanning. Example: "Failed to refile P100" then "Error explanation: xyz" gives
		/// PU-DS, then Rf-DS with a message built from the second line.
		/// </summary>
		private void EvaluateResult(ref ObjectData_cls ObjectData_ObjCur_p, string JobTemp_DP_p, string partName_p)
		{
			EvalResult_cls evalResulter_Obj = new EvalResult_cls(CLAs_Obj, CLAGlobal.Instance);
			PUJobLogs_cls PUJobLogs_New_Obj = new PUJobLogs_cls();

			// RfJobLog_DPNE is passed by ref, so PUJobLogs_Get may replace the path that is later
			// used for the result link. Only the file name of the failed log is passed.
			PUJobLogs_New_Obj = evalResulter_Obj.PUJobLogs_Get(JobTemp_DP_p, ref RfJobLog_DPNE, ParsePath_NE(RfFailedLog_DPNE));

			// set default
			ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultCode = "JM-999004";
			ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultMsg = "[PU:ERR:No results in JobLogFile found!]";

			if (PUJobLogs_New_Obj.PUJobLogTxt.Count > 0)
			{
				bool setEndStatusFroceResult = true;
				foreach (string line in PUJobLogs_New_Obj.PUJobLogTxt)
				{
					if (StringRemoveSpecialChars(line, '_').ToUpper().Contains(StringRemoveSpecialChars(partName_p, '_').ToUpper()))
					{
						if (line.ToUpper().Contains("Successfully refiled".ToUpper()) | line.ToUpper().Contains("Part Utility operation succeed".ToUpper()))
						{
							setEndStatusFroceResult = true;
							ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultCode = "0";
							ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultMsg = string.Format("[PU:OK]");
							break;
						}
						else if (line.ToUpper().Contains("Failed to refile".ToUpper()) | line.ToUpper().Contains("Part Utility operation failed".ToUpper()))
						{
							ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultCode = "PU-DS";
							ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultMsg = string.Format("[PU:ERR]");
							setEndStatusFroceResult = false;
						}
					}
					// The explanation line does not have to name the part. It is honoured only
					// after a failure phrase has cleared the flag.
					if (!setEndStatusFroceResult && line.ToUpper().StartsWith("Error explanation: ".ToUpper()))
					{
						ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultCode = "Rf-DS";
						ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultMsg = string.Format("[Rf:ERR:{0}]", StringTrimOnWordL(line, "Error explanation: "));
						break;
					}
				}
				// Built from RfJobLog_DPNE after PUJobLogs_Get may have changed it.
				ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultLink = Tools.JobLog_lnkGen(RfJobLog_DPNE);
			}
			else
			{
				// no pureflogs supplied for this datadata!
				ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultCode = "JM-999005";
				// No log lines at all gives JM-999005. The syslog parse below still runs and may
				// change the result.
				ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultMsg = "[Rf:ERR:No RefileJobLogFile found!]";
			}

			new PUEvaluateParse_NxSyslog_cls(PUJobLogs_New_Obj).forObjectData(ref ObjectData_ObjCur_p, CLAs_Obj, true);

			// If the syslog summary shows load, display, save and end all OK, a non-zero code is
			// turned into success, marked with a warning flag.
			if ((ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultCode != "0") && (ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultMsg.Contains("Rf.NX.Syslog:LoadUp:OK,LoadDisp:OK,Save:OK,SecEnd:OK")))
			{
				ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultCode = "0";
				ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultHasWarning = true;
			}
		}



		/// <summary>
		/// Fixed log names inside the per-dataset temp directory. Together with the helpers below
		/// they share the Rf2x prefix, which keeps them sorted side by side.
		/// </summary>
		private string RfJobLogGet(string tempDir_DP_p)
		{
			return Path.Combine(tempDir_DP_p, "Rf20_RefileJob.log");
		}
		private string RfFailedLogGet(string tempDir_DP_p)
		{
			return Path.Combine(tempDir_DP_p, "Rf21_RefileFailed.log");
		}
		private string RfCmdStdOutput_DP(string tempDir_DP_p)
		{
			return Path.Combine(tempDir_DP_p, "Rf22_RefileCmdStdOutput.log");
		}
		private string RfCmdERROutput_DP(string tempDir_DP_p)
		{
			return Path.Combine(tempDir_DP_p, "Rf23_RefileCmdERROutput.log");
		}
	}


	/// <summary>
	/// Prepares the input lists before the refile runs. ExtractLists loads the job data and writes
	/// one list file per object group.
	/// </summary>
	public class PartUtility_cls
	{
		private CLAs_cls CLAs_Obj;
		private ICLAGlobal CLAGlobal_Obj;

		/// <summary>
		/// Replaced wholesale by JobDataObjectsPackage_Obj_Read, so the empty package created in
		/// the constructor only matters if nothing is read.
		/// </summary>
		private JobDataObjectsPackage_cls _JobDataObjectsPackage_Obj;
		public JobDataObjectsPackage_cls JobDataObjectsPackage_Obj
		{
			get { return _JobDataObjectsPackage_Obj; }
			set { _JobDataObjectsPackage_Obj = value; }
		}

		public PartUtility_cls(CLAs_cls CLAs_p, ICLAGlobal CLAGlobal_p)
		{
			JobDataObjectsPackage_Obj = new JobDataObjectsPackage_cls();

			CLAs_Obj = CLAs_p;
			CLAGlobal_Obj = CLAGlobal_p;
		}
		/// <summary>
		/// Loads JobData1ToProcess XML from JobRoot_DP. JobDataObjectsPackage_Obj_Write saves the
		/// same object as JobData2Result XML.
		/// </summary>
		public void JobDataObjectsPackage_Obj_Read()
		{
			JobDataObjectsPackage_Obj = JobDataObjectsPackage_cls.ReadFromXml(CLAGlobal_Obj.JobRoot_DP, JobDataObjectsPackage_cls.JobDataXmlFileType.JobData1ToProcess_xml);
		}
		public JF_Return_cls JobDataObjectsPackage_Obj_Write()
		{
			return JobDataObjectsPackage_Obj.WriteToXml(CLAGlobal_Obj.JobRoot_DP, JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
		}



		/// <summary>
		/// The SO list is written first and the RO list second. Both are attempted even if the
		/// first fails.
		/// </summary>
		public JF_Return_cls ExtractLists()
		{
			JF_Return_cls return_cls = new JF_Return_cls();

			try
			{
				ObjectsToRefile_cls ObjectsToRefile_Obj = ObjectsToRefileSplitToSOROLists();

				// create SO Pu Input List
				JF_Return_cls returnSO_cls = CreateInputList_ForTc("PUInputList for SiteObjects (SO)", "SO", ObjectsToRefile_Obj.ObjectsSOList, CLAs_Obj.JobTemp1_SO_DP, CLAs_Obj.PUInputList_NE);
				// create RO Pu Input List
				return_cls = CreateInputList_ForTc("PUInputList for ReplicaObjects (RO)", "RO", ObjectsToRefile_Obj.ObjectsROList, CLAs_Obj.JobTemp2_RO_DP, CLAs_Obj.PUInputList_NE);
				// The RO result is returned unless only the SO step recorded an exception. For
				// example, if SO failed and RO succeeded, the SO result is returned. If both
				// failed, RO's exception wins.
				if (returnSO_cls.Ex != null && return_cls.Ex == null) return_cls = returnSO_cls;
			}
			catch (Exception ex)
			{
				return_cls.Ex = ex;
			}

			return return_cls;
		}
		/// <summary>
		/// Reads the package first, so any earlier in-memory changes to JobDataObjectsPackage_Obj
		/// are discarded. An object counts as site-owned (SO) when its owning site ID equals its
		/// from-site ID, and otherwise as a replica (RO).
		/// </summary>
		private ObjectsToRefile_cls ObjectsToRefileSplitToSOROLists()
		{
			ObjectsToRefile_cls ObjectsToRefile_Obj = new ObjectsToRefile_cls();

			JobDataObjectsPackage_Obj_Read();

			foreach (ObjectData_cls ObjectData_Obj in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values)
			{
				if (ObjectData_Obj.ObjectOwningSiteID.Equals(ObjectData_Obj.ObjectFromSiteID))
				{
					ObjectsToRefile_Obj.ObjectsSOList.Add(ObjectData_Obj);
				}
				else
				{
					ObjectsToRefile_Obj.ObjectsROList.Add(ObjectData_Obj);
				}
			}

			return ObjectsToRefile_Obj;
		}
		/// <summary>
		/// Output file name is PUInputList_NE with "*_" replaced by "_PU01_", so "Rf*_List.txt"
		/// becomes "Rf_PU01_List.txt". An empty object list writes no file and returns without an
		/// exception. A directory creation failure is recorded, but the write is still tried and
		/// may overwrite Ex.
		/// </summary>
		private JF_Return_cls CreateInputList_ForTc(string RfListContendDescription, string RfListContendDescrShort, List<ObjectData_cls> ObjectList_p, string JobTemp_DP_p, string PUInputList_NE_p)
		{
			JF_Return_cls return_cls = new JF_Return_cls();
			string InputList_DPNE = Path.Combine(JobTemp_DP_p, PUInputList_NE_p.Replace("*_", "_PU01_"));

			// empty line before start of routine output for cl viewing
			Tools.PrintLine(Tools.PrintType_enum.Verbose, '.');

			if (ObjectList_p.Count > 0)
			{
				Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "PU.List Contend Descri.", RfListContendDescription);
				Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "PU.InputList_DPNE", InputList_DPNE);
				Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "PU.List Content", CLAs_Obj.PUListContent);

				// create JobTemp path if not exist
				try
				{
					if (!Directory.Exists(JobTemp_DP_p)) Directory.CreateDirectory(JobTemp_DP_p);
				}
				catch (Exception ex1)
				{
					return_cls.Ex = ex1;
				}
				InputListIR_cls rfInputList_Obj = new InputListIR_cls();

				foreach (ObjectData_cls ObjectDataSetCur_Obj in ObjectList_p)

				{
					Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "ObjectDataSetCur_Obj", ObjectDataSetCur_Obj.ToString());
					InputListItem_cls PUInputListItem_Obj = new InputListItem_cls();
					PUInputListItem_Obj.item = ObjectDataSetCur_Obj.ObjectIr.ItemName;
					PUInputListItem_Obj.rev = ObjectDataSetCur_Obj.ObjectIr.Rev;


					// IR and any unknown setting write the item-revision name. DS writes the
					// dataset's CLI name, except for UGMASTER, which also uses the item-revision
					// name.
					switch (CLAs_Obj.PUListContent.ToUpper())
					{
						case "IR":
							PUInputListItem_Obj.NameForRfInputList = ObjectDataSetCur_Obj.ObjectCliNameParse_Obj.IrNameCLI; // belibige wahl der zusammensetztung
							break;
						case "DS":
							if (ObjectDataSetCur_Obj.ObjectType == UgDataSetTypeNamesTc_Enum.UGMASTER.ToString())
							{ // is uguimaster2part create a ds-name from prtname instead of ucfname
								PUInputListItem_Obj.NameForRfInputList = ObjectDataSetCur_Obj.ObjectCliNameParse_Obj.IrNameCLI;
							}
							else
							{ // direct
								PUInputListItem_Obj.NameForRfInputList = ObjectDataSetCur_Obj.ObjectCliName;
							}
							break;
						default:
							PUInputListItem_Obj.NameForRfInputList = ObjectDataSetCur_Obj.ObjectCliNameParse_Obj.IrNameCLI;
							break;
					}

					Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "      |-> Add to PU.Li", "", false);
					// Objects whose chosen name is null or empty are left out of the list without
					// any message.
					if (!string.IsNullOrEmpty(PUInputListItem_Obj.NameForRfInputList))
					{						
						if (!RfInputListItemIsAllreadyInList(PUInputListItem_Obj, rfInputList_Obj.ItemInputList))
						{
							rfInputList_Obj.ItemInputList.Add(PUInputListItem_Obj);
							Tools.PrintMsg(Tools.PrintType_enum.Verbose, string.Format("YES -> CLI:[{0}]", PUInputListItem_Obj.NameForRfInputList));
						}
						else
							Tools.PrintMsg(Tools.PrintType_enum.Verbose, string.Format("NO  -> CLI:[{0}] because it is in list already", PUInputListItem_Obj.NameForRfInputList));
					}
				}

				// schreiben...
				try
				{
					// Names are joined with newlines and written in code page 1252, replacing any
					// existing file.
					File.WriteAllText(InputList_DPNE, ListOfStringAsString(rfInputList_Obj.CliNamesListGet(), Environment.NewLine), System.Text.Encoding.GetEncoding(1252));
					Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, string.Format("PU({0}).List generated", RfListContendDescrShort), "YES");
				}
				catch (Exception ex1)
				{
					return_cls.Ex = ex1;
				}
			}
			else
			{
				Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, string.Format("PU({0}).List generated", RfListContendDescrShort), string.Format("NO! because NO Data of type:[{0}] contained in JobData", RfListContendDescrShort));
			}
			return return_cls;
		}
		/// <summary>
		/// In IR mode two entries match when item and rev are equal ignoring case, so several
		/// datasets of one revision collapse to one line. In other modes the names are compared
		/// ignoring case. Each check scans the whole list.
		/// </summary>
		private bool RfInputListItemIsAllreadyInList(InputListItem_cls PUInputListItem_p, List<InputListItem_cls> PUInputList_p)
		{
			foreach (InputListItem_cls PUInputListItem1 in PUInputList_p)
			{
				switch (CLAs_Obj.PUListContent.ToUpper())
				{
					case "IR":
						if (PUInputListItem1.rev.ToUpper().Equals(PUInputListItem_p.rev.ToUpper()) && PUInputListItem1.item.ToUpper().Equals(PUInputListItem_p.item.ToUpper()))
							return true;
						break;
					default:

						// Dataset Check
						if (PUInputListItem1.NameForRfInputList.ToUpper().Equals(PUInputListItem_p.NameForRfInputList.ToUpper()))
							return true;
						break;
				}
			}
			return false;
		}




		public JF_Return_cls PartUtilityExecute()
		{
			JF_Return_cls return_cls = new JF_Return_cls();

			try
			{
				// read internal parameter
				GetParameter();
			}
			catch (Exception ex)
			{
				return_cls.Ex = ex;
			}
			return return_cls;
		}
		private void Ececute_part_utility(string inputList_DPNE_p, string logFile_DPNE_p, string failedLog_DPNE_p, string specificParameters_p, ref JF_Return_cls return_obj_p, string rfPara_p)
		{
			try
			{

				ProcessStartInfo info = new ProcessStartInfo();

				info.FileName = CLAs_Obj.PartUtilityExe_DPNE;
				info.Arguments = string.Format("-i={0} -log={1} -out={2} -u={3} {4} -g={5} {6} {7}", inputList_DPNE_p, logFile_DPNE_p, failedLog_DPNE_p, CLAGlobal.Instance.u, CLAGlobal.Instance.p_pf_PwOptGet, CLAGlobal.Instance.g, rfPara_p, specificParameters_p);
				bool shellWait_b = true;
				string shellStdOut_DPNE = "";
				string shellErrOut_DPNE = "";
				JobManager.CmdTools.Controller.Tools.ShellExecute("TC Refile", info.FileName, info.Arguments, ref shellWait_b, ref shellStdOut_DPNE, ref shellErrOut_DPNE, -1, null, null);
			}
			catch (Exception ex)
			{
				return_obj_p.Ex = ex;
			}
		}

		/// <summary>
		/// If RfParaFile_DPNE is non-empty, returns the file's text, or an empty string when the
		/// file is missing or unreadable. Only an empty path falls back to PUPara.
		/// </summary>
		private string GetParameter()
		{
			string PartUtilityOrigPara = "";

			if (!CLAs_Obj.RfParaFile_DPNE.Equals(""))
			{
				try
				{
					if (File.Exists(CLAs_Obj.RfParaFile_DPNE)) PartUtilityOrigPara = File.ReadAllText(CLAs_Obj.RfParaFile_DPNE);
				}
				catch (Exception ex)
				{
					// nur nicht abbrechen, weil rest optios funktiiert
				}
			}
			else
			{
				PartUtilityOrigPara = CLAs_Obj.PUPara;
			}
			return PartUtilityOrigPara;
		}
	}

}
