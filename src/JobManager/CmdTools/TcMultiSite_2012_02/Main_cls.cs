/*
 * Runs the sub-action named on the command line and records per-object results for a job whose
 * files sit under JobRoot_DP. MainExecute picks a handler by SubAction. For the list, sync, purge
 * and switch cases, the choice between writing an input list and evaluating a report depends on
 * which path argument is non-blank. Most DataSync_cls methods follow the same order: read the
 * package from JobData1ToProcess_xml, build or parse a text file, set ProcessResultCode and
 * ProcessResultMsg on each object, interpret process state and stamp end times, then write
 * JobData2Result_xml. FlipTheSwitch_Eval works on CLAGlobal.Instance's package instead.
 */
using System;
using Microsoft.VisualBasic;
using VALSALOR.PlmJobManager.JobServer;
using JobManagerResultSections;

namespace JobManager.CmdTools.TcMultiSite_2012_02
{
	/// <summary>
	/// Entry object for this command tool; holds the parsed local arguments and the global job
	/// arguments that MainExecute dispatches on.
	/// </summary>
	public class Main_cls : JobManager.CmdTools.Contracts.ICmdTool
	{

		#region "Class Structure Local"
		/// <summary>
		/// Parsed local arguments. Two handlers receive this field by reference, so they can
		/// replace the object this tool holds.
		/// </summary>
		private ClAs_cls CLAs_Obj;
		#endregion


		#region "CmdTool Interface"
		public string VersionStamp {
			get { return VersionStampStatic; }
		}
		/// <summary>
		/// Static so the stamp can be read without an instance; VersionStamp returns the same
		/// string.
		/// </summary>
		public static string VersionStampStatic {
			get { return  "(V2018-03-15.04/A.Berg/M.Lind)"; }
		}
		/// <summary>
		/// Trim('(') and Trim(')') remove every leading and trailing parenthesis, so the wrapped
		/// stamp prints without its brackets.
		/// </summary>
		public static string VersionStampStaticForPrint {
			get { return VersionStampStatic.Trim('(').Trim(')'); }
		}
		public string CmdToolName {
			get { return  "TcMultiSite_2012_02"; }
		}
		#endregion


		#region "Class Structure CmdTool"
		private JobManager.CmdTools.Contracts.ICLAGlobal CLAGlobal_Obj;
		#region "CLA Implementation"
		/// <summary>
		/// Exposes the local arguments through their base type, so callers can handle them without
		/// knowing ClAs_cls.
		/// </summary>
		public VALSALOR.Tools.CLA.CLA_Base_cls get_LocalCLAs()
		{
			return CLAs_Obj;
		}

		/// <summary>
		/// MainExecute reads both arguments without a null check, so both must be supplied here.
		/// </summary>
		public Main_cls(ClAs_cls cla, JobManager.CmdTools.Contracts.ICLAGlobal claGlobal)
		{
			CLAs_Obj = cla;
			CLAGlobal_Obj = claGlobal;
		}
		#endregion

		/// <summary>
		/// The tests run in a fixed order and the first one that matches returns. SubAction is
		/// upper-cased on both sides, so "datashare" matches "DataShare". A null SubAction would
		/// throw. When a sub-action matches but both of its path arguments are blank, control falls
		/// through to the generic error result.
		/// </summary>
		public VALSALOR.Tools.JF_Return_cls MainExecute()
		{
			VALSALOR.Tools.JF_Return_cls retObj = new VALSALOR.Tools.JF_Return_cls();
			// When the job root is missing, the error is printed and the generic "no valid option"
			// result below is still returned.
			if (System.IO.Directory.Exists(CLAGlobal_Obj.JobRoot_DP)) {
				if (CLAs_Obj.SubAction.ToUpper().Equals("DataShare".ToUpper())) {
					return new DataShare_cls(CLAs_Obj, VersionStamp).Run();
				}
				if (CLAs_Obj.SubAction.ToUpper().Equals("I_IR_BOM_DS_eval".ToUpper())) {
					return new TCMultiSite_2012_02_10_I_IR_BOM_DS_eval_cls(ref CLAs_Obj).Run();
				}
				if (CLAs_Obj.SubAction.ToUpper().Equals("FlipTheSwitch".ToUpper())) {
					// A non-blank input list path takes precedence over the report path.
					// FlipTheSwitch and DataSync share the same list-creation method.
					if (CLAs_Obj.InputList_DPNE.Trim() != "") {
						return new DataSync_cls(CLAGlobal_Obj, CLAs_Obj, VersionStamp).InputList_DPNE_Create(CLAs_Obj.InputList_DPNE.Trim());
					} else if (CLAs_Obj.FlipTheSwitch_Report_DPNE.Trim() != "") {
						return new DataSync_cls(CLAGlobal_Obj, CLAs_Obj, VersionStamp).FlipTheSwitch_Eval();
					}
				}
				if (CLAs_Obj.SubAction.ToUpper().Equals("DataSync".ToUpper())) {
					if (CLAs_Obj.InputList_DPNE.Trim() != "") {
						return new DataSync_cls(CLAGlobal_Obj, CLAs_Obj, VersionStamp).InputList_DPNE_Create(CLAs_Obj.InputList_DPNE.Trim());
					} else if (CLAs_Obj.DataSync_Report_DPNE.Trim() != "") {
						return new DataSync_cls(CLAGlobal_Obj, CLAs_Obj, VersionStamp).DataSync_Report_DPNE_Create(CLAs_Obj.DataSync_Report_DPNE);
					}
				}
				// CustomPurge first writes the revision list for the purge run; if no list path is
				// given, it evaluates the purge log instead.
				if (CLAs_Obj.SubAction.ToUpper().Equals("CustomPurge".ToUpper())) {
					if (CLAs_Obj.Purge_IrList_DPNE.Trim() != "") {
						return new DataSync_cls(CLAGlobal_Obj, CLAs_Obj, VersionStamp).Purge_IrList_DPNE_Create(CLAs_Obj.Purge_IrList_DPNE);
					} else if (CLAs_Obj.Purge_Log_DPNE.Trim() != "") {
						return new DataSync_cls(CLAGlobal_Obj, CLAs_Obj, VersionStamp).Purge_Log_EvalResult(CLAs_Obj.Purge_Log_DPNE);
					}
				}
				if (CLAs_Obj.SubAction.ToUpper().Equals("MultiSiteRepair".ToUpper())) {
					return new MultiSiteRepair_cls(ref CLAs_Obj).Run();
				}
			} else {
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("ERR:On Action:[{0}] can not find -JobRoot_DP=[{1}]", this.CmdToolName, this.CLAGlobal_Obj.JobRoot_DP), true, "");
			}
			// Reached when the job root is missing, when no sub-action matched, or when a matched
			// sub-action had both of its paths blank.
			retObj.ErrMsg_enum = VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0001_NotSpec;
			retObj.ErrMsg = "ERR:No valid Option found for: [" + CmdToolName + "]";
			return retObj;
		}
		#endregion

