/*
 * Runs an export pass over every object in the global job data and records the outcome on each
 * object's process data. Objects that are not UGMASTER are first batched into one 2D export; then
 * each UGMASTER object gets a Parasolid export (plus STEP when its master type is "AP"), and every
 * other object gets a DXF/DWG export. Objects are then grouped by ir_puid. For each group, the
 * per-item archive folder is zipped, copied under the data-org root and linked to every object in
 * that group. All export steps share the mutable CLAs_Obj, whose shell-exec fields and temp
 * directory are overwritten just before each export, so each export must be configured immediately
 * before it runs.
 */
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using JobManager.CmdTools;
using JobManager.CmdTools.NxDataProcessing_2013_09;
using JobManager.CmdTools.Controller;
using JobManagerResultSections;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace JobManager.CmdTools
{
	public class NxDataProcessing_2013_09_06_Custom01_cls
	{
		/// <summary>
		/// MoveToArchiveLog treats value 0 (DeletedFromFile) specially: only the source file is
		/// logged, while the other values log "source -&gt; dest".
		/// </summary>
		public enum ActionNameEnum
		{
			DeletedFromFile,
			FileToArchive,
			ReplacedInArchive
		}

		/// <summary>
		/// Written together with the action name as "Name:State" into the ActionInfo column of the
		/// archive log.
		/// </summary>
		public enum ActionStateEnum
		{
			ERR,
			OK
		}

		/// <summary>
		/// Settings object passed by reference to every exporter. Its ShellExec* fields and
		/// JobTemp_DP are reassigned before each export, and CustomMoveToArchive_DP is reset for
		/// each object.
		/// </summary>
		private CLAs_cls CLAs_Obj;

		private ResultSecs_cls actResultSecs_obj;

		private ResultSec_cls actPseResultSec_obj;

		private const string MoveToArchiveKey = "MoveToArchive";

		/// <summary>
		/// Same pattern as the literal used for timestamps in MoveToArchiveLog.
		/// </summary>
		public const string DateTimeFormat = "dd.MM.yyyy HH:mm:ss";

		public NxDataProcessing_2013_09_06_Custom01_cls(ref CLAs_cls CLAs_Obj_p)
		{
			CLAs_Obj = CLAs_Obj_p;
		}

		public JF_Return_cls Run()
		{
			JF_Return_cls jF_Return_cls = new JF_Return_cls();
			JF_Return_cls jF_Return_cls2 = new JF_Return_cls();
			List<ObjectData_cls> list = new List<ObjectData_cls>();
			// Collects all non-UGMASTER objects so the 2D export runs once for the whole batch;
			// when there are none, jF_Return_cls2 stays a fresh, empty return.
			foreach (ObjectData_cls value in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
			{
				if (!value.ObjectType.Equals(NameMapping.UgDataSetTypeNamesTc_Enum.UGMASTER.ToString()))
				{
					list.Add(value);
				}
			}
			if (list.Count > 0)
			{
				// This batch result is handed to every later DxfDwg export.
				jF_Return_cls2 = UgTo2DExport_cls.Run(ref list, ref CLAs_Obj);
			}
			List<string> list2 = new List<string>();
			foreach (ObjectData_cls current in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
			{
				ObjectData_cls value2 = current;
				// A fresh section set per object keeps codes and messages from one object from
				// leaking into the next.
				ResultSecs_cls resultSecs_cls = new ResultSecs_cls("PSE", "100");
				// Set before the export calls, which receive CLAs_Obj by reference, so each
				// object's exports see its own Item_Rev archive folder.
				CLAs_Obj.CustomMoveToArchive_DP = ArchiveTempDirGet(ref value2);
				if (value2.ObjectType.Equals(NameMapping.UgDataSetTypeNamesTc_Enum.UGMASTER.ToString()))
				{
					ResultSec_cls value = ParaSolidExportExecute(ref value2);
					resultSecs_cls.ResultSec_Objs.Add(value);
					// ToUpper makes the check case-insensitive, so "ap" also triggers the STEP
					// export.
					if (value2.ObjectUgMaster_Type.ToUpper().Equals("AP"))
					{
						ResultSec_cls value3 = StepExportExecute(ref value2);
						resultSecs_cls.ResultSec_Objs.Add(value3);
					}
				}
				else
				{
					ResultSec_cls value4 = DxfDwgExportExecute(ref value2, ref jF_Return_cls2);
					resultSecs_cls.ResultSec_Objs.Add(value4);
				}
				// Overwrites any earlier message and code. The warning flag is only updated when
				// every section is OK, otherwise it keeps its prior value.
				value2.ProcessData_Obj.ProcessResultMsg = resultSecs_cls.EntireResMsg(false);
				value2.ProcessData_Obj.ProcessResultCode = resultSecs_cls.EntireResCodes(false, ':');
				if (resultSecs_cls.EntireResOK())
				{
					value2.ProcessData_Obj.ProcessResultHasWarning = resultSecs_cls.EntireResHasWRN();
				}
				// Distinct ir_puid values in first-seen order, so each item is zipped once even
				// when several objects share it.
				if (!list2.Contains(value2.ObjectIr.ir_puid))
				{
					list2.Add(value2.ObjectIr.ir_puid);
				}
			}
			foreach (string item in list2)
			{
				// The first object with this puid supplies the ItemName and Rev used for the
				// archive folder and zip names.
				ObjectData_cls objectData_cls = null;
				foreach (ObjectData_cls value5 in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
				{
					if (item.Equals(value5.ObjectIr.ir_puid))
					{
						objectData_cls = value5;
						break;
					}
				}
				if (objectData_cls != null)
				{
					ResultSecs_cls resultSecs_cls2 = new ResultSecs_cls("ZIP", "200");
					// Recomputed from that first object; it points at the folder its exports
					// filled as long as the group shares ItemName and Rev.
					CLAs_Obj.CustomMoveToArchive_DP = ArchiveTempDirGet(ref objectData_cls);
					ResultSec_cls value6 = ZipFileGen(ref objectData_cls, CLAs_Obj.CustomMoveToArchive_DP);
					resultSecs_cls2.ResultSec_Objs.Add(value6);
					foreach (ObjectData_cls value7 in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
					{
						if (item.Equals(value7.ObjectIr.ir_puid))
						{
							// The ZIP message is appended after the export message rather than
							// replacing it.
							value7.ProcessData_Obj.ProcessResultMsg = value7.ProcessData_Obj.ProcessResultMsg + resultSecs_cls2.EntireResMsg(false);
							// The code is replaced only when the export phase gave "0", so an
							// earlier export error code wins. The warning flag is set here but
							// never cleared.
							if (value7.ProcessData_Obj.ProcessResultCode.Equals("0"))
							{
								value7.ProcessData_Obj.ProcessResultCode = resultSecs_cls2.EntireResCodes(false, ':');
								if (resultSecs_cls2.EntireResHasWRN())
								{
									value7.ProcessData_Obj.ProcessResultHasWarning = resultSecs_cls2.EntireResHasWRN();
								}
							}
							// Every object of the group gets the link, but only if the zip
							// actually exists at its final location; ZipFileGen already linked the
							// first object.
							if (resultSecs_cls2.EntireResOK())
							{
								string text = ZipFile_DPNE_get(value7.ObjectIr.ItemName, value7.ObjectIr.Rev);
								if (File.Exists(text))
								{
									value7.ProcessData_Obj.ProcessResultLink = text;
								}
							}
						}
					}
				}
			}
			ProcessStateInterpreted_cls processStateInterpreted_cls = new ProcessStateInterpreted_cls();
			foreach (ObjectData_cls current2 in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
			{
				ObjectData_cls value8 = current2;
				// The job's state column is copied onto the object before the interpreter reads
				// it.
				value8.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
				value8.ObjectProcStateColStatusCur = processStateInterpreted_cls.ProcessStateInterpreted(ref value8, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
				value8.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
			}
			CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
			return CLAGlobal.Instance.JobData2Result_Write();
		}

		/// <summary>
		/// Path is JobRoot_DP\DirName_p, e.g. JobRoot_DP\ParaSolid. A creation failure is only
		/// printed, so the returned path may not exist.
		/// </summary>
		private string TempDirGet(ref ObjectData_cls ObjectData_obj_p, string DirName_p)
		{
			string text = Path.Combine(CLAGlobal.Instance.JobRoot_DP, DirName_p);
			if (!Directory.Exists(text))
			{
				try
				{
					Directory.CreateDirectory(text);
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on generating direcotry: {0}", text), true);
					Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true);
					ProjectData.ClearProjectError();
				}
			}
			return text;
		}

		/// <summary>
		/// Builds JobRoot_DP\Archive\&lt;Item&gt;_&lt;Rev&gt;, with forbidden characters replaced
		/// by "_"; e.g. item 4711, rev B gives Archive\4711_B. Failures are printed and the path is
		/// still returned.
		/// </summary>
		private string ArchiveTempDirGet(ref ObjectData_cls ObjectData_obj_p)
		{
			string text = Path.Combine(CLAGlobal.Instance.JobRoot_DP, "Archive");
			text = Path.Combine(text, JF_ToolsFile.FileNameRemoveForbiddenChars(string.Format("{0}_{1}", ObjectData_obj_p.ObjectIr.ItemName, ObjectData_obj_p.ObjectIr.Rev), "_"));
			if (!Directory.Exists(text))
			{
				try
				{
					Directory.CreateDirectory(text);
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on generating direcotry: {0}", text), true);
					Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true);
					ProjectData.ClearProjectError();
				}
			}
			return text;
		}

		/// <summary>
		/// Loads the ParaSolid variants into the shared CLAs_Obj, then collapses the exporter's
		/// section set into one section: "OK" or "WRN" with code "0", or "ERR" with the exporter's
		/// colon-joined codes.
		/// </summary>
		private ResultSec_cls ParaSolidExportExecute(ref ObjectData_cls ObjectData_obj_p)
		{
			ResultSec_cls resultSec_cls = new ResultSec_cls("PSE");
			resultSec_cls.ResCode = "0";
			CLAs_Obj.ShellExecProg_DPNE = CLAs_Obj.ShellExecProg_DPNE_ParaSolid;
			CLAs_Obj.ShellExecArguments = CLAs_Obj.ShellExecArguments_ParaSolid;
			CLAs_Obj.ShellExecMaxDuration_min = CLAs_Obj.ShellExecMaxDuration_min_ParaSolid;
			CLAs_Obj.JobTemp_DP = TempDirGet(ref ObjectData_obj_p, "ParaSolid");
			ResultSecs_cls resultSecs_cls = new ParaSolidExport_cls(ref CLAs_Obj).RunForObject(ref ObjectData_obj_p);
			if (resultSecs_cls.EntireResOK())
			{
				resultSec_cls.ResHasWRN = resultSecs_cls.EntireResHasWRN();
				if (resultSec_cls.ResHasWRN)
				{
					resultSec_cls.ResMsg = "WRN";
				}
				else
				{
					resultSec_cls.ResMsg = "OK";
				}
			}
			else
			{
				resultSec_cls.ResMsg = "ERR";
				resultSec_cls.ResCode = resultSecs_cls.EntireResCodes(false, ':');
			}
			return resultSec_cls;
		}

		/// <summary>
		/// Same pattern as the Parasolid step, using the STEP settings and an "STE" section.
		/// </summary>
		private ResultSec_cls StepExportExecute(ref ObjectData_cls ObjectData_obj_p)
		{
			ResultSec_cls resultSec_cls = new ResultSec_cls("STE");
			resultSec_cls.ResCode = "0";
			CLAs_Obj.ShellExecProg_DPNE = CLAs_Obj.ShellExecProg_DPNE_Step;
			CLAs_Obj.ShellExecArguments = CLAs_Obj.ShellExecArguments_Step;
			CLAs_Obj.ShellExecMaxDuration_min = CLAs_Obj.ShellExecMaxDuration_min_Step;
			CLAs_Obj.JobTemp_DP = TempDirGet(ref ObjectData_obj_p, "Step");
			ResultSecs_cls resultSecs_cls = new StepExport_cls(ref CLAs_Obj).RunForObject(ref ObjectData_obj_p);
			if (resultSecs_cls.EntireResOK())
			{
				resultSec_cls.ResHasWRN = resultSecs_cls.EntireResHasWRN();
				if (resultSec_cls.ResHasWRN)
				{
					resultSec_cls.ResMsg = "WRN";
				}
				else
				{
					resultSec_cls.ResMsg = "OK";
				}
			}
			else
			{
				resultSec_cls.ResMsg = "ERR";
				resultSec_cls.ResCode = resultSecs_cls.EntireResCodes(false, ':');
			}
			return resultSec_cls;
		}

		/// <summary>
		/// Same pattern with the DXF/DWG settings, additionally passing the batch 2D export result
		/// to the exporter.
		/// </summary>
		private ResultSec_cls DxfDwgExportExecute(ref ObjectData_cls ObjectData_obj_p, ref JF_Return_cls ugTo2DReturn_obj_p)
		{
			ResultSec_cls resultSec_cls = new ResultSec_cls("DxfDwg");
			resultSec_cls.ResCode = "0";
			CLAs_Obj.ShellExecProg_DPNE = CLAs_Obj.ShellExecProg_DPNE_DxfDwg;
			CLAs_Obj.ShellExecArguments = CLAs_Obj.ShellExecArguments_DxfDwg;
			CLAs_Obj.ShellExecMaxDuration_min = CLAs_Obj.ShellExecMaxDuration_min_DxfDwg;
			CLAs_Obj.JobTemp_DP = TempDirGet(ref ObjectData_obj_p, "DxfDwg");
			ResultSecs_cls resultSecs_cls = new DxfDwgExport_cls(ref CLAs_Obj).RunForObject(ref ObjectData_obj_p, ref ugTo2DReturn_obj_p);
			if (resultSecs_cls.EntireResOK())
			{
				resultSec_cls.ResHasWRN = resultSecs_cls.EntireResHasWRN();
				if (resultSec_cls.ResHasWRN)
				{
					resultSec_cls.ResMsg = "WRN";
				}
				else
				{
					resultSec_cls.ResMsg = "OK";
				}
			}
			else
			{
				resultSec_cls.ResMsg = "ERR";
				resultSec_cls.ResCode = resultSecs_cls.EntireResCodes(false, ':');
			}
			return resultSec_cls;
		}

		/// <summary>
		/// Zips the archive folder into &lt;Item&gt;_&lt;Rev&gt;.zip and copies it under the
		/// data-org root. Codes: 200 means the zip is missing after writing, 210 means the zip
		/// threw, 220 means the copy failed. An empty or missing folder gives "INFO: Not.Proc" with
		/// code 0.
		/// </summary>
		private ResultSec_cls ZipFileGen(ref ObjectData_cls objectData_obj_p, string zipFolder_DP_p)
		{
			ResultSec_cls resultSec_cls = new ResultSec_cls("ZIP");
			resultSec_cls.ResCode = "0";
			string text = ZipFile_NE_get(objectData_obj_p.ObjectIr.ItemName, objectData_obj_p.ObjectIr.Rev);
			string text2 = ZipFile_DPNE_get(objectData_obj_p.ObjectIr.ItemName, objectData_obj_p.ObjectIr.Rev);
			string text3 = JF_ToolsFile.ParsePath_DP(text2);
			string text4 = zipFolder_DP_p;
			// The zip file is created inside the very folder being zipped.
			string text5 = Path.Combine(text4, text);
			// GetFiles is not recursive, so a folder holding only subfolders counts as empty and
			// is not zipped.
			if (Directory.Exists(text4) && Directory.GetFiles(text4).Length > 0)
			{
				try
				{
					Xceed.Zip.Licenser.LicenseKey = "<XCEED_ZIP_LICENSE_KEY>";
					Xceed.FileSystem.DiskFolder diskFolder = new Xceed.FileSystem.DiskFolder(zipFolder_DP_p);
					Xceed.FileSystem.AbstractFolder destinationFolder = new Xceed.Zip.ZipArchive(new Xceed.FileSystem.DiskFile(text5));
					Xceed.FileSystem.AbstractFolder abstractFolder = diskFolder;
					// Copies recursively and replaces existing entries, so a stale zip of the same
					// name is overwritten.
					abstractFolder.CopyFilesTo(destinationFolder, true, true, null);
					if (File.Exists(text5))
					{
						resultSec_cls.ResMsg = "OK";
					}
					else
					{
						resultSec_cls.ResMsg = "ERR";
						resultSec_cls.ResCode = "200";
					}
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					resultSec_cls.ResMsg = "ERR";
					resultSec_cls.ResCode = "210";
					Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on generating zip file: {0}", text5), true);
					Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true);
					ProjectData.ClearProjectError();
				}
				// Copying only proceeds while the section is still OK after zipping.
				if (resultSec_cls.ResOk)
				{
					try
					{
						// A failure here is only printed; the following File.Copy then throws and
						// yields code 220.
						if (!Directory.Exists(text3))
						{
							Directory.CreateDirectory(text3);
						}
					}
					catch (Exception ex3)
					{
						ProjectData.SetProjectError(ex3);
						Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on generating dir: {0}", text3), true);
						Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex3.Message, true);
						ProjectData.ClearProjectError();
					}
					try
					{
						File.Copy(text5, text2, true);
						// The first object of the group gets its link here; the other objects get
						// theirs in Run.
						objectData_obj_p.ProcessData_Obj.ProcessResultLink = text2;
						try
						{
							// Deleting the whole archive folder also removes the local zip. A
							// failed delete is printed but leaves the section OK.
							Directory.Delete(zipFolder_DP_p, true);
							return resultSec_cls;
						}
						catch (Exception ex5)
						{
							ProjectData.SetProjectError(ex5);
							Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on deleting dir: {0}", zipFolder_DP_p), true);
							Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex5.Message, true);
							ProjectData.ClearProjectError();
							return resultSec_cls;
						}
					}
					catch (Exception ex7)
					{
						ProjectData.SetProjectError(ex7);
						Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on copying zip: {0} -> {1}", text5, text2), true);
						Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex7.Message, true);
						resultSec_cls.ResMsg = "ERR";
						resultSec_cls.ResCode = "220";
						ProjectData.ClearProjectError();
						return resultSec_cls;
					}
				}
			}
			else
			{
				resultSec_cls.ResMsg = "INFO: Not.Proc";
				resultSec_cls.ResCode = "0";
			}
			return resultSec_cls;
		}

		/// <summary>
		/// Target is JobMgrDataOrg_Root_DP\&lt;first five characters of the item name without
		/// spaces&gt;\&lt;zip name&gt;. For example, item "AB 12345" gives subfolder "AB123"; names
		/// shorter than five characters are used whole.
		/// </summary>
		private string ZipFile_DPNE_get(string ItemName_p, string Rev_p)
		{
			string text = ZipFile_NE_get(ItemName_p, Rev_p);
			string text2 = ItemName_p.Replace(" ", "");
			text2 = ((text2.Length >= 5) ? text2.Substring(0, 5) : text2.Substring(0, text2.Length));
			return Path.Combine(Path.Combine(CLAGlobal.Instance.JobMgrDataOrg_Root_DP, JF_ToolsFile.FileNameRemoveForbiddenChars(text2, "_")), text);
		}

		private string ZipFile_NE_get(string ItemName_p, string Rev_p)
		{
			return JF_ToolsFile.FileNameRemoveForbiddenChars(string.Format("{0}_{1}.zip", ItemName_p, Rev_p), "_");
		}

		/// <summary>
		/// Appends one row to archive_DP\&lt;Item&gt;_&lt;Rev&gt;_archive.log. The header is
		/// written only when the file is absent. Each row starts with a newline, so the file never
		/// ends with one. PadRight does not cut long values, so columns can shift.
		/// </summary>
		public static bool MoveToArchiveLog(ref ObjectData_cls objectDataSet_Obj_p, ActionNameEnum actionName_p, ActionStateEnum actionState_p, string jobInfo_p, string sourceFile_p, string archive_DP, string destFile_p = "")
		{
			DateTime now = DateTime.Now;
			string text = now.ToString("dd.MM.yyyy HH:mm:ss");
			string text2 = "";
			string path = Path.Combine(archive_DP, JF_ToolsFile.FileNameRemoveForbiddenChars(string.Format("{0}_{1}_archive.log", objectDataSet_Obj_p.ObjectIr.ItemName, objectDataSet_Obj_p.ObjectIr.Rev), "_"));
			string text3 = "\r\n";
			// Under Mono, rows are separated by "\n" instead of "\r\n".
			if (JF_Tools.IsRunningInMono())
			{
				text3 = "\n";
			}
			text2 = "DateTime Stamp".PadRight(19) + " ;" + "JobInfo".PadRight(20) + " ;" + "HostName".PadRight(12) + " ;" + "UserName".PadRight(12) + " ;" + "PacketName in JobManager".PadRight(50) + " ;" + "ObjectFrom".PadRight(70) + " ;" + "ActionInfo".PadRight(30) + " ;" + "HASH".PadRight(90) + " ;From -> To";
			if (!File.Exists(path))
			{
				MoveToArchiveLogWrite(text2, path);
			}
			string text4 = "";
			// Any action other than DeletedFromFile logs "source -> dest".
			text4 = ((actionName_p != 0) ? string.Format("{0} -> {1}", sourceFile_p, destFile_p) : sourceFile_p);
			string text5 = "";
			// With the default empty destFile_p, File.Exists is false, so the column stays
			// "SHA-1:" with no value.
			if (File.Exists(destFile_p))
			{
				text5 = VALSALOR.PlmJobManager.JobServer.MyAppl_Standards.Files.Prop.HashCode(destFile_p);
			}
			text2 = text3 + text.PadRight(19) + " ;" + jobInfo_p.PadRight(20) + " ;" + My.MyProject.Computer.Name.PadRight(12) + " ;" + JF_Tools_OS.UserNameGet().PadRight(12) + " ;" + CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessPacketName.PadRight(50) + " ;" + objectDataSet_Obj_p.ObjectCliName.PadRight(70) + " ;" + string.Format("{0}:{1}", actionName_p.ToString(), actionState_p.ToString()).PadRight(30) + " ;" + string.Format("SHA-1:{0}", text5).PadRight(90) + " ;" + text4;
			return MoveToArchiveLogWrite(text2, path);
		}

		/// <summary>
		/// Creates the log's directory if needed and appends the text. Directory errors are
		/// swallowed silently; append errors are printed and return false.
		/// </summary>
		public static bool MoveToArchiveLogWrite(string LogText_p, string Log_DPNE_p)
		{
			bool result = true;
			try
			{
				string path = Log_DPNE_p;
				path = JF_ToolsFile.ParsePath_DP(path);
				if (!Directory.Exists(path))
				{
					Directory.CreateDirectory(path);
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
			try
			{
				File.AppendAllText(Log_DPNE_p, LogText_p);
				return result;
			}
			catch (Exception ex3)
			{
				ProjectData.SetProjectError(ex3);
				result = false;
				Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex3.Message, true);
				ProjectData.ClearProjectError();
				return result;
			}
		}
	}
}
