/*
 * Runs an external program for the job's first object of class DS, reads the timing log it leaves,
 * and writes each matched duration to a performance import file. Run creates three result
 * sections, and ASMTCPerfExecute, LogFileParse and ImportFilesWrite each mark their own section in
 * the object's default result group. Parsing and writing run only while every section in that
 * group is still OK. Durations pass from LogFileParse to ImportFilesWrite as an
 * ASMTCPerfDurations_cls list. The job temp directory set in Run receives the program output and
 * the moved log. Every DS object then gets its process state and end time, and the job result is
 * written.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.VisualBasic;
using VALSALOR.Tools;
using JobManager.CmdTools.Controller;
using System.IO;
using JobManagerResultSections;
using VALSALOR.PlmJobManager.JobServer;
using Microsoft.VisualBasic.FileIO;
using System.Web.Services;
using System.Data;
using System.Globalization;
using System.Xml.Serialization;
using JobManager.CmdTools.PLMPerfSyslogParser_2012_01;

namespace JobManager.CmdTools
{
	/// <summary>
	/// Run must be called before the private steps, because they look up the section objects that
	/// Run stores in these fields.
	/// </summary>
	public class Custom01_ASMTCPerf_cls
	{
		private CLAs_cls CLAs_Obj;
		private ResultSecs_cls ResultSecs_Obj;
		/// <summary>
		/// These are section templates. The private methods pass them to ResSecGet to find the
		/// matching section in an object's own result group.
		/// </summary>
		private ResultSec_cls ExecProg_ResultSec_Obj;
		private ResultSec_cls ParseLog_ResultSec_Obj;
		private ResultSec_cls WriteASMTCPerf_ResultSec_Obj;

		public Custom01_ASMTCPerf_cls(ref CLAs_cls CLAs_Obj_p)
		{
			CLAs_Obj = CLAs_Obj_p;
		}

		public JF_Return_cls Run()
		{
			// The sections are created once per Run and copied into each DS object's result group
			// below, so each step's codes are written into that copy.
			ResultSecs_Obj = new ResultSecs_cls("PerfASMTCPerf", "0001");
			ExecProg_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("ExecProg", "0", "");
			ParseLog_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("ParseLog", "0", "");
			WriteASMTCPerf_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("WriteASMTCPerfRes", "0", "");

			// The temp directory is named after the operation, for example JobRoot_DP plus
			// ExpandInSM. The program's output files and the moved log both go here.
			CLAGlobal.Instance.JobTemp_DP = Path.Combine(CLAGlobal.Instance.JobRoot_DP, CLAs_Obj.ASMTCPerfOperation.ToString());

			if (!System.IO.Directory.Exists(CLAGlobal.Instance.JobTemp_DP))
			{
				try
				{
					System.IO.Directory.CreateDirectory(CLAGlobal.Instance.JobTemp_DP);
				}
				catch (Exception ex)
				{

				}
			}
			// Only objects of class DS are processed, and the loop stops after the first one when
			// there is more than one.
			foreach (ObjectData_cls objDataItem in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.Where(obj => obj.ObjectClass.Equals("DS")))
			{
				ObjectData_cls objData = objDataItem;
				// Copies the sections into this object's process data so the steps below can find
				// them with ResSecGet. This must come before ASMTCPerfExecute.
				objData.ProcessData_Obj.ResGroupCopyAdd(ref ResultSecs_Obj, true, true);

				//Neue Daten ermitteln
				ASMTCPerfExecute(ref objData);

				ASMTCPerfDurations_cls LogFileContent_Obj = new ASMTCPerfDurations_cls();
				// Parsing is skipped if the execute step left any section in error, so
				// LogFileContent_Obj stays an empty list.
				if (objData.ProcessData_Obj.ResGroups.Default.EntireResOK())
				{
					LogFileContent_Obj = LogFileParse(ref objData);
				}

				// The check is repeated because LogFileParse may have set a Log code. Import files
				// are written only when all sections still pass.
				if (objData.ProcessData_Obj.ResGroups.Default.EntireResOK())
				{
					ImportFilesWrite(ref LogFileContent_Obj, ref objData);
				}

				// This check comes after the steps, so the first DS object is fully processed
				// before the warning is printed and the loop ends.
				if (CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.Where(obj => obj.ObjectClass.Equals("DS")).Count() > 1)
				{
					Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "", true, "");
					Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Attention: Only one object per job is currently supported for this subaction!!", true, "");
					Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "First object was executed, the other ones will be skipped.", true, "");
					Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "", true, "");
					break;
				}
			}


			//Ändern der Daten für alle Objekte

			ProcessStateInterpreted_cls ProcState_Obj = new ProcessStateInterpreted_cls();
			// This loop covers every DS object, including any skipped above, so each one gets a
			// process state and an end time.
			foreach (ObjectData_cls objDataItem in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.Where(obj => obj.ObjectClass.Equals("DS")))
			{
				ObjectData_cls objData = objDataItem;
				objData.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
				objData.ObjectProcStateColStatusCur = ProcState_Obj.ProcessStateInterpreted(ref objData, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
				objData.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
			}
			CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;

			return CLAGlobal.Instance.JobData2Result_Write();
		}

		/// <summary>
		/// Deletes old timing logs, checks that the job holds the object's IR, builds the argument
		/// string and runs the program. Codes Exec-001 to Exec-003 go to the ExecProg section.
		/// </summary>
		private void ASMTCPerfExecute(ref ObjectData_cls ObjectData_Obj_p)
		{
			//Alle alten Files löschen
			ReadOnlyCollection<string> coll = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(CLAs_Obj.ASMTCPerfLog_DP, "CYRETIX_TCPerformanceMonitorTimeLog_*.log", Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
			// Removing earlier logs that match the pattern keeps LogFileParse from finding a log
			// from a previous run. A file that cannot be deleted is left where it is.
			if (coll != null)
			{
				foreach (string sStr in coll)
				{
					try
					{
						System.IO.File.Delete(sStr);
					}
					catch (Exception ex)
					{

					}
				}
			}

			//Irgendeiner einer IR muß passen
			string IR_PUID = ObjectData_Obj_p.ObjectIr.ir_puid;
			// The object's IR PUID must equal the PUID of an object whose class is IR in any
			// letter case. Otherwise Exec-001 is set and the program is not started.
			if (CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.Where(obj => ((obj.ObjectClass.ToUpper().Equals("IR")) && (obj.ObjectPuid.Equals(IR_PUID)))).FirstOrDefault() == null)
			{
				ResultSec_cls ResultSec_Obj = ObjectData_Obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(ExecProg_ResultSec_Obj);
				ResultSec_Obj.ResCode = "Exec-001";
				ResultSec_Obj.ResMsg = "ERR: add IR to JobPackage";
				return;
			}

			// Output names use the file-system form of the object's CLI name, for example
			// zzStdOutput_<name>.txt in the job temp directory.
			string ExecProgStdOutput_DPNE = Path.Combine(CLAGlobal.Instance.JobTemp_DP, string.Format("zzStdOutput_{0}.txt", ObjectData_Obj_p.ObjectCliNameParse_Obj.ObjectCliName_FileSys));
			string ExecProgErrOutput_DPNE = Path.Combine(CLAGlobal.Instance.JobTemp_DP, string.Format("zzErrOutput_{0}.txt", ObjectData_Obj_p.ObjectCliNameParse_Obj.ObjectCliName_FileSys));

			//es wird mit dem Jar-File EXCECUTIERT
			string ProcessCLAString = "";
			// With no jar file configured, the argument string stays empty. LogFileParse then
			// looks for the log name with the _Automated suffix.
			if (!string.IsNullOrEmpty(CLAs_Obj.ASMTCPerfJarFile_DPNE))
			{
				ProcessCLAString = string.Format("-jar \"{0}\" -url={1} -username={2} -password={3}", CLAs_Obj.ASMTCPerfJarFile_DPNE,
																															   CLAs_Obj.ASMTCPerfTCUrl,
																															   CLAGlobal.Instance.u,
																															   CLAGlobal.Instance.p);

				// Item ID and revision are added only for the ExpandInSM operation.
				if (CLAs_Obj.ASMTCPerfOperation.Equals(CLAs_cls.ASMTCPerfOperationEnum.ExpandInSM.ToString()))
				{
					ProcessCLAString = ProcessCLAString + string.Format(" -itemid=\"{0}\" -revid=\"{1}\"", ObjectData_Obj_p.ObjectIr.ItemName, ObjectData_Obj_p.ObjectIr.Rev);
				}

				// For ExpandInSM the string ends in -itemid="I" -revid="R" -operation=ExpandInSM,
				// followed by the extra shell arguments.
				ProcessCLAString = ProcessCLAString + string.Format(" -operation={0}", CLAs_Obj.ASMTCPerfOperation);
				ProcessCLAString = ProcessCLAString + string.Format(" {0}", CLAGlobal.Instance.ShellExecArguments);
			}

			JF_Return_cls ExecReturn_Obj = new JF_Return_cls();
			try
			{
				bool WaitForExit = true;
				string StdOutput = null;
				string ErrOutput = null;
				// The first argument is ParsePath_N of the program path joined by ':' to the
				// object's CLI name. The call waits for the process up to the configured maximum
				// duration and writes its output to the two files above.
				ExecReturn_Obj = Tools.ShellExecute(JF_ToolsFile.ParsePath_N(CLAGlobal.Instance.ShellExecProg_DPNE) + ":" + ObjectData_Obj_p.ObjectCliName, 
					                                         CLAGlobal.Instance.ShellExecProg_DPNE,
					                                         ProcessCLAString, ref WaitForExit, ref StdOutput, ref ErrOutput, 
					                                         CLAGlobal.Instance.ShellMaxDurationSEC_to_mSEC, null, 1000,
					                                         ExecProgStdOutput_DPNE, ExecProgErrOutput_DPNE, "");
			}
			catch (Exception ex)
			{
				ResultSec_cls ResultSec_Obj = ObjectData_Obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(ExecProg_ResultSec_Obj);
				ResultSec_Obj.ResCode = "Exec-002";
				ResultSec_Obj.ResMsg = "ERR: " + ex.Message;
			}

			// The Exec-003 message is built as ERR, then ": " and the error text if there is one,
			// then ": Ex:" and the exit message if one exists. For example, ErrMsg x with no exit
			// message gives ERR: x.
			if (!ExecReturn_Obj.ResultIsEverythingOk)
			{
				ResultSec_cls ResultSec_Obj = ObjectData_Obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(ExecProg_ResultSec_Obj);
				ResultSec_Obj.ResCode = "Exec-003";
				ResultSec_Obj.ResMsg = "ERR" + (!string.IsNullOrEmpty(ExecReturn_Obj.ErrMsg) ? ": " + ExecReturn_Obj.ErrMsg : "") + (!ExecReturn_Obj.ExitMsgExist ? "" : ": Ex:" + ExecReturn_Obj.ExitMsg);
			}

			ResultSec_cls ExecProgRes_ResultSec_Obj = ObjectData_Obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(ExecProg_ResultSec_Obj);
			// OK is written only when no earlier check marked the section as failed.
			if (ExecProgRes_ResultSec_Obj.ResOk)
			{
				ExecProgRes_ResultSec_Obj.ResMsg = "OK";
			}
			ExecProgRes_ResultSec_Obj = null;
		}


		/// <summary>
		/// Finds the operation's timing log and moves it into the job temp directory. It collects
		/// one duration for each pair of log line and config entry that matches. Codes Log-001 to
		/// Log-005 go to the ParseLog section.
		/// </summary>
		private ASMTCPerfDurations_cls LogFileParse(ref ObjectData_cls ObjectData_Obj_p)
		{
			ASMTCPerfDurations_cls LogFileContent_Obj = new ASMTCPerfDurations_cls();

			string LogFile_DPNE = "";
			if (!string.IsNullOrEmpty(CLAs_Obj.ASMTCPerfLog_DP))
			{
				string LogFileEnterpriseSuffix = "";
				// Without a jar file the name gains the suffix, so for example it ends in
				// ExpandInSM_Automated.log.
				if (string.IsNullOrEmpty(CLAs_Obj.ASMTCPerfJarFile_DPNE))
				{
					LogFileEnterpriseSuffix = "_Automated";
				}

				LogFile_DPNE = JF_ToolsFile.FileFindFirstFileInSubDir(CLAs_Obj.ASMTCPerfLog_DP,
														string.Format("CYRETIX_TCPerformanceMonitorTimeLog_{0}{1}.log", CLAs_Obj.ASMTCPerfOperation, LogFileEnterpriseSuffix), Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
			}

			// A null or empty path, including the case where no log directory is configured, leads
			// to Log-001.
			if ((LogFile_DPNE != null) && File.Exists(LogFile_DPNE))
			{
				// If the move fails, the log is read from its original place.
				try
				{
					string NewLogFile_DPNE = Path.Combine(CLAGlobal.Instance.JobTemp_DP, JF_ToolsFile.ParsePath_NE(LogFile_DPNE));
					File.Move(LogFile_DPNE, NewLogFile_DPNE);
					LogFile_DPNE = NewLogFile_DPNE;
				}
				catch (Exception ex)
				{

				}

				try
				{
					// Lines are upper-cased before matching, so the suffix and every prefix are
					// compared in upper case.
					string _TimeTmp = "milliseconds.".ToUpper();
					bool TimeFound = false;
					string[] lines = System.IO.File.ReadAllLines(LogFile_DPNE);
					// The setting is a #-separated list of ImportName~Prefix pairs with empty
					// entries dropped, for example A~TIME FOR X [#B~TIME FOR Y [.
					string[] ImportNamesConfigSplittedAtZveigestrich = CLAs_Obj.ImportConfigNamesAndLogSuffix.Split("#".ToArray(), StringSplitOptions.RemoveEmptyEntries);

					foreach (string logLine in lines)
					{
						try
						{
							string logLine2 = logLine.Trim().ToUpper();
							foreach (string importNamesConfigSplittedAtZveigestrich in ImportNamesConfigSplittedAtZveigestrich)
							{
								Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("LogLine: [{0}]", logLine2), true);
								try
								{
									//Sonderzeichen im Namen werden nun unterstützt. Verwendet wird ein String mit der Endung ~ als Trenner
									//BSP: NewPG~NUMBER OF ITEM REVISIONS
									string ImportName = importNamesConfigSplittedAtZveigestrich.Split(new char[] { '~' })[0];
									Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("ImportName: [{0}]", ImportName), true);
									// An entry without ~ makes index 1 throw. That records
									// Log-005, and matching goes on with the next entry.
									string cyretixTCPerfPrefix = importNamesConfigSplittedAtZveigestrich.Split(new char[] { '~' })[1].ToUpper();
									Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("cyretixTCPerfPrefix: [{0}]", cyretixTCPerfPrefix), true);

									
									// Both tests are evaluated and both must hold. With prefix
									// TIME FOR STARTTCKERNEL [, the line TIME FOR STARTTCKERNEL
									// [5614.428 MILLISECONDS]. leaves 5614.428]. Removing
									// MILLISECONDS. and trimming gives 5614.428. Only digits and a
									// decimal point parse; any other character left over throws
									// and gives Log-005.
									if (logLine2.Contains(cyretixTCPerfPrefix) & logLine2.EndsWith(_TimeTmp))
									{
										//BSP: (startTCKernel)
										//Time for startTCKernel [5614.428 milliseconds].
										double TimeTmp = double.Parse(logLine2.Substring(logLine2.IndexOf(cyretixTCPerfPrefix) + cyretixTCPerfPrefix.Length).Replace(_TimeTmp, "").Trim(), NumberStyles.AllowDecimalPoint, new CultureInfo("en-US"));
										ASMTCPerfDuration_cls ASMTCPerfDuration_Obj = new ASMTCPerfDuration_cls();
										ASMTCPerfDuration_Obj.ImportName = ImportName;
										// For example, 5614.428 ms becomes about 5.614 seconds.
										// One line can match several config entries, so it can add
										// several durations.
										ASMTCPerfDuration_Obj.PerfTime = TimeSpan.FromMilliseconds(TimeTmp);
										LogFileContent_Obj.ASMTCPerfDurations.Add(ASMTCPerfDuration_Obj);
										TimeFound = true;
										Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("Time for {0} [{1} sec]", ImportName, ASMTCPerfDuration_Obj.PerfTime.TotalSeconds.ToString()), true, "");
									}
								}
								catch (Exception ex)
								{
									ResultSec_cls ResultSec_Obj = ObjectData_Obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(ParseLog_ResultSec_Obj);
									ResultSec_Obj.ResCode = "Log-005";
									ResultSec_Obj.ResMsg = string.Format("ERR: {0}", ex.Message);

									Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex, string.Format("Error for Import Config [{0}]", importNamesConfigSplittedAtZveigestrich));

									continue;
								}
							}
						}
						catch (Exception ex)
						{
							// Records Log-003 and goes on with the next line.
							ResultSec_cls ResultSec_Obj = ObjectData_Obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(ParseLog_ResultSec_Obj);
							ResultSec_Obj.ResCode = "Log-003";
							ResultSec_Obj.ResMsg = string.Format("ERR: {0}", ex.Message);
							continue;
						}
					}

					// A single match anywhere is enough to set code 0 and OK. This overwrites any
					// Log-003 or Log-005 set earlier for other lines.
					if (TimeFound)
					{
						ResultSec_cls ResultSec_Obj = ObjectData_Obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(ParseLog_ResultSec_Obj);
						ResultSec_Obj.ResCode = "0";
						ResultSec_Obj.ResMsg = "OK";
					}
					else
					{
						ResultSec_cls ResultSec_Obj = ObjectData_Obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(ParseLog_ResultSec_Obj);
						ResultSec_Obj.ResCode = "Log-004";
						ResultSec_Obj.ResMsg = "ERR";

						if (!TimeFound) { ResultSec_Obj.ResMsg += ":no ASMTCPerf found"; }
					}
				}
				catch (Exception ex)
				{
					// Covers failures such as reading the file or splitting the config. The
					// durations collected so far are returned.
					ResultSec_cls ResultSec_Obj = ObjectData_Obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(ParseLog_ResultSec_Obj);
					ResultSec_Obj.ResCode = "Log-002";
					ResultSec_Obj.ResMsg = string.Format("ERR: {0}", ex.Message);
					return LogFileContent_Obj;
				}

			}
			else
			{
				ResultSec_cls ResultSec_Obj = ObjectData_Obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(ParseLog_ResultSec_Obj);
				ResultSec_Obj.ResCode = "Log-001";
				ResultSec_Obj.ResMsg = "ERR: log file does not exist!";
			}

			return LogFileContent_Obj;
		}

		/// <summary>
		/// Writes one import file per duration to the export path looked up for its ImportName in
		/// the import config XML. Each file holds one measurement stamped with the current time,
		/// with the duration in seconds as CpuTOTALReal.
		/// </summary>
		private void ImportFilesWrite(ref ASMTCPerfDurations_cls ASMTCPerfDurations_Obj_p, ref ObjectData_cls ObjectData_Obj_p)
		{
			string PerfAnaImportFileDPNE = "";

			foreach (ASMTCPerfDuration_cls ASMTCPerfDuration_Obj in ASMTCPerfDurations_Obj_p.ASMTCPerfDurations)
			{
				PerfAnaImportFileDPNE = "";
				try
				{
					PerfAnaImportFileDPNE = PLMPerformanceAnalyseImportConfig_cls.GetExportFile_DPNE(CLAs_Obj.ImportConfigXml, ASMTCPerfDuration_Obj.ImportName);
					var ResultFile = new MeasureResults() { DateTime = DateTime.Now };
					var measureRes = new MeasureResult();
					measureRes.CpuTOTALReal = ASMTCPerfDuration_Obj.PerfTime.TotalSeconds;
					ResultFile.Add(measureRes);

					//Messwerte schreiben
					try
					{
						// A write failure sets ImportFile-002, and a lookup or setup failure sets
						// ImportFile-001. Either way the loop goes on. A later success sets the
						// message to OK but leaves any earlier error code in place.
						using (var fileWriter = new PerformanceAnalyseImportFileWriter_cls(PerfAnaImportFileDPNE))
						{
							if (ResultFile.Count > 0)
							{
								fileWriter.WriteResults(ResultFile, -1);
								Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "", true);
								Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintOK, string.Format("{0} time", ASMTCPerfDuration_Obj.ImportName), measureRes.CpuTOTALReal.ToString() + " sec", true);
								Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintOK, "Perf.Res Exportet to", PerfAnaImportFileDPNE, true);

								ResultSec_cls ResultSec_Obj = ObjectData_Obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(WriteASMTCPerf_ResultSec_Obj);
								ResultSec_Obj.ResMsg = "OK";
							}
						}
					}
					catch (Exception ex)
					{
						ResultSec_cls ResultSec_Obj = ObjectData_Obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(WriteASMTCPerf_ResultSec_Obj);
						ResultSec_Obj.ResCode = "ImportFile-002";
						ResultSec_Obj.ResMsg = "ERR: " + ex.Message;

						Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "Exeption on writing import file", PerfAnaImportFileDPNE, true);
						Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "Ex:", ex, true);
					}
				}
				catch (Exception ex)
				{
					ResultSec_cls ResultSec_Obj = ObjectData_Obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(WriteASMTCPerf_ResultSec_Obj);
					ResultSec_Obj.ResCode = "ImportFile-001";
					ResultSec_Obj.ResMsg = "ERR: " + ex.Message;
				}
			}
		}

		/// <summary>
		/// The list starts empty, so a run that is not parsed yields no durations and
		/// ImportFilesWrite writes nothing.
		/// </summary>
		public class ASMTCPerfDurations_cls
		{
			private List<ASMTCPerfDuration_cls> _ASMTCPerfDurations;

			public ASMTCPerfDurations_cls()
			{
				ASMTCPerfDurations = new List<ASMTCPerfDuration_cls>();
			}

			public List<ASMTCPerfDuration_cls> ASMTCPerfDurations
			{
				get { return _ASMTCPerfDurations; }
				set { _ASMTCPerfDurations = value; }
			}
		}

		/// <summary>
		/// Holds one measured time and the import config name it matched. Defaults are zero time
		/// and an empty name.
		/// </summary>
		public class ASMTCPerfDuration_cls
		{
			private TimeSpan _PerfTime;
			private string _ImportName;

			public ASMTCPerfDuration_cls()
			{
				PerfTime = new TimeSpan(0);
				ImportName = "";
			}

			public TimeSpan PerfTime
			{
				get { return _PerfTime; }
				set { _PerfTime = value; }
			}

			public string ImportName
			{
				get { return _ImportName; }
				set { _ImportName = value; }
			}
		}
	}
}
