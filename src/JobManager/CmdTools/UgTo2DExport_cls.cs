/*
 * Exports a list of datasets in one run of an external converter driven by a definition file, then
 * checks per dataset whether its output was written. Run redirects temp, tmp, HOME and the product
 * temp variables to a UgTo2D folder under the job root. It then appends the definition file with
 * the input names and output file names, and launches the program with credentials from CLAGlobal.
 * The program's stdout and stderr are appended to logs in the same folder. UgTo2DEval is called
 * separately, reads that job log and scans it for one dataset's lines. Every path comes from
 * OutputDirGet, which creates the folder on each call if it is missing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
using Microsoft.VisualBasic;
using JobManager.CmdTools.NxDataProcessing_2013_09;
using JobManager.CmdTools.Controller;

namespace JobManager.CmdTools
{
	public class UgTo2DExport_cls
	{
		public UgTo2DExport_cls()
		{
		}
		/// <summary>
		/// The order matters: the environment and definition file must exist before the program
		/// runs. The datasets are only read, and the return value is ShellExecute's result for the
		/// whole batch.
		/// </summary>
		public static JF_Return_cls Run(ref List<ObjectData_cls> ObjectsData_obj, ref CLAs_cls CLAs_Obj_p)
		{
			Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "");
			Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("############# Start UgTo2D Export #############"));
			JF_Return_cls Results_Obj = new JF_Return_cls();

			TempVariablesSet(OutputDirGet());
			DefFileGen(ref ObjectsData_obj);

			Results_Obj = UgTo2DExecute(ref CLAs_Obj_p);



			Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("############# End UgTo2D Export   #############"));
			return Results_Obj;
		}

		/// <summary>
		/// Creation is retried on every call from the path helpers. If it fails, the path is still
		/// returned and later writes log their own errors.
		/// </summary>
		public static string OutputDirGet()
		{
			string OutputDir_DP = Path.Combine(CLAGlobal.Instance.JobRoot_DP, "UgTo2D");
			if (!Directory.Exists(OutputDir_DP)) {
				try {
					Directory.CreateDirectory(OutputDir_DP);
				}
				catch (Exception EXC) {
					Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, String.Format("Error on creating directory: {0}", OutputDir_DP));
					Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, EXC.Message);
				}
			}

			return OutputDir_DP;
		}

		private static void TempVariablesSet(string tempDir_DP_p)
		{
			// Besides the product variables, temp, tmp and HOME are also redirected for the rest
			// of this process.
			Environment.SetEnvironmentVariable("temp", tempDir_DP_p, EnvironmentVariableTarget.Process);
			Environment.SetEnvironmentVariable("tmp", tempDir_DP_p, EnvironmentVariableTarget.Process);
			Environment.SetEnvironmentVariable("HOME", tempDir_DP_p, EnvironmentVariableTarget.Process);
			Environment.SetEnvironmentVariable("IMAN_TMP_DIR", tempDir_DP_p, EnvironmentVariableTarget.Process);
			Environment.SetEnvironmentVariable("UGII_TMP_DIR", tempDir_DP_p, EnvironmentVariableTarget.Process);
			Environment.SetEnvironmentVariable("UGII_UGSOLIDS_TMP", tempDir_DP_p, EnvironmentVariableTarget.Process);
			Environment.SetEnvironmentVariable("TC_TMP_DIR", tempDir_DP_p, EnvironmentVariableTarget.Process);
		}

		private static string FileName_NE_get(ref ObjectData_cls objectData_obj_p)
		{
			// The name is the file-system form of the object name plus ".prt", so "X" gives
			// "X.prt", and the search mask "X*.prt" matches any .prt file whose name starts with
			// "X".
			return string.Format("{0}.prt", objectData_obj_p.ObjectCliNameParse_Obj.ObjectCliName_FileSys);
		}
		public static string FileName_SearchMask_get(ref ObjectData_cls objectData_obj_p)
		{
			return string.Format("{0}*.prt", objectData_obj_p.ObjectCliNameParse_Obj.ObjectCliName_FileSys);
		}
		public static string FullPathAndFileName_DPNE_get(ref ObjectData_cls objectData_obj_p)
		{
			return System.IO.Path.Combine(OutputDirGet(), FileName_NE_get(ref objectData_obj_p));
		}

		private static string InputListGet(ref List<ObjectData_cls> ObjectsData_obj_p)
		{
			string ret = "";

			foreach (ObjectData_cls ObjectData_Obj in ObjectsData_obj_p) {
				// The input list uses the raw ObjectCliName. Entries are joined by commas and the
				// trailing comma is trimmed, so A and B give "A,B" and an empty list gives "".
				ret = ret + ObjectData_Obj.ObjectCliName + ",";
			}

			return ret.Trim(',');
		}
		private static string OutputListGet(ref List<ObjectData_cls> ObjectsData_obj_p)
		{
			string ret = "";

			foreach (ObjectData_cls ObjectData_Item in ObjectsData_obj_p) {
				ObjectData_cls ObjectData_Obj = ObjectData_Item;
				// Both lists follow the list order, so input and output entries line up by
				// position.
				ret = ret + FileName_NE_get(ref ObjectData_Obj) + ",";
			}

			return ret.Trim(',');
		}
		private static string DefFile_DPNE_get()
		{
			// DefFileGen appends to this fixed file name, so content from an earlier run under the
			// same job root stays in front of the new lines.
			return System.IO.Path.Combine(OutputDirGet(), "UgTo2D.def");
		}

		/// <summary>
		/// Reads the shared job log for the whole batch. Code UgTo2D-0001 means no or an empty log.
		/// UgTo2D-0002 means a "Writing part:" line for this dataset names a missing file.
		/// UgTo2D-0003 means a line holds "error" in any case together with the dataset's
		/// file-system name. The scan stops after the first failing line.
		/// </summary>
		public static JobManagerResultSections.ResultSec_cls UgTo2DEval(ref ObjectData_cls ObjectData_obj)
		{
			JobManagerResultSections.ResultSec_cls ResultSecUgTo2D_Obj = new JobManagerResultSections.ResultSec_cls("UgTo2D");
			List<string> UgTo2DLog_Lst = new List<string>();
			try {
				UgTo2DLog_Lst.AddRange(System.IO.File.ReadAllLines(CmdJobLog_DPNE_get()));
			}
			catch (Exception EXC) {
				Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, string.Format("Error on reading file: {0}", CmdJobLog_DPNE_get()));
				Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, EXC.Message);
			}

			if (UgTo2DLog_Lst.Count == 0) {
				ResultSecUgTo2D_Obj.ResMsg = "ERR: No Log File found";
				ResultSecUgTo2D_Obj.ResCode = "UgTo2D-0001";
				return ResultSecUgTo2D_Obj;
			}
			else {
				bool OkFlag = true;
				const string FileOutput_sign = "Writing part:";
				foreach (string LogLine in UgTo2DLog_Lst) {
					if (!OkFlag) {
						break;
					}
					if ((LogLine.Contains(FileOutput_sign) & LogLine.Contains(ObjectData_obj.ObjectCliNameParse_Obj.ObjectCliName_FileSys))) {
						// In "Writing part: C:\out\X.prt" the first colon is the one after "part",
						// so the result is "C:\out\X.prt".
						string FileOutput_FPN = LogLine.Substring(LogLine.IndexOf(':') + 1).Trim();
						if (!System.IO.File.Exists(FileOutput_FPN)) {
							OkFlag = false;
							ResultSecUgTo2D_Obj.ResCode = "UgTo2D-0002";
						}
					}
					// This check runs after the output check on the same line, so a line that
					// matches both ends with UgTo2D-0003.
					if ((LogLine.ToUpper().Contains("Error".ToUpper()) & LogLine.Contains(ObjectData_obj.ObjectCliNameParse_Obj.ObjectCliName_FileSys))) {
						OkFlag = false;
						ResultSecUgTo2D_Obj.ResCode = "UgTo2D-0003";
					}
				}

				// On success the code is reset to "0"; on failure the specific code set above is
				// kept.
				if (OkFlag) {
					ResultSecUgTo2D_Obj.ResMsg = "OK";
					ResultSecUgTo2D_Obj.ResCode = "0";
				}
				else {
					ResultSecUgTo2D_Obj.ResMsg = "ERR";
				}

				return ResultSecUgTo2D_Obj;
			}
		}
		/// <summary>
		/// Lines starting with "!" are comments in the written file. INPUT_PARTS_DIR is left empty,
		/// and ASSEM_OPTIONS takes the expanded UGII_LOAD_OPTIONS value. Each line is a separate
		/// append, so a failed write drops only that line.
		/// </summary>
		private static void DefFileGen(ref List<ObjectData_cls> ObjectsData_obj_p)
		{
			string DefFile_DPNE = DefFile_DPNE_get();

			TextToFileAdd(string.Format("!") + Environment.NewLine, DefFile_DPNE);
			TextToFileAdd(string.Format("! InputList for Data Export") + Environment.NewLine, DefFile_DPNE);
			TextToFileAdd(string.Format("! Job:{0} ({1})", CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessPacketName, DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss")) + Environment.NewLine, DefFile_DPNE);
			TextToFileAdd(String.Format("! Createt on \\\\{0} OsUser:{1}", My.MyProject.Computer.Name, My.MyProject.User.Name) + Environment.NewLine, DefFile_DPNE);
			TextToFileAdd(string.Format("!") + Environment.NewLine, DefFile_DPNE);
			TextToFileAdd(string.Format("INPUT_PARTS_DIR =") + Environment.NewLine, DefFile_DPNE);
			TextToFileAdd(string.Format("!") + Environment.NewLine, DefFile_DPNE);
			TextToFileAdd(string.Format("OUTPUT_PARTS_DIR = {0}", OutputDirGet()) + Environment.NewLine, DefFile_DPNE);
			TextToFileAdd(string.Format("!") + Environment.NewLine, DefFile_DPNE);
			TextToFileAdd(string.Format("DEFAULT_CNV_MODE = MODELING") + Environment.NewLine, DefFile_DPNE);
			TextToFileAdd(string.Format("!") + Environment.NewLine, DefFile_DPNE);
			TextToFileAdd(string.Format("DEFAULT_DRAWING_CNV = _ALL_") + Environment.NewLine, DefFile_DPNE);
			TextToFileAdd(string.Format("!") + Environment.NewLine, DefFile_DPNE);
			TextToFileAdd(string.Format("ASSEM_OPTIONS = {0}", JF_ToolsString.StringEnvironValuesGet("%UGII_LOAD_OPTIONS%")) + Environment.NewLine, DefFile_DPNE);
			TextToFileAdd(string.Format("!") + Environment.NewLine, DefFile_DPNE);
			TextToFileAdd(string.Format("CONVERT_FACET_BODIES = no") + Environment.NewLine, DefFile_DPNE);
			TextToFileAdd(string.Format("!") + Environment.NewLine, DefFile_DPNE);
			TextToFileAdd(string.Format("CONVERT_GDT_AS_GROUP = no") + Environment.NewLine, DefFile_DPNE);
			TextToFileAdd(string.Format("!") + Environment.NewLine, DefFile_DPNE);
			TextToFileAdd(string.Format("DATA_REDUCTION = yes") + Environment.NewLine, DefFile_DPNE);
			TextToFileAdd(string.Format("!") + Environment.NewLine, DefFile_DPNE);
			TextToFileAdd(string.Format("! List off Datasets to process:") + Environment.NewLine, DefFile_DPNE);
			TextToFileAdd(string.Format("INPUT_PARTS_LIST = {0}", InputListGet(ref ObjectsData_obj_p)) + Environment.NewLine, DefFile_DPNE);

			TextToFileAdd(string.Format("!") + Environment.NewLine, DefFile_DPNE);

			TextToFileAdd(string.Format("! List of output Filenames:") + Environment.NewLine, DefFile_DPNE);
			TextToFileAdd(string.Format("OUTPUT_PARTS_LIST = {0}", OutputListGet(ref ObjectsData_obj_p)) + Environment.NewLine, DefFile_DPNE);
		}
		/// <summary>
		/// AppendAllText creates the file if it is missing. A failure is logged along with the lost
		/// text, and no exception escapes.
		/// </summary>
		private static void TextToFileAdd(string text_p, string file_DPNE_p)
		{
			try {
				File.AppendAllText(file_DPNE_p, text_p);
			}
			catch (Exception EXC) {
				Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, string.Format("Error on writing text to file: {0}", file_DPNE_p));
				Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, string.Format(".........................text: {0}", text_p));
				Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, EXC.Message);
			}
		}
		private static JF_Return_cls UgTo2DExecute(ref CLAs_cls CLAs_Obj_p)
		{
			// Surrounding single quotes are stripped from the configured arguments, so "'-a -b'"
			// becomes "-a -b". The user, the plain p value, the group and the definition-file path
			// are then appended in double quotes.
			string ShellExecArguments_UgTo2D = CLAs_Obj_p.ShellExecArguments_UgTo2D.Trim('\'');
			ShellExecArguments_UgTo2D = ShellExecArguments_UgTo2D + string.Format(" -u=\"{0}\" -p=\"{1}\" -g=\"{2}\" \"{3}\"", CLAGlobal.Instance.u, CLAGlobal.Instance.p, CLAGlobal.Instance.g, DefFile_DPNE_get());

			string ShellExec_StdOut = "";
			string ShellExec_ErrOut = "";
			TimeSpan ShellExecTimeSpan_max = TimeSpan.FromMinutes(CLAs_Obj_p.ShellExecMaxDuration_min_UgTo2D);

			string CmdJobLog_DPNE = CmdJobLog_DPNE_get();
			string CmdErrorOutputLog_DPNE = Path.Combine(OutputDirGet(), "CmdErrorOutput.txt");

			// This default object is returned if ShellExecute throws. The logs are then still
			// appended, with empty text.
			JF_Return_cls ShellExec_Parameters_Obj = new JF_Return_cls();
			try {
				bool ShellExecFlag = false;
				ShellExec_Parameters_Obj = Controller.Tools.ShellExecute(
					  "UgTo2D Export",
					  CLAs_Obj_p.ShellExecProg_DPNE_UgTo2D,
					  ShellExecArguments_UgTo2D,
					  ref ShellExecFlag,
					  ref ShellExec_StdOut,
					  ref ShellExec_ErrOut,
					  Convert.ToInt32(Math.Round(Math.Floor(ShellExecTimeSpan_max.TotalMilliseconds)))
					);
			}
			catch (Exception EXC) {
				Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, string.Format("Error on export UgTo2D"));
				Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, EXC.Message);
			}

			try {
				// UgTo2DEval reads this file, so output appended by earlier runs under the same
				// job root is scanned as well.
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

			return ShellExec_Parameters_Obj;
		}
		private static string CmdJobLog_DPNE_get()
		{
			return System.IO.Path.Combine(OutputDirGet(), "CmdJobLog.txt");
		}
	}
}
