/*
 * Holds the switches and parameters for a set of numbered data-quality checks, and loads and saves
 * them as an XML settings file. Each public property carries System.ComponentModel attributes
 * (DisplayName, Description, Category) and a PropertyOrderAttribute, so the object can be shown
 * and edited in a property grid with the checks grouped and numbered. The constructor calls
 * ResetToDefaultValues, so a new instance starts with every check set to ON_Dif_asERR and every
 * list or array non-null. LoadSettings builds an instance from a file through
 * JF_ObjectSerialization_cls and WriteSettingsFile writes the current instance back through the
 * same helper. No check logic lives here; the class only stores the values the checks read.
 */
using VALSALOR.Tools;
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;

namespace JobManager.CmdTools.DataQuality.ConfigSettings
{
    /// <summary>
    /// The class-level TypeConverter lets the grid apply the PropertyOrderAttribute numbers. These
    /// numbers follow the check numbering in each DisplayName (check 1.1.1 uses 111 and check 2.2
    /// uses 220), so a new property should take an order number built the same way from its check
    /// number.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(VALSALOR.Tools.OrderedPropertyGrid.PropertySorter))]
    public class DataQuality_Settings_cls
    {
        #region ##################### enums ##################
        /// <summary>
        /// ResetToDefaultValues sets each of the 16 check-behavior properties of this type to
        /// ON_Dif_asERR. OFF_Disabled is the first member, so it is the value a field of this type
        /// holds before anything assigns it.
        /// </summary>
        public enum CheckBehaviorEnum
        {
            /// <summary>
            /// The Description texts name three choices: fail as an error, fail as a warning, or
            /// disable the check. These three members match those words in their names.
            /// </summary>
            OFF_Disabled,
            ON_Dif_asERR,
            ON_Dif_asWRN,
            ON_AND_OFF,
            OFF
        }
        /// <summary>
        /// Selects where the dataset version keep limit (check 2.1) is taken from.
        /// DataSetVersionKeepLimit is described as the value used when custom_defined is chosen.
        /// </summary>
        public enum KeepLimitUseFromEnum
        {
            from_TeamCenter,
            custom_defined
        }
        #endregion

        #region Category names

        /// <summary>
        /// Directory name kept as a public constant. Nothing in this class builds a path from it,
        /// so any code that locates the settings XML with it must agree on this exact text.
        /// </summary>
        public const string DQConfigXmlFileDirName = "02-BinClient.Custom";

        /// <summary>
        /// Day, month and four-digit year, then 24-hour time, all separated by dots and with no
        /// colon. A formatted value can therefore be used in a Windows file name.
        /// </summary>
        public const string DateFormatString = "dd.MM.yyyy HH.mm.ss";

        /// <summary>
        /// The category names begin with a two-digit number because a property grid sorts
        /// categories alphabetically. The "01 " to "04 " prefixes keep the four groups in check
        /// order; a fifth category needs "05 " to land after them.
        /// </summary>
        public const string Cat01_DataInconsistencies = "01 Data inconsistencies";
        public const string Cat02_DataSetInconsistencies = "02 DataSet inconsistencies";
        public const string Cat03_DatabaseInconsistencies = "03 Database inconsistencies";
        public const string Cat04_DatabaseCleanup = "04 Database cleanup";


        #endregion

        #region Chk 1.1 Release Status
        
        /// <summary>
        /// Backing field for RelStateConsistencySettings. The getter returns this array itself, not
        /// a copy, so a caller that changes an element changes the stored settings.
        /// </summary>
        private string[] _RelStateConsistencySettings;

        /// <summary>
        /// Only the behavior switch for check 1.1.1 is stored here. The dataset types to compare
        /// come from RelStateConsistencySettings, and the per-status settings come from
        /// RelStateCheckSettings.
        /// </summary>
        [System.ComponentModel.DisplayName("1.1.1 Check release status for rev")]
        [System.ComponentModel.Description("checks if there is an inconsistencies of the release states inside one revision \r\ndefines if this check should be treated as an err or a warning on failure (default is error) or if the check should be completely disabled")]
        [System.ComponentModel.Category(DataQuality_Settings_cls.Cat01_DataInconsistencies)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(111)]
        public CheckBehaviorEnum ChkRelStateListOfRevBehavior { get; set; }

        /// <summary>
        /// ResetToDefaultValues sets this to the single entry "*", which the description defines as
        /// all dataset types. The setter accepts null or an empty array without any check.
        /// </summary>
        [System.ComponentModel.DisplayName("1.1.2 Settings for release status consistency for dataset types")]
        [System.ComponentModel.Description("defines the dataset types that should be compared for release status consistency\r\ndefault is * -> all dataset types will be compared")]
        [System.ComponentModel.Category(DataQuality_Settings_cls.Cat01_DataInconsistencies)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(112)]
        public string[] RelStateConsistencySettings { get { return _RelStateConsistencySettings; } set { _RelStateConsistencySettings = value; } }

