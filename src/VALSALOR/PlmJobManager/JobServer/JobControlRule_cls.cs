/*
 * Holds one job control rule: the criteria for selecting objects, the job packet counters and
 * per-rule settings, plus two nested settings objects. The constructor stores the
 * ProcessGroupSettings and then calls ResetToDefaultVaule, which puts every field back to its
 * default. Assigning ProcStateCol looks up the matching ProcessGroup through those settings and
 * caches it, so the settings must be in place before that column changes. Three string properties
 * convert enum fields to and from text, falling back to a default instead of throwing.
 * ExtendedConfig1_cls carries property-grid attributes and cross-links some of its values inside
 * its getters.
 */
using System;
using System.ComponentModel;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer.ProcessGroupConfig;
using VALSALOR.Tools.OrderedPropertyGrid;
namespace VALSALOR.PlmJobManager.JobServer
{
	public class JobControlRule_cls
	{
		/// <summary>
		/// Backing field for ExtendedConfig1_Obj; each reset replaces it with a new instance rather
		/// than clearing the old one.
		/// </summary>
		private JobControlRule_cls.ExtendedConfig1_cls _ExtendedConfig1_Obj;

		/// <summary>
		/// Used by the ProcStateCol setter, ProcStateColDisplayText and the refile and multi-site
		/// checks, so it must be set before any of them run with a non-empty column.
		/// </summary>
		private ProcessGroupSettings ProcessGroupSettings_Obj_lp;

		public string SelObjectsBy_Status;

		public string SelObjectsBy_SaveVersion;

		public bool JobPacket_ContainOnlyObjOfDiffrentI;

		public int JobPacket_JobSumObjectCount;

		public int JobPacket_JobSumCompCountUnique;

		/// <summary>
		/// The reset only sets ResultBol to false; the same status object is kept for the rule's
		/// lifetime.
		/// </summary>
		public JF_Return_cls JobDefDataReadStatus;

		public bool JobAktive;

		public string JobScriptName;

		public int JobNumberNew;

		/// <summary>
		/// Reset to the same fixed placeholder date as both LastModDate filters.
		/// </summary>
		public DateTime JobStartDateTime;

		public int ObjectsRowCount;

		public int ObjectsSendCountNew;

		public string JobOrder;

		public string JobName;

		private string _JobControlActivInfo;

		public bool validForComputer;

		/// <summary>
		/// Reset to -1, not 0.
		/// </summary>
		public int JobClientJobsMax;

		/// <summary>
		/// Reset to true, unlike the other flags of this class, which reset to false.
		/// </summary>
		public bool JobRuleContinueSearch;

		public string TimeSchedule;

		public string SelObjectsBy_ProcStateVal;

		public string SelObjectsBy_ObjectType;

		public string SelObjectsBy_ObjectIrType;

		public string SelObjectsBy_UgMasterType;

		/// <summary>
		/// The field has the same name as its enum type, so the reset and the string property reach
		/// the enum's members through the full namespace name.
		/// </summary>
		public SelObjectsBy_ObjectSpecSelRule_enum SelObjectsBy_ObjectSpecSelRule_enum;

		public AddAdditional_Data_enum AddAdditional_Data_enum;

		public string SelObjectsBy_ObjectSpecSelRule_IncObjTypes;

		public string SelObjectsBy_ObjectSpecSelRule_ProcStateVal;

		public int SelObjectsBy_MaxComponents;

		public int SelObjectsBy_MinComponents;

		public int SelObjectsBy_MaxCompCountUnique;

		public int SelObjectsBy_MaxApLevels;

		public int SelObjectsBy_MinApLevels;

		public string SelObjectsBy_Name;

		public string SelObjectsBy_Group;

		public string SelObjectsBy_Volume;

		public string SelObjectsBy_Owner;

		public SelObjectsBy_MultiSObj_enum SelObjectsBy_MultiSiteObjects;

		public SelObjectsBy_PFM_enum SelObjectsBy_PFM;

		public bool SelObjectsBy_SQLScript_YN;

		public string SelObjectsBy_SQLScript_PPNE;

		public DateTime SelObjectsBy_ObjectLastModDateBefor;

		public DateTime SelObjectsBy_ObjectLastModDateAfter;

		public bool SelObjectsBy_FsHitCount_YN;

		public string JobResult_ProcStateValueRule;

		public int JobResourcePoints;

