/*
 * Parses an NX syslog file into header values and per-object sections, then classifies each
 * processed object against that log and records the outcome on the object's process data.
 * NXSysLogAnlyseRun must run first: it reads the file once, fills the NxSyslogHeaderData_cls
 * values and cuts the log into NxSysLogSection_cls entries in NXObjectSections, each opened by a
 * check-box or load line and closed by a finish or save line. For each object,
 * NXSyslogAnalyseCheckBox then finds the matching section, applies global rules (once per log,
 * over all lines, cached under a lock) and application rules (over that section only), writes the
 * section to an archive text file and appends an end-of-log verdict. Results go either into named
 * result sections or, when none exist, into the concatenated message and code strings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.IO;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace JobManager.CmdTools
{
	public class NxSyslogAnalyse_cls
	{
		/// <summary>
		/// Path of the log to analyse; together with _LastAnalysed_DPNE and SysLogAnalyseDone it
		/// decides whether NXSysLogAnlyseRun reads the file again.
		/// </summary>
		private string _NxSyslog_DPNE;
		private bool _SysLogAnalyseDone;
		private NxSyslogData _NxSyslogData_Obj;
		/// <summary>
		/// Holds everything read from one log: header values, the file processing object whose line
		/// list every later step reads, and the sections in file order. ResetToDefaultValues clears
		/// the header and the part list but leaves NXObjectSections intact, so code that reloads
		/// must clear that list itself.
		/// </summary>
		public class NxSyslogData
		{
			private NxSyslogHeaderData_cls _NxSyslogHeaderData_Obj;
			private System.Collections.Generic.List<NxSyslogPartData_cls> _NxSyslogPartData_Objs;
			private VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls _NxSyslog_fp;


			private System.Collections.Generic.List<NxSysLogSection_cls> _NXObjectSections;


			public NxSyslogData()
			{
				this.NxSyslogHeaderData_Obj = new NxSyslogHeaderData_cls();
				this.NxSyslogPartData_Objs = new List<NxSyslogPartData_cls>();
				// Created with an empty path; NXSysLogAnlyseRun sets FileDef.File_DPNE on this
				// same object before reading, so the instance is reused across runs.
				this.NxSyslog_fp = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls("");
				this.NXObjectSections = new List<NxSysLogSection_cls>();
				this.ResetToDefaultValues();
			}

			public void ResetToDefaultValues()
			{
				this.NxSyslogHeaderData_Obj.ResetToDefaultValues();
				this.NxSyslogPartData_Objs.Clear();
			}

			public NxSyslogHeaderData_cls NxSyslogHeaderData_Obj
			{
        get {
          return this._NxSyslogHeaderData_Obj;
        }
				set {
					this._NxSyslogHeaderData_Obj = value;
				}
			}

			public List<NxSyslogPartData_cls> NxSyslogPartData_Objs
			{
        get {
          return this._NxSyslogPartData_Objs;
        }
				set {
					this._NxSyslogPartData_Objs = value;
				}
			}

			public VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls NxSyslog_fp
			{
        get {
          return this._NxSyslog_fp;
        }
				set {
					this._NxSyslog_fp = value;
				}
			}

			public List<NxSysLogSection_cls> NXObjectSections
			{
        get {
          return this._NXObjectSections;
        }
				set {
					this._NXObjectSections = value;
				}
			}


			/// <summary>
			/// Returns the first section, in log order, whose cliName matches the object, or null.
			/// A section matches when cliName equals ObjectCliName, equals ObjectFs_DPNE, equals
			/// ObjectFs_NE ignoring case, or when the object type is "master" and ObjectCliName
			/// starts with cliName; &amp; binds tighter than |, so the "master" test applies only
			/// to the prefix check. All four tests are evaluated for each section because | and
			/// &amp; do not short-circuit.
			/// </summary>
			public NxSysLogSection_cls SysLogSectionViaObjectGet(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj_p)
			{
				foreach (NxSysLogSection_cls nxCBSec_Obj in this.NXObjectSections)
				{
					if (ObjectData_Obj_p.ObjectCliName.Equals(nxCBSec_Obj.cliName) | ObjectData_Obj_p.ObjectFs_DPNE.Equals(nxCBSec_Obj.cliName) | ObjectData_Obj_p.ObjectFs_NE.ToUpper().Equals(nxCBSec_Obj.cliName.ToUpper()) | ObjectData_Obj_p.ObjectCliNameParse_Obj.ObjectTypeCLI.Equals("master") & ObjectData_Obj_p.ObjectCliName.StartsWith(nxCBSec_Obj.cliName))
					{
						return nxCBSec_Obj;
					}
				}
				return null;
			}

		}
		/// <summary>
		/// Key values from the log header. Start values are empty strings; NXSysLogAnlyseRun fills
		/// some of them only while still empty and overwrites others on every hit.
		/// </summary>
		public class NxSyslogHeaderData_cls
		{
			private string _NXVersion;
			private VALSALOR.PlmJobManager.JobServer.NXVersionInfo_cls _NXVersionInfo_Obj;
			private string _ORACLE_SERVER;
			private string _ORACLE_SID;
			private string _TCVersion;
			private string _TcSiteId;

			public NxSyslogHeaderData_cls()
			{
				this.NXVersionInfo_Obj = new VALSALOR.PlmJobManager.JobServer.NXVersionInfo_cls();
				this.ResetToDefaultValues();
			}

			public void ResetToDefaultValues()
			{
				this.NXVersion = "";
				this.NXVersionInfo_Obj.ResetToDefaultValues();
				this.ORACLE_SERVER = "";
				this.ORACLE_SID = "";
				this.TcSiteId = "";
				this.TCVersion = "";
			}

			public string NXVersion
			{
        get {
          return this._NXVersion;
        }
				set {
					this._NXVersion = value;
				}
			}

			public VALSALOR.PlmJobManager.JobServer.NXVersionInfo_cls NXVersionInfo_Obj
			{
        get {
          return this._NXVersionInfo_Obj;
        }
				set {
					this._NXVersionInfo_Obj = value;
				}
			}

			public string ORACLE_SERVER
			{
        get {
          return this._ORACLE_SERVER;
        }
				set {
					this._ORACLE_SERVER = value;
				}
			}

			public string ORACLE_SID
			{
        get {
          return this._ORACLE_SID;
        }
				set {
					this._ORACLE_SID = value;
				}
			}

			public string TCVersion
			{
        get {
          return this._TCVersion;
        }
				set {
					this._TCVersion = value;
				}
			}


			public string TcSiteId
			{
        get {
          return this._TcSiteId;
        }
				set {
					this._TcSiteId = value;
				}
			}


			/// <summary>
			/// True only when NXVersion, ORACLE_SERVER, ORACLE_SID and TcSiteId are all non-empty;
			/// TCVersion and NXVersionInfo_Obj are not checked. CompareString against "" treats
			/// null like an empty string, so null also counts as missing. After a run NXVersion is
			/// never empty because the final step prefixes "NX ", so in practice the other three
			/// decide.
			/// </summary>
			public bool AllKeysFound
			{
				get {
					return Operators.CompareString(this.NXVersion, "", false) != 0 & Operators.CompareString(this.ORACLE_SERVER, "", false) != 0 & Operators.CompareString(this.ORACLE_SID, "", false) != 0 & Operators.CompareString(this.TcSiteId, "", false) != 0;
				}
			}


		}
		public class NxSyslogPartData_cls
		{

			private string _PN;
			private string _PRN;

			public NxSyslogPartData_cls()
			{
			}

			public string PN
			{
        get {
          return this._PN;
        }
				set {
					this._PN = value;
				}
			}

			public string PRN
			{
        get {
          return this._PRN;
        }
				set {
					this._PRN = value;
				}
			}
		}

		/// <summary>
		/// Markers that open and close sections. A check-box section opens on a line that starts
		/// with cbStartSearchKey and contains loadSearchKey and closes on one that starts with
		/// cbStartSearchKey and contains closeSearchKey; a native section opens and closes on
		/// trimmed lines matching the Like patterns built from nativStartSearchKey or
		/// nativCloseSearchKey plus "*\*.prt*".
		/// </summary>
		public const string loadSearchKey = "Start loading part";
		public const string closeSearchKey = "Finished checking at";
		public const string cbStartSearchKey = "+++NxCheckBox ";
		public const string nativStartSearchKey = "Loading ";
		public const string nativCloseSearchKey = "Saved Basic ";
		/// <summary>
		/// Result of the global rules for the current log, computed at most once per log by
		/// NXSyslogSectionAnalyseViaResClRules; _ResClRuleGlobalDone marks that the attempt was
		/// made, so a null result is cached too. Both are reset under _ResClRuleGlobalLock when
		/// NXSysLogAnlyseRun reads a new log.
		/// </summary>
		private JobManagerResultClassification.ResultClassiRule_cls _ResClRuleGlobal_Obj;
		private bool _ResClRuleGlobalDone;
		private readonly object _ResClRuleGlobalLock = new object();
		/// <summary>
		/// Path of the last log read; with SysLogAnalyseDone it lets NXSysLogAnlyseRun skip reading
		/// the same file again.
		/// </summary>
		private string _LastAnalysed_DPNE = "";
		/// <summary>
		/// Entry point per object, after NXSysLogAnlyseRun has filled the sections. It classifies
		/// and archives the object's section, then appends an end verdict to ProcessResultMsg. Any
		/// exception is printed and swallowed, so the caller always continues.
		/// </summary>
		public void NXSyslogAnalyseCheckBox(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_p, CBTools_2012_05.CLAs_cls CLAs_Obj_p)
		{
			try {
				NxSysLogSection_cls CBSection_Obj = this.NXSyslogSectionAnalyseViaResClRules(ref ObjectData_p);
				this.NXSyslogSectionCopyToArchiv(CBSection_Obj, ref ObjectData_p, CLAs_Obj_p);
				// A section that reached its close marker is enough for an OK end; otherwise the
				// verdict falls back to the last line of the whole log.
				if (CBSection_Obj != null && CBSection_Obj.hasEnd) {
					VALSALOR.PlmJobManager.JobServer.ObjectProcessData_cls refVar_ = ObjectData_p.ProcessData_Obj;
					refVar_.ProcessResultMsg = refVar_.ProcessResultMsg + "[NX.Syslog.END:OK]";
				} else {
					int iEnd = this.NxSyslogData_Obj.NxSyslog_fp.ListOfString_LinesWithOutEmpty_TextLines.Count - 1;
					// iEnd > 0 needs at least two lines; a log with one line or none gets no end
					// verdict at all.
					if (iEnd > 0) {
						string strLineEnd = this.NxSyslogData_Obj.NxSyslog_fp.ListOfString_LinesWithOutEmpty_TextLines[iEnd];
						// Compared case-insensitively by upper-casing both sides.
						if (strLineEnd.ToUpper().Contains("End Of session".ToUpper())) {
							VALSALOR.PlmJobManager.JobServer.ObjectProcessData_cls refVar_2 = ObjectData_p.ProcessData_Obj;
							refVar_2.ProcessResultMsg = refVar_2.ProcessResultMsg + "[NX.Syslog.END:OK]";
						} else if (strLineEnd.ToLower().Contains("replaced with")) {
							VALSALOR.PlmJobManager.JobServer.ObjectProcessData_cls refVar_3 = ObjectData_p.ProcessData_Obj;
							refVar_3.ProcessResultMsg = refVar_3.ProcessResultMsg + "[NX.Syslog.END:ERR NX.Syslog contains on end 'replaced with']";
							// A code other than "0", including an empty one, is replaced by
							// NXSyslog-901. When the code is exactly "0" the error is downgraded
							// instead: every "ERR" in the whole message, not only the one just
							// added, becomes "WRN".
							if (Operators.CompareString(ObjectData_p.ProcessData_Obj.ProcessResultCode, "0", false) != 0) {
								ObjectData_p.ProcessData_Obj.ProcessResultCode = "NXSyslog-901";
							} else {
								ObjectData_p.ProcessData_Obj.ProcessResultMsg = ObjectData_p.ProcessData_Obj.ProcessResultMsg.Replace("ERR", "WRN");
							}
						} else {
							// Neither marker on the last line gives only a warning; the result
							// code is left as it is.
							VALSALOR.PlmJobManager.JobServer.ObjectProcessData_cls refVar_4 = ObjectData_p.ProcessData_Obj;
							refVar_4.ProcessResultMsg = refVar_4.ProcessResultMsg + string.Format("[NX.Syslog.END:WRN no normal end found]", new object[0]);
							ObjectData_p.ProcessData_Obj.ProcessResultHasWarning = true;
						}
					}
				}
			} catch (Exception exception) {
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_ExToStr(VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0001_NotSpec, exception, string.Format("Error on parsing the NX.Syslog in function: NXSyslogAnalyseCustom01", new object[0])), true, "");
			}
		}

		/// <summary>
		/// Writes the header lines from HeaderDataGet followed by the section lines to a text file
		/// beside the object's data set and links it as ProcessResultLink. Returns false for a null
		/// section or for any failure while writing; errors inside the try are not printed. The
		/// path is built before the try, so an exception there reaches the caller.
		/// </summary>
		public bool NXSyslogSectionCopyToArchiv(NxSysLogSection_cls CBSection_p, ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj_p, CBTools_2012_05.CLAs_cls CLAs_Obj_p)
		{
			bool NXSyslogSectionCopyToArchiv;
			if (CBSection_p == null) {
				JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "NX.Syslog: No section found for Object", ObjectData_Obj_p.ObjectCliName, true, "");
				NXSyslogSectionCopyToArchiv = false;
			} else {
				// Example: with ObjectCliName_FileSys "abc" and name extension "x" the file is
				// "abc_x_zz_NXSyslogSection.txt" in the directory returned for the data set.
				string strDP_to = Path.Combine(JobManager.CmdTools.Controller.Tools.JobMgrDataOrg_ObjectDataSet_GetRootDir_DP(ObjectData_Obj_p, CLAGlobal.Instance.JobMgrDataOrg_Root_DP), ObjectData_Obj_p.ObjectCliNameParse_Obj.ObjectCliName_FileSys + "_" + CLAs_Obj_p.CBDataOrg_MoveToArchiv_WithNameExt + "_zz_NXSyslogSection.txt");

				try {
					if (File.Exists(strDP_to)) {
						File.Delete(strDP_to);
					}
					// The header list returned here is extended in place with the section lines,
					// so the file starts with the header and ends with the close line when the
					// section has one.
					List<string> entires_ay = RefileTc_2012_01.RfEvaluateParse_NxSyslog_cls.HeaderDataGet(ref ObjectData_Obj_p);
					entires_ay.AddRange(CBSection_p.TextLines);
					File.WriteAllLines(strDP_to, entires_ay.ToArray());
					if (File.Exists(strDP_to)) {
						ObjectData_Obj_p.ProcessData_Obj.ProcessResultLink = strDP_to;
					}
					NXSyslogSectionCopyToArchiv = true;
				} catch (Exception) {
					NXSyslogSectionCopyToArchiv = false;
				}
			}
			return NXSyslogSectionCopyToArchiv;
		}

		/// <summary>
		/// Applies result classification for one object and returns its section, possibly null, for
		/// archiving. Both rule engines are built from their files on every call; a path that is
		/// empty or names a missing file only logs and skips that stage.
		/// </summary>
		public NxSysLogSection_cls NXSyslogSectionAnalyseViaResClRules(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj_p)
		{
			JobManagerResultClassification.ResultClassificationEngine_cls ResClRulesGlobal_Obj = null;
			if (Operators.CompareString(CLAGlobal.Instance.ResultClassificationGlobal_DPNE, "", false) != 0) {
				if (File.Exists(CLAGlobal.Instance.ResultClassificationGlobal_DPNE)) {
					ResClRulesGlobal_Obj = new JobManagerResultClassification.ResultClassificationEngine_cls(CLAGlobal.Instance.ResultClassificationGlobal_DPNE);
					JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "NX.Syslog:ResClRulesGlobal.file", "ff OK " + CLAGlobal.Instance.ResultClassificationGlobal_DPNE, true, "");
				} else {
					JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "NX.Syslog:ResClRulesGlobal.file", "fnf " + CLAGlobal.Instance.ResultClassificationGlobal_DPNE, true, "");
				}
			} else {
				JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "NX.Syslog:ResClRulesGlobal.file", "No ResClRules Global file is set", true, "");
			}
			if (ResClRulesGlobal_Obj != null) {
				// The global rules run only once per analysed log, over the whole log. Every later
				// object reuses that cached result, even though the rule file is still loaded on
				// each call.
				lock (this._ResClRuleGlobalLock) {
					if (!this._ResClRuleGlobalDone) {
						this._ResClRuleGlobalDone = true;
						this._ResClRuleGlobal_Obj = this.SyslogSecParseWithResClassification(ref ResClRulesGlobal_Obj, this.NxSyslogData_Obj.NxSyslog_fp.ListOfString_LinesWithOutEmpty_TextLines);
					}
				}
				// A null cached result means no line of the log matched a global rule, and nothing
				// is written for the global stage.
				if (this._ResClRuleGlobal_Obj != null) {
					this.ResClassRuleResultToObjectProcessDataSet(ref ObjectData_Obj_p, ref this._ResClRuleGlobal_Obj);
				}
			}
			JobManagerResultClassification.ResultClassificationEngine_cls ResClRulesAppl_Obj = null;
			if (Operators.CompareString(CLAGlobal.Instance.ResultClassification_DPNE, "", false) != 0) {
				if (File.Exists(CLAGlobal.Instance.ResultClassification_DPNE)) {
					ResClRulesAppl_Obj = new JobManagerResultClassification.ResultClassificationEngine_cls(CLAGlobal.Instance.ResultClassification_DPNE);
					JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "NX.Syslog:ResClRules. file", CLAGlobal.Instance.ResultClassification_DPNE, true, "");
				} else {
					JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "NX.Syslog:ResClRules.", "fnf " + CLAGlobal.Instance.ResultClassification_DPNE, true, "");
				}
			} else {
				JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "NX.Syslog:ResClRules file", "No ResClRules file is set", true, "");
			}
			NxSysLogSection_cls NxSyslog_Section = this.NxSyslogData_Obj.SysLogSectionViaObjectGet(ref ObjectData_Obj_p);
			NxSysLogSection_cls NXSyslogSectionAnalyseViaResClRules;
			// Application rules run only over the object's own section lines; without a rule
			// engine or a matching section the section is returned untouched.
			if (ResClRulesAppl_Obj == null | NxSyslog_Section == null) {
				NXSyslogSectionAnalyseViaResClRules = NxSyslog_Section;
			} else {
				// Only the first matching line decides; see SyslogSecParseWithResClassification.
				JobManagerResultClassification.ResultClassiRule_cls ResClRule_Obj = this.SyslogSecParseWithResClassification(ref ResClRulesAppl_Obj, NxSyslog_Section.TextLines);
				if (ResClRule_Obj != null) {
					this.ResClassRuleResultToObjectProcessDataSet(ref ObjectData_Obj_p, ref ResClRule_Obj);
				}
				NXSyslogSectionAnalyseViaResClRules = NxSyslog_Section;
			}
			return NXSyslogSectionAnalyseViaResClRules;
		}
		/// <summary>
		/// Writes one rule result to the object. An empty Key becomes "NX.Syslog" on the rule
		/// object itself, so for the cached global rule the change persists for later objects. With
		/// a default result group the result goes into the section of that key, created if absent:
		/// code, message and warning flag are overwritten, extended data is appended.
		/// </summary>
		private void ResClassRuleResultToObjectProcessDataSet(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj_p, ref JobManagerResultClassification.ResultClassiRule_cls resClassRule_p)
		{
			if (Operators.CompareString(resClassRule_p.Key, "", false) == 0) {
				resClassRule_p.Key = "NX.Syslog";
			}
			if (ObjectData_Obj_p.ProcessData_Obj.ResGroups != null && ObjectData_Obj_p.ProcessData_Obj.ResGroups.Default != null) {
				JobManagerResultSections.ResultSec_cls ResSec = ObjectData_Obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(resClassRule_p.Key);
				if (ResSec == null) {
					ResSec = ObjectData_Obj_p.ProcessData_Obj.ResGroups.Default.AddNewResultSection(resClassRule_p.Key);
				}
				ResSec.ResCode = resClassRule_p.ResultCode;
				ResSec.ResMsg = resClassRule_p.ResultMsg;
				ResSec.ResHasWRN = resClassRule_p.ResultHasWaring;
				ResSec.ResMsgExtendet.Append(resClassRule_p.ResultMsgExtData);
				return;
			}
			// Without result groups the result is appended to the flat strings, e.g. key NX.Syslog
			// and message m give "[NX.Syslog:m]".
			VALSALOR.PlmJobManager.JobServer.ObjectProcessData_cls refVar_ = ObjectData_Obj_p.ProcessData_Obj;
			refVar_.ProcessResultMsg = refVar_.ProcessResultMsg + string.Format("[{0}:{1}]", resClassRule_p.Key, resClassRule_p.ResultMsg);
			VALSALOR.PlmJobManager.JobServer.ObjectProcessData_cls refVar_2 = ObjectData_Obj_p.ProcessData_Obj;
			refVar_2.ProcessResultExtendedData = refVar_2.ProcessResultExtendedData + string.Format("[{0}:{1}]", resClassRule_p.Key, resClassRule_p.ResultMsgExtData);
			// A rule code of "0" never touches the process code. Otherwise an empty or "0" process
			// code is replaced and any other is extended: existing "5" and rule code "7" give
			// "5,7".
			if (Operators.CompareString(resClassRule_p.ResultCode, "0", false) != 0) {
				if (string.IsNullOrEmpty(ObjectData_Obj_p.ProcessData_Obj.ProcessResultCode) | Operators.CompareString(ObjectData_Obj_p.ProcessData_Obj.ProcessResultCode, "0", false) == 0) {
					ObjectData_Obj_p.ProcessData_Obj.ProcessResultCode = resClassRule_p.ResultCode;
				} else {
					VALSALOR.PlmJobManager.JobServer.ObjectProcessData_cls refVar_3 = ObjectData_Obj_p.ProcessData_Obj;
					refVar_3.ProcessResultCode = refVar_3.ProcessResultCode + "," + resClassRule_p.ResultCode;
				}
			}
		}
		/// <summary>
		/// Matches lines in order and stops at the first one whose status is not UNK. That rule's
		/// JobControlActivStatusRules are applied at once, before it is returned; with no match, or
		/// an empty list, null is returned and nothing is applied.
		/// </summary>
		private JobManagerResultClassification.ResultClassiRule_cls SyslogSecParseWithResClassification(ref JobManagerResultClassification.ResultClassificationEngine_cls ResClRules_Obj_p, List<string> linesToParse_p)
		{
			using (List<string>.Enumerator enumerator = linesToParse_p.GetEnumerator()) {
				while (enumerator.MoveNext()) {
					string lineToParse = enumerator.Current;
					JobManagerResultClassification.ResultClassiRule_cls ResTemp = JobManagerResultClassification.ResultClassificationEngine_cls.StringMatch(ResClRules_Obj_p.ResultClassi_Obj, lineToParse, default(JobManagerResultClassification.ResultStatus_enum));
					if (ResTemp.ResultStatus != JobManagerResultClassification.ResultStatus_enum.UNK) {
						foreach (VALSALOR.PlmJobManager.JobServer.JobControlActivStatus_cls ActivStatusRule_Obj in ResTemp.JobControlActivStatusRules) {
							JobControl_2018_10.ControlActivStatus_cls.ControlActivStatusSet(ActivStatusRule_Obj, null);
						}
						return ResTemp;
					}
				}
			}
			return null;
		}
		/// <summary>
		/// Starts with no log path, fresh data and return objects, and ErrMsg set to "No Analyse
		/// done" by ResetToDefaultValues.
		/// </summary>
		public NxSyslogAnalyse_cls()
		{
			this.NxSyslogData_Obj = new NxSyslogData();
			this.Return_Obj_r = new VALSALOR.Tools.JF_Return_cls();
			this.NxSyslog_DPNE = "";
			this.ResetToDefaultValues();
		}

		public NxSyslogAnalyse_cls(string NxSyslog_DPNE_p) : this()
		{
			this.NxSyslog_DPNE = NxSyslog_DPNE_p;
		}
		/// <summary>
		/// Searches NxSyslog_DP for the log instead of taking a path; an empty mask falls back to
		/// "*.syslog". Unlike the other constructors it does not call ResetToDefaultValues, and
		/// NxSyslog_DPNE is set only when the search finds a file.
		/// </summary>
		public NxSyslogAnalyse_cls(string NxSyslog_DP_p, string NxSyslogSearchMask_NE_p)
		{
			this.NxSyslogData_Obj = new NxSyslogData();
			this.Return_Obj_r = new VALSALOR.Tools.JF_Return_cls();
			if (Operators.CompareString(NxSyslogSearchMask_NE_p, "", false) == 0) {
				NxSyslogSearchMask_NE_p = "*.syslog";
			}
			this.NxSyslog_DPNE = this.NxSyslog_DPNE_FindViaAutoSearch(NxSyslog_DP_p, NxSyslogSearchMask_NE_p);
		}

		/// <summary>
		/// Does not clear NXObjectSections or the cached global rule result; NXSysLogAnlyseRun does
		/// that itself when it reads a file.
		/// </summary>
		public void ResetToDefaultValues()
		{
			this.NxSyslogData_Obj.ResetToDefaultValues();
			this.Return_Obj_r.ResetToDefaultValues();
			this.SysLogAnalyseDone = false;
			this.Return_Obj_r.ErrMsg = "No Analyse done";
		}


		public string NxSyslog_DPNE
		{
      get {
        return this._NxSyslog_DPNE;
      }
			set {
				this._NxSyslog_DPNE = value;
			}
		}

		/// <summary>
		/// Looks in NxSyslog_DP and all subdirectories for files matching the mask that contain the
		/// text UGII_FULL_VERSION, case-sensitive since ignoreCase is false, and takes the first
		/// hit. On success it stores the path in NxSyslog_DPNE and adds a note to Return_Obj_r;
		/// with no hit it sets err0101_FileNotFound and ErrMsg; an exception is kept in
		/// Return_Obj_r.Ex. Returns the found path or an empty string.
		/// </summary>
		public string NxSyslog_DPNE_FindViaAutoSearch(string NxSyslog_DP, string NxSyslogSearchMask_NE = "*.syslog")
		{
			string NxSyslog_DPNE = "";
			try {
				ReadOnlyCollection<string> FilesSyslog = JobManager.CmdTools.My.MyProject.Computer.FileSystem.FindInFiles(NxSyslog_DP, "UGII_FULL_VERSION", false, Microsoft.VisualBasic.FileIO.SearchOption.SearchAllSubDirectories, new string[] {
					NxSyslogSearchMask_NE
				});
				if (FilesSyslog.Count > 0) {
					NxSyslog_DPNE = FilesSyslog[0].ToString();
					this.Return_Obj_r.ResultMsgAdd(string.Format("NXSyslogFile automatily found in:{0}{1}{2}", NxSyslog_DP, Path.DirectorySeparatorChar, NxSyslogSearchMask_NE), "\r\n");
				} else {
					this.Return_Obj_r.ErrMsg_enum = VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0101_FileNotFound;
					this.Return_Obj_r.ErrMsg = string.Format("ERR: NXSyslogFile NOT automatily found in:{0}{1}{2}", NxSyslog_DP, Path.DirectorySeparatorChar, NxSyslogSearchMask_NE);
				}
			} catch (Exception excp) {
				this.Return_Obj_r.Ex = excp;
			}
			if (Operators.CompareString(NxSyslog_DPNE, "", false) != 0) {
				this.NxSyslog_DPNE = NxSyslog_DPNE;
			}
			return NxSyslog_DPNE;
		}
		public bool SysLogAnalyseDone
		{
      get {
        return this._SysLogAnalyseDone;
      }
			set {
				this._SysLogAnalyseDone = value;
			}
		}

		public NxSyslogData NxSyslogData_Obj
		{
      get {
        return this._NxSyslogData_Obj;
      }
			set {
				this._NxSyslogData_Obj = value;
			}
		}

		private VALSALOR.Tools.JF_Return_cls _Return_Obj_r;
		public VALSALOR.Tools.JF_Return_cls Return_Obj_r
		{
      get {
        return this._Return_Obj_r;
      }
			set {
				this._Return_Obj_r = value;
			}
		}

		/// <summary>
		/// Reads the log and builds header values and sections. A non-empty argument replaces
		/// NxSyslog_DPNE first. Returns Return_Obj_r; errors are stored there rather than thrown.
		/// </summary>
		public VALSALOR.Tools.JF_Return_cls NXSysLogAnlyseRun(string NxSyslog_DPNE_p = "")
		{
			VALSALOR.Tools.JF_Return_cls Result_Obj_rt;
			try {
				if (!NxSyslog_DPNE_p.Equals("")) {
					this.NxSyslog_DPNE = NxSyslog_DPNE_p;
				}
				// With no path the method returns at once and does not mark the analysis done. The
				// same path after a finished run returns the earlier result without reading again,
				// even if that run ended in an exception.
				if (this.NxSyslog_DPNE.Equals("")) {
					return this.Return_Obj_r;
				} else if (Operators.CompareString(this._LastAnalysed_DPNE, this.NxSyslog_DPNE, false) == 0 & this.SysLogAnalyseDone) {
					return this.Return_Obj_r;
				} else {
					// New log: results, header, sections and the global rule cache are all reset
					// before reading, so nothing from an earlier log carries into this one.
					this.Return_Obj_r.ResetResultValuesToOk();
					this.NxSyslogData_Obj.ResetToDefaultValues();
					// NxSyslogData.ResetToDefaultValues leaves the section list alone, hence this
					// explicit clear.
					this.NxSyslogData_Obj.NXObjectSections.Clear();
					lock (this._ResClRuleGlobalLock) {
						this._ResClRuleGlobalDone = false;
						this._ResClRuleGlobal_Obj = null;
					}
					VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls refVar_2 = this.NxSyslogData_Obj.NxSyslog_fp;
					refVar_2.FileDef.File_DPNE = this.NxSyslog_DPNE;
					// The line list enumerated below comes from this same file processing object
					// after the read.
					refVar_2.FileReadAllText();
					JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, string.Format("{0} NxSyslog_DPNE", "NXSysLogAnlyseRun"), this.NxSyslog_DPNE, true, "");
					long lineCT = 0L;
					NxSysLogSection_cls NxCBSection_Obj = null;
					using (List<string>.Enumerator enumerator = this.NxSyslogData_Obj.NxSyslog_fp.ListOfString_LinesWithOutEmpty_TextLines.GetEnumerator()) {
						while (enumerator.MoveNext()) {
							string strLine = enumerator.Current;
							string strLine_ucase = strLine.ToUpper();
							lineCT = checked(lineCT + 1L);
							// Words are split on spaces with empty entries removed, so runs of
							// spaces never produce empty words.
							string[] words_ay = strLine.Trim().Replace("  ", " ").Split(new string[] {
								" "
							}, StringSplitOptions.RemoveEmptyEntries);
							int num = words_ay.GetUpperBound(0);
							for (int j = 0; j <= num; j = checked(j + 1)) {
								// Only words with a following word are checked, so words_ay[j + 1]
								// below always exists and a key standing as the last word of a
								// line is ignored.
								if (words_ay.GetUpperBound(0) > j) {
									// Example: a line containing "Teamcenter Integration:" and the
									// word "Version:" sets TCVersion to the line's last word; both
									// tests are upper-cased, so they ignore case.
									if (Operators.CompareString(words_ay[j].Trim().ToUpper(), "VERSION:", false) == 0 && strLine_ucase.Contains("TEAMCENTER INTEGRATION:")) {
										this.NxSyslogData_Obj.NxSyslogHeaderData_Obj.TCVersion = words_ay[checked(words_ay.Length - 1)].Trim();
									}
									string value = words_ay[j].Trim().ToUpper();
									// Keys are matched in upper case and take the next word as
									// value. The UGII_* keys and the full "NX " line keep the
									// first value found; TCENG_VERSION, TC_DB_SERVER,
									// ORACLE_SERVER, ORACLE_SID and TCSITEID are overwritten by
									// each later hit, so the last one in the file wins.
									// TC_DB_SERVER and ORACLE_SERVER both feed ORACLE_SERVER.
									switch (value) {
										case "NX":
											// A line starting with "NX " and containing
											// "Maintenance Pack" sets NXVersion on every hit,
											// overriding a value taken earlier from
											// UGII_FULL_VERSION; the text is narrowed with " see"
											// and then " Maintenance Pack" as end words, and
											// trailing dots are removed.
											if (strLine.StartsWith("NX ")) {
												if (strLine.Contains("Maintenance Pack")) {
													NxSyslogAnalyse_cls.NxSyslogHeaderData_cls refVar_3 = this.NxSyslogData_Obj.NxSyslogHeaderData_Obj;
													refVar_3.NXVersion = VALSALOR.Tools.JF_ToolsString.StringFindNextWordBetweenWord(strLine, "", " see", 1, 0, "").Trim();
													refVar_3.NXVersion = VALSALOR.Tools.JF_ToolsString.StringFindNextWordBetweenWord(refVar_3.NXVersion, "", " Maintenance Pack", 1, 0, "").Trim();
													this.NxSyslogData_Obj.NxSyslogHeaderData_Obj.NXVersion = refVar_3.NXVersion.TrimEnd(new char[] {
														'.'
													});
												}
												if (Operators.CompareString(this.NxSyslogData_Obj.NxSyslogHeaderData_Obj.NXVersionInfo_Obj.UGII_FULL_VERSION_AllDetails, "", false) == 0) {
													this.NxSyslogData_Obj.NxSyslogHeaderData_Obj.NXVersionInfo_Obj.UGII_FULL_VERSION_AllDetails = strLine.Trim();
												}
											}
											break;
										case "UGII_PRODUCT_NAME":
											if (Operators.CompareString(this.NxSyslogData_Obj.NxSyslogHeaderData_Obj.NXVersionInfo_Obj.UGII_PRODUCT_NAME, "", false) == 0) {
												this.NxSyslogData_Obj.NxSyslogHeaderData_Obj.NXVersionInfo_Obj.UGII_PRODUCT_NAME = words_ay[checked(j + 1)].Trim();
											}
											break;
										case "UGII_VERSION":
											if (Operators.CompareString(this.NxSyslogData_Obj.NxSyslogHeaderData_Obj.NXVersionInfo_Obj.UGII_VERSION, "", false) == 0) {
												this.NxSyslogData_Obj.NxSyslogHeaderData_Obj.NXVersionInfo_Obj.UGII_VERSION = words_ay[checked(j + 1)].Trim();
											}
											break;
										// UGII_FULL_VERSION fills NXVersion only while it is still
										// empty, so a Maintenance Pack line earlier in the log
										// takes precedence and one later replaces it.
										case "UGII_FULL_VERSION":
											NxSyslogAnalyse_cls.NxSyslogHeaderData_cls refVar_4 = this.NxSyslogData_Obj.NxSyslogHeaderData_Obj;
											if (Operators.CompareString(refVar_4.NXVersion, "", false) == 0) {
												refVar_4.NXVersion = words_ay[checked(j + 1)].Trim();
											}
											if (Operators.CompareString(this.NxSyslogData_Obj.NxSyslogHeaderData_Obj.NXVersionInfo_Obj.UGII_FULL_VERSION, "", false) == 0) {
												this.NxSyslogData_Obj.NxSyslogHeaderData_Obj.NXVersionInfo_Obj.UGII_FULL_VERSION = words_ay[checked(j + 1)].Trim();
											}
											break;
										case "UGII_MAJOR_VERSION":
											if (Operators.CompareString(this.NxSyslogData_Obj.NxSyslogHeaderData_Obj.NXVersionInfo_Obj.UGII_MAJOR_VERSION, "", false) == 0) {
												this.NxSyslogData_Obj.NxSyslogHeaderData_Obj.NXVersionInfo_Obj.UGII_MAJOR_VERSION = words_ay[checked(j + 1)].Trim();
											}
											break;
										case "UGII_MINOR_VERSION":
											if (Operators.CompareString(this.NxSyslogData_Obj.NxSyslogHeaderData_Obj.NXVersionInfo_Obj.UGII_MINOR_VERSION, "", false) == 0) {
												this.NxSyslogData_Obj.NxSyslogHeaderData_Obj.NXVersionInfo_Obj.UGII_MINOR_VERSION = words_ay[checked(j + 1)].Trim();
											}
											break;
										case "UGII_SUBMINOR_VERSION":
											if (Operators.CompareString(this.NxSyslogData_Obj.NxSyslogHeaderData_Obj.NXVersionInfo_Obj.UGII_SUBMINOR_VERSION, "", false) == 0) {
												this.NxSyslogData_Obj.NxSyslogHeaderData_Obj.NXVersionInfo_Obj.UGII_SUBMINOR_VERSION = words_ay[checked(j + 1)].Trim();
											}
											break;
										case "TCENG_VERSION":
											this.NxSyslogData_Obj.NxSyslogHeaderData_Obj.TCVersion = words_ay[checked(j + 1)].Trim();
											break;
										case "TC_DB_SERVER":
											this.NxSyslogData_Obj.NxSyslogHeaderData_Obj.ORACLE_SERVER = words_ay[checked(j + 1)].Trim();
											break;
										case "ORACLE_SERVER":
											this.NxSyslogData_Obj.NxSyslogHeaderData_Obj.ORACLE_SERVER = words_ay[checked(j + 1)].Trim();
											break;
										case "ORACLE_SID":
											// ORACLE_SID and TcSiteId are stored in upper case;
											// the other values keep their case.
											this.NxSyslogData_Obj.NxSyslogHeaderData_Obj.ORACLE_SID = words_ay[checked(j + 1)].Trim().ToUpper();
											break;
										case "TCSITEID":
											this.NxSyslogData_Obj.NxSyslogHeaderData_Obj.TcSiteId = words_ay[checked(j + 1)].Trim().ToUpper();
											break;
									}
								}
							}
							// A start line always opens a new section, even if the previous one
							// never closed; that one stays in the list with hasEnd false. The
							// start line itself is not added to the section text.
							if (strLine.StartsWith(NxSyslogAnalyse_cls.cbStartSearchKey) && strLine.Contains(NxSyslogAnalyse_cls.loadSearchKey) || Operators.LikeString(strLine.Trim(), NxSyslogAnalyse_cls.nativStartSearchKey + "*\\*.prt*", CompareMethod.Binary)) {
								NxCBSection_Obj = new NxSysLogSection_cls();
								NxCBSection_Obj.hasStart = true;
								if (strLine.StartsWith(NxSyslogAnalyse_cls.cbStartSearchKey)) {
									try {
										// The object name is everything after loadSearchKey,
										// trimmed, e.g. "... Start loading part abc" gives "abc".
										// If parsing fails, the error is printed and cliName keeps
										// its default.
										NxCBSection_Obj.cliName = strLine.Substring(checked(strLine.IndexOf(NxSyslogAnalyse_cls.loadSearchKey) + NxSyslogAnalyse_cls.loadSearchKey.Length)).Trim();
									} catch (Exception excp) {
										JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Error on parsing CLIName for CB section in NXSyslog", true, "");
										JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "line: [" + strLine + "]", true, "");
										JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, excp.Message, true, "");
									}
									try {
										// The timestamp is the text between the first "[" and the
										// first "]", parsed as yyyy-MM-dd HH:mm.ss; on failure
										// StartDate keeps its default and the section is still
										// used.
										int iStart = checked(strLine.IndexOf("[") + 1);
										int iEnde = checked(strLine.IndexOf("]") - iStart);
										string strDateTime = strLine.Substring(iStart, iEnde);
										NxCBSection_Obj.StartDate = System.DateTime.ParseExact(strDateTime, "yyyy-MM-dd HH:mm.ss", null);
									} catch (Exception excp2) {
										JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Error on parsing date and time for CB section in NXSyslog", true, "");
										JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "line: [" + strLine + "]", true, "");
										JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, excp2.Message, true, "");
									}
								} else {
									try {
										// Native sections take the file name from after the last
										// backslash to the end of ".prt". Example: "Loading
										// C:\d\abc.prt" has its last backslash at 12 and ".prt" at
										// 16, so iStart2 is 13, iEnde2 is 16 + 3 - 12 = 7, and
										// Substring(13, 7) yields "abc.prt".
										int iStart2 = checked(strLine.LastIndexOf("\\") + 1);
										int iEnde2 = checked(strLine.IndexOf(".prt") + 3 - strLine.LastIndexOf("\\"));
										NxCBSection_Obj.cliName = strLine.Trim().Substring(iStart2, iEnde2).Trim();
									} catch (Exception excp3) {
										JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Error on parsing CLIName for NX section in NXSyslog", true, "");
										JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "line: [" + strLine + "]", true, "");
										JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, excp3.Message, true, "");
									}
								}
								// Sections are stored in file order, which decides which one
								// SysLogSectionViaObjectGet finds first.
								this.NxSyslogData_Obj.NXObjectSections.Add(NxCBSection_Obj);
							} else if (NxCBSection_Obj != null) {
								// Lines are collected only while a section is open; lines before
								// the first start or between a close and the next start belong to
								// no section.
								if (strLine.StartsWith(NxSyslogAnalyse_cls.cbStartSearchKey) && strLine.Contains(NxSyslogAnalyse_cls.closeSearchKey) || Operators.LikeString(strLine.Trim(), NxSyslogAnalyse_cls.nativCloseSearchKey + "*\\*.prt*", CompareMethod.Binary)) {
									// The close line is part of the section text, unlike the start
									// line.
									NxCBSection_Obj.Text.AppendLine(strLine);
									NxCBSection_Obj.TextLines.Add(strLine);
									NxCBSection_Obj.hasEnd = true;
									if (strLine.StartsWith(NxSyslogAnalyse_cls.cbStartSearchKey)) {
										try {
											int iStart3 = checked(strLine.IndexOf("[") + 1);
											int iEnde3 = checked(strLine.IndexOf("]") - iStart3);
											string strDateTime2 = strLine.Substring(iStart3, iEnde3);
											NxCBSection_Obj.EndDate = System.DateTime.ParseExact(strDateTime2, "yyyy-MM-dd HH:mm.ss", null);
										} catch (Exception excp4) {
											JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Error on parsing date and time for CB section in NXSyslog", true, "");
											JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "line: [" + strLine + "]", true, "");
											JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, excp4.Message, true, "");
										}
									}
									// Clearing the current section stops collection until the next
									// start line.
									NxCBSection_Obj = null;
								} else {
									NxCBSection_Obj.Text.AppendLine(strLine);
									NxCBSection_Obj.TextLines.Add(strLine);
								}
							}
						}
					}
					NxSyslogAnalyse_cls.NxSyslogHeaderData_cls refVar_6 = this.NxSyslogData_Obj.NxSyslogHeaderData_Obj;
					// Normalises the version to start with "NX": "v12" becomes "NX v12" and then
					// "NX 12". An empty NXVersion becomes "NX ", which AllKeysFound counts as
					// present.
					if (!refVar_6.NXVersion.Contains("NX")) {
						refVar_6.NXVersion = "NX " + refVar_6.NXVersion;
						refVar_6.NXVersion = refVar_6.NXVersion.Replace("NX v", "NX ");
					}
				}
			} catch (Exception excp5) {
				// The exception is stored on Return_Obj_r with the path and type name and only
				// printed in verbose mode; the run still counts as done below.
				VALSALOR.Tools.JF_Return_cls refVar_7 = this.Return_Obj_r;
				refVar_7.Ex = excp5;
				refVar_7.ExMsg = string.Format("EX: Nx.Syslog AnlyseRun:[{0}] ex:Msg[{1}] ex.Name[{2}]", this.NxSyslog_DPNE, excp5.Message, excp5.GetType().Name);
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, this.Return_Obj_r.ExMsg, true, "");
			}
			this.SysLogAnalyseDone = true;
			this._LastAnalysed_DPNE = this.NxSyslog_DPNE;
			Result_Obj_rt = this.Return_Obj_r;
			return Result_Obj_rt;
		}
	}
}