        /// <summary>
        /// ResetToDefaultValues sets this to an empty list, not null. With the defaults, no
        /// per-status release settings exist until entries are added in the grid or read from the
        /// file.
        /// </summary>
        [System.ComponentModel.DisplayName("1.1.3 Settings for release states")]
        [System.ComponentModel.Description("defines the settings for current release status and 2. last release status inside one revision")]
        [System.ComponentModel.Category(DataQuality_Settings_cls.Cat01_DataInconsistencies)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(113)]
        public System.Collections.Generic.List<RelStateCheckSettings_cls> RelStateCheckSettings { get; set; }

        #endregion
        
        #region Chk 1.2 Release State
        
        /// <summary>
        /// Backing field for ReleasedRevState; ResetToDefaultValues sets it to "Released".
        /// </summary>
        private string _ReleasedRevState;

        /// <summary>
        /// The behavior switch for check 1.2.1. The description says this check depends on
        /// ReleasedRevState to know which status counts as released.
        /// </summary>
        [System.ComponentModel.DisplayName("1.2.1 Check more than one released rev")]
        [System.ComponentModel.Description("checks if there is more that one 'released' revision for one item\r\ndefines if this check should be treated as an err or a warning on failure (default is error) or if the check should be completely disabled")]
        [System.ComponentModel.Category(DataQuality_Settings_cls.Cat01_DataInconsistencies)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(121)]
        public CheckBehaviorEnum ChkMorethatOneReleasedRevBehavior { get; set; }

        /// <summary>
        /// A single status name, not a list. Only one status can mark a revision as released for
        /// check 1.2.1. The setter accepts null or an empty string.
        /// </summary>
        [System.ComponentModel.DisplayName("1.2.2 status for released revisions")]
        [System.ComponentModel.Description("defines the status for released revisions -> is needed for check 1.2.1")]
        [System.ComponentModel.Category(DataQuality_Settings_cls.Cat01_DataInconsistencies)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(122)]
        public string ReleasedRevState { get { return _ReleasedRevState; } set { _ReleasedRevState = value; } }

        #endregion
        
        #region Chk 1.3 ChronologicalOrder - Rel Date and Date

        /// <summary>
        /// Backing field for the exclusion list of check 1.3.1.1. ResetToDefaultValues sets it to
        /// an empty array, so no status is excluded by default.
        /// </summary>
        private string[] _ChkCronilogicalReleaseDate_eXcludesState;

        /// <summary>
        /// The status names listed here are kept out of the chronological release-date check
        /// configured by ChkCronilogicalReleaseDateOfRevsBehaviorFromIR. An empty array excludes
        /// nothing.
        /// </summary>
        [System.ComponentModel.DisplayName("1.3.1.2 Check chronological order for 'ItemRev - Rel.Status - Rel.Date' set eXcluded status")]
        [System.ComponentModel.Description("defines the status not to check Check chronological release date -> impotant for check 1.3.1.1")]
        [System.ComponentModel.Category(DataQuality_Settings_cls.Cat01_DataInconsistencies)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(132)]
        public string[] ChkCronilogicalReleaseDate_eXcludesState { get { return _ChkCronilogicalReleaseDate_eXcludesState; } set { _ChkCronilogicalReleaseDate_eXcludesState = value; } }

        /// <summary>
        /// The main switch for check 1.3.1.1. It works together with
        /// ChkCronilogicalReleaseDate_eXcludesState, which lists the statuses to skip.
        /// </summary>
        [System.ComponentModel.DisplayName("1.3.1.1 Check chronological order for 'ItemRev - Rel.Status - Rel.Date' bse/behavior from IR")]
        [System.ComponentModel.Description("If ON  it checks if the release status and release dates of IR's are in chronilogical order\r\n     defines if this check should be treated as an error or a warning on failure (default is error) or if the check should be completely disabled")]
        [System.ComponentModel.Category(DataQuality_Settings_cls.Cat01_DataInconsistencies)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(131)]
        public CheckBehaviorEnum ChkCronilogicalReleaseDateOfRevsBehaviorFromIR { get; set; }

        /// <summary>
        /// A separate switch from the chronological checks. It compares the release date on the
        /// revision's workspace object with the date on its last status object.
        /// </summary>
        [System.ComponentModel.DisplayName("1.3.3 Check release date WSO and last release date of status object")]
        [System.ComponentModel.Description("If ON it checks if the release date of the IR worksapce object and the release date of the last status object of the IR are the same\r\n     defines if this check should be treated as an error or a warning on failure (default is error) or if the check should be completely disabled")]
        [System.ComponentModel.Category(DataQuality_Settings_cls.Cat01_DataInconsistencies)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(133)]
        public CheckBehaviorEnum ChkReleaseDateWSOAndStatusObject { get; set; }

