/*
 * Matches each part object of the current job to a CheckBox result, enriches its process data from
 * the extracted XML and the NX syslog, then writes a status summary and clears the job temp
 * directory. The public method reads the result list from CBPara_result and walks every object in
 * CLAGlobal.Instance.JobData1ToProcess. Each DS-class object is paired with the first result whose
 * CLI name matches, then passed to helpers for durations, drawing-index import, archive move,
 * result, PartMgr and syslog analysis. One NxSyslogAnalyse_cls instance is shared by all objects.
 * Summary codes are set only after the per-object loop, because they depend on which objects ended
 * with an empty result message.
 */
namespace JobManager.CmdTools.CBTools_2012_05
{
	using JobManager.CmdTools.Contracts;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;

	using System;
	using System.IO;
	using Microsoft.VisualBasic;
	using Microsoft.VisualBasic.CompilerServices;

	using VALSALOR.Tools;
	using JobManager.CmdTools.Controller;

	using Environment = System.Environment;
	using Thread = System.Threading.Thread;
	using Conversions = Microsoft.VisualBasic.CompilerServices.Conversions;
	using DateAndTime = Microsoft.VisualBasic.DateAndTime;
	using FileIO = Microsoft.VisualBasic.FileIO;


	public partial class Main_cls : ICmdTool
	{
		/// <summary>
		/// Returns reval.Result, which is also stored in Result_CBxmlAnlayseAndMoveToCBArchiv_r.
		/// CBResult_Objs_pr is replaced by the list read from files, and is set to null if that
		/// list is empty. CBResultSec_p and CBPiSolBodyAnalyse_p are optional result sections; when
		/// null, their steps are skipped. Job results are written only when ProcessDataWrite_p is
		/// true.
		/// </summary>
		public VALSALOR.Tools.JF_Return_cls CBxmlAnlayseAndMoveToCBArchiv

		(

			JobManagerResultSections.ResultSec_cls CBResultSec_p
			, bool ProcessDataWrite_p
			, ref List<CmdTools.CBTools.CB_Result_cls> CBResult_Objs_pr
			, JobManagerResultSections.ResultSec_cls CBPiSolBodyAnalyse_p
			)

