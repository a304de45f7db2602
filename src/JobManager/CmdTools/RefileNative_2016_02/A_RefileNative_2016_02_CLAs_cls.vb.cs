using System;
using JobManager.CmdTools.Controller;

namespace JobManager.CmdTools.RefileNative_2016_02 {
	/// <summary>
	/// Definition of all CLAs(Command Line Arguments) des Commandos.
	///  </summary>
	public class CLAs_cls : JobManager.CmdTools.CLAGlobals {
		/// <summary>
		/// ListOfString: 1 ParamAsString
		/// </summary>
		private string RfParam_lp = "";
		private string _RfTarget_DP;
		/// <summary>
		/// <para>Defines .prt path source-replace (Optional switch)</para>
		/// <para>Use in conjunction with -RfTargetReplSourceWith_DP</para>
		/// <para>DONT use it in conjunction -RfTarget_DP</para>
		///  </summary>
		private string _RfTargetReplSource_DP;
		/// <summary>
		/// <para>Defines .prt part replace with value (Optional)</para>
		/// <para>Use in conjunction with -RfTargetReplSource_DP</para>
		/// <para>DONT use it in conjunction -RfTarget_DP</para>
		///  </summary>
		private string _RfTargetReplSourceWith_DP;
		private string _RfEnv_JobMgr_nRfNXcash_DP;
		private string _RfProg_DPNE;
		private bool _RfNXcashUpdate;
		private string _SubAction;
		private string RfProg_Use_DPNE_loc = "";

		/// <summary>
		/// The parser fills the public properties of this instance through the boxed reference, so
		/// the attribute defaults and setters below decide the final values.
		/// </summary>
		public CLAs_cls(JobManager.CmdTools.DomainModel.CommandLineArguments commandlineArguments) {
			object thisObj_l = this;
			this.hasAnyValideArguments = VALSALOR.Tools.CLA.Tools.ApplCLAs_Parse(commandlineArguments, ref thisObj_l);
		}

		/// <summary>
		/// Builds the same arguments from a sub-action settings file resolved against the job root,
		/// so a settings file and a command line yield identical option objects.
		/// </summary>
		public static CLAs_cls GetByXml(string SubActionSettingsXml_p) {
			VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls SubActionSettings_Obj_l = null;
			SubActionSettings_Obj_l = VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls.ReadFromXml(VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls.SettingsXmlFileDPNEGet(SubActionSettingsXml_p, CLAGlobal.Instance.JobRoot_DP), false);
			JobManager.CmdTools.DomainModel.CommandLineArguments commandlineArguments_Loc1 = new JobManager.CmdTools.DomainModel.CommandLineArguments(SubActionSettings_Obj_l.ParamListOfStringGet().AsReadOnly());
			return new CLAs_cls(commandlineArguments_Loc1);
		}