        /// <summary>
        /// Has no backing field, unlike most switches in this class. ResetToDefaultValues still
        /// sets it to ON_Dif_asERR like the others.
        /// </summary>
        [System.ComponentModel.DisplayName("1.3.2 Check chronological order of the creation date of item revisions")]
        [System.ComponentModel.Description("defines if this check should be treated as an err or a warning on failure (default is error) or if the check should be completely disabled")]
        [System.ComponentModel.Category(DataQuality_Settings_cls.Cat01_DataInconsistencies)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(132)]
        public CheckBehaviorEnum ChkCronilogicalCreatDateOfRevsBehavior { get; set; }

        #endregion

        #region Chk 1.5 Owner

        /// <summary>
        /// Backing field for SpecificOwners. It holds the user names that check 1.5.1 looks for,
        /// and defaults to an empty array.
        /// </summary>
        private string[] _SpecificOwners;

        /// <summary>
        /// With the default empty SpecificOwners array there are no owners to look for. Turning
        /// this switch on has no names to match until the list is filled.
        /// </summary>
        [System.ComponentModel.DisplayName("1.5.1 Check for specific owners")]
        [System.ComponentModel.Description("checks if there are objects which are owned by specific users\r\ndefines if this check should be treated as an err or a warning on failure (default is error) or if the check should be completely disabled")]
        [System.ComponentModel.Category(DataQuality_Settings_cls.Cat01_DataInconsistencies)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(151)]
        public CheckBehaviorEnum ChkForSpecificOwnersBehavior { get; set; }

        /// <summary>
        /// Stores plain strings with no validation. Duplicate or empty entries are kept as given,
        /// and null is accepted by the setter.
        /// </summary>
        [System.ComponentModel.DisplayName("1.5.2 specific owners")]
        [System.ComponentModel.Description("defines the specific owners, that will be used in check 1.5.1")]
        [System.ComponentModel.Category(DataQuality_Settings_cls.Cat01_DataInconsistencies)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(152)]
        public string[] SpecificOwners { get { return _SpecificOwners; } set { _SpecificOwners = value; } }

        #endregion

        #region Chk 1.6 Name Rules

        /// <summary>
        /// Backing fields for the three naming-rule checks: item (I), revision (R) and dataset
        /// (DS). Each check has its own behavior switch and its own rule set.
        /// </summary>
        private CheckBehaviorEnum _CheckSpecificNameRulesIBehavior;
        private RegExpressions_cls _SpecificNameRulesI;
        private CheckBehaviorEnum _CheckSpecificNameRulesRBehavior;
        private RegExpressions_cls _SpecificNameRulesR;
        private CheckBehaviorEnum _CheckSpecificNameRulesDSBehavior;
        private System.Collections.Generic.List<RegExpressionsDS_cls> _SpecificNameRulesDS;

        /// <summary>
        /// The description lists #...#-wrapped placeholder names for object values. Nothing in this
        /// class replaces them, so any rule text containing them depends on the code that runs the
        /// check.
        /// </summary>
        [System.ComponentModel.DisplayName("1.6.1.1 Check for specific name rules for item")]
        [System.ComponentModel.Description("checks if the item matches the defined naming rules\r\nthe naming rules for items will be defined in 1.6.1.2\r\ndefines if this check should be treated as an err or a warning on failure (default is error) or if the check should be completely disabled\r\nUse following hash variables as placeholders for specific object values:\r\n#ItemId#\r\n#Rev#\r\n#IrId#\r\n#Ir_Puid#\r\n#ObjectId#\r\n#ObjectName#\r\n#ObjectType#\r\n#ObjectOwningSiteId#\r\n#ObjectFromSiteId#\r\n#ObjectCliName#\r\n#ObjectFs_Vol#\r\n#ObjectFs_NE#\r\n#ObjectFs_DPNE#\r\n#ObjectGroup#\r\n#ObjectOwner#\r\n#ObjectPuid#\r\n#IrNameCLI#\r\n#ItemIdCLI#\r\n#ObjectCreateDate#\r\n#ObjectFs_DPNE#\r\n#ObjectLastModDate#\r\n#ObjectLastModUser#\r\n#ObjectUgMaster_Type#\r\n#ProcStateCol01#\r\n#ProcStateCol02#\r\n#ProcStateCol03#\r\n#ProcStateCol04#\r\n#ProcStateCol05#\r\n#ProcStateCol06#\r\n#ProcStateCol07#\r\n#ProcStateCol08#\r\n#ProcStateCol09#\r\n#ProcStateCol10#\r\n#ProcStateCol11#\r\n#ProcStateCol12#\r\n#ProcStateCol13#\r\n#ProcStateCol14#\r\n#ProcStateCol15#\r\n#ProcStateCol16#\r\n#ProcStateCol17#\r\n#ProcStateCol18#\r\n#ProcStateCol19#\r\n#ProcStateCol20#\r\n#ProcStateColRf#")]
        [System.ComponentModel.Category(DataQuality_Settings_cls.Cat01_DataInconsistencies)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(161)]
        public CheckBehaviorEnum CheckSpecificNameRulesIBehavior { get { return _CheckSpecificNameRulesIBehavior; } set { _CheckSpecificNameRulesIBehavior = value; } }