		{
			// Log output for this run goes to a fixed file inside the CheckBox output directory.
			CLAGlobal.Instance.LogFile = Path.Combine(CLAs_Obj.CBPara_outdir, "zz_CBMoveToArchiv_csvLog.txt");
			VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls reval = (new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(CLAGlobal.Instance.CBPara_result));

			// Created once for all objects, so its syslog path and read data carry over from one
			// object to the next.
			NxSyslogAnalyse_cls NxSyslogAnalyse_Obj = new NxSyslogAnalyse_cls();
			if (CBResult_Objs_pr == null)
			{
				CBResult_Objs_pr = new List<CmdTools.CBTools.CB_Result_cls>();
			}

			// Messages are emptied first because the summary loop treats an empty message as "no
			// CheckBox data reached this object".
			foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjData_Work_Obj1 in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
			{
				ObjData_Work_Obj1.ProcessData_Obj.ProcessResultMsg = "";
			}

			// read cb result data
			CBResult_Objs_pr = CmdTools.CBTools.CBMethodes.CBResultReadFromFiles(CLAGlobal.Instance.CBPara_result);



			foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjData_Loop_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
			{
				VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjData_Work_Obj = ObjData_Loop_Obj;
				try
				{
					// Only objects whose class equals the DS enum name, compared by case-sensitive
					// binary compare, are analysed.
					if (Operators.CompareString(ObjData_Work_Obj.ObjectClass, VALSALOR.PlmJobManager.JobServer.ObjectClass_enum.DS.ToString(), false) != 0)
					{
						ObjData_Work_Obj.ProcessData_Obj.ProcessState = "N";
						// The non-empty message keeps skipped objects out of the "no data" codes
						// given in the summary loop.
						ObjData_Work_Obj.ProcessData_Obj.ProcessResultMsg = string.Format("[PC:for CLASS:{0} N/A]", ObjData_Work_Obj.ObjectClass);
						continue;
					}

					JobManagerResultSections.ResultSec_cls CompViewResultSec_Obj = null;
					bool ObjectCLIRefObjFound = false;

					foreach (CmdTools.CBTools.CB_Result_cls CBResult_Loop_Obj in CBResult_Objs_pr)
					{
						CmdTools.CBTools.CB_Result_cls CBResult_Objs_Work_Obj = CBResult_Loop_Obj;
						// Reset for every candidate result; after the break below it stays true
						// only when a result matched.
						ObjectCLIRefObjFound = false;

						ReadOnlyCollection<string> SearchFileResult1 = null;
						// The object's CLI name is upper-cased so it can be compared with the
						// upper-cased result names.
						string ObjectPN_p = CmdTools.CBTools.CBMethodes.ObjectCliNameForCB_get(ObjData_Work_Obj, CBConfig_Settings_Obj, CLAs_Obj.NXNativParts_DP).ToUpper();
						string ObjectPN_p2;
						try
						{
							// Reduces the result's ObjectCLI to its name-plus-extension part; if
							// parsing throws, the whole CLI string is used instead.
							ObjectPN_p2 = VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(CBResult_Objs_Work_Obj.ObjectCLI).ToUpper();
						}
						catch (Exception exObjectPN)
						{
							ObjectPN_p2 = CBResult_Objs_Work_Obj.ObjectCLI.ToUpper();
						}
						// A match holds on any of three equalities: object name equals the full
						// result CLI, object name equals its parsed name, or the object's file
						// name equals the parsed name. The non-short-circuit | evaluates all
						// three.
						if ((Operators.CompareString(ObjectPN_p, CBResult_Objs_Work_Obj.ObjectCLI.ToUpper(), false) == 0) | (Operators.CompareString(ObjectPN_p, ObjectPN_p2, false) == 0) | (Operators.CompareString(ObjData_Work_Obj.ObjectFs_NE.ToUpper(), ObjectPN_p2, false) == 0))
						{
							ObjectCLIRefObjFound = true;
							CBResult_Objs_Work_Obj.ObjectCLIRefObjFound = ObjectCLIRefObjFound;

							// debug
							if (CLAGlobal.Instance.Test)
							{
								// In test mode the XML path is forced into the output directory,
								// and an empty Data_cls XML is written when none exists, so the
								// read below has a file.
								CBResult_Objs_Work_Obj.CBxml_DPNE = Path.Combine(CLAs_Obj.CBPara_outdir, CBResult_Objs_Work_Obj.CBxml_NE);
								if (!File.Exists(CBResult_Objs_Work_Obj.CBxml_DPNE))
								{
									new CmdTools.CheckBox.Data_cls().WriteToXMLFile(CBResult_Objs_Work_Obj.CBxml_DPNE);
								}
							}

							// Resolves where the XML really is, given the recorded path, the
							// output directory and the bare file name.
							string CBxml_DPNE_Real = JobFileFind(CBResult_Objs_Work_Obj.CBxml_DPNE, CLAs_Obj.CBPara_outdir, CBResult_Objs_Work_Obj.CBxml_NE);
							if (File.Exists(CBxml_DPNE_Real))
							{
								try
								{
									CmdTools.CheckBox.Data_cls CBXmlFileData_ProcessData = new CmdTools.CheckBox.Data_cls();

									CBXmlFileData_ProcessData.ReadFromXMLFile(CBxml_DPNE_Real);

									// check everything ok
									if (CBXmlFileData_ProcessData.ExecutingReturn.ResultIsEverythingOk == true)
									{
										// The analysis steps below run only when the XML reports
										// its own execution as fully successful; otherwise its
										// stored exception is printed.
										if (CLAs_Obj.CBDurationsAnalyse == true)
										{
											CBDurationAnalyse(ref ObjData_Work_Obj, ref CBXmlFileData_ProcessData);
										}

										string _key01 = "PH";
										string _key02 = "Pattern";
										// Because & binds tighter than &&, the pattern checks run
										// only when PartHeader is not null, and both pattern
										// strings must be non-empty.
										if ((CBXmlFileData_ProcessData.Data.CheckBoxData.PartHeader != null) && (!string.IsNullOrEmpty(CBXmlFileData_ProcessData.Data.CheckBoxData.PartHeader.PatternArchiving)) & (!string.IsNullOrEmpty(CBXmlFileData_ProcessData.Data.CheckBoxData.PartHeader.PatternShading)))
										{
											// Appends "[PH:Pattern:OFF]", or "[PH:Pattern:ON]"
											// when isPatternPart is true, to the extended data.
											string _val01 = "OFF";

											if (CBXmlFileData_ProcessData.Data.CheckBoxData.PartHeader.isPatternPart == true)
											{
												_val01 = "ON";
											}


											VALSALOR.PlmJobManager.JobServer.ObjectProcessData_cls _process_data = ObjData_Work_Obj.ProcessData_Obj;
											_process_data.ProcessResultExtendedData = _process_data.ProcessResultExtendedData + string.Format(string.Format("[{0}:{1}:{2}]", _key01, _key02, _val01));
										}

										if (CLAs_Obj.CBDrwIdxSearchData_Import == true)
										{
											// The returned section is kept until after the
											// CBResultAnalyse and syslog steps, then merged into
											// the result message and code.
											CompViewResultSec_Obj = CBDrawingIndexingSearchDataImport(ref ObjData_Work_Obj, ref CBXmlFileData_ProcessData);
										}

										if (CBPiSolBodyAnalyse_p != null)
										{
											if ((CBPiSolBodyAnalyse_p != null) && (CBXmlFileData_ProcessData.Data.CheckBoxData.ModelData != null))
											{
												// Default is "NO". It becomes "YES", with a volume
												// and body-count note, only when the model has a
												// volume and that volume is greater than 0.
												ObjData_Work_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(CBPiSolBodyAnalyse_p).ResMsg = "NO";
												CmdTools.CheckBox.Data_cls.ModelData_cls _ModelData_cls_Obj = CBXmlFileData_ProcessData.Data.CheckBoxData.ModelData;
												if ((_ModelData_cls_Obj.PrototypeAnalysis.hasVolume == true) && (_ModelData_cls_Obj.PrototypeAnalysis.Volume > 0))
												{
													ObjData_Work_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(CBPiSolBodyAnalyse_p).ResMsg = "YES";
													ObjData_Work_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(CBPiSolBodyAnalyse_p).ResMsgExtendet.Clear();
													ObjData_Work_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(CBPiSolBodyAnalyse_p).ResMsgExtendet.Append(string.Format("Volume:{0}(mm^3) // Bodys:{1}(n)", _ModelData_cls_Obj.PrototypeAnalysis.Volume, _ModelData_cls_Obj.PrototypeAnalysis.VolumeBodies_n));
													Controller.Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, string.Format("{0} SolBody", ObjData_Work_Obj.ObjectSAPForOutput01_Dis), ObjData_Work_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(CBPiSolBodyAnalyse_p).ToString(), true);
												}
												_ModelData_cls_Obj = null;
											}
										}



										//   comp view data
										if ((CBConfig_Settings_Obj.CBComponentViewInfoToResMsgExtendet == true) & (ObjData_Work_Obj.IsIntegrationType == VALSALOR.PlmJobManager.JobServer.IntegrationType_enum.TC))
										{
											Tools.PrintLineWithHeaderText(Tools.PrintType_enum.Verbose, "DR.CompView", '-');

											// Applies only to TC-integrated objects with
											// CBComponentViewInfoToResMsgExtendet on. The message
											// starts as the XML's drafting-component analysis
											// text.
											JobManagerResultSections.ResultSec_cls CompViewResultSec_Obj1 = new JobManagerResultSections.ResultSec_cls("DR.CompView", "-", "UNK", false);
											CompViewResultSec_Obj1.isExtMsg = true;

											CompViewResultSec_Obj1.ResMsg = CBXmlFileData_ProcessData.Data.CheckBoxData.AssemblyData.ContentPropertys.HasDraftingComponentAnalyse;
											// Views are counted only when the XML reports fewer
											// than one drafting component.
											if (CBXmlFileData_ProcessData.Data.CheckBoxData.AssemblyData.ContentPropertys.HasDraftingComponent_n < 1)
											{
												int _cnt1 = 0;
												foreach (CmdTools.CheckBox.Data_cls.Drawing CompViewDrawing_Obj in CBXmlFileData_ProcessData.Data.CheckBoxData.Drawings)
												{
													foreach (CmdTools.CheckBox.Data_cls.View CompViewView_Obj in CompViewDrawing_Obj.Views)
													{
														if (CompViewView_Obj.ViewPartName.Contains(string.Format("PN={0}", ObjData_Work_Obj.ObjectCliNameParse_Obj.Item)))
														{
														}

														if (CompViewView_Obj.ViewPartName.Contains(string.Format("PRN={0}", ObjData_Work_Obj.ObjectCliNameParse_Obj.Rev)))
														{
														}

														// A view is counted unless its ViewPartName holds
														// both "AN=" and "AUID="; a name with only one of
														// them still counts.
														if (!((CompViewView_Obj.ViewPartName.Contains("AN=")) & (CompViewView_Obj.ViewPartName.Contains("AUID="))))
														{
															_cnt1 = _cnt1 + 1;
															Controller.Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "CompView found at view", string.Format("{0} // with ViewPartName:{1}", CompViewView_Obj.NamePrint, CompViewView_Obj.ViewPartName));
														}
													}
												}
												// With, for example, 2 counted views, the message
												// becomes "Yes:2 (views)"; with 0 it keeps the XML's
												// analysis text.
												if (_cnt1 > 0)
												{
													CompViewResultSec_Obj1.ResMsg = string.Format("Yes:{0} (views)", _cnt1);
												}
											}
											ObjData_Work_Obj.ProcessData_Obj.ProcessResultExtendedData = ObjData_Work_Obj.ProcessData_Obj.ProcessResultExtendedData + CompViewResultSec_Obj1.ResMsgEvaluated;

											Controller.Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, string.Format("{0}", CompViewResultSec_Obj1.Key), CompViewResultSec_Obj1.ResMsg);
										}


									}
									else
									{
										Controller.Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, CBXmlFileData_ProcessData.ExecutingReturn.Ex, CBXmlFileData_ProcessData.ExecutingReturn.ResultMsgEvaluate));

									}
								}
								catch (Exception ex)
								{
									Controller.Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_ExToStr(VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex, "in CBMoveCBFilesToCBArchiv"));

								}
							}
							else
							{
								VALSALOR.PlmJobManager.JobServer.ObjectProcessData_cls _process_data = ObjData_Work_Obj.ProcessData_Obj;
								// A missing XML is recorded as an error marker in the extended
								// data, but the archive move and syslog steps still run.
								_process_data.ProcessResultExtendedData = _process_data.ProcessResultExtendedData + "[ERR:Extracted .xml File does not exist]";

								Controller.Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error: Extracted .xml File '" + CBxml_DPNE_Real + "' does not exist");
							}




