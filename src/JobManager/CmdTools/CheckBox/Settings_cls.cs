/*
 * Holds the thresholds, on/off switches and severity choices used when two CheckBox extracts are
 * compared. The settings are grouped into numbered categories for an ordered property grid and
 * stored with XmlSerializer. Most settings pair a backing field with a default field: the
 * constructor creates the two object-valued members, then calls ResetToDefaultValue to copy the
 * defaults into the public properties. After a file is loaded, CheckUpdateAndStandards fills any
 * empty result-rule list from the factory methods at the end of the class. When the update history
 * asks for it, it also turns legacy boolean flags into DiffEsimated_As_enum values; those flags
 * stay public but hidden from the grid so older files still load.
 */
namespace JobManager.CmdTools.CheckBox
{
    using JobManagerResultClassification;
    using VALSALOR.PlmJobManager.JobServer;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Xml.Serialization;
    using VALSALOR.Tools;
    using VALSALOR.Tools.OrderedPropertyGrid;



    /// <summary>
    /// Damit die Felder der Besonderheiten in Kat. MODEL DATA angezeigt werden, steht das Tag &lt;UpdatedHis_Obj&gt; mit den aufgelisteten Datum Werten unten im XML Dokument
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class Settings_cls
    {

        /// <summary>
        /// Category captions used by the Category attributes below. The property grid sorts
        /// categories by caption text, so the two-digit prefix fixes the order in which the groups
        /// appear. Renumbering a prefix moves the whole group, and changing a caption moves every
        /// property that names the constant. The bracketed tags match the prefixes used in the
        /// DisplayName texts, such as PH. for part header or MD for model data.
        /// </summary>
        public const string Cat01_PartHeaderSection = "01 PartHeader Data [PH]";
        public const string Cat02_ModelData = "02 Model Data [MD]";
        public const string Cat03_AssemblyData = "03 Assembly Data [AS]";
        public const string Cat04_DrawingData = "04 Drawing Data [DR]";
        public const string Cat05_EntitisGeneral = "05 Entities Gerneral Settings";
        public const string Cat06_EntitisType25 = "06 EntitiesType25 (Drafting Text) [EN25]";
        public const string Cat07_EntitisType26 = "07 EntitiesType26 (Drafting Dimension) [EN26]";
        public const string Cat08_DrawingCompare = "08 Drawing Compare [DC]";
        public const string Cat09_PartInformation = "09 Part Information [PI]";
        public const string Cat10_BOMInformation = "10 BOM Information [BOM]";
        public const string Cat90_Globals_TextSizeValues = "90 Global TextSize";
        public const string Cat91_Globals = "91 Global Settings";
        public const string Cat92_Extension = "92 Extension";
        /// <summary>
        /// Besides the layer and wire-count settings, the drawing setting
        /// ViewDependentObj_Dif_AsErr is also filed under this category rather than under the
        /// drawing category, so it appears near the end of the grid.
        /// </summary>
        public const string Cat95_DisabledByDefault = "95 DisabledByDefault";

        private const short ResetToDefault = -1;

        [XmlIgnore, Browsable(false)]
        public const string VolumeUnit = "mm^3";

        /// <summary>
        /// Shared help text for the three DiffEsimated_As_enum choices. Being a const, it can be
        /// joined with + inside Description attributes, whose arguments must be compile-time
        /// constants; each property that appends it shows the same three lines in the grid.
        /// </summary>
        private const string DiffEsimated_As_enum_Txt = " - DiffReport_as_WRN: Differences will be reported as Waring.\r\n - DiffReport_as_ERR: Differences will be reported as Error (default).\r\n - DiffReport_NO....: Differences will NOT be reported. Nothing will be written to the report file.";


        #region "'01 PartHeader Data [PH]' fields"

        /// <summary>
        /// Most settings below come in pairs: an underscore field that backs the public property,
        /// and a field ending in _lp or Default_lp that holds the value ResetToDefaultValue copies
        /// in. The pattern is not uniform: for some settings the _lp field is itself the backing
        /// field, and a few defaults are written as literals in ResetToDefaultValue instead. A new
        /// setting needs both fields and a line in ResetToDefaultValue, or its property keeps the
        /// plain CLR default after construction.
        /// </summary>
        private bool _PartHeader_DoCompare;
        /// <summary>
        /// Legacy flag kept for reading older settings files. It starts as true, so when
        /// CheckUpdateAndStandards runs its conversion on a file that lacks this element,
        /// Attribute_DiffAs_enum becomes DiffReport_as_ERR. ResetToDefaultValue never assigns it.
        /// </summary>
        private bool _Attribute_Dif_AsErr = true;
        /// <summary>
        /// Nullable, so a settings object can hold no attribute-severity choice at all after an
        /// explicit null assignment. ResetToDefaultValue copies in the non-null default on the next
        /// line, and the conversion in CheckUpdateAndStandards also writes a non-null value.
        /// </summary>
        private Nullable<DiffEsimated_As_enum> _Attribute_DiffAs_enum;
        private Nullable<DiffEsimated_As_enum> Attribute_Dif_AsDefault_enum_lp = DiffEsimated_As_enum.DiffReport_as_ERR;  //#LUp: 2.1150;03.08.-2012; Dif as Error results in result status: ERR		
        private string[] _Attribute_IgnorList;
        private string[] Attribut_IgnoreListDefault_lp = new string[0];
        /// <summary>
        /// Both the compare-as-number list and its default are null rather than empty arrays, so
        /// after construction Attr_value_compare_as_number_list is null. The same holds for the
        /// list of attributes read as 0 when empty. Readers of either property have to handle null
        /// before looking for names or the '*' entry.
        /// </summary>
        private string[] _Attr_value_compare_as_number_list = null; // [2.1194;10.02.2013]
        private string[] Attr_value_compare_as_number_list_lp = null;
        private string[] _Attr_value_null_ok_when_compValue_is_0_list = null; // [2.1194;10.02.2013]
        private string[] Attr_value_null_ok_when_compValue_is_0_lp_list = null;
        /// <summary>
        /// No initializer here; the constructor sets this through its property from the Default_lp
        /// field on the next line, which starts at DiffReport_as_ERR.
        /// </summary>
        private VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum Attr_WithNoRef_AndBlankValue_etimate_as_lp;
        private VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum Attr_WithNoRef_AndBlankValue_etimate_as_Default_lp = DiffEsimated_As_enum.DiffReport_as_ERR;
        /// <summary>
        /// Enum severity for the part-history check, with the older boolean _PartHistoryCheck_AsErr
        /// kept alongside for file compatibility. ResetToDefaultValue sets the enum to
        /// DiffReport_as_ERR. CheckUpdateAndStandards may later overwrite it from the boolean,
        /// which starts as true.
        /// </summary>
        private DiffEsimated_As_enum _PartHistoryCheck_DiffAs_enum; // [2.1182;04.03.2013]
        private DiffEsimated_As_enum PartHistoryCheck_AsErrDefault_enum_lp = DiffEsimated_As_enum.DiffReport_as_ERR;
        private bool _PartHistoryCheck_AsErr = true;

        private bool _CliNameDif_AsWarning;
        private bool CliNameDif_AsWarning_lp = true;

        /// <summary>
        /// Mapper lists are edited in the grid through AttributeMapper_Editor_cls. The default is
        /// an empty list, and the flag after it starts as true, so duplicated and empty attributes
        /// are ignored unless a file or the grid turns that off.
        /// </summary>
        private List<Mapper_cls> _PH_Attribute_Mapper;
        private List<Mapper_cls> PH_Attribute_MapperDefault_lp = new List<Mapper_cls>();
        private bool _PH_Attribute_Mapper_IgnoreEmptyDulicates;
        private bool PH_Attribute_Mapper_IgnoreEmptyDulicates_lp = true;

        private bool _CheckIsPattern;
        private bool CheckIsPattern_lp = true;


        #endregion

        #region "'02 Model Data [MD]' fields"


        /// <summary>
        /// Four-way switch for model-data comparison. It has no XmlEnum attributes, so settings
        /// files store the member names as text, and renaming a member makes XmlSerializer reject
        /// files that still hold the old name. ResetToDefaultValue sets YES as a literal, because
        /// no default field exists for this setting.
        /// </summary>
        public enum ModelDataDoCompairEnum
        {
            YES,
            NO,
            ProtoTypeOnly,
            SolidBodyAnalyseOnly
        }
        private ModelDataDoCompairEnum _ModelData_DoCompare;


        /// <summary>
        /// SolidBodiesCheck_Methode_lp is the backing field of the SolidBodiesCheck_Methode
        /// property, and the field after it holds the default, M1_PartSolidBodies. The property
        /// setter's catch block falls back to that default.
        /// </summary>
        private SolidBodiesCheck_Methode_enum SolidBodiesCheck_Methode_lp;
        private SolidBodiesCheck_Methode_enum ModelBodysCheck_MethodeDefault_lp = SolidBodiesCheck_Methode_enum.M1_PartSolidBodies;
        /// <summary>
        /// XmlEnum maps each member to a short numeric string, so files store "1", "2" or "3"
        /// instead of member names. The C# member names can change without touching the file
        /// format, but those strings must stay as they are for existing files to read back the same
        /// method.
        /// </summary>
        public enum SolidBodiesCheck_Methode_enum
        {
            [XmlEnum("1")]
            M1_PartSolidBodies,
            [XmlEnum("2")]
            M2_PartAndAssemblySolidBodies,
            [XmlEnum("3")]
            M3_PartSolidBodies_AutoSwitchTo_PartAndAssemblySolidBodies
        }
        private const string SolidBodyDescript_txt = "Setting is used to define for validate \'3D Geometrical validation Massproperties\'\r\n" + "based on \'SolidBodys of Part\' or \'Solids of Part and Assembly\'";

        /// <summary>
        /// Rule lists for the mass-property checks. Unlike most settings, these fields are the
        /// backing stores themselves and start empty; neither the constructor nor
        /// ResetToDefaultValue fills them. CheckUpdateAndStandards replaces any of them that is
        /// still empty with a fresh list from the matching factory method, so a file without rules
        /// ends up with the built-in OK/WRN/ERR bands.
        /// </summary>
        private List<ResultClassiRule_cls> MomentOfInertia_ResultClassiRules_Obj_lp = new List<ResultClassiRule_cls>();
        /// <summary>
        /// Initialized to Both because VolumeCheckMethodEnum has no member with value 0. Without
        /// this line a new object would hold an undefined 0 value, which XmlSerializer refuses to
        /// write as an enum element.
        /// </summary>
        private VolumeCheckMethodEnum VolumeCheckMethod_lp = VolumeCheckMethodEnum.Both;
        private List<ResultClassiRule_cls> VolumeDeviation_ResultClassiRules_Obj_lp = new List<ResultClassiRule_cls>();
        private List<ResultClassiRule_cls> VolumeDeviationPercentage_ResultClassiRules_Obj_lp = new List<ResultClassiRule_cls>();

        private bool _CentreOfGravity_DoCompair;
        private List<ResultClassiRule_cls> CentreOfGravity_ResultClassiRules_Obj_lp = new List<ResultClassiRule_cls>();

        /// <summary>
        /// The refset include list defaults to a single "*" entry, and the ignore list defaults to
        /// an empty array, so by default every refset name passes the include test and none is
        /// excluded. After ResetToDefaultValue the properties refer to these same array objects.
        /// </summary>
        private string[] _RefsetNames_IncludeList;
        private string[] RefsetNames_IncludeListDefault_lp = { "*" };
        private string[] _RefsetNames_IgnorList;
        private string[] RefsetNames_IgnorListDefault_lp = new string[0];
        /// <summary>
        /// Severity for a refset whose reference is missing while its component count is 0; the
        /// default is DiffReport_as_WRN. ResetToDefaultValue reads that default through the private
        /// property of the same name without the leading underscore. That property is private, so
        /// it is neither shown nor serialized.
        /// </summary>
        private DiffEsimated_As_enum _RefsetNames_OnRefNotFoundIfRefSetHasNoObjComp;
        private DiffEsimated_As_enum _RefsetNames_OnRefNotFoundIfRefSetHasNoObjComp_lp = DiffEsimated_As_enum.DiffReport_as_WRN;
        /// <summary>
        /// Integer tolerances for feature counts. A refset Feature3D count may differ by up to 5,
        /// while alive and total feature counts default to 0, so any difference there exceeds the
        /// tolerance. Example: reference 40 features and new 44 give a difference of 4, within 5
        /// for the refset check but above 0 for the total-feature check.
        /// </summary>
        private int _Refset_Feature3D_n_DeviationMax;
        private int Refset_Feature3D_n_DeviationMaxDefault_lp = 5;
        private int _AliveFeatures_n_DeviationMax;
        private int AliveFeatures_n_DeviationMaxDefault_lp = 0;
        private int _TotalFeatures_n_DeviationMax;
        private int TotalFeatures_n_DeviationMaxDefault_lp = 0;
        private List<Mapper_cls> _BodyMaterial_Mapper;
        private List<Mapper_cls> BodyMaterial_MapperDefault_lp = new List<Mapper_cls>();


        #endregion

        #region "'03 Assembly Data [AS]' fields"

        /// <summary>
        /// Assembly comparison is on by default and goes down to component level 1. The level
        /// property's description gives 0 for no levels and -1 for all levels, so negative values
        /// carry meaning and must not be clamped to zero when editing this setting.
        /// </summary>
        private bool _Assembly_DoCompare;
        private bool Assembly_DoCompareDefault_lp = true;

        private int _AssemblyComponentLevel_DoCompareUntilLevel;
        private int AssemblyLevelsN_DoCompareDefault_lp = 1;

        /// <summary>
        /// Enum severity for arrangement differences, default DiffReport_as_ERR. The boolean
        /// _Arrangement_DoCompare after it is the legacy source that CheckUpdateAndStandards
        /// converts: true becomes ERR, false becomes WRN. It starts as true, so an old file without
        /// that element converts to ERR.
        /// </summary>
        private DiffEsimated_As_enum _Arrangement_DiffAs_enum;
        private DiffEsimated_As_enum Arrangement_DoCompareDefault_enum_lp = DiffEsimated_As_enum.DiffReport_as_ERR;


        private bool _Arrangement_DoCompare = true;
        private bool _Callout_DoCompare;
        private bool Callout_DoCompareDefault_lp = true;
        private bool _Callout_RemoveLeading0;
        private bool Callout_RemoveLeading0_lp = false;
        private bool _Mating_DoCompare;
        private bool Mating_DoCompareDefault_lp = false;


        /// <summary>
        /// Tolerance for comparing the entries of a component's transformation matrix, default
        /// 0.00001. Example: entries 0.707106 and 0.707110 differ by 0.000004, inside the
        /// tolerance; 0.70710 and 0.70712 differ by 0.00002, outside it.
        /// </summary>
        private double _Matrix_DeviationMax;
        private double Matrix_DeviationMaxDefault_lp = 0.00001;
        private bool _TranslMatrix_DoCompare;
        private bool TranslMatrix_DoCompare_lp = true;
        private bool _MemberCount_DoCompare;
        private bool MemberCount_DoCompareDefault_lp = true;

        /// <summary>
        /// MemberCount tolerance defaults to 1, and its severity default is DiffReport_as_ERR.
        /// ResetToDefaultValue sets the tolerance but never assigns MemberCount_Dif_As. On a fresh
        /// object that property therefore holds the enum's zero value until a file or
        /// CheckUpdateAndStandards sets it, and MemberCount_Dif_AsDefault_lp is not copied anywhere
        /// in this class.
        /// </summary>
        private int _MemberCountDeviationMax;
        private int MemberCountDeviationMax_DoCompareDefault_lp = 1;
        private DiffEsimated_As_enum _MemberCount_Dif_As;
        private DiffEsimated_As_enum MemberCount_Dif_AsDefault_lp = DiffEsimated_As_enum.DiffReport_as_ERR;


        /// <summary>
        /// Legacy MemberCount flag, true by default. CheckUpdateAndStandards maps true to
        /// DiffReport_as_ERR and false to DiffReport_as_WRN; nothing else in this class reads it.
        /// </summary>
        private bool _MemberCount_Dif_AsErr = true;
        private bool _ReferenceComponent_DoCompare;
        private bool ReferenceComponent_DoCompareDefault_lp = true;
        private bool _RefsetCurr_DoCompare;
        private bool RefsetCurr_DoCompareDefault_lp = true;
        private bool _SuppressState_DoCompare;
        private bool SuppressState_DoCompareDefault_lp = true;
        private bool _SuppressByExpression_DoCompare;
        private bool SuppressByExpression_DoCompareDefault_lp = true;
        private bool _UG_GeometryNO_DoCompare;
        private bool UG_GeometryNO_DoCompareDefault_lp = true;
        /// <summary>
        /// Characters stripped from instance names before they are compared; the default holds
        /// underscore and comma. Example: "BOLT_1" and "BOLT1" become equal once "_" is removed.
        /// </summary>
        private string[] _InstancNameCharsIgnorList;
        private string[] InstancNameCharsIgnorList_lp = { "_", "," };
        private bool _ViewDependentObj_Dif_AsErr;
        private bool ViewDependentObj_Dif_AsErrDefault_lp = false;
        #endregion

        #region "'04 Drawing Data [DR]' fields"

        /// <summary>
        /// DrawingData_DoCompare has no default field, so ResetToDefaultValue writes true directly.
        /// The remaining drawing settings each have a default field, and the view-point tolerance
        /// starts at 0.5.
        /// </summary>
        private bool _DrawingData_DoCompare;
        private bool _ViewOutOfDateStatus_Dif_AsErr;
        private bool ViewOutOfDateStatus_Dif_AsErrDefault_lp = true;
        private double _ViewPoints_DeviationMax;
        private double ViewPoints_DeviationMaxDefault_lp = 0.5;
        private bool _ViewAnchorPoint_DoCompair;
        private bool ViewAnchorPoint_DoCompairDefault_lp = true;
        private bool _ViewAnchorPointValuesNotListed_AsErr;
        private bool ViewAnchorPointValuesNotListed__AsErrDefault_lp = true;
        private bool _ViewPartName_DoCompair;
        private bool ViewPartName_DoCompairDefault_lp = true;
        private bool _ViewNotes_n_Dif_AsErr;
        private bool ViewNotes_n_Dif_AsErrDefault_lp = true;
        private bool _Patterns_DoCompair;
        private bool Patterns_DoCompair_lp = true;

        #endregion

        #region "'05 Entity Data [EN]' fields"

        /// <summary>
        /// Entity_DoCompare is set to true as a literal in ResetToDefaultValue. The two mapper
        /// lists start as the empty default lists, which the properties then share by reference.
        /// </summary>
        private bool _Entity_DoCompare;
        private List<Mapper_cls> _Entity_General_Text_Mapper;
        private List<Mapper_cls> Entity_General_Text_MapperDefault_lp = new List<Mapper_cls>();
        private List<Mapper_cls> _Entity_General_ViewDependent_Mapper;
        private List<Mapper_cls> Entity_General_ViewDependent_MapperDefault_lp = new List<Mapper_cls>();

        #endregion

        #region "'06 EntitiesType25 (Drafting Text) [EN25]' fields"
        /// <summary>
        /// Explicit values start at 1, so this enum has no zero member. Every field of this type
        /// below therefore has an initializer, and XmlEnum stores "1" or "2" in the file.
        /// </summary>
        public enum TextCompairMethod_enum
        {
            [XmlEnum("1")]
            AsText = 1,
            [XmlEnum("2")]
            RemoveLeadingTrailingZeros = 2
        }
        /// <summary>
        /// Current and default text-compare method for drafting text, both
        /// RemoveLeadingTrailingZeros. The paired severity fields that follow, both
        /// DiffReport_as_WRN, set how differences under this method are reported.
        /// </summary>
        private TextCompairMethod_enum Entity_Type25_TextCompairMethod_lp = TextCompairMethod_enum.RemoveLeadingTrailingZeros;
        private TextCompairMethod_enum Entity_Type25_TextCompairMethod_AssErrDefault_lp = TextCompairMethod_enum.RemoveLeadingTrailingZeros;

        //#LUp: 2.1194;25.01.2013; Diffs result status: Default \
        private DiffEsimated_As_enum Entity_Type25_TextCompairMetode_RemoveLeadingTrailingZeros_lp = DiffEsimated_As_enum.DiffReport_as_WRN;
        private DiffEsimated_As_enum Entity_Type25_TextCompairMetode_RemoveLeadingTrailingZeros_Default_lp = DiffEsimated_As_enum.DiffReport_as_WRN;

        /// <summary>
        /// The subtype ignore list defaults to a single entry, "6". A reset puts that entry back,
        /// so a list cleared in the grid keeps its new contents only until ResetToDefaultValue runs
        /// again.
        /// </summary>
        private string[] _EntitisType25_SubTypes_IgnorList;
        private string[] EntitisType25_SubTypes_IgnorListDefault_lp = new string[] {
                "6"
        };

        private bool _Entity_Type25_TextValueBlank_DoCheck;
        private bool Entity_Type25_TextValueAreBlank_DoCompair_lp = false;

        private bool _Entity_Type25_TextReference_DoRemove;
        private bool Entity_Type25_TextReference_DoRemove_lp = false;

        /// <summary>
        /// Starts as null. The property getter derives a value from the legacy boolean below the
        /// first time it is read while null. _Entity_Type25_TextValueDif_AsErr_Old1 is serialized
        /// under the old element name, so older files that carry only the boolean still yield a
        /// severity.
        /// </summary>
        private Nullable<DiffEsimated_As_enum> Entity_Type25_TextValueDiffEsimated_lp = null;
        private bool _Entity_Type25_TextValueDif_AsErr_Old1;

        /// <summary>
        /// Type25 association severity defaults to DiffReport_as_ERR in the _lp field.
        /// ResetToDefaultValue does not assign Entity_Type25_AssocEnt_DiffEsimated_As, however, so
        /// on a fresh object the property holds the enum's zero value until a file sets it.
        /// </summary>
        private DiffEsimated_As_enum _Entity_Type25_AssocEnt_DiffEsimated_As;
        private DiffEsimated_As_enum Entity_Type25_AssocEnt_DiffEsimated_As_lp = DiffEsimated_As_enum.DiffReport_as_ERR;
        private DiffEsimated_As_enum _Entity_Type25_AssociativesNum_DiffEsimated_As;
        private DiffEsimated_As_enum Entity_Type25_AssociativesNum_DiffEsimated_As_lp = DiffEsimated_As_enum.DiffReport_as_ERR;
        private bool _Entity_Type25_Name_DoCheck;
        private bool Entity_Type25_Name_DoCheck_Default_lp = true;

        #endregion

        #region "'07 EntitiesType26 (Drafting Dimension) [EN26]' fields"

        /// <summary>
        /// Type26 dimension settings mirror the Type25 text settings. The text-value severity here
        /// is still a plain boolean, defaulting to true. The association severity uses the same
        /// null-then-derive scheme as the Type25 text value.
        /// </summary>
        private bool _Entity_Type26_TextValueDif_AsErr;
        private bool Entity_Type26_TextValueDif_AsErrDefault_lp = true;
        private TextCompairMethod_enum Entity_Type26_TextCompairMethod_lp = TextCompairMethod_enum.RemoveLeadingTrailingZeros;
        private TextCompairMethod_enum Entity_Type26_TextCompairMethod_AssErrDefault_lp = TextCompairMethod_enum.RemoveLeadingTrailingZeros;
        private DiffEsimated_As_enum Entity_Type26_TextCompairMetode_RemoveLeadingTrailingZeros_lp = DiffEsimated_As_enum.DiffReport_as_WRN;
        private DiffEsimated_As_enum Entity_Type26_TextCompairMetode_RemoveLeadingTrailingZerosDefault_lp = DiffEsimated_As_enum.DiffReport_as_WRN;
        //#LUp: 12.12.2010; Diffs result status: Default Error
        private Nullable<DiffEsimated_As_enum> Entity_Type26_AssocEnt_DiffEsimated_As_lp = null;
        /// <summary>
        /// Legacy boolean, false unless a file supplies it; the first read of
        /// Entity_Type26_AssocEnt_DiffEsimated_As while that field is null turns it into an enum
        /// value.
        /// </summary>
        private bool _Entity_Type26_AssocEnt_Dif_AsErr_Old1;
        private bool _Entity_Type26_Name_DoCheck;
        private bool Entity_Type26_Name_DoCheck_Default_lp = true;

        #endregion

        #region "'08 - 95' fields"

        /// <summary>
        /// Integer threshold for the drawing compare, default 100, so only whole values can be
        /// configured.
        /// </summary>
        private int _PPM_Deviation_AsWarning;
        private int PPM_Deviation_AsWarning_lp = 100;

        private bool _Density_is_0_AsErr;
        private bool Density_is_0_AsErrDefault_lp = true;

        /// <summary>
        /// Text-geometry tolerances, each defaulting to 0.5. TextBoxSize additionally has its own
        /// on/off switch, TextBoxSize_DoCompare, which ResetToDefaultValue sets to true.
        /// </summary>
        private double _TextOrigin_DeviationMax;
        private double TextOrigin_DeviationMaxDefault_lp = 0.5;
        private double _TextBoxOrigin_DeviationMax;
        private double TextBoxOrigin_DeviationMaxDefault_lp = 0.5;
        private bool _TextBoxSize_DoCompare;
        private bool TextBoxSize_DoCompareDefault_lp = true;
        private double _TextBoxSize_DeviationMax;
        private double TextBoxSize_DeviationMaxDefault_lp = 0.5;
        private double _TextTextSize_DeviationMax;
        private double TextTextSize_DeviationMaxDefault_lp = 0.5;
        private double _TextTextAngle_DeviationMax;
        private double TextTextAngle_DeviationMaxDefault_lp = 0.5;

        private bool _DebugDetailsToCheckBoxCompairReport;
        private bool DebugDetailsToCheckBoxCompairReportDefault_lp = false;
        private bool _PerfDataEvaluate;
        private bool PerfDataEvaluate_Default_lp = false;

        /// <summary>
        /// Layer object count tolerance defaults to 50 and wire object tolerance to 10. Both
        /// severity flags default to false, which their descriptions map to warning. These settings
        /// are filed under the DisabledByDefault category.
        /// </summary>
        private int _LayerObjects_n_DeviationMax;
        private int LayerObjects_n_DeviationMaxDefault_lp = 50;
        private bool _LayerObjects_n_dif_AsErr;
        private bool LayerObjects_n_dif_AsErrDefault_lp = false;
        private int _ObjectsWire_n_DeviationMax;
        private int ObjectsWire_n_DeviationMaxDefault_lp = 10;
        private bool _ObjectsWire_n_dif_AsErr;
        private bool ObjectsWire_n_dif_AsErrDefault_lp = false;

        /// <summary>
        /// Public field, excluded from the grid and the file by its attributes. Nothing in this
        /// class writes it after the initializer, so it stays an empty string until outside code
        /// stores a path here. The read-only property zzCBCompareSettingsFile_DPNE and ToString
        /// both return it.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public string zzCBCompareSettingsFile_DPNE_lp = "";

        /// <summary>
        /// Program definitions and the update history are created in the constructor before
        /// ResetToDefaultValue runs; that method then replaces CBCmdProgDefs with another empty
        /// list.
        /// </summary>
        private List<CBCmdProgDef_cls> _CBCmdProgDefs;
        private JF_UpdateHis_cls _UpdatedHis_Obj;

        #endregion


        #region "init"

        /// <summary>
        /// Order matters here. Field initializers have already run, including those of default
        /// fields declared further down, so ResetToDefaultValue finds every default in place.
        /// XmlSerializer uses this parameterless constructor before applying the elements it finds,
        /// so any setting absent from a file keeps the value set here.
        /// </summary>
        public Settings_cls()
        {
            this.CBCmdProgDefs = new List<CBCmdProgDef_cls>();
            this.UpdatedHis_Obj = new JF_UpdateHis_cls();
            this.ResetToDefaultValue();
        }

        /// <summary>
        /// Copies defaults into the public properties, mostly from the paired default fields and in
        /// a few cases from literals. It does not touch the legacy boolean flags,
        /// MemberCount_Dif_As, Entity_Type25_AssocEnt_DiffEsimated_As or the update history. It
        /// also leaves the rule lists for moment of inertia, volume, centre of gravity, BOM line
        /// properties and the transformation matrix alone. Calling it on a loaded object discards
        /// the file values of everything it does assign, including the program definitions.
        /// </summary>
        public void ResetToDefaultValue()
        {
            // This flag has no default field, and neither do ModelData_DoCompare,
            // VolumeCheckMethod, CentreOfGravity_DoCompair, DrawingData_DoCompare or
            // Entity_DoCompare; their defaults live only here as literals.
            this.PartHeader_DoCompare = true;
            this.CliNameDif_AsWarning = this.CliNameDif_AsWarning_lp;
            this.CheckIsPattern = this.CheckIsPattern_lp;
            this.PartHistoryCheck_DiffAs_enum = this.PartHistoryCheck_AsErrDefault_enum_lp;
            this.LayerObjects_n_dif_AsErr = this.LayerObjects_n_dif_AsErrDefault_lp;
            this.ObjectsWire_n_dif_AsErr = this.ViewDependentObj_Dif_AsErrDefault_lp;
            this.Attribute_IgnorList = this.Attribut_IgnoreListDefault_lp;
            this.Attribute_DiffAs_enum = this.Attribute_Dif_AsDefault_enum_lp;
            this.Attr_value_compare_as_number_list = this.Attr_value_compare_as_number_list_lp;
            this.Attr_value_null_ok_when_compValue_is_0_list = this.Attr_value_null_ok_when_compValue_is_0_lp_list;
            this.Attr_WithNoRef_AndBlankValue_etimate_as = this.Attr_WithNoRef_AndBlankValue_etimate_as_Default_lp;
            // Reference assignment: PH_Attribute_Mapper and PH_Attribute_MapperDefault_lp now
            // point at one List object, and the same holds below for BodyMaterial_Mapper and the
            // two entity mapper lists. Mappers added through the property therefore remain after a
            // later reset, because the reset hands back that same list.
            this.PH_Attribute_Mapper = this.PH_Attribute_MapperDefault_lp;
            this.PH_Attribute_Mapper_IgnoreEmptyDulicates = this.PH_Attribute_Mapper_IgnoreEmptyDulicates_lp;
            this.ModelData_DoCompare = ModelDataDoCompairEnum.YES;
            this.Matrix_DeviationMax = this.Matrix_DeviationMaxDefault_lp;
            this.VolumeCheckMethod = VolumeCheckMethodEnum.Both;
            this.SolidBodiesCheck_Methode = this.ModelBodysCheck_MethodeDefault_lp;
            this.CentreOfGravity_DoCompair = true;
            this.RefsetNames_IncludeList = this.RefsetNames_IncludeListDefault_lp;
            this.RefsetNames_IgnorList = this.RefsetNames_IgnorListDefault_lp;
            // The right-hand side is the private property
            // RefsetNames_OnRefNotFoundIfRefSetHasNoObjComp_lp, which reads the default field
            // _RefsetNames_OnRefNotFoundIfRefSetHasNoObjComp_lp. Its name differs from the public
            // property only by the _lp suffix, so check which member is meant when editing.
            this.RefsetNames_OnRefNotFoundIfRefSetHasNoObjComp = this.RefsetNames_OnRefNotFoundIfRefSetHasNoObjComp_lp;
            this.Refset_Feature3D_n_DeviationMax = this.Refset_Feature3D_n_DeviationMaxDefault_lp;
            this.AliveFeatures_n_DeviationMax = this.AliveFeatures_n_DeviationMaxDefault_lp;
            this.TotalFeatures_n_DeviationMax = this.TotalFeatures_n_DeviationMaxDefault_lp;
            this.ObjectsWire_n_DeviationMax = this.ObjectsWire_n_DeviationMaxDefault_lp;
            this.LayerObjects_n_DeviationMax = this.LayerObjects_n_DeviationMaxDefault_lp;
            this.BodyMaterial_Mapper = this.BodyMaterial_MapperDefault_lp;
            this.Assembly_DoCompare = this.Assembly_DoCompareDefault_lp;
            this.Mating_DoCompare = this.Mating_DoCompareDefault_lp;
            this.AssemblyComponentLevel_DoCompareUntilLevel = this.AssemblyLevelsN_DoCompareDefault_lp;
            this.UG_GeometryNO_DoCompare = this.UG_GeometryNO_DoCompareDefault_lp;
            this.Arrangement_DiffAs_enum = this.Arrangement_DoCompareDefault_enum_lp;
            this.MemberCountDeviationMax = this.MemberCountDeviationMax_DoCompareDefault_lp;
            this.SuppressState_DoCompare = this.SuppressState_DoCompareDefault_lp;
            this.SuppressByExpression_DoCompare = this.SuppressByExpression_DoCompareDefault_lp;
            this.ReferenceComponent_DoCompare = this.ReferenceComponent_DoCompareDefault_lp;
            this.TranslMatrix_DoCompare = this.TranslMatrix_DoCompare_lp;
            this.RefsetCurr_DoCompare = this.RefsetCurr_DoCompareDefault_lp;
            this.MemberCount_DoCompare = this.MemberCount_DoCompareDefault_lp;
            this.Callout_DoCompare = this.Callout_DoCompareDefault_lp;
            this.Callout_RemoveLeading0 = this.Callout_RemoveLeading0_lp;
            this.InstancNameCharsIgnorList = this.InstancNameCharsIgnorList_lp;
            this.DrawingData_DoCompare = true;
            this.ViewDependentObj_Dif_AsErr = this.ViewDependentObj_Dif_AsErrDefault_lp;
            this.ViewOutOfDateStatus_Dif_AsErr = this.ViewOutOfDateStatus_Dif_AsErrDefault_lp;
            this.ViewPoints_DeviationMax = this.ViewPoints_DeviationMaxDefault_lp;
            this.ViewAnchorPoint_DoCompair = this.ViewAnchorPoint_DoCompairDefault_lp;
            this.ViewAnchorPointValuesNotListed_AsErr = this.ViewAnchorPointValuesNotListed__AsErrDefault_lp;
            this.ViewPartName_DoCompair = this.ViewPartName_DoCompairDefault_lp;
            this.ViewNotes_n_Dif_AsErr = this.ViewNotes_n_Dif_AsErrDefault_lp;
            this.Patterns_DoCompair = this.Patterns_DoCompair_lp;
            this.TextOrigin_DeviationMax = this.TextOrigin_DeviationMaxDefault_lp;
            this.TextBoxOrigin_DeviationMax = this.TextBoxOrigin_DeviationMaxDefault_lp;
            this.TextBoxSize_DeviationMax = this.TextBoxSize_DeviationMaxDefault_lp;
            this.TextBoxSize_DoCompare = this.TextBoxSize_DoCompareDefault_lp;
            this.TextTextAngle_DeviationMax = this.TextTextAngle_DeviationMaxDefault_lp;
            this.TextTextSize_DeviationMax = this.TextTextSize_DeviationMaxDefault_lp;
            this.Entity_DoCompare = true;
            this.Entity_General_Text_Mapper = this.Entity_General_Text_MapperDefault_lp;
            this.Entity_General_ViewDependent_Mapper = this.Entity_General_ViewDependent_MapperDefault_lp;
            // The value on the right is the backing field of the same property, so this line
            // writes back what the field already holds; on a fresh object that is null. The getter
            // then derives the severity from Entity_Type25_TextValueDif_AsErr_Old1 on first read.
            // Example: on a fresh object the legacy flag is false, so the first read yields the
            // member whose underlying value is 1.
            this.Entity_Type25_TextValueDiffEsimated_As = this.Entity_Type25_TextValueDiffEsimated_lp;
            this.Entity_Type25_TextCompairMethod = this.Entity_Type25_TextCompairMethod_AssErrDefault_lp;
            this.Entity_Type25_TextCompairMethod_RemoveLeadingTrailingZeros = this.Entity_Type25_TextCompairMetode_RemoveLeadingTrailingZeros_Default_lp;
            this.EntitisType25_SubTypes_IgnorList = this.EntitisType25_SubTypes_IgnorListDefault_lp;
            this.Entity_Type25_TextValueBlank_DoCheck = this.Entity_Type25_TextValueAreBlank_DoCompair_lp;
            this.Entity_Type25_TextReference_DoRemove = this.Entity_Type25_TextReference_DoRemove_lp;
            this.Entity_Type25_AssociativesNum_DiffEsimated_As = this.Entity_Type25_AssociativesNum_DiffEsimated_As_lp;
            this.Entity_Type25_Name_DoCheck = this.Entity_Type25_Name_DoCheck_Default_lp;
            this.Entity_Type26_TextValueDif_AsErr = this.Entity_Type26_TextValueDif_AsErrDefault_lp;
            this.Entity_Type26_TextCompairMethod = this.Entity_Type26_TextCompairMethod_AssErrDefault_lp;
            this.Entity_Type26_TextCompairMethod_RemoveLeadingTrailingZeros = this.Entity_Type26_TextCompairMetode_RemoveLeadingTrailingZerosDefault_lp;
            // Same self-assignment as for the Type25 text severity: on a fresh object the field
            // stays null, and the first read of Entity_Type26_AssocEnt_DiffEsimated_As derives it
            // from Entity_Type26_AssocEnt_Dif_AsErr_Old1.
            this.Entity_Type26_AssocEnt_DiffEsimated_As = this.Entity_Type26_AssocEnt_DiffEsimated_As_lp;
            this.Entity_Type26_Name_DoCheck = this.Entity_Type26_Name_DoCheck_Default_lp;
            this.PPM_Deviation_AsWarning = this.PPM_Deviation_AsWarning_lp;
            // Both right-hand fields are the backing fields of the properties being set, so these
            // two lines keep the current BOM occurrence-note rules and ignore list. On a fresh
            // object they hold the empty list and empty array from their initializers. Those
            // initializers have run even though the fields are declared much later in the class,
            // because all field initializers run before the constructor body.
            this.BOMOccurenceNotes_ResultClassiRules = this.BOMOccurenceNotes_ResultClassiRules_lp;
            this.BOMOccurenceNotes_IgnorList = this.BOMOccurenceNotes_IgnorList_lp;
            this.PerfDataEvaluate = this.PerfDataEvaluate_Default_lp;
            this.DebugDetailsToCheckBoxCompairReport = this.DebugDetailsToCheckBoxCompairReportDefault_lp;
            this.Density_is_0_AsErr = this.Density_is_0_AsErrDefault_lp;
            // Replaces the list the constructor just created; on a loaded object this drops every
            // program definition read from the file.
            this.CBCmdProgDefs = new List<CBCmdProgDef_cls>();
        }

        /// <summary>
        /// fills empty result rules with defaults and converts settings of older versions
        /// </summary>
        public JF_Return_cls CheckUpdateAndStandards()
        {
            // Returned as created; nothing in this method changes it after construction.
            JF_Return_cls ret_lp = new JF_Return_cls();
            // Each rule list is refilled only when it holds no rules. A list left empty in the
            // grid, or absent from the file where the field initializer supplies an empty list,
            // gets the three built-in OK/WRN/ERR rules on every call, so an empty list cannot be
            // kept. A list with even one rule is left exactly as it is, and no defaults are merged
            // into it.
            if (this.MomentOfInertia_ResultClassiRules.Count == 0)
            {
                this.MomentOfInertia_ResultClassiRules = this.MomentOfInertia_ResultClassiRulesDefault();
            }
            if (this.VolumeDeviation_ResultClassiRules.Count == 0)
            {
                this.VolumeDeviation_ResultClassiRules = this.VolumeDeviation_ResultClassiRulesDefault();
            }
            if (this.VolumeDeviationPercentage_ResultClassiRules.Count == 0)
            {
                this.VolumeDeviationPercentage_ResultClassiRules = this.VolumeDeviationPercentage_ResultClassiRulesDefault();
            }
            if (this.CentreOfGravity_ResultClassiRules.Count == 0)
            {
                this.CentreOfGravity_ResultClassiRules = this.CentreOfGrafity_ResultClassiRulesDefault();
            }
            // Both matrix rule lists come from one factory. Only the key string passed in differs,
            // 'TM.transformation' or 'TM.rotation', and it becomes the Key of each of the three
            // rules.
            if (this.TM_transforamtion_ResultClassiRules.Count == 0)
            {
                this.TM_transforamtion_ResultClassiRules = this.TransMatrix_ResultClassiRulesDefault("TM.transformation");
            }
            if (this.TM_rotation_ResultClassiRules.Count == 0)
            {
                this.TM_rotation_ResultClassiRules = this.TransMatrix_ResultClassiRulesDefault("TM.rotation");
            }

            // Describes the one conversion this method applies: a number, a fixed local timestamp
            // and a text, passed by ref to the UpdateDat_cls constructor. Together these values
            // identify the entry that UpdatedHis_Obj is asked about and later records.
            int updateNo_lp = 1;
            DateTime updateDate_lp = new DateTime(2019, 11, 13, 12, 13, 0, DateTimeKind.Local);
            string updateText_lp = "trans cond. 'PartHistoryCheck/Attribute/Arrangement' -> with: 'DiffEsimated_As_enum'";
            JF_UpdateHis_cls.UpdateDat_cls updateDat_lp = new JF_UpdateHis_cls.UpdateDat_cls(ref updateNo_lp, ref updateDate_lp, ref updateText_lp);
            // Runs only when UpdatedHis_Obj reports the entry as needed. Each branch overwrites
            // the enum severity from the matching legacy boolean, so whatever enum value a file
            // stored for these four settings is replaced whenever the conversion runs.
            if (this.UpdatedHis_Obj.UpdateNeeded(updateDat_lp))
            {
                // All four conversions use the same mapping: true gives DiffReport_as_ERR, false
                // gives DiffReport_as_WRN, and DiffReport_NO is never produced here. Example: an
                // old file with PartHistoryCheck_AsErr false ends with
                // PartHistoryCheck_DiffAs_enum set to DiffReport_as_WRN.
                if (this.PartHistoryCheck_AsErr)
                {
                    this.PartHistoryCheck_DiffAs_enum = DiffEsimated_As_enum.DiffReport_as_ERR;
                }
                else
                {
                    this.PartHistoryCheck_DiffAs_enum = DiffEsimated_As_enum.DiffReport_as_WRN;
                }
                if (this.Attribute_Dif_AsErr)
                {
                    this.Attribute_DiffAs_enum = DiffEsimated_As_enum.DiffReport_as_ERR;
                }
                else
                {
                    this.Attribute_DiffAs_enum = DiffEsimated_As_enum.DiffReport_as_WRN;
                }
                // Arrangement_DoCompare is read here as a severity switch, not as an on/off
                // switch: false yields warnings rather than skipping the arrangement comparison.
                if (this.Arrangement_DoCompare)
                {
                    this.Arrangement_DiffAs_enum = DiffEsimated_As_enum.DiffReport_as_ERR;
                }
                else
                {
                    this.Arrangement_DiffAs_enum = DiffEsimated_As_enum.DiffReport_as_WRN;
                }
                if (this.MemberCount_Dif_AsErr)
                {
                    this.MemberCount_Dif_As = DiffEsimated_As_enum.DiffReport_as_ERR;
                }
                else
                {
                    this.MemberCount_Dif_As = DiffEsimated_As_enum.DiffReport_as_WRN;
                }
                // Adds the entry to UpdatedHis_Obj after all four conversions. The history is a
                // public property without XmlIgnore, so it is written to the file together with
                // the converted values.
                this.UpdatedHis_Obj.UpdateDataAdd(ref updateDat_lp);
            }
            return ret_lp;
        }

        #endregion


        #region "'01 PartHeader Data [PH]'"

        /// <summary>
        /// No default field exists for this flag; ResetToDefaultValue writes true directly.
        /// </summary>
        [DisplayName("PH.PartHeader / Attribute Data do compair [Cond:YES/NO]"), Description("defines if PartHeader / Attribute data is to be compared [Default=True]\r\nIf false PartHeader / Attribute data will !! NOT !! be compared. (#New: 3.1489;22.05.2019;M.Lang)"), Category(Cat01_PartHeaderSection), PropertyOrder(10)]
        public bool PartHeader_DoCompare
        {
            get
            {
                return this._PartHeader_DoCompare;
            }
            set
            {
                this._PartHeader_DoCompare = value;
            }
        }

        /// <summary>
        /// Nullable, unlike the other severity properties of this category, so null is possible
        /// after an explicit assignment. ResetToDefaultValue gives DiffReport_as_ERR, and the
        /// conversion in CheckUpdateAndStandards gives ERR or WRN.
        /// </summary>
        [DisplayName("PH.Attribute Diff as Error"), Description("defines if attribute values diffs are estimated as ERR/WRN/NO"), Category(Cat01_PartHeaderSection), PropertyOrder(11)]
        public Nullable<DiffEsimated_As_enum> Attribute_DiffAs_enum
        {
            get
            {
                return this._Attribute_DiffAs_enum;
            }
            set
            {
                this._Attribute_DiffAs_enum = value;
            }
        }

        /// <summary>
        /// Hidden legacy flag. Browsable(false) removes it from the grid only; without XmlIgnore it
        /// is still read from and written to settings files, which is how older files pass their
        /// value to CheckUpdateAndStandards.
        /// </summary>
        [Browsable(false)]
        public bool Attribute_Dif_AsErr
        {
            get
            {
                return this._Attribute_Dif_AsErr;
            }
            set
            {
                this._Attribute_Dif_AsErr = value;
            }
        }

        /// <summary>
        /// After a reset this returns the shared empty default array, so by default no attribute is
        /// skipped.
        /// </summary>
        [DisplayName("PH.Attributes ignor List"), Description("defines AttributeName ignor compare List. All listed Attributes will --!!NOT!!-- be compared [Default=List is empty]"), Category(Cat01_PartHeaderSection), PropertyOrder(12)]
        public string[] Attribute_IgnorList
        {
            get
            {
                return this._Attribute_IgnorList;
            }
            set
            {
                this._Attribute_IgnorList = value;
            }
        }

        /// <summary>
        /// Null by default; readers of this property have to handle null before looking for names
        /// or the '*' entry.
        /// </summary>
        [DisplayName("PH.Attributes compare as Number"), Description("defines which attribute will be compared as number, if the values can be parsed as number (otherwise thy will be compared as strings) \r\n[* for all attributes] (New: 2.1194;10.02.2013;M.Lang)"), Category(Cat01_PartHeaderSection), PropertyOrder(13)]
        public string[] Attr_value_compare_as_number_list
        {
            get
            {
                return this._Attr_value_compare_as_number_list;
            }
            set
            {
                this._Attr_value_compare_as_number_list = value;
            }
        }

        [DisplayName("PH.Attributes compare as '0' if value is empty or null"), Description("defines names of attributes that will be interpretet as '0'\r\nwhen its value is NULL or EMPTY and the value of Referenc Attribut is 0 (check Attr_value_compare_as_number_list in CB settings)\r\n[* for all attributes] (New: 2.1194;10.02.2013;M.Lang)"), Category(Cat01_PartHeaderSection), PropertyOrder(14)]
        public string[] Attr_value_null_ok_when_compValue_is_0_list
        {
            get
            {
                return this._Attr_value_null_ok_when_compValue_is_0_list;
            }
            set
            {
                this._Attr_value_null_ok_when_compValue_is_0_list = value;
            }
        }

        /// <summary>
        /// defines condition how to compare NX.CB extracted Attributes, if CB.Attr value is converted to number
        /// Doc: see you how CB converts Attr.Values to numbers
        /// </summary>
        [DisplayName("PH.Attributes Condition:no Refferenc Attr. found"), Description("defines how to estimate: Attributes that did not find a referenced Attribut (with same Name)\r\nand value is Blank (#Example MyAttr='' but no Ref found). (New: 2.1200;23.09.2013;K.Berg)\r\n" + DiffEsimated_As_enum_Txt), Category(Cat01_PartHeaderSection), PropertyOrder(15)]
        public DiffEsimated_As_enum Attr_WithNoRef_AndBlankValue_etimate_as
        {
            get
            {
                return this.Attr_WithNoRef_AndBlankValue_etimate_as_lp;
            }
            set
            {
                try
                {
                    this.Attr_WithNoRef_AndBlankValue_etimate_as_lp = value;
                }
                catch (Exception ex)
                {
                    this.Attr_WithNoRef_AndBlankValue_etimate_as_lp = this.Attr_WithNoRef_AndBlankValue_etimate_as_Default_lp;
                }
            }
        }

        /// <summary>
        /// The hidden PartHistoryCheck_AsErr flag is converted into this value by
        /// CheckUpdateAndStandards, true to DiffReport_as_ERR and false to DiffReport_as_WRN.
        /// </summary>
        [DisplayName("PH.Parthistory Condition:Parthistory Check"), Description("defines If Parthistory Check result Is Error the CheckBox Result Is estimated As Error Or As Warning\r\n[Default=True] [True:List as Error] [False:List as Warning]"), Category(Cat01_PartHeaderSection), PropertyOrder(21)]
        public DiffEsimated_As_enum PartHistoryCheck_DiffAs_enum
        {
            get
            {
                return this._PartHistoryCheck_DiffAs_enum;
            }
            set
            {
                this._PartHistoryCheck_DiffAs_enum = value;
            }
        }

        /// <summary>
        /// Legacy flag, true by default; in this class only CheckUpdateAndStandards reads it, and
        /// it stays in the file for that purpose.
        /// </summary>
        [Browsable(false)]
        public bool PartHistoryCheck_AsErr
        {
            get
            {
                return this._PartHistoryCheck_AsErr;
            }
            set
            {
                this._PartHistoryCheck_AsErr = value;
            }
        }

        [DisplayName("PH.CliNames differ"), Description("defines if a CliName differenc is listed as Warning or as Info\r\n[Default=True] [True:List as Warning] [False:List as Info] New: 2.1194;30.01.2013;M.Lang"), Category(Cat01_PartHeaderSection), PropertyOrder(31)]
        public bool CliNameDif_AsWarning
        {
            get
            {
                return this._CliNameDif_AsWarning;
            }
            set
            {
                this._CliNameDif_AsWarning = value;
            }
        }

        /// <summary>
        /// The Editor attribute makes the grid open AttributeMapper_Editor_cls for this list. The
        /// list handed out by the getter is the object that ResetToDefaultValue shares with the
        /// default field.
        /// </summary>
        [DisplayName("PH.Attribute Mapper"), Description("Defines Partheader 'Attribute Titel' mappings\r\nIt can be used to map attributes having diffrent 'Attribute Titel' between NX versions"), Category(Cat01_PartHeaderSection), PropertyOrder(32)]
        [Editor(typeof(AttributeMapper_Editor_cls), typeof(UITypeEditor))]
        public List<Mapper_cls> PH_Attribute_Mapper
        {
            get
            {
                return this._PH_Attribute_Mapper;
            }
            set
            {
                this._PH_Attribute_Mapper = value;
            }
        }

        [DisplayName("PH.Attribute Mapper ignore dublicated and empty attributes"), Description("defines if dublicated and empty attributes are ignored\r\n#Exa: Material -> NX_Material\r\n[Default=True] #LUp: 3.1488;28.02.2019;K.Berg"), Category(Cat01_PartHeaderSection), PropertyOrder(33)]
        public bool PH_Attribute_Mapper_IgnoreEmptyDulicates
        {
            get
            {
                return this._PH_Attribute_Mapper_IgnoreEmptyDulicates;
            }
            set
            {
                this._PH_Attribute_Mapper_IgnoreEmptyDulicates = value;
            }
        }

        [DisplayName("PH.is Pattern do check"), Description("defines if the compare for 'saved as pattern' should be executed\r\n!attention!: check will only be executed when pattern data is available on both cb extracts\r\n[Default=True] [True:execute check] [False:do not check] #New: 3.1308;16.03.2017;M.Lang"), Category(Cat01_PartHeaderSection), PropertyOrder(34)]
        public bool CheckIsPattern
        {
            get
            {
                return this._CheckIsPattern;
            }
            set
            {
                this._CheckIsPattern = value;
            }
        }

        #endregion

        #region "'02 Model Data [MD]'"

        /// <summary>
        /// Set to YES by ResetToDefaultValue. Because the enum has no XmlEnum names, the file
        /// stores the member name as text.
        /// </summary>
        [DisplayName("MD00.Model data do compair [Cond:YES/NO/ProtoTypeOnly/SolidBodyAnalyseOnly]"), Description("defines if Model data is to be compared [Default=YES]\r\nIf 'NO' Model data will !! NOT !! be compared\r\nIf 'ProtoTypeOnly' only the prototype data will be compared\r\nIf 'SolidBodyAnalyseOnly' only the volume, moment of inertia and moment of gravity for reference data will be compared"), Category(Cat02_ModelData), PropertyOrder(9)]
        public ModelDataDoCompairEnum ModelData_DoCompare
        {
            get
            {
                return this._ModelData_DoCompare;
            }
            set
            {
                this._ModelData_DoCompare = value;
            }
        }

        /// <summary>
        /// defines which mode 3D-Body analysis methode (#LUp: 3.1435;30.10.2017:'MomentOfInertia_ResultClassiRules')
        /// </summary>
        [DisplayName("MD01 SolidBodies Check Methode"), Description("Defines validation methode for analysing '3D Geometrical Massproperties' consitensy\r\n#Doc: if using Methode: 'M1_PartSolidBodies' then Part SolidBodys is used for analysing 3D Body consistensy (see: CB.XML:CheckBoxData.ModelData.PrototypeAnalysis). [Default]\r\n#Doc: if using Methode: 'M2_PartAndAssemblySolidBodies' then Part SolidBodys and Assemblys SolidBodys is used for analysing 3D Body consistensy. (see: CB.XML:CheckBoxData.ModelData.Refsets)\r\n#Doc: if using Methode: 'M3_PartSolidBodies_AutoSwitchTo_PartAndAssemblySolidBodies' first use 'M1_PartSolidBodies' Methode. If no 'PrototypeAnalysis' Data found then use 'M2_PartAndAssemblySolidBodies' Methode (#Hint: this Option is desinged to analyse Data extraced bevor:25.03.2013)\r\n(New: 2.1195;08.03.2013;K.Berg)"), Category(Cat02_ModelData), PropertyOrder(10)]
        public SolidBodiesCheck_Methode_enum SolidBodiesCheck_Methode
        {
            get
            {
                return this.SolidBodiesCheck_Methode_lp;
            }
            set
            {
                try
                {
                    this.SolidBodiesCheck_Methode_lp = value;
                }
                catch (Exception ex)
                {
                    this.SolidBodiesCheck_Methode_lp = this.ModelBodysCheck_MethodeDefault_lp;
                }
            }
        }

        /// <summary>
        /// defines result classification rules for 'Moment of Inertia' (New: 2.1200;31.10.2013)
        /// </summary>
        [DisplayName("MD06 Moment Of Inertia Result Rules"), Description("defines result classification rules for 'Moment of Inertia' (New: 2.1200;31.10.2013;M.Lang)"), Category(Cat02_ModelData), PropertyOrder(16)]
        public List<ResultClassiRule_cls> MomentOfInertia_ResultClassiRules
        {
            // Returns the stored list itself, so callers that add or remove rules change these
            // settings directly. If the list is emptied, the next CheckUpdateAndStandards call
            // refills it with the three defaults.
            get
            {
                return this.MomentOfInertia_ResultClassiRules_Obj_lp;
            }
            set
            {
                this.MomentOfInertia_ResultClassiRules_Obj_lp = value;
            }
        }

        /// <summary>
        /// defines the check method for the volume compare (#New: 3.1488;08.12.2018)<br/>
        /// Both........................................: Volume will be compared by absolute values and percentage values (see rules: MD02.Volume and MD03.Volume)<br/>
        /// Volume_Value_Dif............: Volume will be compared by absolute values (see rule: MD02.Volume)<br/>
        /// Volume_Percentage_Dif: Volume will be compared by percentage values (see rule: MD03.Volume)<br/>
        ///  Ignore....................................: Volume compare will be ignored
        /// </summary>
        [DisplayName("MD04 Volume Check Method"), Description("defines the check method for the volume compare (#New: 3.1488;08.12.2018;M.Lang)\r\nBoth........................................: Volume will be compared by absolute values and percentage values (see rules: MD02.Volume and MD03.Volume)\r\nVolume_Value_Dif............: Volume will be compared by absolute values (see rule: MD02.Volume)\r\nVolume_Percentage_Dif: Volume will be compared by percentage values (see rule: MD03.Volume)\r\nIgnore....................................: Volume compare will be ignored"), Category(Cat02_ModelData), PropertyOrder(14)]
        public VolumeCheckMethodEnum VolumeCheckMethod
        {
            get
            {
                return this.VolumeCheckMethod_lp;
            }
            set
            {
                try
                {
                    this.VolumeCheckMethod_lp = value;
                }
                catch (Exception ex)
                {
                    this.VolumeCheckMethod_lp = VolumeCheckMethodEnum.Both;
                }
            }
        }

        /// <summary>
        /// defines the check method for the volume compare (#New: 3.1488;08.12.2018)<br/>
        /// VolumeCheckMethodEnum_1-Both....................: Volume will be compared by absolute values and percentage values (see rules: MD02.Volume and MD03.Volume)<br/>
        /// VolumeCheckMethodEnum_2-Volume_Value_Dif.......: Volume will be compared by absolute values (see rule: MD02.Volume)<br/>
        /// VolumeCheckMethodEnum_4-Volume_Percentage_Dif......: Volume will be compared by percentage values (see rule: MD03.Volume)<br/>
        /// </summary>
        public enum VolumeCheckMethodEnum
        {
            /// <summary>
            /// Values 1, 2 and 4 with XmlEnum names that carry the number as a prefix, so files
            /// store "1-Both" and similar. Renaming a member leaves the file format alone, but
            /// changing an XmlEnum string makes files holding the old text fail to deserialize.
            /// There is no member with value 0, which is why VolumeCheckMethod_lp has an
            /// initializer.
            /// </summary>
            [XmlEnum("1-Both")]Both = 1,
            [XmlEnum("2-Volume_Value_Dif")]Volume_Value_Dif = 2,
            [XmlEnum("4-Volume_Percentage_Dif")]Volume_Percentage_Dif = 4
        }

        /// <summary>
        /// defines result classification rules for 'Absolute Volume' deviation (New: 2.1200;14.11.2013)
        /// #Doc: Values of volume data are extracted in Unit [mm^3]. 
        /// #Doc: 2.1215;02.07.2015; Default Values changed:
        /// OK.....: 0,000 mm^3 - 0,001 mm^3
        /// WRN: 0,001 mm^3 - 0,010 mm^3
        /// ERR.: 0,010 mm^3 - ... 
        /// </summary>
        [DisplayName("MD02 Volume Deviation Absolute Result Rules (*Upd.def:02.07.2015)"), Description("defines result classification rules for 'Absolute Volume' deviation (New: 2.1200;14.11.2013;M.Lang)\r\n#Doc: Values of volume data are extracted in Unit [mm^3].\r\n#Doc: 2.1215;02.07.2015;M.Lang; Default Values changed:\r\nOK.....: 0,000 mm^3 - 0,001 mm^3\r\nWRN: 0,001 mm^3 - 0,010 mm^3\r\nERR.: 0,010 mm^3 - ... "), Category(Cat02_ModelData), PropertyOrder(11)]
        public List<ResultClassiRule_cls> VolumeDeviation_ResultClassiRules
        {
            get
            {
                return this.VolumeDeviation_ResultClassiRules_Obj_lp;
            }
            set
            {
                this.VolumeDeviation_ResultClassiRules_Obj_lp = value;
            }
        }

        /// <summary>
        /// defines result classification rules for 'Percentage Volume' deviation (New: 2.1210;06.01.2015)
        /// #Doc: 2.1218;14.10.2015; Default Values changed:
        /// OK.....: 0,000% - 0,005% 
        /// WRN: 0,005% - 0,050% 
        /// ERR.: 0,050% - ... 
        /// </summary>
        [DisplayName("MD03 Volume Deviation Percentage Result Rules  (*Upd.def:14.10.2015)"), Description("defines result classification rules for 'Percentage Volume' deviation (New: 2.1210;06.01.2015;M.Lang)\r\n#Doc: 2.1218;14.10.2015;K.Berg; Default Values changed:\r\nOK.....: 0,000% - 0,005%\r\nWRN: 0,005% - 0,050%\r\nERR.: 0,050% - ... "), Category(Cat02_ModelData), PropertyOrder(13)]
        public List<ResultClassiRule_cls> VolumeDeviationPercentage_ResultClassiRules
        {
            get
            {
                return this.VolumeDeviationPercentage_ResultClassiRules_Obj_lp;
            }
            set
            {
                this.VolumeDeviationPercentage_ResultClassiRules_Obj_lp = value;
            }
        }

        /// <summary>
        /// defines if 'Centre of Gravity' should be compared or not [Default=true] (#New: 3.1489;23.05.2019)
        /// </summary>
        [DisplayName("MD05 Centre of Gravity do compair"), Description("defines if 'Centre of Gravity' should be compared or not [Default=true] (#New: 3.1489;23.05.2019;M.Lang)"), Category(Cat02_ModelData), PropertyOrder(15)]
        public bool CentreOfGravity_DoCompair
        {
            get
            {
                return this._CentreOfGravity_DoCompair;
            }
            set
            {
                this._CentreOfGravity_DoCompair = value;
            }
        }

        /// <summary>
        /// defines result classification rules for 'Centre of Gravity' (New: 2.1200;14.11.2013)
        /// </summary>
        [DisplayName("MD06 Centre of Gravity Result Rules"), Description("defines result classification rules for 'Centre of Gravity' (New: 2.1200;14.11.2013;M.Lang)"), Category(Cat02_ModelData), PropertyOrder(16)]
        public List<ResultClassiRule_cls> CentreOfGravity_ResultClassiRules
        {
            get
            {
                return this.CentreOfGravity_ResultClassiRules_Obj_lp;
            }
            set
            {
                this.CentreOfGravity_ResultClassiRules_Obj_lp = value;
            }
        }


        /// <summary>
        /// defines RefsetName include list.
        /// Only listed Refsets with Name 'ModelData.Refsets.Refset(#RefsetName#).' will be compared [Default=* -> everything will be compared] [Example:FACETED,FACET*]
        /// </summary>
        [DisplayName("MD07 Refset Names Include List"), Description("defines RefsetName include list.\r\nOnly listed Refsets with Name 'ModelData.Refsets.Refset(#RefsetName#).' will be compared [Default=* -> everything will be compared] [Example:FACETED,FACET*]"), Category(Cat02_ModelData), PropertyOrder(19)]
        public string[] RefsetNames_IncludeList
        {
            get
            {
                return this._RefsetNames_IncludeList;
            }
            set
            {
                this._RefsetNames_IncludeList = value;
            }
        }

        /// <summary>
        /// defines RefsetName ignor list.
        /// All listed Refsets with Name 'ModelData.Refsets.Refset(#RefsetName#).' will -!!NOT!!- be compared [Default=List is empty] [Example:FACETED,FACET*]
        /// </summary>
        [DisplayName("MD08 Refset Names Ignor- Exclude List"), Description("defines RefsetName ignor list.\r\nAll listed Refsets with Name 'ModelData.Refsets.Refset(#RefsetName#).' will -!!NOT!!- be compared [Default=List is empty] [Example:FACETED,FACET*]"), Category(Cat02_ModelData), PropertyOrder(20)]
        public string[] RefsetNames_IgnorList
        {
            get
            {
                return this._RefsetNames_IgnorList;
            }
            set
            {
                this._RefsetNames_IgnorList = value;
            }
        }

        /// <summary>
        /// defines condition how to report a RefSet where no referenced is found and RefSet.ObjectsComps_n=0
        /// </summary>
        [DisplayName("MD08.1 Condition if NO reference found for RefSet and RefSet is Empty (MD:Ref.nf:RefSet.Empty)"), Description("defines condition how to report a RefSet where no referenced is found and RefSet.ObjectsComps_n=0\r - DiffReport_NO     '' nothing will be reported\r - DiffReport_as_WRN MD:OK:WRN:Ref.nf:RefSet.Empty\r - DiffReport_as_ERR MD:ERR:Ref.nf:RefSet.Empty\r#Doc: see also you custom defaults for setting Assemblies_ModelReferenceSet\r#New: 3.1489;12.07.2019;K.Berg\rExample NxCheckBox.xml\r<Refset>\r  <Name>SOLID</Name>\r  <ObjectsComps_n>0</ObjectsComps_n>\r  <ObjectsWire_n>1</ObjectsWire_n>\r</Refset>"), Category(Cat02_ModelData), PropertyOrder(21)]
        public DiffEsimated_As_enum RefsetNames_OnRefNotFoundIfRefSetHasNoObjComp
        {
            get
            {
                return this._RefsetNames_OnRefNotFoundIfRefSetHasNoObjComp;
            }
            set
            {
                this._RefsetNames_OnRefNotFoundIfRefSetHasNoObjComp = value;
            }
        }

        /// <summary>
        /// Private, so neither the grid nor XmlSerializer sees it. Its only reader in this class is
        /// ResetToDefaultValue, which takes the DiffReport_as_WRN default from it.
        /// </summary>
        private DiffEsimated_As_enum RefsetNames_OnRefNotFoundIfRefSetHasNoObjComp_lp
        {
            get
            {
                return this._RefsetNames_OnRefNotFoundIfRefSetHasNoObjComp_lp;
            }
            set
            {
                this._RefsetNames_OnRefNotFoundIfRefSetHasNoObjComp_lp = value;
            }
        }

        /// <summary>
        /// defines max deviation until comparing 'ModelData.Refsets.Refset.#Name#.Feature3D_n' is estimated as a Ok.
        /// [Default Value=5] (New: 2.1111;27.08.2012)
        /// </summary>
        [DisplayName("MD09 Refset Feature3D(n) max deviation is OK"), Description("defines max deviation until comparing 'ModelData.Refsets.Refset.#Name#.Feature3D_n' is estimated as a Ok.\r\n[Default Value=5] (New: 2.1111;27.08.2012;K.Berg)"), Category(Cat02_ModelData), PropertyOrder(22)]
        public int Refset_Feature3D_n_DeviationMax
        {
            get
            {
                return this._Refset_Feature3D_n_DeviationMax;
            }
            set
            {
                this._Refset_Feature3D_n_DeviationMax = value;
            }
        }


        /// <summary>
        /// defines max deviation until comparing 'ModelData.ModelDataBase.Features.AliveFeatures_n' is estimated as a Ok.
        /// [Default Value=0] (New: 2.1116;13.09.2012)
        /// </summary>
        [DisplayName("MD10 Refset Refset AliveFeatures(n) max deviation is OK"), Description("defines max deviation until comparing 'ModelData.ModelDataBase.Features.AliveFeatures_n' is estimated as a Ok.\r\n[Default Value=0] (New: 2.1116;13.09.2012;K.Berg)"), Category(Cat02_ModelData), PropertyOrder(71)]
        public int AliveFeatures_n_DeviationMax
        {
            get
            {
                return this._AliveFeatures_n_DeviationMax;
            }
            set
            {
                this._AliveFeatures_n_DeviationMax = value;
            }
        }


        /// <summary>
        /// defines max deviation until comparing 'ModelData.ModelDataBase.Features.TotalFeatures_n' is estimated as a Ok.
        /// [Default Value=0] (New: 2.1116;13.09.2012)
        /// </summary>
        [DisplayName("MD11 Refset Refset TotalFeatures(n) max deviation is OK"), Description("defines max deviation until comparing 'ModelData.ModelDataBase.Features.TotalFeatures_n' is estimated as a Ok.\r\n[Default Value=0] (New: 2.1116;13.09.2012;K.Berg)"), Category(Cat02_ModelData), PropertyOrder(72)]
        public int TotalFeatures_n_DeviationMax
        {
            get
            {
                return this._TotalFeatures_n_DeviationMax;
            }
            set
            {
                this._TotalFeatures_n_DeviationMax = value;
            }
        }


        /// <summary>
        /// defines Body Material mappings, if the Body Material name contains the string of 'Text 1' or 'Text 2' then it will be replaced with the string in 'Map Alias'
        /// </summary>
        [DisplayName("MD12 Body Material Mappers"), Description("defines Body Material mappings, if the Body Material name contains the string of 'Text 1' or 'Text 2' then it will be replaced with the string in 'Map Alias'"), Category(Cat02_ModelData), PropertyOrder(75)]
        [Editor(typeof(AttributeMapper_Editor_cls), typeof(UITypeEditor))]
        public List<Mapper_cls> BodyMaterial_Mapper
        {
            get
            {
                return this._BodyMaterial_Mapper;
            }
            set
            {
                this._BodyMaterial_Mapper = value;
            }
        }
        #endregion

        #region "'03 Assembly Data [AS]'"
        /// <summary>
        /// defines if Assembly Data is to be compared [Default=True]
        /// If false assembly data will !! NOT !! be compared. (New: 2.1082;16.07.2012)
        /// </summary>
        [DisplayName("AS.DoCompair [Cond:YES/NO]"), Description("defines if Assembly Data is to be compared [Default=True]\r\nIf false assembly data will !! NOT !! be compared. (New: 2.1082;16.07.2012;K.Berg)"), Category(Cat03_AssemblyData), PropertyOrder(11)]
        public bool Assembly_DoCompare
        {
            get
            {
                return this._Assembly_DoCompare;
            }
            set
            {
                this._Assembly_DoCompare = value;
            }
        }

        /// <summary>
        /// defines assembly level depth until assembly components will be compared
        /// [Default=1 (Until Level 1)] [No Levels=0] [AllLevels=-1]
        /// </summary>
        [Description("defines assembly level depth until assembly components will be compared\r\n[Default=1 (Until Level 1)] [No Levels=0] [AllLevels=-1]"), Category(Cat03_AssemblyData), DisplayName("AS.Check.Until.As.Level [Cond:n]"), PropertyOrder(12)]
        public int AssemblyComponentLevel_DoCompareUntilLevel
        {
            get
            {
                // Example with the default 1: only components directly below the top assembly are
                // compared. Going by the description, 0 compares none and -1 compares every level.
                return this._AssemblyComponentLevel_DoCompareUntilLevel;
            }
            set
            {
                this._AssemblyComponentLevel_DoCompareUntilLevel = value;
            }
        }

        /// <summary>
        /// defines how assembly Arrangement diff is etimated as ERR/WRN/NO
        /// [Default=ERR] (#LUp: 3.1490;13.11.2019)
        /// </summary>
        [DisplayName("AS.Arrangement dif Etimated as [ERR/WRN/NO]"), Description("defines how assembly Arrangement diff is etimated as ERR/WRN/NO\r\n[Default=ERR] (#LUp: 3.1490;13.11.2019;K.Berg)"), Category(Cat03_AssemblyData), PropertyOrder(21)]
        public DiffEsimated_As_enum Arrangement_DiffAs_enum
        {
            get
            {
                return this._Arrangement_DiffAs_enum;
            }
            set
            {
                this._Arrangement_DiffAs_enum = value;
            }
        }

        /// <summary>
        /// Hidden legacy flag starting as true; CheckUpdateAndStandards converts it into
        /// Arrangement_DiffAs_enum.
        /// </summary>
        [Browsable(false)]
        public bool Arrangement_DoCompare
        {
            get
            {
                return this._Arrangement_DoCompare;
            }
            set
            {
                this._Arrangement_DoCompare = value;
            }
        }

        /// <summary>
        /// defines if Assembly Component 'Callout' attribute  is to be compared [Default=True]
        /// </summary>
        [DisplayName("AS.Attr.Callout DoCompair [Cond:YES/NO]"), Description("defines if Assembly Component 'Callout' attribute  is to be compared [Default=True]"), Category(Cat03_AssemblyData), PropertyOrder(31)]
        public bool Callout_DoCompare
        {
            get
            {
                return this._Callout_DoCompare;
            }
            set
            {
                this._Callout_DoCompare = value;
            }
        }

        /// <summary>
        /// defines if Assembly Component Callout attribut removes leading zeros
        /// #Rule...: if leading zeros values are finaly equal then compare result status is with WARING (WRN) [Default=False]
        /// #Example: If set to true then CB converts Callout Value '01' -> '1'
        /// </summary>
        [DisplayName("AS.Attr.Callout.Remove leading zeros [Cond:YES/NO]"), Description("defines if Assembly Component Callout attribut removes leading zeros\r\n#Rule...: if leading zeros values are finaly equal then compare result status is with WARING (WRN) [Default=False]\r\n#Example: If set to true then CB converts Callout Value '01' -> '1'"), Category(Cat03_AssemblyData), PropertyOrder(32)]
        public bool Callout_RemoveLeading0
        {
            get
            {
                return this._Callout_RemoveLeading0;
            }
            set
            {
                this._Callout_RemoveLeading0 = value;
            }
        }

        /// <summary>
        /// defines if Assembly Matings is to be compared [Default=False]
        /// #Doc:If the old assemblydata contains matings conditions and the new assemblydata assemblyconstrains (branelor) set [value=False]
        /// #Doc:Since NX8.5 we have no mating conditions anymore avialble. No Mating Informatins containd in NXCB.xml
        /// </summary>
        [DisplayName("AS.Matings DoCompare [Cond:YES/NO]"), Description("defines if Assembly Matings is to be compared [Default=False]\r\n#Doc:If the old assemblydata contains matings conditions and the new assemblydata assemblyconstrains (branelor) set [value=False]\r\n#Doc:Since NX8.5 we have no mating conditions anymore avialble. No Mating Informatins containd in NXCB.xml"), Category(Cat03_AssemblyData), PropertyOrder(41)]
        public bool Mating_DoCompare
        {
            get
            {
                return this._Mating_DoCompare;
            }
            set
            {
                this._Mating_DoCompare = value;
            }
        }

        /// <summary>
        /// defines max deviation until compairing 'Component.TranslationMatrix' values is estimated as OK.[Default=0.00001]
        /// </summary>
        [DisplayName("AS.Comp.Translation.Matrix [Comp:Diff.Max]"), Description("defines max deviation until compairing 'Component.TranslationMatrix' values is estimated as OK.[Default=0.00001]"), Category(Cat03_AssemblyData), PropertyOrder(51)]
        public double Matrix_DeviationMax
        {
            get
            {
                return this._Matrix_DeviationMax;
            }
            set
            {
                this._Matrix_DeviationMax = value;
            }
        }

        /// <summary>
        /// defines if Assembly Component Translation Matrix is to be compared [Default=True] (New: 2.1082;16.07.2012)
        /// </summary>
        [DisplayName("AS.Comp.TranslationMatrix DoComp. [Cond:YES/NO]"), Description("defines if Assembly Component Translation Matrix is to be compared [Default=True] (New: 2.1082;16.07.2012;K.Berg)"), Category(Cat03_AssemblyData), PropertyOrder(52)]
        public bool TranslMatrix_DoCompare
        {
            get
            {
                return this._TranslMatrix_DoCompare;
            }
            set
            {
                this._TranslMatrix_DoCompare = value;
            }
        }

        /// <summary>
        /// defines if Assembly Component MemberCount is to be compared.
        /// [Default=True]
        /// </summary>
        [DisplayName("AS.Comp.MemberCount [Cond:YES/NO]"), Description("defines if Assembly Component MemberCount is to be compared.\r\n[Default=True]"), Category(Cat03_AssemblyData), PropertyOrder(61)]
        public bool MemberCount_DoCompare
        {
            get
            {
                return this._MemberCount_DoCompare;
            }
            set
            {
                this._MemberCount_DoCompare = value;
            }
        }

        /// <summary>
        /// defines max deviation (N) until 'Assembly.Componente.MemberCount' is viod as OK.
        /// [Default=0] (new 25.02.2011)
        /// </summary>
        [DisplayName("AS.Comp.MemberCount MaxDiff(n) [Cond:Max.N]"), Description("defines max deviation (N) until 'Assembly.Componente.MemberCount' is viod as OK.\r\n[Default=0] (new 25.02.2011)"), Category(Cat03_AssemblyData), PropertyOrder(62)]
        public int MemberCountDeviationMax
        {
            get
            {
                // Example with the default tolerance 1: a component with 3 members in the
                // reference and 5 in the new data differs by 2, which exceeds the tolerance, so
                // MemberCount_Dif_As decides how the difference is reported.
                return this._MemberCountDeviationMax;
            }
            set
            {
                this._MemberCountDeviationMax = value;
            }
        }

        /// <summary>
        /// defines if AS.Comp.MemberCount>'MemberCount MaxDiff(n)' are evaluated as ERR or WARING
        /// [Default=True] [if value:'true' List as Error] [if value 'false' List as Warning] 
        /// </summary>
        [DisplayName("AS.Comp.MemberCount>'MemberCount MaxDiff(n)' report as:ERR/WRN/NO"), Description("defines if AS.Comp.MemberCount>'MemberCount MaxDiff(n)' are evaluated as ERR or WARING\r\n[Default=True] [if value:'true' List as Error] [if value 'false' List as Warning] "), Category(Cat03_AssemblyData), PropertyOrder(63)]
        public DiffEsimated_As_enum MemberCount_Dif_As
        {
            get
            {
                return this._MemberCount_Dif_As;
            }
            set
            {
                this._MemberCount_Dif_As = value;
            }
        }

        /// <summary>
        /// Hidden legacy flag for MemberCount severity, true by default; in this class only
        /// CheckUpdateAndStandards reads it.
        /// </summary>
        [Browsable(false)]
        public bool MemberCount_Dif_AsErr
        {
            get
            {
                return this._MemberCount_Dif_AsErr;
            }
            set
            {
                this._MemberCount_Dif_AsErr = value;
            }
        }


        /// <summary>
        /// defines if Assembly Component that are' ReferenceComponent Only' 
        /// is to be compared [Default=True] (New: 2.1082;16.07.2012)
        /// </summary>
        [DisplayName("AS.Comp.ReferenceComponent DoComp. [Cond:YES/NO]"), Description("defines if Assembly Component that are' ReferenceComponent Only'\r\nis to be compared [Default=True] (New: 2.1082;16.07.2012;K.Berg)"), Category(Cat03_AssemblyData), PropertyOrder(71)]
        public bool ReferenceComponent_DoCompare
        {
            get
            {
                return this._ReferenceComponent_DoCompare;
            }
            set
            {
                this._ReferenceComponent_DoCompare = value;
            }
        }

        /// <summary>
        /// defines if Assembly RefsetCurr is to be compared [Default=True]
        /// </summary>
        [DisplayName("AS.Comp.Refset.Current DoComp. [Cond:YES/NO]"), Description("defines if Assembly RefsetCurr is to be compared [Default=True]"), Category(Cat03_AssemblyData), PropertyOrder(72)]
        public bool RefsetCurr_DoCompare
        {
            get
            {
                return this._RefsetCurr_DoCompare;
            }
            set
            {
                this._RefsetCurr_DoCompare = value;
            }
        }

        /// <summary>
        /// defines if Assembly SuppressState is to be compared [Default=True] (New: 2.1082;16.07.2012)
        /// </summary>
        [DisplayName("AS.Comp.SuppressState DoComp. [Cond:YES/NO]"), Description("defines if Assembly SuppressState is to be compared [Default=True] (New: 2.1082;16.07.2012;K.Berg)"), Category(Cat03_AssemblyData), PropertyOrder(81)]
        public bool SuppressState_DoCompare
        {
            get
            {
                return this._SuppressState_DoCompare;
            }
            set
            {
                this._SuppressState_DoCompare = value;
            }
        }

        /// <summary>
        /// defines if Assembly SuppressByExpression is to be compared [Default=True] (New: 2.1082;16.07.2012)
        /// </summary>
        [DisplayName("AS.Comp.SuppressByExpression DoComp. [Cond:YES/NO]"), Description("defines if Assembly SuppressByExpression is to be compared [Default=True] (New: 2.1082;16.07.2012;K.Berg)"), Category(Cat03_AssemblyData), PropertyOrder(82)]
        public bool SuppressByExpression_DoCompare
        {
            get
            {
                return this._SuppressByExpression_DoCompare;
            }
            set
            {
                this._SuppressByExpression_DoCompare = value;
            }
        }

        /// <summary>
        /// defines if Assembly Components with AttrValue UG_Geometry=NO is to be compared.
        /// [Default=True] #Doc:[If Value:False and UG_Geometry=NO component will NOT be compared].
        /// #Hint:If in one of the assemblydata do not contain component with UG_Geometry=NO use:False
        /// </summary>
        [DisplayName("AS.Comp.Attr.UG_Geometry.Value='NO' DoComp. [Cond:YES/NO]"), Description("defines if Assembly Components with AttrValue UG_Geometry=NO is to be compared.\r\n[Default=True] #Doc:[If Value:False and UG_Geometry=NO component will NOT be compared].\r\n#Hint:If in one of the assemblydata do not contain component with UG_Geometry=NO use:False"), Category(Cat03_AssemblyData), PropertyOrder(91)]
        public bool UG_GeometryNO_DoCompare
        {
            get
            {
                return this._UG_GeometryNO_DoCompare;
            }
            set
            {
                this._UG_GeometryNO_DoCompare = value;
            }
        }


        /// <summary>
        /// defines chars that are ignored during compare Assembly Component InstanceName
        /// [Default='_', ','] 
        /// #Doc:Listed chars will be removed from InstanceName bevor InstanceNames will be compared (New: 2.1210;07.02.2015)
        /// </summary>
        [DisplayName("AS.Comp.InstancName chars ignor list"), Description("defines chars that are ignored during compare Assembly Component InstanceName\r\n[Default='_', ',']\r\n#Doc:Listed chars will be removed from InstanceName bevor InstanceNames will be compared (New: 2.1210;07.02.2015;K.Berg)"), Category(Cat03_AssemblyData), PropertyOrder(101)]
        public string[] InstancNameCharsIgnorList
        {
            get
            {
                // The getter returns the array object itself. After a reset that is the shared
                // default array holding "_" and ",", so replacing the whole array is the way to
                // change it without touching the default.
                return this._InstancNameCharsIgnorList;
            }
            set
            {
                this._InstancNameCharsIgnorList = value;
            }
        }

        #endregion

        #region "'04 Drawing Data [DR]'"
        //#Gjob864202/2014-01-30/Errorcode 15373
        /// <summary>
        /// defines if ViewDependen diffs are estimated as Error.
        /// [Default=false] [if Value True:List as Error] [if Value False:List as Warning] 
        /// </summary>
        [DisplayName("DR.ViewDependentObj Condition: Dif as ERROR"), Description("defines if ViewDependen diffs are estimated as Error.\r\n[Default=false] [if Value True:List as Error] [if Value False:List as Warning]"), Category(Cat95_DisabledByDefault), PropertyOrder(10)]
        public bool ViewDependentObj_Dif_AsErr
        {
            get
            {
                return this._ViewDependentObj_Dif_AsErr;
            }
            set
            {
                this._ViewDependentObj_Dif_AsErr = value;
            }
        }

        /// <summary>
        /// defines if Drawing data is to be compared [Default=true]
        /// If 'false' Drawing data will !! NOT !! be compared
        /// </summary>
        [DisplayName("DR.Drawing Data do compair [Cond:YES/NO]"), Description("defines if Drawing data is to be compared [Default=true]\r\nIf 'false' Drawing data will !! NOT !! be compared"), Category(Cat04_DrawingData), PropertyOrder(9)]
        public bool DrawingData_DoCompare
        {
            get
            {
                return this._DrawingData_DoCompare;
            }
            set
            {
                this._DrawingData_DoCompare = value;
            }
        }

        /// <summary>
        /// defines if ViewOutOfDateStatus diffs are estimated as Error.
        /// [Default=True] [if Value True:List as Error] [if Value  False:List as Warning] [New:11.04.2011]
        /// </summary>
        [DisplayName("DR.ViewOutOfDateStatus [Cond:Dif as ERROR]"), Description("defines if ViewOutOfDateStatus diffs are estimated as Error.\r\n[Default=True] [if Value True:List as Error] [if Value  False:List as Warning] [New:11.04.2011]"), Category(Cat04_DrawingData), PropertyOrder(20)]
        public bool ViewOutOfDateStatus_Dif_AsErr
        {
            get
            {
                return this._ViewOutOfDateStatus_Dif_AsErr;
            }
            set
            {
                this._ViewOutOfDateStatus_Dif_AsErr = value;
            }
        }


        /// <summary>
        /// defines max deviation until compairing 'ViewPoints (X,Y,Z)' values is estimated as OK.
        /// [Default=0.5] New: 2.1112;27.08.2012
        /// </summary>
        [DisplayName("DR.'ViewPoints (X,Y,Z)' Max Dif Value"), Description("defines max deviation until compairing 'ViewPoints (X,Y,Z)' values is estimated as OK.\r\n[Default=0.5] New: 2.1112;27.08.2012;K.Berg"), Category(Cat04_DrawingData), PropertyOrder(10)]
        public double ViewPoints_DeviationMax
        {
            get
            {
                // Example with the default 0.5: a view point at X 100.2 against X 100.5 differs by
                // 0.3, within the tolerance; 100.2 against 100.8 differs by 0.6, beyond it.
                return this._ViewPoints_DeviationMax;
            }
            set
            {
                this._ViewPoints_DeviationMax = value;
            }
        }

        /// <summary>
        /// defines if ViewAnchor Point is to be compared.
        /// [Default=True] [if Value='True' Compare is executed] [if Value='False' Compare is --!! NOT !!-- executed]  New: 2.1162;15.11.2012
        /// </summary>
        [DisplayName("DR.ViewAnchor Point Condition:Do Compair"), Description("defines if ViewAnchor Point is to be compared.\r\n[Default=True] [if Value='True' Compare is executed] [if Value='False' Compare is --!! NOT !!-- executed]  New: 2.1162;15.11.2012;K.Berg"), Category(Cat04_DrawingData), PropertyOrder(31)]
        public bool ViewAnchorPoint_DoCompair
        {
            get
            {
                return this._ViewAnchorPoint_DoCompair;
            }
            set
            {
                this._ViewAnchorPoint_DoCompair = value;
            }
        }

        /// <summary>
        /// defines if ViewAnchorX.Y.Z values not listed in 'NXCBData.xml' are estimated as Error. [Default=True]
        /// #Doc: if Value 'True' List always as Error
        /// #Doc: if Value 'False' :use following conditions:
        ///        |-> if 'CB1 and CB2 ViewAnchorPoint not exist' --> Result:OK' 
        ///        |-> if 'CB1 or CB2 ViewAnchorPoint not exist' AND '(CB1 or CB2).ViewAnchorPoint=(0,0,0)' --> Result:OK]
        /// #Hint: This settings is needed because NX8 do not reports ViewAnchor-Points [New: 2.1111;27.08.2012]
        /// </summary>
        [DisplayName("DR.ViewAnchor Point NotListed Condition: "), Description("defines if ViewAnchorX.Y.Z values not listed in 'NXCBData.xml' are estimated as Error. [Default=True]\r\n#Doc: if Value 'True' List always as Error\r\n#Doc: if Value 'False' :use following conditions:\r\n       |-> if 'CB1 and CB2 ViewAnchorPoint not exist' --> Result:OK' \r\n       |-> if 'CB1 or CB2 ViewAnchorPoint not exist' AND '(CB1 or CB2).ViewAnchorPoint=(0,0,0)' --> Result:OK]\r\n#Hint: This settings is needed because NX8 do not reports ViewAnchor-Points [New: 2.1111;27.08.2012;K.Berg]"), Category(Cat04_DrawingData), PropertyOrder(32)]
        public bool ViewAnchorPointValuesNotListed_AsErr
        {
            get
            {
                return this._ViewAnchorPointValuesNotListed_AsErr;
            }
            set
            {
                this._ViewAnchorPointValuesNotListed_AsErr = value;
            }
        }

        /// <summary>
        /// defines if Drawing View PartName will be compared [Default=True]
        /// #Doc: if Value 'True' then View.ViewPartName is compared
        /// #Doc: if Value 'False' then View.ViewPartName is !NOT! compared
        /// #Hint: [#New: 3.1489;18.09.2019]
        /// </summary>
        [DisplayName("DR.View.ViewPartName check"), Description("defines if Drawing View PartName will be compared [Default=True]\r\n#Doc: if Value 'True' then View.ViewPartName is compared\r\n#Doc: if Value 'False' then View.ViewPartName is !NOT! compared\r\n#Hint: [#New: 3.1489;18.09.2019;K.Berg]"), Category(Cat04_DrawingData), PropertyOrder(33)]
        public bool ViewPartName_DoCompair
        {
            get
            {
                return this._ViewPartName_DoCompair;
            }
            set
            {
                this._ViewPartName_DoCompair = value;
            }
        }

        /// <summary>
        /// defines if ViewNotes diffs are estimated as Error.
        /// [Default=True] [if Value True:List as Error] [if Value False:List as OK] [New: 2.1111;27.08.2012]
        /// </summary>
        [DisplayName("DR.ViewNotes [Cond:Dif as ERROR]"), Description("defines if ViewNotes diffs are estimated as Error.\r\n[Default=True] [if Value True:List as Error] [if Value False:List as OK] [New: 2.1111;27.08.2012;K.Berg]"), Category(Cat04_DrawingData), PropertyOrder(40)]
        public bool ViewNotes_n_Dif_AsErr
        {
            get
            {
                return this._ViewNotes_n_Dif_AsErr;
            }
            set
            {
                this._ViewNotes_n_Dif_AsErr = value;
            }
        }

        /// <summary>
        /// defines if the patterns should be compared.
        /// [Default=True] [if Value='True' Compare will be executed] [if Value='False' Compare will --!! NOT !!-- be executed] #New: 3.1308;16.03.2017
        /// </summary>
        [DisplayName("DR.Pattern Condition:Do Compare"), Description("defines if the patterns should be compared.\r\n[Default=True] [if Value='True' Compare will be executed] [if Value='False' Compare will --!! NOT !!-- be executed] #New: 3.1308;16.03.2017;M.Lang"), Category(Cat04_DrawingData), PropertyOrder(41)]
        public bool Patterns_DoCompair
        {
            get
            {
                return this._Patterns_DoCompair;
            }
            set
            {
                this._Patterns_DoCompair = value;
            }
        }

        #endregion

        #region "'05 Entity Data [EN]'"
        /// <summary>
        /// defines if Entity data is to be compared [Default=true]
        /// If 'false' Entity data will !! NOT !! be compared
        /// </summary>
        [DisplayName("EN.Entity Data do compair [Cond:YES/NO]"), Description("defines if Entity data is to be compared [Default=true]\r\nIf 'false' Entity data will !! NOT !! be compared"), Category(Cat05_EntitisGeneral), PropertyOrder(9)]
        public bool Entity_DoCompare
        {
            get
            {
                return this._Entity_DoCompare;
            }
            set
            {
                this._Entity_DoCompare = value;
            }
        }

        /// <summary>
        /// defines Text mappings, if the text contains the string of 'Text 1' or 'Text 2' then it will be replaced with the string in 'Map Alias'
        /// </summary>
        [DisplayName("EN.Text Mappers"), Description("defines Text mappings, if the text contains the string of 'Text 1' or 'Text 2' then it will be replaced with the string in 'Map Alias'"), Category(Cat05_EntitisGeneral), PropertyOrder(10)]
        [Editor(typeof(AttributeMapper_Editor_cls), typeof(UITypeEditor))]
        public List<Mapper_cls> Entity_General_Text_Mapper
        {
            get
            {
                return this._Entity_General_Text_Mapper;
            }
            set
            {
                this._Entity_General_Text_Mapper = value;
            }
        }

        /// <summary>
        /// defines ViewDependent mappings, if the ViewDependent name contains the string of 'Text 1' or 'Text 2' then it will be replaced with the string in 'Map Alias'
        /// </summary>
        [DisplayName("EN.ViewDependent Mappers"), Description("defines ViewDependent mappings, if the ViewDependent name contains the string of 'Text 1' or 'Text 2' then it will be replaced with the string in 'Map Alias'"), Category(Cat05_EntitisGeneral), PropertyOrder(20)]
        [Editor(typeof(AttributeMapper_Editor_cls), typeof(UITypeEditor))]
        public List<Mapper_cls> Entity_General_ViewDependent_Mapper
        {
            get
            {
                return this._Entity_General_ViewDependent_Mapper;
            }
            set
            {
                this._Entity_General_ViewDependent_Mapper = value;
            }
        }
        #endregion

        #region "'06 EntitiesType25 (Drafting Text) [EN25]'"

        /// <summary>
        /// defines rule how to compare textvalues of Entity_Type25 textdata. (New: 2.1194;28.02.2013)
        /// - AsText....................: Compare Original Texts CheckBox Texts
        /// - RemoveLeadingTrailingZeros: Removes all leading and Traling Zeros from Text. #Example Text:'Tolerance: +-01.0200' -> is converted to:'Tolerance: +-1.02'
        /// </summary>
        [DisplayName("EN25.TXT.TextCompair Method"), Description("defines rule how to compare textvalues of Entity_Type25 textdata. (New: 2.1194;28.02.2013;K.Berg)\r\n- AsText....................: Compare Original Texts CheckBox Texts\r\n- RemoveLeadingTrailingZeros: Removes all leading and Traling Zeros from Text. #Example Text:'Tolerance: +-01.0200' -> is converted to:'Tolerance: +-1.02'\r\n"), Category(Cat06_EntitisType25), PropertyOrder(11)]
        public TextCompairMethod_enum Entity_Type25_TextCompairMethod
        {
            get
            {
                return this.Entity_Type25_TextCompairMethod_lp;
            }
            set
            {
                try
                {
                    this.Entity_Type25_TextCompairMethod_lp = value;
                }
                catch (Exception ex)
                {
                    this.Entity_Type25_TextCompairMethod_lp = this.Entity_Type25_TextCompairMethod_AssErrDefault_lp;
                }
            }
        }

        /// <summary>
        /// defines how to estimate: 'Diff Results' for Entity_Type25_TextCompairMethode. (New: 2.1194;28.02.2013)
        /// - DiffReport_as_WRN: Differences will be reported as Waring (default).
        /// - DiffReport_as_ERR: Differences will be reported as Error.
        /// - DiffReport_NO....: Differences will NOT be reported. Nothing will be written to the report file.
        /// </summary>
        [DisplayName("EN25.TXT.TextCompairMethod Remove Leading-,Trailing- 'Zeros'"), Description("defines how to estimate: 'Diff Results' for Entity_Type25_TextCompairMethode. (New: 2.1194;28.02.2013;K.Berg)\r\n - DiffReport_as_WRN: Differences will be reported as Waring (default).\r\n - DiffReport_as_ERR: Differences will be reported as Error.\r\n - DiffReport_NO....: Differences will NOT be reported. Nothing will be written to the report file."), Category(Cat06_EntitisType25), PropertyOrder(12)]
        public DiffEsimated_As_enum Entity_Type25_TextCompairMethod_RemoveLeadingTrailingZeros
        {
            get
            {
                return this.Entity_Type25_TextCompairMetode_RemoveLeadingTrailingZeros_lp;
            }
            set
            {
                try
                {
                    this.Entity_Type25_TextCompairMetode_RemoveLeadingTrailingZeros_lp = value;
                }
                catch (Exception ex)
                {
                    this.Entity_Type25_TextCompairMetode_RemoveLeadingTrailingZeros_lp = this.Entity_Type25_TextCompairMetode_RemoveLeadingTrailingZeros_Default_lp;
                }
            }
        }


        /// <summary>
        /// defines EntitisType25 SubTypes ignor list. (#New: 2.1195;10.03.2013)
        /// All listed EntitisType25 SubTypes  'Ent25.Subtype(#Number#)' will -!!NOT!!- be compared [Default=List is empty] [Example:6 = UF_draft_crosshatch_subtype]
        /// </summary>
        [DisplayName("EN25.TXT.SubTypes IgnorList"), Description("defines EntitisType25 SubTypes ignor list. (#New: 2.1195;10.03.2013;K.Berg)\r\nAll listed EntitisType25 SubTypes  'Ent25.Subtype(#Number#)' will -!!NOT!!- be compared [Default=List is empty] [Example:6 = UF_draft_crosshatch_subtype]"), Category(Cat06_EntitisType25), PropertyOrder(21)]
        public string[] EntitisType25_SubTypes_IgnorList
        {
            get
            {
                return this._EntitisType25_SubTypes_IgnorList;
            }
            set
            {
                this._EntitisType25_SubTypes_IgnorList = value;
            }
        }


        /// <summary>
        /// defines if 'Drafting.Text[s].Values' are both 'Empty or blanked' is to be checked
        /// [Default=False] [if True:Check] [if False:dont check] (#New:2.1210;22.01.2015)
        /// </summary>
        [DisplayName("EN25.TXT Check Text if there Value is 'empty or blanked'"), Description("defines if 'Drafting.Text[s].Values' are both 'Empty or blanked' is to be checked\r\n[Default=False] [if True:Check] [if False:dont check] (#New:2.1210;22.01.2015;K.Berg)"), Category(Cat06_EntitisType25), PropertyOrder(22)]
        public bool Entity_Type25_TextValueBlank_DoCheck
        {
            get
            {
                return this._Entity_Type25_TextValueBlank_DoCheck;
            }
            set
            {
                this._Entity_Type25_TextValueBlank_DoCheck = value;
            }
        }


        /// <summary>
        /// if active then for exampel &lt;WID137*0@SX_SEG_START_LETTER_ATTR&gt; will be removed from text
        /// [Default=False] [if True:Check them] [if False:dont remove] [#New: 3.1489;01.04.2019]
        /// </summary>
        [DisplayName("EN25.TXT Remove all references from text"), Description("if active then for exampel <WID137*0@SX_SEG_START_LETTER_ATTR> will be removed from text\r\n[Default=False] [if True:Check them] [if False:dont remove] [#New: 3.1489;01.04.2019;K.Berg]"), Category(Cat06_EntitisType25), PropertyOrder(23)]
        public bool Entity_Type25_TextReference_DoRemove
        {
            get
            {
                return this._Entity_Type25_TextReference_DoRemove;
            }
            set
            {
                this._Entity_Type25_TextReference_DoRemove = value;
            }
        }

        //#LUp: 12.12.2010; Diffs result status: Default Error
        /// <summary>
        /// defines if 'Drafting.Text[s].Values' differences are estimated as Error. [#LUp: 3.1489;02.04.2019]
        /// - DiffReport_as_WRN: Differences will be reported as Waring.
        /// - DiffReport_as_ERR: Differences will be reported as Error (default).
        /// - DiffReport_NO....: Differences will NOT be reported. Nothing will be written to the report file.
        /// </summary>
        [DisplayName("EN25.TXT.TextValueDif [Cond:Dif as ERR/WRN/NO]"), Description("defines if 'Drafting.Text[s].Values' differences are estimated as Error. [#LUp: 3.1489;02.04.2019;K.Berg]\r\n" + DiffEsimated_As_enum_Txt), Category(Cat06_EntitisType25), PropertyOrder(24)]
        public Nullable<DiffEsimated_As_enum> Entity_Type25_TextValueDiffEsimated_As
        {
            // Lazy derivation: while the backing field is null, the first read stores a value
            // computed from the legacy flag and returns it. Later reads return that stored value
            // even if the legacy flag changes. So when a file carries only the old element, it has
            // to be applied before anything reads this property, or the severity is derived from
            // the flag's default of false.
            get
            {
                if (!this.Entity_Type25_TextValueDiffEsimated_lp.HasValue)
                {
                    // The legacy flag picks the enum member by underlying value: true gives the
                    // member with value 0, false the member with value 1. The cast depends on the
                    // numbering of DiffEsimated_As_enum, so reordering that enum changes what old
                    // files mean.
                    this.Entity_Type25_TextValueDiffEsimated_lp = new Nullable<DiffEsimated_As_enum>((DiffEsimated_As_enum)(this.Entity_Type25_TextValueDif_AsErr_Old1 ? 0 : 1));
                }
                return this.Entity_Type25_TextValueDiffEsimated_lp;
            }
            set
            {
                this.Entity_Type25_TextValueDiffEsimated_lp = value;
            }
        }

        // depricated!/Old1: defines if 'Drafting.Text[s].Values' differences are estimated as Error. [Default=True] [if Value 'True' List as Error] [if Value 'False' List as Warning] (Info Updatet:[10.11.2011])
        [XmlElement(ElementName = "Entity_Type25_TextValueDif_AsErr")]
        public bool Entity_Type25_TextValueDif_AsErr_Old1
        {
            // The XmlElement attribute on this property keeps the element name
            // Entity_Type25_TextValueDif_AsErr, while the C# name carries the _Old1 suffix.
            // Renaming the property leaves the file format alone; changing ElementName does not.
            get
            {
                return this._Entity_Type25_TextValueDif_AsErr_Old1;
            }
            set
            {
                this._Entity_Type25_TextValueDif_AsErr_Old1 = value;
            }
        }

        /// <summary>
        /// defines if 'Dimentions.AssocEnt' differences are estimated as Error. [#LUp: 3.1489;02.04.2019]
        /// - DiffReport_as_WRN: Differences will be reported as Waring.
        /// - DiffReport_as_ERR: Differences will be reported as Error (default).
        /// - DiffReport_NO....: Differences will NOT be reported. Nothing will be written to the report file.
        /// </summary>
        [DisplayName("EN25.TXT AssocEnt [Cond:Dif as ERR/WRN/NO]"), Description("defines if 'Dimentions.AssocEnt' differences are estimated as Error. [#LUp: 3.1489;02.04.2019;K.Berg]\r\n" + DiffEsimated_As_enum_Txt), Category(Cat06_EntitisType25), PropertyOrder(25)]
        public DiffEsimated_As_enum Entity_Type25_AssocEnt_DiffEsimated_As
        {
            get
            {
                return this._Entity_Type25_AssocEnt_DiffEsimated_As;
            }
            set
            {
                this._Entity_Type25_AssocEnt_DiffEsimated_As = value;
            }
        }


        /// <summary>
        /// defines if AssociativesNum should be compared. [#New: 3.1489;01.04.2019]
        /// - DiffReport_as_WRN: Differences will be reported as Waring.
        /// - DiffReport_as_ERR: Differences will be reported as Error (default).
        /// - DiffReport_NO....: Differences will NOT be reported. Nothing will be written to the report file.
        /// </summary>
        [DisplayName("EN25.TXT AssociativesNum [Cond:Dif as ERR/WRN/NO]"), Description("defines if AssociativesNum should be compared. [#New: 3.1489;01.04.2019;K.Berg]\r\n" + DiffEsimated_As_enum_Txt), Category(Cat06_EntitisType25), PropertyOrder(26)]
        public DiffEsimated_As_enum Entity_Type25_AssociativesNum_DiffEsimated_As
        {
            get
            {
                return this._Entity_Type25_AssociativesNum_DiffEsimated_As;
            }
            set
            {
                this._Entity_Type25_AssociativesNum_DiffEsimated_As = value;
            }
        }


        /// <summary>
        /// EN25.TXT.Name shall be compared [if True:Check] [if False:NO check] [Default=True](#New: 3.1489;18.09.2019)
        /// </summary>
        [DisplayName("EN25.TXT.Name do check"), Description("EN25.TXT.Name shall be compared\r\n[if True:Check] [if False:NO check] [Default=True](#New: 3.1489;18.09.2019;K.Berg)"), Category(Cat06_EntitisType25), PropertyOrder(27)]
        public bool Entity_Type25_Name_DoCheck
        {
            get
            {
                return this._Entity_Type25_Name_DoCheck;
            }
            set
            {
                this._Entity_Type25_Name_DoCheck = value;
            }
        }

        #endregion

        #region "'07 EntitiesType26 (Drafting Dimension) [EN26]'"
        //#LUp: 12.12.2010; Diffs result status: Default Error
        /// <summary>
        /// defines if 'Dimension.Text[s].Values' differences are estimated as Error.
        /// [Default=True] [if True:List as Error] [if False:List as Warning] (Info Updatet:[10.11.2011])
        /// </summary>
        [DisplayName("EN26.DIM.TextValue [Cond:Dif as ERROR]"), Description("defines if 'Dimension.Text[s].Values' differences are estimated as Error.\r\n[Default=True] [if True:List as Error] [if False:List as Warning] (Info Updatet:[10.11.2011;K.Berg])"), Category(Cat07_EntitisType26), PropertyOrder(10)]
        public bool Entity_Type26_TextValueDif_AsErr
        {
            get
            {
                return this._Entity_Type26_TextValueDif_AsErr;
            }
            set
            {
                this._Entity_Type26_TextValueDif_AsErr = value;
            }
        }

        /// <summary>
        /// defines rule how to compare textvalues of Entity_Type26 textdata. (New: 2.1194;28.02.2013)
        /// - AsText....................: Compair Original Texts CheckBox Texts
        /// - RemoveLeadingTrailingZeros: Removes all leading and Traling Zeros from Text. #Example Text:'Tolerance: +-01.0200' -> is converted to:'Tolerance: +-1.02'
        /// </summary>
        [DisplayName("EN26.DIM.TextCompair Method"), Description("defines rule how to compare textvalues of Entity_Type26 textdata. (New: 2.1194;28.02.2013;K.Berg)\r\n- AsText....................: Compair Original Texts CheckBox Texts\r\n- RemoveLeadingTrailingZeros: Removes all leading and Traling Zeros from Text. #Example Text:'Tolerance: +-01.0200' -> is converted to:'Tolerance: +-1.02'\r\n"), Category(Cat07_EntitisType26), PropertyOrder(11)]
        public TextCompairMethod_enum Entity_Type26_TextCompairMethod
        {
            get
            {
                return this.Entity_Type26_TextCompairMethod_lp;
            }
            set
            {
                try
                {
                    this.Entity_Type26_TextCompairMethod_lp = value;
                }
                catch (Exception ex)
                {
                    this.Entity_Type26_TextCompairMethod_lp = this.Entity_Type26_TextCompairMethod_AssErrDefault_lp;
                }
            }
        }


        /// <summary>
        /// defines how to estimated: 'Diff Results' for Entity_Type26_TextCompairMethode. (New: 2.1194;28.02.2013)
        /// - DiffReport_as_WRN: Differences will be reported as Waring (default).
        /// - DiffReport_as_ERR: Differences will be reported as Error.
        /// - DiffReport_NO....: Differences will NOT be reported. Nothing will be written to the report file.
        /// </summary>
        [DisplayName("EN26.DIM.TextCompairMethod Remove Leading-,Trailing- 'Zeros'"), Description("defines how to estimated: 'Diff Results' for Entity_Type26_TextCompairMethode. (New: 2.1194;28.02.2013;K.Berg)\r\n - DiffReport_as_WRN: Differences will be reported as Waring (default).\r\n - DiffReport_as_ERR: Differences will be reported as Error.\r\n - DiffReport_NO....: Differences will NOT be reported. Nothing will be written to the report file."), Category(Cat07_EntitisType26), PropertyOrder(12)]
        public DiffEsimated_As_enum Entity_Type26_TextCompairMethod_RemoveLeadingTrailingZeros
        {
            get
            {
                return this.Entity_Type26_TextCompairMetode_RemoveLeadingTrailingZeros_lp;
            }
            set
            {
                try
                {
                    this.Entity_Type26_TextCompairMetode_RemoveLeadingTrailingZeros_lp = value;
                }
                catch (Exception ex)
                {
                    this.Entity_Type26_TextCompairMetode_RemoveLeadingTrailingZeros_lp = this.Entity_Type26_TextCompairMetode_RemoveLeadingTrailingZerosDefault_lp;
                }
            }
        }


        /// <summary>
        /// defines if 'Dimentions.AssocEnt' differences are estimated as Error.
        /// [Default=True] [if True:List as Error] [if False:List as Warning] (Info Updatet:[10.11.2011])
        /// </summary>
        [DisplayName("EN26.DIM.AssocEnt [Cond:Dif as ERR/WRN/NO]"), Description("defines if 'Dimentions.AssocEnt' differences are estimated as Error.\r\n[Default=True] [if True:List as Error] [if False:List as Warning] (Info Updatet:[10.11.2011;K.Berg])"), Category(Cat07_EntitisType26), PropertyOrder(13)]
        public Nullable<DiffEsimated_As_enum> Entity_Type26_AssocEnt_DiffEsimated_As
        {
            // Same lazy derivation as for the Type25 text severity: the first read while the field
            // is null fixes the value from Entity_Type26_AssocEnt_Dif_AsErr_Old1. True gives the
            // member with underlying value 0, false the one with value 1.
            get
            {
                if (!this.Entity_Type26_AssocEnt_DiffEsimated_As_lp.HasValue)
                {
                    this.Entity_Type26_AssocEnt_DiffEsimated_As_lp = new Nullable<DiffEsimated_As_enum>((DiffEsimated_As_enum)(this.Entity_Type26_AssocEnt_Dif_AsErr_Old1 ? 0 : 1));
                }
                return this.Entity_Type26_AssocEnt_DiffEsimated_As_lp;
            }
            set
            {
                this.Entity_Type26_AssocEnt_DiffEsimated_As_lp = value;
            }
        }

        // depricated!
        [XmlElement(ElementName = "Entity_Type26_AssocEnt_Dif_AsErr")]
        public bool Entity_Type26_AssocEnt_Dif_AsErr_Old1
        {
            // The element name is kept via XmlElement so older files can still supply the boolean
            // from which the nullable property above derives its value.
            get
            {
                return this._Entity_Type26_AssocEnt_Dif_AsErr_Old1;
            }
            set
            {
                this._Entity_Type26_AssocEnt_Dif_AsErr_Old1 = value;
            }
        }



        /// <summary>
        /// EN26.DIM.Name shall be compare [if True:Check] [if False:NO check] [Default=True](#New: 3.1489;18.09.2019)
        /// </summary>
        [DisplayName("EN26.DIM.Name do check"), Description("EN26.DIM.Name shall be compare\r\n[if True:Check] [if False:NO check] [Default=True](#New: 3.1489;18.09.2019;K.Berg)"), Category(Cat07_EntitisType26), PropertyOrder(14)]
        public bool Entity_Type26_Name_DoCheck
        {
            get
            {
                return this._Entity_Type26_Name_DoCheck;
            }
            set
            {
                this._Entity_Type26_Name_DoCheck = value;
            }
        }

        #endregion

        #region "'08 Drawing Compare [DC]'"

        /// <summary>
        /// defines the max deviation, until the drawing compare is estimated as a warning, default is 100 [New: 2.1196;22.05.2013]
        /// </summary>
        [DisplayName("DR.Compare PPM value Condition:"), Description("defines the max deviation, until the drawing compare is estimated as a warning, default is 100 [New: 2.1196;22.05.2013;M.Lang]"), Category(Cat08_DrawingCompare), PropertyOrder(10)]
        public int PPM_Deviation_AsWarning
        {
            get
            {
                return this._PPM_Deviation_AsWarning;
            }
            set
            {
                this._PPM_Deviation_AsWarning = value;
            }
        }

        #endregion

        #region "'09 Part Information [PI]'"
        //#LUp: 12.12.2010; Diffs result status: Default Error; New: 2.1188;21.01.2013
        /// <summary>
        /// defines if density = 0 is estimated as Error. [Default=True] [New:21.01.2013]
        /// #Doc: if Value True:List as Error
        /// #Doc: if Value False:List as Warning
        /// </summary>
        [DisplayName("PI.Density is 0 AsErr Condition:Dif as ERR"), Description("defines if density = 0 is estimated as Error. [Default=True] [New:21.01.2013]\r\n#Doc: if Value True:List as Error\r\n#Doc: if Value False:List as Warning"), Category(Cat09_PartInformation), PropertyOrder(50)]
        public bool Density_is_0_AsErr
        {
            get
            {
                return this._Density_is_0_AsErr;
            }
            set
            {
                this._Density_is_0_AsErr = value;
            }
        }

        #endregion

        #region "'10 BOM Information [BOM]'"
        /// <summary>
        /// defines the result rules for BOM line properties (#New: 3.1436;09.11.2017)
        /// set key of result rule = name BOM line property (BL-IName, BL-SqNr, BL-qty_val etc..), for that it is valid
        /// </summary>
        [DisplayName("BOM.Line properties result rules"), Description("defines the result rules for BOM line properties (#New: 3.1436;09.11.2017;M.Lang)\r\nset key of result rule = name BOM line property (BL-IName, BL-SqNr, BL-qty_val etc..), for that it is valid"), Category(Cat10_BOMInformation), PropertyOrder(8), Editor(typeof(JobmanagerResultClassManager.ResultClassification_Editor_cls), typeof(UITypeEditor))]
        public List<ResultClassiRule_cls> BOMLineProp_ResRules
        {
            // The grid edits these rules through ResultClassification_Editor_cls. Neither
            // ResetToDefaultValue nor CheckUpdateAndStandards fills this list, so it stays empty
            // unless a file or a caller supplies rules.
            get
            {
                return this.BOMLineProp_ResRules_lp;
            }
            set
            {
                this.BOMLineProp_ResRules_lp = value;
            }
        }

        /// <summary>
        /// Declared after the property but initialized before any constructor code runs, so the
        /// getter never returns null on a new object.
        /// </summary>
        private List<ResultClassiRule_cls> BOMLineProp_ResRules_lp = new List<ResultClassiRule_cls>();


        /// <summary>
        /// defines result classification rules for 'Occurence Notes' in BOM (#New: 3.1429;18.09.2017)
        /// set key of result rule = name of occurence note, for that it is valid
        /// </summary>
        [DisplayName("BOM.Occurence Notes Result Rules"), Description("defines result classification rules for 'Occurence Notes' in BOM (#New: 3.1429;18.09.2017;M.Lang)\r\nset key of result rule = name of occurence note, for that it is valid"), Category(Cat10_BOMInformation), PropertyOrder(10), Editor(typeof(JobmanagerResultClassManager.ResultClassification_Editor_cls), typeof(UITypeEditor))]
        public List<ResultClassiRule_cls> BOMOccurenceNotes_ResultClassiRules
        {
            get
            {
                return this.BOMOccurenceNotes_ResultClassiRules_lp;
            }
            set
            {
                this.BOMOccurenceNotes_ResultClassiRules_lp = value;
            }
        }

        /// <summary>
        /// Backing list for the occurrence-note rules. ResetToDefaultValue assigns it to itself, so
        /// it keeps whatever it holds.
        /// </summary>
        private List<ResultClassiRule_cls> BOMOccurenceNotes_ResultClassiRules_lp = new List<ResultClassiRule_cls>();


        /// <summary>
        /// defines a list of occurence notes, that will not be compared (#New: 3.1433;09.10.2017)
        /// * -> every occurence note will be compared
        /// </summary>
        [DisplayName("BOM.Occurence Notes ignor list"), Description("defines a list of occurence notes, that will not be compared (#New: 3.1433;09.10.2017;M.Lang)\r\n* -> every occurence note will be compared"), Category(Cat10_BOMInformation), PropertyOrder(11)]
        public string[] BOMOccurenceNotes_IgnorList
        {
            get
            {
                return this.BOMOccurenceNotes_IgnorList_lp;
            }
            set
            {
                this.BOMOccurenceNotes_IgnorList_lp = value;
            }
        }

        /// <summary>
        /// Empty by default, so no occurrence note is ignored. Per the description, '*' has a
        /// special meaning for this list.
        /// </summary>
        private string[] BOMOccurenceNotes_IgnorList_lp = new string[] {};


        /// <summary>
        /// Backing list for the transformation rules. It stays empty until CheckUpdateAndStandards
        /// puts in the defaults with key 'TM.transformation'.
        /// </summary>
        private List<ResultClassiRule_cls> TM_transforamtion_ResultClassiRules_lp = new List<ResultClassiRule_cls>();

        /// <summary>
        /// defines result classification rules for transformation deviation in the translation matrix (#New: 3.1433;16.10.2017)
        /// Default values:
        /// OK.....: 0 - 0,1^-14 
        /// WRN: 0,1^-14 - 0,3^-14 
        /// ERR.: 0,3^-14 - ... 
        /// </summary>
        [DisplayName("Trans.Matrix: transformation deviation absolute result rules"), Description("defines result classification rules for transformation deviation in the translation matrix (#New: 3.1433;16.10.2017;M.Lang)\r\nDefault values:\r\nOK.....: 0 - 0,1^-14 \r\nWRN: 0,1^-14 - 0,3^-14 \r\nERR.: 0,3^-14 - ... "), Category(Cat10_BOMInformation), PropertyOrder(12), Editor(typeof(JobmanagerResultClassManager.ResultClassification_Editor_cls), typeof(UITypeEditor))]
        public List<ResultClassiRule_cls> TM_transforamtion_ResultClassiRules
        {
            get
            {
                return this.TM_transforamtion_ResultClassiRules_lp;
            }
            set
            {
                this.TM_transforamtion_ResultClassiRules_lp = value;
            }
        }


        /// <summary>
        /// Backing list for the rotation rules; CheckUpdateAndStandards fills it with defaults
        /// keyed 'TM.rotation' when it is empty.
        /// </summary>
        private List<ResultClassiRule_cls> TM_rotation_ResultClassiRules_lp = new List<ResultClassiRule_cls>();

        /// <summary>
        /// defines result classification rules for rotation deviation in the translation matrix (#New: 3.1433;16.10.2017)
        /// Default values:
        /// OK.....: 0 - 0,1^-14 
        /// WRN: 0,1^-14 - 0,3^-14 
        /// ERR.: 0,3^-14 - ... 
        /// </summary>
        [DisplayName("Trans.Matrix: rotation deviation absolute result rules"), Description("defines result classification rules for rotation deviation in the translation matrix (#New: 3.1433;16.10.2017;M.Lang)\r\nDefault values:\r\nOK.....: 0 - 0,1^-14 \r\nWRN: 0,1^-14 - 0,3^-14 \r\nERR.: 0,3^-14 - ... "), Category(Cat10_BOMInformation), PropertyOrder(13), Editor(typeof(JobmanagerResultClassManager.ResultClassification_Editor_cls), typeof(UITypeEditor))]
        public List<ResultClassiRule_cls> TM_rotation_ResultClassiRules
        {
            get
            {
                return this.TM_rotation_ResultClassiRules_lp;
            }
            set
            {
                this.TM_rotation_ResultClassiRules_lp = value;
            }
        }
        #endregion

        #region "'90 Global TextSize'"
        /// <summary>
        /// defines max deviation until compairing 'Text.Origin' values is estimated as: 'OK'. [Default=0.5]
        /// </summary>
        [DisplayName("TXT.Text.Origin [Cond:DifMax OK]"), Description("defines max deviation until compairing 'Text.Origin' values is estimated as: 'OK'. [Default=0.5]"), Category(Cat90_Globals_TextSizeValues), PropertyOrder(11)]
        public double TextOrigin_DeviationMax
        {
            get
            {
                return this._TextOrigin_DeviationMax;
            }
            set
            {
                this._TextOrigin_DeviationMax = value;
            }
        }

        /// <summary>
        /// defines max deviation until compairing 'Textbox.Origin' values is estimated as: 'OK'. [Default=0.5]
        /// New: 2.1169;24.11.2012
        /// </summary>
        [DisplayName("TXT.Textbox.Origin [Cond:DifMax OK]"), Description("defines max deviation until compairing 'Textbox.Origin' values is estimated as: 'OK'. [Default=0.5]\r\nNew: 2.1169;24.11.2012;K.Berg"), Category(Cat90_Globals_TextSizeValues), PropertyOrder(12)]
        public double TextBoxOrigin_DeviationMax
        {
            get
            {
                return this._TextBoxOrigin_DeviationMax;
            }
            set
            {
                this._TextBoxOrigin_DeviationMax = value;
            }
        }


        /// <summary>
        /// defines if 'Text.SizeValue' (TextboxHeight,TextboxWidth) will be compared [Default=True]
        /// if set to false Text.SizeValue will not be compared.
        /// </summary>
        [DisplayName("TXT.TextboxHeight,TextboxWidth [Cond:YES/NO]"), Description("defines if 'Text.SizeValue' (TextboxHeight,TextboxWidth) will be compared [Default=True]\r\nif set to false Text.SizeValue will not be compared."), Category(Cat90_Globals_TextSizeValues), PropertyOrder(13)]
        public bool TextBoxSize_DoCompare
        {
            get
            {
                return this._TextBoxSize_DoCompare;
            }
            set
            {
                this._TextBoxSize_DoCompare = value;
            }
        }

        /// <summary>
        /// defines max deviation until compairing 'TextBox.Size' (TextboxHeight,TextboxWidth) values is estimated as: 'OK'. [Default=0.5]
        /// </summary>
        [DisplayName("TXT.TextBoxSize [Cond:DifMax OK]"), Description("defines max deviation until compairing 'TextBox.Size' (TextboxHeight,TextboxWidth) values is estimated as: 'OK'. [Default=0.5]"), Category(Cat90_Globals_TextSizeValues), PropertyOrder(14)]
        public double TextBoxSize_DeviationMax
        {
            get
            {
                // Example with the default 0.5: a text box 12.0 wide against 12.4 differs by 0.4,
                // within the tolerance; against 12.6 it differs by 0.6. The value is only compared
                // when TextBoxSize_DoCompare is true.
                return this._TextBoxSize_DeviationMax;
            }
            set
            {
                this._TextBoxSize_DeviationMax = value;
            }
        }

        /// <summary>
        /// defines max deviation until compairing 'Text.Size' values is estimated as: 'OK'. [Default=0.5]
        /// New: 2.1169;24.11.2012
        /// </summary>
        [DisplayName("TXT.TextSize [Cond:DifMax OK]"), Description("defines max deviation until compairing 'Text.Size' values is estimated as: 'OK'. [Default=0.5]\r\nNew: 2.1169;24.11.2012;K.Berg"), Category(Cat90_Globals_TextSizeValues), PropertyOrder(15)]
        public double TextTextSize_DeviationMax
        {
            get
            {
                return this._TextTextSize_DeviationMax;
            }
            set
            {
                this._TextTextSize_DeviationMax = value;
            }
        }


        /// <summary>
        /// defines max deviation until compairing 'Text.Angle' values is estimated as: 'OK'. [Default=0.5]
        /// New: 2.1169;24.11.2012
        /// </summary>
        [DisplayName("TXT.TextAngle [Cond:DifMax OK]"), Description("defines max deviation until compairing 'Text.Angle' values is estimated as: 'OK'. [Default=0.5]\r\nNew: 2.1169;24.11.2012;K.Berg"), Category(Cat90_Globals_TextSizeValues), PropertyOrder(16)]
        public double TextTextAngle_DeviationMax
        {
            get
            {
                return this._TextTextAngle_DeviationMax;
            }
            set
            {
                this._TextTextAngle_DeviationMax = value;
            }
        }
        #endregion

        #region "'91 Global Settings.'"
        /// <summary>
        /// defines if 'Debug Infos' is to add to CheckBox Compair-Report. (New:[2.1194;03.03.2013])
        /// [if True:add Debugs to CheckBox Compair-Report] [if False:NO Debugs in CheckBox Compair-Report] [Default=False]
        /// </summary>
        [DisplayName("Gloals.Debug Details To CheckBox CompareReport [Cond:YES/NO]"), Description("defines if 'Debug Infos' is to add to CheckBox Compair-Report. (New:[2.1194;03.03.2013;K.Berg])\r\n[if True:add Debugs to CheckBox Compair-Report] [if False:NO Debugs in CheckBox Compair-Report] [Default=False]"), Category(Cat91_Globals), PropertyOrder(21)]
        public bool DebugDetailsToCheckBoxCompairReport
        {
            get
            {
                return this._DebugDetailsToCheckBoxCompairReport;
            }
            set
            {
                this._DebugDetailsToCheckBoxCompairReport = value;
            }
        }
        /// <summary>
        /// defines if Perf Values are evalueted. (New:[2.1128;09.10.2012])
        /// [Default=False] [if value True:Do evaluate Perf.Data] [if value False:Do Not evaluate Perf.Data]
        /// </summary>
        [DisplayName("Gloals.Perf Values evalueted [Cond:YES/NO]"), Description("defines if Perf Values are evalueted. (New:[2.1128;09.10.2012;K.Berg])\r\n[Default=False] [if value True:Do evaluate Perf.Data] [if value False:Do Not evaluate Perf.Data]"), Category(Cat91_Globals), PropertyOrder(31)]
        public bool PerfDataEvaluate
        {
            get
            {
                return this._PerfDataEvaluate;
            }
            set
            {
                this._PerfDataEvaluate = value;
            }
        }
        #endregion

        #region "'95 DisabledByDefault'"
        /// <summary>
        /// defines max deviation until compairing 'ModelData.Layers.Layer.Objects_n' is estimated as a Ok.
        /// [Default Value=50] (New: 2.1128;09.10.2012)
        /// </summary>
        [DisplayName("MD.Layer.Objects(n)[Cond:DifMax OK]"), Description("defines max deviation until compairing 'ModelData.Layers.Layer.Objects_n' is estimated as a Ok.\r\n[Default Value=50] (New: 2.1128;09.10.2012;K.Berg)"), Category(Cat95_DisabledByDefault), PropertyOrder(11)]
        public int LayerObjects_n_DeviationMax
        {
            get
            {
                return this._LayerObjects_n_DeviationMax;
            }
            set
            {
                this._LayerObjects_n_DeviationMax = value;
            }
        }

        /// <summary>
        /// defines if 'ModelData.Layers.Layer.Objects_n' diffs are estimated as Error or as Warning
        /// [Default=False] [True:List as Error] [False:List as Warning] (New:12.Dez.2010/V2.709)
        /// </summary>
        [DisplayName("MD.Layer.Objects(n)[Cond:Dif as ERR/WRN]"), Description("defines if 'ModelData.Layers.Layer.Objects_n' diffs are estimated as Error or as Warning\r\n[Default=False] [True:List as Error] [False:List as Warning] (New:12.Dez.2010/V2.709)"), Category(Cat95_DisabledByDefault), PropertyOrder(12)]
        public bool LayerObjects_n_dif_AsErr
        {
            get
            {
                return this._LayerObjects_n_dif_AsErr;
            }
            set
            {
                this._LayerObjects_n_dif_AsErr = value;
            }
        }

        /// <summary>
        /// defines max deviation until compairing 'ModelData.Refsets.Refset.ObjectsWire_n' is estimated as a Ok.
        /// [Default Value=10] (New: 2.1128;09.10.2012)
        /// </summary>
        [DisplayName("MD.ObjectsWire(n)[Cond:DifMax OK]"), Description("defines max deviation until compairing 'ModelData.Refsets.Refset.ObjectsWire_n' is estimated as a Ok.\r\n[Default Value=10] (New: 2.1128;09.10.2012;K.Berg)"), Category(Cat95_DisabledByDefault), PropertyOrder(21)]
        public int ObjectsWire_n_DeviationMax
        {
            get
            {
                return this._ObjectsWire_n_DeviationMax;
            }
            set
            {
                this._ObjectsWire_n_DeviationMax = value;
            }
        }
        /// <summary>
        /// defines if 'ObjectsWire_n' diffs are estimated as Error [Default=False] [True:List as Error] [False:List as Warning] 
        /// </summary>
        [DisplayName("MD.ObjectsWire(n)[Cond:Dif as ERR/WRN]"), Description("defines if 'ObjectsWire_n' diffs are estimated as Error [Default=False] [True:List as Error] [False:List as Warning]"), Category(Cat95_DisabledByDefault), PropertyOrder(22)]
        public bool ObjectsWire_n_dif_AsErr
        {
            get
            {
                return this._ObjectsWire_n_dif_AsErr;
            }
            set
            {
                this._ObjectsWire_n_dif_AsErr = value;
            }
        }
        #endregion

        #region "'92 Extension.'"
        /// <summary>
        /// full path to CheckBox-Compare setting XML file (readonly)
        /// </summary>
        [DisplayName("CheckBox-Compare settings file"), Description("full path to CheckBox-Compare setting XML file (readonly)"), Category(Cat92_Extension), PropertyOrder(11), XmlIgnore]
        public string zzCBCompareSettingsFile_DPNE
        {
            // Getter only: XmlSerializer skips properties it cannot set, and XmlIgnore excludes
            // this one anyway, so the path never goes into the settings file and the grid shows it
            // read-only.
            get
            {
                return this.zzCBCompareSettingsFile_DPNE_lp;
            }
        }


        /// <summary>
        /// List of all CB Program definitions, which will be executed, if some image files are selected and the compare button is pressed (New: 2.1196;19.04.2013)
        /// Extention.: extention of the file, for that the program will be executed
        /// CmdProg...: full path to the program file
        /// CmdDefDir.: directory in which the program should be executed, you can set this directory in the options with #File_DP#
        /// CmdOptions: arguments for the program, the selected files you can set with: #File1_DPNE# #File2_DPNE# #File3_DPNE# ...
        /// </summary>
        [DisplayName("CheckBox Program definitions"), Description("List of all CB Program definitions, which will be executed, if some image files are selected and the compare button is pressed (New: 2.1196;19.04.2013;M.Lang)\r\nExtention.: extention of the file, for that the program will be executed\r\nCmdProg...: full path to the program file\r\nCmdDefDir.: directory in which the program should be executed, you can set this directory in the options with #File_DP#\r\nCmdOptions: arguments for the program, the selected files you can set with: #File1_DPNE# #File2_DPNE# #File3_DPNE# ..."), Category(Cat92_Extension), PropertyOrder(12)]
        public List<CBCmdProgDef_cls> CBCmdProgDefs
        {
            // ResetToDefaultValue replaces this with a new empty list, so definitions come only
            // from a loaded file or from callers after construction.
            get
            {
                return this._CBCmdProgDefs;
            }
            set
            {
                this._CBCmdProgDefs = value;
            }
        }

        /// <summary>
        /// No Browsable or Category attribute, so the grid lists it under its default category. It
        /// holds the record that CheckUpdateAndStandards checks and extends, and it is serialized
        /// with the settings.
        /// </summary>
        public JF_UpdateHis_cls UpdatedHis_Obj
        {
            get
            {
                return this._UpdatedHis_Obj;
            }
            set
            {
                this._UpdatedHis_Obj = value;
            }
        }

        /// <summary>
        /// Makes the object show as its settings file path wherever it is turned into text; that is
        /// an empty string until outside code sets zzCBCompareSettingsFile_DPNE_lp.
        /// </summary>
        public override string ToString()
        {
            return this.zzCBCompareSettingsFile_DPNE;
        }
        #endregion


        #region "init routines"
        /// <summary>
        /// creates MomentOfInertia_ResultClassiRulesDefault
        /// </summary>
        public List<ResultClassiRule_cls> MomentOfInertia_ResultClassiRulesDefault()
        {
            // Builds a new list on each call, so the caller owns the result and later edits reach
            // no other caller, unlike the shared defaults in ResetToDefaultValue. Three rules with
            // key MOfIn split the difference into bands: up to 0.05 OK, 0.05 to 0.1 WRN, above 0.1
            // ERR. Example: a difference of 0.07 falls in the WRN band. At 0.05 and 0.1 two bands
            // touch, and the code that evaluates the rules decides which applies.
            List<ResultClassiRule_cls> func_lp = new List<ResultClassiRule_cls>();
            func_lp.Clear();

            {
                // ConditionNumber_Min is null here, leaving the OK band without a lower bound,
                // while the volume and matrix factories start their OK band at 0. Tokens such as
                // #Num.Max# and #Value# are stored as written; this method does not replace them.
                ResultClassiRule_cls rule_lp = new ResultClassiRule_cls();
                rule_lp.Name = "OK";
                rule_lp.Key = "MOfIn";
                rule_lp.Description = "OK because Diff.Low:<=#Num.Max#";
                rule_lp.ConditionNumber_Min = null;
                rule_lp.ConditionNumber_MaxDoub = 0.05;
                rule_lp.ResultCode = "0";
                rule_lp.ResultHasWaring = false;
                rule_lp.ResultMsg = "OK";
                rule_lp.ResultMsgExtData = "OK because Diff.Low:[#Value#<=#Num.Max#]";
                rule_lp.ResultStatus = ResultStatus_enum.OK;

                func_lp.Add(rule_lp);
            }

            {
                // The WRN rule sets ResultHasWaring to true with ResultCode "0"; the OK rule has
                // the same code but no warning flag.
                ResultClassiRule_cls rule_lp = new ResultClassiRule_cls();
                rule_lp.Name = "WRN";
                rule_lp.Key = "MOfIn";
                rule_lp.Description = "WARNING because Diff.between:#Num.Min# <-> #Num.Max#";
                rule_lp.ConditionNumber_Min = 0.05;
                rule_lp.ConditionNumber_MaxDoub = 0.1;
                rule_lp.ResultCode = "0";
                rule_lp.ResultHasWaring = true;
                rule_lp.ResultMsg = "Diff:>#Num.Min#<#Num.Max#";
                rule_lp.ResultMsgExtData = "WARNING because Diff:[#Value#] between:[#Num.Min# - #Num.Max#]";
                rule_lp.ResultStatus = ResultStatus_enum.WRN;
                func_lp.Add(rule_lp);
            }

            {
                // The ERR rule leaves ConditionNumber_MaxDoub null, making its band open upward.
                // It also gives an empty ResultCode, unlike the "0" of the other two rules.
                ResultClassiRule_cls rule_lp = new ResultClassiRule_cls();
                rule_lp.Name = "ERR";
                rule_lp.Key = "MOfIn";
                rule_lp.Description = "ERROR because Diff.hight:>#Num.Min#";
                rule_lp.ConditionNumber_Min = 0.1;
                rule_lp.ConditionNumber_MaxDoub = null;
                rule_lp.ResultCode = "";
                rule_lp.ResultHasWaring = false;
                rule_lp.ResultMsg = "Diff:>#Num.Min#";
                rule_lp.ResultMsgExtData = "ERROR because Diff.high:[#Value#>#Num.Min#]";
                rule_lp.ResultStatus = ResultStatus_enum.ERR;
                func_lp.Add(rule_lp);
            }

            return func_lp;
        }


        /// <summary>
        /// creates CentreOfGrafity_ResultClassiRulesDefault
        /// </summary>
        public List<ResultClassiRule_cls> CentreOfGrafity_ResultClassiRulesDefault()
        {
            // Centre-of-gravity bands with key COfGrav: OK up to 0.0005, WRN from 0.0005 to 0.001,
            // ERR above 0.001. Example: a shift of 0.0008 is a warning and 0.002 an error. The
            // structure matches the moment-of-inertia factory, including the null lower bound of
            // the OK rule.
            List<ResultClassiRule_cls> func_lp = new List<ResultClassiRule_cls>();
            func_lp.Clear();

            {
                ResultClassiRule_cls rule_lp = new ResultClassiRule_cls();
                rule_lp.Name = "OK";
                rule_lp.Key = "COfGrav";
                rule_lp.Description = "OK because Diff.Low:<=#Num.Max#";
                rule_lp.ConditionNumber_Min = null;
                rule_lp.ConditionNumber_MaxDoub = 0.0005;
                rule_lp.ResultCode = "0";
                rule_lp.ResultHasWaring = false;
                rule_lp.ResultMsg = "OK";
                rule_lp.ResultMsgExtData = "OK because Diff.Low:[#Value#<=#Num.Max#]";
                rule_lp.ResultStatus = ResultStatus_enum.OK;

                func_lp.Add(rule_lp);
            }

            {
                ResultClassiRule_cls rule_lp = new ResultClassiRule_cls();
                rule_lp.Name = "WRN";
                rule_lp.Key = "COfGrav";
                rule_lp.Description = "WARNING because Diff.between:#Num.Min# <-> #Num.Max#";
                rule_lp.ConditionNumber_Min = 0.0005;
                rule_lp.ConditionNumber_MaxDoub = 0.001;
                rule_lp.ResultCode = "0";
                rule_lp.ResultHasWaring = true;
                rule_lp.ResultMsg = "Diff:>#Num.Min#<#Num.Max#";
                rule_lp.ResultMsgExtData = "WARNING because Diff:[#Value#%] between:[#Num.Min#% - #Num.Max#%]";
                rule_lp.ResultStatus = ResultStatus_enum.WRN;
                func_lp.Add(rule_lp);
            }

            {
                ResultClassiRule_cls rule_lp = new ResultClassiRule_cls();
                rule_lp.Name = "ERR";
                rule_lp.Key = "COfGrav";
                rule_lp.Description = "ERROR because Diff.hight:>#Num.Min#";
                rule_lp.ConditionNumber_Min = 0.001;
                rule_lp.ConditionNumber_MaxDoub = null;
                rule_lp.ResultCode = "";
                rule_lp.ResultHasWaring = false;
                rule_lp.ResultMsg = "Diff:>#Num.Min#";
                rule_lp.ResultMsgExtData = "ERROR because Diff.high:[#Value#>#Num.Min#]";
                rule_lp.ResultStatus = ResultStatus_enum.ERR;
                func_lp.Add(rule_lp);
            }

            return func_lp;
        }


        /// <summary>
        /// creates VolumeDeviation_ResultClassiRulesDefault
        /// </summary>
        public List<ResultClassiRule_cls> VolumeDeviation_ResultClassiRulesDefault()
        {
            // Absolute volume bands with key VolDev, in mm^3: OK from 0 to 0.001, WRN from 0.001
            // to 0.01, ERR above 0.01. Example: volumes of 1000.0000 and 1000.0050 mm^3 differ by
            // 0.005, which falls in the WRN band.
            List<ResultClassiRule_cls> func_lp = new List<ResultClassiRule_cls>();
            func_lp.Clear();

            {
                ResultClassiRule_cls rule_lp = new ResultClassiRule_cls();
                rule_lp.Name = "OK";
                rule_lp.Key = "VolDev";
                rule_lp.Description = "OK because Diff.between:#Num.Min# mm^3 <-> #Num.Max# mm^3";
                rule_lp.ConditionNumber_Min = 0.0;
                rule_lp.ConditionNumber_MaxDoub = 0.001;
                rule_lp.ResultCode = "0";
                rule_lp.ResultHasWaring = false;
                rule_lp.ResultMsg = "OK";
                rule_lp.ResultMsgExtData = "OK because Diff.between:[#Value# mm^3  <-> #Num.Min# mm^3 - #Num.Max# mm^3]";
                rule_lp.ResultStatus = ResultStatus_enum.OK;
                func_lp.Add(rule_lp);
            }

            {
                ResultClassiRule_cls rule_lp = new ResultClassiRule_cls();
                rule_lp.Name = "WRN";
                rule_lp.Key = "VolDev";
                rule_lp.Description = "WARNING because Diff.between:#Num.Min# mm^3 <-> #Num.Max# mm^3";
                rule_lp.ConditionNumber_Min = 0.001;
                rule_lp.ConditionNumber_MaxDoub = 0.01;
                rule_lp.ResultCode = "0";
                rule_lp.ResultHasWaring = true;
                rule_lp.ResultMsg = "Diff:>#Num.Min# mm^3 <#Num.Max# mm^3";
                rule_lp.ResultMsgExtData = "WARNING because Diff:[#Value# mm^3] between:[#Num.Min# mm^3 - #Num.Max#mm^3]";
                rule_lp.ResultStatus = ResultStatus_enum.WRN;
                func_lp.Add(rule_lp);
            }

            {
                ResultClassiRule_cls rule_lp = new ResultClassiRule_cls();
                rule_lp.Name = "ERR";
                rule_lp.Key = "VolDev";
                rule_lp.Description = "ERROR because Diff.hight:>#Num.Min# mm^3";
                rule_lp.ConditionNumber_Min = 0.01;
                rule_lp.ConditionNumber_MaxDoub = null;
                rule_lp.ResultCode = "";
                rule_lp.ResultHasWaring = false;
                rule_lp.ResultMsg = "Diff:>#Num.Min# mm^3";
                rule_lp.ResultMsgExtData = "ERROR because Diff.high:[#Value# mm^3 > #Num.Min# mm^3]";
                rule_lp.ResultStatus = ResultStatus_enum.ERR;
                func_lp.Add(rule_lp);
            }

            return func_lp;
        }


        /// <summary>
        /// creates VolumeDeviationPercentage_ResultClassiRulesDefault
        /// </summary>
        public List<ResultClassiRule_cls> VolumeDeviationPercentage_ResultClassiRulesDefault()
        {
            // Percentage bands with key VolDevPer, where the numbers are percent values, so 0.005
            // means 0.005 percent. Example: 1000 against 1000.1 mm^3 is a relative change of 0.01
            // percent. That is above the 0.005 OK limit and below the 0.05 ERR limit, hence WRN.
            List<ResultClassiRule_cls> func_lp = new List<ResultClassiRule_cls>();
            func_lp.Clear();

            {
                ResultClassiRule_cls rule_lp = new ResultClassiRule_cls();
                rule_lp.Name = "OK";
                rule_lp.Key = "VolDevPer";
                rule_lp.Description = "OK because Deviation between:#Num.Min#%-#Num.Max#%";
                rule_lp.ConditionNumber_Min = 0d;
                rule_lp.ConditionNumber_MaxDoub = 0.005;
                rule_lp.ResultCode = "0";
                rule_lp.ResultHasWaring = false;
                rule_lp.ResultMsg = "OK";
                rule_lp.ResultMsgExtData = "OK because Deviation between:[#Value#% > #Num.Min#% - #Num.Max#%]";
                rule_lp.ResultStatus = ResultStatus_enum.OK;
                func_lp.Add(rule_lp);
            }

            {
                ResultClassiRule_cls rule_lp = new ResultClassiRule_cls();
                rule_lp.Name = "WRN";
                rule_lp.Key = "VolDevPer";
                rule_lp.Description = "WARNING because Deviation between:#Num.Min#%-#Num.Max#%";
                rule_lp.ConditionNumber_Min = 0.005;
                rule_lp.ConditionNumber_MaxDoub = 0.05;
                rule_lp.ResultCode = "0";
                rule_lp.ResultHasWaring = true;
                rule_lp.ResultMsg = "Diff:>#Num.Min#%<#Num.Max#%";
                rule_lp.ResultMsgExtData = "WARNING because Diff:[#Value#%] between:[#Num.Min#% - #Num.Max#%]";
                rule_lp.ResultStatus = ResultStatus_enum.WRN;
                func_lp.Add(rule_lp);
            }

            {
                ResultClassiRule_cls rule_lp = new ResultClassiRule_cls();
                rule_lp.Name = "ERR";
                rule_lp.Key = "VolDevPer";
                rule_lp.Description = "ERROR because Deviation hight:>#Num.Min#%";
                rule_lp.ConditionNumber_Min = 0.05;
                rule_lp.ConditionNumber_MaxDoub = null;
                rule_lp.ResultCode = "";
                rule_lp.ResultHasWaring = false;
                rule_lp.ResultMsg = "Diff:>#Num.Min#%";
                rule_lp.ResultMsgExtData = "ERROR because Deviation high:[#Value#% > #Num.Min#%]";
                rule_lp.ResultStatus = ResultStatus_enum.ERR;
                func_lp.Add(rule_lp);
            }

            return func_lp;
        }


        /// <summary>
        /// creates TransMatrix_ResultClassiRulesDefault
        /// </summary>
        public List<ResultClassiRule_cls> TransMatrix_ResultClassiRulesDefault(string KeyName_p)
        {
            // One factory serves both matrix lists. KeyName_p becomes the Key of all three rules,
            // so callers choose which comparison the rules apply to. Bands: OK from 0 to 1e-15,
            // WRN from 1e-15 to 3e-15, ERR above 3e-15. Example: a deviation of 2e-15 is a
            // warning. ResultMsgExtData is left empty in all three rules.
            List<ResultClassiRule_cls> func_lp = new List<ResultClassiRule_cls>();
            func_lp.Clear();

            {
                ResultClassiRule_cls rule_lp = new ResultClassiRule_cls();
                rule_lp.Name = "OK";
                rule_lp.Key = KeyName_p;
                rule_lp.Description = "OK because Diff.between:#Num.Min# - #Num.Max#";
                rule_lp.ConditionNumber_Min = 0d;
                rule_lp.ConditionNumber_MaxDoub = 1e-15;
                rule_lp.ResultCode = "0";
                rule_lp.ResultHasWaring = false;
                rule_lp.ResultMsg = "diff. between: #Num.Min# - #Num.Max#";
                rule_lp.ResultMsgExtData = "";
                rule_lp.ResultStatus = ResultStatus_enum.OK;
                func_lp.Add(rule_lp);
            }

            {
                ResultClassiRule_cls rule_lp = new ResultClassiRule_cls();
                rule_lp.Name = "WRN";
                rule_lp.Key = KeyName_p;
                rule_lp.Description = "WARNING because Diff.between:#Num.Min# - #Num.Max#";
                rule_lp.ConditionNumber_Min = 1e-15;
                rule_lp.ConditionNumber_MaxDoub = 3e-15;
                rule_lp.ResultCode = "0";
                rule_lp.ResultHasWaring = true;
                rule_lp.ResultMsg = "diff. between: #Num.Min# - #Num.Max#";
                rule_lp.ResultMsgExtData = "";
                rule_lp.ResultStatus = ResultStatus_enum.WRN;
                func_lp.Add(rule_lp);
            }


            {
                ResultClassiRule_cls rule_lp = new ResultClassiRule_cls();
                rule_lp.Name = "ERR";
                rule_lp.Key = KeyName_p;
                rule_lp.Description = "ERROR because Diff.hight:>#Num.Min# ";
                rule_lp.ConditionNumber_Min = 3e-15;
                rule_lp.ConditionNumber_MaxDoub = null;
                rule_lp.ResultCode = "";
                rule_lp.ResultHasWaring = false;
                rule_lp.ResultMsg = "diff. bigger: #Num.Min#";
                rule_lp.ResultMsgExtData = "";
                rule_lp.ResultStatus = ResultStatus_enum.ERR;
                func_lp.Add(rule_lp);
            }

            return func_lp;
        }
        #endregion
    }
}