        /// <summary>
        /// ResetToDefaultValues gives this a new RegExpressions_cls instance, so it is non-null
        /// after construction. Its initial contents depend on that type's own constructor.
        /// </summary>
        [System.ComponentModel.DisplayName("1.6.1.2 Specific naming rules for item")]
        [System.ComponentModel.Description("defines the specific naming rules for items that will be used in check 1.6.1.1\r\nUse following hash variables as placeholders for specific object values:\r\n#ItemId#\r\n#Rev#\r\n#IrId#\r\n#Ir_Puid#\r\n#ObjectId#\r\n#ObjectName#\r\n#ObjectType#\r\n#ObjectOwningSiteId#\r\n#ObjectFromSiteId#\r\n#ObjectCliName#\r\n#ObjectFs_Vol#\r\n#ObjectFs_NE#\r\n#ObjectFs_DPNE#\r\n#ObjectGroup#\r\n#ObjectOwner#\r\n#ObjectPuid#\r\n#IrNameCLI#\r\n#ItemIdCLI#\r\n#ObjectCreateDate#\r\n#ObjectFs_DPNE#\r\n#ObjectLastModDate#\r\n#ObjectLastModUser#\r\n#ObjectUgMaster_Type#\r\n#ProcStateCol01#\r\n#ProcStateCol02#\r\n#ProcStateCol03#\r\n#ProcStateCol04#\r\n#ProcStateCol05#\r\n#ProcStateCol06#\r\n#ProcStateCol07#\r\n#ProcStateCol08#\r\n#ProcStateCol09#\r\n#ProcStateCol10#\r\n#ProcStateCol11#\r\n#ProcStateCol12#\r\n#ProcStateCol13#\r\n#ProcStateCol14#\r\n#ProcStateCol15#\r\n#ProcStateCol16#\r\n#ProcStateCol17#\r\n#ProcStateCol18#\r\n#ProcStateCol19#\r\n#ProcStateCol20#\r\n#ProcStateColRf#")]
        [System.ComponentModel.Category(DataQuality_Settings_cls.Cat01_DataInconsistencies)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(162)]
        public RegExpressions_cls SpecificNameRulesI { get { return _SpecificNameRulesI; } set { _SpecificNameRulesI = value; } }

        /// <summary>
        /// The revision naming check. It reads its rules from SpecificNameRulesR, not from the item
        /// rules in SpecificNameRulesI.
        /// </summary>
        [System.ComponentModel.DisplayName("1.6.2.1 Check for specific name rules for revisions")]
        [System.ComponentModel.Description("checks if the revision matches the defined naming rules\r\nthe naming rules for revisions will be defined in 1.6.2.2\r\ndefines if this check should be treated as an err or a warning on failure (default is error) or if the check should be completely disabled\r\nUse following hash variables as placeholders for specific object values:\r\n#ItemId#\r\n#Rev#\r\n#IrId#\r\n#Ir_Puid#\r\n#ObjectId#\r\n#ObjectName#\r\n#ObjectType#\r\n#ObjectOwningSiteId#\r\n#ObjectFromSiteId#\r\n#ObjectCliName#\r\n#ObjectFs_Vol#\r\n#ObjectFs_NE#\r\n#ObjectFs_DPNE#\r\n#ObjectGroup#\r\n#ObjectOwner#\r\n#ObjectPuid#\r\n#IrNameCLI#\r\n#ItemIdCLI#\r\n#ObjectCreateDate#\r\n#ObjectFs_DPNE#\r\n#ObjectLastModDate#\r\n#ObjectLastModUser#\r\n#ObjectUgMaster_Type#\r\n#ProcStateCol01#\r\n#ProcStateCol02#\r\n#ProcStateCol03#\r\n#ProcStateCol04#\r\n#ProcStateCol05#\r\n#ProcStateCol06#\r\n#ProcStateCol07#\r\n#ProcStateCol08#\r\n#ProcStateCol09#\r\n#ProcStateCol10#\r\n#ProcStateCol11#\r\n#ProcStateCol12#\r\n#ProcStateCol13#\r\n#ProcStateCol14#\r\n#ProcStateCol15#\r\n#ProcStateCol16#\r\n#ProcStateCol17#\r\n#ProcStateCol18#\r\n#ProcStateCol19#\r\n#ProcStateCol20#\r\n#ProcStateColRf#")]
        [System.ComponentModel.Category(DataQuality_Settings_cls.Cat01_DataInconsistencies)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(163)]
        public CheckBehaviorEnum CheckSpecificNameRulesRBehavior { get { return _CheckSpecificNameRulesRBehavior; } set { _CheckSpecificNameRulesRBehavior = value; } }

