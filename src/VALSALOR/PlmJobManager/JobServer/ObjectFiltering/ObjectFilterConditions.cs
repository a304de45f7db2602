/*
 * Holds the filter settings used to select objects. Each value sits in the base class's storage
 * through GetValue and SetValue rather than in a field of this class. Attributes on each property
 * mark a default value, a short label or exclusion for text rendering, and exclusion from or
 * coupling to a reset. These attributes are only metadata, so whatever reads them elsewhere gives
 * them effect. Several free-text setters rewrite line endings before storing. The rank getter can
 * reorder its pair, GetClone copies the whole object through an XML round trip, and the nested
 * RangeFromTo_cls holds optional from/to integers for the range filters.
 */
using VALSALOR.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.VisualBasic;
using VALSALOR.PlmJobManager.JobServer.ObjectFiltering;


namespace VALSALOR.PlmJobManager.JobServer.ObjectFiltering
{
    /// <summary>
    /// No property here has a backing field: every getter reads through GetValue and every setter
    /// writes through SetValue(value, false), so storage, defaults and change notification all
    /// depend on PropertyChangedNotifyingBase. A new property should follow the same pattern so
    /// that it is stored the same way.
    /// </summary>
    public class ObjectFilterConditions : PropertyChangedNotifyingBase
    {

        /// <summary>
        /// Does no setup of its own, so every property starts as whatever the base class's storage
        /// returns before anything is set. The attribute defaults below do not assign anything by
        /// themselves.
        /// </summary>
        public ObjectFilterConditions()
        {

        }

        /// <summary>
        /// The type is nullable, so null is a possible value alongside the declared default of 100.
        /// Nothing in this class limits the range.
        /// </summary>
        [DefaultValue(100)]
        [ToStringSettings(Exclude = true)]
        public int? SelectTopN
        {
            get {
                return GetValue<int?>();
            }
            set {
                SetValue(value, false);
            }
        }

        /// <summary>
        /// Uses the untyped GetValue() overload, like the other string properties that read with no
        /// type argument. It is left out of both the text rendering and the reset.
        /// </summary>
        [ToStringSettings(Exclude = true)]
        [ExcludeFromResetToDefaultValue]
        public string ProcessStateColumn
        {
            get
            {
                return GetValue();
            }
            set
            {
                SetValue(value, false);
            }
        }

        [ToStringSettings("PS", false, false)]
        public string ProcessState
        {
            get {
                return GetValue<string>();
            }
            set {
                SetValue(value, false);
            }
        }

        /// <summary>
        /// Only assigning a whole list goes through SetValue. Adding or removing Guids on the list
        /// a getter returns changes the list object in place and never reaches the setter.
        /// </summary>
        [ToStringSettings(Exclude = true)]
        [ExcludeFromResetToDefaultValue]
        public List<Guid> ObjectGroupIds
        {
            get {
                return GetValue<List<Guid>>();
            }
            set {
                SetValue(value, false);
            }
        }

        /// <summary>
        /// The default is given as the integer 0 rather than as an ObjectClass_enum member, so the
        /// attribute carries an Int32 value. Anything reading it must convert it to the enum.
        /// </summary>
        [DefaultValue(0)]
        [ToStringSettings(Exclude = true)]
        [ExcludeFromResetToDefaultValue]
        public ObjectClass_enum ObjectClass
        {
            get {
                return GetValue<ObjectClass_enum>();
            }
            set {
                SetValue(value, false);
            }
        }

        [ToStringSettings("O.Types", false, false)]
        public string ObjectTypes
        {
            get {
                return GetValue<string>();
            }
            set {
                SetValue(value, false);
            }
        }

