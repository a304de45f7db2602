/*
 * Runs a journal template through an external program, either once per dataset in the current job
 * package or once with no dataset when the package has none. Run picks the package held by
 * CLAGlobal and calls NXJournalExecute for each dataset. Only after all runs does it derive each
 * dataset's process state and end time, then writes the package back through CLAGlobal. Each
 * NXJournalExecute call checks the dataset's name, picks a temp folder, points this process's temp
 * variables at it, fills the template and writes it there. It then launches the program and maps
 * the exit code onto the dataset, appending stdout and stderr to logs in that folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
using Microsoft.VisualBasic;
using JobManager.CmdTools.NxDataProcessing_2013_09;
using JobManager.CmdTools.Controller;
using static VALSALOR.PlmJobManager.JobServer.NameMapping;

namespace JobManager.CmdTools
{
	public class NXJournalExecute_cls
	{
		/// <summary>
		/// Parsed command-line arguments supplying the template path, program, arguments, timeout
		/// and temp folder; set only by the constructor.
		/// </summary>
		private CLAs_cls CLAs_Obj;
		public NXJournalExecute_cls(ref CLAs_cls CLAs_Obj_p)
		{
			CLAs_Obj = CLAs_Obj_p;
		}
		public JF_Return_cls Run()
		{
			JF_Return_cls Results_Obj = new JF_Return_cls();
			JobDataObjectsPackage_cls JobDataObjectsPackage_Obj = default(JobDataObjectsPackage_cls);
			//Prefer stuff from JobData2Result... because its already filled
			if (CLAGlobal.Instance.JobData2Result.ObjectDataSet_Obj.Count > 0) {
				JobDataObjectsPackage_Obj = CLAGlobal.Instance.JobData2Result;
			}
			else {
				JobDataObjectsPackage_Obj = CLAGlobal.Instance.JobData1ToProcess;
			}
			//Process each DS its own and set the ProcessState and exit
			if ((JobDataObjectsPackage_Obj.ObjectDataSet_Obj != null) && JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values.Count > 0) {
				// A foreach variable can't be passed by ref, so it is copied into a local first.
				foreach (ObjectData_cls ObjectDataSet_Item in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values) {
					ObjectData_cls ObjectDataSet_obj = ObjectDataSet_Item;
					NXJournalExecute(ref ObjectDataSet_obj);
				}

				// This loop runs only after every journal has finished, so each dataset's
				// ProcessData_Obj already holds its result when its state is computed.
				ProcessStateInterpreted_cls ProcessStateInterpreted_Obj = new ProcessStateInterpreted_cls();
				foreach (ObjectData_cls ObjectData_Item in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values) {
					ObjectData_cls ObjectData_Obj = ObjectData_Item;
					ObjectData_Obj.ObjectDataTableProcStateCol = JobDataObjectsPackage_Obj.JobData_Obj.ProcessProcStateCol;
					ObjectData_Obj.ObjectProcStateColStatusCur = ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref ObjectData_Obj, JobDataObjectsPackage_Obj.JobData_Obj);
					ObjectData_Obj.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
				}
				JobDataObjectsPackage_Obj.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;

				// The package that was used, which may be JobData2Result, is stored as
				// JobData1ToProcess before JobData2Result_Write produces the returned result.
				CLAGlobal.Instance.JobData1ToProcess = JobDataObjectsPackage_Obj;
				Results_Obj = CLAGlobal.Instance.JobData2Result_Write();

			}
			else {
				//Process the entire batchprocess and set the ProcessState for all and exit
				ObjectData_cls ObjectDataSet_obj = null;
				// With a null dataset the name checks and result mapping are skipped,
				// ObjectCliName stays the command-line value, and Run returns the fresh default
				// Results_Obj.
				NXJournalExecute(ref ObjectDataSet_obj);
			}

			return Results_Obj;
		}
		/// <summary>
		/// A non-empty command-line name wins, and a dataset whose name differs is skipped with an
		/// error and gets no result fields. UGMASTER datasets are compared by IrNameCLI from the
		/// parsed name; other types are compared by ObjectCliName.
		/// </summary>
		private void NXJournalExecute(ref ObjectData_cls ObjectDataSet_obj_p)
		{
			string ObjectCliName = CLAs_Obj.ObjectCliName;
			if (ObjectDataSet_obj_p != null && !(string.IsNullOrEmpty(ObjectCliName))) {
				//--Attention:Start Name Hack XPI/CosmosIntegration. Overwrite the passed Name with the Name from the cli packet for XpressiPart translations
				if (ObjectDataSet_obj_p.ObjectType == UgDataSetTypeNamesTc_Enum.UGMASTER.ToString()) {
					if (!ObjectCliName.Equals(ObjectDataSet_obj_p.ObjectCliNameParse_Obj.IrNameCLI)) {
						Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, string.Format("CLI Name from Job Packet [{0}] does not equal CLI Name from command line arguments [{1}] -> Exit Function", ObjectDataSet_obj_p.ObjectCliNameParse_Obj.IrNameCLI, ObjectCliName));
						return;
					}
				}
				else {
					if (!ObjectCliName.Equals(ObjectDataSet_obj_p.ObjectCliName)) {
						Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, string.Format("CLI Name from Job Packet [{0}] does not equal CLI Name from command line arguments [{1}] -> Exit Function", ObjectDataSet_obj_p.ObjectCliName, ObjectCliName));
						return;
					}
				}
				//--Attention:End Name Hack XPI/CosmosIntegration. Overwrite the passed Name with the Name from the cli packet for XpressiPart translations
			}
			else if (ObjectDataSet_obj_p != null) {
				//--Attention:Start Name Hack XPI/CosmosIntegration. Overwrite the passed Name with the Name from the cli packet for XpressiPart translations
				if (ObjectDataSet_obj_p.ObjectType == UgDataSetTypeNamesTc_Enum.UGMASTER.ToString()) {
					// With no command-line name, the dataset's own name decides both the temp
					// folder and the placeholder value.
					ObjectCliName = ObjectDataSet_obj_p.ObjectCliNameParse_Obj.IrNameCLI;
				}
				else {
					ObjectCliName = ObjectDataSet_obj_p.ObjectCliName;
				}
				//--Attention End:Name Hack
			}

			string tempDir_DP = "";
			// A given JobTemp_DP is used only if it already exists; otherwise a folder named after
			// the object under the job root is used.
			if (!string.IsNullOrEmpty(CLAs_Obj.JobTemp_DP) && System.IO.Directory.Exists(CLAs_Obj.JobTemp_DP)) {
				tempDir_DP = CLAs_Obj.JobTemp_DP;
			}
			else {
				tempDir_DP = JobTempFolderGet(ObjectCliName);
			}

			// This must run before the launch, because the variables are set only on this process
			// and the started program can inherit them from it.
			TempVariablesSet(tempDir_DP);

			string JnlContent_NE = "";
			try {
				// A read failure is only logged, so an empty journal is written and the program is
				// still run.
				JnlContent_NE = System.IO.File.ReadAllText(CLAs_Obj.NXJournalTemplate_DPNE);
			}
			catch (Exception EXC) {
				Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, string.Format("Error on reading file: {0}", CLAs_Obj.NXJournalTemplate_DPNE));
				Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, EXC.Message);
			}

			// For example, "open #ObjectCliName#" with the name P-100 becomes "open P-100".
			JnlContent_NE = FillGitterVar(JnlContent_NE, ObjectCliName);

			string JnlContentFile_DPNE = Path.Combine(tempDir_DP, JF_ToolsFile.ParsePath_NE(CLAs_Obj.NXJournalTemplate_DPNE));

			try {
				// WriteAllText replaces an existing file of the same name, so a rerun in the same
				// folder starts from this dataset's journal content only.
				System.IO.File.WriteAllText(JnlContentFile_DPNE, JnlContent_NE, System.Text.Encoding.UTF8);
			}
			catch (Exception EXC) {
				Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, string.Format("Error on writing file: {0}", JnlContentFile_DPNE));
				Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, EXC.Message);
			}

			// The default program is run_journal.exe under the expanded UGII_ROOT_DIR, and a
			// non-empty ShellExecProg_DPNE replaces it.
			JF_FileDef_cls ShellExecProg_Obj = new JF_FileDef_cls(JF_ToolsString.StringEnvironValuesGet("%UGII_ROOT_DIR%\\run_journal.exe"));
			if (!string.IsNullOrEmpty(CLAs_Obj.ShellExecProg_DPNE)) {
				ShellExecProg_Obj = new JF_FileDef_cls(CLAs_Obj.ShellExecProg_DPNE);
			}
			string ShellExecArguments = "";
			if (!(string.IsNullOrEmpty(CLAs_Obj.ShellExecArguments))) {
				// User arguments follow "-args"; when none are given the trailing part is empty.
				ShellExecArguments = string.Format("-args {0}", CLAs_Obj.ShellExecArguments);
			}

			// With g empty and no extra arguments, the line is "-pim -u=<u> <password option>
			// -g=dba <journal path> ", where the password option text comes from p_pf_PwOptGet.
			string ShellExecArguments_Cmp = string.Format("-pim -u={0} {1} -g={2} {3} {4}", CLAGlobal.Instance.u, CLAGlobal.Instance.p_pf_PwOptGet, string.IsNullOrEmpty(CLAGlobal.Instance.g) ? "dba" : CLAGlobal.Instance.g, JnlContentFile_DPNE, ShellExecArguments);

			string ShellExec_StdOut = "";
			string ShellExec_ErrOut = "";
			// The timeout is given in minutes and passed as rounded milliseconds, so 30 minutes
			// becomes 1,800,000.
			TimeSpan ShellExecTimeSpan_max = TimeSpan.FromMinutes(CLAs_Obj.ShellExecMaxDuration_min);

			string CmdJobLog_DPNE = CmdJobLogGet(tempDir_DP);
			string CmdErrorOutputLog_DPNE = CmdErrorOutputLogGet(tempDir_DP);

			bool ShellExecFlag = true;
			JF_Return_cls ShellExec_Parameters_Obj = Controller.Tools.ShellExecute(
				  "Execute Journal for " + ObjectCliName,
				  ShellExecProg_Obj.File_DPNE,
				  ShellExecArguments_Cmp,
				  ref ShellExecFlag,
				  ref ShellExec_StdOut,
				  ref ShellExec_ErrOut,
				  Convert.ToInt32(Math.Round(ShellExecTimeSpan_max.TotalMilliseconds))
				);

			if (ObjectDataSet_obj_p != null) {
				// Only the exit-code string "0" counts as success; anything else becomes code
				// "100". The result link points to the job log even if appending to it fails
				// below.
				if (ShellExec_Parameters_Obj.ResultCodeAsString.Equals("0")) {
					ObjectDataSet_obj_p.ProcessData_Obj.ProcessResultMsg = "[JournalExec:OK]";
					ObjectDataSet_obj_p.ProcessData_Obj.ProcessResultCode = "0";
				}
				else {
					ObjectDataSet_obj_p.ProcessData_Obj.ProcessResultMsg = "[JournalExec:ERR]";
					ObjectDataSet_obj_p.ProcessData_Obj.ProcessResultCode = "100";
				}
				ObjectDataSet_obj_p.ProcessData_Obj.ProcessResultLink = Controller.Tools.JobLog_lnkGen(CmdJobLog_DPNE);
			}


			try {
				// Both logs are appended, whether or not the run succeeded, so reruns in the same
				// folder accumulate output, unlike the overwritten journal file.
				File.AppendAllText(CmdJobLog_DPNE, ShellExec_StdOut);
			}
			catch (Exception EXC) {
				Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, string.Format("Error on writing file: {0}", CmdJobLog_DPNE));
				Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, EXC.Message);
			}
			try {
				File.AppendAllText(CmdErrorOutputLog_DPNE, ShellExec_ErrOut);
			}
			catch (Exception EXC) {
				Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, string.Format("Error on writing file: {0}", CmdErrorOutputLog_DPNE));
				Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, EXC.Message);
			}
		}
		/// <summary>
		/// Replaces every #ObjectCliName# in the text. A null name removes the placeholder. If
		/// Replace throws, for example on a null text, the input comes back unchanged.
		/// </summary>
		public string FillGitterVar(string Text_p, string ObjectCliName)
		{
			string Text = Text_p;

			try {
				Text = Text.Replace("#ObjectCliName#", ObjectCliName);
			}
			catch (Exception EXC) {
				Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, "Error on repleacing gitter vars");
				Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, EXC.Message);
			}

			return Text;
		}
		private string CmdJobLogGet(string tempDir_DP_p)
		{
			return System.IO.Path.Combine(tempDir_DP_p, "CMDJobLog.txt");
		}
		private string CmdErrorOutputLogGet(string tempDir_DP_p)
		{
			return System.IO.Path.Combine(tempDir_DP_p, "CMDErrorOutputLog.txt");
		}
		/// <summary>
		/// Only this process's environment changes. Each call overwrites the previous values, so
		/// consecutive datasets each run against their own folder.
		/// </summary>
		private void TempVariablesSet(string tempDir_DP_p)
		{
			Environment.SetEnvironmentVariable("UGII_TMP_DIR", tempDir_DP_p, EnvironmentVariableTarget.Process);
			Environment.SetEnvironmentVariable("UGII_UGSOLIDS_TMP", tempDir_DP_p, EnvironmentVariableTarget.Process);
			Environment.SetEnvironmentVariable("TC_TMP_DIR", tempDir_DP_p, EnvironmentVariableTarget.Process);
			Environment.SetEnvironmentVariable("IMAN_TMP_DIR", tempDir_DP_p, EnvironmentVariableTarget.Process);
		}
		/// <summary>
		/// Forbidden file-name characters in the name become "_". If creating the folder fails, the
		/// error is logged and the path is still returned, so later file writes fail and log on
		/// their own.
		/// </summary>
		public static string JobTempFolderGet(string ObjectCliName)
		{
			string tempDir_DP = System.IO.Path.Combine(CLAGlobal.Instance.JobRoot_DP, VALSALOR.Tools.JF_ToolsFile.FileNameRemoveForbiddenChars(ObjectCliName, "_"));

			try {
				if (!System.IO.Directory.Exists(tempDir_DP)) {
					System.IO.Directory.CreateDirectory(tempDir_DP);
				}
			}
			catch (Exception EXC) {
				Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "Error on creating dir " + tempDir_DP);
				Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, EXC.Message);
			}

			return tempDir_DP;
		}
	}
}