        /// <summary>
        /// Defaults to its own new RegExpressions_cls instance, separate from SpecificNameRulesI.
        /// Changing one rule set never changes the other.
        /// </summary>
        [System.ComponentModel.DisplayName("1.6.2.2 Specific naming rules for revisions")]
        [System.ComponentModel.Description("defines the specific naming rules for revisions that will be used in check 1.6.2.1")]
        [System.ComponentModel.Category(DataQuality_Settings_cls.Cat01_DataInconsistencies)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(164)]
        public RegExpressions_cls SpecificNameRulesR { get { return _SpecificNameRulesR; } set { _SpecificNameRulesR = value; } }

        [System.ComponentModel.DisplayName("1.6.3.1 Check for specific name rules for datasets")]
        [System.ComponentModel.Description("checks if the dataset matches the defined naming rules\r\nthe naming rules for datasets will be defined in 1.6.3.2\r\ndefines if this check should be treated as an err or a warning on failure (default is error) or if the check should be completely disabled")]
        [System.ComponentModel.Category(DataQuality_Settings_cls.Cat01_DataInconsistencies)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(165)]
        public CheckBehaviorEnum CheckSpecificNameRulesDSBehavior { get { return _CheckSpecificNameRulesDSBehavior; } set { _CheckSpecificNameRulesDSBehavior = value; } }

        /// <summary>
        /// ResetToDefaultValues sets this to an empty list, so no dataset naming rules are defined
        /// until entries are added.
        /// </summary>
        [System.ComponentModel.DisplayName("1.6.3.2 Specific naming rules for datasets")]
        [System.ComponentModel.Description("defines the specific naming rules for datasets that will be used in check 1.6.3.1\r\nfor specific UG dataset types there can be different naming rules")]
        [System.ComponentModel.Category(DataQuality_Settings_cls.Cat01_DataInconsistencies)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(166)]
        public System.Collections.Generic.List<RegExpressionsDS_cls> SpecificNameRulesDS { get { return _SpecificNameRulesDS; } set { _SpecificNameRulesDS = value; } }

        #endregion

        #region Chk 2.1 DataSet Versions (Num)

        /// <summary>
        /// Backing fields for check 2.1: the behavior switch, the source of the keep limit, and the
        /// custom limit value.
        /// </summary>
        private CheckBehaviorEnum _CheckDataSetVersionsNBehavior;
        private KeepLimitUseFromEnum _DataSetVersionKeepLimitUseFrom;
        private int _DataSetVersionKeepLimit;

        /// <summary>
        /// Compares the number of dataset versions with a keep limit.
        /// DataSetVersionKeepLimitUseFrom chooses whether that limit is the custom
        /// DataSetVersionKeepLimit or the from_TeamCenter source.
        /// </summary>
        [System.ComponentModel.DisplayName("2.1.1 Check for to many dataset versions")]
        [System.ComponentModel.Description("checks if there are to many dataset versions for one dataset\r\nthe keep limit will be defined in 2.1.2\r\ndefines if this check should be treated as an err or a warning on failure (default is error) or if the check should be completely disabled")]
        [System.ComponentModel.Category(DataQuality_Settings_cls.Cat02_DataSetInconsistencies)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(211)]
        public CheckBehaviorEnum CheckDataSetVersionsNBehavior { get { return _CheckDataSetVersionsNBehavior; } set { _CheckDataSetVersionsNBehavior = value; } }

        /// <summary>
        /// Defaults to from_TeamCenter. With the defaults, the custom value in
        /// DataSetVersionKeepLimit is stored but, by the descriptions, is not the limit in use.
        /// </summary>
        [System.ComponentModel.DisplayName("2.1.2 Use Keep limit for dataset from")]
        [System.ComponentModel.Description("defines if the keeplimit is used from teamcenter or from custom defined setting (see 2.1.3)\r\ndefault is from Team center")]
        [System.ComponentModel.Category(DataQuality_Settings_cls.Cat02_DataSetInconsistencies)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(212)]
        public KeepLimitUseFromEnum DataSetVersionKeepLimitUseFrom { get { return _DataSetVersionKeepLimitUseFrom; } set { _DataSetVersionKeepLimitUseFrom = value; } }

