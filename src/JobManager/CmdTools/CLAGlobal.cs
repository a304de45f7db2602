using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using static VALSALOR.Tools.JF_ToolsFile;
using static VALSALOR.Tools.JF_ToolsString;
using static VALSALOR.Tools.JF_Tools_OS;
using Unity;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using JobManager.CmdTools;
using JobManager.CmdTools.Contracts;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.DomainModel;

namespace JobManager.CmdTools
{
	public class CLAGlobal : VALSALOR.Tools.CLA.CLA_Base_cls, ICLAGlobal
	{
		#region "cls Para API"
		// Variables that hold property values
		private bool _Verbose;
		private bool _TEST;
		private bool _Help;
		private bool _Pause;
		private bool _PauseOnEnd;


		private string _InFile1;
		private string _InFile2;
		private string _LogFile;
		private string _MsgLog_DPNE;
		private string _ReturnResultCmdFile;
		private string _JobResultsGenericV1File;
		private string _ObjectFile;

		private string _Action;
		private string _SubAction;

		private string JobRoot_DP_lp;
		private string LogRoot_DP_lp;

		private string BOMs_eXtract_IrData_Root_DP_lp;
		private string NamedRefsExtractDir_DP_lp;
		private string _TcData_eXtract_DP;
		private string _BOMCompairForProcess;
		private string _BOMCompairBOMRefFindMethode;
		private string _BOMCompairDoCompairOCN;
		private string JobTemp_DP_lp = "";

		private string _SubActionSettingsXML_lp = "";

		private JobDataObjectsPackage_cls _JobData1ToProcess_lp;
		private JobDataObjectsPackage_cls _JobData2Result_lp;
		private JobDataObjectsPackage_cls _JobData3ResultTemp_lp;
		private JobData4PostAction_cls _JobData4PostAction_lp;
		private string _JobParaInfoForProcessCMDLine; //StrPara(-JobParaInfoForProcessCMDLine)
		private string _JobParaInfo; //StrPara(-JobParaInfo)
		private string _u;
		private string _p;
		private string _g;
		private string _pf;
		private int _ShellMaxDurationSEC;

		private string ShellExecProg_DPNE_lp;
		private string _ShellExecArguments;
		private bool _HashCodeGenOFF;
		private string _extract_FromSiteID;
		private string _CustomBOMImpreciseSQLFILE;
		private List<System.Data.Common.DbParameter> _CustomBOMImpreciseSQLParameters;
		private bool _JobData1ToProcessDoPrint;
		private bool _JobData2ResultsDoPrint;
		private bool _JobParaDoPrint;
		private string _Title;


		private string CB_Setting_DPNE_lp;
		private string CBConfigXml_lp;
		private string _CBPara_result;

		private string _JM_Setting_DPNE;
		private string _JobMgr_Setting_UNIX_DPNE;

		private string _SQLConnectionString;

		private string _JobMgrDataOrg_Root_DP;
		private string _JobMgrDataOrg_Root_Backup_DP;

		private string _JobMgrDataOrg_Root_CGMStoreCustom_DP;
		private string _JobMgrDataOrg_BaseNameSchema;
		private IntegrationType_enum _JobMgrDataOrg_FileNameSchema;
		private string _ResultClassification_DPNE;
		private string _ResultClassificationGlobal_DPNE;
		private string _ResultClassificationCustom_DPNE;

		private string _TcSQL_DP;

		public CLAGlobal(JobManager.CmdTools.DomainModel.CommandLineArguments CLAs_p)
		{
			object thisObj_lp = this;
			hasAnyValideArguments = VALSALOR.Tools.CLA.Tools.ApplCLAs_Parse(CLAs_p, ref thisObj_lp);
		}

		public static ICLAGlobal Instance
		{
			get { return VALSALOR.Tools.JF_Unity.GetUnityContainer().Resolve<ICLAGlobal>(new Unity.Resolution.ParameterOverride("", "")); }
		}