							// move files to archiv
							Controller.Tools.PrintLineWithHeaderText(Tools.PrintType_enum.Verbose, "CBData MoveToArchiv", '-');
							// The archive move needs MoveFilesToArchiv and a CGM extraction
							// directory. The actual move is done only when a name extension is
							// also configured.
							if (CLAs_Obj.MoveFilesToArchiv == true && !string.IsNullOrEmpty(CLAs_Obj.CBPara_ExtractCGM_toDir))
							{
								// Collects files matching the result's CGM mask from the
								// extraction directory and all its subdirectories, and passes them
								// to the move.
								SearchFileResult1 = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(CLAs_Obj.CBPara_ExtractCGM_toDir, CBResult_Objs_Work_Obj.cgm_searchFileMask_N, FileIO.SearchOption.SearchAllSubDirectories);

								if (!string.IsNullOrEmpty(CLAs_Obj.CBDataOrg_MoveToArchiv_WithNameExt))
								{
									Controller.Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "using CBDataOrg_MoveToArchiv", string.Format("WithNameExt:[{0}] (Start:CB.Res:[{1}])", CLAs_Obj.CBDataOrg_MoveToArchiv_WithNameExt, CBResult_Objs_Work_Obj.ToString()));
									CBDataOrg_MoveToArchiv_UseDefaultMethod(ObjData_Work_Obj, ref CBResult_Objs_Work_Obj, SearchFileResult1);
									Controller.Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "using CBDataOrg_MoveToArchiv", string.Format("WithNameExt:[{0}] (End.CB.Res:[{1}])", CLAs_Obj.CBDataOrg_MoveToArchiv_WithNameExt, CBResult_Objs_Work_Obj.ToString()));
								}
							}

							// NX.syslog analyse
							Controller.Tools.PrintLineWithHeaderText(Tools.PrintType_enum.Verbose, "CB NX.syslog Analyse", '-');
							Controller.Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "CBxml.NXSyslog ff", string.Format("{0}", CBResult_Objs_Work_Obj.CBData_PartialRead_Obj.NxData.NXSyslogfilename), false);

							// The syslog named in the result XML is used if it exists. Otherwise
							// the output directory is searched for *.syslog.
							if (!string.IsNullOrEmpty(CBResult_Objs_Work_Obj.CBData_PartialRead_Obj.NxData.NXSyslogfilename) && (File.Exists(CBResult_Objs_Work_Obj.CBData_PartialRead_Obj.NxData.NXSyslogfilename) == true))
							{
								Controller.Tools.PrintMsg(Tools.PrintType_enum.Verbose, " -> OK:ff");
								NxSyslogAnalyse_Obj.NxSyslog_DPNE = CBResult_Objs_Work_Obj.CBData_PartialRead_Obj.NxData.NXSyslogfilename;
							}
							else
							{
								Controller.Tools.PrintMsg(Tools.PrintType_enum.Verbose, " -> WRN:fnf");

								Controller.Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "try find", string.Format("at:{0}\\*.syslog]", CLAs_Obj.CBPara_outdir));

								NxSyslogAnalyse_Obj.NxSyslog_DPNE_FindViaAutoSearch(CLAs_Obj.CBPara_outdir, "*.syslog");
								Controller.Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "CBxml.NXSyslog FindViaAutoSearch", string.Format("{0} -> ff:[{1}]", NxSyslogAnalyse_Obj.NxSyslog_DPNE, File.Exists(NxSyslogAnalyse_Obj.NxSyslog_DPNE)));


							}

							Controller.Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "NxSyslog Analyse", NxSyslogAnalyse_Obj.NxSyslog_DPNE);
							NxSyslogAnalyse_Obj.NXSysLogAnlyseRun(NxSyslogAnalyse_Obj.NxSyslog_DPNE);
							// ProcessPrgUsedVer combines the NX version from the syslog, the
							// CheckBox version and the part file's last-save NX version, each in
							// brackets.
							if (NxSyslogAnalyse_Obj.Return_Obj_r.ResultIsEverythingOk)
							{
								ObjData_Work_Obj.ProcessData_Obj.ProcessPrgUsedVer = string.Format("[Extr.CADv:{0}]", NxSyslogAnalyse_Obj.NxSyslogData_Obj.NxSyslogHeaderData_Obj.NXVersion) + string.Format("[Extr.CBv:{0}]", CBResult_Objs_Work_Obj.CBData_PartialRead_Obj.ProgramData.NxCheckBoxVer) + string.Format("[Extr.CAD.FILEv:{0}]", CBResult_Objs_Work_Obj.CBData_PartialRead_Obj.CheckBoxData.PartHeader.NXPartHistoryOfLastSave.NxVersionInfo);
							}
							else
							{
								ObjData_Work_Obj.ProcessData_Obj.ProcessPrgUsedVer = "WRN:cannot read NX.Version from NX.syslog.";
							}

							Controller.Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "ProcessPrgUsedVer", ObjData_Work_Obj.ProcessData_Obj.ProcessPrgUsedVer);


							// Only the first matching result is processed for an object; later
							// results are not compared.
							break;
						}
					}

					// Runs for every DS object, whether or not a matching result was found.
					CBResultAnalyse(ObjData_Work_Obj);

					// Only logged; a missing match does not by itself set a result code here.
					if (!ObjectCLIRefObjFound)
					{
						Controller.Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "No ref Data found for", ObjData_Work_Obj.ObjectCliNameCompactInfoForOutput);
					}

					// PartMgr
					PMonLogResultAnalyse(ref ObjData_Work_Obj, CLAs_Obj.PMonLog_DPNE);

					// get NX.syslog when missed before
					if (NxSyslogAnalyse_Obj.NxSyslogData_Obj.NxSyslog_fp.ListOfString_LinesWithOutEmpty_TextLines.Count == 0)
					{
						// When the shared analyser still holds no non-empty syslog lines, the
						// output directory is searched and a run is started with an empty path
						// argument.
						NxSyslogAnalyse_Obj.NxSyslog_DPNE_FindViaAutoSearch(CLAs_Obj.CBPara_outdir, "*.syslog");
						NxSyslogAnalyse_Obj.NXSysLogAnlyseRun("");
					}

					// NXSyslog Analyse Result
					NxSyslogAnalyse_Obj.NXSyslogAnalyseCheckBox(ref ObjData_Work_Obj, CLAs_Obj);

					// Merges the drawing-index section. An empty or "0" code is replaced by the
					// section code; any other code gets a non-"0" section code appended.
					if ((CLAs_Obj.CBDrwIdxSearchData_Import == true) & (CompViewResultSec_Obj != null))
					{
						ObjData_Work_Obj.ProcessData_Obj.ProcessResultMsg = ObjData_Work_Obj.ProcessData_Obj.ProcessResultMsg + CompViewResultSec_Obj.ResMsgEvaluated;
						if (Operators.CompareString(ObjData_Work_Obj.ProcessData_Obj.ProcessResultCode, "", false) == 0 | Operators.CompareString(ObjData_Work_Obj.ProcessData_Obj.ProcessResultCode, "0", false) == 0)
						{
							ObjData_Work_Obj.ProcessData_Obj.ProcessResultCode = CompViewResultSec_Obj.ResCode;
						}
						else if (!CompViewResultSec_Obj.ResCode.Equals("0"))
						{
							// For example, "CBExtr-01" with section code "5" becomes
							// "CBExtr-01,5".
							ObjData_Work_Obj.ProcessData_Obj.ProcessResultCode = ObjData_Work_Obj.ProcessData_Obj.ProcessResultCode + string.Format(",{0}", CompViewResultSec_Obj.ResCode);
						}
					}
				}
				catch (Exception ex)
				{
					// Any exception for one object is recorded as code "CBExtr-91" with its
					// message and type, and the loop moves on to the next object.
					ObjData_Work_Obj.ProcessData_Obj.ProcessResultMsg = string.Format("EXP:In CBDataOrg. Msg:{0} Type:{1}", ex.Message, ex.GetType().Name);
					ObjData_Work_Obj.ProcessData_Obj.ProcessResultCode = "CBExtr-91";
					Controller.Tools.PrintMsg(Tools.PrintType_enum.Verbose, VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_ExToStr(VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0001_NotSpec, ex, "CBDataOrg:" + ObjData_Work_Obj.ToString()));
				}
			}


			int _free_proc_state_cnt = 0;
			// The value of this environment variable is stored as every object's ProcessCMDLine.
			var _ENV = Environment.GetEnvironmentVariable("NxCheckBox_JobPara");

			// result summary write
			foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjData_Loop_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
			{
				VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjData_Work_Obj = ObjData_Loop_Obj;
				VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjData_Work_Obj_Current = ObjData_Work_Obj;
				// Objects left with an empty or whitespace-only message get a "no data" code that
				// depends on the job size.
				if (Operators.CompareString(ObjData_Work_Obj.ProcessData_Obj.ProcessResultMsg.Trim(), "", false) == 0)
				{
					if (CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.Count > 1)
					{
						// In a job with several objects, only the first empty one gets "-1" with
						// the 1/Job hint. Every later empty one gets "CBExtr-01".
						if (_free_proc_state_cnt == 0)
						{
							_free_proc_state_cnt = _free_proc_state_cnt + 1;
							ObjData_Work_Obj_Current.ProcessData_Obj.ProcessResultCode = "-1";
							ObjData_Work_Obj_Current.ProcessData_Obj.ProcessResultMsg = "NO CB Data extracted for this part. Hint:Try get data via 1/Job.";
						}
						else
						{
							ObjData_Work_Obj_Current.ProcessData_Obj.ProcessResultCode = "CBExtr-01";
							ObjData_Work_Obj_Current.ProcessData_Obj.ProcessResultMsg = "NO CB Data extracted for this part. Hint:Try get data via standard Job.";
						}
					}
					else
					{
						// A single-object job that still has no data gets "CBExtr-13".
						ObjData_Work_Obj_Current.ProcessData_Obj.ProcessResultCode = "CBExtr-13";
						ObjData_Work_Obj_Current.ProcessData_Obj.ProcessResultMsg = "NO CB Data extracted for this part. Hint:Extrac data in 1by1 Job dit not worked please Check Error Reason.";

					}
				}

				ObjData_Work_Obj_Current.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
				// The status column and the interpreted status are taken from the job data. The
				// interpreted status also feeds the result section below.
				ObjData_Work_Obj_Current.ObjectProcStateColStatusCur = Controller.Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref ObjData_Work_Obj, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);

				ObjData_Work_Obj_Current.ProcessData_Obj.ProcessTimeStart = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeStart;
				ObjData_Work_Obj_Current.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
				ObjData_Work_Obj_Current.ProcessData_Obj.ProcessCMDLine = _ENV;
				if (CBResultSec_p != null)
				{
					ObjData_Work_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(CBResultSec_p).ResCode = ObjData_Work_Obj_Current.ProcessData_Obj.ProcessResultCode;
					// The section message is the interpreted status with every "D." removed.
					ObjData_Work_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(CBResultSec_p).ResMsg = ObjData_Work_Obj_Current.ObjectProcStateColStatusCur.Replace("D.", "");

					// When the section is not judged OK, one line with its key, status, code and
					// message is appended to its extended text.
					if (!ObjData_Work_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(CBResultSec_p).ResOk)
					{
						ObjData_Work_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(CBResultSec_p).ResMsgExtendet.AppendLine(string.Format("[#{0}:ExtractIssue#][#{1}.RPStatus:{2}#][#{3}.RCode:{4}#][#{5}.RMsg:{6}#]",
							CBResultSec_p.Key, CBResultSec_p.Key, ObjData_Work_Obj.ObjectProcStateColStatusCur, CBResultSec_p.Key, ObjData_Work_Obj.ProcessData_Obj.ProcessResultCode, CBResultSec_p.Key, ObjData_Work_Obj.ProcessData_Obj.ProcessResultMsg));
					}
				}
				ObjData_Work_Obj_Current = null;
			}

			// End time and the job result write happen only after all objects have their summary
			// values.
			if (ProcessDataWrite_p == true)
			{
				CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
				CLAGlobal.Instance.JobData2Result_Write();
			}




			// clean .xml, .cgm, and .prt in Job temp directory

			List<string> _clean_files = new List<string>();
			// Only top-level *.xml, *.cgm and *.prt files in the output directory are collected;
			// subdirectories are left alone.
			var search01 = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(CLAs_Obj.CBPara_outdir, "*.xml", FileIO.SearchOption.SearchTopLevelOnly);
			if (search01 != null)
			{
				_clean_files.AddRange(search01);
			}

			var search02 = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(CLAs_Obj.CBPara_outdir, "*.cgm", FileIO.SearchOption.SearchTopLevelOnly);
			if (search02 != null)
			{
				_clean_files.AddRange(search02);
			}

			var search03 = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(CLAs_Obj.CBPara_outdir, "*.prt", FileIO.SearchOption.SearchTopLevelOnly);
			if (search03 != null)
			{
				_clean_files.AddRange(search03);
			}


			if (_clean_files != null)
			{
				Controller.Tools.PrintLine(Tools.PrintType_enum.DoPrint, '-');
				Controller.Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Clean JobTemp *.xml,*.cgm,*.prt", CLAs_Obj.CBPara_outdir);
				foreach (string CleanFile_DPNE in _clean_files)
				{
					try
					{
						// In test mode files are only listed, not deleted.
						if (CLAGlobal.Instance.Test)
						{
							Controller.Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintWRN, "NO file clean test mode", CleanFile_DPNE);
						}
						else
						{
							File.Delete(CleanFile_DPNE);
							Controller.Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintOK, "OK for", CleanFile_DPNE);
						}
					}
					catch (Exception ex)
					{
						// A failed delete is logged and the next file is still tried.
						Controller.Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "ERR for ", CleanFile_DPNE);
						Controller.Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "ISSUE", VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_ExToStr(VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex, ""));
					}


				}
			}


			// An empty result list is returned to the caller as null.
			if ((CBResult_Objs_pr.Count == 0))
			{
				CBResult_Objs_pr = null;
			}

			Result_CBxmlAnlayseAndMoveToCBArchiv_r = reval.Result;
			return reval.Result;
		}

		/// <summary>
		/// Walks the job's object set twice without reading or changing any object; the first loop
		/// stops at its first element.
		/// </summary>
		public void debugValues()
		{
			foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjData_Work_Obj1 in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
			{
				break;
			}

			foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjData_Work_Obj1 in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
			{

			}
		}


	}//EoC

}//EoN