        /// <summary>
        /// Defaults to 3, which matches the description. No range is enforced here, so zero or a
        /// negative int is accepted and saved as given.
        /// </summary>
        [System.ComponentModel.DisplayName("2.1.3 Custom defned keep limit for dataset versions")]
        [System.ComponentModel.Description("defines the max. allowed number of dataset versions -> is needed when 2.1.2 is set to 'custom_defined'\r\ndefault keep limit is 3")]
        [System.ComponentModel.Category(DataQuality_Settings_cls.Cat02_DataSetInconsistencies)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(213)]
        public int DataSetVersionKeepLimit { get { return _DataSetVersionKeepLimit; } set { _DataSetVersionKeepLimit = value; } }

        #endregion
        
        #region Chk #2.2 DataSet Missing Named References

        /// <summary>
        /// Backing field for check 2.2, the switch for missing named references on datasets.
        /// </summary>
        private CheckBehaviorEnum _CheckDataSetMissingNamedRefBehavior;
        [System.ComponentModel.DisplayName("2.2 Check for missing named references in dataset")]
        [System.ComponentModel.Description("checks if the named reference for the file object is missing for a dataset\r\ndefines if this check should be treated as an err or a warning on failure (default is error) or if the check should be completely disabled")]
        [System.ComponentModel.Category(DataQuality_Settings_cls.Cat02_DataSetInconsistencies)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(220)]
        public CheckBehaviorEnum CheckDataSetMissingNamedRefBehavior { get { return _CheckDataSetMissingNamedRefBehavior; } set { _CheckDataSetMissingNamedRefBehavior = value; } }

        #endregion

        #region Chk 2.3 DataSet Versions reffered by folders

        /// <summary>
        /// Backing field for check 2.3, the switch for dataset versions referenced by folders.
        /// </summary>
        private CheckBehaviorEnum _CheckDataSetVerRefferencedByFolder;
        [System.ComponentModel.DisplayName("2.3 Check if Dataset Versions are refferenced by folders")]
        [System.ComponentModel.Description("Checks if Dataset Versions of a dataset are refferenced by a folder\r\ndefines if this check should be treated as an err or a warning on failure (default is error) or if the check should be completely disabled")]
        [System.ComponentModel.Category(DataQuality_Settings_cls.Cat02_DataSetInconsistencies)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(230)]
        public CheckBehaviorEnum CheckDataSetVerRefferencedByFolder { get { return _CheckDataSetVerRefferencedByFolder; } set { _CheckDataSetVerRefferencedByFolder = value; } }

        #endregion
        
        #region Chk 2.4 - Multiple Use of dataset

        /// <summary>
        /// Backing field for check 2.4, the switch for a dataset that has more than one item
        /// revision reference.
        /// </summary>
        private CheckBehaviorEnum _CheckDataMultiItemRevRefsBehavior;

        [System.ComponentModel.DisplayName("2.4 Check inconsistent cardinality for dataset")]
        [System.ComponentModel.Description("checks if a dataset has multiple item revision references\r\ndefines if this check should be treated as an err or a warning on failure (default is error) or if the check should be completely disabled")]
        [System.ComponentModel.Category(DataQuality_Settings_cls.Cat02_DataSetInconsistencies)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(240)]
        public CheckBehaviorEnum CheckDataMultiItemRevRefsBehavior { get { return _CheckDataMultiItemRevRefsBehavior; } set { _CheckDataMultiItemRevRefsBehavior = value; } }


        #endregion

        #region Chk #2.5 Check for datasets with multi named refferences

        /// <summary>
        /// Backing field for check 2.5, the switch for a dataset that has several named references
        /// to a file object.
        /// </summary>
        private CheckBehaviorEnum _CheckDataSetMultiNamedRefsBehavior;

        [System.ComponentModel.DisplayName("2.5 Check for datasets with multi named refferences")]
        [System.ComponentModel.Description("checks if a dataset has multiple named references to a file object\r\ndefines if this check should be treated as an err or a warning on failure (default is error) or if the check should be completely disabled")]
        [System.ComponentModel.Category(DataQuality_Settings_cls.Cat02_DataSetInconsistencies)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(250)]
        public CheckBehaviorEnum CheckDataSetMultiNamedRefsBehavior { get { return _CheckDataSetMultiNamedRefsBehavior; } set { _CheckDataSetMultiNamedRefsBehavior = value; } }

        #endregion

        #region Chk 3.6 - Missing part family references