		/// <summary>
		/// Created once in the constructor and only reset in place afterwards, so the object
		/// identity survives ResetToDefaultVaule.
		/// </summary>
		public JobControlRule_cls.JobControlInterface_cls JobControlInterface;

		/// <summary>
		/// Starts as "" in the constructor so that the reset's assignment of "" compares equal and
		/// triggers no group lookup.
		/// </summary>
		private string ProcStateCol_lp;

		/// <summary>
		/// Cached lookup result; changes only when ProcStateCol is assigned a value that differs
		/// ignoring case.
		/// </summary>
		private ProcessGroup ProcessGroup_lp;

		private ObjectClass_enum SelObjectsBy_ObjectClass_enum_lp;

		/// <summary>
		/// The status object and the interface object are created before the reset because the
		/// reset writes into both; the settings are stored first for the ProcStateCol setter.
		/// </summary>
		public JobControlRule_cls(ProcessGroupSettings ProcessGroupSettings_Obj_p)
		{
			this.JobDefDataReadStatus = new JF_Return_cls();
			this.JobControlInterface = new JobControlRule_cls.JobControlInterface_cls();
			this.ProcStateCol_lp = "";
			this.ProcessGroup_lp = null;
			this.ProcessGroupSettings_Obj = ProcessGroupSettings_Obj_p;
			this.ResetToDefaultVaule();
		}

		/// <summary>
		/// Restores defaults field by field. ProcStateCol goes through its property, so if it held
		/// a non-empty value the cached ProcessGroup is looked up again for "". The interface
		/// object is reset in place, while the extended config is replaced.
		/// </summary>
		public void ResetToDefaultVaule()
		{
			this.JobScriptName = "";
			this.JobNumberNew = 0;
			this.JobStartDateTime = new DateTime(1900, 1, 1);
			this.ObjectsRowCount = 0;
			this.ObjectsSendCountNew = 0;
			this.JobOrder = "";
			this.JobName = "";
			this.validForComputer = false;
			this.JobClientJobsMax = -1;
			this.JobRuleContinueSearch = true;
			this.JobControlActivInfo = "";
			this.TimeSchedule = "";
			this.ProcStateCol = "";
			this.SelObjectsBy_ProcStateVal = "";
			this.SelObjectsBy_ObjectType = "";
			this.SelObjectsBy_ObjectSpecSelRule_enum = VALSALOR.PlmJobManager.JobServer.SelObjectsBy_ObjectSpecSelRule_enum.NotInUse;
			this.SelObjectsBy_ObjectSpecSelRule_IncObjTypes = "";
			this.SelObjectsBy_ObjectSpecSelRule_ProcStateVal = "";
			this.SelObjectsBy_ObjectClass_enum = ObjectClass_enum.unknown;
			this.SelObjectsBy_ObjectIrType = "";
			this.SelObjectsBy_UgMasterType = "";
			this.SelObjectsBy_Volume = "";
			this.SelObjectsBy_Name = "";
			this.SelObjectsBy_Group = "";
			this.SelObjectsBy_Owner = "";
			this.SelObjectsBy_MultiSiteObjects = SelObjectsBy_MultiSObj_enum.S_Obj;
			this.SelObjectsBy_PFM = SelObjectsBy_PFM_enum.PFM_Ignor;
			this.SelObjectsBy_Status = "";
			this.SelObjectsBy_SaveVersion = "";
			this.SelObjectsBy_MaxComponents = 0;
			this.SelObjectsBy_MinComponents = 0;
			this.SelObjectsBy_MaxCompCountUnique = 0;
			this.JobPacket_JobSumObjectCount = 0;
			this.JobPacket_JobSumCompCountUnique = 0;
			this.SelObjectsBy_SQLScript_YN = false;
			this.SelObjectsBy_SQLScript_PPNE = "";
			this.SelObjectsBy_ObjectLastModDateBefor = new DateTime(1900, 1, 1);
			this.SelObjectsBy_ObjectLastModDateAfter = new DateTime(1900, 1, 1);
			this.JobResourcePoints = 0;
			this.SelObjectsBy_FsHitCount_YN = false;
			this.JobResult_ProcStateValueRule = "";
			this.JobDefDataReadStatus.ResultBol = false;
			this.JobPacket_ContainOnlyObjOfDiffrentI = false;
			this.JobAktive = false;
			this.JobControlInterface.ResetToDefaultValues();
			this.AddAdditional_Data_enum = VALSALOR.PlmJobManager.JobServer.AddAdditional_Data_enum.NotInUse;
			// Any earlier edits to the extended config are discarded; code still holding the old
			// instance is no longer linked to this rule.
			this.ExtendedConfig1_Obj = new JobControlRule_cls.ExtendedConfig1_cls();
		}