		/// <summary>
		/// Worker for the list, sync, share and purge sub-actions. Most public methods read the job
		/// package fresh, and a new instance is created for each call from MainExecute.
		/// </summary>
		public class DataSync_cls
		{

			private ClAs_cls CLA_Obj;
			private VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls _JobDataObjectsPackage_Obj;
			private VALSALOR.Tools.JF_Return_cls _Return_Obj;
			private string VersionStamp_lp;

			#region "Class Structure Local"
			/// <summary>
			/// Starts as "?" and is set to "OK" or "ERR" by ParseDataShareSyslogFile. The last
			/// parsed file wins. Objects that AnalyseImportAndExportLogs adds later embed this
			/// value in their message.
			/// </summary>
			private string _syslogResult;
			private string syslogResult {
				get { return _syslogResult; }
				set { _syslogResult = value; }
			}
			private JobManager.CmdTools.Contracts.ICLAGlobal CLAGlobal_Obj;
			#endregion

			/// <summary>
			/// An empty package and return object are created up front, so the catch in
			/// DataShareEval can set Ex even when the read fails.
			/// </summary>
			public DataSync_cls(JobManager.CmdTools.Contracts.ICLAGlobal CLAGlobal_Obj_p, JobManager.CmdTools.TcMultiSite_2012_02.ClAs_cls cla_obj_p, string VersionStamp_p)
			{
				syslogResult = "?";
				JobDataObjectsPackage_Obj = new VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls();
				Return_Obj = new VALSALOR.Tools.JF_Return_cls();
				CLAGlobal_Obj = CLAGlobal_Obj_p;
				CLA_Obj = cla_obj_p;
				VersionStamp_lp = VersionStamp_p;
			}

			public VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls JobDataObjectsPackage_Obj {
				get { return _JobDataObjectsPackage_Obj; }
				set { _JobDataObjectsPackage_Obj = value; }
			}

			public VALSALOR.Tools.JF_Return_cls Return_Obj {
				get { return _Return_Obj; }
				set { _Return_Obj = value; }
			}
			public void JobDataObjectsPackage_Obj_Read()
			{
				// Replaces the current package with the one read from JobData1ToProcess_xml under
				// the job root. Any changes made to the previous package are discarded.
				JobDataObjectsPackage_Obj = VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.ReadFromXml(CLAGlobal_Obj.JobRoot_DP, VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.JobDataXmlFileType.JobData1ToProcess_xml);
			}
			public VALSALOR.Tools.JF_Return_cls JobDataObjectsPackage_Obj_Write()
			{
				// Results go to JobData2Result_xml, a separate file, so the input package is not
				// overwritten.
				return JobDataObjectsPackage_Obj.WriteToXml(CLAGlobal_Obj.JobRoot_DP, VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
			}
			
			/// <summary>
			/// Writes one line per distinct object identifier. The shape of each line comes from
			/// ClassOutType and ClassOutContent. Example: with "IR" and "ID", item "A100" at rev
			/// "B" gives "A100/B". With "IR" and "PUID", the revision puid is written instead.
			/// </summary>
			public VALSALOR.Tools.JF_Return_cls InputList_DPNE_Create(string InputList_DPNE_p)
			{
				JobDataObjectsPackage_Obj_Read();
				VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls fp = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(InputList_DPNE_p);
				JobManager.CmdTools.Controller.Tools.JobDataObjectsPrint(JobDataObjectsPackage_Obj, VersionStamp_lp, "Cr.ItemList for " + CLAGlobal_Obj.SubAction, false);
				// The target directory is created first. If that fails, its result is returned and
				// no file is written.
				Return_Obj = VALSALOR.Tools.JF_ToolsFile.DirCreate(fp.FileDef.File_DP);
				if (Return_Obj.ResultIsEverythingOk) {
					Return_Obj.ResetToDefaultValues();
					System.Collections.Generic.List<string> lst = new System.Collections.Generic.List<string>();
					foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls pO in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values) {
						// For any other ClassOutType or ClassOutContent, str stays "", so a single
						// empty line ends up in the list.
						string str = "";
						switch (CLA_Obj.ClassOutType.ToUpper()) {
							case "I":
								switch (CLA_Obj.ClassOutContent.ToUpper()) {
									case "ID":
										str = pO.ObjectIr.ItemName;
										break;
									case "PUID":
										str = pO.ObjectIr.i_puid;
										break;
								}
								break;
							case "IR":
								switch (CLA_Obj.ClassOutContent.ToUpper()) {
									case "ID":
										str = string.Format("{0}/{1}", pO.ObjectIr.ItemName, pO.ObjectIr.Rev);
										break;
									case "PUID":
										str = pO.ObjectIr.ir_puid;
										break;
								}
								break;
						}
						// Duplicates are dropped while the order of first appearance is kept.
						// List.Contains is a linear scan, so cost grows with the square of the
						// object count.
						if (lst.Contains(str) == false) {
							lst.Add(str);
						}
					}
					foreach (string i2 in lst) {
						fp.ListOfString_AddString(i2);
					}
					fp.FileWriteAllText(false);
					// The caller receives the file write result, not the directory result.
					Return_Obj = fp.Result;
				}
				return Return_Obj;
			}