        /// <summary>
        /// Backing field for check 3.6, the only setting in the Cat03_DatabaseInconsistencies
        /// category.
        /// </summary>
        private CheckBehaviorEnum _CheckMissingPFReferences;
        
        /// <summary>
        /// The description defines error codes 361, 362 and 363 for the three part-family faults.
        /// Their results are stored on the item revision. The order value 360 follows the check
        /// number 3.6.
        /// </summary>
        [System.ComponentModel.DisplayName("3.6 Check for missing part family references")]
        [System.ComponentModel.Description("Part Family Member (PFM) references will be checked in TC Data Quality check: \r\nSee point 3.6 in data quality settings\r\nResults for this check are stored  on Item Revision" +
            "\r\nerror code 361: Part Family Member (PFM) is not referenced to \"Family Members\" folder of Part Family Template (PFT)\r\nerror code 362: Part Family Template (PFT) has no Part Family Members (PFM)" +
            "\r\nerror code 363: Part Family Template (PFT) has no \"Family Members\" folder" +
            "\r\ndefines if this check should be treated as an error or a warning on failure (default is error) or if the check should be completely disabled")]
        [System.ComponentModel.Category(DataQuality_Settings_cls.Cat03_DatabaseInconsistencies)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(360)]
        public CheckBehaviorEnum CheckMissingPFReferences { get { return _CheckMissingPFReferences; } set { _CheckMissingPFReferences = value; } }

        #endregion

        #region 4.5 - Check for item revisions with empty BOM

        /// <summary>
        /// Backing field for check 4.5, the only setting in the Cat04_DatabaseCleanup category.
        /// </summary>
        private CheckBehaviorEnum _CheckIRForEmptyBOMBehavior;

        /// <summary>
        /// Switch for reporting item revisions whose BOM is empty. Like every check switch, it
        /// defaults to ON_Dif_asERR.
        /// </summary>
        [System.ComponentModel.DisplayName("4.5 Check IR for empty BOMs")]
        [System.ComponentModel.Description("checks if an item revision has an empty bom\r\ndefines if this check should be treated as an err or a warning on failure (default is error) or if the check should be completely disabled")]
        [System.ComponentModel.Category(DataQuality_Settings_cls.Cat04_DatabaseCleanup)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(450)]
        public CheckBehaviorEnum CheckIRForEmptyBOMBehavior { get { return _CheckIRForEmptyBOMBehavior; } set { _CheckIRForEmptyBOMBehavior = value; } }

        #endregion

        #region constructors

        /// <summary>
        /// Every new instance starts from the defaults. A deserializer that builds the object
        /// through this parameterless constructor therefore begins with these values before it
        /// applies what the file contains.
        /// </summary>
        public DataQuality_Settings_cls()
        {
            this.ResetToDefaultValues();
        }

        #endregion
      
        #region functions

        /// <summary>
        /// function to load the settings from the xml file
        /// </summary>
        /// <remarks>New: 3.1254;04.08.2016</remarks>
        [System.ComponentModel.Description("function to load the settings from the xml file [#New: 3.1254;04.08.2016;J.Doe]")]
        public static DataQuality_Settings_cls LoadSettings(string DqXmlSettingsFile_DPNE_p)
        {
            // Starts from a default instance. This instance is replaced by the deserialized object
            // when the file exists, and by null when it does not.
            DataQuality_Settings_cls settings = new DataQuality_Settings_cls();

            // File.Exists returns false for a null or empty path, an invalid path, or a file the
            // process cannot access. All of these take the null branch below instead of throwing.
            if (System.IO.File.Exists(DqXmlSettingsFile_DPNE_p))
            {
                try
                {
                    // Deserializes the whole settings object from the path. The TimeSpan(0, 0, 5)
                    // argument is five seconds, and how it is used is up to ReadFromXML_DPNE.
                    settings = new JF_ObjectSerialization_cls().ReadFromXML_DPNE<DataQuality_Settings_cls>(DqXmlSettingsFile_DPNE_p, new TimeSpan(0, 0, 5));
                }
                catch (Exception ex)
                {
                    // A read or parse failure leaves the method as an exception. Callers must
                    // therefore handle both a thrown exception and a null return.
                    throw ex;
                }
            }
            else
            {
                //no settings xml file
                settings = null;
            }//else
            // Returns the deserialized settings, or null when no file was found at the given path.
            // A caller that needs defaults for the missing-file case must create a new
            // DataQuality_Settings_cls itself.
            return settings;
        }//LoadSettings