		public JobControlRule_cls.ExtendedConfig1_cls ExtendedConfig1_Obj
		{
			get
			{
				return this._ExtendedConfig1_Obj;
			}
			set
			{
				this._ExtendedConfig1_Obj = value;
			}
		}

		public ProcessGroupSettings ProcessGroupSettings_Obj
		{
			get
			{
				return this.ProcessGroupSettings_Obj_lp;
			}
			set
			{
				this.ProcessGroupSettings_Obj_lp = value;
			}
		}

		/// <summary>
		/// Joins order and name with a slash, e.g. JobOrder "10" and JobName "Export" give
		/// "10/Export"; after a reset it gives "/".
		/// </summary>
		public string JobNameForPrint
		{
			get
			{
				return string.Concat(new string[]
				{
					this.JobOrder,
					"/",
					this.JobName
				});
			}
		}

		public override string ToString()
		{
			return this.JobNameForPrint;
		}

		public string JobControlActivInfo
		{
			get
			{
				return this._JobControlActivInfo;
			}
			set
			{
				this._JobControlActivInfo = value;
			}
		}

		public string ProcStateCol
		{
			get
			{
				return this.ProcStateCol_lp;
			}
			set
			{
				// Operators.CompareString with true ignores case, and it treats null like "".
				// Assigning "abc" over "ABC" therefore skips the lookup, but the new casing is
				// still stored.
				bool flag = Operators.CompareString(value, this.ProcStateCol_lp, true) != 0;
				if (flag)
				{
					// Whatever the settings return, including for an unmatched name, replaces the
					// cached group.
					this.ProcessGroup_lp = this.ProcessGroupSettings_Obj.ProcessGroup_FindByProcStateCol(value);
				}
				this.ProcStateCol_lp = value;
			}
		}

		/// <summary>
		/// Read-only; the only way to change it is to assign ProcStateCol.
		/// </summary>
		public ProcessGroup ProcessGroup
		{
			get
			{
				return this.ProcessGroup_lp;
			}
		}

		public string ProcStateColDisplayText
		{
			get
			{
				// Any "[" and "]" in the helper's result are removed, so the group name shows
				// without brackets.
				return JobControlRule_cls.JobControl_ProcStateCol_GetProcStateColDisplayText(this.ProcessGroupSettings_Obj.ProcessGroups, this.ProcStateCol).Replace("[", "").Replace("]", "");
			}
		}

		public ObjectClass_enum SelObjectsBy_ObjectClass_enum
		{
			get
			{
				return this.SelObjectsBy_ObjectClass_enum_lp;
			}
			set
			{
				this.SelObjectsBy_ObjectClass_enum_lp = value;
			}
		}

		/// <summary>
		/// The getter returns the enum member's name; the setter accepts that name back.
		/// </summary>
		public string SelObjectsBy_ObjectClass_Enum_AsString
		{
			get
			{
				ObjectClass_enum sObject;
				sObject = this.SelObjectsBy_ObjectClass_enum;
				return sObject.ToString();
			}
			set
			{
				try
				{
					// An empty or null value is mapped to the name of unknown before parsing.
					bool flag = Operators.CompareString(value, "", true) == 0;
					if (flag)
					{
						ObjectClass_enum unknown = ObjectClass_enum.unknown;
						value = unknown.ToString();
					}
					// Enum.Parse is case-sensitive here, so "Unknown" fails where "unknown"
					// succeeds. It also accepts numeric text such as "7" even if no member has
					// that value. The parsed enum is converted to an int and cast back.
					this.SelObjectsBy_ObjectClass_enum = (ObjectClass_enum)Conversions.ToInteger(Enum.Parse(typeof(ObjectClass_enum), value));
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					this.SelObjectsBy_ObjectClass_enum = ObjectClass_enum.unknown;
					ProjectData.ClearProjectError();
				}
			}
		}

