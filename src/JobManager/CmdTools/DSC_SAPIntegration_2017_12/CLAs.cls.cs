/*
 * Holds the settings of the DSC_SAPIntegration_2017_12 command tool in one object whose public
 * properties are filled from command-line arguments, passed in directly or read from a
 * SubActionSettings xml file through GetByXml. Most properties hold a plain string or int and
 * carry a ParamAttribute with a default, example values and help text. Read-only companions turn
 * the ON/OFF texts into bools and the SubAction and PartProcessMethode texts into enum values.
 * NXCachePath_Use_DP and TryRun also change process environment variables. A static iterator
 * lists, for each sub-action, which parameters are offered and in what order.
 */
namespace JobManager.CmdTools.DSC_SAPIntegration_2017_12
{

	#region using directives

	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing.Design;
	using VALSALOR.PlmJobManager.JobServer;
	using VALSALOR.PlmJobManager.JobServer.SubActions;
	using VALSALOR.Tools.CLA;
	using JobManager.CmdTools.RefileNative_2016_02;
	using VALSALOR.Tools;
	using Microsoft.VisualBasic;
	using Microsoft.VisualBasic.CompilerServices;

	#endregion

	/// <summary>
	/// nbr:3.1403;22.10.2018; Create dir at listet position [PartProcessMethode]
	/// nbr:3.1410;27.11.2018; implements ResClRulesNxSyslogGlobalCheck
	/// nbr:3.1424;31.12.2018; adapt customprocess and fix bug CI without unlock
	/// nbr:3.1371;13-08-2018; Added NXCachePath Auto 'Config Settings', 'BTN'
	/// </summary>
	public class CLAs_cls : VALSALOR.Tools.CLA.CLA_Base_cls
	{
		#region fields

		/// <summary>
		/// Arguments this instance was built from. The same reference is also handed to the nested
		/// refile argument object, so both objects parse the same input.
		/// </summary>
		public JobManager.CmdTools.DomainModel.CommandLineArguments commandlineArguments_lp;
		/// <summary>
		/// Nested argument object of the refile tool, created in the constructor. RfParam reads and
		/// writes through it and keeps no field of its own.
		/// </summary>
		private RefileNative_2016_02.CLAs_cls _CLAs_RfnObj;
		private string _SubAction;
		private string _Basic_SettingSeperator;
		private string _PartProcessMethode;
		private string _NXCachePath_Auto;
		private string _NXCachePath_DP;
		/// <summary>
		/// Last path produced by NXCachePath_Use_DP, kept apart from the configured
		/// _NXCachePath_DP. It starts as an empty string, so an empty or null computed path matches
		/// it and triggers no directory or environment work.
		/// </summary>
		private string mNXCachePath_DP = "";
		private bool _UpdateStructureOnCheckIn;
		private string _DeleteOriginalsOnCheckIn;
		private string _SAPSetting_Seperator;
		private string _CheckOutStatusSet;
		private string _CiOverwriteNewerSAPVersions;
		private string _DISAttributesExport;
		private string _NXDataBackToSAPLog_TP;
		private string _IncludeExcludeStateList;
		private string _NXPU_SettingSeperator;
		private string _NXPU_CustomStart_cmd_NE;
		private string _NXPU_UGII_SITE_DIR;
		private string _NXPU_UGII_LOCAL_USER_DEFAULTS_NE;
		private string _NXPU_UGII_LOAD_OPTIONS_NE;
		private string _NXPU_ResClRulesNxSylogPartSections_NE;
		private string _NXPU_ResClRulesNxSyslogGlobalCheck_NE;
		private string _NXPU_Log_TP;
		private string _NXCB12_SettingSeperator;
		private string _NXCB12_CBconfigXml;
		private string _NXCB12_CB1Extract_SubActionSettingsXml;
		private string _NXCB12_CB2Extract_SubActionSettingsXml;
		private string _MetaInfoFileGet_SettingSeperator;
		private string _MetaInfoFileGetProg_DPNE;
		private string _MetaInfoFileGetArguments;
		/// <summary>
		/// Duration settings hold whole seconds. An int field stays 0 until the parser or a setter
		/// assigns it.
		/// </summary>
		private int _MetaInfoFileGetDurationSEC;
		private string _JTGen_SettingSeperator;
		private string _JTGenProg_DPNE;
		private string _JTGenArguments;
		private int _JTGenDurationSEC;
		private string _EnvironmentVars_SettingSeperator;
		private string _PLM_INSTID;
		private string _PLM_INSTDIR;
		private string _PLM_INSTDIR_CONF;
		private string _CustomProcess_SettingSeperator;
		private string _CustomProcessTitel;
		private string _CustomProcessProgram_DPNE;
		private string _CustomProcessProgram_Args;
		private int _CustomProcessDurationMaxSEC;

		#endregion

		#region constructor destructor

		/// <summary>
		/// constructor
		/// </summary>
		public CLAs_cls(JobManager.CmdTools.DomainModel.CommandLineArguments commandlineArguments_p)
		{

			// The arguments are stored and the nested refile object is built before parsing
			// starts, because RfParam forwards to that object. If RfParam were assigned during
			// parsing with _CLAs_RfnObj still null, the setter would throw.
			this.commandlineArguments_lp = commandlineArguments_p;
			_CLAs_RfnObj = new RefileNative_2016_02.CLAs_cls(commandlineArguments_lp);

			//Call applicationsub for Command Line Arguments
			object thisObj = this;
			// In a class, this cannot be passed by ref, so it is first copied into the local
			// thisObj. The parser's result is stored in the inherited flag hasAnyValideArguments,
			// and thisObj is not read again afterwards.
			this.hasAnyValideArguments = VALSALOR.Tools.CLA.Tools.ApplCLAs_Parse(commandlineArguments_p, ref thisObj);
		}
		
