/*
 * Moves CGM drawing sheets for each object of the current job into a CGM store, then converts them
 * and files the output in a TIF/PDF archive. CBDataOrg_CGMToCGMStore_Custom01 pairs each job
 * object with result entries read from the result files, searches the extract directory for CGM
 * files, and hands them to CBDataOrg_CgmToCgmStore, which copies the first qualifying _SHT1 sheet
 * to the path built by CBDataOrg_CgmStore_DPNE.
 * CBDataOrg_CGMToTifofPdf_FileResultToFileArchiv_Custom01 rebuilds that same path per object,
 * converts all found CGMs in one batch, and moves each output into an archive folder named by the
 * first five characters of its file name. Any file already there is first backed up or deleted.
 * Both entry points record codes and messages on each object's ProcessData_Obj, replace blank
 * codes with error codes, and finally write the job result through CLAGlobal.Instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using JobManager.CmdTools.CBTools;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.Contracts;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace JobManager.CmdTools.CBTools_2012_05
{

	public partial class Main_cls : ICmdTool
	{
		/// <summary>
		/// Stage one: copies each object's qualifying CGM sheet into the CGM store; per-object
		/// outcomes go into the job data, not into the returned value.
		/// </summary>
		private JF_Return_cls CBDataOrg_CGMToCGMStore_Custom01()
		{
			// Created only so that its Result can be returned at the end.
			JF_ToolsFile.JF_FileProcessing_cls JF_FileProcessing_Obj = new JF_ToolsFile.JF_FileProcessing_cls(CLAGlobal.Instance.CBPara_result);
			CB_Result_cls CB_Result_Obj = new CB_Result_cls();
			System.Collections.Generic.List<CB_Result_cls> CB_Result_List_Obj = new System.Collections.Generic.List<CB_Result_cls>();
			// Replaces the empty list made on the line above with the entries read from the result
			// files.
			CB_Result_List_Obj = CBMethodes.CBResultReadFromFiles(CLAGlobal.Instance.CBPara_result);
			foreach (ObjectData_cls ObjectData_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
			{
				// Any exception for one object is swallowed, so that object is left without a code
				// here and receives CGMExtr-101 in the pass below.
				try
				{
					foreach (CB_Result_cls _CB_Result_Obj in CB_Result_List_Obj)
					{
						CB_Result_Obj = _CB_Result_Obj;
						// Binary, case-sensitive match between the object's name built for CB and
						// the entry's ObjectCLI.
						if (Operators.CompareString(CBMethodes.ObjectCliNameForCB_get(ObjectData_Obj, CBConfig_Settings_Obj, CLAs_Obj.NXNativParts_DP), CB_Result_Obj.ObjectCLI, false) == 0)
						{
							CB_Result_Obj.ObjectCLIRefObjFound = true;
							// Without an extract directory there is nothing to search, so the
							// object stays without a code.
							if (Operators.CompareString(CLAs_Obj.CBPara_ExtractCGM_toDir, "", false) == 0)
							{
								break;
							}
							var found_cgm_files = JF_ToolsFile.FileFindAllFilesInSubDir(CLAs_Obj.CBPara_ExtractCGM_toDir, CB_Result_Obj.cgm_searchFileMask_N, Microsoft.VisualBasic.FileIO.SearchOption.SearchAllSubDirectories);
							System.Collections.ObjectModel.ReadOnlyCollection<string> cgm_files_search_result_list = found_cgm_files;
							// A null search result is treated like no files found.
							if (cgm_files_search_result_list == null)
							{
								break;
							}
							CBDataOrg_CgmToCgmStore(ObjectData_Obj, cgm_files_search_result_list);
							// Only the first result entry that matches is used for each object.
							break;
						}
					}
				}
				catch (Exception exp)
				{
				}
			}
			// Second pass over all objects: a blank code means CgmToCgmStore copied nothing and
			// threw nothing, i.e. no _SHT1 sheet qualified.
			foreach (var ObjectData_Obj_cur in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
			{
				ObjectData_cls ObjectData_Obj = ObjectData_Obj_cur;
				if (Operators.CompareString(ObjectData_Obj.ProcessData_Obj.ProcessResultCode.Trim(), "", false) == 0)
				{
					ObjectData_Obj.ProcessData_Obj.ProcessResultCode = "CGMExtr-101";
					ObjectData_Obj.ProcessData_Obj.ProcessResultMsg = "CGMExtr:ERR:NO SHT1 Sheet found in this part";
				}
				ObjectData_Obj.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
				// Evaluated only after the final code is set, because the interpreted state is
				// derived from the object's process data.
				ObjectData_Obj.ObjectProcStateColStatusCur = Controller.Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref ObjectData_Obj, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
				ObjectData_Obj.ProcessData_Obj.ProcessTimeStart = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeStart;
				ObjectData_Obj.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
			}
			// The job end time is set before the result is written so the write includes it.
			CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
			System.Text.Encoding encoding = null;
			CLAGlobal.Instance.JobData2Result_Write(encoding);
			return JF_FileProcessing_Obj.Result;
		} //'''''''''''''''''''''''''End DataOrg; CgmToCgmStore '''''''''''''''''''''''''''''''''''''''''
		/// <summary>
		/// Stage two: converts the stored CGMs and archives the results, returning a summary whose
		/// message and code collect conversion failures.
		/// </summary>
		private JF_Return_cls CBDataOrg_CGMToTifofPdf_FileResultToFileArchiv_Custom01()
		{
			string cgm_source_DPNE_cur = "";
			System.Collections.ObjectModel.Collection<string> cgms_DPNE_list_to_convert = new System.Collections.ObjectModel.Collection<string>();
			JF_Return_cls CBDataOrg_CGMToTifofPdf_FileResultToFileArchiv_Custom01_result = new JF_Return_cls();
			foreach (ObjectData_cls ObjectData_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
			{
				try
				{
					// Uses the same name rule as CBDataOrg_CgmToCgmStore, so a CGM copied in stage
					// one is found here.
					cgm_source_DPNE_cur = CBDataOrg_CgmStore_DPNE(ObjectData_Obj);
					if (System.IO.File.Exists(cgm_source_DPNE_cur))
					{
						cgms_DPNE_list_to_convert.Add(cgm_source_DPNE_cur);
						// Provisional success; the conversion pass below overwrites it with the
						// real outcome when a matching result exists.
						ObjectData_Obj.ProcessData_Obj.ProcessResultCode = "0";
					}
					else
					{
						ObjectData_Obj.ProcessData_Obj.ProcessResultCode = "CgmTifOrPdfConvert-101";
						ObjectData_Obj.ProcessData_Obj.ProcessResultMsg = string.Format("CgmTiforPdfConvert:ERR:CGM fnf. in CGMStore:[{0}]", cgm_source_DPNE_cur);
					}
				}
				catch (Exception exp)
				{
					// An exception while building the path or checking for the file marks only
					// this object; the loop goes on with the next one.
					ObjectData_Obj.ProcessData_Obj.ProcessResultCode = "CgmTifOrPdfConvert-102";
					ObjectData_Obj.ProcessData_Obj.ProcessResultMsg = string.Format("CgmTifOrPdfConvert:EXP:CGM File find:[{0}]", JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, exp, ""));
				}
			}
			// Set only for the duration of the CgmToTif call and reset to 0 right after it.
			Controller.Tools.ShellExecuteResultCodeOk = 1;
			// All queued files are converted in one call; each returned entry links its cgm_DPNE
			// to the produced tif_DPNE and a result object.
			List<CgmToTifOrPdfRes_cls> CgmToTifOrPdfRes_cls_list_Obj = CgmToTif(cgms_DPNE_list_to_convert, 600);
			Controller.Tools.ShellExecuteResultCodeOk = 0;
			// Declared outside the object loop, so their values carry over from one object to the
			// next.
			string cgm_DPNE = "";
			string fileName_N = "";
			string fileName_NE = "";
			string fileType_toDataBase = "";
			string pathNewTifOrPdf_DPNE = "";
			string fileMoveAway_DPNE = "";
			foreach (var ObjectData_Obj_cur in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
			{
				ObjectData_cls ObjectData_Obj = ObjectData_Obj_cur;
				// Recomputed per object to find this object's entry in the conversion results.
				cgm_DPNE = CBDataOrg_CgmStore_DPNE(ObjectData_Obj);
				foreach (var cgmToTifOrPdfRes_fromList in CgmToTifOrPdfRes_cls_list_Obj)
				{
					// Paths are matched case-insensitively by upper-casing both sides.
					if (Operators.CompareString(cgm_DPNE.ToUpper(), cgmToTifOrPdfRes_fromList.cgm_DPNE.ToUpper(), false) == 0)
					{
						try
						{
							if (cgmToTifOrPdfRes_fromList.Process_Result_Obj_r.ResultIsEverythingOk == true)
							{
								fileName_N = JF_ToolsFile.ParsePath_N(cgmToTifOrPdfRes_fromList.tif_DPNE);
								fileName_NE = JF_ToolsFile.ParsePath_NE(cgmToTifOrPdfRes_fromList.tif_DPNE);
								fileType_toDataBase = "Tif";
								// The type is chosen from the name and extension: "ABCDE12_A.pdf"
								// gives "Pdf", "ABCDE12_A.tif" stays "Tif".
								if (fileName_NE.ToUpper().Contains("PDF"))
								{
									fileType_toDataBase = "Pdf";
								}
								// Archive subfolder is the first five characters of the name, e.g.
								// "ABCDE12_A" goes to "ABCDE"; a name shorter than five characters
								// throws and lands in the catch below as FileExtr-101.
								string fileArchiv_DP = System.IO.Path.Combine(CLAGlobal.Instance.JobMgrDataOrg_Root_DP, fileName_N.Substring(0, 5));
								pathNewTifOrPdf_DPNE = System.IO.Path.Combine(fileArchiv_DP, fileName_NE);
								System.IO.Directory.CreateDirectory(fileArchiv_DP);
								var JF_FileDef_Obj = new JF_FileDef_cls();
								JF_FileDef_Obj.File_DPNE = pathNewTifOrPdf_DPNE;
								// An existing archive file is either moved to the backup root or
								// deleted before the new file takes its place.
								if (JF_FileDef_Obj.File_Exists)
								{
									if (Operators.CompareString(CLAGlobal.Instance.JobMgrDataOrg_Root_Backup_DP.Trim(), "", false) != 0)
									{
										string fileBackup_DP = System.IO.Path.Combine(CLAGlobal.Instance.JobMgrDataOrg_Root_Backup_DP, fileName_N.Substring(0, 5));
										fileMoveAway_DPNE = System.IO.Path.Combine(fileBackup_DP, fileName_NE);
										// The backup name gets "#Backup" and the old file's last
										// write time appended, so repeated backups of the same
										// name do not collide.
										fileMoveAway_DPNE = JF_ToolsFile.ParsePath_NExtendAtEnd(fileMoveAway_DPNE, "#Backup");
										fileMoveAway_DPNE = JF_ToolsFile.ParsePath_NExtendWithDateAndTime(fileMoveAway_DPNE, JF_FileDef_Obj.DateTimeGet_LastWriteTime, JF_ToolsFile.DateTimeFormat_enum.Format_YYYY_MM_DD_H_M_S);
										// If the backup folder cannot be created, the old file
										// stays and is overwritten by the move below.
										if (JF_ToolsFile.DirCreate(fileBackup_DP).ResultIsEverythingOk)
										{
											My.MyProject.Computer.FileSystem.MoveFile(pathNewTifOrPdf_DPNE, fileMoveAway_DPNE, true);
											MoveToArchiv_LogFileWrite(pathNewTifOrPdf_DPNE, "MoveTo " + fileType_toDataBase + " Backup.Archiv", fileMoveAway_DPNE);
											Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("Move: to Backup Dir.: [{0}] -> [{1}]", pathNewTifOrPdf_DPNE, fileMoveAway_DPNE), true, "");
										}
									}
									else
									{
										// Without a backup root, the existing archive file is
										// deleted.
										JF_ToolsFile.FileDelete(pathNewTifOrPdf_DPNE);
										MoveToArchiv_LogFileWrite(pathNewTifOrPdf_DPNE, "Delete from " + fileType_toDataBase + "-Archiv", pathNewTifOrPdf_DPNE);
										Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("Del from " + fileType_toDataBase + "-Archiv.: [{0}]", pathNewTifOrPdf_DPNE), true, "");
									}
								}
								// Overwrite is on, so any file still at the target path is
								// replaced.
								My.MyProject.Computer.FileSystem.MoveFile(cgmToTifOrPdfRes_fromList.tif_DPNE, pathNewTifOrPdf_DPNE, true);
								ObjectData_Obj.ProcessData_Obj.ProcessResultMsg = string.Format("OK:" + fileType_toDataBase + ":[{0}]", fileName_NE);
								// Appended rather than assigned, so entries for both archives
								// build up in the same field.
								ObjectData_Obj.ProcessData_Obj.ProcessResultExtendedData += string.Format("[" + fileType_toDataBase + "Archiv:OK:[{0}]", pathNewTifOrPdf_DPNE);
								ObjectData_Obj.ProcessData_Obj.ProcessResultLink = pathNewTifOrPdf_DPNE;
								ObjectData_Obj.ProcessData_Obj.ProcessResultCode = "0";
								// The stored CGM is deleted only after the output has been moved
								// into the archive.
								JF_ToolsFile.FileDelete(cgm_DPNE);
								MoveToArchiv_LogFileWrite(ObjectData_Obj.ObjectCliNameForOutput, "AddTo " + fileType_toDataBase + " Archiv", pathNewTifOrPdf_DPNE);
								Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("Add to " + fileType_toDataBase + "-Archiv...: [{0}]", pathNewTifOrPdf_DPNE), true, "");
								// Optional second archive: a failed copy only adds an error entry
								// and a warning; the object's code stays "0".
								if (CLAs_Obj.JobMgrDataOrg_Root_2_DP.Equals("") == false)
								{
									var strFileArchiv_DPNE_cur_Archiv2 = System.IO.Path.Combine(CLAs_Obj.JobMgrDataOrg_Root_2_DP, fileName_N.Substring(0, 5));
									var strMoveAway_DPNE_cur_Archiv2 = System.IO.Path.Combine(strFileArchiv_DPNE_cur_Archiv2, fileName_NE);
									try
									{
										System.IO.Directory.CreateDirectory(strFileArchiv_DPNE_cur_Archiv2);
										My.MyProject.Computer.FileSystem.CopyFile(pathNewTifOrPdf_DPNE, strMoveAway_DPNE_cur_Archiv2, true);
										ObjectData_Obj.ProcessData_Obj.ProcessResultExtendedData += string.Format("[" + fileType_toDataBase + "Archiv2:OK:[{0}]", strMoveAway_DPNE_cur_Archiv2);
										MoveToArchiv_LogFileWrite(ObjectData_Obj.ObjectCliNameForOutput, "AddTo " + fileType_toDataBase + " Archiv2", strMoveAway_DPNE_cur_Archiv2);
										Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("Add to " + fileType_toDataBase + "-Archiv2..: [{0}]", strMoveAway_DPNE_cur_Archiv2), true, "");
									}
									catch (Exception exception)
									{
										ObjectData_Obj.ProcessData_Obj.ProcessResultExtendedData += string.Format("[" + fileType_toDataBase + "Archiv2:ERR:[{0}]", exception.Message);
										ObjectData_Obj.ProcessData_Obj.ProcessResultHasWarning = true;
										MoveToArchiv_LogFileWrite(ObjectData_Obj.ObjectCliNameForOutput, "Error: AddTo " + fileType_toDataBase + " Archiv2", strMoveAway_DPNE_cur_Archiv2);
										Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("Error: Add to " + fileType_toDataBase + "-Archiv2..: [{0}]", strMoveAway_DPNE_cur_Archiv2), true, "");
									}
								}
							}
							else
							{
								// Conversion failed for this object; besides the object's own
								// code, the method's summary result collects one "//"-terminated
								// entry per failure.
								ObjectData_Obj.ProcessData_Obj.ProcessResultMsg = "ERR:CgmConvert:[" + cgmToTifOrPdfRes_fromList.Process_Result_Obj_r.ResultMsgEvaluate + "]";
								ObjectData_Obj.ProcessData_Obj.ProcessResultLink = pathNewTifOrPdf_DPNE;
								ObjectData_Obj.ProcessData_Obj.ProcessResultCode = "CgmConvert-103";
								MoveToArchiv_LogFileWrite(ObjectData_Obj.ObjectCliNameForOutput, "ERR AddTo File Archiv", cgmToTifOrPdfRes_fromList.Process_Result_Obj_r.ResultMsgEvaluate);

								if (cgmToTifOrPdfRes_fromList.Process_Result_Obj_r.Ex != null)
								{
									CBDataOrg_CGMToTifofPdf_FileResultToFileArchiv_Custom01_result.ResultMsg += "CgmConvert:EXP:" + cgmToTifOrPdfRes_fromList.Process_Result_Obj_r.Ex.GetType().Name + ":genFile:[" + JF_ToolsFile.ParsePath_NE(cgmToTifOrPdfRes_fromList.tif_DPNE) + "]//";
									// Each failure overwrites the code, so the summary keeps the
									// code of the last failing object: 110 when the result carries
									// an exception, 111 otherwise.
									CBDataOrg_CGMToTifofPdf_FileResultToFileArchiv_Custom01_result.ResultCodeAsString = "CgmConvert-110";
								}
								else
								{
									CBDataOrg_CGMToTifofPdf_FileResultToFileArchiv_Custom01_result.ResultMsg += "CgmConvert:ERR:genFile:[" + JF_ToolsFile.ParsePath_NE(cgmToTifOrPdfRes_fromList.tif_DPNE) + "]//";
									CBDataOrg_CGMToTifofPdf_FileResultToFileArchiv_Custom01_result.ResultCodeAsString = "CgmConvert-111";
								}
							}
						}
						catch (Exception exp)
						{
							ObjectData_Obj.ProcessData_Obj.ProcessResultMsg = "EXP:File:[" + fileName_NE + "]";
							ObjectData_Obj.ProcessData_Obj.ProcessResultLink = pathNewTifOrPdf_DPNE;
							ObjectData_Obj.ProcessData_Obj.ProcessResultCode = "FileExtr-101";
							ObjectData_Obj.ProcessData_Obj.ProcessResultCodeBinary = 0;
							// Re-evaluated here right away; the final pass below evaluates it
							// again for every object.
							ObjectData_Obj.ObjectProcStateColStatusCur = Controller.Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref ObjectData_Obj, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
							MoveToArchiv_LogFileWrite(ObjectData_Obj.ObjectCliNameForOutput, "AddTo File Archiv", pathNewTifOrPdf_DPNE);
						}
						// Only the first conversion result matching this object's CGM is used.
						break;
					}
				}
			}
			// Final pass: a blank code becomes FileExtr-101; objects given a code in the first
			// pass keep it.
			foreach (var ObjectData_Obj_cur in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
			{
				ObjectData_cls ObjectData_Obj = ObjectData_Obj_cur;
				if (Operators.CompareString(ObjectData_Obj.ProcessData_Obj.ProcessResultCode.Trim(), "", false) == 0)
				{
					ObjectData_Obj.ProcessData_Obj.ProcessResultCode = "FileExtr-101";
					ObjectData_Obj.ProcessData_Obj.ProcessResultMsg = "FileExtr:ERR";
				}
				ObjectData_Obj.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
				ObjectData_Obj.ObjectProcStateColStatusCur = Controller.Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref ObjectData_Obj, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
				ObjectData_Obj.ProcessData_Obj.ProcessTimeStart = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeStart;
				ObjectData_Obj.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
			}
			// Applied to the summary message built from the failure entries before it is returned.
			CBDataOrg_CGMToTifofPdf_FileResultToFileArchiv_Custom01_result.ResultMsg = JF_ToolsString.StringTrimRNChars(CBDataOrg_CGMToTifofPdf_FileResultToFileArchiv_Custom01_result.ResultMsg, 2);
			CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
			CLAGlobal.Instance.JobData2Result_Write();
			return CBDataOrg_CGMToTifofPdf_FileResultToFileArchiv_Custom01_result;
		}

		/// <summary>
		/// Moves a TIF into the archive under a name built from the item name and revision, but
		/// only for a _SHT1 sheet whose process state is not "D.OK" and whose release state is
		/// PF13, PF19, PF50, NORMTEIL or VERSUCH; any other case leaves the object untouched.
		/// </summary>
		private JF_Return_cls CBDataOrg_UseMethodCustom01_until_2012_12_07(ObjectData_cls ObjectDataSet_Obj_p, CB_Result_cls CB_Result_Obj_p, System.Collections.ObjectModel.ReadOnlyCollection<string> CgmFilesList, string cgm_Source_DPNE_p, string tif_Source_DPNE)
		{
			JF_Return_cls result = new JF_Return_cls();
			string str_tifName_without = "";
			string str_ProdData_combine_Org = "";
			string str_tifArchiv_combine_Backup = "";
			string str_fileNewTif_DPNE = "";
			string str_fileNewTif_DPNE_new = "";
			try
			{
				//*********************************************************************
				//'''copy cgms. Settings: CBConfig_Settings_Obj;+cgms_to_copy_list_DPNE+custom01
				//'create Dir JobMgrDataOrg if not exist
				str_tifName_without = JF_ToolsFile.ParsePath_N(tif_Source_DPNE);
				Path.Combine(CLAs_Obj.CBDataOrg_RootDirBackup_DP, str_tifName_without.Substring(0, 5));
				// Uses non-short-circuit & and |, so every comparison is evaluated; the release
				// state comparisons are binary and case-sensitive.
				if (str_tifName_without.ToUpper().EndsWith("_SHT1") & Operators.CompareString(ObjectDataSet_Obj_p.ProcessData_Obj.ProcessState, "D.OK", false) != 0 & (Operators.CompareString(ObjectDataSet_Obj_p.ObjectReleaseState, "PF13", false) == 0 | Operators.CompareString(ObjectDataSet_Obj_p.ObjectReleaseState, "PF19", false) == 0 | Operators.CompareString(ObjectDataSet_Obj_p.ObjectReleaseState, "PF50", false) == 0 | Operators.CompareString(ObjectDataSet_Obj_p.ObjectReleaseState, "NORMTEIL", false) == 0 | Operators.CompareString(ObjectDataSet_Obj_p.ObjectReleaseState, "VERSUCH", false) == 0))
				{
					// Same name rule as CBDataOrg_CgmStore_DPNE, but with a .tif extension.
					str_tifName_without = ObjectDataSet_Obj_p.ObjectIr.ItemName;
					str_tifName_without = JF_ToolsString.StringTrimOnWordL(str_tifName_without, "tf_", str_tifName_without);
					str_tifName_without = JF_ToolsString.StringTrimOnWordL(str_tifName_without, "tf-", str_tifName_without);
					str_tifName_without = str_tifName_without.Replace(" ", "");
					str_tifName_without = str_tifName_without.Replace("_", "");
					str_tifName_without = str_tifName_without + "_" + ObjectDataSet_Obj_p.ObjectIr.Rev;
					string str_tifName_and_extension = str_tifName_without + ".tif";
					// Guards the Substring(0, 5) calls that follow.
					if (str_tifName_without.Length >= 5)
					{
						string str_Producttif_Path_curpath = Path.Combine(CLAGlobal.Instance.JobMgrDataOrg_Root_DP, str_tifName_without.Substring(0, 5));
						str_tifArchiv_combine_Backup = Path.Combine(CLAs_Obj.CBDataOrg_RootDirBackup_DP, str_tifName_without.Substring(0, 5));
						str_fileNewTif_DPNE = Path.Combine(str_Producttif_Path_curpath, str_tifName_and_extension);
						var JF_DirDef_Obj = JF_ToolsFile.DirCreate(str_Producttif_Path_curpath);
						if (JF_DirDef_Obj.ResultIsEverythingOk == true)
						{
							//*********************************************************************
							//'''copy Tif-file. Settings: CBConfig_Settings_Obj;+tif_Source_DPNE+custom01
							//'#2012-06-07: copy org. file to backup folder
							JF_FileDef_cls fileDef_Obj = new JF_FileDef_cls();
							fileDef_Obj.File_DPNE = str_fileNewTif_DPNE;
							// An existing archive TIF is moved to the backup folder under a
							// "#Backup" name stamped with its last write time.
							if (fileDef_Obj.File_Exists == true)
							{
								str_fileNewTif_DPNE_new = Path.Combine(str_tifArchiv_combine_Backup, str_tifName_and_extension);
								str_fileNewTif_DPNE_new = JF_ToolsFile.ParsePath_NExtendAtEnd(str_fileNewTif_DPNE_new, "#Backup");
								str_fileNewTif_DPNE_new = JF_ToolsFile.ParsePath_NExtendWithDateAndTime(str_fileNewTif_DPNE_new, fileDef_Obj.DateTimeGet_LastWriteTime, JF_ToolsFile.DateTimeFormat_enum.Format_YYYY_MM_DD_H_M_S);
								JF_DirDef_Obj = JF_ToolsFile.DirCreate(str_tifArchiv_combine_Backup);
								if (JF_DirDef_Obj.ResultIsEverythingOk == true)
								{
									My.MyProject.Computer.FileSystem.MoveFile(str_fileNewTif_DPNE, str_fileNewTif_DPNE_new, true);
									MoveToArchiv_LogFileWrite(str_fileNewTif_DPNE, "MoveTo Tif Backup.Archiv", str_fileNewTif_DPNE_new);
								}
							}
							// Overwrite is on, so if the backup move did not happen the old
							// archive file is replaced.
							My.MyProject.Computer.FileSystem.MoveFile(tif_Source_DPNE, str_fileNewTif_DPNE, true);
							ObjectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg = string.Format("OK:Tif:[{0}]", str_tifName_and_extension);
							ObjectDataSet_Obj_p.ProcessData_Obj.ProcessResultLink = str_fileNewTif_DPNE;
							ObjectDataSet_Obj_p.ProcessData_Obj.ProcessResultCode = "0";
							ObjectDataSet_Obj_p.ProcessData_Obj.ProcessResultCodeBinary = 0;
							ObjectDataSet_Obj_p.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
							// The state is interpreted after the code and message are set, because
							// it is derived from them.
							ObjectDataSet_Obj_p.ObjectProcStateColStatusCur = Controller.Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref ObjectDataSet_Obj_p, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
							ObjectDataSet_Obj_p.ProcessData_Obj.ProcessTimeStart = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeStart;
							ObjectDataSet_Obj_p.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
							MoveToArchiv_LogFileWrite(ObjectDataSet_Obj_p.ObjectCliNameForOutput, "AddTo Tif Archiv", str_fileNewTif_DPNE);
						}
					}
				}
			}
			catch (Exception exp)
			{
				// Exceptions are returned in result.Ex and logged; the object's process data is
				// not updated in that case.
				result.Ex = exp;
				MoveToArchiv_LogFileWrite(ObjectDataSet_Obj_p.ObjectCliNameForOutput, "Ex.Message", exp.Message);
			}
			return result;
		}
		/// <summary>
		/// Builds the CGM store path for an object: after the "tf_"/"tf-" trimming, spaces and
		/// underscores are removed and "_" plus the revision is added, e.g. "AB CD_12" with
		/// revision "B" becomes "ABCD12_B.cgm" in the folder given by
		/// JobMgrDataOrg_Root_CGMStore_DP.
		/// </summary>
		private string CBDataOrg_CgmStore_DPNE(ObjectData_cls ObjectDataSet_Obj_p)
		{
			string storeName_N = ObjectDataSet_Obj_p.ObjectIr.ItemName;
			storeName_N = JF_ToolsString.StringTrimOnWordL(storeName_N, "tf_", storeName_N);
			storeName_N = JF_ToolsString.StringTrimOnWordL(storeName_N, "tf-", storeName_N);
			storeName_N = storeName_N.Replace(" ", "");
			storeName_N = storeName_N.Replace("_", "");
			storeName_N = storeName_N + "_" + ObjectDataSet_Obj_p.ObjectIr.Rev;
			string storeName_NE = storeName_N + ".cgm";
			return Path.Combine(Controller.Tools.JobMgrDataOrg_Root_CGMStore_DP(ObjectDataSet_Obj_p, ""), storeName_NE);
		}

		/// <summary>
		/// Copies the first listed CGM that qualifies for the object into the CGM store; if none
		/// qualifies, the object's process data is left unchanged.
		/// </summary>
		private JF_Return_cls CBDataOrg_CgmToCgmStore(ObjectData_cls ObjectDataSet_Obj_p, System.Collections.ObjectModel.ReadOnlyCollection<string> CgmFilesList_p)
		{
			JF_Return_cls result = new JF_Return_cls();
			string fileName_NE = "";
			string cgm_DPNE_source = "";
			try
			{
				//*********************************************************************
				//'''copy cgms. Settings: CBConfig_Settings_Obj;+cgms_to_copy_list_DPNE+custom01
				//'create Dir JobMgrDataOrg if not exist
				foreach (string soucre_cgm_cur in CgmFilesList_p)
				{
					// A file qualifies when its name without extension ends in "_SHT1" (any case)
					// and the object's release state is one of the five listed values.
					if (JF_ToolsFile.ParsePath_N(soucre_cgm_cur).ToUpper().EndsWith("_SHT1") & (Operators.CompareString(ObjectDataSet_Obj_p.ObjectReleaseState, "PF13", false) == 0 | Operators.CompareString(ObjectDataSet_Obj_p.ObjectReleaseState, "PF19", false) == 0 | Operators.CompareString(ObjectDataSet_Obj_p.ObjectReleaseState, "PF50", false) == 0 | Operators.CompareString(ObjectDataSet_Obj_p.ObjectReleaseState, "NORMTEIL", false) == 0 | Operators.CompareString(ObjectDataSet_Obj_p.ObjectReleaseState, "VERSUCH", false) == 0))
					{
						// The target depends only on the object, so every qualifying source would
						// map to the same store file.
						cgm_DPNE_source = CBDataOrg_CgmStore_DPNE(ObjectDataSet_Obj_p);
						string cgm_parsePath_N = JF_ToolsFile.ParsePath_N(cgm_DPNE_source);
						fileName_NE = JF_ToolsFile.ParsePath_NE(cgm_DPNE_source);
						if (cgm_parsePath_N.Length >= 5)
						{
							// Overwrite is on, so a CGM already in the store for this name and
							// revision is replaced.
							My.MyProject.Computer.FileSystem.CopyFile(soucre_cgm_cur, cgm_DPNE_source, true);
							ObjectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg = "OK:CGM:[" + fileName_NE + "]";
							ObjectDataSet_Obj_p.ProcessData_Obj.ProcessResultLink = cgm_DPNE_source;
							ObjectDataSet_Obj_p.ProcessData_Obj.ProcessResultCode = "0";
							ObjectDataSet_Obj_p.ProcessData_Obj.ProcessResultCodeBinary = 0;
							MoveToArchiv_LogFileWrite(ObjectDataSet_Obj_p.ObjectCliNameForOutput, "add .cgm to CgmStore", cgm_DPNE_source);
							// Stops after the first successful copy, so later _SHT1 files in the
							// list are ignored.
							break;
						}
					}
				}
			}
			catch (Exception exp)
			{
				// On an exception the object gets CGM-101 with the exception type in its message,
				// and the link points to the planned store path.
				result.Ex = exp;
				MoveToArchiv_LogFileWrite(ObjectDataSet_Obj_p.ObjectCliNameForOutput, "Ex.Message", exp.Message);
				ObjectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg = "EXP:CGM:[" + exp.GetType().ToString() + "]";
				ObjectDataSet_Obj_p.ProcessData_Obj.ProcessResultLink = cgm_DPNE_source;
				ObjectDataSet_Obj_p.ProcessData_Obj.ProcessResultCode = "CGM-101";
				ObjectDataSet_Obj_p.ProcessData_Obj.ProcessResultCodeBinary = 0;
			}
			return result;
		}//'''''''''''''''''''''''''End DataOrg; CgmToCgmStore '''''''''''''''''''''''''''''''''''''''''
	}

}