		/// <summary>
		/// Same scheme as the object class string: empty or unparsable text becomes NotInUse.
		/// </summary>
		public string SelObjectsBy_ObjectSpecSelRule_Enum_AsString
		{
			get
			{
				return this.SelObjectsBy_ObjectSpecSelRule_enum.ToString();
			}
			set
			{
				try
				{
					bool flag = Operators.CompareString(value, "", true) == 0;
					if (flag)
					{
						SelObjectsBy_ObjectSpecSelRule_enum notInUse = VALSALOR.PlmJobManager.JobServer.SelObjectsBy_ObjectSpecSelRule_enum.NotInUse;
						value = notInUse.ToString();
					}
					this.SelObjectsBy_ObjectSpecSelRule_enum = (SelObjectsBy_ObjectSpecSelRule_enum)Conversions.ToInteger(Enum.Parse(typeof(SelObjectsBy_ObjectSpecSelRule_enum), value));
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					this.SelObjectsBy_ObjectSpecSelRule_enum = VALSALOR.PlmJobManager.JobServer.SelObjectsBy_ObjectSpecSelRule_enum.NotInUse;
					ProjectData.ClearProjectError();
				}
			}
		}

		/// <summary>
		/// Same scheme again: empty or unparsable text becomes NotInUse.
		/// </summary>
		public string AddAdditional_Data_Enum_AsString
		{
			get
			{
				return this.AddAdditional_Data_enum.ToString();
			}
			set
			{
				try
				{
					bool flag = Operators.CompareString(value, "", true) == 0;
					if (flag)
					{
						AddAdditional_Data_enum notInUse = VALSALOR.PlmJobManager.JobServer.AddAdditional_Data_enum.NotInUse;
						value = notInUse.ToString();
					}
					this.AddAdditional_Data_enum = (AddAdditional_Data_enum)Conversions.ToInteger(Enum.Parse(typeof(AddAdditional_Data_enum), value));
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					this.AddAdditional_Data_enum = VALSALOR.PlmJobManager.JobServer.AddAdditional_Data_enum.NotInUse;
					ProjectData.ClearProjectError();
				}
			}
		}

		/// <summary>
		/// True when this rule's column matches the refile group's column, ignoring case; two empty
		/// columns also count as a match.
		/// </summary>
		public bool RouleIs_RefileRoule
		{
			get
			{
				bool result;
				bool flag;
				if (Operators.CompareString(this.ProcStateCol, this.ProcessGroupSettings_Obj.ProcessGroupRf.ProcStateCol, true) == 0)
				{
					flag = true;
				}
				else
				{
					flag = false;
				}
				result = flag;
				return result;
			}
		}

		/// <summary>
		/// Same test against the multi-site check group's column.
		/// </summary>
		public bool RouleIs_MultiSiteCheckRoule
		{
			get
			{
				bool result;
				bool flag;
				if (Operators.CompareString(this.ProcStateCol, this.ProcessGroupSettings_Obj.ProcessGroupMc.ProcStateCol, true) == 0)
				{
					flag = true;
				}
				else
				{
					flag = false;
				}
				result = flag;
				return result;
			}
		}

		/// <summary>
		/// Walks every group without stopping early, so the last case-insensitive match wins; no
		/// match or an empty collection gives "". The "ProcStateCol" prefix is shortened to "P.",
		/// e.g. "ProcStateCol12" becomes "P.12". That replacement is case-sensitive, so a column
		/// spelled with other casing is kept unshortened.
		/// </summary>
		public static string JobControl_ProcStateCol_GetProcStateColDisplayText(ProcessGroups ProcessGroups_p, string ProcStateCol_Name)
		{
			string result;
			result = "";
			foreach (ProcessGroup current in ProcessGroups_p)
			{
				bool flag = Operators.CompareString(current.ProcStateCol, ProcStateCol_Name, true) == 0;
				if (flag)
				{
					result = current.ProcStateCol.Replace("ProcStateCol", "P.") + JF_ToolsString.StringAddIfNotEmpty(" [", current.Name, "]");
				}
			}
			return result;
		}

		/// <summary>
		/// Settings edited through a property grid: DisplayName, Description, Category and
		/// PropertyOrder drive how each property is shown. The Category attributes repeat the
		/// private constants as literals, so changing a constant does not change any attribute.
		/// </summary>
		[Serializable]
		public class ExtendedConfig1_cls
		{
			private const string Category01_RevRule = "1 Rev.Rule";

			private bool Objects_RevRuleLatestOnly_lp;

			private bool Objects_RevRuleNonLatestOnly_lp;

			private int? _Objects_RevRuleRank1From;

			private int? _Objects_RevRuleRank2To;

			private bool _Objects_RevRuleUseRankInOrderBy;