		/// <summary>
		/// creates an instance from a SubActionSettings xml
		/// </summary>
		public static CLAs_cls GetByXml(string SubActionSettingsXml_p)
		{
			// The xml name is resolved to a full file path with CLAGlobal.Instance.JobRoot_DP, so
			// that global must be set before this call. The file is then read with false as the
			// second ReadFromXml argument. There is no try block, so any failure here reaches the
			// caller.
			VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls SubActionSettingInst = VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls.ReadFromXml(VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls.SettingsXmlFileDPNEGet(SubActionSettingsXml_p, CLAGlobal.Instance.JobRoot_DP), false);
			// The parameter list from the settings is wrapped read-only and turned into the same
			// CommandLineArguments type the public constructor takes. An instance built from xml
			// therefore goes through exactly the same parsing as one built from a command line.
			JobManager.CmdTools.DomainModel.CommandLineArguments commandlineArguments = new JobManager.CmdTools.DomainModel.CommandLineArguments(SubActionSettingInst.ParamListOfStringGet().AsReadOnly());
			return new CLAs_cls(commandlineArguments);
		}
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		public RefileNative_2016_02.CLAs_cls CLAs_RfnObj { get { return _CLAs_RfnObj;} }

		#endregion

		#region structure / methodes

		#endregion