		/// <summary>
		/// ListOfString: 1 ParamAsString
		/// </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "", @"additonal refile paramter (Optional)", null)]
		public string RfParam {
			get { return RfParam_lp; }
			// Every pair of single quotes is stripped, so an argument passed as '' becomes empty;
			// a null value would throw here.
			set { RfParam_lp = value.Replace("''", ""); }
		}
		/// <summary>
		/// Defines where to output refiled parts (Optional)
		/// DONT use it in conjunction with -RfTargetReplSource_DP or -RfTargetReplSourceWith_DP
		///  </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "\\\\PLMServer\\PLMShare\\NxDataRefiled", "Defines where to output refiled parts (Optional)\r\nDONT use it in conjunction with -RfTargetReplSource_DP or -RfTargetReplSourceWith_DP", null)]
		public string RfTarget_DP {
			get { return _RfTarget_DP; }
			set { _RfTarget_DP = value; }
		}
		/// <summary>
		/// Defines .prt path source-replace (Optional switch)
		/// Use in conjunction with -RfTargetReplSourceWith_DP
		/// DONT use it in conjunction -RfTarget_DP
		///  </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "\\\\PLMServer\\PLMShare\\NxData", "Defines .prt path source-replace (Optional switch)\r\nUse in conjunction with -RfTargetReplSourceWith_DP\r\nDONT use it in conjunction -RfTarget_DP", null)]
		public string RfTargetReplSource_DP {
			get { return _RfTargetReplSource_DP; }
			set { _RfTargetReplSource_DP = value; }
		}
		/// <summary>
		/// Defines .prt part replace with value (Optional)
		/// Use in conjunction with -RfTargetReplSource_DP
		/// DONT use it in conjunction -RfTarget_DP
		///  </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "\\\\PLMServer\\PLMShare\\NxDataRefiled", "Defines .prt part replace with value (Optional)\r\nUse in conjunction with -RfTargetReplSource_DP\r\nDONT use it in conjunction -RfTarget_DP", null)]
		public string RfTargetReplSourceWith_DP {
			get { return _RfTargetReplSourceWith_DP; }
			set { _RfTargetReplSourceWith_DP = value; }
		}
		/// <summary>
		/// Defines path to NxCash Dir (Optional)
		///  </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "\\\\PLMServer\\PLMShare\\NxDataCash", @"Defines path to NxCash Dir (Optional)", null)]
		public string RfEnv_JobMgr_nRfNXcash_DP {
			get { return _RfEnv_JobMgr_nRfNXcash_DP; }
			set { _RfEnv_JobMgr_nRfNXcash_DP = value; }
		}
		/// <summary>
		/// Both checks go through RfProg_Use_DPNE, so they see the resolved program path, not the
		/// raw argument.
		/// </summary>
		public bool RfProg_DPNE_is_part_utilityexe {
			get { return RfProg_Use_DPNE.ToLower().EndsWith("part_utility.exe"); }
		}
		public bool RfProg_DPNE_is_refile_part {
			get { return RfProg_Use_DPNE.ToLower().EndsWith("refile_part.exe"); }
		}
		/// <summary>
		/// full path to refile_part.exe / part_utility.exe
		///  </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "", @"full path to refile_part.exe / part_utility.exe", null)]
		public string RfProg_DPNE {
			get { return _RfProg_DPNE; }
			set { _RfProg_DPNE = value; }
		}
		/// <summary>
		/// Resolution order: an explicit -RfProg_DPNE wins; otherwise UGII_NXBIN_DIR overrides
		/// UGII_ROOT_DIR when both are set. If none of them is set, the value from the previous
		/// call is reused.
		/// </summary>
		public string RfProg_Use_DPNE {
			get {
				if (RfProg_DPNE != "") {
					RfProg_Use_DPNE_loc = RfProg_DPNE;
				} else {
					if (CLAGlobal.Instance.UGII_ROOT_DIR != "") {
						RfProg_Use_DPNE_loc = System.IO.Path.Combine(CLAGlobal.Instance.UGII_ROOT_DIR, "refile_part.exe");
					}
					if (CLAGlobal.Instance.UGII_NXBIN_DIR != "") {
						RfProg_Use_DPNE_loc = System.IO.Path.Combine(CLAGlobal.Instance.UGII_NXBIN_DIR, "refile_part.exe");
						// Only the NXBIN location is checked on disk; falling back to
						// part_utility.exe there does not check that it exists either.
						if (!System.IO.File.Exists(RfProg_Use_DPNE_loc)) {
							RfProg_Use_DPNE_loc = System.IO.Path.Combine(CLAGlobal.Instance.UGII_NXBIN_DIR, "part_utility.exe");
						}
					}
				}
				// Environment references are expanded first, then doubled backslashes are
				// collapsed, e.g. "C:\\nx\\refile_part.exe" becomes "C:\nx\refile_part.exe". A
				// leading UNC "\\" is kept.
				string RfProg_Expanded_loc = VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet(RfProg_Use_DPNE_loc);
				RfProg_Use_DPNE_loc = (RfProg_Expanded_loc.StartsWith("\\\\") ? "\\" : "") + RfProg_Expanded_loc.Replace("\\\\", "\\");
				return RfProg_Use_DPNE_loc;
			}
		}
		/// <summary>
		/// #Doc: if Option is set then succesfull refiled NX.Parts will be copyed to dir of paramter: -RfEnv_JobMgr_nRfNXcash_DP
		///  </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute(false, "true/false", @"#Doc: if Option is set then succesfull refiled NX.Parts will be copyed to dir of paramter: -RfEnv_JobMgr_nRfNXcash_DP", null)]
		public bool RfNXcashUpdate {
			get { return _RfNXcashUpdate; }
			set { _RfNXcashUpdate = value; }
		}
		/// <summary>
		/// defines the sub action of 'RefileNative_2016_02'
		///  </summary>
		[VALSALOR.Tools.CLA.Tools.ParamAttribute("", "PartByPart", @"defines the sub action of 'RefileNative_2016_02'", null)]
		public string SubAction {
			get { return _SubAction; }
			set { _SubAction = value; }
		}
		/// <summary>
		/// Any name Enum.Parse rejects, including null or a different casing, maps to UnKown
		/// instead of throwing. A numeric string is also accepted by Enum.Parse.
		/// </summary>
		public SubAction_Enums SubAction_Enum {
			get {
				SubAction_Enums SubActionLocal_Loc1 = default(SubAction_Enums);
				try {
					SubActionLocal_Loc1 = (SubAction_Enums)System.Convert.ToInt32(Enum.Parse(typeof(SubAction_Enums), SubAction));
				} catch (Exception) {
					SubActionLocal_Loc1 = SubAction_Enums.UnKown;
				}
				return SubActionLocal_Loc1;
			}
		}
		public enum SubAction_Enums {
			UnKown = 0,
			PartByPart = 1
		}
	}
}