			private const string Category02_Sites = "2 Sites";

			private bool _JobAddSiteDefOfJobComputerSiteId;

			private string[] _JobAddSiteDefOfSiteId;

			private const string Category03_JobManagment = "3 Job Managment Extendet";

			private JobControlRule_cls.JobProcessDataHandelMethode_Enum _JobNewProcessDataHandelMethode;

			private JobControlRule_cls.JobObjectDataUpdateMethodes_Enum _JobObjectDataUpdateRule;

			private string[] _JobScriptParametersExtended;

			private const string Category04_JobObjectSelectionRules = "4 Job Object Selection Rules";

			private bool _JobObjectSelectUseOrderInOrderBy;

			private bool JobObjectSelectUseAssembyStructureInOrderBy_lp;

			private bool JobObjectSelectUseObjectUgMasterTypeInOrderBy_lp;

			private bool JobObjectSelectUseDateNameInOrderBy_lp;

			private bool JobObjectSelectUseDataSetTypeInOrderBy_lp;

			public ExtendedConfig1_cls()
			{
				DefaultValuesSet();
			}

			/// <summary>
			/// Array.Resize on a null array creates a new one, so both string arrays start empty
			/// rather than null.
			/// </summary>
			private void DefaultValuesSet()
			{
				this.Objects_RevRuleLatestOnly = false;
				this.Objects_RevRuleNonLatestOnly = false;
				this.Objects_RevRuleRank1From = null;
				this.Objects_RevRuleRank2To = null;
				this.Objects_RevRuleUseRankInOrderBy = false;
				this.JobNewProcessDataHandelMethode = JobControlRule_cls.JobProcessDataHandelMethode_Enum.AddEdit2JobNew;
				this.JobObjectDataUpdateRule = JobControlRule_cls.JobObjectDataUpdateMethodes_Enum.NO;
				this.JobAddSiteDefOfJobComputerSiteId = true;
				string[] values = this.JobAddSiteDefOfSiteId;
				Array.Resize<string>(ref values, 0);
				this.JobAddSiteDefOfSiteId = values;
				values = this.JobScriptParametersExtended;
				Array.Resize<string>(ref values, 0);
				this.JobScriptParametersExtended = values;
				this.JobObjectSelectUseOrderInOrderBy = true;
				this.JobObjectSelectUseAssembyStructureInOrderBy = true;
				this.JobObjectSelectUseDateNameInOrderBy = true;
				this.JobObjectSelectUseDataSetTypeInOrderBy = true;
				this.JobObjectSelectUseObjectUgMasterTypeInOrderBy = true;
			}

			[DisplayName("1.1: 'select latest only'"), Description("Defines to select only latest (Rev.Rule.Rank.to=0)"), Category("1 Rev.Rule")]
			public bool Objects_RevRuleLatestOnly
			{
				// Reading this property has side effects: when the flag is true, the getter clears
				// NonLatestOnly, both ranks and UseRankInOrderBy. If both only-flags were set
				// true, whichever getter is read first wins; reading 1.1 first leaves LatestOnly
				// true and NonLatestOnly false.
				get
				{
					bool result;
					bool objects_RevRuleLatestOnly_lp;
					if (this.Objects_RevRuleLatestOnly_lp)
					{
						// This calls only the other property's setter, so the two getters do not
						// recurse into each other.
						this.Objects_RevRuleNonLatestOnly = false;
						this.Objects_RevRuleRank1From = null;
						this.Objects_RevRuleRank2To = null;
						this.Objects_RevRuleUseRankInOrderBy = false;
					}
					objects_RevRuleLatestOnly_lp = this.Objects_RevRuleLatestOnly_lp;
					result = objects_RevRuleLatestOnly_lp;
					return result;
				}
				set
				{
					this.Objects_RevRuleLatestOnly_lp = value;
				}
			}

			[DisplayName("1.2: 'select 'NON-latest' only'"), Description("Defines to select only 'NON-latest' Object's (Rev.Rule.Rank.from=-1)"), Category("1 Rev.Rule")]
			public bool Objects_RevRuleNonLatestOnly
			{
				// Mirror of 1.1: when true, reading it clears LatestOnly, both ranks and
				// UseRankInOrderBy.
				get
				{
					bool result;
					bool objects_RevRuleNonLatestOnly_lp;
					if (this.Objects_RevRuleNonLatestOnly_lp)
					{
						this.Objects_RevRuleLatestOnly = false;
						this.Objects_RevRuleRank1From = null;
						this.Objects_RevRuleRank2To = null;
						this.Objects_RevRuleUseRankInOrderBy = false;
					}
					objects_RevRuleNonLatestOnly_lp = this.Objects_RevRuleNonLatestOnly_lp;
					result = objects_RevRuleNonLatestOnly_lp;
					return result;
				}
				set
				{
					this.Objects_RevRuleNonLatestOnly_lp = value;
				}
			}