			/// <summary>
			/// Builds a dictionary of objects of the requested class and scores each one against
			/// the DataShare report and the .syslog files beside it. It then adds import/export log
			/// checks, copies the scores onto every package object with the same key, interprets
			/// states and writes the result package. Any exception ends up in Return_Obj, and the
			/// package is printed either way.
			/// </summary>
			public VALSALOR.Tools.JF_Return_cls DataShareEval(string DataShare_Report_DPNE_p, string DataShare_CmdOutput_Report_DPNE_p, JobManager.CmdTools.TcMultiSite_2012_02.ClAs_cls CLAs_Obj_p)
			{
				try {
					JobDataObjectsPackage_Obj_Read();
					System.Collections.Generic.Dictionary<string, VALSALOR.PlmJobManager.JobServer.ObjectData_cls> dct = new System.Collections.Generic.Dictionary<string, VALSALOR.PlmJobManager.JobServer.ObjectData_cls>();
					foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls pO in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values) {
						switch (CLAs_Obj_p.ClassOutType.ToUpper()) {
							case "I":
								// Only objects whose ObjectClass equals ClassOutType enter the
								// dictionary, keyed by ItemName or ItemNameRev. The first object
								// wins for each key.
								if (pO.ObjectClass.Equals("I") & dct.ContainsKey(pO.ObjectIr.ItemName) == false) {
									dct.Add(pO.ObjectIr.ItemName, pO);
								}
								break;
							case "IR":
								if (pO.ObjectClass.Equals("IR") & dct.ContainsKey(pO.ObjectIr.ItemNameRev) == false) {
									dct.Add(pO.ObjectIr.ItemNameRev, pO);
								}
								break;
						}
					}
					// Normalizes a null path to "", so the Equals test below cannot throw.
					if ((DataShare_Report_DPNE_p ?? "") == "") {
						DataShare_Report_DPNE_p = "";
					}
					// With no usable report, every package object gets code "3". The log analysis
					// below then appends its own tags to those same entries.
					if (DataShare_Report_DPNE_p.Equals("") | System.IO.File.Exists(DataShare_Report_DPNE_p) == false) {
						foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls pO1 in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values) {
							pO1.ProcessData_Obj.ProcessResultCode = "3";
							pO1.ProcessData_Obj.ProcessResultMsg = "ERR:No DataShare Report";
						}
					} else {
						VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls fp = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(DataShare_Report_DPNE_p);
						fp.FileReadAllText();
						Return_Obj = fp.Result;
						if (Return_Obj.ResultIsEverythingOk) {
							Return_Obj.ResetToDefaultValues();
							// Each object starts as code "1" (not listed). The first report line
							// that starts with its id or ObjectName decides the result: a line
							// ending in SUCCESS gives "0", any other line gives "2" with the text
							// after the id appended. The match is a prefix test, so a line for
							// "A10" also matches id "A1".
							foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls pO2Item in dct.Values) {
								VALSALOR.PlmJobManager.JobServer.ObjectData_cls pO2 = pO2Item;
								pO2.ProcessData_Obj.ProcessResultCode = "1";
								pO2.ProcessData_Obj.ProcessResultMsg = "[DSR:ERR:Object not listed in:" + fp.FileDef.File_NE + "]";
								foreach (string i2 in fp.ListOfString) {
									string s = i2.Trim().ToUpper();
									string r = pO2.ObjectIr.ItemName.Trim().ToUpper();
									if (CLAs_Obj_p.ClassOutType.ToUpper().Equals("IR")) {
										r = pO2.ObjectIr.ItemNameRev.Trim().ToUpper();
									}
									if (s.StartsWith(r) | s.StartsWith(pO2.ObjectName.Trim().ToUpper())) {
										if (s.EndsWith("SUCCESS")) {
											pO2.ProcessData_Obj.ProcessResultCode = "0";
											pO2.ProcessData_Obj.ProcessResultMsg = "[DSR:OK LI]";
										} else {
											pO2.ProcessData_Obj.ProcessResultCode = "2";
											pO2.ProcessData_Obj.ProcessResultMsg = "[DSR:ERR:" + VALSALOR.Tools.JF_ToolsString.StringReplaceMultipleCharsWithOneChar(s.Substring(r.Length).Trim() + "]", ' ', ':');
										}
										break;
									}
								}
								// Every .syslog file in the report's directory is parsed for each
								// object. An object therefore gets one TCSyslog tag per file, and
								// syslogResult ends with the last file's verdict.
								string[] files = System.IO.Directory.GetFiles(VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(DataShare_Report_DPNE_p), "*.syslog", System.IO.SearchOption.TopDirectoryOnly);
								int n;
								for (n = 0; n <= files.Length - 1; n++) {
									string sFile = files[n];
									ParseDataShareSyslogFile(sFile, ref pO2);
								}
							}
						}
					}
					// Runs after the report parsing and also when the report is missing. It may
					// add new entries to dct.
					AnalyseImportAndExportLogs(ref dct, CLAs_Obj_p);
					// Copies code, message, extended data, link, state and warning flag to every
					// package object with the same key, whatever its class. Only objects already
					// in the package can receive results, so entries that the log analysis added
					// to dct have no match here.
					foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls idProcessed in dct.Values) {
						foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls idData1 in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values) {
							bool IDisFound = false;
							switch (CLAs_Obj_p.ClassOutType.ToUpper()) {
								case "I":
									if (idProcessed.ObjectIr.ItemName.Equals(idData1.ObjectIr.ItemName)) {
										IDisFound = true;
									}
									break;
								case "IR":
									if (idProcessed.ObjectIr.ItemNameRev.Equals(idData1.ObjectIr.ItemNameRev)) {
										IDisFound = true;
									}
									break;
							}
							if (IDisFound) {
								idData1.ProcessData_Obj.ProcessResultCode = idProcessed.ProcessData_Obj.ProcessResultCode;
								idData1.ProcessData_Obj.ProcessResultMsg = idProcessed.ProcessData_Obj.ProcessResultMsg;
								idData1.ProcessData_Obj.ProcessResultExtendedData = idProcessed.ProcessData_Obj.ProcessResultExtendedData;
								idData1.ProcessData_Obj.ProcessResultLink = idProcessed.ProcessData_Obj.ProcessResultLink;
								idData1.ProcessData_Obj.ProcessState = idProcessed.ProcessData_Obj.ProcessState;
								idData1.ProcessData_Obj.ProcessResultHasWarning = idProcessed.ProcessData_Obj.ProcessResultHasWarning;
							}
						}
					}
					// Every object's state column is interpreted and its end time set to now,
					// whatever result it received.
					VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls ps = new VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls();
					foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls pO3Item in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values) {
						VALSALOR.PlmJobManager.JobServer.ObjectData_cls pO3 = pO3Item;
						pO3.ObjectDataTableProcStateCol = JobDataObjectsPackage_Obj.JobData_Obj.ProcessProcStateCol;
						pO3.ObjectProcStateColStatusCur = ps.ProcessStateInterpreted(ref pO3, JobDataObjectsPackage_Obj.JobData_Obj);
						pO3.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
						// For each successful object, when an update-list directory is configured,
						// the directory is created if needed and a file holding the item name is
						// written. The && checks stop a null directory path from being used.
						if (pO3.ProcessData_Obj.ProcessResultCode.Equals("0") && CLAs_Obj_p.ImportUpdateListDir_DP != null && CLAs_Obj_p.ImportUpdateListDir_DP.Equals("") == false) {
							if (System.IO.Directory.Exists(CLAs_Obj_p.ImportUpdateListDir_DP) == false) {
								System.IO.Directory.CreateDirectory(CLAs_Obj_p.ImportUpdateListDir_DP);
							}
							CreateInputUpdateList(CLAs_Obj_p.ImportUpdateListDir_DP, pO3.ObjectIr.ItemName, CLAs_Obj_p.TCSiteId);
						}
					}
					JobDataObjectsPackage_Obj.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
					Return_Obj = JobDataObjectsPackage_Obj_Write();
				} catch (System.Exception ex) {
					Return_Obj.Ex = ex;
					Return_Obj.ErrMsg = ex.Message;
				}
				JobManager.CmdTools.Controller.Tools.JobDataObjectsPrint(JobDataObjectsPackage_Obj, VersionStamp_lp, "Data_Share Result", true);
				return Return_Obj;
			}

			/// <summary>
			/// Appends log tags to every entry in the dictionary. Nothing is done unless both
			/// JobTemp_DP and ImportLogsDir_DP are non-empty.
			/// </summary>
			public void AnalyseImportAndExportLogs(ref System.Collections.Generic.Dictionary<string, VALSALOR.PlmJobManager.JobServer.ObjectData_cls> ObjectData_Obj_list_p, ClAs_cls cla_obj_p)
			{
				if (!(cla_obj_p.JobTemp_DP.Equals("") | cla_obj_p.ImportLogsDir_DP.Equals(""))) {
					// Old import logs are pruned only when the run falls in the 04 or 16 hour, not
					// on every call.
					if (DateTime.Now.Hour == 4 | DateTime.Now.Hour == 16) {
						DeleteOldFiles(cla_obj_p.ImportLogsDir_DP);
					}
					try {
						// Search for data_share.log file in temp Folder
						string dataShareLog_DPNE = "";
						// The export log is the first data_share*.log found under the temp folder.
						// The code treats "" as not found.
						dataShareLog_DPNE = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(cla_obj_p.JobTemp_DP, "data_share*.log");

						// Search in Import Logs Folder for object name
						ImportExportLogAnalyse_cls importLogAnalyse_Obj = null;
						if (dataShareLog_DPNE.Equals("") == false) {
							// Every idsm*.log file containing any dictionary id builds a new
							// analyser, so the last matching file wins. A file that cannot be read
							// is skipped silently.
							string[] files = System.IO.Directory.GetFiles(cla_obj_p.ImportLogsDir_DP, "idsm*.log", System.IO.SearchOption.TopDirectoryOnly);
							for (int fi = 0; fi <= files.Length - 1; fi++) {
								string file = files[fi];
								try {
									string fileContent = System.IO.File.ReadAllText(file);

									// Search for object name in Log.File
									foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectItem in ObjectData_Obj_list_p.Values) {
										string comparingValue = ObjectItem.ObjectIr.ItemName.ToUpper();
										if (cla_obj_p.ClassOutType.ToUpper().Equals("IR")) {
											comparingValue = ObjectItem.ObjectIr.ItemNameRev.ToUpper();
										}

										// Case-sensitive search: the id is upper-cased but the
										// file content is not.
										if (fileContent.Contains(comparingValue)) {
											importLogAnalyse_Obj = new ImportExportLogAnalyse_cls(file, dataShareLog_DPNE, cla_obj_p.JobTemp_DP);
											break;
										}
									}
								} catch (System.Exception ex) {
								}
							}
						}

						// Three outcomes: no analyser (warning naming which log is missing), logs
						// equal, or logs different.
						if (importLogAnalyse_Obj == null) {
							string errorText = "";
							if (dataShareLog_DPNE.Equals("")) {
								errorText = "No export log file found";
							} else {
								errorText = "No import log file found";
							}

							foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj in ObjectData_Obj_list_p.Values) {
								ObjectData_Obj.ProcessData_Obj.ProcessResultHasWarning = true;
								ObjectData_Obj.ProcessData_Obj.ProcessResultMsg = ObjectData_Obj.ProcessData_Obj.ProcessResultMsg + "[Log:WRN:" + errorText + "]";
							}
						} else if (importLogAnalyse_Obj.logsAreEqual) {
							foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj in ObjectData_Obj_list_p.Values) {
								string comparingValue = ObjectData_Obj.ObjectIr.ItemName.Trim().ToUpper();
								if (cla_obj_p.ClassOutType.ToUpper().Equals("IR")) {
									comparingValue = ObjectData_Obj.ObjectIr.ItemNameRev.Trim().ToUpper();
								}

								// Only the text before the first space is looked up. Each matched
								// id is removed from importedItemIds, so whatever remains
								// afterwards was imported but is not in the dictionary.
								if (importLogAnalyse_Obj.importedItemIds.Contains(comparingValue.Split(' ')[0])) {
									if (importLogAnalyse_Obj.exportLog_ParsedLines.Count > 0) {
										ObjectData_Obj.ProcessData_Obj.ProcessResultMsg = ObjectData_Obj.ProcessData_Obj.ProcessResultMsg + "[Log:OK]";
										importLogAnalyse_Obj.importedItemIds.Remove(comparingValue.Split(' ')[0]);
									} else {
										ObjectData_Obj.ProcessData_Obj.ProcessResultMsg = ObjectData_Obj.ProcessData_Obj.ProcessResultMsg + "[Log:WRN:No export log data found]";
										importLogAnalyse_Obj.importedItemIds.Remove(comparingValue.Split(' ')[0]);
										ObjectData_Obj.ProcessData_Obj.ProcessResultHasWarning = true;
									}
								} else {
									ObjectData_Obj.ProcessData_Obj.ProcessResultHasWarning = true;
									ObjectData_Obj.ProcessData_Obj.ProcessResultMsg = ObjectData_Obj.ProcessData_Obj.ProcessResultMsg + "[Log:WRN: Item ID is not listed in import log!]";
									ObjectData_Obj.ProcessData_Obj.ProcessResultLink = System.IO.Path.Combine(System.IO.Path.Combine("#JobLog_lnk#", importLogAnalyse_Obj.tempDirName), importLogAnalyse_Obj.missingObjectsAtImportLog_NE);
								}
							}
						} else {
							foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj in ObjectData_Obj_list_p.Values) {
								string comparingValue = ObjectData_Obj.ObjectIr.ItemName.Trim().ToUpper();
								if (cla_obj_p.ClassOutType.ToUpper().Equals("IR")) {
									comparingValue = ObjectData_Obj.ObjectIr.ItemNameRev.Trim().ToUpper();
								}

								// Here the full value is looked up but the first token is removed.
								// For ids without spaces the two are the same.
								if (importLogAnalyse_Obj.importedItemIds.Contains(comparingValue)) {
									ObjectData_Obj.ProcessData_Obj.ProcessResultHasWarning = true;
									ObjectData_Obj.ProcessData_Obj.ProcessResultMsg = ObjectData_Obj.ProcessData_Obj.ProcessResultMsg + "[Log:WRN:Not all objects were imported (look at JobLink)]";
									importLogAnalyse_Obj.importedItemIds.Remove(comparingValue.Split(' ')[0]);

									ObjectData_Obj.ProcessData_Obj.ProcessResultLink = System.IO.Path.Combine(System.IO.Path.Combine("#JobLog_lnk#", importLogAnalyse_Obj.tempDirName), importLogAnalyse_Obj.missingObjectsAtImportLog_NE);
								} else {
									ObjectData_Obj.ProcessData_Obj.ProcessResultHasWarning = true;
									ObjectData_Obj.ProcessData_Obj.ProcessResultMsg = ObjectData_Obj.ProcessData_Obj.ProcessResultMsg + "[Log:WRN: Item ID is not listed in import log!]";
									ObjectData_Obj.ProcessData_Obj.ProcessResultLink = System.IO.Path.Combine(System.IO.Path.Combine("#JobLog_lnk#", importLogAnalyse_Obj.tempDirName), importLogAnalyse_Obj.missingObjectsAtImportLog_NE);
								}
							}
						}

						// Add items which do not exist in this site (previously they were not found)
						if (importLogAnalyse_Obj != null && (importLogAnalyse_Obj.importedItemIds != null) && (importLogAnalyse_Obj.importedItemIds.Count > 0)) {
							foreach (string id in importLogAnalyse_Obj.importedItemIds) {
								VALSALOR.PlmJobManager.JobServer.ObjectData_cls newObjectData = new VALSALOR.PlmJobManager.JobServer.ObjectData_cls();
								newObjectData.ObjectCliName = VALSALOR.PlmJobManager.JobServer.ObjectCliName_cls.get_ItemIdCLI_gen(id);
								newObjectData.ObjectClass = VALSALOR.PlmJobManager.JobServer.ObjectClass_enum.I.ToString();
								newObjectData.ObjectFromSiteID = JobDataObjectsPackage_Obj.JobData_Obj.ProcessOnSiteID;
								newObjectData.ProcessData_Obj.ProcessTimeStart = JobDataObjectsPackage_Obj.JobData_Obj.ProcessEntireTimeStart;
								newObjectData.ProcessData_Obj.ProcessOnComputer = JobDataObjectsPackage_Obj.JobData_Obj.ProcessOnComputer;

								if (importLogAnalyse_Obj.logsAreEqual) {
									// The syslog verdict embedded here is whatever the last
									// ParseDataShareSyslogFile call left, or "?" if none ran.
									newObjectData.ProcessData_Obj.ProcessResultMsg = "[DSR:OK NL][TcSyslog:" + this.syslogResult + "][Log:OK]";
									newObjectData.ProcessData_Obj.ProcessResultCode = "0";
								} else {
									newObjectData.ProcessData_Obj.ProcessResultMsg = "[DSR:OK NL][TcSyslog:" + this.syslogResult + "][Log:WRN:Not all objects were imported (look at JobLink)]";
									newObjectData.ProcessData_Obj.ProcessResultHasWarning = true;
									newObjectData.ProcessData_Obj.ProcessResultCode = "0";

									newObjectData.ProcessData_Obj.ProcessResultLink = System.IO.Path.Combine(System.IO.Path.Combine("#JobLog_lnk#", importLogAnalyse_Obj.tempDirName), importLogAnalyse_Obj.missingObjectsAtImportLog_NE);
								}

								ObjectData_Obj_list_p.Add(id, newObjectData);
							}
						}
					} catch (System.Exception ex) {
						// Any failure in the analysis appends a Log:EX warning carrying the
						// exception message to every entry.
						foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj in ObjectData_Obj_list_p.Values) {
							ObjectData_Obj.ProcessData_Obj.ProcessResultHasWarning = true;
							ObjectData_Obj.ProcessData_Obj.ProcessResultMsg = ObjectData_Obj.ProcessData_Obj.ProcessResultMsg + "[Log:EX:" + ex.Message + "]";
						}
					}
				}
			}

			/// <summary>
			/// Deletes files in the top level of the directory whose creation time is at or before
			/// a cut-off. Errors on a single file and on the directory listing are swallowed.
			/// </summary>
			public void DeleteOldFiles(string directoryName_p)
			{
				try {
					// Get full path of all files in folder
					DateTime curTime = System.DateTime.Now;
					// Despite the variable name, AddHours(-5) puts the cut-off five hours before
					// now.
					DateTime fourHoursAgo = curTime.AddHours(-5);

					// Run through all files and examine if the file is older than 5 hours
					System.IO.FileInfo[] files = new System.IO.DirectoryInfo(directoryName_p).GetFiles("*.*", System.IO.SearchOption.TopDirectoryOnly);
					foreach (System.IO.FileInfo file in files) {
						if (System.DateTime.Compare(file.CreationTime, fourHoursAgo) <= 0) {
							try {
								file.Delete();
							} catch (System.Exception ex) {
							}
						}
					}
				} catch (System.Exception ex) {
				}
			}

			/// <summary>
			/// Scans every line case-insensitively for the stub lookup failure text. It appends an
			/// OK or ERR tag, sets the warning flag on ERR, and updates the shared syslogResult. If
			/// the file cannot be read, nothing is appended and syslogResult keeps its previous
			/// value.
			/// </summary>
			private void ParseDataShareSyslogFile(string syslogFile_DPNE_p, ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataItem_Obj)
			{
				try {
					bool referenceFoundInLog = false;
					string[] allLogLines = System.IO.File.ReadAllLines(syslogFile_DPNE_p);
					int i;
					for (i = 0; i <= allLogLines.Length - 1; i++) {
						if (allLogLines[i].ToUpper().Contains("Failed to look up stub for object reference".ToUpper())) {
							referenceFoundInLog = true;
						}
					}
					if (referenceFoundInLog) {
						ObjectDataItem_Obj.ProcessData_Obj.ProcessResultMsg = ObjectDataItem_Obj.ProcessData_Obj.ProcessResultMsg + "[TCSyslog:ERR]";
						syslogResult = "ERR";
						ObjectDataItem_Obj.ProcessData_Obj.ProcessResultHasWarning = true;
					} else {
						ObjectDataItem_Obj.ProcessData_Obj.ProcessResultMsg = ObjectDataItem_Obj.ProcessData_Obj.ProcessResultMsg + "[TCSyslog:OK]";
						syslogResult = "OK";
					}
				} catch (System.Exception ex) {
				}
			}

			/// <summary>
			/// Each line is tested against every parse pattern. Each match overwrites the code and
			/// appends its message, so the last matching pattern on the last matching line sets the
			/// final code.
			/// </summary>
			public void ParseDataShareCmdOutputLogFile(string DataShare_CmdOutput_Report_DPNE_p, ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataItem_Obj)
			{
				VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls fpOcL = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(DataShare_CmdOutput_Report_DPNE_p);
				fpOcL.FileReadAllText();
				JobManager.CmdTools.TcMultiSite_2012_02.CmdOutputParseObjects_cls cmdOutputParseObjectsObj = new CmdOutputParseObjects_cls();
				if (fpOcL.Result.ResultIsEverythingOk & fpOcL.ListOfString != null) {
					foreach (string s in fpOcL.ListOfString) {
						foreach (CmdOutputParseObject_cls cmdOutputParseObject in cmdOutputParseObjectsObj.CmdOutputParseObject_list) {
							if (s.Contains(cmdOutputParseObject.SearchKey)) {
								ObjectDataItem_Obj.ProcessData_Obj.ProcessResultCode = cmdOutputParseObject.ErrorResultCode;
								ObjectDataItem_Obj.ProcessData_Obj.ProcessResultMsg = ObjectDataItem_Obj.ProcessData_Obj.ProcessResultMsg + cmdOutputParseObject.ErrorMsg;
								if (cmdOutputParseObject.SendMailOnError) {
									DataShareSendMail(ObjectDataItem_Obj);
								}
							}
						}
					}
				}
			}

			public void DataShareSendMail(VALSALOR.PlmJobManager.JobServer.ObjectData_cls pp)
			{
			}

			/// <summary>
			/// Scores item-class objects against a fixed-column DataSync report, copies the scores
			/// by item name onto the package, interprets states and writes the result. If the
			/// report cannot be read, its result is returned and nothing is written or printed.
			/// </summary>
			public VALSALOR.Tools.JF_Return_cls DataSync_Report_DPNE_Create(string DataSync_Report_DPNE_p)
			{
				VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls fp = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(DataSync_Report_DPNE_p);
				JobDataObjectsPackage_Obj_Read();

				System.Collections.Generic.Dictionary<string, VALSALOR.PlmJobManager.JobServer.ObjectData_cls> Dct = new System.Collections.Generic.Dictionary<string, VALSALOR.PlmJobManager.JobServer.ObjectData_cls>();
				foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls pO in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values) {
					if (pO.ObjectClass.Equals("I") & Dct.ContainsKey(pO.ObjectIr.ItemName) == false) {
						Dct.Add(pO.ObjectIr.ItemName, pO);
					}
				}

				fp.FileReadAllText();
				Return_Obj = fp.Result;
				if (Return_Obj.ResultIsEverythingOk) {
					Return_Obj.ResetToDefaultValues();
					string eDataSyncReport = "";
					foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls pO in Dct.Values) {
						pO.ProcessData_Obj.ProcessResultCode = "1";
						pO.ProcessData_Obj.ProcessResultMsg = "Err:Object not listed in:" + fp.FileDef.File_NE;
						foreach (string i2 in fp.ListOfString) {
							// Padding with 128 spaces means Substring(0, 125) and Substring(125)
							// cannot throw. Example: a 10-character line becomes 138 characters,
							// the object column is its first 10 characters, and the message column
							// trims to "".
							string s = i2 + Strings.StrDup(128, " ");
							string s1 = s.Trim().ToUpper();
							eDataSyncReport = " Obj:[" + s.Substring(0, 125).Trim() + "] Msg:[" + s.Substring(125).Trim() + "]";
							// The first line that starts with the item name decides the result:
							// "0" when it ends with "ITEM (ITEM)", otherwise "2". eDataSyncReport
							// is rebuilt for every line, but only the deciding line's text is
							// kept.
							if (s1.StartsWith(pO.ObjectIr.ItemName.ToUpper())) {
								if (s1.EndsWith("ITEM (ITEM)")) {
									pO.ProcessData_Obj.ProcessResultCode = "0";
									pO.ProcessData_Obj.ProcessResultMsg = "DataSync.OK:" + eDataSyncReport;
								} else {
									pO.ProcessData_Obj.ProcessResultCode = "2";
									pO.ProcessData_Obj.ProcessResultMsg = "Sync.Err:" + eDataSyncReport;
								}
								break;
							}
						}
					}

					foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls idRep in Dct.Values) {
						foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls idData1 in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values) {
							// Matching is by item name only, so revision objects of a scored item
							// receive the item's result too.
							if (idRep.ObjectIr.ItemName.Equals(idData1.ObjectIr.ItemName)) {
								idData1.ProcessData_Obj.ProcessResultCode = idRep.ProcessData_Obj.ProcessResultCode;
								idData1.ProcessData_Obj.ProcessResultMsg = idRep.ProcessData_Obj.ProcessResultMsg;
								idData1.ProcessData_Obj.ProcessResultExtendedData = idRep.ProcessData_Obj.ProcessResultExtendedData;
								idData1.ProcessData_Obj.ProcessResultLink = idRep.ProcessData_Obj.ProcessResultLink;
								idData1.ProcessData_Obj.ProcessState = idRep.ProcessData_Obj.ProcessState;
								idData1.ProcessData_Obj.ProcessResultHasWarning = idRep.ProcessData_Obj.ProcessResultHasWarning;
							}
						}
					}
					VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls ps = new VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls();
					foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls pOItem in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values) {
						VALSALOR.PlmJobManager.JobServer.ObjectData_cls pO = pOItem;
						pO.ObjectDataTableProcStateCol = JobDataObjectsPackage_Obj.JobData_Obj.ProcessProcStateCol;
						pO.ObjectProcStateColStatusCur = ps.ProcessStateInterpreted(ref pO, JobDataObjectsPackage_Obj.JobData_Obj);
						pO.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
					}
					JobDataObjectsPackage_Obj.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
					Return_Obj = JobDataObjectsPackage_Obj_Write();
					JobManager.CmdTools.Controller.Tools.JobDataObjectsPrint(JobDataObjectsPackage_Obj, VersionStamp_lp, "Data_Sync Result ", true);
				}
				return Return_Obj;
			}

			/// <summary>
			/// Writes the item text into a new file named from the site id, the local time to the
			/// minute and the current file-time ticks. Blank text writes nothing.
			/// </summary>
			private void CreateInputUpdateList(string ItemUpdateListDirDP_p, string itemListText, string siteId)
			{
				if (itemListText.Equals("") == false) {
					string fileNameTemplate = "ImportUpdateList_ofSite-#{0}#_Kons-{1}_{2}.txt";
					string fileName = string.Format(fileNameTemplate, siteId, DateTime.Now.ToString("dd-MM-yyyy_HH-mm"), DateTime.Now.ToFileTime().ToString());
					string fileDPNE = System.IO.Path.Combine(ItemUpdateListDirDP_p, fileName);

					// If file has same name as an existing one create a new one
					while (System.IO.File.Exists(fileDPNE)) {
						fileName = string.Format(fileNameTemplate, siteId, DateTime.Now.ToString("dd-MM-yyyy_HH-mm"), DateTime.Now.ToFileTime().ToString());
						fileDPNE = System.IO.Path.Combine(ItemUpdateListDirDP_p, fileName);
					}

					// Create file
					try {
						System.IO.File.WriteAllText(fileDPNE, itemListText);
					} catch (System.Exception ex) {
						this.Return_Obj.Ex = ex;
					}
				}
			}

			/// <summary>
			/// Writes one line per package object in the form item@rev@name@type, for example
			/// "A100@B@Bracket@Item". Unlike the input list, duplicates are not removed.
			/// </summary>
			public VALSALOR.Tools.JF_Return_cls Purge_IrList_DPNE_Create(string Purge_IrList_DPNE_p)
			{
				JobDataObjectsPackage_Obj_Read();
				VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls fp = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(Purge_IrList_DPNE_p);
				JobManager.CmdTools.Controller.Tools.JobDataObjectsPrint(JobDataObjectsPackage_Obj, VersionStamp_lp, "Cr.IR-List for Purge", false);
				Return_Obj = VALSALOR.Tools.JF_ToolsFile.DirCreate(fp.FileDef.File_DP);
				if (Return_Obj.ResultIsEverythingOk) {
					Return_Obj.ResetToDefaultValues();
					foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls pO in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values) {
						fp.ListOfString_AddString(string.Format("{0}@{1}@{2}@{3}", pO.ObjectIr.ItemName, pO.ObjectIr.Rev, pO.ObjectName, pO.ObjectType));
					}
					fp.FileWriteAllText(false);
					Return_Obj = fp.Result;
				}
				return Return_Obj;
			}

			/// <summary>
			/// Marks each object "0" when any log line contains its exact purged ItemId/RevId/Name
			/// text, and "1" otherwise. When an archive root is set, it copies the log into the
			/// archive and links it. It then interprets states and writes the result package.
			/// </summary>
			public VALSALOR.Tools.JF_Return_cls Purge_Log_EvalResult(string Purge_Log_DPNE_p)
			{
				VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls fp = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(Purge_Log_DPNE_p);
				JobDataObjectsPackage_Obj_Read();
				fp.FileReadAllText();
				Return_Obj = fp.Result;
				if (Return_Obj.ResultIsEverythingOk) {
					Return_Obj.ResetToDefaultValues();
					foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls pO in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values) {
						pO.ProcessData_Obj.ProcessResultCode = "1";
						pO.ProcessData_Obj.ProcessResultMsg = "Err:Object not listed in:" + fp.FileDef.File_NE;
						string mSearch = string.Format("ItemId [{0}] RevId [{1}] Name [{2}] purged", pO.ObjectIr.ItemName, pO.ObjectIr.Rev, pO.ObjectName);
						foreach (string i2 in fp.ListOfString) {
							if (i2.Contains(mSearch)) {
								pO.ProcessData_Obj.ProcessResultCode = "0";
								pO.ProcessData_Obj.ProcessResultMsg = "Purge.OK";
							}
						}
						if (System.IO.File.Exists(Purge_Log_DPNE_p)) {
							try {
								// The archive path comes from CBDataOrg_DPNE with "#Purge" and
								// ".txt", and its directory is created first. File.Copy throws
								// when the target exists, and that error is swallowed, so the link
								// is then not set.
								if (!CLAGlobal_Obj.JobMgrDataOrg_Root_DP.Equals("")) {
									string sArchivDPNE = new JobManager.CmdTools.CBTools_2012_05.Main_cls.CBDataArchivOrg_cls(CLAGlobal_Obj).CBDataOrg_DPNE(pO, "#Purge", ".txt");
									if (System.IO.Directory.Exists(VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(sArchivDPNE)) == false) {
										System.IO.Directory.CreateDirectory(VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(sArchivDPNE));
									}
									System.IO.File.Copy(Purge_Log_DPNE_p, sArchivDPNE);
									pO.ProcessData_Obj.ProcessResultLink = sArchivDPNE;
								}
							} catch (System.Exception ex) {
							}
						}
					}
					VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls ps = new VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls();
					foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls pOItem in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values) {
						VALSALOR.PlmJobManager.JobServer.ObjectData_cls pO = pOItem;
						pO.ObjectDataTableProcStateCol = JobDataObjectsPackage_Obj.JobData_Obj.ProcessProcStateCol;
						pO.ObjectProcStateColStatusCur = ps.ProcessStateInterpreted(ref pO, JobDataObjectsPackage_Obj.JobData_Obj);
						pO.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
					}
					JobDataObjectsPackage_Obj.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
					Return_Obj = JobDataObjectsPackage_Obj_Write();
					JobManager.CmdTools.Controller.Tools.JobDataObjectsPrint(JobDataObjectsPackage_Obj, VersionStamp_lp, "Purge Result", true);
				}
				return Return_Obj;
			}

			/// <summary>
			/// Scores every object in CLAGlobal.Instance's package against a CSV report and writes
			/// through CLAGlobal.Instance. This package is not the one this class reads. A single
			/// "FtS" section is reused, and its code and message are reset for each object.
			/// </summary>
			public VALSALOR.Tools.JF_Return_cls FlipTheSwitch_Eval()
			{
				VALSALOR.Tools.JF_Return_cls retObj = new VALSALOR.Tools.JF_Return_cls();
				JobManagerResultSections.ResultSecs_cls ress = new JobManagerResultSections.ResultSecs_cls("FtS", "1");
				JobManagerResultSections.ResultSec_cls res = ress.AddNewResultSection("FtS", "0", "~", false);
				try {
					// A blank or missing report gives code "2" with "fnf Report" on every object.
					// The codes and message are combined from all sections.
					if (CLA_Obj.FlipTheSwitch_Report_DPNE.Equals("") | System.IO.File.Exists(CLA_Obj.FlipTheSwitch_Report_DPNE) == false) {
						res.ResCode = "2";
						res.ResMsg = "fnf Report";
						foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls pO in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values) {
							pO.ProcessData_Obj.ProcessResultCode = ress.EntireResCodes(false, ':');
							pO.ProcessData_Obj.ProcessResultMsg = ress.EntireResMsg(false);
						}
					} else {
						VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls fp = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(CLA_Obj.FlipTheSwitch_Report_DPNE);
						fp.FileReadAllText();
						foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls pO in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values) {
							res.ResCode = "3";
							res.ResMsg = "No.Ref found in Report";
							res.ResHasWRN = false;
							foreach (VALSALOR.Tools.JF_ToolsFile.csv_cls.csvLine_cls l2 in fp.csv_Obj.csvLines) {
								// Only rows with at least four cells are used. Column 3 is
								// compared ordinally with the object puid, and column 2 holds the
								// auth type. The first matching row wins: "LOCAL" is reported with
								// a warning, and any other value as removed.
								if (l2.csvRowCell.Count >= 4) {
									if (string.CompareOrdinal(pO.ObjectPuid, l2.csvRowCell[3]) == 0) {
										res.ResCode = "0";
										string sAuthType = l2.csvRowCell[2];
										switch (sAuthType) {
											case "LOCAL":
												res.ResMsg = string.Format("IS:{0}", sAuthType);
												res.ResHasWRN = true;
												break;
											default:
												res.ResHasWRN = false;
												res.ResMsg = string.Format("OK:Removed:{0}", sAuthType);
												break;
										}
										break;
									}
								}
							}
							pO.ProcessData_Obj.ProcessResultCode = ress.EntireResCodes(false, ':');
							pO.ProcessData_Obj.ProcessResultMsg = ress.EntireResMsg(false);
							pO.ProcessData_Obj.ProcessResultHasWarning = ress.EntireResHasWRN();
							// End time is taken from the report's last write time rather than from
							// now.
							pO.ProcessData_Obj.ProcessTimeEnd = fp.FileDef.DateTimeGet_LastWriteTime;
						}
					}
					VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls ps = new VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls();
					foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls pOItem in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values) {
						VALSALOR.PlmJobManager.JobServer.ObjectData_cls pO = pOItem;
						pO.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
						pO.ObjectProcStateColStatusCur = ps.ProcessStateInterpreted(ref pO, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
						// Objects whose end time still equals the reset date (for example, every
						// object on the missing-report path) get the current time.
						if (System.DateTime.Compare(pO.ProcessData_Obj.ProcessTimeEnd, VALSALOR.Tools.JF_ToolsFile.JF_DateReset) == 0) {
							pO.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
						}
					}
					CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
					retObj = CLAGlobal.Instance.JobData2Result_Write();
				} catch (System.Exception ex) {
					retObj.Ex = ex;
					// On an exception, retObj carries it and the result write is closed out using
					// the section key.
					JobManager.CmdTools.Controller.Tools.JobData2ResultWrite_DoneU(ress.Key);
				}
				return retObj;
			}
		}
	}
}
