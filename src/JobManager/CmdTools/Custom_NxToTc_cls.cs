/*
 * Imports a job's part files into a target database through an external clone tool, then reads the
 * database back to grade each object's import in its result sections. Run loads the attribute
 * mapping list, either from the Excel source or from a cached XML copy. It checks that each object
 * and each of its components has a mapping row and builds a clone log in memory, which it writes
 * to ImportProcess.clone in the job temp folder. Only when every lookup succeeded does
 * RunForObjects pass that log to the shell program through NxToTcExecute; Run then extracts each
 * item again to check the result. The MetaDataOfAllCompFound flag is shared state: any missing row
 * clears it and blocks the import for the whole job.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic.CompilerServices;
using VALSALOR.Tools;
using static VALSALOR.Tools.JF_ToolsFile;
using JobManager.CmdTools;
using VALSALOR.PlmJobManager.JobServer;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.NxDataProcessing_2013_09;
using JobManagerResultSections;

namespace JobManager.CmdTools
{
	public class Custom_NxToTc_cls
	{
		/// <summary>
		/// Command-line settings supplied to the constructor: file paths, temp folder, shell
		/// program and arguments, owner values and destination folder.
		/// </summary>
		private CLAs_cls CLAs_Obj;
		/// <summary>
		/// Full path of the clone log, set in Run before the other methods read it; RunForObjects
		/// and NxToTcExecute only print or pass it on, so calling them before Run leaves it null.
		/// </summary>
		private string NxToTc_CloneLog_forJob_DPNE;
		/// <summary>
		/// Mapping rows matched on Filename (file name with extension, compared ignoring case); a
		/// row with a non-empty ref_prt points to another row whose ItemID it borrows.
		/// </summary>
		private List<UG_Import_cls> MappingList;
		/// <summary>
		/// Starts true and is only ever cleared; once false it stops per-object log preparation and
		/// the import, and objects are marked as missing metadata.
		/// </summary>
		private bool MetaDataOfAllCompFound = true;
		/// <summary>
		/// Template group holding the three sections below; Run copies it into each object's
		/// process data, and the section fields then act as keys for ResSecGet on each object's own
		/// copy.
		/// </summary>
		private ResultSecs_cls ResGroupDefault = new ResultSecs_cls("Nx2Tc", "0");
		private ResultSec_cls RSecMetaData;
		private ResultSec_cls RSecNx2Tc;
		private ResultSec_cls RSecNxImp;
		/// <summary>
		/// Checked in NxToTcExecute together with the test flag; when true, the shell program is
		/// not started and objects whose metadata message is still empty get code 12.
		/// </summary>
		private bool LogFileHasErr = false;
		/// <summary>
		/// Creates the three sections inside the template group; they must exist before Run copies
		/// the group into the objects.
		/// </summary>
		public Custom_NxToTc_cls(ref CLAs_cls CLAs_Obj_p) : base()
		{
			RSecMetaData = ResGroupDefault.AddNewResultSection("Src.MetaData", "0");
			RSecNx2Tc = ResGroupDefault.AddNewResultSection("Nx2Tc.Imp", "0");
			RSecNxImp = ResGroupDefault.AddNewResultSection("Nx2Tc.Res", "0");
			CLAs_Obj = CLAs_Obj_p;
		}

		/// <summary>
		/// Returns early with ErrMsg set when the Excel file is missing or no mapping list is
		/// obtained; otherwise the return value comes from JobData2Result_Write, so per-object
		/// failures show up in the result sections rather than in ErrMsg.
		/// </summary>
		public JF_Return_cls Run()
		{
			JF_Return_cls return_r = new JF_Return_cls();
			FileInfo excelInfo;
			if (File.Exists(CLAs_Obj.MetaDataFromExcel_DPNE))
			{
				excelInfo = new FileInfo(CLAs_Obj.MetaDataFromExcel_DPNE);
			}
			else
			{
				Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "ExcelFile", "Not Found", true, "");
				return_r.ErrMsg = "ExcelFile not Found";
				return return_r;
			}

			// The Excel file is parsed again when no XML cache exists or when the Excel file was
			// written after the XML; otherwise the cached XML, read as UTF-16, is used. E.g. Excel
			// changed at 10:05 and XML at 09:00 gives Compare > 0, so the Excel is read.
			if (!File.Exists(this.CLAs_Obj.MetaDataFromXML_DPNE))
			{
				MappingList = AttributeMappingList.prepareMappingList(CLAs_Obj.MetaDataFromExcel_DPNE, ref return_r, CLAs_Obj);
			}
			else if (File.Exists(this.CLAs_Obj.MetaDataFromXML_DPNE))
			{
				FileInfo xmlInfo = new FileInfo(this.CLAs_Obj.MetaDataFromXML_DPNE);
				if (DateTime.Compare(excelInfo.LastWriteTime, xmlInfo.LastWriteTime) > 0)
				{

					MappingList = AttributeMappingList.prepareMappingList(CLAs_Obj.MetaDataFromExcel_DPNE, ref return_r, CLAs_Obj);
				}
				else
				{
					var objectSerialization = new JF_ObjectSerialization_cls();
					MappingList = objectSerialization.ReadFromXML_DPNE<List<UG_Import_cls>>(CLAs_Obj.MetaDataFromXML_DPNE, Encoding.Unicode);
				}
			}
			else
			{
				var objectSerialization = new JF_ObjectSerialization_cls();
				MappingList = objectSerialization.ReadFromXML_DPNE<List<UG_Import_cls>>(CLAs_Obj.MetaDataFromXML_DPNE, Encoding.Unicode);
			}

			// A null list stops the run here, since every later lookup queries MappingList.
			if (MappingList == null)
			{
				return_r.ErrMsg = "List of Metadata could not be created";
				return return_r;
			}

			// Gives each object its own Src.MetaData, Nx2Tc.Imp and Nx2Tc.Res sections; this must
			// happen before any ResSecGet call on the objects below.
			foreach (var objFile in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
			{
				objFile.ProcessData_Obj.ResGroupCopyAdd(ref ResGroupDefault, true, false);
			}

			string jobTempDir_DP_l = CLAs_Obj.JobTemp_DP;

			NxToTc_CloneLog_forJob_DPNE = Path.Combine(jobTempDir_DP_l, "ImportProcess.clone");

			//Logfile generiren.
			var logfile = CreateLogFile();
			// Top-level object paths already written to the clone log; used to mark a repeated
			// object and to drop components that were already listed as objects.
			List<string> processedPath = new List<string>();
			// Item data extracted before the import, keyed by ItemID, where the first extraction
			// wins; the post-import pass compares dataset dates against these entries when
			// TCOverwriteCheck_ON is set.
			Dictionary<string, I_IR_BOM_DS_Info_cls> tcObjects = new Dictionary<string, I_IR_BOM_DS_Info_cls>();

			CLAGlobal.Instance.HashCodeGenOFF = true;
			// First pass: checks metadata and appends clone-log sections per object. After the
			// first missing row the flag stays false, and every later object only receives code
			// 18.
			foreach (ObjectData_cls ObjectDataSetCur_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
			{
				//prepare logfile
				if (MetaDataOfAllCompFound)
				{
					// The match uses file name plus extension and ignores case, so a path ending
					// in Bolt.PRT matches a row with Filename bolt.prt. A missing row sets code 13
					// and skips the object.
					UG_Import_cls mappingData = MappingList.FirstOrDefault(x => x.Filename.ToLower() == ParsePath_NE(ObjectDataSetCur_Obj.ObjectFs_DPNE).ToLower());
					if (mappingData == null)
					{
						Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, $"MetaData not found", true, "");
						MetaDataOfAllCompFound = false;
						ResultSec_cls resultSec = ObjectDataSetCur_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecMetaData);
						resultSec.ResCode = "13";
						resultSec.ResMsg = $"MetaNotFound";

						continue;
					}

					// Without ref_prt the row's own ItemID is recorded. With ref_prt the
					// referenced row's ItemID is combined with this row's Revision: a row with
					// Revision B whose ref_prt row has ItemID 4711 gives "TC.tg.ID:4711/B".
					if (mappingData.ref_prt == null | Operators.CompareString(mappingData.ref_prt, "", false) == 0)
					{
						ResultSec_cls resultSec = ObjectDataSetCur_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecMetaData);
						resultSec.SetDefaultOk();
						resultSec.ResMsgExtendet.Append($"TC.tg.ID:{mappingData.ItemID}/{mappingData.Revision}");
					}
					else
					{
						// A referenced part without its own row counts as metadata not found.
						UG_Import_cls refMetaData = MappingList.FirstOrDefault(x => x.Filename.ToLower().Trim() == mappingData.ref_prt.ToLower().Trim());
						ResultSec_cls resultSec = ObjectDataSetCur_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecMetaData);
						if (refMetaData == null)
						{
							MetaDataOfAllCompFound = false;
							resultSec.ResCode = "13";
							resultSec.ResMsg = $"MetaNotFound";
							continue;
						}
						resultSec.SetDefaultOk();
						resultSec.ResMsgExtendet.Append($"TC.tg.ID:{refMetaData.ItemID}/{mappingData.Revision}");
					}

					// With the overwrite check on, the item is read from the database before the
					// import so its dataset dates can be compared afterwards; a failed extraction
					// is only printed and leaves no entry in tcObjects.
					if (CLAs_Obj.TCOverwriteCheck_ON)
					{
						string itemID;

						// Same ItemID choice as above: the row's own ItemID, or the ItemID of the
						// row named in ref_prt.
						if (Operators.CompareString(mappingData.ref_prt, "", false) == 0)
						{
							itemID = mappingData.ItemID;
						}
						else
						{
							itemID = MappingList.FirstOrDefault(x => x.Filename.ToLower().Trim() == mappingData.ref_prt.ToLower().Trim()).ItemID;
						}
						//Tcdaten extrahieren (refrenzuhierarchie mit aufnehmen extrahieren)
						I_IR_BOM_DS_Info_cls I_IR_BOM_DS_Info = new I_IR_BOM_DS_Info_cls();
						I_IR_BOM_DS_Info.ItemID = itemID;
						JF_Stopwatchs_cls Stopwatchs_Obj = new JF_Stopwatchs_cls("");
						Stopwatchs_Obj.ResetToDefaultValue();
						ResultSec_cls resExtract = JobManager.CmdTools.TcExtractData_2013_10.I_IR_BOM_DS_extract_cls.DataFromTCDBGet(ref I_IR_BOM_DS_Info, ref Stopwatchs_Obj, CLAGlobal.Instance.extract_FromSiteID);
						Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "FromSiteID", CLAGlobal.Instance.extract_FromSiteID, true, "");
						ObjectDataSetCur_Obj.ProcessData_Obj.ResGroups.Default.AddResultSection(resExtract);
						if (resExtract.ResOk)
						{
							if (!tcObjects.ContainsKey(itemID))
							{
								tcObjects.Add(itemID, I_IR_BOM_DS_Info);
							}
						}
						else
						{
							Tools.PrintLine(Tools.PrintType_enum.Verbose, '-', "");
							Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "Extract Error:", resExtract.ResMsg, true, "");
						}
					}

					// Component paths come from UniquePartList, minus those already written as
					// objects, so a component that is also an earlier job object is not listed
					// again. A null analysis result leaves uglist empty, and the part is then
					// logged as a plain Part.
					NxBOMNode_cls NxImpList = NxBOM_Analyse.RunShared(ObjectDataSetCur_Obj.ObjectFs_DPNE, "", false);
					List<string> uglist = new List<string>();
					bool FileIsAlreadyInLog;
					if (processedPath.Contains(ObjectDataSetCur_Obj.ObjectFs_DPNE))
					{
						FileIsAlreadyInLog = true;
					}
					else
					{
						FileIsAlreadyInLog = false;
					}
					if (NxImpList != null)
					{
						foreach (var item in NxImpList.UniquePartList)
						{
							if (!processedPath.Contains(item))
							{
								uglist.Add(item);
							}
						}
					}

					// Even when the object itself was already logged, its remaining components are
					// still written, because CreateLogFilePartInformation writes component
					// sections whatever FileIsAlreadyInLog says.
					CreateLogFilePartInformation(ObjectDataSetCur_Obj, uglist, ref logfile, FileIsAlreadyInLog, mappingData);

					// Recorded only after writing, so the check above sees earlier objects only.
					if (!processedPath.Contains(ObjectDataSetCur_Obj.ObjectFs_DPNE))
					{
						processedPath.Add(ObjectDataSetCur_Obj.ObjectFs_DPNE);
					}
				}
				else
				{
					// Reached for every object once the flag is cleared, including objects that
					// have their own row.
					ResultSec_cls resultSec = ObjectDataSetCur_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecMetaData);
					resultSec.ResCode = "18";
					resultSec.ResMsg = $"MetaData of Comp not found";
				}
			}
			//logdatei schreiben.
			logfile.FileWriteAllText(NxToTc_CloneLog_forJob_DPNE,false);

			//Nx to Tc Importation initialisieren
			if (MetaDataOfAllCompFound)
			{
				// Runs the shell import once for the whole job; afterwards each object is checked
				// against freshly extracted database data. Entered only when no lookup failed in
				// the first pass or in CreateLogFilePartInformation.
				RunForObjects();

				foreach (ObjectData_cls ObjectDataSetCur_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
				{
					UG_Import_cls mappingData = MappingList.FirstOrDefault(x => x.Filename.ToLower() == ParsePath_NE(ObjectDataSetCur_Obj.ObjectFs_DPNE).ToLower());
					if (mappingData == null)
					{
						Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, $"MetaData not found", true, "");
						MetaDataOfAllCompFound = false;
						ResultSec_cls resultSec = ObjectDataSetCur_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecMetaData);
						resultSec.ResCode = "13";
						resultSec.ResMsg = $"MetaNotFound";

						continue;
					}

					// The item is read again after the import; for a row with ref_prt the
					// referenced row's ItemID is used, so a drawing is looked up under its part's
					// item.
					I_IR_BOM_DS_Info_cls tcData = new I_IR_BOM_DS_Info_cls();
					String tcItemRevName = "";
					if (Operators.CompareString(mappingData.ref_prt, "", false) == 0)
					{
						tcItemRevName = mappingData.ItemID;
					}
					else
					{
						tcItemRevName = MappingList.FirstOrDefault(x => x.Filename.ToLower().Trim() == mappingData.ref_prt.ToLower().Trim()).ItemID;
					}
					tcData.ItemID = tcItemRevName;
					JF_Stopwatchs_cls Stopwatchs_Obj = new JF_Stopwatchs_cls("");
					Stopwatchs_Obj.ResetToDefaultValue();
					ResultSec_cls resExtract = JobManager.CmdTools.TcExtractData_2013_10.I_IR_BOM_DS_extract_cls.DataFromTCDBGet(ref tcData, ref Stopwatchs_Obj, CLAGlobal.Instance.extract_FromSiteID);
					resExtract.CopyResultData(resExtract);
					Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "FromSiteID", CLAGlobal.Instance.extract_FromSiteID, true, "");
					ObjectDataSetCur_Obj.ProcessData_Obj.ResGroups.Default.AddResultSection(resExtract);
					// Codes written to Nx2Tc.Res: 31 when the item has no revisions or none whose
					// trimmed RevId equals the row's Revision, 41 when the expected dataset is
					// missing, otherwise OK or a warning. A failed extraction is only printed and
					// left to the added extraction section.
					if (resExtract.ResOk)
					{
						Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "ItemRev Found", tcData.ItemRevInfos.Count, true, "");
						if (tcData.ItemRevInfos.Count > 0)
						{

							foreach (ItemRev_Info_cls tcitemRevInfo in tcData.ItemRevInfos)
							{
								Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "ItemRevName", tcitemRevInfo.ItemRevName, true, "");
								Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "ItemRevID", tcitemRevInfo.ItemRevID, true, "");
								Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "RevID", tcitemRevInfo.RevId, true, "");
							}

							ItemRev_Info_cls itemRevInfo = new ItemRev_Info_cls();
							try
							{
								// An exception in this lookup, such as a null RevId, is caught;
								// itemRevInfo then keeps the empty instance created above instead
								// of null.
								itemRevInfo = tcData.ItemRevInfos.FirstOrDefault(x => x.RevId.Trim() == mappingData.Revision.Trim());
							}
							catch (Exception)
							{

							}


							if (itemRevInfo != null)
							{

								foreach (Dataset_Info_cls datasetInfo in itemRevInfo.DatasetInfos)
								{
									Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "datasetname", datasetInfo.DatasetName, true, "");
									Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "datasetType", datasetInfo.DatasetType, true, "");
									Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "creationDate", datasetInfo.DatasetCreationDate, true, "");
								}
								// Rows with ref_prt expect a dataset named ItemID + "-dwg"; other
								// rows expect ItemID + "-" + Revision, e.g. ItemID 4711 and
								// Revision B give "4711-B".
								if (Operators.CompareString(mappingData.ref_prt, "", false) != 0)
								{
									Dataset_Info_cls datasetdata = itemRevInfo.DatasetInfos.FirstOrDefault(x => x.DatasetName == tcItemRevName + "-dwg");
									if (datasetdata == null)
									{
										string tcdataset = tcItemRevName + "-dwg";

										Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "Dataset not found", tcdataset, true, "");
										ResultSec_cls resultSec = ObjectDataSetCur_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNxImp);
										resultSec.ResCode = "41";
										resultSec.ResMsg = "Dataset not found in TC.DB";
									}
									else
									{
										if (CLAs_Obj.TCOverwriteCheck_ON)
										{
											try
											{
												// Compares two dates. The first is the date of the
												// dataset named ItemID-Revision, under revision
												// ItemID/Revision, as saved in tcObjects before the
												// import. The second is the date of the "-dwg"
												// dataset read just now. An earlier saved date gives
												// OK; an equal or later one gives the LUpDate
												// warning. Any exception in the chained lookups,
												// such as a missing key, counts as OK.
												if (DateTime.Compare(tcObjects[tcItemRevName].ItemRevInfos.FirstOrDefault(x => x.ItemID == tcItemRevName + "/" + mappingData.Revision).DatasetInfos.FirstOrDefault(y => y.DatasetName == tcItemRevName + "-" + mappingData.Revision).DatasetLastModDate, datasetdata.DatasetLastModDate) < 0)
												{
													ResultSec_cls resultSec = ObjectDataSetCur_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNxImp);
													resultSec.SetDefaultOk();
												}
												else
												{
													ResultSec_cls resultSec = ObjectDataSetCur_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNxImp);
													resultSec.ResHasWRN = true;
													resultSec.ResMsg = $"LUpDate:WRN";
												}
											}
											catch (Exception ex)
											{
												ResultSec_cls resultSec = ObjectDataSetCur_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNxImp);
												resultSec.SetDefaultOk();
											}
										}
										else
										{
											ResultSec_cls resultSec = ObjectDataSetCur_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNxImp);
											resultSec.SetDefaultOk();
										}
									}


								}
								else
								{
									Dataset_Info_cls datasetdata = itemRevInfo.DatasetInfos.FirstOrDefault(x => x.DatasetName == tcItemRevName + "-" + mappingData.Revision);
									if (datasetdata == null)
									{
										string tcdataset = tcItemRevName + "-" + mappingData.Revision;

										Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "Dataset not found", tcdataset, true, "");
										ResultSec_cls resultSec = ObjectDataSetCur_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNxImp);
										resultSec.ResCode = "41";
										resultSec.ResMsg = "Dataset not found in TC.DB";
									}
									else
									{
										ResultSec_cls resultSec = ObjectDataSetCur_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNxImp);
										resultSec.SetDefaultOk();
									}
								}

							}
							else
							{
								Tools.PrintLine(Tools.PrintType_enum.Verbose, '-', "");
								string obje = tcItemRevName + "/" + mappingData.Revision;
								Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "ItemRev not found in TCDB", obje, true, "");
								ResultSec_cls resultSec = ObjectDataSetCur_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNxImp);
								resultSec.ResCode = "31";
								resultSec.ResMsg = "ItemRev not found in TC.DB";
							}
						}
						else
						{
							Tools.PrintLine(Tools.PrintType_enum.Verbose, '-', "");
							string obje = tcItemRevName + "/" + mappingData.Revision;
							Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "ItemRev not found", obje, true, "");

							ResultSec_cls resultSec = ObjectDataSetCur_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNxImp);
							resultSec.ResCode = "31";
							resultSec.ResMsg = "ItemRev not found in TC.DB";
						}



					}
					else
					{
						Tools.PrintLine(Tools.PrintType_enum.Verbose, '-', "");
						Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "Extract Error:", resExtract.ResMsg, true, "");
					}
					// Each object links to the same CMDJobLog.txt in the job temp folder.
					ObjectDataSetCur_Obj.ProcessData_Obj.ProcessResultLink = Tools.JobLog_lnkGen(CmdJobLogGet(CLAs_Obj.JobTemp_DP));
				}

			}
			//return_r enthält successcode und ResultGroup ist bereits in der CLAGlobal impliziert
			return_r = CLAGlobal.Instance.JobData2Result_Write();
			return return_r;
		}


		/// <summary>
		/// Wraps NxToTcExecute in start and end banners naming the clone log; it is public but
		/// relies on Run having set the log path and the mapping state.
		/// </summary>
		public void RunForObjects()
		{
			Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "", true, "");
			Tools.PrintMsg(Tools.PrintType_enum.DoPrint, $"############# Start Nx to TC for [{NxToTc_CloneLog_forJob_DPNE}] #############", true, "");

			NxToTcExecute();

			Tools.PrintMsg(Tools.PrintType_enum.DoPrint, $"############# End Nx to TC for [{NxToTc_CloneLog_forJob_DPNE}]   #############", true, "");
		}


		//Erstellt Ordner für Jobdaten und gibt den Pfad als String zurück.
		private string JobTempForObj_DPGet(ref ObjectData_cls ObjectDataSetCur_Obj_p)
		{
			// The folder name is the object's file name without extension, with forbidden
			// characters replaced by "_"; a failed create is only printed, and the path is still
			// returned.
			string tempDir_DP = Path.Combine(CLAs_Obj.JobTemp_DP, FileNameRemoveForbiddenChars(string.Format("{0}", ParsePath_N(ObjectDataSetCur_Obj_p.ObjectFs_NE)), "_"));

			try
			{
				Directory.CreateDirectory(tempDir_DP);
			}
			catch (Exception exp)
			{
				Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, $"Error on creating directory: {tempDir_DP}", true, "");
				Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, exp.Message, true, "");
			}

			return tempDir_DP;
		}


		//Setzt die TMP Umgebungsvariablen
		private void NxTcTempVariablesSet(string tempDir_DP_p)
		{
			// Points the OS, Tc and Nx temp settings at one folder; NxToTcExecute passes the job
			// temp folder just before it starts the shell program.
			GlobalTools_OS.OS_TMP_DIR_SET(tempDir_DP_p);
			GlobalTools_TC.TC_TMP_DIR_SET(tempDir_DP_p);
			GlobalTools_NX.NX_DIR_SET(tempDir_DP_p, "");
		}



		/// <summary>
		/// Starts an in-memory list of lines holding the header and default parameters;
		/// CreateLogFilePartInformation appends part sections, and Run writes the file once.
		/// </summary>
		private JF_FileProcessing_cls CreateLogFile()
		{
			JF_FileProcessing_cls logfile = new JF_FileProcessing_cls("");
			CreateLogFileDefaultParamters(ref logfile);
			return logfile;
		}

		private void CreateLogFileDefaultParamters(ref JF_FileProcessing_cls logfile_p)
		{
			logfile_p.ListOfString_AddString($"===============================================");
			logfile_p.ListOfString_AddString($"      TEAMCENTER INTEGRATION IMPORT LOG");
			logfile_p.ListOfString_AddString($"         Date - {DateTime.Now}");
			logfile_p.ListOfString_AddString($"===============================================");
			logfile_p.ListOfString_AddString($"");
			logfile_p.ListOfString_AddString($"-----------------------------------------------");
			logfile_p.ListOfString_AddString($"Default Parameters");
			logfile_p.ListOfString_AddString($"-----------------------------------------------");
			logfile_p.ListOfString_AddString($"&LOG Operation_Type: IMPORT_OPERATION");
			// The cloning action follows TCOverwriteCheck_ON: OVERWRITE when set, USE_EXISTING
			// otherwise, which is also the switch for the date comparison made after import.
			if (CLAs_Obj.TCOverwriteCheck_ON)
			{
				logfile_p.ListOfString_AddString($"&LOG Default_Cloning_Action: OVERWRITE");
			}
			else
			{
				logfile_p.ListOfString_AddString($"&LOG Default_Cloning_Action: USE_EXISTING");
			}

			logfile_p.ListOfString_AddString($"&LOG Default_Naming_Technique: USER_NAME");
			// The destination folder is resolved each time it is written, so a #DateNow=...#
			// pattern takes the current time at each line.
			logfile_p.ListOfString_AddString($"&LOG Default_Container: \"{createDestFolderName()}\"");
			logfile_p.ListOfString_AddString($"&LOG Default_Part_Type: {CLAs_Obj.TC_PartType}");
			logfile_p.ListOfString_AddString($"&LOG Default_Part_Name: \"\"");
			logfile_p.ListOfString_AddString($"&LOG Default_Part_Description: \"\"");
			logfile_p.ListOfString_AddString($"&LOG Default_Associated_Files_Directory: \"\"");
			logfile_p.ListOfString_AddString($"&LOG Default_DB_Owner: {CLAs_Obj.TC_DB_Owner} {CLAs_Obj.TC_DB_Group}");
			logfile_p.ListOfString_AddString($"&LOG Default_Validation_Mode: OFF");
			logfile_p.ListOfString_AddString($"&LOG");
		}

		/// <summary>
		/// Appends the clone-log section for one object and for each of its not-yet-logged
		/// components, updating the object's Src.MetaData section and clearing
		/// MetaDataOfAllCompFound on any missing component row. The object's own section is skipped
		/// when FileIsAlreadyInLog is true, but component sections are written either way.
		/// </summary>
		private void CreateLogFilePartInformation(ObjectData_cls ObjectPart_p, List<string> NXPartWithComps, ref JF_FileProcessing_cls logfile_p, bool FileIsAlreadyInLog, UG_Import_cls MetaData_p)
		{
			UG_Import_cls metaData = MetaData_p;
			if (FileIsAlreadyInLog == false)
			{
				// Every component is checked first. Each check overwrites the same Src.MetaData
				// section, so its final code reflects the last component, while the flag stays
				// cleared after any miss.
				if (NXPartWithComps.Count > 0)
				{
					foreach (var item in NXPartWithComps)
					{
						if (MappingList.FirstOrDefault(x => x.Filename.ToLower() == ParsePath_NE(item).ToLower()) != null)
						{
							Tools.PrintMsg(Tools.PrintType_enum.Verbose, $"{item}: Result: OK", true, "");
							ResultSec_cls resultSec = ObjectPart_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecMetaData);
							resultSec.SetDefaultOk();
						}
						else
						{

							Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, $"{ParsePath_NE(item)}: " + " Metadata not found", true, "");
							ResultSec_cls resultSec = ObjectPart_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecMetaData);
							resultSec.ResCode = "015";
							resultSec.ResMsg = "NF";
							MetaDataOfAllCompFound = false;
						}
					}



					logfile_p.ListOfString_AddString("-----------------------------------------------");
					logfile_p.ListOfString_AddString($"     {ParsePath_N(ObjectPart_p.ObjectFs_DPNE)} Specific Information");
					logfile_p.ListOfString_AddString("-----------------------------------------------");
					logfile_p.ListOfString_AddString($"&LOG");
					// An object with components is written as TOP_ASSEMBLY; one without is written
					// as a plain Part further below.
					logfile_p.ListOfString_AddString($"&LOG TOP_ASSEMBLY Part: \"{ObjectPart_p.ObjectFs_DPNE}\"");
					logfile_p.ListOfString_AddString($"&LOG Cloning_Action: DEFAULT_DISP");
					// A source file containing ".drw" is cloned under the referenced row: a ref
					// row with ItemID 4711 and Revision B gives Clone_Name
					// @DB/4711/B/specification/4711-dwg. Part_Type still comes from this row's
					// ItemType.
					if (metaData.SourceCADFile.Contains(".drw"))
					{
						UG_Import_cls refData = MappingList.FirstOrDefault(x => x.Filename.ToLower().Trim() == metaData.ref_prt.ToLower().Trim());
						logfile_p.ListOfString_AddString($"&LOG Naming_Technique: USER_NAME Clone_Name: @DB/{refData.ItemID}/{refData.Revision}/specification/{refData.ItemID}-dwg");
						logfile_p.ListOfString_AddString($"&LOG Container: \"{createDestFolderName()}\"");
						logfile_p.ListOfString_AddString($"&LOG Part_Type: \"{generateType(metaData.ItemType)}\"");
						logfile_p.ListOfString_AddString($"&LOG Part_Name: {refData.ItemID}");
					}
					else
					{
						logfile_p.ListOfString_AddString($"&LOG Naming_Technique: USER_NAME Clone_Name: @DB/{metaData.ItemID}/{metaData.Revision}");
						logfile_p.ListOfString_AddString($"&LOG Container: \"{createDestFolderName()}\"");
						logfile_p.ListOfString_AddString($"&LOG Part_Type: \"{generateType(metaData.ItemType)}\"");
						logfile_p.ListOfString_AddString($"&LOG Part_Name: {metaData.ItemID}");
					}

					logfile_p.ListOfString_AddString($"&LOG Part_Description: \"\"");
					logfile_p.ListOfString_AddString($"&LOG DB_Owner: {metaData.Owner} {metaData.Group}");

					logfile_p.ListOfString_AddString($"&LOG");
				}
				else
				{
					// With no components the object's section is marked OK and written as a single
					// plain Part entry.
					Tools.PrintMsg(Tools.PrintType_enum.DoPrintOK, $"{metaData.Filename}: Result: OK", true, "");
					ResultSec_cls resultSec = ObjectPart_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecMetaData);
					resultSec.SetDefaultOk();
					logfile_p.ListOfString_AddString("-----------------------------------------------");
					logfile_p.ListOfString_AddString($"     {ParsePath_N(ObjectPart_p.ObjectFs_DPNE)} Specific Information");
					logfile_p.ListOfString_AddString("-----------------------------------------------");
					logfile_p.ListOfString_AddString($"&LOG");
					logfile_p.ListOfString_AddString($"&LOG Part: \"{ObjectPart_p.ObjectFs_DPNE}\"");
					logfile_p.ListOfString_AddString($"&LOG Cloning_Action: DEFAULT_DISP");
					logfile_p.ListOfString_AddString($"&LOG Naming_Technique: USER_NAME Clone_Name: @DB/{metaData.ItemID}/{metaData.Revision}");
					logfile_p.ListOfString_AddString($"&LOG Container: \"{createDestFolderName()}\"");
					logfile_p.ListOfString_AddString($"&LOG Part_Type: \"{generateType(metaData.ItemType)}\"");
					logfile_p.ListOfString_AddString($"&LOG Part_Name: {metaData.ItemID}");
					logfile_p.ListOfString_AddString($"&LOG Part_Description: \"\"");
					logfile_p.ListOfString_AddString($"&LOG DB_Owner: {metaData.Owner} {metaData.Group}");
					logfile_p.ListOfString_AddString($"&LOG");


				}
			}

			// Component sections follow the object's own. The loop stops at the first component
			// without a row, so later components are neither checked nor written here.
			if (NXPartWithComps.Count > 0)
			{

				foreach (var item in NXPartWithComps)
				{
					UG_Import_cls metaDataComp = new UG_Import_cls();
					metaDataComp = MappingList.FirstOrDefault(x => x.Filename.ToLower() == ParsePath_NE(item).ToLower());
					if(metaDataComp != null)
					{
						Tools.PrintMsg(Tools.PrintType_enum.Verbose, $"{item}: Result: OK", true, "");
						ResultSec_cls resultSec = ObjectPart_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecMetaData);
						resultSec.SetDefaultOk();
						logfile_p.ListOfString_AddString("-----------------------------------------------");
						logfile_p.ListOfString_AddString($"     {metaDataComp.Filename} Specific Information");
						logfile_p.ListOfString_AddString("-----------------------------------------------");
						logfile_p.ListOfString_AddString($"&LOG");
						logfile_p.ListOfString_AddString($"&LOG Part: \"{item}\"");
						logfile_p.ListOfString_AddString($"&LOG Cloning_Action: DEFAULT_DISP");
						logfile_p.ListOfString_AddString($"&LOG Naming_Technique: USER_NAME Clone_Name: @DB/{metaDataComp.ItemID}/{metaDataComp.Revision}");
						logfile_p.ListOfString_AddString($"&LOG Container: \"{createDestFolderName()}\"");
						logfile_p.ListOfString_AddString($"&LOG Part_Type: \"{generateType(metaDataComp.ItemType)}\"");
						logfile_p.ListOfString_AddString($"&LOG Part_Name: {metaDataComp.ItemID}");
						logfile_p.ListOfString_AddString($"&LOG Part_Description: \"\"");
						logfile_p.ListOfString_AddString($"&LOG DB_Owner: {metaDataComp.Owner} {metaDataComp.Group}");

						logfile_p.ListOfString_AddString($"&LOG");
					}
					else
					{
						Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, $"{ParsePath_NE(item)}: " + " Metadata not found", true, "");
						ResultSec_cls resultSec = ObjectPart_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecMetaData);
						resultSec.ResCode = "015";
						resultSec.ResMsg = "NF";
						MetaDataOfAllCompFound = false;
						break;
					}
				}

			}
		}



		//Start nx2tc und relevante clas Datei erzeugt.
		private void NxToTcExecute()
		{
			// With any row missing, every object gets code 12 and no shell program is started.
			if (MetaDataOfAllCompFound == false)
			{
				foreach (var item in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
				{
					ResultSec_cls resultSec = item.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecMetaData);
					resultSec.ResCode = "12";
					resultSec.ResMsg = "MetaDataNotFound";
				}
			}
			else
			{
				string jobTempDir_DP_l = CLAs_Obj.JobTemp_DP;

				Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "NX", "to TC", true, "");
				Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "via", ParsePath_NE(CLAs_Obj.ShellExecProg_DPNE), true, "");
				Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "with", ParsePath_NE(NxToTc_CloneLog_forJob_DPNE), true, "");

				// Single quotes are trimmed from both ends of the configured arguments, and the
				// flags are appended with no separator, so the configured text needs its own
				// trailing space. The u, p and g values are escaped and quoted; the log path is
				// quoted but not escaped.
				string ShellExecArg = CLAs_Obj.ShellExecArguments.Trim('\'');
				ShellExecArg = ShellExecArg + $"-u=\"{ShellArgEscape(CLAGlobal.Instance.u)}\" -p=\"{ShellArgEscape(CLAGlobal.Instance.p)}\" -g=\"{ShellArgEscape(CLAGlobal.Instance.g)}\" -l=\"{NxToTc_CloneLog_forJob_DPNE}\"";





				string processOutput = "";
				string processErrorOutput = "";
				bool shellExecFlag_l = false;

				// The limit is set in minutes and passed as whole milliseconds, e.g. 30 minutes
				// gives 1,800,000; values above about 35,791 minutes do not fit the int.
				TimeSpan ProcessMaxOutputDuration_l = TimeSpan.FromMinutes(CLAs_Obj.ShellExecMaxDuration_min);

				//Die Logdateien.
				string jobLog = CmdJobLogGet(jobTempDir_DP_l);
				string jobErrLog = CmdErrorOutputLogGet(jobTempDir_DP_l);
				//Die Logdateien erzeugt und die überwachung beginnt.
				JF_Return_cls exeResult = new JF_Return_cls();

				try
				{
					NxTcTempVariablesSet(jobTempDir_DP_l);
					// In test mode, or with LogFileHasErr set, the program is skipped and only
					// objects whose Src.MetaData message is still empty get code 12; exeResult
					// stays the fresh instance that is checked below.
					if (CLAGlobal.Instance.Test | LogFileHasErr)
					{
						foreach (ObjectData_cls ObjectDataSetCur_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
						{
							if (Operators.CompareString(ObjectDataSetCur_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecMetaData).ResMsg, "", false) == 0)
							{
								ResultSec_cls resultSec = ObjectDataSetCur_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecMetaData);
								resultSec.ResCode = "12";
								resultSec.ResMsg = "Furter ERR";
							}
						}
					}
					else
					{
						exeResult = Tools.ShellExecute("Nx to Tc import", CLAs_Obj.ShellExecProg_DPNE, ShellExecArg, ref shellExecFlag_l, ref processOutput, ref processErrorOutput, ( int )Math.Round(Math.Floor(ProcessMaxOutputDuration_l.TotalMilliseconds)));
					}
					// The shell result is applied to every object's Nx2Tc.Imp section alike, since
					// one run imports the whole job.
					if (!exeResult.ResultIsEverythingOk)
					{
						foreach (ObjectData_cls ObjectDataSetCur_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
						{
							ResultSec_cls resultSec = ObjectDataSetCur_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNx2Tc);
							resultSec.ResCode = exeResult.ResultCodeAsString;
							resultSec.ResMsg = "ERR";
							resultSec.ResMsgExtendet.Append(exeResult.ErrMsg);
						}

					}
					else
					{
						foreach (ObjectData_cls ObjectDataSetCur_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
						{
							ResultSec_cls resultSec = ObjectDataSetCur_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNx2Tc);
							resultSec.SetDefaultOk();
						}

					}

				}
				catch (Exception exp)
				{
					// An exception while setting temp variables or running the program marks every
					// object with code 08; the output logs are still written below.
					foreach (ObjectData_cls ObjectDataSetCur_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
					{
						ResultSec_cls resultSec = ObjectDataSetCur_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNx2Tc);
						resultSec.ResCode = "08";
						resultSec.ResMsg = "ProcFail";
						resultSec.ResMsgExtendet.Append("NxToTc_Import process failed");
					}
					exeResult.Ex = exp;
					Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, "EXP NX to TC:", true, "");
					Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, exp.Message, true, "");
				}


				//LogFiles fdesc und errdesc werden geschrieben.

				try
				{
					// Output is appended, so repeated runs in the same job folder add up in
					// CMDJobLog.txt and CMDErrorOutputLog.txt; write failures are only printed.
					File.AppendAllText(jobLog, processOutput);
				}
				catch (Exception exp)
				{
					Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, $"Error on writing file: {jobLog}", true, "");
					Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, exp.Message, true, "");
				}

				try
				{
					File.AppendAllText(jobErrLog, processErrorOutput);
				}
				catch (Exception exp)
				{
					Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, $"Error on writing file: {jobErrLog}", true, "");
					Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, exp.Message, true, "");
				}
				Tools.Pause("After NxToTc_UG_Clone Import");
			}
		}



		/// <summary>
		/// Replaces a #DateNow=format# token with the current time in that .NET format; the token
		/// spans from the first to the last '#' in the whole name. For "Imp_#DateNow=yyyyMMdd#",
		/// the token is "#DateNow=yyyyMMdd#" and the format between '=' and the final '#' is
		/// yyyyMMdd. The result is "Imp_" followed by today's date as eight digits.
		/// </summary>
		private string createDestFolderName()
		{
			string DestFolder = CLAs_Obj.TC_DestFolder;
			if (DestFolder.Contains("#DateNow="))
			{
				int start = DestFolder.IndexOf("#");
				int end = DestFolder.LastIndexOf("#");
				int len = end - start+1;
				//Result --> #DateNow=yyyyMMdd#
				string strDate = DestFolder.Substring(start,len);
				int startDate = strDate.IndexOf("=");
				int endDate = strDate.LastIndexOf("#");
				int lenDate = endDate - startDate;

				//Result --> yyyyMMdd
				string date = strDate.Substring(strDate.IndexOf("=") + 1, lenDate - 1);
				DestFolder = DestFolder.Replace(strDate, DateTime.Now.ToString(date));
			}
			return DestFolder;
		}

		/// <summary>
		/// Maps item type names after trimming and ignoring case: C_Item, V_Item, S_Item and E_Item
		/// each get their own design type, and any other value becomes "Item".
		/// </summary>
		private string generateType(string type)
		{
			string typeL = type.Trim().ToLower();
			if (Operators.CompareString(typeL, "C_Item".ToLower(), false) == 0)
			{
				return "ES4_E_Design";
			}
			else if (Operators.CompareString(typeL, "V_Item".ToLower(), false) == 0)
			{
				return "ES4_N_Design";
			}
			else if (Operators.CompareString(typeL, "S_Item".ToLower(), false) == 0)
			{
				return "ES4_S_Design";
			}
			else if (Operators.CompareString(typeL, "E_Item".ToLower(), false) == 0)
			{
				return "ES4_EL_Design";
			}
			else
			{
				return "Item";
			}


		}


		/// <summary>
		/// Both log paths are fixed names in the given folder, shared by all objects of the job.
		/// </summary>
		private string CmdJobLogGet(string tempDir_DP_p)
		{
			return Path.Combine(tempDir_DP_p, "CMDJobLog.txt");
		}

		private string CmdErrorOutputLogGet(string tempDir_DP_p)
		{
			return Path.Combine(tempDir_DP_p, "CMDErrorOutputLog.txt");
		}

		/// <summary>
		/// Escapes a value for a double-quoted command-line argument. Backslashes before a quote
		/// are doubled and the quote gets a backslash; trailing backslashes are doubled so they
		/// cannot escape the closing quote. E.g. a"b becomes a\"b, and c:\dir\ becomes c:\dir\\.
		/// Null or empty input is returned unchanged.
		/// </summary>
		private static string ShellArgEscape(string value_p)
		{
			if (string.IsNullOrEmpty(value_p))
			{
				return value_p;
			}
			string escaped = Regex.Replace(value_p, @"(\\*)""", "$1$1\\\"");
			return Regex.Replace(escaped, @"(\\+)$", "$1$1");
		}
	}

}