			[DisplayName("1.3: 'from rank'"), Description("Defines Object selection via Rev.Rule 'from rank'  Values: 0,-1,-2..-n\r\n'' = not used\r\n 0 = select Object from Rank  0\r\n-1 = select Object from Rank -1\r\n-n = select Object from Rank -n"), Category("1 Rev.Rule")]
			public int? Objects_RevRuleRank1From
			{
				get
				{
					return this._Objects_RevRuleRank1From;
				}
				set
				{
					this._Objects_RevRuleRank1From = value;
				}
			}

			[DisplayName("1.4: 'to rank'"), Description("Defines Object selection via Rev.Rule 'to rank'  Values: -n..-2,-1,0\r\n'' = not used\r\n 0 = select Object to Rank 0 = lates revison\r\n-1 = select Object to Rank 0,-1\r\n-n = select Object to Rank 0..-n"), Category("1 Rev.Rule")]
			public int? Objects_RevRuleRank2To
			{
				get
				{
					return this._Objects_RevRuleRank2To;
				}
				set
				{
					this._Objects_RevRuleRank2To = value;
				}
			}

			[DisplayName("1.5: 'Use Rank In OrderBy'"), Description("Defines if Rev.Rule Rank is used in selection order to get next JobPacket Object's"), Category("1 Rev.Rule")]
			public bool Objects_RevRuleUseRankInOrderBy
			{
				get
				{
					return this._Objects_RevRuleUseRankInOrderBy;
				}
				set
				{
					this._Objects_RevRuleUseRankInOrderBy = value;
				}
			}

			/// <summary>
			/// Defaults to true in DefaultValuesSet.
			/// </summary>
			[DisplayName("2.1 Add 'Site Definition' of JobComuters default SiteDef"), Description("defines if JobComuters default SiteDef to be added to the JobToProcess.xml file\r\nDefault Value = true\r\n#New: 3.1283;16.11.2016;T.Kol // #LUp: 3.1487;26.11.2018;T.Kol Default value set to true"), Category("2 Sites"), PropertyOrder(1)]
			public bool JobAddSiteDefOfJobComputerSiteId
			{
				get
				{
					return this._JobAddSiteDefOfJobComputerSiteId;
				}
				set
				{
					this._JobAddSiteDefOfJobComputerSiteId = value;
				}
			}

			[DisplayName("2.2 Add 'Site Definition' of listed SiteId's to Job"), Description("defines which site definition should be added to the JobToProcess.xml file, if empty no site definition will be added"), Category("2 Sites"), PropertyOrder(2)]
			public string[] JobAddSiteDefOfSiteId
			{
				get
				{
					return this._JobAddSiteDefOfSiteId;
				}
				set
				{
					this._JobAddSiteDefOfSiteId = value;
				}
			}

			[DisplayName("3.1: New Job Process DataHandel"), Description("Define how to handel JobProcess Data during 'JobCreation'\r\nif a new Job is created [Default:AddEdit2JobNew] [#New:16.11.2015/T.Kol] \r\n- AddEdit0No:\r\n  used if no 'process results' need to be add or updated \r\n  the fastest way because no 'Process-Data' will be add to the database (Perf:Higest)\r\n- AddEdit2JobNew:\r\n  used if only 'process results' need to be add or updated\r\n  the default way for creating new Jobs (Perf:Normal)\r\n- AddEdit3All\r\n  used if all 'process results' need to be add or updated (Perf:Low) \r\n"), Category("3 Job Managment Extendet")]
			public JobControlRule_cls.JobProcessDataHandelMethode_Enum JobNewProcessDataHandelMethode
			{
				get
				{
					return this._JobNewProcessDataHandelMethode;
				}
				set
				{
					this._JobNewProcessDataHandelMethode = value;
				}
			}