        /// <summary>
        /// Multi-line text. The setter brings every line break to the CR LF form before storing.
        /// </summary>
        [ExcludeFromResetToDefaultValue]
        [ToStringSettings("O.Sel", false, false)]
        public string ObjectSelection
        {
            get
            {
                return GetValue();
            }
            set
            {
                // Null and empty input skip the rewrite and are stored as they are.
                if (!string.IsNullOrEmpty(value))
                {
                    // Carriage returns are removed before the line feeds are expanded. Otherwise
                    // an existing CR LF would become CR CR LF. For example, "a\r\nb" becomes
                    // "a\nb" and then "a\r\nb", and "a\nb" also ends as "a\r\nb". A lone CR, as in
                    // "a\rb", simply disappears and leaves "ab".
                    value = Strings.Replace(value, "\r", "");
                    value = Strings.Replace(value, "\n", "\r\n");
                }
                SetValue(value, false);
            }
        }

        [ExcludeFromResetToDefaultValue]
        [ToStringSettings(Exclude = true)]
        public string ObjectSelectionList
        {
            get
            {
                return GetValue();
            }
            set
            {
                // Same line-ending rewrite as ObjectSelection, with the same result for a lone CR.
                if (!string.IsNullOrEmpty(value))
                {
                    value = Strings.Replace(value, "\r", "");
                    value = Strings.Replace(value, "\n", "\r\n");
                }
                SetValue(value, false);
            }
        }

        /// <summary>
        /// Unlike the neighbouring selection properties, this setter stores the value unchanged,
        /// with no line-ending rewrite.
        /// </summary>
        [ExcludeFromResetToDefaultValue]
        [ToStringSettings(Exclude = true)]
        public string ObjectSelectionFile
        {
            get
            {
                return GetValue();
            }
            set
            {
                SetValue(value, false);
            }
        }


        /// <summary>
        /// Same line-ending rewrite as ObjectSelection, applied before storing.
        /// </summary>
        [ExcludeFromResetToDefaultValue]
        [ToStringSettings("O.Name", false, false)]
        public string ObjectName
        {
            get
            {
                return GetValue();
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    value = Strings.Replace(value, "\r", "");
                    value = Strings.Replace(value, "\n", "\r\n");
                }
                SetValue(value, false);
            }
        }


