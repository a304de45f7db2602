/*
 * Works out, for each dataset object in the current job package, which long-term archiving step to
 * request next, and records it as a result message and code on the object. Run sorts the package
 * objects by class, reads the settings directory and timeout from the environment, and loads the
 * filter settings. For each dataset it then picks a check status from the release state and hands
 * off to one of the status handlers. The handlers share the item revision matched by Run, the
 * filter settings and the timeout, so Run must set these before any handler runs. Finally,
 * UGMASTER dataset results are copied onto related objects, process states are recomputed and the
 * job result is written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
using JobManager.CmdTools.Controller;
using JF_Tools = VALSALOR.Tools.JF_Tools;
using JF_ToolsString = VALSALOR.Tools.JF_ToolsString;

namespace JobManager.CmdTools
{
	public class LOTAR_2014_02_01_LTIngest_U_new
	{
		/// <summary>
		/// Arguments object handed in by the constructor; Run reads its Test flag,
		/// CustomErrResultCodeBit and SubDir from it.
		/// </summary>
		private JobManager.CmdTools.LongTermArchivement_2014_02.CLAs_cls CLAs_Obj;
		/// <summary>
		/// Created at the start of Run; the two process-data queries below depend on it, so they
		/// only work after Run has initialized it.
		/// </summary>
		private MyAppl_DataSource_cls Datasource_Obj = null;
		/// <summary>
		/// The "IR" object whose ItemNameRev matches the dataset being checked. Run replaces it
		/// with a new empty object for every dataset, so a dataset with no match passes an empty
		/// object to the filter checks instead of the previous dataset's revision.
		/// </summary>
		private ObjectData_cls actObjectItemRev_obj {get ;set ;}
		/// <summary>
		/// Settings directory taken from the Y_LT_SETTINGS environment variable; filter settings
		/// are loaded from it, and each dataset fails with code 90 if it does not exist.
		/// </summary>
		private string _Y_LT_Settings_DP = "";
		private string Y_LT_Settings_DP {
			get { return _Y_LT_Settings_DP; }
			set { _Y_LT_Settings_DP = value; }
			
		}
		/// <summary>
		/// Timeout in seconds, compared with elapsed TotalSeconds in CheckStatusChecking. The
		/// default of 250000 s is about 69.4 hours.
		/// </summary>
		private int _LT_Timeout = 250000;
		private int LT_Timeout {
			get { return _LT_Timeout; }
			set { _LT_Timeout = value; }
			
		}
		/// <summary>
		/// Read from the environment in Run and only written to the log.
		/// </summary>
		private string _Y_LT_SETTINGS_VERSION = "";
		private string Y_LT_SETTINGS_VERSION {
			get { return _Y_LT_SETTINGS_VERSION; }
			set { _Y_LT_SETTINGS_VERSION = value; }
			
		}
		/// <summary>
		/// Directory returned by JobMgrDataOrgDirGet for the current dataset; it is stored as
		/// ProcessResultLink at the end of each loop pass.
		/// </summary>
		private string _actSip_DP;
		private string actSip_DP {
			get { return _actSip_DP; }
			set { _actSip_DP = value; }
			
		}
		/// <summary>
		/// Format for timestamps embedded in ObjectAttr10: day.month.year, an underscore, then
		/// 24-hour time. CheckStatusMCheckOK parses with it exactly, and CheckForIngest uses it for
		/// logging.
		/// </summary>
		public const string DateTimeFormat = "dd.MM.yyyy_HH:mm:ss";
		private const string TC_LT_Report_NE = "TC-LT-Report.txt";
		/// <summary>
		/// Built once per Run from the settings directory; each dataset checks LoadSettingsOK
		/// before any handler uses it.
		/// </summary>
		private LTFilterSettings_cls _LTFilterSettings_Obj;
		private LTFilterSettings_cls LTFilterSettings_Obj {
			get { return _LTFilterSettings_Obj; }
			set { _LTFilterSettings_Obj = value; }
			
		}
		/// <summary>
		/// Only stores the arguments reference; all other state is set up by Run, which must be
		/// called before the private handlers are used.
		/// </summary>
		public LOTAR_2014_02_01_LTIngest_U_new(ref JobManager.CmdTools.LongTermArchivement_2014_02.CLAs_cls CLAs_Obj_p)
		{ // Class CTor
			CLAs_Obj = CLAs_Obj_p;
		}
		
		
		/// <summary>
		/// Runs one pass over the job package held in CLAGlobal and returns the outcome of writing
		/// the job result.
		/// </summary>
		public JF_Return_cls Run()
		{
			JF_Return_cls ErrRetVal = new JF_Return_cls();
			
			#region Initialize
			
			// Connector used by LastProcessEndTimeGet and LastProcessStateGet to query process
			// history.
			Datasource_Obj = new MyAppl_DataSource_cls("LTIngestUDataSourceConnector", CLAGlobal.Instance.JobMgr_Settings_Obj.ServerSettings);
			
			#endregion Initialize
			
			#region Get DS obejct from JobData
			
			bool FirstObjectRun = false;
			JobDataObjectsPackage_cls JobData1ToProcess_Obj = CLAGlobal.Instance.JobData1ToProcess;
			// Set to true unconditionally, so every dataset has its result message cleared and its
			// code reset to "0" before its checks run.
			FirstObjectRun = true;
			#endregion 
			
			#region Fill Object Arrays
			// Objects are split by ObjectClass: "DS" datasets are checked, "IR" item revisions are
			// matched to datasets, and "I" objects are only collected. Objects of any other class
			// are not checked, but still have their process state recomputed at the end.
			List<ObjectData_cls> DSObjectstoCheckList_Lst = new List<ObjectData_cls>();
			List<ObjectData_cls> PsIuGrpsToUnspack_Lst = new List<ObjectData_cls>();
			List<ObjectData_cls> Stage_CatalogObjs_Lst = new List<ObjectData_cls>();

			foreach(ObjectData_cls ObjectDataSet_Obj in JobData1ToProcess_Obj.ObjectDataSet_Obj.Values)
			{
				if (ObjectDataSet_Obj.ObjectClass.Equals("DS"))
				{
					DSObjectstoCheckList_Lst.Add(ObjectDataSet_Obj);
				}
				else if (ObjectDataSet_Obj.ObjectClass.Equals("IR")) {
					// Item revisions start with an empty result; the UGMASTER propagation after
					// the loop may fill it in later.
					ObjectDataSet_Obj.ProcessData_Obj.ProcessResultCode = "";
					ObjectDataSet_Obj.ProcessData_Obj.ProcessResultMsg = "";
					PsIuGrpsToUnspack_Lst.Add(ObjectDataSet_Obj);
				}
				else if (ObjectDataSet_Obj.ObjectClass.Equals("I"))
				{
					Stage_CatalogObjs_Lst.Add(ObjectDataSet_Obj);
				}
			}
			#endregion
			
			
			#region start
			// In test mode, the environment variables are set for this process before they are
			// read below.
			if (CLAs_Obj.Test)
			{
				System.Environment.SetEnvironmentVariable("Y_LT_SETTINGS" , @"V:\CustomersDataL\DRALERIA\2018-04-24-ExampleData\U-Script_Job_Test_Daten");
				System.Environment.SetEnvironmentVariable("LT_Timeout" , @"270000");
			}
			
			// StringEnvironValuesGet resolves the %...% reference to the variable's value.
			Y_LT_Settings_DP = JF_ToolsString.StringEnvironValuesGet("%Y_LT_SETTINGS%");
			JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose,"Environmet variable Y_LT_SETTINGS [" + Y_LT_Settings_DP + "]",true,"");
			string LT_teimeout_temp = JF_ToolsString.StringEnvironValuesGet("%LT_Timeout%");
			// TryParse writes straight into the backing field and sets it to 0 on failure, so the
			// default is restored. For example "270000" gives 270000, while "abc" or an empty
			// value gives 250000.
			if(!int.TryParse(LT_teimeout_temp, out _LT_Timeout)) {
				LT_Timeout = 250000;
			}
			JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose,"Environmet variable LT_Timeout [" + LT_Timeout.ToString() + "]",true,"");

			Y_LT_SETTINGS_VERSION = JF_ToolsString.StringEnvironValuesGet("%Y_LT_SETTINGS_VERSION%");
			JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose,"Environmet variable Y_LT_SETTINGS_VERSION [" + Y_LT_SETTINGS_VERSION + "]",true,"");

			// Loaded even if the directory is missing; the per-dataset checks below report that
			// case with code 90.
			LTFilterSettings_Obj = new LTFilterSettings_cls(Y_LT_Settings_DP);
 
			// main file loop
			
			foreach(ObjectData_cls DSObjectstoCheck_Item in DSObjectstoCheckList_Lst)
			{
				// Copied into a local because a foreach iteration variable cannot be passed by ref
				// to the handlers.
				ObjectData_cls DSObjectstoCheck_Obj = DSObjectstoCheck_Item;
				
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint,"",true,"");
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint,"",true,"");
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint,"--------------------------------------------------------------------------------",true,"");
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint,"START: Check of Object [" + DSObjectstoCheck_Obj.ObjectCliName + "]",true,"");
				#region handle CustomErrResultCode
				int ResAsInt = 0;
				// With a custom error bit, the code the object arrived with is kept in ResAsInt (0
				// if it is not numeric) and the live code is set to "0" so the handlers start
				// clean. ResAsInt is used again after the handlers.
				if (CLAs_Obj.CustomErrResultCodeBit != 0)
				{
					int.TryParse(DSObjectstoCheck_Obj.ProcessData_Obj.ProcessResultCode, out ResAsInt);
					DSObjectstoCheck_Obj.ProcessData_Obj.ProcessResultCode = "0";
				}
				#endregion
				
				if (FirstObjectRun)
				{
					DSObjectstoCheck_Obj.ProcessData_Obj.ProcessResultMsg = "";
					DSObjectstoCheck_Obj.ProcessData_Obj.ProcessResultCode = "0";
				}
				
				#region LoadData
				
				actObjectItemRev_obj = new ObjectData_cls();

				// Linear search: the first "IR" object with the same ItemNameRev wins. With no
				// match, the empty object created above stays in place.
				foreach(ObjectData_cls PsIuGrpToUnspack_Obj in PsIuGrpsToUnspack_Lst)
				{
					if (DSObjectstoCheck_Obj.ObjectIr.ItemNameRev.Equals(PsIuGrpToUnspack_Obj.ObjectIr.ItemNameRev))
					{
						actObjectItemRev_obj = PsIuGrpToUnspack_Obj;
						break;
					}
				}
				#endregion
				
				#region check inputs
				
					// Checked per dataset, so every dataset gets code 90. The continue skips the
					// custom-code handling and the ProcessResultLink assignment for that dataset.
					if (!Directory.Exists(Y_LT_Settings_DP))
					{
						DSObjectstoCheck_Obj.ProcessData_Obj.ProcessResultCode="90";
						DSObjectstoCheck_Obj.ProcessData_Obj.ProcessResultMsg="[Y_LT_SETTINGS: not found]";
						JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Error for environmet variable Y_LT_SETTINGS [" + Y_LT_Settings_DP + "]",true,"");
						continue;
					}
				
					// Failed filter-settings loading gives code 100 to each dataset, and the rest
					// of its processing is skipped.
					if (!LTFilterSettings_Obj.LoadSettingsOK) {
						DSObjectstoCheck_Obj.ProcessData_Obj.ProcessResultCode="100";
						DSObjectstoCheck_Obj.ProcessData_Obj.ProcessResultMsg="[LTFilterSettings:Error]";
						JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Error on loading LTFilterSettings Files",true,"");
						continue;
					}

					// Reached only after both input checks pass. The dataset is passed by ref, so
					// the call may update it.
					actSip_DP = LOTAR_2014_02_01_MoveToArchive_cls.JobMgrDataOrgDirGet(ref DSObjectstoCheck_Obj, CLAGlobal.Instance.JobMgrDataOrg_Root_DP, CLAs_Obj.SubDir);
					
				#endregion
				
				#region check DS_obj data for local check
				
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint,"",true,"");
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint,"Release status of Object [" + DSObjectstoCheck_Obj.ObjectCliName + "] is [" + DSObjectstoCheck_Obj.ObjectReleaseState + "]",true,"");
				#region check ObjectReleaseState in context to valid enum values
				
				string ObjectReleaseStateTemp = DSObjectstoCheck_Obj.ObjectReleaseState;
				// The release state can hold several comma-separated statuses. Both this list and
				// the valid list are uppercased, so matching ignores case, but entries are
				// compared exactly as split.
				List<string> found_CheckStatus_list = ObjectReleaseStateTemp.ToUpper().Split(',').ToList();
				// The list of valid statuses comes from the process environment variable
				// ValidCheckStatusList, with surrounding double quotes removed.
				string possibleCS = VALSALOR.Tools.JF_Tools_OS.GetEnvironmentVariable("ValidCheckStatusList", System.EnvironmentVariableTarget.Process).Trim('\"');
				
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint,"ValidCheckStatusList [" + possibleCS + "]",true,"");
				
				List<string> possibleCS_List = possibleCS.ToUpper().Split(',').ToList();


				// Keeps only the release-state entries that are in the valid list. For example,
				// "NotChecked,CheckOK" with a valid list "CHECKOK,MCHECKOK" gives ["CHECKOK"].
				List<string> intersection = new List<string>();
				foreach(string found_CheckStatus_entry in found_CheckStatus_list)
				{
					if(possibleCS_List.Contains(found_CheckStatus_entry))
					{
						intersection.Add(found_CheckStatus_entry);
					}
				}

				// Ambiguous statuses dispatch nothing, so the dataset keeps the cleared message
				// and code "0" from the reset above.
				if(intersection.Count > 1)
				{
					JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR,"More than one valid CheckStatus was found!",true,"");
					JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR,"found CheckStatus [" + String.Join(", ",intersection) + "]",true,"");
					JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR,"do nothing",true,"");
				} else {
					// With no valid entry, the whole raw release state is used. A combined value
					// such as "A,B" therefore matches none of the named statuses and falls through
					// to the start path.
					if(intersection.Count == 0)
					{
						ObjectReleaseStateTemp = DSObjectstoCheck_Obj.ObjectReleaseState;
						JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint,"found non valid CheckStatus [" + ObjectReleaseStateTemp + "]",true,"");
					} else {
						// Exactly one valid entry: that entry alone decides the handler,
						// regardless of the other comma-separated values.
						ObjectReleaseStateTemp = intersection[0];
						JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint,"found valid CheckStatus [" + ObjectReleaseStateTemp + "]",true,"");
					}


					#region Check Status == "-1-"
					string ObjectReleaseStateTemp2 = ObjectReleaseStateTemp.ToUpper();
					// The enum names are uppercased, so the comparison is case-insensitive.
					// CheckOK leads to the ingest decision.
					if (ObjectReleaseStateTemp2.Equals(DSCheckStatus.CheckOK.ToString().ToUpper())) 
					{
						#region CheckStatus = CheckOK
						JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint,"Execute function [CheckForIngest]",true,"");
						CheckForIngest(DSObjectstoCheck_Obj);
						#endregion
					}
					#endregion
					else 
					{
						#region Check Status == "LTSUPP"
						if (ObjectReleaseStateTemp2.Equals(DSCheckStatus.MCheckOK.ToString().ToUpper())) 
						{

							// MCheckOK: the handler compares the validation time embedded in
							// ObjectAttr10 with the file's modification date.
							CheckStatusMCheckOK(ref DSObjectstoCheck_Obj);
							
						}
						#endregion
						#region Check Status == "-2-"
						else if (ObjectReleaseStateTemp2.Equals(DSCheckStatus.Checking.ToString().ToUpper())) 
						{
							#region CheckStatus = Checking
							JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint,"Execute function [CheckStatusChecking]",true,"");
							// Checking: a validation is in progress, and only the timeout is
							// checked.
							CheckStatusChecking(ref DSObjectstoCheck_Obj);
							#endregion
						}
						#endregion
						#region Check Status == "-3-" ||  Check Status == "-4-"
						else if (
							!ObjectReleaseStateTemp2.Equals(DSCheckStatus.Empty.ToString().ToUpper()) && 
							!ObjectReleaseStateTemp2.Equals(DSCheckStatus.CheckError.ToString().ToUpper()) &&
							!ObjectReleaseStateTemp2.Equals(DSCheckStatus.CheckWarning.ToString().ToUpper()) &&
							!ObjectReleaseStateTemp2.Equals(DSCheckStatus.LTArchiveOK.ToString().ToUpper()) &&
							!ObjectReleaseStateTemp2.Equals(DSCheckStatus.LTArchiveERR.ToString().ToUpper()))
						{
							#region CheckStatus = Not checked or not existing or not in list of valid states
							// Reached for any status not handled above and not in the five
							// excluded statuses, for example "NOTCHECKED", an unknown value or an
							// unmatched combined string.
							JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint,"Execute function [CheckStatusNotCheckedOrNotValid]",true,"");
							CheckStatusNotCheckedOrNotValid(ref DSObjectstoCheck_Obj, Y_LT_Settings_DP);
							#endregion
						} 
						else
						{
							// Empty, CheckError, CheckWarning, LTArchiveOK and LTArchiveERR are
							// only logged; the result stays as reset.
							JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("Check Status is [{0}] do nothing", ObjectReleaseStateTemp), true, "");
							
						}
						#endregion
					}
				}
				#endregion
				#endregion

				#region handle CustomErrResultCode
				// With a custom error bit, a nonzero code set by a handler is mapped from the
				// saved original code and the bit. If the handlers left "0", the original code is
				// restored, so a dataset without errors keeps the code it arrived with.
				if (CLAs_Obj.CustomErrResultCodeBit != 0)
				
				{
					if (!DSObjectstoCheck_Obj.ProcessData_Obj.ProcessResultCode.Equals("0")) 
					{
						JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint,"Default Result code without CustomErrResultCode:  " + DSObjectstoCheck_Obj.ProcessData_Obj.ProcessResultCode.ToString(),true,"");
						DSObjectstoCheck_Obj.ProcessData_Obj.ProcessResultCode = LOTAR_Tools_cls.GetResultCodeForCustomErrResultCodeBite(ResAsInt, CLAs_Obj.CustomErrResultCodeBit);
						JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint,"Result code with CustomErrResultCode...........: " + DSObjectstoCheck_Obj.ProcessData_Obj.ProcessResultCode.ToString(),true,"");
					} 
					else 
					{
						DSObjectstoCheck_Obj.ProcessData_Obj.ProcessResultCode = ResAsInt.ToString();
					}
				}
				#endregion
				// Set only for datasets that passed the input checks; datasets skipped by continue
				// never reach this line.
				DSObjectstoCheck_Obj.ProcessData_Obj.ProcessResultLink = actSip_DP;
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint,"END.: Check of Object [" + DSObjectstoCheck_Obj.ObjectCliName + "]",true,"");
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint,"--------------------------------------------------------------------------------",true,"");
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint,"",true,"");
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint,"",true,"");
			}
			
			
			// For each UGMASTER dataset, its six result fields are copied to every non-DS object
			// with the same ItemNameRev, including "IR" and "I" objects. If several UGMASTER
			// datasets share an item revision, the one iterated last wins.
			foreach(ObjectData_cls DSObjectstoCheck_Obj in DSObjectstoCheckList_Lst.Where(obj => obj.ObjectType.Equals("UGMASTER"))) {
				foreach(ObjectData_cls ObjectDataSet_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values) {
					if(!ObjectDataSet_Obj.ObjectClass.Equals("DS")) {
						if(DSObjectstoCheck_Obj.ObjectIr.ItemNameRev.Equals(ObjectDataSet_Obj.ObjectIr.ItemNameRev)) {
							ObjectDataSet_Obj.ProcessData_Obj.ProcessResultCode = DSObjectstoCheck_Obj.ProcessData_Obj.ProcessResultCode;
							ObjectDataSet_Obj.ProcessData_Obj.ProcessResultMsg = DSObjectstoCheck_Obj.ProcessData_Obj.ProcessResultMsg;
							ObjectDataSet_Obj.ProcessData_Obj.ProcessResultExtendedData = DSObjectstoCheck_Obj.ProcessData_Obj.ProcessResultExtendedData;
							ObjectDataSet_Obj.ProcessData_Obj.ProcessResultLink = DSObjectstoCheck_Obj.ProcessData_Obj.ProcessResultLink;
							ObjectDataSet_Obj.ProcessData_Obj.ProcessState = DSObjectstoCheck_Obj.ProcessData_Obj.ProcessState;
							ObjectDataSet_Obj.ProcessData_Obj.ProcessResultHasWarning = DSObjectstoCheck_Obj.ProcessData_Obj.ProcessResultHasWarning;
						}
					}
				}
			
			}
			
			
			// Every object in the package, checked or not, gets its state column and interpreted
			// current status recomputed, and its end time stamped.
			ProcessStateInterpreted_cls ProcessStateInterpreted_Obj = new ProcessStateInterpreted_cls();
			foreach(ObjectData_cls o_Item in JobData1ToProcess_Obj.ObjectDataSet_Obj.Values)
			{
				ObjectData_cls o = o_Item;
				// The column is assigned before ProcessStateInterpreted runs, which receives the
				// object by ref.
				o.ObjectDataTableProcStateCol = JobData1ToProcess_Obj.JobData_Obj.ProcessProcStateCol;
				o.ObjectProcStateColStatusCur = ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref o, JobData1ToProcess_Obj.JobData_Obj);
				o.ProcessData_Obj.ProcessTimeEnd = System.DateTime.Now;
			}
			
			// Overall end time, taken after every object has its own end time.
			JobData1ToProcess_Obj.JobData_Obj.ProcessEntireTimeEnd = System.DateTime.Now ;

			// Stores the updated package back before the result writer reads it from CLAGlobal.
			CLAGlobal.Instance.JobData1ToProcess = JobData1ToProcess_Obj;
			
			#endregion

			#region JobResult write Info:
			// The returned object from the result writer is the value of Run; ErrRetVal created at
			// the start is not returned.
			return CLAGlobal.Instance.JobData2Result_Write();
			#endregion			
		}
		
		/// <summary>
		/// Start-path decision for objects whose release state does not contain NotChecked. Only
		/// the result message is set; the code is left alone. Non-UGMASTER types get
		/// NoValidCheckStatus. For UGMASTER, the handler compares the file's last modification with
		/// the end time of the last process-group 06 run and that group's state.
		/// </summary>
		private void CheckStatusNotValid(ref ObjectData_cls objectDataSet_obj_p) {
			// check1
			// Fs_LastModDate vom Object ist älter als das Datum des letzten CM Prozesses
			if(!objectDataSet_obj_p.ObjectType.Equals(NameMapping.UgDataSetTypeNamesTc_Enum.UGMASTER.ToString())) {
				objectDataSet_obj_p.ProcessData_Obj.ProcessResultMsg = string.Format("D.{0}.NoValidCheckStatus", objectDataSet_obj_p.ObjectType);
				JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "ResMsg", objectDataSet_obj_p.ProcessData_Obj.ProcessResultMsg, true, "");
				return;
			}
			
			
			
			// Returns DateTime.MinValue when there is no usable row. No modification date is
			// earlier than that, so condition1 is then false.
			DateTime LastProcEndTime_PG06 = LastProcessEndTimeGet("ProcStateCol06", ref objectDataSet_obj_p);
			JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Fs_LastModDate", string.Format("[Obj:{0}][LastModTime:{1}]", objectDataSet_obj_p.ObjectCliNameForOutput, objectDataSet_obj_p.ObjectFs_LastModDate.ToString("dd.MM.yyyy HH:mm:ss")), true, "");
			// True only if the file has not changed since the last group-06 run ended and that
			// run's state starts with "D.". Both operands of the non-short-circuit & are
			// evaluated.
			bool condition1 = (DateTime.Compare(objectDataSet_obj_p.ObjectFs_LastModDate, LastProcEndTime_PG06) < 0) & (objectDataSet_obj_p.ProcStateCol06.ToUpper().StartsWith("D."));
			JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "", true, "");
			JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("O.Fs_lastModDate < LastProcessEndTimeOfPG06 and ProcStateColPG06 = D.* : {0}", condition1.ToString()), true, "");
			// The earlier group-06 result still applies to the unchanged file.
			if(condition1) {

				objectDataSet_obj_p.ProcessData_Obj.ProcessResultMsg = string.Format("D.{0}.LT_CMResultIsValid", objectDataSet_obj_p.ObjectType);
				JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "ResMsg", objectDataSet_obj_p.ProcessData_Obj.ProcessResultMsg, true, "");
				return;
			}
			// Fall: Process state ist "RUN.*" oder "P.*"
			bool condition2 = ((objectDataSet_obj_p.ProcStateCol06.ToUpper().StartsWith("RUN.")) | (objectDataSet_obj_p.ProcStateCol06.ToUpper().StartsWith("P.")));
			JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "", true, "");
			JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("ProcStateColPG06: {0}", objectDataSet_obj_p.ProcStateCol06), true, "");
			JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("Check ProcStateColPG06 = 'RUN.*'|'P.*' : {0}", condition2.ToString()), true, "");

			if(condition2) {
				objectDataSet_obj_p.ProcessData_Obj.ProcessResultMsg = string.Format("D.{0}.LT_CMChecking", objectDataSet_obj_p.ObjectType);
				JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "ResMsg", objectDataSet_obj_p.ProcessData_Obj.ProcessResultMsg, true, "");
				return;
			}
				// Neither a valid result nor a running group 06, so a new run is requested.
				objectDataSet_obj_p.ProcessData_Obj.ProcessResultMsg = string.Format("D.{0}.LT_CMStarting", objectDataSet_obj_p.ObjectType);
				JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "ResMsg", objectDataSet_obj_p.ProcessData_Obj.ProcessResultMsg, true, "");
			
			
		}
		
		/// <summary>
		/// Renders the value as text and doubles each single quote, so it can be placed inside a
		/// quoted SQL literal; for example, O'Neil becomes O''Neil. A null value becomes an empty
		/// string.
		/// </summary>
		private static string SqlLiteralValue(object value_p) {
			return string.Format("{0}", value_p).Replace("'", "''");
		}
		
		/// <summary>
		/// Returns the ProcessTimeEnd of one row for the object and process group, where
		/// Row_isLastRes is '1' or null. It returns DateTime.MinValue if the query fails, finds no
		/// row, reads DBNull, or the value does not convert.
		/// </summary>
		private DateTime LastProcessEndTimeGet(string ProcStateCol, ref ObjectData_cls ObectDataObj_p) {
			// Letzter Prozessstart der gegebenen Prozessgruppe		
			JF_Return_cls retval = new JF_Return_cls();
			using(DbCommand cmd = Datasource_Obj.CreateCommandNew()) {
				cmd.CommandType = System.Data.CommandType.Text;
				cmd.CommandText = string.Format("select top 1 ProcessTimeEnd from JobControl_ObjectsProcessData_tbl "
					+ "Where Objects_tbl_ID = '{0}' and ProcessProcStateCol = '{1}' and ((Row_isLastRes='1' OR Row_isLastRes is null)) ", SqlLiteralValue(ObectDataObj_p.Objects_tbl_ID), SqlLiteralValue(ProcStateCol));
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "", true, "");
				JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "SQL", cmd.CommandText, true, "");
				// The fill happens through a ref table, so it is copied in and out. ErrUp is set
				// to the inverse of the fill's success flag.
				DataTable ReturnDataTable_tmp = retval.ReturnDataTable;
				bool FillOK = Datasource_Obj.cmdFillDataTable(cmd, ref ReturnDataTable_tmp);
				retval.ReturnDataTable = ReturnDataTable_tmp;
				retval.ErrUp = JF_Tools.BooleanTrueFalseToggle(FillOK);
			}


			DateTime retval_dt = DateTime.MinValue;
			if (!retval.ErrUp && retval.ReturnDataTable != null && retval.ReturnDataTable.Rows.Count > 0 && !(Information.IsDBNull(RuntimeHelpers.GetObjectValue(retval.ReturnDataTable.Rows[0][0]))))
			{
				object value_retval = RuntimeHelpers.GetObjectValue(retval.ReturnDataTable.Rows[0][0]);
				DateTime default_datetime = DateTime.MinValue;
				retval_dt = JF_Tools.CTypeTryDefault<DateTime>(value_retval, ref default_datetime);
			}
			
			JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Last Process End Time", string.Format("[Obj:{0}][Pr.Gr:{1}][End-time:{2}]", ObectDataObj_p.ObjectCliNameForOutput, ProcStateCol, retval_dt.ToString("dd.MM.yyyy HH:mm:ss")), true, "");

			return retval_dt;
		}
		
		
		/// <summary>
		/// Same lookup as LastProcessEndTimeGet, but it returns ProcessState and only accepts rows
		/// with Row_isLastRes = '1' (null rows are excluded). It returns "" when there is no usable
		/// value.
		/// </summary>
		private string LastProcessStateGet(string ProcStateCol, ref ObjectData_cls ObectDataObj_p) {
			// Letzter Prozessstatus der gegebenen Prozessgruppe		
			JF_Return_cls retval = new JF_Return_cls();
			using(DbCommand cmd = Datasource_Obj.CreateCommandNew()) {
				cmd.CommandType = System.Data.CommandType.Text;
				cmd.CommandText = string.Format("select top 1 ProcessState from JobControl_ObjectsProcessData_tbl "
					+ "Where Objects_tbl_ID = '{0}' and ProcessProcStateCol = '{1}' and ((Row_isLastRes='1')) ", SqlLiteralValue(ObectDataObj_p.Objects_tbl_ID), SqlLiteralValue(ProcStateCol));
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "", true, "");
				JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "SQL", cmd.CommandText, true, "");
				DataTable ReturnDataTable_tmp = retval.ReturnDataTable;
				bool FillOK = Datasource_Obj.cmdFillDataTable(cmd, ref ReturnDataTable_tmp);
				retval.ReturnDataTable = ReturnDataTable_tmp;
				retval.ErrUp = JF_Tools.BooleanTrueFalseToggle(FillOK);
			}

			// Despite its name, this holds the state string, with "" as the fallback.
			string retval_dt = "";
			if (!retval.ErrUp && retval.ReturnDataTable != null && retval.ReturnDataTable.Rows.Count > 0 && !(Information.IsDBNull(RuntimeHelpers.GetObjectValue(retval.ReturnDataTable.Rows[0][0]))))
			{
				object value_retval = RuntimeHelpers.GetObjectValue(retval.ReturnDataTable.Rows[0][0]);
				string default_datetime = "";
				retval_dt = JF_Tools.CTypeTryDefault<string>(value_retval, ref default_datetime);
			}

			JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Last Process State", string.Format("[Obj:{0}][Pr.Gr:{1}][STate:{2}]", ObectDataObj_p.ObjectCliNameForOutput, ProcStateCol, retval_dt), true, "");

			return retval_dt;
		}
		
		/// <summary>
		/// Start-path handler. It parses the id in ObjectAttr04 (failure gives code 104) and runs
		/// the Start filter check (no matching filter gives "LT_no_start" without changing the
		/// code). For NotChecked objects it then reports a running export, check or import, or
		/// requests a start. All other objects go to CheckStatusNotValid.
		/// </summary>
		private void CheckStatusNotCheckedOrNotValid(ref ObjectData_cls objectDataSet_obj_p, string Y_LT_Settings_DP_p) {
			// create filter objects 
			
			JMgrDRALERIAId_cls JMgrDRALERIAId_Obj = new JMgrDRALERIAId_cls(objectDataSet_obj_p.ObjectAttr04);
			if(JMgrDRALERIAId_Obj.ParsingOK == false)
			{
				objectDataSet_obj_p.ProcessData_Obj.ProcessResultCode = "104";
				objectDataSet_obj_p.ProcessData_Obj.ProcessResultMsg = "[DRALERIAId: parsing error]";
				return;
			}
			
			// A property cannot be passed by ref, so the revision goes through a temporary. The
			// filter check may replace it, so it is written back.
			ObjectData_cls actObjectItemRev_tmp = actObjectItemRev_obj;
			LTFilterSetting_cls LTFilterSetting_Obj = LTFilterSettings_Obj.CheckLTFilterSettings(ref objectDataSet_obj_p, ref actObjectItemRev_tmp, JMgrDRALERIAId_Obj, FilterCheckType.Start);
			actObjectItemRev_obj = actObjectItemRev_tmp;
			if (LTFilterSetting_Obj == null)
			{
				objectDataSet_obj_p.ProcessData_Obj.ProcessResultMsg = "LT_no_start";
				return;
			}
			

			// The supplement is appended to the start request only when it is non-empty.
			string LT_Supplement = LTFilterSetting_Obj.GetValueOfFilter(LTFilterSource.LT_Supplement, FilterCheckType.Start);
			JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, string.Format("LT_Supplement = [{0}]", LT_Supplement), true, "");
			JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("Release Status: {0}", objectDataSet_obj_p.ObjectReleaseState), true, "");
			
			#region check if status not checked

			// Contains is used, so a combined release state such as "NotChecked,X" also takes this
			// branch.
			if(objectDataSet_obj_p.ObjectReleaseState.ToUpper().Contains(DSCheckStatus.NotChecked.ToString().ToUpper())) {
				// content of process state -> status in xml is partily based on this
				if(objectDataSet_obj_p.ProcStateCol02.ToUpper().StartsWith("P.")) {
					objectDataSet_obj_p.ProcessData_Obj.ProcessResultMsg = string.Format("D.{0}.PG02.Exporting.runs", objectDataSet_obj_p.ObjectType);
					return;
				} else if(objectDataSet_obj_p.ProcStateCol03.ToUpper().StartsWith("P.")) {
					objectDataSet_obj_p.ProcessData_Obj.ProcessResultMsg = string.Format("D.{0}.PG03.Checking.runs", objectDataSet_obj_p.ObjectType);
					return;
				} else if(objectDataSet_obj_p.ProcStateCol07.ToUpper().StartsWith("P.")) {
					objectDataSet_obj_p.ProcessData_Obj.ProcessResultMsg = string.Format("D.{0}.PG07.Importing.runs", objectDataSet_obj_p.ObjectType);
					return;
				} else {
					// For example, type UGMASTER with supplement "S1" gives
					// "RUN.UGMASTER.start.S1"; with no supplement it gives "RUN.UGMASTER.start".
					objectDataSet_obj_p.ProcessData_Obj.ProcessResultMsg = string.Format("RUN.{0}.start{1}",
						objectDataSet_obj_p.ObjectType,
						!string.IsNullOrEmpty(LT_Supplement) ? string.Format(".{0}",LT_Supplement):""
					);
				}
			}
			#endregion check if status not checked

			else {
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Execute function [CheckStatusNotValid]", true, "");
				CheckStatusNotValid(ref objectDataSet_obj_p);
			}
		}


		/// <summary>
		/// Decides what to do for a manually checked object. It extracts a timestamp for the
		/// object's export type from ObjectAttr10 and compares it with the file's last
		/// modification. The result is either valid, already running in group 07, or a new run to
		/// start. Only the result message is set.
		/// </summary>
		private void CheckStatusMCheckOK(ref ObjectData_cls objectDataSet_obj_p)
		{
			// Stays at MaxValue when no pattern applies (other types or an empty ObjectAttr10). It
			// then remains far in the future, so the comparison below is false.
			DateTime LT_ValidationTime = DateTime.MaxValue;
			string RegexPattern = "";
			if (!string.IsNullOrEmpty(objectDataSet_obj_p.ObjectAttr10))
			{
				switch (objectDataSet_obj_p.ObjectType)
				{
			    	case "DirectModel":
					case "DirectModelAssembly":
						// Captures the text after "DirectModel=" up to the next ";" or the end of
						// the input. For example, "STEP=x;DirectModel=y" yields "y". Matching
						// ignores case.
						RegexPattern = ".*DirectModel=(?<date>.*?)($|;)";
						break;
					case "STEP":
					case "StepAssembly":
						RegexPattern = ".*STEP=(?<date>.*?)($|;)";
			    		break;
					default:
						break;
				}
			}

			JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("Debug.: RegexPattern [{0}]", RegexPattern), true, "");
			JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("Debug.: RegexInput [{0}]", objectDataSet_obj_p.ObjectAttr10), true, "");
			if (!string.IsNullOrEmpty(RegexPattern) && Regex.IsMatch(objectDataSet_obj_p.ObjectAttr10, RegexPattern, RegexOptions.IgnoreCase))
			{
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Debug.: Regex is Match [TRUE]", true, "");
				string DateTime_str = Regex.Match(objectDataSet_obj_p.ObjectAttr10, RegexPattern, RegexOptions.IgnoreCase).Groups["date"].Value;
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("Debug.: Date String [{0}]", DateTime_str), true, "");
				// When the pattern matched but the text does not fit DateTimeFormat exactly,
				// TryParseExact sets the out value to DateTime.MinValue. The comparison below is
				// then true.
				DateTime.TryParseExact(DateTime_str, DateTimeFormat, null, System.Globalization.DateTimeStyles.None, out LT_ValidationTime);
			}
			else {
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Debug.: Regex is Match [FALSE]", true, "");
			}
			JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("Debug.: LT_ValidationTime [{0}]", LT_ValidationTime.ToString("dd.MM.yyyy HH:mm:ss")), true, "");
			
			// A parsed value has an unspecified kind and is converted as local time, so it can be
			// compared with the modification date, which is treated as UTC.
			LT_ValidationTime = LT_ValidationTime.ToUniversalTime();
			JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("Debug.: LT_ValidationTime UTC [{0}]", LT_ValidationTime.ToString("dd.MM.yyyy HH:mm:ss")), true, "");
			JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("Debug.: ObjectLastModDate UTC [{0}]", objectDataSet_obj_p.ObjectFs_LastModDate.ToString("dd.MM.yyyy HH:mm:ss")), true, "");

			// A validation time earlier than the file's last modification gives
			// LT_MCheckOKIsValid.
			if (DateTime.Compare(LT_ValidationTime, objectDataSet_obj_p.ObjectFs_LastModDate) < 0)
			{
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Debug.: LT_ValidationTime UTC < ObjectLastModDate UTC [TRUE]", true, "");
				objectDataSet_obj_p.ProcessData_Obj.ProcessResultMsg = string.Format("D.{0}.LT_MCheckOKIsValid", objectDataSet_obj_p.ObjectType);
			}
			else {
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Debug.: LT_ValidationTime UTC < ObjectLastModDate UTC [FALSE]", true, "");
				// Otherwise the last group-07 state decides. Only exact matches (ignoring case) of
				// RUN.MCHECK.LT110 or P.MCHECK.LT110 count as running; any other state, including
				// "", requests a start.
				string ProcStateCol07_tmp = LastProcessStateGet("ProcStateCol07", ref objectDataSet_obj_p);
				if (ProcStateCol07_tmp.ToUpper().Equals("RUN.MCHECK.LT110")
				    | ProcStateCol07_tmp.ToUpper().Equals("P.MCHECK.LT110"))
				{
					objectDataSet_obj_p.ProcessData_Obj.ProcessResultMsg = string.Format("D.{0}.LT_MCheckOKRunning", objectDataSet_obj_p.ObjectType);
				}
				else {
					objectDataSet_obj_p.ProcessData_Obj.ProcessResultMsg = string.Format("D.{0}.RunMCheckStarting", objectDataSet_obj_p.ObjectType);
				}

			}

			JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("......: set result msg: {0}", objectDataSet_obj_p.ProcessData_Obj.ProcessResultMsg), true, "");
		}
		
		/// <summary>
		/// Checks a running validation for a timeout. The validation time comes from ObjectAttr10
		/// through TCLotarValidation_cls, and the elapsed seconds since then are compared with
		/// LT_Timeout. For example, 70 hours is 252000 s, which is over 250000 and so times out.
		/// </summary>
		private void CheckStatusChecking(ref ObjectData_cls objectDataSet_obj_p) {
			TCLotarValidation_cls TCLotarValidation_Obj = new TCLotarValidation_cls(objectDataSet_obj_p.ObjectAttr10, ref objectDataSet_obj_p);
			TimeSpan TS_Obj = DateTime.Now - TCLotarValidation_Obj.LT_ValidationTime;
			double TimeSpanInSec = TS_Obj.TotalSeconds;
			// On timeout the result becomes code 200 with a TimeOut.ERR message, and a tag such as
			// "[D.UGMASTER.TimeOut.ERR:250000]" is appended to any existing extended data.
			if (TimeSpanInSec > LT_Timeout)
			{
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "", true, "");
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("Debug.: Check: LT-TIME-DURATION > LT-TIME-OUT YES"), true, "");
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("......: LT-TIME-OUT in s: {0}", LT_Timeout.ToString()), true, "");
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("......: LT-TIME-DURATION in s: {0}", TimeSpanInSec.ToString()), true, "");
				objectDataSet_obj_p.ProcessData_Obj.ProcessResultMsg = string.Format("D.{0}.TimeOut.ERR", objectDataSet_obj_p.ObjectType);
				objectDataSet_obj_p.ProcessData_Obj.ProcessResultCode = "200";
				ObjectProcessData_cls ProcessData_Obj = objectDataSet_obj_p.ProcessData_Obj;
				ProcessData_Obj.ProcessResultExtendedData = ProcessData_Obj.ProcessResultExtendedData + string.Format("[D.{0}.TimeOut.ERR:{1}]", objectDataSet_obj_p.ObjectType, LT_Timeout.ToString());
				return;
			} else {
				// Within the timeout only logging happens, so the object keeps the message and
				// code left by the reset in Run.
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "", true, "");
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("Debug.: Check: LT-TIME-DURATION < LT-TIME-OUT NO"), true, "");
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("......: LT-TIME-OUT in s: {0}", LT_Timeout.ToString()), true, "");
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("......: LT-TIME-DURATION in s: {0}", TimeSpanInSec.ToString()), true, "");
			}

		}
		
		/// <summary>
		/// Ingest decision for a CheckOK dataset. It needs a UGMASTER dataset with the same ir_puid
		/// in the job package; without one, it only logs and the result stays as reset. If that
		/// UGMASTER file was modified after the validation time, the start path runs again;
		/// otherwise an ingest is requested.
		/// </summary>
		private void CheckForIngest(ObjectData_cls objectDataSet_obj_p) {
			// The search covers the whole package in CLAGlobal, not just the checked list, and it
			// can return the object itself when it is a UGMASTER dataset. The first match wins.
			ObjectData_cls UgMasterObject_Obj = CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.Where(obj => obj.ObjectType.Equals("UGMASTER")). FirstOrDefault(obj => obj.ObjectIr.ir_puid.Equals(objectDataSet_obj_p.ObjectIr.ir_puid) & obj.ObjectType.Equals("UGMASTER") & obj.ObjectClass.Equals("DS"));
			
			if (UgMasterObject_Obj != null) {
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, string.Format("UGMaster for Object [{0}] was found in this job packet -> ok", objectDataSet_obj_p.ObjectCliNameForOutput), true, "");
				// The validation time from ObjectAttr10 is converted to UTC before it is compared
				// with the UGMASTER modification date.
				DateTime LT_ValidationTime = (new TCLotarValidation_cls(objectDataSet_obj_p.ObjectAttr10, ref objectDataSet_obj_p).LT_ValidationTime).ToUniversalTime();

				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "", true, "");
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "ObjectLasModDate UTC for " + UgMasterObject_Obj.ObjectCliNameForOutput + " [" + UgMasterObject_Obj.ObjectFs_LastModDate.ToString(DateTimeFormat) + "]", true, "");
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "LTValidationTime UTC for " + objectDataSet_obj_p.ObjectCliNameForOutput + " [" + LT_ValidationTime.ToString(DateTimeFormat) + "]", true, "");
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Result [" + (DateTime.Compare(LT_ValidationTime, UgMasterObject_Obj.ObjectFs_LastModDate) < 0).ToString() + "] : Check if LT_ValidationTime [" + LT_ValidationTime.ToString(DateTimeFormat) + "] (UTC) is older then LastModDate of UGMASTER file object [" + UgMasterObject_Obj.ObjectFs_LastModDate.ToString(DateTimeFormat) + "] (UTC)", true, "");
				// For example, a validation at 10:00 UTC and a UGMASTER change at 11:00 UTC make
				// the validation stale, so the start path is called.
				if (DateTime.Compare(LT_ValidationTime, UgMasterObject_Obj.ObjectFs_LastModDate) < 0){
					JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "     --> call lotar start function", true, "");
					CheckStatusNotCheckedOrNotValid(ref objectDataSet_obj_p, Y_LT_Settings_DP);
				} else {
					PerformLotarIngest(ref objectDataSet_obj_p);
				}

			} else {
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, string.Format("!!! No UGMaster for Object [{0}] found in this job packet -> Exit Function!!!", objectDataSet_obj_p.ObjectCliNameForOutput), true, "");
			}
			JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "", true, "");
		}
		/// <summary>
		/// Requests an ingest. It parses the id in ObjectAttr04 (failure gives code 304) and runs
		/// the Ingest filter check (no matching filter gives "LT_no_ingest" with the code
		/// unchanged). It then either reports an ingest already running in group 08 or requests a
		/// new one.
		/// </summary>
		private void PerformLotarIngest(ref ObjectData_cls objectDataSet_obj_p) {
			
			JMgrDRALERIAId_cls JMgrDRALERIAId_Obj = new JMgrDRALERIAId_cls(objectDataSet_obj_p.ObjectAttr04);
			if(JMgrDRALERIAId_Obj.ParsingOK == false)
			{
				objectDataSet_obj_p.ProcessData_Obj.ProcessResultCode = "304";
				objectDataSet_obj_p.ProcessData_Obj.ProcessResultMsg = "[DRALERIAId: parsing error]";
				return;
			}
			
			// Same by-ref round trip as in the start path, so a revision replaced by the filter
			// check is kept for later datasets' use of the field.
			ObjectData_cls actObjectItemRev_tmp = actObjectItemRev_obj;
			LTFilterSetting_cls LTFilterSetting_Obj = LTFilterSettings_Obj.CheckLTFilterSettings(ref objectDataSet_obj_p, ref actObjectItemRev_tmp, JMgrDRALERIAId_Obj, FilterCheckType.Ingest);
			actObjectItemRev_obj = actObjectItemRev_tmp;
			if (LTFilterSetting_Obj == null)
			{
				objectDataSet_obj_p.ProcessData_Obj.ProcessResultMsg = "LT_no_ingest";
				return;
			}
			
			
			
			// A group-08 state starting with "P." means an ingest is pending or running, so no new
			// request is made.
			if (objectDataSet_obj_p.ProcStateCol08.ToUpper().StartsWith("P.")) {
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("ProcStateCol08 value: {0} -> do nothing", objectDataSet_obj_p.ProcStateCol08), true, "");
				objectDataSet_obj_p.ProcessData_Obj.ProcessResultMsg = "LT_ingesting";
			} else {
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("ProcStateCol08 value: {0} -> continue with 'get LT_Supplement'", objectDataSet_obj_p.ProcStateCol08), true, "");
				
				string LT_Supplement = LTFilterSetting_Obj.GetValueOfFilter(LTFilterSource.LT_Supplement, FilterCheckType.Ingest);
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, string.Format("LT_Supplement = [{0}]", LT_Supplement), true, "");
				
				// For example, type STEP with supplement "S1" gives "RUN.STEP.ingest.S1"; without
				// a supplement it gives "RUN.STEP.ingest".
				objectDataSet_obj_p.ProcessData_Obj.ProcessResultMsg = string.Format("RUN.{0}.ingest{1}", objectDataSet_obj_p.ObjectType, !string.IsNullOrEmpty(LT_Supplement) ? string.Format(".{0}",LT_Supplement):"");
			}
		}
	}
}