			[DisplayName("3.2: Update JobData before or after the Job"), Description("Defines if ObjectData that are contained\r\nin the Job is to Update [Default:NO][#New:12.06.2016/T.Kol]"), Category("3 Job Managment Extendet"), PropertyOrder(2)]
			public JobControlRule_cls.JobObjectDataUpdateMethodes_Enum JobObjectDataUpdateRule
			{
				get
				{
					return this._JobObjectDataUpdateRule;
				}
				set
				{
					this._JobObjectDataUpdateRule = value;
				}
			}

			[DisplayName("3.3: extension for JC.Script(cmd).ParamExt"), Description("Values will be appended to Job JC.Script(cmd).ParamExt.\r\n#Doc: See also Scripts/param -> colume JC.Script(cmd).ParamEx"), Category("3 Job Managment Extendet"), PropertyOrder(3)]
			public string[] JobScriptParametersExtended
			{
				get
				{
					return this._JobScriptParametersExtended;
				}
				set
				{
					this._JobScriptParametersExtended = value;
				}
			}

			[DisplayName("4.0: defines if 'Use Object's order for new Jobs' is activ"), Description("Defines if option 4.1 Use .. 4.4 Use .. is activ\r\nIf Value is set to False then all settings 4.1 Use .. 4.4 Use .. is inactiv \r\n[DefaultValue=True ('Use Object's order for new Jobs' is activ)][#New: 3.1491;14.01.2020;T.Kol]"), Category("4 Job Object Selection Rules"), PropertyOrder(0)]
			public bool JobObjectSelectUseOrderInOrderBy
			{
				get
				{
					return this._JobObjectSelectUseOrderInOrderBy;
				}
				set
				{
					this._JobObjectSelectUseOrderInOrderBy = value;
				}
			}

			[DisplayName("4.1: Use Assembly structur order"), Description("Defines if 'Object Assembly structure' is used in selection order to get next JobPacket Object's\r\nIn the case that the assemblies structur are not needed in the job processing sequence, this option can be switched off. \r\nThis can accelerate the creation of jobs. \r\n[DefaultValue=True ('Assembly structur' order is USED)][#New: 3.1491;14.01.2020;T.Kol]"), Category("4 Job Object Selection Rules"), PropertyOrder(1)]
			public bool JobObjectSelectUseAssembyStructureInOrderBy
			{
				get
				{
					bool result;
					// E.g. stored value true with this switch false yields false; with the switch
					// true it yields the stored true.
					if (!this.JobObjectSelectUseOrderInOrderBy)
					{
						result = this.JobObjectSelectUseOrderInOrderBy;
					}
					else
					{
						result = this.JobObjectSelectUseAssembyStructureInOrderBy_lp;
					}
					return result;
				}
				set
				{
					this.JobObjectSelectUseAssembyStructureInOrderBy_lp = value;
				}
			}

			[DisplayName("4.2: Use 'Single - Assembly part' order"), Description("Defines if Object ''Single - Assembly part'e' is used in selection order to get next JobPacket Object's\r\nIn the case that 'Single - Assembly part' are not needed in the job processing sequence, this option can be switched off. \r\nThis can accelerate the creation of jobs. \r\n[DefaultValue=True 'Single - Assembly part' order is USED)][#New: 3.1491;14.01.2020;T.Kol]"), Category("4 Job Object Selection Rules"), PropertyOrder(2)]
			public bool JobObjectSelectUseObjectUgMasterTypeInOrderBy
			{
				get
				{
					bool result;
					// Same gating by the 4.0 switch as the assembly structure option.
					if (!this.JobObjectSelectUseOrderInOrderBy)
					{
						result = this.JobObjectSelectUseOrderInOrderBy;
					}
					else
					{
						result = this.JobObjectSelectUseObjectUgMasterTypeInOrderBy_lp;
					}
					return result;
				}
				set
				{
					this.JobObjectSelectUseObjectUgMasterTypeInOrderBy_lp = value;
				}
			}

			[DisplayName("4.3: Use LastModDate, Ir.Name order"), Description("Defines if Object 'LastModDate / Ir.Name' is used in selection order to get next JobPacket Object's\r\nIn the case that 'LastMod Date Ir.Name' are not needed in the job processing sequence, this option can be switched off. \r\nThis can accelerate the creation of jobs. \r\n[DefaultValue=True ('LastModDate Ir.Name' order is USED)][#New: 3.1491;14.01.2020;T.Kol]"), Category("4 Job Object Selection Rules"), PropertyOrder(3)]
			public bool JobObjectSelectUseDateNameInOrderBy
			{
				get
				{
					bool result;
					// Same gating by the 4.0 switch.
					if (!this.JobObjectSelectUseOrderInOrderBy)
					{
						result = this.JobObjectSelectUseOrderInOrderBy;
					}
					else
					{
						result = this.JobObjectSelectUseDateNameInOrderBy_lp;
					}
					return result;
				}
				set
				{
					this.JobObjectSelectUseDateNameInOrderBy_lp = value;
				}
			}