        /// <summary>
        /// function to write the settings in the xml file
        /// </summary>
        /// <remarks>New: 2.1199;13.08.2013</remarks>
        [System.ComponentModel.Description("function to write the settings in the xml file [New: 2.1199;13.08.2013;J.Doe]")]
        public void WriteSettingsFile(string settingsFile_DPNE_p)
        {
            // Serializes this instance, with whatever values are set at the time of the call, to
            // the given path.
            try
            {
                // Writes the current object as XML through the same helper LoadSettings reads
                // with, so a saved file can be loaded back by LoadSettings.
                new JF_ObjectSerialization_cls().WriteToXML_DPNE(this, settingsFile_DPNE_p, null);
            }
            catch (Exception ex)
            {
                // Write errors are shown in a modal message box with only an OK button and are not
                // passed on. The method returns normally whether or not the file was written, and
                // it needs a desktop session to show the box.
                Microsoft.VisualBasic.Interaction.MsgBox(ex.Message, Microsoft.VisualBasic.MsgBoxStyle.OkOnly);
            }
        }//end writesettings

        /// <summary>
        /// function to set the properties to default value
        /// </summary>
        /// <remarks>New: 3.1254;04.08.2016</remarks>
        [System.ComponentModel.Description("function to set the properties to default value [#New: 3.1254;04.08.2016;J.Doe]")]
        public void ResetToDefaultValues()
        {

            //rel. status
            this.RelStateConsistencySettings = new string[] { "*" };
            // Uses an empty list rather than null, so code that enumerates the release-status
            // settings does not need a null check after a reset.
            this.RelStateCheckSettings = new System.Collections.Generic.List<RelStateCheckSettings_cls>();

            //rel. status
            this.ReleasedRevState = "Released";

            // Both SpecificOwners and the release-date exclusion list start as zero-length arrays,
            // not null, so code can loop over them without a null test.
            this.SpecificOwners = new string[0];

            //rel date order excludes status
            this.ChkCronilogicalReleaseDate_eXcludesState = new string[0];

            //naming rules Item
            this.SpecificNameRulesI = new RegExpressions_cls();

            //naming rules Rev
            this.SpecificNameRulesR = new RegExpressions_cls();

            //naming rules dataset
            this.SpecificNameRulesDS = new System.Collections.Generic.List<RegExpressionsDS_cls>();

            //dataset keep limit
            this.DataSetVersionKeepLimit = 3;
            // The source is set to from_TeamCenter right after the custom limit of 3. By default
            // the custom value is only a stored fallback until the source is switched to
            // custom_defined.
            this.DataSetVersionKeepLimitUseFrom = KeepLimitUseFromEnum.from_TeamCenter;

            // Each of the 16 check switches in the class is set to ON_Dif_asERR here, so a reset
            // turns every check on and reports a failure as an error. A new CheckBehaviorEnum
            // property needs its own line here, or it keeps the enum's first member, OFF_Disabled.
            this.ChkRelStateListOfRevBehavior = CheckBehaviorEnum.ON_Dif_asERR;
            this.ChkMorethatOneReleasedRevBehavior = CheckBehaviorEnum.ON_Dif_asERR;
            this.ChkCronilogicalReleaseDateOfRevsBehaviorFromIR = CheckBehaviorEnum.ON_Dif_asERR;
            this.ChkReleaseDateWSOAndStatusObject = CheckBehaviorEnum.ON_Dif_asERR;
            this.ChkCronilogicalCreatDateOfRevsBehavior = CheckBehaviorEnum.ON_Dif_asERR;
            this.ChkForSpecificOwnersBehavior = CheckBehaviorEnum.ON_Dif_asERR;
            this.CheckSpecificNameRulesIBehavior = CheckBehaviorEnum.ON_Dif_asERR;
            this.CheckSpecificNameRulesRBehavior = CheckBehaviorEnum.ON_Dif_asERR;
            this.CheckSpecificNameRulesDSBehavior = CheckBehaviorEnum.ON_Dif_asERR;
            this.CheckDataSetVersionsNBehavior = CheckBehaviorEnum.ON_Dif_asERR;
            this.CheckDataSetMissingNamedRefBehavior = CheckBehaviorEnum.ON_Dif_asERR;
            this.CheckDataSetVerRefferencedByFolder = CheckBehaviorEnum.ON_Dif_asERR;
            this.CheckDataMultiItemRevRefsBehavior = CheckBehaviorEnum.ON_Dif_asERR;
            this.CheckMissingPFReferences = CheckBehaviorEnum.ON_Dif_asERR;
            this.CheckDataSetMultiNamedRefsBehavior = CheckBehaviorEnum.ON_Dif_asERR;
            // Last assignment of the reset. A reset also replaces every list and rule object with
            // a new empty instance, which drops any entries added in the grid.
            this.CheckIRForEmptyBOMBehavior = CheckBehaviorEnum.ON_Dif_asERR;
        }

        #endregion

    }//cls
}//ns