		#region properties

		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "DSC_SAPNxPartProcess,DSC_SAPDISExport,DSC_SAPUnlock;", "defines SubAction of 'DSC_SAPIntegration_2017_12'", null)]
		public string SubAction
		{
			// Raw text. SubAction_Enum parses it again on every read, so a change here shows up
			// there at once.
			get { return _SubAction; }
			set { _SubAction = value;
			}
		}
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		public SubAction_Enums SubAction_Enum
		{
			get
			{
				SubAction_Enums functionReturnValue = default(SubAction_Enums);
				try
				{
					// Enum.Parse matches member names case-sensitively and also accepts numeric
					// text. For example, "DSC_SAPJT" and "16" both give DSC_SAPJT, while "5" gives
					// the undefined value 5, not UnKown. The boxed result passes through
					// Conversions.ToInteger before it is cast back to the enum.
					functionReturnValue = (SubAction_Enums) Conversions.ToInteger(Enum.Parse(typeof(SubAction_Enums), SubAction));

				}
				catch (Exception Exc)
				{
					// A null, empty or unmatched SubAction makes Enum.Parse throw and ends here,
					// so the getter never throws. Callers must treat UnKown (0) as "no valid
					// sub-action".
					functionReturnValue = SubAction_Enums.UnKown;

				}

				return functionReturnValue;
			}
		}
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		public PartProcessMethode_Enum PartProcessMethode_p_enum
		{
			get
			{
				PartProcessMethode_Enum functionReturnValue = default(PartProcessMethode_Enum);
				try
				{
					// Enum.Parse also accepts a comma list of names and ORs their values.
					// "ALV1,PUV1" yields 2 | 8 = 10, a combination no single member has, while a
					// single name such as "PUV2" yields 16.
					functionReturnValue = (PartProcessMethode_Enum) Conversions.ToInteger(Enum.Parse(typeof(PartProcessMethode_Enum), PartProcessMethode));

				}
				catch (Exception Exc)
				{
					// Text that is null, empty or names no member ends here as UnKown. Here UnKown
					// has the value 1, unlike SubAction_Enums, where UnKown is 0.
					functionReturnValue = PartProcessMethode_Enum.UnKown;

				}

				return functionReturnValue;
			}
		}

		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("- - - - - - -", "- - - - - - -", "Please dont insert value it is a paramter - group - seperator", null, DisplayName = "10 - - - Process Basic settings - - -")]
		public string Basic_SettingSeperator
		{
			// Group-separator property whose DisplayName serves as a section heading. Its value is
			// not read anywhere in this class, and every *_SettingSeperator property below follows
			// the same pattern.
			get { return _Basic_SettingSeperator; }
			set { _Basic_SettingSeperator = value;
			}
		}
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("UnKown", "UnKown,ALV1,ALV2,PUV1,PUV2,PUV3", "ALV1 Analysis Variation 1 Using NX-CheckBox\r\nALV2 Analysis Variation 2 Using NX-CheckBox\r\nPUV1 Part Update\r\nPUV2 Part Update - Nx-CheckBox\r\nPUV3 Part Update - Nx-CheckBox - Quality Controlled PartUpdate Process\r\nplease review Docu: 'JobManager_Docu_DSC-SAP_Integration_PartProzess.ppt'", null, DisplayName = "11 ProcessMethode")]
		public string PartProcessMethode
		{
			// Raw method text. PartProcessMethode_p_enum parses it on each read, and the attribute
			// default "UnKown" would parse to PartProcessMethode_Enum.UnKown.
			get { return _PartProcessMethode; }
			set { _PartProcessMethode = value;
			}
		}

		/// <summary>
		/// nbr:3.1097
		/// </summary>
		const string NXCachePath_Doc1 = "#Doc: Environ Variable %JobMgr_NXCachePath_DP% contains path To NXCachePath\r\n#Doc: use in load_option.def ${JobMgr_NXCachePath_DP}";

		/// <summary>
		/// nbr:3.1310
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("ON", "ON/OFF", "defines if NXCache path is automaticly used\r\n#Doc: If value = 'ON' enables NXCacheAutoPath [Default]\r\n#Doc: If value = 'OFF' or any other value as ON disables NXCacheAutoPath\r\n#Doc: If NXCacheAutoPath is disabled then NXCache_DP is used\r\n#Doc: AutoPath #JobRoot_DP#\\..\\NXCache_#SiteId#\r\n" + NXCachePath_Doc1, null, DisplayName = "12 Define NXCachePath-AutoPath (ON/OFF)")]
		public string NXCachePath_Auto
		{
			// Text flag, read only through NXCachePath_Auto_isON. That bool decides whether
			// NXCachePath_Use_DP derives a path or uses NXCachePath_DP.
			get { return _NXCachePath_Auto; }
			set { _NXCachePath_Auto = value;
			}
		}
		///  <summary>
		/// defines path to NXCache directory
		///  </summary>
		///  <remarks>
		/// nbr:3.1097
		///  </remarks>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "D:\\NXCache", "defines path to NXCache directory #Doc: If Value = '' then NXCache is disabled\r\n" + NXCachePath_Doc1, null, DisplayName = "13 define NXCache dir")]
		public string NXCachePath_DP
		{
			// Configured cache directory. NXCachePath_Use_DP uses it when auto mode is off, and
			// also when auto mode is on but JobRoot_DP is empty.
			get { return _NXCachePath_DP; }
			set { _NXCachePath_DP = value;
			}
		}
	
		/// <summary>
		/// nbr:#New: 3.1371
		/// </summary>
		public bool NXCachePath_Auto_isON
		{
			// Converts the text in OnOff mode, with false as the last TxtToBool argument. The
			// result picks the branch in NXCachePath_Use_DP.
			get { return VALSALOR.Tools.JF_Tools.TxtToBool(NXCachePath_Auto, VALSALOR.Tools.JF_Tools.BoolToTxtType_enum.OnOff, false); }
		}
		
		/// <summary>
		/// nbr:#New: 3.1371
		/// </summary>
		public string NXCachePath_Use_DP {
			// Each read recomputes the path and may create a directory and change a process
			// environment variable, so reading this has side effects. Read it only after the
			// arguments and CLAGlobal.Instance are set up.
			get {
				string lp_NXCachePath_DP = "";

				if (NXCachePath_Auto_isON) {
					string SiteID = "";
					try {
						// A failing site lookup is swallowed and leaves SiteID empty. The auto
						// path is still built, just without a site suffix.
						SiteID = CLAGlobal.Instance.GetSiteDefObjOfJobPackage().SiteID;
						
					} catch (Exception Exc) {
						SiteID = "";						
					}

					if (!string.IsNullOrEmpty(CLAGlobal.Instance.JobRoot_DP)) {
						// Example: with site id "ab" the last segment becomes "NXCacheAB", and
						// with a failed site lookup it is "NXCache". The base is whatever
						// ParsePath_DPMinus1 returns for JobRoot_DP with true, joined to the
						// segment by Path.Combine.
						lp_NXCachePath_DP = System.IO.Path.Combine(VALSALOR.Tools.JF_ToolsFile.ParsePath_DPMinus1(CLAGlobal.Instance.JobRoot_DP, true), "NXCache" + SiteID.ToUpper());
					} else {
						//NXCachePath_Doc FYI
						lp_NXCachePath_DP = NXCachePath_DP;
					}
				} else {
					// Auto mode off: the configured path is used as it stands, even when null or
					// empty.
					lp_NXCachePath_DP = NXCachePath_DP;
				}

				
				#region ["cache"]
				// Applying ?? "" on both sides makes null and empty compare equal. The block below
				// runs only when the computed path differs from the stored one, so two reads with
				// unchanged settings run the directory check once, as long as the helper stored
				// that same path.
				if ((lp_NXCachePath_DP ?? "") != (mNXCachePath_DP ?? "")) {
					//nbr:3.0432
					//File lp_NXCachePath_DP check. if its a dir then create
					VALSALOR.Tools.JF_ToolsFile.DirCheckCreate_DP(lp_NXCachePath_DP, ref mNXCachePath_DP);
					// The variable gets the value the helper left in the field through ref, not
					// lp_NXCachePath_DP, so the return value and the variable agree. Because it is
					// process-scoped, child processes started afterwards inherit it.
					System.Environment.SetEnvironmentVariable(GlobalConstants.NX_Env.JobMgr_NXCachePath_DP, mNXCachePath_DP, EnvironmentVariableTarget.Process);
				}
				#endregion
				// Returns the stored field. When the paths already matched, the earlier value
				// comes back without touching disk or environment.
				return mNXCachePath_DP;
			}
		}
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute(false, "true|false", "defines if structure should be updated on checkin, meta-inf file is needed", null, DisplayName = "14 Update structure on CheckIn")]
		[System.ComponentModel.Editor(typeof(VALSALOR.PlmJobManager.JobServer.SubActions.TRUE_FALSE_Selector_cls), typeof(System.Drawing.Design.UITypeEditor))] public bool UpdateStructureOnCheckIn
		{
			// The only bool setting here, edited through TRUE_FALSE_Selector_cls.
			// SubActionParameterNamesGet offers it only for DSC_SAPJT.
			get { return _UpdateStructureOnCheckIn; }
			set { _UpdateStructureOnCheckIn = value;
			}
		}
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "JT;EVI", "defines if originals should be deleted on checkin, define Workstation Applications sperated with ;", null, DisplayName = "15 Delete Originals on CheckIn")]
		public string DeleteOriginalsOnCheckIn
		{
			// Stored as one unsplit string. Like UpdateStructureOnCheckIn, it is offered only for
			// DSC_SAPJT.
			get { return _DeleteOriginalsOnCheckIn; }
			set { _DeleteOriginalsOnCheckIn = value;
			}
		}

		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("- - - - - - -", "- - - - - - -", "Please dont insert value it is a paramter - group - seperator", null, DisplayName = "20 - - - SAP settings - - -")]
		public string SAPSetting_Seperator
		{
			get { return _SAPSetting_Seperator; }
			set { _SAPSetting_Seperator = value;
			}
		}
		/// <summary>
		/// nbr:#New: 3.1475;05.09.2018
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("OFF", "ON/OFF", "if 'ON' then the status will be set to checked out [#New: 3.1475;05.09.2018;M.Kurz]\r\nif 'OFF' then check out status is not set. To avoid unwanted overwrites during checkIn DIS version number is checked.", null, DisplayName = "21 SAP set check out status")]
		[System.ComponentModel.Editor(typeof(VALSALOR.PlmJobManager.JobServer.SubActions.ON_OFF_Selector_cls), typeof(System.Drawing.Design.UITypeEditor))] public string CheckOutStatusSet
		{
			// ON/OFF text, read as a bool through CheckOutStatusSet_isON.
			get { return _CheckOutStatusSet; }
			set { _CheckOutStatusSet = value;
			}
		}
		/// <summary>
		/// nbr:#New: 3.1475;05.09.2018
		/// </summary>
		public bool CheckOutStatusSet_isON
		{
			// Uses the same OnOff conversion as the other *_isON properties. This is the only
			// place in the class that reads CheckOutStatusSet.
			get { return VALSALOR.Tools.JF_Tools.TxtToBool(CheckOutStatusSet, VALSALOR.Tools.JF_Tools.BoolToTxtType_enum.OnOff, false); }
		}

		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("OFF", "ON/OFF", "if 'ON' then a newer SAP version will be overwritten\r\nif 'OFF' then there will be a check if there is a newer SAP version, if so checkin wont be done", null, DisplayName = "22 SAP CheckIn Overwrite newer SAP-DIS Versions")]
		[System.ComponentModel.Editor(typeof(VALSALOR.PlmJobManager.JobServer.SubActions.ON_OFF_Selector_cls), typeof(System.Drawing.Design.UITypeEditor))] public string CiOverwriteNewerSAPVersions
		{
			// ON/OFF text, interpreted only through CiOverwriteNewerSAPVersions_isON below.
			get { return _CiOverwriteNewerSAPVersions; }
			set { _CiOverwriteNewerSAPVersions = value;
			}
		}
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		public bool CiOverwriteNewerSAPVersions_isON
		{
			// Converts in OnOff mode with false as the last argument, like the other *_isON
			// properties.
			get { return VALSALOR.Tools.JF_Tools.TxtToBool(CiOverwriteNewerSAPVersions, VALSALOR.Tools.JF_Tools.BoolToTxtType_enum.OnOff, false); }
		}
	
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("OFF", "ON/OFF", "if 'ON' then attributes of the document will be exported into .xml file\r\nif 'OFF' then not", null, DisplayName = "23 SAP Get Attributes of Documents")]
		[System.ComponentModel.Editor(typeof(VALSALOR.PlmJobManager.JobServer.SubActions.ON_OFF_Selector_cls), typeof(System.Drawing.Design.UITypeEditor))] public string DISAttributesExport
		{
			// ON/OFF text. It is offered for DSC_SAPNxPartProcess and DSC_SAPCustomProcess, but
			// not for DSC_SAPJT.
			get { return _DISAttributesExport; }
			set { _DISAttributesExport = value;
			}
		}
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		public bool DISAttributesExport_isON
		{
			// Bool view of DISAttributesExport, using the same OnOff conversion.
			get { return VALSALOR.Tools.JF_Tools.TxtToBool(DISAttributesExport, VALSALOR.Tools.JF_Tools.BoolToTxtType_enum.OnOff, false); }
		}
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("ON", "ON/OFF", "if TryRun=ON  then DIS Parts will NOT be checked in\r\nif TryRun=OFF then DIS Parts will be checked into SAP\r\nENV JobMgr_TryRun\r\n[Default=ON] // [#New: 3.1488;28.01.2019;P.Lang]", null, DisplayName = "24 TryRun ON/OFF")]
		[System.ComponentModel.Editor(typeof(VALSALOR.PlmJobManager.JobServer.SubActions.ON_OFF_Selector_cls), typeof(System.Drawing.Design.UITypeEditor))] public string TryRun
		{
			get
			{
				// Every read writes the value again to the process environment variable named by
				// ENV_TryRun. That keeps the variable equal to the property even if it was changed
				// in between, and TryRun_isON triggers this too.
				VALSALOR.Tools.JF_Tools_OS.SetEnvironmentVariables(TryRun_lp, EnvironmentVariableTarget.Process, ENV_TryRun);
				return TryRun_lp;
			}
			set
			{
				// The backing field is set before the variable is written, so the variable
				// receives the new value.
				TryRun_lp = value;
				VALSALOR.Tools.JF_Tools_OS.SetEnvironmentVariables(TryRun_lp, EnvironmentVariableTarget.Process, ENV_TryRun);
			}
		}
		/// <summary>
		/// Backing field for TryRun. A read before any assignment passes null to the environment
		/// helper.
		/// </summary>
		private string TryRun_lp;
        /// <summary>
        /// Name of the process environment variable that mirrors TryRun.
        /// </summary>
        const string ENV_TryRun = "JobMgr_TryRun";

		/// <summary>
		/// nbr:3.1097
		/// </summary>
		public bool TryRun_isON
		{
			// Reads through the TryRun getter rather than TryRun_lp, so each check also rewrites
			// JobMgr_TryRun.
			get { return VALSALOR.Tools.JF_Tools.TxtToBool(TryRun, VALSALOR.Tools.JF_Tools.BoolToTxtType_enum.OnOff, false); }
		}
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("13-NXDataBackToSAPLog", "13-NXDataBackToSAPLog XX-NXDataBackToSAPLog", "subdir to place Back to SAP Ci/Unlog file\r\n#Doc: %JobRoot_DP%\\13-NXDataBackToSAPLog\r\n", null, DisplayName = "25 subdir to place Back to SAP Ci/Unlog files")]
		public string NXDataBackToSAPLog_TP
		{
			// Subdirectory name stored as given. No path is combined and no directory is created
			// for it in this class.
			get { return _NXDataBackToSAPLog_TP; }
			set { _NXDataBackToSAPLog_TP = value;
			}
		}
		/// <summary>
		/// nbr:3.1448;03.03.2019
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "#JobRule.SelObjectsBy_Status#", "Defines all including or Excluding states for the CI and CO [#New: 3.1475;05.09.2018;M.Kurz]", null, DisplayName = "26 Include/Exclude Status for CO and CI")]
		public string IncludeExcludeStateList
		{
			// Stored unparsed. Nothing in this class splits or evaluates the state list.
			get { return _IncludeExcludeStateList; }
			set { _IncludeExcludeStateList = value;
			}
		}
		#endregion


        #region "NXPartUpdate / NXRefileProcess"
		/// <summary>
		/// nbr:3.1491;01.02.2019
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("- - - - - - -", "- - - - - - -", "Please dont insert value it is a paramter - group - seperator", null, DisplayName = "30 - - - NXPartUpdate settings - - -")]
		public string NXPU_SettingSeperator
		{
			get { return _NXPU_SettingSeperator; }
			set { _NXPU_SettingSeperator = value;
			}
		}
		/// <summary>
		/// nbr:3.0951;27.06.2018
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("NXPU_CustomStart.cmd", "NXPU_CustomStart.cmd", "defines custom script to run NX Refile / NX PartUpdate [Default=NXPU_CustomStart.cmd]\r\n#Doc: if value empty then custom script is not used", null, DisplayName = "31 custom script file name")]
		public string NXPU_CustomStart_cmd_NE
		{
			// Holds only a file name. No directory is combined with it in this class.
			get { return _NXPU_CustomStart_cmd_NE; }
			set { _NXPU_CustomStart_cmd_NE = value;
			}
		}
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "\\\\PLMServer\\PLMShare\\NX110SiteDir", "path to UGII_SITE_DIR \r\n#Doc: to set UGII_SITE_DIR to startup dir of Job/Process then please set value to: %JobRoot_DP%\r\n#Doc: ENV:UGII_SITE_DIR contais value", null, DisplayName = "32 UGII_SITE_DIR")]
		public string NXPU_UGII_SITE_DIR
		{
			// Offered for DSC_SAPNxPartProcess and for DSC_SAPJT, as are the two startup file
			// names after it.
			get { return _NXPU_UGII_SITE_DIR; }
			set { _NXPU_UGII_SITE_DIR = value;
			}
		}
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "NXPU_UGII_LOCAL_USER_DEFAULTS.dpv", "NX UGII_LOCAL_USER_DEFAULTS file for NX-Refile NX-PartUpdate\r\n#Doc: file need to be located in %JobRoot_DP%\\startup\\\r\n#Doc: ENV:UGII_LOCAL_USER_DEFAULTS_NE contains filename", null, DisplayName = "33 UGII_LOCAL_USER_DEFAULTS file")]
		public string NXPU_UGII_LOCAL_USER_DEFAULTS_NE
		{
			get { return _NXPU_UGII_LOCAL_USER_DEFAULTS_NE; }
			set { _NXPU_UGII_LOCAL_USER_DEFAULTS_NE = value;
			}
		}
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("NXPU_LOAD_OPTIONS_LoadCompNO.def", "NXPU_LOAD_OPTIONS_LoadCompNO.def NXPU_LOAD_OPTIONS_LoadCompYES.def NXPU_LOAD_OPTIONS_LoadCompAsSaved.def", "NX LOAD_OPTIONS file for NX-Refile NX-PartUpdate\r\n#Doc: file need to be located in %JobRoot_DP%\\startup\\\r\n#Doc: ENV: UGII_LOAD_OPTIONS_NE contains filename", null, DisplayName = "34 UGII_LOAD_OPTIONS file")]
		public string NXPU_UGII_LOAD_OPTIONS_NE
		{
			get { return _NXPU_UGII_LOAD_OPTIONS_NE; }
			set { _NXPU_UGII_LOAD_OPTIONS_NE = value;
			}
		}
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "PU_ResClRules_NxSylogPartSections.xml", "Nx.syslog ResClRules to analyse NxPart-Syslog-Section\r\n#Doc: file need to be located in %JobRoot_DP%\\Resources\\", null, DisplayName = "35 NX.sylog ResClRules for each part")]
		public string NXPU_ResClRulesNxSylogPartSections_NE
		{
			// Rules file for the per-part syslog sections. The global check file below is a
			// separate setting, and SubActionParameterNamesGet offers both only for
			// DSC_SAPNxPartProcess.
			get { return _NXPU_ResClRulesNxSylogPartSections_NE; }
			set { _NXPU_ResClRulesNxSylogPartSections_NE = value;
			}
		}
		/// <summary>
		/// nbr:3.1410
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "PU_ResClRules_NxSyslogGlobal.xml", "Nx.syslog ResClRules to analyse global NX.syslog\r\n#Doc: file need to be located in %JobRoot_DP%\\Resources\\", null, DisplayName = "36 NX.sylog ResClRules for global NX.syslog checks")]
		public string NXPU_ResClRulesNxSyslogGlobalCheck_NE
		{
			get { return _NXPU_ResClRulesNxSyslogGlobalCheck_NE; }
			set { _NXPU_ResClRulesNxSyslogGlobalCheck_NE = value;
			}
		}
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("10-PartUpdateLog", "10-PartUpdateLog -or- 10-RfUpdateLog -or- 11-PartUpdateLog -or- 11-RfUpdateLog", "Defines subdir to place PartUpdate logfiles into JobRoot_DP\r\n#Doc: %JobRoot_DP%\\10-PartUpdateLog\r\n#Doc: ", null, DisplayName = "37 subdir to place Rf/PartUpdate log files")]
		public string NXPU_Log_TP
		{
			// Log subdirectory name stored as given. It is offered only for DSC_SAPNxPartProcess.
			get { return _NXPU_Log_TP; }
			set { _NXPU_Log_TP = value;
			}
		}
	
		#endregion

            
		#region "NXCheckBox CB12"
		/// <summary>
		/// nbr:3.1375;22.08.2018
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("- - - - - - -", "- - - - - - -", "Please dont insert value it is a paramter - group - seperator", null, DisplayName = "40 - - - NXCheckBox CB12 settings - - -")]
		public string NXCB12_SettingSeperator
		{
			get { return _NXCB12_SettingSeperator; }
			set { _NXCB12_SettingSeperator = value;
			}
		}
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("CBMgrConfig_DSCSAPCB12.xml", "CBMgrConfig_DSCSAPCB12.xml", "Name of NXCheckBox config file for CB12 [Default:CBMgrConfig_DSCSAPCB12.xml]\r\n#Doc:File is located in folder %JobMgr_Root_DP%\\02-BinClient.Custom\\..", null, DisplayName = "41 NXCheckBox CBMgrConfig.xml file")]
		public string NXCB12_CBconfigXml
		{
			// Config file name for the CB12 check. Like the two extract settings below, it is
			// offered only for DSC_SAPNxPartProcess.
			get { return _NXCB12_CBconfigXml; }
			set { _NXCB12_CBconfigXml = value;
			}
		}
		/// <summary>
		/// Help-text fragment shared by both CB extract settings. It is declared const because
		/// attribute arguments must be constant expressions, and a const can be concatenated inside
		/// them.
		/// </summary>
		const string SubActionSettingsXml_doc = "#Doc: file need to be in directory %JobRoot_DP%\\SubActionSettings\\.";
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("NXCB1Extract*.xml", "NXCB1Extract_#CBTools_2012_05_#CBExtractExecute.xml", "SubActionSettings.xml file for NXCB-1 extract process\r\n" + SubActionSettingsXml_doc, null, DisplayName = "42 NXCB-1 - SubActionSettingsXmL")]
		[System.ComponentModel.Editor(typeof(VALSALOR.PlmJobManager.JobServer.SubActions.SubActionXML_Selector_cls), typeof(System.Drawing.Design.UITypeEditor))] public string NXCB12_CB1Extract_SubActionSettingsXml
		{
			// Names the SubActionSettings xml for the first CB extract, chosen through
			// SubActionXML_Selector_cls. The next property does the same for the second extract.
			get { return _NXCB12_CB1Extract_SubActionSettingsXml; }
			set { _NXCB12_CB1Extract_SubActionSettingsXml = value;
			}
		}
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("NXCB2Extract*.xml", "NXCB2Extract_#CBTools_2012_05_#CBExtractExecute.xml", "SubActionSettings.xml file for NXCB-2 extract process\r\n" + SubActionSettingsXml_doc, null, DisplayName = "43 NXCB-2 - SubActionSettingsXmL")]
		[System.ComponentModel.Editor(typeof(VALSALOR.PlmJobManager.JobServer.SubActions.SubActionXML_Selector_cls), typeof(System.Drawing.Design.UITypeEditor))] public string NXCB12_CB2Extract_SubActionSettingsXml
		{
			get { return _NXCB12_CB2Extract_SubActionSettingsXml; }
			set { _NXCB12_CB2Extract_SubActionSettingsXml = value;
			}
		}
		#endregion

			
		#region "Config Settings"
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "", "dummy parameter to transfer params define in Job Scripts/Param.-> JC.Refile.Param", null)]
		public string RfParam
		{
			// No local storage: get and set forward to the nested refile object, so this value and
			// CLAs_RfnObj.RfParam are always the same. The constructor creates that object first,
			// so the forwarding has a target.
			get { return CLAs_RfnObj.RfParam; }
			set { CLAs_RfnObj.RfParam = value;
			}
		}

        #endregion

		#region "Meta Info File Get via ++convert.exe"
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("- - - - - - -", "- - - - - - -", "Please dont insert value it is a paramter - group - seperator", null, DisplayName = "20 - - - Meta Info File Get via ++convert.exe - - -")]
		public string MetaInfoFileGet_SettingSeperator
		{
			get { return _MetaInfoFileGet_SettingSeperator; }
			set { _MetaInfoFileGet_SettingSeperator = value;
			}
		}
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "%ProgramFiles%\\SubDir\\ProgramName.exe", "Full path to the ++convert.exe from DSC", "21 Program to get Meta info File")]
		public string MetaInfoFileGetProg_DPNE
		{
			// Program path stored exactly as typed. Nothing in this class expands environment
			// references in it.
			get { return _MetaInfoFileGetProg_DPNE; }
			set { _MetaInfoFileGetProg_DPNE = value;
			}
		}
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "-opt1=Value1 -Dest_DP='%temp%\\SubDir'", "Commandline Arguments for ++convert.exe from DSC", "22 Arguments to get Meta info File")]
		public string MetaInfoFileGetArguments
		{
			// Argument string passed along as one unsplit value.
			get { return _MetaInfoFileGetArguments; }
			set { _MetaInfoFileGetArguments = value;
			}
		}
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute(-1, "600", "Max duration (in sec) to excute shell program.\r\nValue <=0 no Limit\r\nValue >0 Max duration in SEC", "23 Max duration to get Meta info File")]
		public int MetaInfoFileGetDurationSEC
		{
			// Whole seconds. Unlike CustomProcessDurationMaxSEC, neither this nor JTGenDurationSEC
			// has a millisecond companion in this class.
			get { return _MetaInfoFileGetDurationSEC; }
			set { _MetaInfoFileGetDurationSEC = value;
			}
		}
		#endregion

		#region "JT gen"
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("- - - - - - -", "- - - - - - -", "Please dont insert value it is a paramter - group - seperator", null, DisplayName = "30 - - - JT gen settings - - -")]
		public string JTGen_SettingSeperator
		{
			get { return _JTGen_SettingSeperator; }
			set { _JTGen_SettingSeperator = value;
			}
		}
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "%ProgramFiles%\\SubDir\\ProgramName.exe", "Full path to the program to generate JT files", "31 Program to generate JT Files")]
		public string JTGenProg_DPNE
		{
			// Program path for JT generation, stored as typed and offered only for DSC_SAPJT.
			get { return _JTGenProg_DPNE; }
			set { _JTGenProg_DPNE = value;
			}
		}
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "-opt1=Value1 -Dest_DP='%temp%\\SubDir'", "Commandline Arguments to generate JT files", "32 Arguments to generate JT Files")]
		public string JTGenArguments
		{
			// One unsplit argument string for the JT program.
			get { return _JTGenArguments; }
			set { _JTGenArguments = value;
			}
		}
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute(-1, "600", "Max duration (in sec) to excute shell program.\r\nValue <=0 no Limit\r\nValue >0 Max duration in SEC", "33 Max duration to generate JT Filese")]
		public int JTGenDurationSEC
		{
			get { return _JTGenDurationSEC; }
			set { _JTGenDurationSEC = value;
			}
		}
		#endregion

		#region "ENV VARs"
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("- - - - - - -", "- - - - - - -", "Please dont insert value it is a paramter - group - seperator", null, DisplayName = "40 - - - Environment VARs - - -")]
		public string EnvironmentVars_SettingSeperator
		{
			get { return _EnvironmentVars_SettingSeperator; }
			set { _EnvironmentVars_SettingSeperator = value;
			}
		}
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "create3DViewables", "Environmant variable PLM_INSTID for JT generation via DSC NX_Create3DViewables.exe", "40 ENV var PLM_INSTID")]
		public string PLM_INSTID
		{
			// PLM_INSTID and the two PLM_INSTDIR settings are plain strings. Unlike TryRun and the
			// cache path, nothing in this class writes them into the environment.
			get { return _PLM_INSTID; }
			set { _PLM_INSTID = value;
			}
		}
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "c:\\dirname\\create3DViewables", "Environmant variable PLM_INSTDIR for JT generation via DSC NX_Create3DViewables.exe", "41 ENV var PLM_INSTDIR")]
		public string PLM_INSTDIR
		{
			get { return _PLM_INSTDIR; }
			set { _PLM_INSTDIR = value;
			}
		}
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "c:\\dirname\\create3DViewables", "Environmant variable PLM_INSTDIR_CONF for JT generation via DSC NX_Create3DViewables.exe", "41 ENV var PLM_INSTDIR_CONF")]
		public string PLM_INSTDIR_CONF
		{
			get { return _PLM_INSTDIR_CONF; }
			set { _PLM_INSTDIR_CONF = value;
			}
		}
		#endregion
		#region "Custom Process"
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("- - - - - - -", "- - - - - - -", "Please dont insert value it is a paramter - group - seperator", null, DisplayName = "10 - - - Define Custom Process - - -")]
		public string CustomProcess_SettingSeperator
		{
			get { return _CustomProcess_SettingSeperator; }
			set { _CustomProcess_SettingSeperator = value;
			}
		}
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("#Please set process title#", "Update Part via CustomProcess", "", "11 Custom Process Title")]
		public string CustomProcessTitel
		{
			// Free title text. It is offered only for DSC_SAPCustomProcess, together with the
			// program, arguments and max duration.
			get { return _CustomProcessTitel; }
			set { _CustomProcessTitel = value;
			}
		}
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "%ProgramFiles%\\SubDir\\ProgramName.exe", "Full path to Custom Program\r\n#Doc: you can use also environment variables", "12 Custom Program to execute")]
		public string CustomProcessProgram_DPNE
		{
			// Program path for the custom process, stored as typed.
			get { return _CustomProcessProgram_DPNE; }
			set { _CustomProcessProgram_DPNE = value;
			}
		}
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "/Para1=Value1 /Para2='%temp%\\SubDir'", "Commandline arguments/parameter for Custom Program\r\n#Doc: you can use also environment variables", "13 Custom Program commandline arguments")]
		public string CustomProcessProgram_Args
		{
			get { return _CustomProcessProgram_Args; }
			set { _CustomProcessProgram_Args = value;
			}
		}
		/// <summary>
		/// nbr:3.1097
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute(-1, "600", "Max duration (in sec) to excute custom program\r\nValue <=0 no Limit\r\nValue >0 Max duration in SEC", "14 Max duration to run Custom Program")]
		public int CustomProcessDurationMaxSEC
		{
			// Seconds, also read in milliseconds through CustomProcessDurationMaxInMsec.
			get { return _CustomProcessDurationMaxSEC; }
			set { _CustomProcessDurationMaxSEC = value;
			}
		}
		public int CustomProcessDurationMaxInMsec
		{
			// checked makes the multiplication throw OverflowException instead of wrapping. For
			// example, 600 gives 600000 and -1 gives -1000, while any value outside ±2147483
			// seconds throws on read.
			get { return checked(CustomProcessDurationMaxSEC * 1000); }
		}
		#endregion

	    #region "define SubAction Params by enum"
	    /// <summary>
	    /// defines order off parameter in gui
	    /// </summary>
		/// <remarks>
		///  nbr:3.1097
	    /// </remarks>
	    private static IEnumerable<VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls> SubActionParameterNamesGet(SubAction_Enums SubAction_p)
		{
			// Lazy iterator: nothing runs until the sequence is enumerated, and each
			// ClaParamInfo_cls.Get call happens as the consumer advances. UnKown, DSC_SAPUnlock
			// and DSC_SAPExpo match no case and give an empty sequence. The strings are lookup
			// keys, and most are property names of this class, so renaming such a property means
			// changing its string here too.
			switch (SubAction_p) {
				// Part process: basic, cache, SAP, NXPU and CB12 groups, in this display order.
				// UpdateStructureOnCheckIn and DeleteOriginalsOnCheckIn are not offered here.
				case SubAction_Enums.DSC_SAPNxPartProcess:
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("Basic_SettingSeperator");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("PartProcessMethode");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("NXCachePath_Auto");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("NXCachePath_DP");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("SAPSetting_Seperator");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("CheckOutStatusSet");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("DISAttributesExport");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("TryRun");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("CiOverwriteNewerSAPVersions");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("IncludeExcludeStateList");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("NXPU_SettingSeperator");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("NXPU_CustomStart_cmd_NE");            
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("NXPU_UGII_SITE_DIR");                   
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("NXPU_UGII_LOCAL_USER_DEFAULTS_NE");     
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("NXPU_UGII_LOAD_OPTIONS_NE");            
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("NXPU_ResClRulesNxSylogPartSections_NE");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("NXPU_ResClRulesNxSyslogGlobalCheck_NE");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("NXPU_Log_TP");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("NXCB12_SettingSeperator");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("NXCB12_CBconfigXml");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("NXCB12_CB1Extract_SubActionSettingsXml");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("NXCB12_CB2Extract_SubActionSettingsXml");
					break;
				// JT generation: no PartProcessMethode, SAP separator or CheckOutStatusSet, but it
				// adds the meta-info, JT program and PLM_* groups.
				case SubAction_Enums.DSC_SAPJT:
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("Basic_SettingSeperator");

					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("NXCachePath_Auto");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("NXCachePath_DP");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("NXPU_UGII_SITE_DIR");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("NXPU_UGII_LOCAL_USER_DEFAULTS_NE");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("NXPU_UGII_LOAD_OPTIONS_NE");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("UpdateStructureOnCheckIn");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("DeleteOriginalsOnCheckIn");

					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("JobTemp_DP");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("TryRun");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("ResultClassificationCustom_DPNE");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("IncludeExcludeStateList");

					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("MetaInfoFileGet_SettingSeperator");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("MetaInfoFileGetProg_DPNE");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("MetaInfoFileGetArguments");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("MetaInfoFileGetDurationSEC");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("JTGen_SettingSeperator");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("JTGenProg_DPNE");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("JTGenArguments");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("JTGenDurationSEC");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("EnvironmentVars_SettingSeperator");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("PLM_INSTID");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("PLM_INSTDIR");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("PLM_INSTDIR_CONF");

					break;
				// Custom process: its own separator and program settings come first, then the SAP
				// group. Basic and cache settings, including NXCachePath_Auto, are not offered.
				case SubAction_Enums.DSC_SAPCustomProcess:
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("CustomProcess_SettingSeperator");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("CustomProcessTitel");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("CustomProcessProgram_DPNE");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("CustomProcessProgram_Args");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("CustomProcessDurationMaxSEC");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("SAPSetting_Seperator");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("CheckOutStatusSet");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("DISAttributesExport");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("TryRun");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("CiOverwriteNewerSAPVersions");
					yield return VALSALOR.PlmJobManager.JobServer.SubActions.ClaParamInfo_cls.Get("IncludeExcludeStateList");
					break;
			}
		}
        #endregion

        #region "nested classes"
        #region "Imported to Common"
        /// <summary>
        /// nbr:3.1097; 3.1403;22.10.2018; added settings Analysis and Part Update
        /// </summary>
        [Flags()]
		public enum PartProcessMethode_Enum : int
		{
			/// <summary>
			/// Values are single bits from 1 to 32 under [Flags], so a combination parsed from a
			/// comma list keeps each member distinguishable. Each Description lists the steps of
			/// that method.
			/// </summary>
			[Description("Process is UnKown nothing will be done !! please check config !!")]
			UnKown = 1,
			[Description("!! 3.1403;22.10.2018;P.Lang;Development in Process  !! Process: ALV1 Analysis variant 1 // #Steps:  WebS:Chk - CO:Log:No - CBEx1 - CBEx2 - CBC12 - EVAL - CI:No")]
			ALV1 = 2,
			[Description("!! 3.1403;22.10.2018;P.Lang;Development in Process  !! Process: ALV1 'Analysis variant 2' // #Steps: WebS:Chk - CO:Log:No - CBEx1 - PU - CBEx2 - CBC12 - EVAL - CI:No")]
			ALV2 = 4,
			[Description("!! 3.1403;22.10.2018;P.Lang;Development in Process !!  Process: PUV1 'Part Update only' // #Steps: WebS:Chk - CO:Log:Yes - PU - EVAL - CI/CU")]
			PUV1 = 8,
			[Description("Process: PUV2 'Part Update - NxCheckBox (enhanced check)' // #Steps: WebS:Chk - CO:Log:Yes - CBEx1 - PU - CBEx2 - CBC12 - EVAL - CI/CU")]
			PUV2 = 16,
			[Description("!! 3.1403;22.10.2018;P.Lang;Development in Process  !! Process PUV3 'Part Update - NxCheckBox (deep Check)' // #Steps: WebS:Chk - CO:Log:Yes - CBEx1 - CBEx2 - CBC12 - PU - CBEx3 - CBC23 - EVAL - CI/CU")]
			PUV3 = 32
		}

		/// <summary>
		/// nbr:3.1097
		/// </summary>
		public enum SubAction_Enums : int
		{
			/// <summary>
			/// UnKown is 0, the default of the type, which SubAction_Enum also starts from before
			/// parsing. The other values are powers of two.
			/// </summary>
			UnKown = 0,
			DSC_SAPNxPartProcess = 1,
			DSC_SAPUnlock = 4,
			DSC_SAPExpo = 8,
			DSC_SAPJT = 16,
			DSC_SAPCustomProcess = 32
		}
        #endregion
        #endregion
	}
}