		public string Transmitted_CLAs
		{
			get
			{
				// Builts Message
				StringBuilder transmittedCLAsResult = new StringBuilder("CommandLineArgs transmitted:");
				if (Pause)
				{
					transmittedCLAsResult.AppendLine(" -Pause=[" + Pause.ToString() + "]");
				}

				if (Help)
				{
					transmittedCLAsResult.AppendLine(" -Help=[" + Help.ToString() + "]");
				}

				if (Verbose)
				{
					transmittedCLAsResult.AppendLine(" -Verbose=[" + Verbose.ToString() + "]");
				}

				if (Test)
				{
					transmittedCLAsResult.AppendLine(" -Test=[" + Test.ToString() + "]");
				}

				return transmittedCLAsResult.ToString();
			}
		}
		#region "phMgrXO_Para_01A_Manuell"
		#region "fixParaN1"
		#region "LogParameter"
		[VALSALOR.Tools.CLA.Tools.ParamAttribute(false, "", "enables print verbose information to command window.")]
		public bool Verbose
		{
			get
			{
				return _Verbose;
			}
			set
			{
				_Verbose = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute(false, "", "enables Test mode. (New: 2.1052;12.06.2012;A.Dev)\\n#Doc1: Depending on programed actions the software acts in Test Mode.\\n#Doc2: Is normaly used only for development purpose.")]
		public bool Test
		{
			get
			{
				return _TEST;
			}
			set
			{
				_TEST = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute(false, "", "Prints help documenation")]
		public bool Help
		{
			get
			{
				return _Help;
			}
			set
			{
				_Help = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute(false, "", "Waits during prosessing action until user pressing 'any key'.\r\n#Doc1: Use it for debuging purpose.")]
		public bool Pause
		{
			get
			{
				return _Pause;
			}
			set
			{
				_Pause = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute(false, "", "Waits 'ONLY on END' of action until user pressing 'any key'.")]
		public bool PauseOnEnd
		{
			get
			{
				return _PauseOnEnd;
			}
			set
			{
				_PauseOnEnd = value;
			}
		}

		#endregion

		#region "File Paths"
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"%temp%\02_JobInFile1.txt", "full path to InFile1")]
		public string InFile1
		{
			get
			{
				return _InFile1;
			}
			set
			{
				_InFile1 = value;
			}
		}
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"%temp%\03_JobInFile1.txt", "full path to InFile2")]
		public string InFile2
		{
			get
			{
				return _InFile2;
			}
			set
			{
				_InFile2 = value;
			}
		}
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"%temp%\11_ExecutionLog.txt", "full path to logfile")]
		public string LogFile
		{
			get
			{
				return _LogFile;
			}
			set
			{
				_LogFile = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"%temp%\12_MsgLog.txt", "full path to MsgLogfile\r\n#Doc: If this paramter is given then all messages printed by JC.CmdTools is appended to the given Message Log file.")]
		public string MsgLog_DPNE
		{
			get
			{
				return _MsgLog_DPNE;
			}
			set
			{
				_MsgLog_DPNE = value;
			}
		}

		bool _MsgLogUse_Init = false;
		string _MsgLogUse_DPNE;
		string _LogRoot_DP;
		public string MsgLogUse_DPNE
		{
			get
			{
				if (_MsgLogUse_Init == false)
				{
					_MsgLogUse_DPNE = MsgLog_DPNE;
					_LogRoot_DP = LogRoot_DP;
					_MsgLogUse_Init = true;
				}
				if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(_MsgLogUse_DPNE, "", false) == 0 | Microsoft.VisualBasic.CompilerServices.Operators.CompareString(_LogRoot_DP, LogRoot_DP, false) != 0)
				{
					string DirOfNewFile_DP_lp = "";
					string Old_MsgLogUse_DPNE_lp = "";
					if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(LogRoot_DP, "", false) != 0)
					{
						Old_MsgLogUse_DPNE_lp = _MsgLogUse_DPNE;
						DirOfNewFile_DP_lp = LogRoot_DP;
						_LogRoot_DP = LogRoot_DP;
					}
					else if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(JobRoot_DP, "", false) != 0)
					{
						DirOfNewFile_DP_lp = Path.Combine(JobRoot_DP, _MsgLogUse_DPNE);
					}
					else
					{
						DirOfNewFile_DP_lp = Path.Combine(Path.GetTempPath(), _MsgLogUse_DPNE);
					}

					_MsgLogUse_DPNE = File_DPN_GetNextNumIn_DP(DirOfNewFile_DP_lp, "zzJCTMsg", "*.txt", "00");

					if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Action, "", false) != 0)
					{
						_MsgLogUse_DPNE = _MsgLogUse_DPNE + string.Format("_{0}", Action);
					}

					if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(SubAction, "", false) != 0)
					{
						_MsgLogUse_DPNE = _MsgLogUse_DPNE + string.Format("_{0}", SubAction);
					}

					_MsgLogUse_DPNE = _MsgLogUse_DPNE + ".txt";

					if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Old_MsgLogUse_DPNE_lp, "", false) != 0) // i've allredy a logfile name given!
					{
						try
						{
							// I've already a name logfile name here so try to use it to
							// but only if the file is not existing allredy.
							if (!File.Exists(_MsgLogUse_DPNE))
							{
								// If existing logfile then Rename OldFile to NewFile
								if (File.Exists(Old_MsgLogUse_DPNE_lp))
								{
									File.Move(Old_MsgLogUse_DPNE_lp, _MsgLogUse_DPNE);
								}
							} // Else!! Don't change a logfile!!
						}
						catch (Exception)
						{
						}
					}
				}
				return _MsgLogUse_DPNE;
			}
		}
		#endregion
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"%temp%\10_ReturnResult.cmd", "full path to return result cmd files")]
		public string ReturnResultCmdFile
		{
			get
			{
				return _ReturnResultCmdFile;
			}
			set
			{
				_ReturnResultCmdFile = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"""%temp%\11_GenericJobResultsV1.Log""", "full path to JobResultsGenericV1File file\r\n#Doc: JobServer is importing results if file ends with:_GenericJobResultsV1.Log")]
		public string JobResultsGenericV1File
		{
			get
			{
				return _JobResultsGenericV1File;
			}
			set
			{
				_JobResultsGenericV1File = value;
			}
		}

		//Catia/NX Action: (New: 2.912;29.11.2011)
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"%temp%\01_JobObjectFiles.txt", @"full path to ObjectFile.\nThis file contais List of Objects to process")]
		public string ObjectFile
		{
			get
			{
				return _ObjectFile;
			}
			set
			{
				_ObjectFile = value;
			}
		}
		#endregion
		#endregion
		#region "phMgrXO_Para_01B_Auto"
		#region "ActionParameter"
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "#ActionName#", "defines Action to excute.")]
		public string Action
		{
			get
			{
				return _Action;
			}
			set
			{
				_Action = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "#SubActionName#", "defines SubAction of Action to excute.")]
		public string SubAction
		{
			get
			{
				return _SubAction;
			}
			set
			{
				_SubAction = value;
			}
		}
		#endregion
		#region "PLM-JobParameter"
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"C:\tmp\JobClient\PLM_Process_01001_Custom", @"Job Root Dir (New: 2.941;25.01.2012;A.Dev)
Env:JobRoot_DP (Prio1) + JobMgr_JobRoot_DP (Prio2)", "Job Root dir")]
		public string JobRoot_DP
		{
			get
			{

				// Load with values from windows environment
				if (string.IsNullOrEmpty(JobRoot_DP_lp))
				{
					string Test_lp = Environment.GetEnvironmentVariable("JobRoot_DP");
					if (string.IsNullOrEmpty(Test_lp))
						Test_lp = Environment.GetEnvironmentVariable("JobMgr_JobRoot_DP");
					if (!string.IsNullOrEmpty(Test_lp))
						JobRoot_DP_lp = Test_lp;
				}
				return JobRoot_DP_lp;
			}
			set
			{
				//00long paras, Define JobRoot_DP, Job Root DIR
				JobRoot_DP_lp = value;
				// Save in windows environment
				Environment.SetEnvironmentVariable("JobRoot_DP", JobRoot_DP_lp, EnvironmentVariableTarget.Process);
				Environment.SetEnvironmentVariable("JobMgr_JobRoot_DP", JobRoot_DP_lp, EnvironmentVariableTarget.Process);
			}
		}

		public string JobRoot_startUp_DP
		{
			get
			{
				return Path.Combine(JobRoot_DP, "startup");
			}
		}
		public string JobRoot_Resources_DP
		{
			get
			{
				return Path.Combine(JobRoot_DP, "Resources"); ;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"C:\temp\Job1\01-LogFiles", "Defines where to put the JobLog files of current job (#New: 3.1434;22.10.2017;A.Dev)", "LogRoot dir")]
		public string LogRoot_DP
		{
			get
			{
				return LogRoot_DP_lp;
			}
			set
			{
				LogRoot_DP_lp = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"#JobRoot_DP#\02-TCExtractedData", @"Dir to place eXtracted BOM IrData in the Job (New: 2.1210;12.11.2014;A.Dev)
#Doc:3.1456;08.03.2018;A.Dev default value '#JobRoot_DP#\JobData_20_CMM' removed", "BOMData eXtract dir")]
		public string BOMs_eXtract_IrData_Root_DP
		{
			get
			{
				string result_lp;

				if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(BOMs_eXtract_IrData_Root_DP_lp, "", false) == 0)
				{
					result_lp = TcData_eXtract_DP;
				}
				else
				{
					result_lp = BOMs_eXtract_IrData_Root_DP_lp;
				}
				return result_lp;
			}
			set
			{
				BOMs_eXtract_IrData_Root_DP_lp = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"#JobRoot_DP#\JobTemp\NamedRefs", "defines directory where named reference data should be extracted to")]
		public string NamedRefsExtractDir_DP
		{
			get
			{
				string result_lp;

				if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(NamedRefsExtractDir_DP_lp, "", false) == 0)
				{
					result_lp = TcData_eXtract_DP;
				}
				else
				{
					result_lp = NamedRefsExtractDir_DP_lp;
				}
				return result_lp;
			}
			set
			{
				NamedRefsExtractDir_DP_lp = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"#JobRoot_DP#\JobTemp\TcData", "defines directory to eXtracted TCData like BOMData Namedref.. (#New: 3.1456;08.03.2018;A.Dev)", "TcData eXtract dir")]
		public string TcData_eXtract_DP
		{
			get
			{
				return _TcData_eXtract_DP;
			}
			set
			{
				_TcData_eXtract_DP = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("P1_TcSiteCons", "P1_TcSiteCons,P2_CMM", @"Defines BOMCompair Process type
#New: 3.1412;20.06.2017;A.Dev")]
		public string BOMCompairForProcess
		{
			get
			{
				return _BOMCompairForProcess; //StrPara(-BOMCompairForProcess)
			}
			set
			{
				_BOMCompairForProcess = value;
			}
		}
		public BOMCompairForProcess_Enum BOMCompairForProcess_Enum
		{
			get
			{
				try
				{
					return (BOMCompairForProcess_Enum)System.Enum.Parse(typeof(BOMCompairForProcess_Enum), BOMCompairForProcess);
				}
				catch (Exception ex)
				{
					return BOMCompairForProcess_Enum.P1_TcSiteCons;
				}
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "M1_byBOMPuid,M2_byBOMData,M3_byAutomation", @"Defines for BOMCompair BOMLine-RefFind methode
 M1_byBOMPuid    = sets to find ref BOMLines via BOMPuid
 M2_byBOMData    = sets to find ref BOMLines via BOMData ir_puid and pseq + order number
 M3_byAutomation = sets to find first like 'M1_byBOMPuid' if nf. then via 'M2_byBOMData' [Default]
#LUp: 3.1460;29.03.2018;A.Dev/B.Dev", "50.1 BOM-Line reference find methode")]
		public string BOMCompairBOMRefFindMethode
		{
			get
			{
				return _BOMCompairBOMRefFindMethode; //StrPara(-BOMCompairBOMRefFindMethode)
			}
			set
			{
				_BOMCompairBOMRefFindMethode = value;
			}
		}
		public BOMCompairBOMRefFindMethode_Enum BOMCompairBOMRefFindMethode_Enum
		{
			get
			{
				// If we expliceitly sett BOMCompairBOMRefFindMethode then we use it as 1st!
				if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(BOMCompairBOMRefFindMethode, "", false) != 0)
				{
					try
					{
						return (BOMCompairBOMRefFindMethode_Enum)System.Enum.Parse(typeof(BOMCompairBOMRefFindMethode_Enum), BOMCompairBOMRefFindMethode);
					}
					catch (Exception ex)
					{
					}
				}
				switch (BOMCompairForProcess_Enum)
				{
					case BOMCompairForProcess_Enum.P1_TcSiteCons:
						return BOMCompairBOMRefFindMethode_Enum.M1_byBOMPuid;
					case BOMCompairForProcess_Enum.P2_CMM:
						return BOMCompairBOMRefFindMethode_Enum.M2_byBOMData;
					default:
						return BOMCompairBOMRefFindMethode_Enum.M3_byAutomation;
				}
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "ON,OFF -or- YES,NO", @"Defines if BOMCompair includes occurrence notes compair
#Hint If value = '' defauls are defined by BOMCompairForProcess_Enum CMM=OFF all other=ON
#New: 3.1405;18.05.2017;A.Dev")]
		public string BOMCompairDoCompairOCN
		{
			get
			{
				return _BOMCompairDoCompairOCN;
			}
			set
			{
				_BOMCompairDoCompairOCN = value;
			}
		}

		public bool BOMCompairDoCompairOCN_do
		{
			get
			{
				bool result_lp;

				if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(BOMCompairDoCompairOCN, "", false) != 0)
				{
					result_lp = Microsoft.VisualBasic.CompilerServices.Operators.CompareString(BOMCompairDoCompairOCN, "ON", false) == 0 | Microsoft.VisualBasic.CompilerServices.Operators.CompareString(BOMCompairDoCompairOCN, "YES", false) == 0;
				}
				else
				{
					switch (BOMCompairForProcess_Enum)
					{
						case BOMCompairForProcess_Enum.P1_TcSiteCons:
							{
								result_lp = true;
								return result_lp;
							}
						case BOMCompairForProcess_Enum.P2_CMM:
							{
								result_lp = false;
								return result_lp;
							}
						default:
							{
								result_lp = true;
								return result_lp;
							}
					}
				}
				return result_lp;
			}

		}

		string JobTemp_DP_ErrMsg_lp = "";
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"C:\tmp\JobClient\plms_RfSp_00060_Custom\JobTemp", "Job Process Root Dir")]
		public string JobTemp_DP
		{
			get
			{

				DirCheckCreate_DP(GitterVarReplace(ref JobTemp_DP_lp), ref JobTemp_DP_ErrMsg_lp);

				return JobTemp_DP_lp;
			}
			set
			{
				JobTemp_DP_lp = value;
			}
		}

		/// <summary>
		/// Additional Ground settings xml with environment vars and other instructions (decided by developer)
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"#JobRoot_DP#\SubActionSettings\SubActionSettings1.xml", "defines action settings xml file (#New: 3.1315;03.05.2017;B.Dev)")]
		public string SubActionSettingsXML
		{
			get
			{
				if (string.IsNullOrEmpty(SubActionSettingsXML_lp))
				{
					return SubActionSettingsXML_lp;
				}

				if (!System.IO.File.Exists(SubActionSettingsXML_lp))
				{
					string testPath = System.IO.Path.Combine(JobRoot_DP, "SubActionSettings", SubActionSettingsXML_lp);
					if (System.IO.File.Exists(testPath))
					{
						SubActionSettingsXML_lp = testPath;
					}
				}

				return SubActionSettingsXML_lp;
			}
			set
			{
				SubActionSettingsXML_lp = value;
			}
		}

		public string SubActionSettingsXML_lp
		{
			get
			{
				return _SubActionSettingsXML_lp;
			}
			set
			{
				_SubActionSettingsXML_lp = value;
			}
		}

		//'PLMS Job Data Xml files (New: 2.1097;04.07.2012)
		public JobDataObjectsPackage_cls JobData1ToProcess
		{
			get
			{
				if (JobData1ToProcess_lp == null)
					JobData1ToProcess_ReadFromXml();
				if (JobData1ToProcess_lp.ObjectDataSet_Obj.Values.Count == 0)
					JobData1ToProcess_ReadFromXml();
				return JobData1ToProcess_lp;
			}
			set
			{
				JobData1ToProcess_lp = value;
			}
		}
		public JobDataObjectsPackage_cls JobData1ToProcess_lp
		{
			get
			{
				return _JobData1ToProcess_lp;
			}
			set
			{
				_JobData1ToProcess_lp = value;
			}
		}
		public void JobData1ToProcess_ReadFromXml()
		{
			JobData1ToProcess_lp = JobDataObjectsPackage_cls.ReadFromXml(JobRoot_DP, JobDataObjectsPackage_cls.JobDataXmlFileType.JobData1ToProcess_xml);
			if (JobData1ToProcess_lp == null)
				JobData1ToProcess_lp = new JobDataObjectsPackage_cls();
		}

		public SiteDef_cls GetSiteDefObjOfJobPackage()
		{
			if (JobData1ToProcess.JobData_Obj != null && !string.IsNullOrEmpty(JobData1ToProcess.JobData_Obj.ProcessOnSiteID))
				return GetSiteDefObj(JobData1ToProcess.JobData_Obj.ProcessOnSiteID);
			else
				return null;
		}
		public SiteDef_cls GetSiteDefObj(string siteId_p)
		{
			if (JobData1ToProcess != null)
			{
				if (JobData1ToProcess.SiteDefs_Obj != null)
				{
					foreach (SiteDef_cls thisSiteDef_lp in JobData1ToProcess.SiteDefs_Obj)
					{
						if (thisSiteDef_lp.SiteID.ToUpper().Equals(siteId_p.ToUpper()))
							return thisSiteDef_lp;
					}
				}
			}
			return null;
		}
		public JobDataObjectsPackage_cls JobData2Result
		{
			get
			{
				if (JobData2Result_lp == null)
					JobData2Result_ReadFromXml();
				return JobData2Result_lp;
			}
			set
			{
				JobData2Result_lp = value;
			}
		}

		public JobDataObjectsPackage_cls JobData2Result_lp
		{
			get
			{
				return _JobData2Result_lp;
			}
			set
			{
				_JobData2Result_lp = value;
			}
		}
		public void JobData2Result_ReadFromXml()
		{
			JobData2Result_lp = JobDataObjectsPackage_cls.ReadFromXml(JobRoot_DP, JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
			if (JobData2Result_lp == null)
				JobData2Result_lp = new JobDataObjectsPackage_cls();
		}
		public VALSALOR.Tools.JF_Return_cls JobData2Result_Write(System.Text.Encoding encoding_p = null)
		{
			return JobData1ToProcess.WriteToXml(JobRoot_DP, JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
		}
		public VALSALOR.Tools.JF_Return_cls JobData2Result_Write(JobDataObjectsPackage_cls JobDataObjectsPackage_p)
		{
			return JobDataObjectsPackage_p.WriteToXml(JobRoot_DP, JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
		}

		public JobDataObjectsPackage_cls JobData3ResultTemp
		{
			get
			{
				if (JobData3ResultTemp_lp == null)
					JobData3ResultTemp_ReadFromXml();
				return JobData3ResultTemp_lp;
			}
			set
			{
				JobData3ResultTemp_lp = value;
			}
		}

		public JobDataObjectsPackage_cls JobData3ResultTemp_lp
		{
			get
			{
				return _JobData3ResultTemp_lp;
			}
			set
			{
				_JobData3ResultTemp_lp = value;
			}
		}
		public void JobData3ResultTemp_ReadFromXml()
		{
			JobData3ResultTemp_lp = JobDataObjectsPackage_cls.ReadFromXml(JobRoot_DP, JobDataObjectsPackage_cls.JobDataXmlFileType.JobData3Temp_xml);
			if (JobData3ResultTemp_lp == null)
				JobData3ResultTemp_lp = JobDataObjectsPackage_cls.ReadFromXml(JobRoot_DP, JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
			if (JobData3ResultTemp_lp == null)
				JobData3ResultTemp_lp = JobDataObjectsPackage_cls.ReadFromXml(JobRoot_DP, JobDataObjectsPackage_cls.JobDataXmlFileType.JobData1ToProcess_xml);
			if (JobData3ResultTemp_lp == null)
				JobData3ResultTemp_lp = new JobDataObjectsPackage_cls();
		}
		public VALSALOR.Tools.JF_Return_cls JobData3ResultTemp_Write(JobDataObjectsPackage_cls JobDataObjectsPackage_p)
		{
			return JobDataObjectsPackage_p.WriteToXml(JobRoot_DP, JobDataObjectsPackage_cls.JobDataXmlFileType.JobData3Temp_xml);
		}

		public JobData4PostAction_cls JobData4PostAction
		{
			get
			{
				if (JobData4PostAction_lp == null)
					JobData4PostAction_ReadFromXml();
				return JobData4PostAction_lp;
			}
			set
			{
				JobData4PostAction_lp = value;
			}
		}

		public JobData4PostAction_cls JobData4PostAction_lp
		{
			get
			{
				return _JobData4PostAction_lp;
			}
			set
			{
				_JobData4PostAction_lp = value;
			}
		}
		public void JobData4PostAction_ReadFromXml()
		{
			JobData4PostAction_lp = JobData4PostAction_cls.ReadFromXml(Path.Combine(JobRoot_DP, "JobData4PostAction.xml"));
			if (JobData4PostAction_lp == null)
				JobData4PostAction_lp = new JobData4PostAction_cls();
		}
		public void JobData4PostAction_Write()
		{
			JobData4PostAction.SaveAsXml(Path.Combine(JobRoot_DP, "JobData4PostAction.xml"));
		}

		public bool JobDataXML_Delete(JobDataObjectsPackage_cls.JobDataXmlFileType JobDataXmlFileType_p)
		{
			return JobDataXML_Delete(Instance.JobRoot_DP, JobDataXmlFileType_p);
		}
		public bool JobDataXML_Delete(String JobRoot_DP_p, JobDataObjectsPackage_cls.JobDataXmlFileType JobDataXmlFileType_p)
		{
			Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintOK, string.Format("Delete {0}", JobDataObjectsPackage_cls.get_JobDataXml_NE(JobDataXmlFileType_p)), string.Format("{0}", JobDataObjectsPackage_cls.get_JobDataXml_DPNE(JobRoot_DP_p, JobDataXmlFileType_p)), true, "");
			return JobDataObjectsPackage_cls.DeleteXml(JobRoot_DP_p, JobDataXmlFileType_p);
		}

		#region "PLMS-SubAction Parameters"
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"'-Param1 ValueParm1 -Param1 ValueParm1 -Switch1 -Switch2'", "This Parameter can be used to transfer Process Parameter that should be add to Objects ProcessCMDLine Value.\r\n#Doc: Info for Developer: You define if this Values is add to ObjectProcess P.CMDLine.\r\n#New: 2.1179;05.12.2012;A.Dev")]
		public string JobParaInfoForProcessCMDLine
		{
			get
			{
				return _JobParaInfoForProcessCMDLine;
			}
			set
			{
				_JobParaInfoForProcessCMDLine = value;
			}

		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "'-Param1 ValueParm1 -Param1 ValueParm1 -Switch1'", "This Parameter can be used to transfer Process Infos about used Parameter!\r\n#Doc: Info for Developer: You can use this Values to parse infos form Process.\r\n#New: 2.1179;05.12.2012;A.Dev")]
		public string JobParaInfo
		{
			get
			{
				return _JobParaInfo;
			}
			set
			{
				_JobParaInfo = value;
			}

		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "tcusername", "Name of TC user (-u=infodba)")]
		public string u
		{
			get
			{
				return _u;
			}
			set
			{
				_u = value;
			}

		}
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "tcpassword", "Password of TC user (-p=my123infodbapw)")]
		public string p
		{
			get
			{
				return _p;
			}
			set
			{
				_p = value;
			}

		}
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "tcgroup", "Group of TC user (-g=dba)")]
		public string g
		{
			get
			{
				return _g;
			}
			set
			{
				_g = value;
			}

		}
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"%JobRoot_DP%\TcUser.pwf", "Passwordfile of TC user (-pf=c:\\tmp\\Job4711\\TcUser.pwf)")]
		public string pf
		{
			get
			{
				return _pf;
			}
			set
			{
				_pf = value;
			}

		}
		public string p_pf_PwOptGet
		{
			get
			{
				if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(p.Trim(), "", false) != 0)
				{
					return string.Format("-p=\"{0}\"", p);
				}
				else
				{
					return string.Format("-pf=\"{0}\"", pf);
				}
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute(-1, "360(sec) = 10 min//3600(sec) = 1h", "Max duration (in sec) to excute shell program.")]
		public int ShellMaxDurationSEC
		{
			get
			{
				return _ShellMaxDurationSEC;
			}
			set
			{
				_ShellMaxDurationSEC = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"%ProgramFiles%\SubDir\ProgramName.exe", "Full path to external program.")]
		public string ShellExecProg_DPNE
		{
			get
			{
				return ShellExecProg_DPNE_lp;
			}
			set
			{
				ShellExecProg_DPNE_lp = StringEnvironValuesGet(value);
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "-opt1=Value1 -Dest_DP='%temp%\\SubDir'", "Commandline Arguments for External tools.")]
		public string ShellExecArguments
		{
			get
			{
				return _ShellExecArguments;
			}
			set
			{
				_ShellExecArguments = value;
			}
		}

		public int ShellMaxDurationSEC_to_mSEC
		{
			get
			{
				return checked(ShellMaxDurationSEC * 1000);
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute(false, "true|false", "Optional: Defines if the the hash code generation of the named ref files should be switched of or not (default is false, hashCode gen is enabled)")]
		public bool HashCodeGenOFF
		{
			get
			{
				return _HashCodeGenOFF;
			}
			set
			{
				_HashCodeGenOFF = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "tc83", "Optional: define from witch TCSite to extract data from. Hint SiteDef must be includet in JobData1ToProcess")]
		public string extract_FromSiteID
		{
			get
			{
				return _extract_FromSiteID;
			}
			set
			{
				_extract_FromSiteID = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"c:\i\BOMImprecise.sql", "Optional: defines custom BOMImpreciseSQL File (default SQL file will not be used)", "Custom BOM Imprecise SQL File")]
		public string CustomBOMImpreciseSQLFILE
		{
			get
			{
				return _CustomBOMImpreciseSQLFILE;
			}
			set
			{
				_CustomBOMImpreciseSQLFILE = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute(null, "", "Optional: defines custom BOMImpreciseSQL db parameters")]
		public List<System.Data.Common.DbParameter> CustomBOMImpreciseSQLParameters
		{
			get
			{
				return _CustomBOMImpreciseSQLParameters;
			}
			set
			{
				_CustomBOMImpreciseSQLParameters = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute(false, "", "Print JobData1ToProcess details at the begining of the process")]
		public bool JobData1ToProcessDoPrint
		{
			get
			{
				return _JobData1ToProcessDoPrint;
			}
			set
			{
				_JobData1ToProcessDoPrint = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute(false, "", "Print JobData2Results details at the end of the process")]
		public bool JobData2ResultsDoPrint
		{
			get
			{
				return _JobData2ResultsDoPrint;
			}
			set
			{
				_JobData2ResultsDoPrint = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute(false, "", "Print JobParameter/(Commandline Args) at the begining of the process (New: 2.1181;09.12.2012;A.Dev)")]
		public bool JobParaDoPrint
		{
			get
			{
				return _JobParaDoPrint;
			}
			set
			{
				_JobParaDoPrint = value;
			}
		}


		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "'### Example titel for this process. ###'", "Title of process.\r\nThis Title will be displayed during listing Data via -JobData1ToProcessDoPrint -JobData2ResultsDoPrint -JobParaDoPrint")]
		public string Title
		{
			get
			{
				return _Title;
			}
			set
			{
				_Title = value;
			}
		}

		#endregion
		#region "CheckBox-Common Parameter"
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"..\JobManagerV3\02-BinClient.Custom\CheckBoxSettings.xml", "full path to CheckBox settings file [#New:2.1057;15.06.2012]")]
		public string CB_Setting_DPNE
		{
			get
			{
				return CB_Setting_DPNE_lp;
			}
			set
			{
				CB_Setting_DPNE_lp = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "CBMgrConfig.xml", "Name of used CB.Mgr CB.Config file [Default:CBMgrConfig.xml]\r\n#Doc:File is by default located in folder %JobMgr_Root_DP%\\02-BinClient.Custom\\..")]
		public string CBConfigXml
		{
			get
			{
				return CBConfigXml_lp;
			}
			set
			{
				CBConfigXml_lp = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"#JobRoot_DP#\_CgmToTif\zzExportCGM_Result.csv", "File contains NxCheckBox executions result informations.\\n#Doc: File has csv format.")]
		public string CBPara_result
		{
			get
			{
				return _CBPara_result;
			}
			set
			{
				_CBPara_result = value;
			}
		}
		#endregion
		#region "JobMgrSettings"
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"V:\JobManager\ProgEntw\Ver03\JobManagerV3\01-BinServer.Custom\ServerSettings-TestSystem.xml", "full path to JobServer settings file")]
		public string JM_Setting_DPNE
		{
			get
			{
				return _JM_Setting_DPNE;
			}
			set
			{
				_JM_Setting_DPNE = value;
			}
		}
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"V:\JobManager\ProgEntw\Ver03\JobManagerV3\01-BinServer.Custom\ServerSettings-TestSystem.xml", "full path to JobServer settings file in unix environment")]
		public string JobMgr_Setting_UNIX_DPNE
		{
			get
			{
				return _JobMgr_Setting_UNIX_DPNE;
			}
			set
			{
				_JobMgr_Setting_UNIX_DPNE = value;
			}
		}

		VALSALOR.PlmJobManager.JobServer.SettingsManager.Settings_cls JobMgr_Settings_Obj_lp = null;
		bool LoadJobMgr_Settings_lp = false;
		public VALSALOR.PlmJobManager.JobServer.SettingsManager.Settings_cls JobMgr_Settings_Obj
		{
			get
			{
				// Add new object

				if (JobMgr_Settings_Obj_lp == null)
					JobMgr_Settings_Obj_lp = new VALSALOR.PlmJobManager.JobServer.SettingsManager.Settings_cls();
				// Check if allready settings loaded
				// Avoid to load it bevore
				if (LoadJobMgr_Settings_lp == false) // Just load it once (=Singelton)
				{
					GlobalInststances.MyApplBase_TP = "JobManagerV3";

					if (VALSALOR.Tools.JF_Tools.IsRunningInMono())
					{
						this.JM_Setting_DPNE = JobMgr_Setting_UNIX_DPNE;
					}
					// the job server's library loads the settings file the tool was given
					GlobalInststances.MyAppl_CommandLineArgs = (new List<string> { "-ServerSettingsXML_DPNE", this.JM_Setting_DPNE }).AsReadOnly();

					// ######################################
					//'Settings_load Server settings file
					JobMgr_Settings_Obj_lp.AllSettings_Load();

					if (JobMgr_Settings_Obj_lp.ServerSettings_load_Result.ResultIsEverythingOk)
					{

						Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintOK, "JobMgr-Settings load OK", GlobalInststances.MyAppl_CmdArgs.ServerSettingsXML_DPNE, true, "");
						Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintOK, "JobMgr-Licence load OK", JobMgr_Settings_Obj_lp.LicenceXML_DPNE, true, "");
						LoadJobMgr_Settings_lp = true;
					}
					else
					{
						Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "JobMgr-Settings load ERR", GlobalInststances.MyAppl_CmdArgs.ServerSettingsXML_DPNE, true, "");
						Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintEXC, "Issue details", JobMgr_Settings_Obj_lp.ServerSettings_load_Result.ResultMsgEvaluate, true, "");
						throw JobMgr_Settings_Obj_lp.ServerSettings_load_Result.Ex;
					}
				}
				return JobMgr_Settings_Obj_lp;
			}
		}

		#endregion
		#region "JobMgrData"
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "", "SQl DB connection string")]
		public string SQLConnectionString
		{
			get
			{
				return _SQLConnectionString;
			}
			set
			{
				_SQLConnectionString = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"S:\JobMgrData", "Root Directory in which the JobManager stores ResultData of Objects.")]
		public string JobMgrDataOrg_Root_DP
		{
			get
			{
				return _JobMgrDataOrg_Root_DP;
			}
			set
			{
				_JobMgrDataOrg_Root_DP = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"S:\JobMgrData.Backup", @"Backup Root Directory in which the backup data are stored to.
#Doc1: Use Dir then existing Data will be backup't into the given subdir with the same subdir structure like the origin files.
       Example: S:\JobMgrData\47114712\A\47114712_master_47114712-A_NX75.xml -> backup to: S:\JobMgrData.Backup\47114712\A\47114712_master_47114712-A_NX75-2012-06-12_10-01.xml
#Doc2: Use 'Key:SubDirBackup' then existing Data will be backup't into subdir: .\Backup\File_N-#LastWriteDateTime#.File_E
       Example: S:\JobMgrData\47114712\A\47114712_master_47114712-A_NX75.xml -> backup to: S:\JobMgrData\47114712\A\Backup\47114712_master_47114712-A_NX75-2012-06-12_10-01.xml")]
		public string JobMgrDataOrg_Root_Backup_DP
		{
			get
			{
				return _JobMgrDataOrg_Root_Backup_DP;
			}
			set
			{
				_JobMgrDataOrg_Root_Backup_DP = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"S:\JobMgrData\zzCGMStoreCustom", "Defines Customer CGMStore Directory.\r\n #Doc: If this Option Parameter is set then automated generatet CGMStore Value is overwritten.\r\n [#New: 2.1182;10.12.2012;A.Dev]")]
		public string JobMgrDataOrg_Root_CGMStoreCustom_DP
		{
			get
			{
				return _JobMgrDataOrg_Root_CGMStoreCustom_DP;
			}
			set
			{
				_JobMgrDataOrg_Root_CGMStoreCustom_DP = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"1", @"Name Convention for File Naming ['1' Defines using first convention 05/2012 ONLY for DRALERIA]
use KEY:RootPP_LL=n(Chars) to define Left Lengs of CB BaseDir .\12-Data\JobMgrData\#SiteID#\#ItemId:CBRootPP_LL#\#ItemId#\#RevId#\..
 |-> Example 1: Used Param: -JobMgrDataOrg_BaseNameSchema ''RootPP_LL=6'' with ObjectData: SiteId=TC9 ItemId=1234567890 RevId=A
 |                            |-> Result: JobMgrDataOrg_DP= .\12-Data\JobMgrData\TC9\123456\12345678\A\.. 
 |-> Example 2: Used Param: -JobMgrDataOrg_BaseNameSchema ''RootPP1_N=#ObjectFromSiteID#'' = Standard with ObjectData: SiteId=TC9 ItemId=1234567890 RevId=A
 |                            |-> Result: JobMgrDataOrg_DP= .\12-Data\JobMgrData\TC9\12345\12345678\A\..
 |-> Example 3: Used Param: -JobMgrDataOrg_BaseNameSchema ''RootPP1_N=CustomDir'' = Standard with ObjectData: SiteId=TC9 ItemId=1234567890 RevId=A
 |                            |-> Result: JobMgrDataOrg_DP= .\12-Data\JobMgrData\CustomDir\12345\12345678\A\..
 |-> Example 4: Used Param: -JobMgrDataOrg_BaseNameSchema ''RootPP1_N=(null)'' = Standard with ObjectData: SiteId=TC9 ItemId=1234567890 RevId=A
 |                            |-> Result: JobMgrDataOrg_DP= .\12-Data\JobMgrData\12345\12345678\A\..")]
		public string JobMgrDataOrg_BaseNameSchema
		{
			get
			{
				return _JobMgrDataOrg_BaseNameSchema;
			}
			set
			{
				_JobMgrDataOrg_BaseNameSchema = value;
			}
		}


		[VALSALOR.Tools.CLA.Tools.ParamAttribute(IntegrationType_enum.FromObject, "AUTO/TC/NATIV/SAP", "Defines 'Filename Scheme' [Default:FromObject][#New: 3.1402;26.04.2017;A.Dev]\r\n - FromObject get Name Scheme from Object #ObjectDataSet#.ObjectCliNameParse_Obj.ObjectCliName_FileSys\r\n - TC         uses  #ObjectDataSet#.ObjectCliName_FileSys\r\n - NATIV      uses Parse_N(#ObjectDataSet#.ObjectFs_NE\r\n - SAP        uses Parse_N(#ObjectDataSet#.ObjectFs_NE")]
		public IntegrationType_enum JobMgrDataOrg_FileNameSchema
		{
			get
			{
				return _JobMgrDataOrg_FileNameSchema;
			}
			set
			{
				_JobMgrDataOrg_FileNameSchema = value;
			}
		}

		// Der Zwischenspeicher für JobMgrDataOrg_RootPP_LL
		int ___JobMgrDataOrg_BaseNameItem_Lenth = -1;
		public int JobMgrDataOrg_BaseNameItem_Lenth
		{
			get
			{
				if (___JobMgrDataOrg_BaseNameItem_Lenth == -1)
				{
					string RootPP_LL_lp = StringParamParseValue(JobMgrDataOrg_BaseNameSchema.ToUpper(), ("RootPP_LL=".ToUpper()), "5", false);
					int default_lp = 5;
					___JobMgrDataOrg_BaseNameItem_Lenth = VALSALOR.Tools.JF_Tools.CTypeTryDefault<int>(RootPP_LL_lp, ref default_lp);
				}
				return ___JobMgrDataOrg_BaseNameItem_Lenth;
			}
		}

		// Der Zwischenspeicher für JobMgrDataOrg_RootPP1_N_
		string ___JobMgrDataOrg_RootPP1_N = null;
		public string JobMgrDataOrg_RootPP1_N
		{
			get
			{
				if (___JobMgrDataOrg_RootPP1_N == null)
				{
					___JobMgrDataOrg_RootPP1_N = "";
					___JobMgrDataOrg_RootPP1_N = StringParamParseValue(JobMgrDataOrg_BaseNameSchema.ToUpper(), ("RootPP1_N=".ToUpper()), "#ObjectFromSiteID#", false);
					if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(___JobMgrDataOrg_RootPP1_N, "(NULL)", false) == 0)
						___JobMgrDataOrg_RootPP1_N = "";
				}
				return ___JobMgrDataOrg_RootPP1_N;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"..\JobManagerV3\90-DATA\CustomerNameShort_SettingsGlobal\10-JobScripts\CheckBox\ClientScripts\ResultClassificationCB.xml", "Defines fullpath to Custom ResultClassification.xml")]
		public string ResultClassification_DPNE
		{
			get
			{
				return _ResultClassification_DPNE;
			}
			set
			{
				_ResultClassification_DPNE = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"..\JobManagerV3\90-DATA\CustomerNameShort_SettingsGlobal\10-JobScripts\CheckBox\ClientScripts\ResultClassificationGlobal.xml", "Defines fullpath to ResultClassification.xml file, that is used to analyse the entire syslog file")]
		public string ResultClassificationGlobal_DPNE
		{
			get
			{
				return _ResultClassificationGlobal_DPNE;
			}
			set
			{
				_ResultClassificationGlobal_DPNE = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "..\\10-JobScripts\\Refile\\Resources\\ResultClassificationCustom_DPNE", "defines fullpath to Custom Result Classification xml file")]
		public string ResultClassificationCustom_DPNE
		{
			get
			{
				return _ResultClassificationCustom_DPNE;
			}
			set
			{
				_ResultClassificationCustom_DPNE = value;
			}
		}

		public string GitterVarReplace(ref string CBPara_Value_p)
		{
			if (!String.IsNullOrEmpty(JobRoot_DP))
				CBPara_Value_p = CBPara_Value_p.Replace("#JobRoot_DP#", JobRoot_DP);
			return CBPara_Value_p;
		}
		#endregion
		#region "TCData"
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"..\JobManagerV3\01-BinServer.Custom\_CustomTcSQL\#SiteId#", "Required: path to Custom TcSQL files.")]
		public string TcSQL_DP
		{
			get
			{
				return _TcSQL_DP;
			}
			set
			{
				_TcSQL_DP = value;
			}
		}
		#endregion
		#region "RfCmts"
		private string RfBRANELORLog_DPNE_lp = "";
		private string RfLog_DP_lp;
		private JF_ToolsFile.JF_FileProcessing_cls RfLog_fp_Obj_lp = new JF_ToolsFile.JF_FileProcessing_cls("");

		private string Parts_RfNONE_DP_lp;
		private string Parts_RfDONE_DP_lp;
		private string PartRoot_DP_lp;
		private double NXVer_lp = 0;



		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"C: \tmp\JobClient\ApLoAllComp_00934\01-RefileLog\_20_RfLog.txt", "Full path to Refile LogFile")]
		public string RfLog_DPNE
		{
			get
			{
				VALSALOR.Tools.JF_FileDef_cls fileDef_lp = RfLog_fp_Obj.FileDef;
				string file_DPNE_lp = fileDef_lp.File_DPNE;
				string result_lp = GitterVarReplace(ref file_DPNE_lp);
				fileDef_lp.File_DPNE = file_DPNE_lp;
				return result_lp;
			}
			set
			{
				RfLog_fp_Obj.FileDef.File_DPNE = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"C:\tmp\JobClient\ApLoAllComp_00934\01-RefileLog\_20_RfBRANELORLog.txt", "Full path to Refile BRANELOR LogFile")]
		public string RfBRANELORLog_DPNE
		{
			get
			{
				return GitterVarReplace(ref RfBRANELORLog_DPNE_lp);
			}
			set
			{
				RfBRANELORLog_DPNE_lp = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"#JobRoot_DP#\01-RefileLog", "Root Dir of Refile Job. In this dir the Tool is searching for Result Files and for NX.SyslogFile[s]")]
		public string RfLog_DP
		{
			get
			{

				{
					if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(RfLog_DP_lp, "", false) == 0 & Microsoft.VisualBasic.CompilerServices.Operators.CompareString(RfLog_DPNE, "", false) != 0)
					{
						return ParsePath_DPMinus1(RfLog_DPNE, false);
					}
					else
					{
						return GitterVarReplace(ref RfLog_DP_lp);
					}
				}
			}
			set
			{
				RfLog_DP_lp = value;
			}
		}

		string RfLog_fp_Obj_FileName_lp = "not yet readed";
		public JF_ToolsFile.JF_FileProcessing_cls RfLog_fp_Obj
		{
			get
			{

				var return_Obj = RfLog_fp_Obj_lp;
				if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(RfLog_fp_Obj_lp.FileDef.File_DPNE, "", false) != 0 & Microsoft.VisualBasic.CompilerServices.Operators.CompareString(RfLog_fp_Obj_lp.FileDef.File_DPNE, RfLog_fp_Obj_FileName_lp, false) != 0)
				{
					VALSALOR.Tools.JF_FileDef_cls fileDef_lp = return_Obj.FileDef;
					string file_DPNE_lp = fileDef_lp.File_DPNE;
					string fileName_lp = GitterVarReplace(ref file_DPNE_lp);
					fileDef_lp.File_DPNE = file_DPNE_lp;
					RfLog_fp_Obj_FileName_lp = fileName_lp;
					return_Obj.FileReadAllText();
				}
				return_Obj = null;
				return RfLog_fp_Obj_lp;
			}
			set
			{
				RfLog_fp_Obj_lp = value;
			}
		}

		JF_ToolsFile.JF_FileProcessing_cls RfNxSysLog_fp_lp = null;
		string RfNxSysLog_fp_FileName_lp = "not yet readed";
		public JF_ToolsFile.JF_FileProcessing_cls RfNxSysLog_fp
		{
			get
			{
				if (RfNxSysLog_fp_lp == null)
					RfNxSysLog_fp_lp = new JF_ToolsFile.JF_FileProcessing_cls("");

				var return_Obj = RfNxSysLog_fp_lp;
				if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(return_Obj.FileDef.File_DPNE, RfNxSysLog_fp_FileName_lp, false) != 0)
				{
					return_Obj.FileDef.File_DPNE = FileFindFirstFileInSubDir(RfLog_DP, (JF_Tools_OS.UserNameGet() + "*.syslog"), "*.syslog"); // no #KDDir --default 02-Before
					if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(return_Obj.FileDef.File_DPNE, "", false) != 0 && Microsoft.VisualBasic.CompilerServices.Operators.CompareString(return_Obj.FileDef.File_DPNE, RfNxSysLog_fp_FileName_lp, false) != 0)
					{
						return_Obj.FileReadAllText();
					}
					RfNxSysLog_fp_FileName_lp = return_Obj.FileDef.File_DPNE;
				}
				return_Obj = null;
				return RfNxSysLog_fp_lp;
			}
		}

		JF_ToolsFile.JF_FileProcessing_cls RfBRANELORLog_fp_Obj_lp = null;
		string RfBRANELORLog_fp_Obj_lp_FileName_lp = "not yet readed";
		public JF_ToolsFile.JF_FileProcessing_cls RfBRANELORLog_fp_Obj
		{
			get
			{
				if (RfBRANELORLog_fp_Obj_lp == null)
					RfBRANELORLog_fp_Obj_lp = new JF_ToolsFile.JF_FileProcessing_cls("");

				var return_Obj = RfBRANELORLog_fp_Obj_lp;
				if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(return_Obj.FileDef.File_DPNE, RfBRANELORLog_fp_Obj_lp_FileName_lp, false) != 0)
				{
					if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(RfBRANELORLog_DPNE, "", false) != 0)
					{
						return_Obj.FileDef.File_DPNE = RfBRANELORLog_DPNE;
					}
					else
					{
						return_Obj.FileDef.File_DPNE = FileFindFirstFileInSubDir(RfLog_DP, "_convert_branelor_report.txt", "*convert*branelor*.txt", "*convert*branelor*.log"); // no #KDDir --default 02-Before
					}
					if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(return_Obj.FileDef.File_DPNE, "", false) != 0 && Microsoft.VisualBasic.CompilerServices.Operators.CompareString(return_Obj.FileDef.File_DPNE, RfBRANELORLog_fp_Obj_lp_FileName_lp, false) != 0)
					{
						return_Obj.FileReadAllText();
					}
					RfBRANELORLog_fp_Obj_lp_FileName_lp = return_Obj.FileDef.File_DPNE;
				}
				return_Obj = null;
				return RfBRANELORLog_fp_Obj_lp;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"#JobRoot_DP#\01-NxDataToProcess", "dir loation for not processed data")]
		public string Parts_RfNONE_DP
		{
			get
			{
				return GitterVarReplace(ref Parts_RfNONE_DP_lp);
			}
			set
			{
				Parts_RfNONE_DP_lp = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"#JobRoot_DP#\02-NxDataProcessed", "dir loation for processed data")]
		public string Parts_RfDONE_DP
		{
			get
			{
				return GitterVarReplace(ref Parts_RfDONE_DP_lp);
			}
			set
			{
				Parts_RfDONE_DP_lp = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "", @"path where the NX-Partfiles files will be saved to.")]
		public string PartRoot_DP
		{
			get
			{
				return GitterVarReplace(ref PartRoot_DP_lp);
			}
			set
			{
				PartRoot_DP_lp = value;
			}
		}

		[VALSALOR.Tools.CLA.Tools.ParamAttribute(-1, "7,5", "NXVer as Integer 6 7 7.5 8 8.5 .. 11 (Default -1 not set)")]
		public double NXVer
		{
			get
			{
				if (NXVer_lp == -1)
				{
					var dir_lp = Path.Combine(new string[] { UGII_BASE_DIR, "UGOPEN", "vs_files", "VB", "VBWizards" }) + Conversions.ToString(Path.DirectorySeparatorChar);

					if (Directory.Exists(dir_lp))
					{
						// Like: 'NX7.5_VB'
						foreach (String NXVer_Info_Dir_DP_loop in Microsoft.VisualBasic.FileIO.FileSystem.GetDirectories(dir_lp, Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly, "NX*_VB"))
						{
							var NXVer_Info_Dir_DP_use = NXVer_Info_Dir_DP_loop + Conversions.ToString(Path.DirectorySeparatorChar);
							double defaultVer_lp = -2;
							NXVer_lp = VALSALOR.Tools.JF_Tools.CTypeTryDefault<double>(StringFilterNumBeginnL(ParsePath_PTop(NXVer_Info_Dir_DP_use), ""), ref defaultVer_lp);
							if (NXVer_lp == 7 | NXVer_lp == 8)
							{
								if (ParsePath_PTop(UGII_BASE_DIR + Conversions.ToString(Path.DirectorySeparatorChar)).Contains("5")) 
								{
									NXVer_lp += 0.5;
								}
							}
							if (NXVer_lp > -2)
								break;
						}
					}
					else
					{
						double defaultVer_lp = -1;
						NXVer_lp = VALSALOR.Tools.JF_Tools.CTypeTryDefault<double>(StringFilterNumBeginnL(ParsePath_PTop(UGII_BASE_DIR + Conversions.ToString(Path.DirectorySeparatorChar)), "-1"), ref defaultVer_lp);
					}
				}
				return NXVer_lp;
			}
			set
			{
				NXVer_lp = value;
			}
		}
		public string NXVerUse
		{
			get
			{
				string result;
				if (NXVer < 10)
				{
					result = "NX0" + (NXVer * 10).ToString().Substring(0, 2);
				}
				else
				{
					result = "NX" + NXVer.ToString("00") + "0";
				}

				JF_Tools_OS.SetEnvironmentVariables(result, EnvironmentVariableTarget.Process, "JobMgr_NX_VerUse");
				return result;
			}
		}
		public string NXVerInfo1Short
		{
			get
			{
				return string.Format("NX{0}", NXVer.ToString().Replace(".", "").Replace(",", ""));
			}
		}

		public string NXVerInfo2Full
		{
			get
			{
				return string.Format("{0} // {1} (ENV:JobMgr_NX_VerUse)", NXVerInfo1Short, NXVerUse);
			}
		}

		public bool NXVer11orLater
		{
			get
			{
				return NXVer >= 11;
			}
		}

		string _UGII_LOAD_OPTIONS_NE;
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "load_options.def", "file defines used ugii_load_options.def ENV:UGII_LOAD_OPTIONS_NE")]
		public string UGII_LOAD_OPTIONS_NE
		{
			get
			{
				return _UGII_LOAD_OPTIONS_NE;
			}
			set
			{
				_UGII_LOAD_OPTIONS_NE = value;
			}
		}

		string _UGII_LOAD_OPTIONS_DPNE;
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"\\PLMServer\plmshare\nx10\startup\load_options.def", "Full path to ugii_load_options.def file sets ENV:UGII_LOAD_OPTIONS\r\nIf value = '' then values = 'JobRoot\\startUp\\UGII_LOAD_OPTIONS_NE' ")]
		public string UGII_LOAD_OPTIONS_DPNE
		{
			get
			{
				return _UGII_LOAD_OPTIONS_DPNE;
			}
			set
			{
				_UGII_LOAD_OPTIONS_DPNE = value;
			}
		}

		public string UGII_LOAD_OPTIONS_ENVSet()
		{
			return UGII_XX_Resource_ENVSet(UGII_LOAD_OPTIONS_DPNE, UGII_LOAD_OPTIONS_NE, "UGII_LOAD_OPTIONS", "UGII_LOAD_OPTIONS_NE");
		}

		private string UGII_XX_Resource_ENVSet(string UGII_XX_Resource_DPNE_p, string UGII_XX_Resource_NE_p, string UGII_XX_Resource_DPNE_ENVVar, string UGII_XX_Resource_NE_ENVVar)
		{
			string result = "";
			// First try to use given value
			if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(UGII_XX_Resource_DPNE_p, "", false) != 0)
			{
				result = UGII_XX_Resource_DPNE_p;
			} // second try to compose from parts:
			else if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(UGII_XX_Resource_NE_p, "", false) != 0)
			{
				result = Path.Combine(JobRoot_startUp_DP, UGII_XX_Resource_NE_p);
				if (!File.Exists(result))
				{
					result = UGII_XX_Resource_NE_p;
				}
			}
			else if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(UGII_XX_Resource_NE_p, "", false) != 0)
			{
				result = Path.Combine(JobRoot_Resources_DP, UGII_XX_Resource_NE_p);
				if (!File.Exists(result))
				{
					result = UGII_XX_Resource_NE_p;
				}
			} // take 3rd : tey to use any  predefined values
			else
			{
				result = Environment.GetEnvironmentVariable(UGII_XX_Resource_DPNE_ENVVar);
			}

			// now we take value from CLA-Para
			if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(result, "", false) != 0 & File.Exists(result))
			{
				Environment.SetEnvironmentVariable(UGII_XX_Resource_DPNE_ENVVar, result, EnvironmentVariableTarget.Process);
				Environment.SetEnvironmentVariable(UGII_XX_Resource_NE_ENVVar, ParsePath_NE(result), EnvironmentVariableTarget.Process);
			}

			return result;
		}

		string _UGII_LOCAL_USER_DEFAULTS_NE;
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "PartUpdate:NXPU_UGII_LOCAL_USER_DEFAULTS.dpv, NxCheckbox:NXCB_UGII_LOCAL_USER_DEFAULTS.dpv", "defining file UGII_LOCAL_USER_DEFAULTS\r\nfile is to place In '#JobRoot_DP#\\startUp\\UGII_LOCAL_USER_DEFAULTS_NE'\r\nsets ENV:UGII_LOCAL_USER_DEFAULTS_NE/UGII_LOCAL_USER_DEFAULTS")]
		public string UGII_LOCAL_USER_DEFAULTS_NE
		{
			get
			{
				return _UGII_LOCAL_USER_DEFAULTS_NE;
			}
			set
			{
				_UGII_LOCAL_USER_DEFAULTS_NE = value;
			}
		}

		string _UGII_LOCAL_USER_DEFAULTS_DPNE;
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"#JobRoot_DP#\startUp\UGII_LOCAL_USER_DEFAULTS.dpv", "Full path to UGII_LOCAL_USER_DEFAULTS.dpv file.\r\nsets ENV:UGII_LOCAL_USER_DEFAULTS\r\nIf value = '' then UGII_LOCAL_USER_DEFAULTS_NE is used via '..\\JobRoot_DP\\startUp\\#UGII_LOCAL_USER_DEFAULTS_NE#'")]
		public string UGII_LOCAL_USER_DEFAULTS_DPNE
		{
			get
			{
				return _UGII_LOCAL_USER_DEFAULTS_DPNE;
			}
			set
			{
				_UGII_LOCAL_USER_DEFAULTS_DPNE = value;
			}
		}

		public string UGII_LOCAL_USER_DEFAULTS_ENVSet()
		{
			return UGII_XX_Resource_ENVSet(this.UGII_LOCAL_USER_DEFAULTS_DPNE, this.UGII_LOCAL_USER_DEFAULTS_NE, "UGII_LOCAL_USER_DEFAULTS", "UGII_LOCAL_USER_DEFAULTS_NE");
		}

		const string UGII_SITE_DIR_ENV = "UGII_SITE_DIR";
		string UGII_SITE_DIR_lp;
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "", "path to UGII_SITE_DIR\r\n#Doc: to set UGII_SITE_DIR to startup dir of Job/Process then please set value to: %JobRoot_DP%\r\n#Doc: ENV:UGII_SITE_DIR contais value")]
		public string UGII_SITE_DIR
		{
			get
			{
				if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(UGII_SITE_DIR_lp, "", false) != 0 & Microsoft.VisualBasic.CompilerServices.Operators.CompareString(UGII_SITE_DIR_lp, "%" + UGII_SITE_DIR_ENV + "%", false) != 0)
				{
					Environment.SetEnvironmentVariable(UGII_SITE_DIR_ENV, UGII_SITE_DIR_lp, EnvironmentVariableTarget.Process);
				}
				return UGII_SITE_DIR_lp;
			}
			set
			{
				if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(value, "", false) == 0)
				{
					value = ("%" + UGII_SITE_DIR_ENV + "%");
				}
				UGII_SITE_DIR_lp = StringEnvironValuesGet(value);
				if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(UGII_SITE_DIR_lp, "", false) != 0 & Microsoft.VisualBasic.CompilerServices.Operators.CompareString(UGII_SITE_DIR_lp, "%" + UGII_SITE_DIR_ENV + "%", false) != 0)
				{
					Environment.SetEnvironmentVariable(UGII_SITE_DIR_ENV, UGII_SITE_DIR_lp, EnvironmentVariableTarget.Process);
				}
			}
		}

		// Der Zwischenspeicher für UGII_BASE_DIR
		const string UGII_BASE_DIR_ENV = "UGII_BASE_DIR";
		string UGII_BASE_DIR_lp;
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "", "path to UGII_BASE_DIR")]
		public string UGII_BASE_DIR
		{
			get
			{
				Environment.SetEnvironmentVariable(UGII_BASE_DIR_ENV, UGII_BASE_DIR_lp, EnvironmentVariableTarget.Process);
				return UGII_BASE_DIR_lp;
			}
			set
			{
				if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(value, "", false) == 0)
				{
					value = ("%" + UGII_BASE_DIR_ENV + "%");
				}
				UGII_BASE_DIR_lp = StringEnvironValuesGet(value);
				Environment.SetEnvironmentVariable(UGII_BASE_DIR_ENV, UGII_BASE_DIR_lp, EnvironmentVariableTarget.Process);
			}
		}

		// Der Zwischenspeicher für UGII_ROOT_DIR_
		string UGII_ROOT_DIR_lp;
		string UGII_ROOT_DIR_ErrMsg_lp = "";
		bool UGII_ROOT_DIR_CheckFlag_lp = false;
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "", "NX path UGII_ROOT_DIR (%UGII_BASE_DIR%\\UGII)")]
		public string UGII_ROOT_DIR
		{
			get
			{
				if (DirCheckExist_DP(UGII_ROOT_DIR_lp, ref UGII_ROOT_DIR_ErrMsg_lp, ref UGII_ROOT_DIR_CheckFlag_lp, false) == false)
					UGII_ROOT_DIR_lp = "";
				// set Env variable
				Environment.SetEnvironmentVariable("UGII_ROOT_DIR", (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(UGII_ROOT_DIR_lp, "", false) != 0 ? UGII_ROOT_DIR_lp : null), EnvironmentVariableTarget.Process);
				return UGII_ROOT_DIR_lp;
			}
			set
			{
				if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(value, "", false) == 0)
				{
					UGII_ROOT_DIR_lp = UGII_BASE_DIR + Conversions.ToString(Path.DirectorySeparatorChar) + "UGII";
				}
				else
				{
					UGII_ROOT_DIR_lp = StringEnvironValuesGet(value);
				}
			}
		}

		// Der Zwischenspeicher für UGII_NXBIN_DIR_
		string UGII_NXBIN_DIR_lp;
		string UGII_NXBIN_DIR_ErrMsg_lp = "";
		bool UGII_NXBIN_DIR_CheckFlag_lp = false;
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "", "NX path UGII_NXBIN_DIR (%UGII_BASE_DIR%\\NXBIN)")]
		public string UGII_NXBIN_DIR
		{
			get
			{
				if (DirCheckExist_DP(UGII_NXBIN_DIR_lp, ref UGII_NXBIN_DIR_ErrMsg_lp, ref UGII_NXBIN_DIR_CheckFlag_lp, false))
				{
					UGII_NXBIN_DIR_lp = UGII_NXBIN_DIR_lp;
				}
				else
				{
					UGII_NXBIN_DIR_lp = "";
				}
				// set Env variable
				Environment.SetEnvironmentVariable("UGII_NXBIN_DIR", (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(UGII_NXBIN_DIR_lp, "", false) != 0 ? UGII_NXBIN_DIR_lp : null), EnvironmentVariableTarget.Process);
				return UGII_NXBIN_DIR_lp;
			}
			set
			{
				if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(value, "", false) == 0)
				{
					UGII_NXBIN_DIR_lp = UGII_BASE_DIR + Conversions.ToString(Path.DirectorySeparatorChar) + "NXBIN";
				}
				else
				{
					UGII_NXBIN_DIR_lp = StringEnvironValuesGet(value);
				}
			}
		}

		#endregion
		#endregion
		#endregion
		#endregion

		public override string ToString()
		{
			return base.ToString();
		}

		#region "NSD-JobManagerCmdTools internal Shared Area"
		public class Settings
		{

			public static string JobManagerCmdToolsRoot_DP
			{
				get
				{
					return Path.Combine(Environment.GetEnvironmentVariable("JobMgr_Root_DP"), @"03-BinPublic.ClientServer");
				}
			}

			public static string JobManagerCmdToolsRoot_Resources_DP
			{
				get
				{
					return Path.Combine(JobManagerCmdToolsRoot_DP, "JobManagerCmdTools_Resources");
				}
			}

			public static string JobManagerCmdToolsRoot_Resources_Action_DP
			{
				get
				{
					return Path.Combine(JobManagerCmdToolsRoot_Resources_DP, CLAGlobal.Instance.Action);
				}
			}
		}
		#endregion
	}
}