			[DisplayName("4.4: Use Dataset Type order"), Description("Defines if Object 'Dataset Type' is used in selection order to get next JobPacket Object's\r\nIn the case that 'Dataset Type' are not needed in the job processing sequence, this option can be switched off. \r\nThis can accelerate the creation of jobs. \r\n[DefaultValue=True 'Dataset Type' order. is USED)][#New: 3.1491;14.01.2020;T.Kol]"), Category("4 Job Object Selection Rules"), PropertyOrder(4)]
			public bool JobObjectSelectUseDataSetTypeInOrderBy
			{
				get
				{
					bool result;
					// Same gating by the 4.0 switch.
					if (!this.JobObjectSelectUseOrderInOrderBy)
					{
						result = this.JobObjectSelectUseOrderInOrderBy;
					}
					else
					{
						result = this.JobObjectSelectUseDataSetTypeInOrderBy_lp;
					}
					return result;
				}
				set
				{
					this.JobObjectSelectUseDataSetTypeInOrderBy_lp = value;
				}
			}
		}

		/// <summary>
		/// Four flags that steer how a rule is run; the constructor and the outer reset both bring
		/// them to their defaults.
		/// </summary>
		public class JobControlInterface_cls
		{
			private bool ExcuteJobServerScript_and_ContinueWithNextJobRule_lp;

			private bool JobPaket_SendToJobClient_lp;

			public bool JobPaket_SendToJobClient_AlsoWennObjektPaketEmty_lp;

			private bool SelectObjects_ViaJobRule_lp;

			public JobControlInterface_cls()
			{
				this.ResetToDefaultValues();
			}

			/// <summary>
			/// After a reset, objects are selected via the rule and the packet is sent to the job
			/// client; both the script-and-continue flag and the empty-packet flag are off.
			/// </summary>
			public void ResetToDefaultValues()
			{
				this.SelectObjects_ViaJobRule = true;
				this.JobPaket_SendToJobClient = true;
				this.ExcuteJobServerScript_and_ContinueWithNextJobRule = false;
				this.JobPaket_SendToJobClient_AlsoWennObjektPaketEmty = false;
			}

			public bool ExcuteJobServerScript_and_ContinueWithNextJobRule
			{
				get
				{
					return this.ExcuteJobServerScript_and_ContinueWithNextJobRule_lp;
				}
				set
				{
					this.ExcuteJobServerScript_and_ContinueWithNextJobRule_lp = value;
				}
			}

			public bool JobPaket_SendToJobClient
			{
				get
				{
					return this.JobPaket_SendToJobClient_lp;
				}
				set
				{
					this.JobPaket_SendToJobClient_lp = value;
				}
			}

			public bool JobPaket_SendToJobClient_AlsoWennObjektPaketEmty
			{
				get
				{
					return this.JobPaket_SendToJobClient_AlsoWennObjektPaketEmty_lp;
				}
				set
				{
					this.JobPaket_SendToJobClient_AlsoWennObjektPaketEmty_lp = value;
				}
			}

			public bool SelectObjects_ViaJobRule
			{
				get
				{
					return this.SelectObjects_ViaJobRule_lp;
				}
				set
				{
					this.SelectObjects_ViaJobRule_lp = value;
				}
			}
		}

		/// <summary>
		/// Members are 0, 2 and 3 (AddEdit3All follows 2 implicitly); no member has the value 1.
		/// </summary>
		public enum JobProcessDataHandelMethode_Enum
		{
			AddEdit0No,
			AddEdit2JobNew = 2,
			AddEdit3All
		}

		/// <summary>
		/// Members are 0, 1, 2 and 4; Upd3_BeforeAndAfterTheJob is 4, and no member has the value
		/// 3.
		/// </summary>
		public enum JobObjectDataUpdateMethodes_Enum
		{
			NO,
			Upd1_BeforeTheJob,
			Upd2_AfterTheJob = 2,
			Upd3_BeforeAndAfterTheJob = 4
		}
	}
}