        /// <summary>
        /// Same line-ending rewrite; the stored text always uses CR LF between lines.
        /// </summary>
        [ExcludeFromResetToDefaultValue]
        [ToStringSettings("O.FS_NE", false, false)]
        public string ObjectFs_NE
        {
            get
            {
                return GetValue();
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    value = Strings.Replace(value, "\r", "");
                    value = Strings.Replace(value, "\n", "\r\n");
                }
                SetValue(value, false);
            }
        }

        /// <summary>
        /// The property has the same name as its enum type. C# resolves UgMasterType.All in the
        /// attribute to the enum member, and inside this class the bare name can mean either the
        /// type or the property depending on context.
        /// </summary>
        [DefaultValue(UgMasterType.All)]
        [ToStringSettings("", false, false)]
        public UgMasterType UgMasterType
        {
            get {
                return GetValue<UgMasterType>();
            }
            set {
                SetValue(value, false);
            }
        }

        /// <summary>
        /// By default all results (OK, WRN and ERR) are included. The flags combine with a
        /// bitwise OR, so each result kind can be switched on or off on its own.
        /// </summary>
        [DefaultValue(ProcessResultFilter.ALL)]
        [ToStringSettings("P.Res", false, false)]
        public ProcessResultFilter ProcessResults_Status
        {
            get {
                return GetValue<ProcessResultFilter>();
            }
            set {
                SetValue(value, false);
            }
        }


        /// <summary>
        /// A separate bool stored next to ProcessResults_Status. Nothing in this class keeps the
        /// two consistent with each other.
        /// </summary>
        [ToStringSettings("P.WRNOnly", false, false)]
        public bool ProcessResults_WarningsOnly
        {
            get {
                return GetValue<bool>();
            }
            set {
                SetValue(value, false);
            }
        }


        /// <summary>
        /// Declared default is true, unlike the other bool properties, which carry no DefaultValue
        /// attribute.
        /// </summary>
        [DefaultValue(true)]
        [ToStringSettings("P.LastRes", false, false)]
        public bool ProcessResults_LastResultOnly
        {
            get {
                return GetValue<bool>();
            }
            set {
                SetValue(value, false);
            }
        }

        /// <summary>
        /// The attribute gives a label and also sets Exclude = true. The property is left out of
        /// the reset even though it declares the default "*".
        /// </summary>
        [ExcludeFromResetToDefaultValue]
        [DefaultValue("*")]
        [ToStringSettings("FromSite", false, false, Exclude = true)]
        public string Sites_FromSite
        {
            get
            {
                return GetValue();
            }
            set
            {
                SetValue(value, false);
            }
        }


        /// <summary>
        /// ResetAlso names Sites_MultiSiteSelection as a string. The compiler does not check it, so
        /// renaming that property without updating this text breaks the coupling silently.
        /// </summary>
        [ResetAlso("Sites_MultiSiteSelection")]
        [DefaultValue("*")]
        [ToStringSettings("OwnSite", false, false)]
        public string Sites_OwningSite
        {
            get
            {
                return GetValue();
            }
            set
            {
                SetValue(value, false);
            }
        }


        /// <summary>
        /// Declared default is SR_Obj. Sites_OwningSite's ResetAlso attribute names this property,
        /// which couples it to that property's reset.
        /// </summary>
        [DefaultValue(SelObjectsBy_MultiSObj_enum.SR_Obj)]
        [ToStringSettings("MultiSite", false, false)]
        public SelObjectsBy_MultiSObj_enum Sites_MultiSiteSelection
        {
            get {
                return GetValue<SelObjectsBy_MultiSObj_enum>();
            }
            set {
                SetValue(value, false);
            }
        }

        /// <summary>
        /// The ObjectData_* string filters are stored exactly as given. Unlike the process and name
        /// text fields, they get no line-ending rewrite.
        /// </summary>
        [ToStringSettings("O.Desc", false, false)]
        public string ObjectData_NameOrDescription
        {
            get
            {
                return GetValue();
            }
            set
            {
                SetValue(value, false);
            }
        }


        [ToStringSettings("O.RelState", false, false)]
        public string ObjectData_ReleaseState
        {
            get
            {
                return GetValue();
            }
            set
            {
                SetValue(value, false);
            }
        }


        [ToStringSettings("O.IrType", false, false)]
        public string ObjectData_IrType
        {
            get
            {
                return GetValue();
            }
            set
            {
                SetValue(value, false);
            }
        }


        [ToStringSettings("O.Vol", false, false)]
        public string ObjectData_Volume
        {
            get
            {
                return GetValue();
            }
            set
            {
                SetValue(value, false);
            }
        }


        [ToStringSettings("O.Save.Vers", false, false)]
        public string ObjectData_SaveVersion
        {
            get
            {
                return GetValue();
            }
            set
            {
                SetValue(value, false);
            }
        }


        [ToStringSettings("O.MultiCadAP", false, false)]
        public string ObjectMultiCadAP
        {
            get
            {
                return GetValue();
            }
            set
            {
                SetValue(value, false);
            }
        }


        [ToStringSettings("O.Puid", false, false)]
        public string ObjectData_Puid
        {
            get
            {
                return GetValue();
            }
            set
            {
                SetValue(value, false);
            }
        }


        [ToStringSettings("O.Ir.Puid", false, false)]
        public string ObjectData_IrPuid
        {
            get
            {
                return GetValue();
            }
            set
            {
                SetValue(value, false);
            }
        }


        /// <summary>
        /// Nullable bool, so there are three states: null, true and false. Any reader must handle
        /// null as a case of its own.
        /// </summary>
        [ToStringSettings("O.RevRule.Latest", false, false)]
        public bool? ObjectData_RevRuleLatest
        {
            get {
                return GetValue<bool?>();
            }
            set {
                SetValue(value, false);
            }
        }

        /// <summary>
        /// Reading or setting this property never reorders anything. Only a read of
        /// ObjectData_RevRuleRank2To swaps the pair, so this value can be out of order until that
        /// getter runs.
        /// </summary>
        [ToStringSettings("O.RevRule.Rank from:0..-n", false, false)]
        public int? ObjectData_RevRuleRank1From
        {
            get {
                return GetValue<int?>();
            }
            set {
                SetValue(value, false);
            }
        }

        /// <summary>
        /// The getter has side effects: it may write both rank properties before returning.
        /// </summary>
        [ToStringSettings("O.RevRule.Rank to:-n..0", false, false)]
        public int? ObjectData_RevRuleRank2To
        {
            get {
                // The swap happens only when both values are present and From is strictly less
                // than To. With From = -3 and To = -1 the pair swaps, so To becomes -3 and From
                // becomes -1. Equal values, or a null on either side, leave both untouched.
                if ((ObjectData_RevRuleRank1From is object) && (GetValue<int?>() is object) && (ObjectData_RevRuleRank1From < GetValue<int?>()))
                {
                    // Both values are copied first, because the next two assignments overwrite the
                    // stored values and the second assignment must not read the value the first
                    // one just changed.
                    var tmpValue = ObjectData_RevRuleRank1From.Value;
                    var tmpValue2 = GetValue<int?>().Value;
                    // These go through the normal setters and SetValue, exactly as an outside
                    // assignment would. After this, From is greater than or equal to To.
                    ObjectData_RevRuleRank2To = tmpValue;
                    ObjectData_RevRuleRank1From = tmpValue2;
                }
                // Read again so that the caller sees the value just written, not the one captured
                // before the swap.
                return GetValue<int?>();
            }
            set {
                SetValue(value, false);
            }
        }

        /// <summary>
        /// Only assigning a new RangeFromTo_cls goes through SetValue. Changing Range1From or
        /// Range2To on the returned instance runs the nested class's plain setters and never
        /// reaches this property's setter.
        /// </summary>
        [ToStringSettings("O.Ds.Ver", false, false)]
        public RangeFromTo_cls ObjectDs_Ver
        {
            get {
                return GetValue<RangeFromTo_cls>();
            }
            set {
                SetValue(value, false);
            }
        }

        /// <summary>
        /// Same pattern as ObjectDs_Ver. The range object is stored whole, and its bounds are not
        /// checked or reordered here.
        /// </summary>
        [ToStringSettings("O.Ds.KeepLim", false, false)]
        public RangeFromTo_cls ObjectDs_VerKeepLimt
        {
            get {
                return GetValue<RangeFromTo_cls>();
            }
            set {
                SetValue(value, false);
            }
        }

        [ToStringSettings("O.Ds.Ver(n)", false, false)]
        public RangeFromTo_cls ObjectDs_VersN
        {
            get {
                return GetValue<RangeFromTo_cls>();
            }
            set {
                SetValue(value, false);
            }
        }

        /// <summary>
        /// The ObjectOwning_* filters are plain strings stored unchanged, with no line-ending
        /// rewrite.
        /// </summary>
        [ToStringSettings("Own.LastModUser", false, false)]
        public string ObjectOwning_LastModUser
        {
            get
            {
                return GetValue();
            }
            set
            {
                SetValue(value, false);
            }
        }


        [ToStringSettings("Own.User", false, false)]
        public string ObjectOwning_OwningUser
        {
            get
            {
                return GetValue();
            }
            set
            {
                SetValue(value, false);
            }
        }


        [ToStringSettings("Own.Group", false, false)]
        public string ObjectOwning_OwningGroup
        {
            get
            {
                return GetValue();
            }
            set
            {
                SetValue(value, false);
            }
        }


        [ToStringSettings("Own.PrjIds", false, false)]
        public string ObjectOwning_PrjIds
        {
            get
            {
                return GetValue();
            }
            set
            {
                SetValue(value, false);
            }
        }


        [ToStringSettings("Own.PFM", false, false)]
        public string ObjectOwning_PartFamilyMember
        {
            get
            {
                return GetValue();
            }
            set
            {
                SetValue(value, false);
            }
        }


        /// <summary>
        /// Each date comes with a matching ...Enabled bool. The date values are excluded from the
        /// reset and the Enabled flags are not, so a reset can clear a flag while keeping its date.
        /// </summary>
        [ExcludeFromResetToDefaultValue]
        [ToStringSettings(Exclude = true)]
        public DateTime ProcessedDate_Before
        {
            get {
                return GetValue<DateTime>();
            }
            set {
                SetValue(value, false);
            }
        }


        /// <summary>
        /// Companion flag for ProcessedDate_Before. No code here links the flag to the date value.
        /// </summary>
        [ToStringSettings(Exclude = true)]
        public bool ProcessedDate_BeforeEnabled
        {
            get {
                return GetValue<bool>();
            }
            set {
                SetValue(value, false);
            }
        }

        [ExcludeFromResetToDefaultValue]
        [ToStringSettings(Exclude = true)]
        public DateTime ProcessedDate_After
        {
            get {
                return GetValue<DateTime>();
            }
            set {
                SetValue(value, false);
            }
        }

        [ToStringSettings(Exclude = true)]
        public bool ProcessedDate_AfterEnabled
        {
            get {
                return GetValue<bool>();
            }
            set {
                SetValue(value, false);
            }
        }

        [ExcludeFromResetToDefaultValue]
        [ToStringSettings(Exclude = true)]
        public DateTime ModifiedDate_Before
        {
            get {
                return GetValue<DateTime>();
            }
            set {
                SetValue(value, false);
            }
        }


        [ToStringSettings(Exclude = true)]
        public bool ModifiedDate_BeforeEnabled
        {
            get {
                return GetValue<bool>();
            }
            set {
                SetValue(value, false);
            }
        }

        [ExcludeFromResetToDefaultValue]
        [ToStringSettings(Exclude = true)]
        public DateTime ModifiedDate_After
        {
            get {
                return GetValue<DateTime>();
            }
            set {
                SetValue(value, false);
            }
        }

        [ToStringSettings(Exclude = true)]
        public bool ModifiedDate_AfterEnabled
        {
            get {
                return GetValue<bool>();
            }
            set {
                SetValue(value, false);
            }
        }

        [ExcludeFromResetToDefaultValue]
        [ToStringSettings(Exclude = true)]
        public DateTime CreatedDate_Before
        {
            get {
                return GetValue<DateTime>();
            }
            set {
                SetValue(value, false);
            }
        }


        [ToStringSettings(Exclude = true)]
        public bool CreatedDate_BeforeEnabled
        {
            get {
                return GetValue<bool>();
            }
            set {
                SetValue(value, false);
            }
        }

        [ExcludeFromResetToDefaultValue]
        [ToStringSettings(Exclude = true)]
        public DateTime CreatedDate_After
        {
            get {
                return GetValue<DateTime>();
            }
            set {
                SetValue(value, false);
            }
        }

        [ToStringSettings(Exclude = true)]
        public bool CreatedDate_AfterEnabled
        {
            get {
                return GetValue<bool>();
            }
            set {
                SetValue(value, false);
            }
        }

        [ExcludeFromResetToDefaultValue]
        [ToStringSettings(Exclude = true)]
        public DateTime ExportedDate_Before
        {
            get {
                return GetValue<DateTime>();
            }
            set {
                SetValue(value, false);
            }
        }


        [ToStringSettings(Exclude = true)]
        public bool ExportedDate_BeforeEnabled
        {
            get {
                return GetValue<bool>();
            }
            set {
                SetValue(value, false);
            }
        }

        [ExcludeFromResetToDefaultValue]
        [ToStringSettings(Exclude = true)]
        public DateTime ExportedDate_After
        {
            get {
                return GetValue<DateTime>();
            }
            set {
                SetValue(value, false);
            }
        }

        [ToStringSettings(Exclude = true)]
        public bool ExportedDate_AfterEnabled
        {
            get {
                return GetValue<bool>();
            }
            set {
                SetValue(value, false);
            }
        }


        /// <summary>
        /// Unlike the rank pair, nothing here reorders or checks Min against Max. Either side may
        /// be null, and a Min above Max is stored as it is.
        /// </summary>
        [ToStringSettings("Cyretix.LvlN.Min", false, false)]
        public int? Assembly_LevelCountMin
        {
            get {
                return GetValue<int?>();
            }
            set {
                SetValue(value, false);
            }
        }

        [ToStringSettings("Cyretix.LvlN.Max", false, false)]
        public int? Assembly_LevelCountMax
        {
            get {
                return GetValue<int?>();
            }
            set {
                SetValue(value, false);
            }
        }

        [ToStringSettings("Cyretix.CompN.Min", false, false)]
        public int? Assembly_ComponentCountMin
        {
            get {
                return GetValue<int?>();
            }
            set {
                SetValue(value, false);
            }
        }

        [ToStringSettings("Cyretix.CompN.Max", false, false)]
        public int? Assembly_ComponentCountMax
        {
            get {
                return GetValue<int?>();
            }
            set {
                SetValue(value, false);
            }
        }

        /// <summary>
        /// Nullable bool with three states, null, true or false, like ObjectData_RevRuleLatest.
        /// </summary>
        [ToStringSettings("Cyretix.Presice", false, false)]
        public bool? Assembly_PresiceImPresiceAll
        {
            get {
                return GetValue<bool?>();
            }
            set {
                SetValue(value, false);
            }
        }

        /// <summary>
        /// Plain string stored unchanged, with no line-ending rewrite.
        /// </summary>
        [ToStringSettings("Exp.ToSites", false, false)]
        public string Exported_ToSites
        {
            get {
                return GetValue<string>();
            }
            set {
                SetValue(value, false);
            }
        }

        [ToStringSettings("Exp.ModAfterLastExport", false, false)]
        public bool Exported_ModifiedAfterLastExportOrNorExported
        {
            get {
                return GetValue<bool>();
            }
            set {
                SetValue(value, false);
            }
        }

        /// <summary>
        /// The ProcessPacketName, ProcessOnComputer and ProcessResult* text setters all apply the
        /// same CR removal followed by LF-to-CR LF expansion as ObjectSelection.
        /// </summary>
        [ToStringSettings("P.PacketName", false, false)]
        public string ProcessPacketName
        {
            get
            {
                return GetValue();
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    value = Strings.Replace(value, "\r", "");
                    value = Strings.Replace(value, "\n", "\r\n");
                }
                SetValue(value, false);
            }
        }

        [ToStringSettings("P.OnComputer", false, false)]
        public string ProcessOnComputer
        {
            get
            {
                return GetValue();
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    value = Strings.Replace(value, "\r", "");
                    value = Strings.Replace(value, "\n", "\r\n");
                }
                SetValue(value, false);
            }
        }

        /// <summary>
        /// Same rewrite; for example "E1\nE2" is stored as "E1\r\nE2".
        /// </summary>
        [ToStringSettings("P.ResCode", false, false)]
        public string ProcessResultCode
        {
            get
            {
                return GetValue();
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    value = Strings.Replace(value, "\r", "");
                    value = Strings.Replace(value, "\n", "\r\n");
                }
                SetValue(value, false);
            }
        }

        [ToStringSettings("P.ResMsg", false, false)]
        public string ProcessResultMsg
        {
            get
            {
                return GetValue();
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    value = Strings.Replace(value, "\r", "");
                    value = Strings.Replace(value, "\n", "\r\n");
                }
                SetValue(value, false);
            }
        }

        [ToStringSettings("P.ResMsg.Ext", false, false)]
        public string ProcessResultExtendedData
        {
            get
            {
                return GetValue();
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    value = Strings.Replace(value, "\r", "");
                    value = Strings.Replace(value, "\n", "\r\n");
                }
                SetValue(value, false);
            }
        }

        /// <summary>
        /// The Extra_* flags are plain bools with no declared default, so they start as whatever
        /// the base storage returns.
        /// </summary>
        [ToStringSettings("X.WithErr", false, false)]
        public bool Extra_ImportObjectErrNotNull
        {
            get {
                return GetValue<bool>();
            }
            set {
                SetValue(value, false);
            }
        }

        [ToStringSettings("X.WithFsHits", false, false)]
        public bool Extra_ObjectsWithFsHitCounts
        {
            get {
                return GetValue<bool>();
            }
            set {
                SetValue(value, false);
            }
        }

        [ToStringSettings("X.SelViaSyncTrigger", false, false)]
        public bool Extra_ObjectSyncTrigger
        {
            get {
                return GetValue<bool>();
            }
            set {
                SetValue(value, false);
            }
        }

        /// <summary>
        /// Declares an empty-string default, while the string properties without a DefaultValue
        /// attribute have no declared default.
        /// </summary>
        [DefaultValue("")]
        [ToStringSettings("DIS_Include", false, false)]
        public string DIS_Include
        {
            get {
                return GetValue<string>();
            }
            set {
                SetValue(value, false);
            }
        }

        [DefaultValue("")]
        [ToStringSettings("DIS_Exclude", false, false)]
        public string DIS_Exclude
        {
            get {
                return GetValue<string>();
            }
            set {
                SetValue(value, false);
            }
        }

        [DefaultValue("*")]
        [ToStringSettings("", false, false)]
        public string DISType
        {
            get {
                return GetValue<string>();
            }
            set {
                SetValue(value, false);
            }
        }

        /// <summary>
        /// Same name as its enum type, as with UgMasterType, so DISOperator.And in the attribute
        /// resolves to the enum member.
        /// </summary>
        [DefaultValue(DISOperator.And)]
        [ToStringSettings("", false, false)]
        public DISOperator DISOperator
        {
            get {
                return GetValue<DISOperator>();
            }
            set {
                SetValue(value, false);
            }
        }

        /// <summary>
        /// Makes the copy by serializing this instance to XML and reading it back. The result holds
        /// only what that round trip writes and reads.
        /// </summary>
        public ObjectFilterConditions GetClone()
        {
            // The copy goes through text rather than field-by-field copying, so it is only as
            // complete as JF_Tools' XML conversion of this type.
            var tmp = JF_Tools.ObjectToXml(this);
            var newObj = JF_Tools.ObjectFromXml<ObjectFilterConditions>(tmp);

            return newObj;
        }


        /// <summary>
        /// A simple holder for two optional bounds. Unlike the outer class, it uses plain fields,
        /// and its setters only assign them, with no change notification and no ordering check.
        /// </summary>
        public class RangeFromTo_cls
        {
            private int? _Range1From;
            public int? Range1From
            {
                get { return _Range1From; }
                set { _Range1From = value; }
            }

            private int? _Range2To;
            public int? Range2To
            {
                get { return _Range2To; }
                set { _Range2To = value; }
            }

            /// <summary>
            /// All the flag properties below are computed on each read from the two nullable
            /// fields, and none is stored.
            /// </summary>
            public bool Range1or2HasValue
            {
                get
                {
                    return Range1FromHasValue || Range2ToHasValue;
                }
            }

            public bool Range1FromHasValue
            {
                get
                {
                    return (Range1From != null);
                }
            }

            public bool Range2ToHasValue
            {
                get
                {
                    return (Range2To != null);
                }
            }

            /// <summary>
            /// When at least one bound is set, exactly one of HasValueOnlyRange1From,
            /// HasValueOnlyRange2To and HasValueRange1and2 is true. When both are null, all three
            /// and Range1or2HasValue are false.
            /// </summary>
            public bool HasValueOnlyRange1From
            {
                get
                {
                    return Range1FromHasValue && !Range2ToHasValue;
                }
            }

            public bool HasValueOnlyRange2To
            {
                get
                {
                    return Range2ToHasValue && !Range1FromHasValue;
                }
            }

            public bool HasValueRange1and2
            {
                get
                {
                    return Range2ToHasValue && Range1FromHasValue;
                }
            }

            /// <summary>
            /// A null int? renders as an empty string. With Range1From = 2 and Range2To unset, the
            /// result is "R1from:2:True // R2to::False".
            /// </summary>
            public override string ToString()
            {
                return string.Format("R1from:{0}:{1} // R2to:{2}:{3}", Range1From.ToString(), Range1FromHasValue, Range2To.ToString(), Range2ToHasValue);
            }
        }
    }
}
