/*
 * Collects conditional formatting rules read from a worksheet's XML during XLSX load and turns
 * them into the worksheet's conditional formats. A ConditionalFormatInfo holds the target regions
 * of the block being parsed, which PopulateRegions fills. CfRuleInfo.FromElement reads each cfRule
 * element into a CfRuleInfo, resolves its type and operators, and copies those regions unless it
 * is an extension rule. An extension rule can be linked to its base rule with SetX14Rule, and from
 * then on its priority and stop-if-true values take precedence. Commit builds one condition per
 * collected rule, sorts them by resolved priority, hands them to the worksheet and then resets the
 * region and current-rule state.
 */
using System.Collections.Generic;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.OfficeOpenXml.Excel;
using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// Mutable holder for one cfRule's attributes plus the cfvo values, colors, formulas, icon set
    /// and data bar gathered for it. Those collections and wrappers are created on first read, so
    /// reading them never returns null.
    /// </summary>
    internal class CfRuleInfo
    {
        /// <summary>
        /// Fallbacks that StopIfTrueResolved and PriorityResolved return when neither this rule nor
        /// its X14Rule carries the attribute.
        /// </summary>
        public const bool DefaultStopIfTrueValue = false;
        public const int DefaultPriorityValue = 0;

        public CfRuleInfo()
        {

        }

        #region Classes

        /// <summary>
        /// Library-side meanings that FromElement derives from the file enums. ConditionType is set
        /// for every rule read there, Operator only for cell-value rules and TextOperator only for
        /// text-string rules; the others stay null.
        /// </summary>
        internal class ResolvedValues
        {
            #region Properties (3)

            public FormatConditionType ConditionType
            {
                get;
                set;
            }

            public FormatConditionOperator? Operator
            {
                get;
                set;
            }

            public FormatConditionTextOperator? TextOperator
            {
                get;
                set;
            }

            #endregion
        }

        #endregion // Classes

        private ResolvedValues _resolved;
        

        public bool IsParsingCfvoX14 { get; set; }

        public DxfInfo CurrentDxf { get; set; }

        /// <summary>
        /// True when the rule was read through FromElement2009. Such rules get no regions when read
        /// and only obtain them through SetX14Rule on a base rule.
        /// </summary>
        public bool IsX14 { get; set; }

        private List<string> _formulas;
        private List<CfvoWrapper> _values;
        private List<ColorInfo> _colors;
        private IconSetWrapper _iconSet;
        private DatabarWrapper _dataBar;

        #region Properties (22)

        #region Resolved
        public ResolvedValues Resolved
        {
            get
            {
                if (this._resolved == null)
                    this._resolved = new ResolvedValues();
                return this._resolved;
            }
        }
        #endregion // Resolved

        /// <summary>
        /// Gets the regions applicable to this <see cref="CfRuleInfo"/> instance.
        /// </summary>
        public List<WorksheetRegion> Regions { get; private set; }
        /// <summary>
        /// Copies the info's current region list into a new list, so a later Reset (which replaces
        /// that list) or PopulateRegions (which clears it) leaves this rule's regions intact.
        /// </summary>
        public void SetRegions(ConditionalFormatInfo cfi)
        {
            this.Regions = new List<WorksheetRegion>(cfi.Regions);
        }

        public bool IsPivotTable { get; set; }

        /// <summary>
        /// Gets the underlying extLst rule record. (this instance is the conditional formatting definition rule).
        /// </summary>
        public CfRuleInfo X14Rule { get; private set; }
        /// <summary>
        /// Links the extension rule and makes it share this rule's Regions list by reference. This
        /// rule's regions should already be set, otherwise the linked rule receives null.
        /// </summary>
        public void SetX14Rule(CfRuleInfo rule)
        {
            this.X14Rule = rule;
            rule.Regions = this.Regions;
        }

        /// <summary>
        /// Lookup order: the linked extension rule's priority, then this rule's own, then 0. For
        /// example, a base priority of 3 with an extension priority of 1 resolves to 1, and Commit
        /// uses that value as the sort key.
        /// </summary>
        public int PriorityResolved
        {
            get
            {
                if (this.X14Rule != null && this.X14Rule.Priority.HasValue)
                    return this.X14Rule.Priority.Value;
                else if (this.Priority.HasValue)
                    return this.Priority.Value;

                return DefaultPriorityValue;
            }
        }

        /// <summary>
        /// Same lookup order as PriorityResolved: the extension rule's value first, then this
        /// rule's, then false.
        /// </summary>
        public bool StopIfTrueResolved
        {
            get
            {
                if (this.X14Rule != null && this.X14Rule.StopIfTrue.HasValue)
                    return this.X14Rule.StopIfTrue.Value;
                else if (this.StopIfTrue.HasValue)
                    return this.StopIfTrue.Value;

                return DefaultStopIfTrueValue;
            }
        }

        /// <summary>
        /// Raw attribute values as returned by the element reader. The nullable ones stay null when
        /// the reader reports no value, which FromElement and the resolved properties rely on to
        /// apply their defaults.
        /// </summary>
        public ST_CfType? Type { get; set; }
        public uint? DxfId { get; set; }
        public int? Priority { get; set; }
        public bool? StopIfTrue { get; set; }

        public bool AboveAverage { get; set; }
        public bool Percent { get; set; }
        public bool Bottom { get; set; }
        public ST_ConditionalFormattingOperator? Operator { get; set; }
        public string Text { get; set; }
        public ST_TimePeriod? TimePeriod { get; set; }
        public uint? Rank { get; set; }
        public int? StdDev { get; set; }
        public bool EqualAverage { get; set; }
        public string Id { get; set; }
        public IconSetWrapper IconSet
        {
            get
            {
                if (this._iconSet == null)
                    this._iconSet = new IconSetWrapper();
                return this._iconSet;
            }
        }
        public DatabarWrapper DataBar
        {
            get
            {
                if (this._dataBar == null)
                    this._dataBar = new DatabarWrapper();
                return this._dataBar;
            }
        }

        public List<string> Formulas
        {
            get
            {
                if (_formulas == null)
                {
                    _formulas = new List<string>(3);
                }

                return _formulas;
            }
        }

        public List<CfvoWrapper> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = new List<CfvoWrapper>();
                }

                return _values;
            }
        }

        public List<ColorInfo> Colors
        {
            get
            {
                if (_colors == null)
                {
                    _colors = new List<ColorInfo>();
                }

                return _colors;
            }
        }

        public string ExtLstId { get; set; } 

        #endregion

        #region Methods

        #region FromElement2009

        /// <summary>
        /// Reads an extension-list cfRule by passing the extension namespace's element name with
        /// isX14 set, so the result takes no regions from cfi.
        /// </summary>
        public static CfRuleInfo FromElement2009(ConditionalFormatInfo cfi, OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            return CfRuleInfo.FromElement(partManager, cfi, true, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/cfRule");
        }

        #endregion // FromElement2009

        #region FromElement

        /// <summary>
        /// Reads one cfRule element's attributes through partManager, copies them into a new
        /// CfRuleInfo and derives its Resolved values. The defaults select the strict
        /// main-namespace element name and a non-extension rule.
        /// </summary>
        public static CfRuleInfo FromElement(Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, ConditionalFormatInfo cfi, bool isX14 = false, string strictElementName = "http://purl.oclc.org/ooxml/spreadsheetml/main/cfRule")
        {
            ST_CfType? type;
            uint? dxfId;
            int? priority;
            bool? stopIfTrue;
            bool aboveAverage, percent, bottom, equalAverage;

            ST_ConditionalFormattingOperator? oper;
            string text;
            ST_TimePeriod? timePeriod;
            uint? rank;
            int? stdDev;
            string id;
            bool? reservedFlag;

            NamespaceDefinitions.SpreadsheetMLMain.ReadCfRuleElement(partManager, strictElementName, out type, out dxfId, out priority,
                                                                    out stopIfTrue, out aboveAverage, out percent, out bottom, out oper, out text, out timePeriod, out rank,
                                                                    out stdDev, out equalAverage, out id, out reservedFlag);

            CfRuleInfo result = new CfRuleInfo()
            {
                AboveAverage = aboveAverage,
                Bottom = bottom,
                DxfId = dxfId,
                EqualAverage = equalAverage,
                Operator = oper,
                Percent = percent,
                Priority = priority,
                Rank = rank,
                StdDev = stdDev,
                StopIfTrue = stopIfTrue,
                Text = text,
                TimePeriod = timePeriod,
                Type = type,
                Id = id,
            };

            // A rule with no type attribute resolves to the enum's zero value rather than null.
            FormatConditionType condType = result.Type.HasValue ? EnumConverter.ToFormatConditionType(result.Type.Value) : 0;
            result.Resolved.ConditionType = condType;

            // With no operator attribute, op defaults to Equal and textOp stays null. Otherwise
            // the converter supplies op and textOp from the file operator.
            FormatConditionOperator? op = null;
            FormatConditionTextOperator? textOp = null;
            if (result.Operator.HasValue)
                EnumConverter.ToOperator(result.Operator.Value, out op, out textOp);
            else
                op = FormatConditionOperator.Equal;

            // Only cell-value and text-string rules record an operator. A text rule that has no
            // text operator falls back to Contains.
            switch (condType)
            {
                case FormatConditionType.CellValue:
                    result.Resolved.Operator = op.Value;
                    break;
                case FormatConditionType.TextString:
                    result.Resolved.TextOperator = textOp.HasValue ? textOp.Value : FormatConditionTextOperator.Contains;
                    break;
            }

            // The pivot flag is copied from the info at read time, so changing cfi.IsPivotTable
            // later does not affect rules already read.
            result.IsPivotTable = cfi.IsPivotTable;
            
            result.IsX14 = isX14;
            // Extension rules skip SetRegions here. Their Regions stay unset until a base rule
            // links them through SetX14Rule.
            if (isX14 == false)
            {
                result.SetRegions(cfi);
            }

            return result;
        }

        #endregion // FromElement

        #region Assert
        /// <summary>
        /// Returns false only for null and true otherwise.
        /// </summary>
        public static bool Assert(CfRuleInfo cfRuleInfo)
        {
            if(cfRuleInfo == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// True when the rule is non-null and has as many colors as cfvo values. For example, 3
        /// values with 2 colors returns false. Reading Colors and Values creates the lists, so a
        /// rule with neither compares 0 to 0 and returns true.
        /// </summary>
        public static bool AssertColorValueParity(CfRuleInfo cfRuleInfo)
        {
            if (!CfRuleInfo.Assert(cfRuleInfo))
                return false;

            if (cfRuleInfo.Colors.Count != cfRuleInfo.Values.Count)
            {
                return false;
            }

            return true;
        }
        #endregion // Assert

        #endregion
    }

    #region ConditionalFormatInfo

    /// <summary>
    /// Load state for one worksheet. Rules feeds Commit, Regions holds the ranges of the block
    /// being parsed, TempRules lists rules that are given a copy of the regions whenever
    /// PopulateRegions runs, and ExtLstPending is a lazily created map from string keys to rules.
    /// </summary>
    internal class ConditionalFormatInfo
    {
        private Dictionary<string, CfRuleInfo> _extLstPending;
        private List<CfRuleInfo> _tempRules;

        public ConditionalFormatInfo(Worksheet ws, WorkbookLoadManagerExcel2007 loadManager)
        {
            // Reset runs first so Regions exists and CurrentRule is null before anything reads
            // them.
            this.Reset();
            this.Worksheet = ws;
            this.LoadManager = loadManager;
            this.Rules = new List<CfRuleInfo>();
        }

        #region Properties (8)

        public IDictionary<string, CfRuleInfo> ExtLstPending
        {
            get
            {
                if (_extLstPending == null)
                    _extLstPending = new Dictionary<string, CfRuleInfo>();
                return _extLstPending;
            }
        }

        public WorkbookLoadManagerExcel2007 LoadManager { get; private set; }

        public Worksheet Worksheet { get; private set; }

        /// <summary>
        /// Reads through Worksheet, so it throws if the info was built with a null worksheet.
        /// PopulateRegions does not use it and always parses in A1 mode.
        /// </summary>
        public CellReferenceMode CellReferenceMode { get { return this.Worksheet.CellReferenceMode; } }

        #region Methods

        #region Reset

        /// <summary>
        /// Resets the current state of the <see cref="ConditionalFormatInfo"/> instance.
        /// <remarks>
        /// This merely clears the ranges the <see cref="ConditionalFormatInfo.Regions"/> member and sets the current condition to <see langword="null"/>;
        /// </remarks>
        /// </summary>
        public void Reset()
        {
            // Assigns a new list instead of clearing the old one, so anything still holding the
            // old list keeps its contents.
            this.Regions = new List<WorksheetRegion>();
            this.CurrentRule = null;
        }

        #endregion Reset

        #endregion // Methods

        /// <summary>
        /// Gets the ranges in the worksheet to which the current condition(s) being parsed will apply.
        /// </summary>
        public List<WorksheetRegion> Regions { get; private set; }

        public CfRuleInfo CurrentRule { get; set; }

        public List<CfRuleInfo> Rules { get; private set; }
        public List<CfRuleInfo> TempRules
        {
            get
            {
                if (this._tempRules == null)
                    this._tempRules = new List<CfRuleInfo>();
                return this._tempRules;
            }
        }

        /// <summary>
        /// Determines whether the current load is a pivot table load.
        /// </summary>
        public bool IsPivotTable { get; set; }

        #endregion // Properties

        #region Methods

        #region Assert
        public static bool Assert(ConditionalFormatInfo cfi)
        {
            if (cfi == null)
            {
                return false;
            }
            return true;
        }
        #endregion // Assert

        #region Commit

        /// <summary>
        /// Commits the conditional formats to the worksheet being parsed.
        /// </summary>
        public void Commit()
        {
            // Pairs each rule's condition with its resolved priority, sorts the pairs by ascending
            // priority and passes the conditions to the worksheet in that order. For example,
            // rules with priorities 2, 1 and 3 produce conditions ordered 1, 2, 3.
            List<ConditionSortContext> list = new List<ConditionSortContext>(this.Rules.Count);

            foreach (CfRuleInfo rule in this.Rules)
            {
                var cf = ConditionFactory_XLSX.Create(this, rule);
                list.Add(new ConditionSortContext() { Priority = rule.PriorityResolved, Condition = cf });
            }

            // The conditions in the worksheet have to be in the same order as in the exported file.
            // There was an issue with XLSX where the conditions loaded out of order since they're loaded
            // into a Dictionary so the index doesn't increase the way it should. Now we sort them by the priority.
            Infragistics.Documents.Core.Utilities.SortMergeGeneric(list, new ConditionSortContextComparer());

            var conditions = ConditionSortContextComparer.ToList(list);

            // The worksheet takes the sorted conditions before Reset runs. Reset clears Regions
            // and CurrentRule but not Rules.
            this.Worksheet.ConditionalFormats.InitializeFrom(conditions);
            this.Reset();
        }

        /// <summary>
        /// Populates the worksheet range(s) of the conditional format instance.
        /// </summary>
        public static void PopulateRegions(ConditionalFormatInfo cfi, List<string> sqRefs)
        {
            // Clears the existing list in place, so anything sharing this exact list sees it
            // emptied. Rules that used SetRegions hold copies and are unaffected.
            cfi.Regions.Clear();

            Worksheet ws = cfi.Worksheet;

            foreach (string sqRef in sqRefs)
            {
                // Null or empty entries are skipped, and each remaining entry is parsed in A1 mode
                // whatever the worksheet's reference mode is.
                if (!string.IsNullOrEmpty(sqRef))
                {
                    WorksheetRegion region = ws.GetRegion(sqRef, CellReferenceMode.A1);
                    cfi.Regions.Add(region);
                }
            }

            // Every rule in TempRules gets a fresh copy of the new regions, replacing any it had.
            // TempRules is not cleared here, so a later call overwrites them again.
            if (cfi.TempRules.Count > 0)
            {
                foreach(var temp in cfi.TempRules)
                {
                    temp.SetRegions(cfi);
                }
            }
        }

        #endregion
        #endregion // Methods
    }

    
    #endregion // ConditionalgFormatInfo

    #region ConditionSortContext

    /// <summary>
    /// Pairs a built condition with the priority Commit sorts it by.
    /// </summary>
    internal class ConditionSortContext
    {
        #region Properties (2)

        public int Priority { get; set; }

        public ConditionBase Condition { get; set; }

        #endregion
    }

    #endregion // ConditionSortContext

    #region ConditionSortContextComparer

    internal class ConditionSortContextComparer : System.Collections.Generic.IComparer<ConditionSortContext>
    {
        #region IComparer<ConditionSortContext> Members

        /// <summary>
        /// Orders by ascending Priority, so a lower number comes first. A null on either side
        /// compares as equal.
        /// </summary>
        int System.Collections.Generic.IComparer<ConditionSortContext>.Compare(ConditionSortContext x, ConditionSortContext y)
        {
            if (x == null || y == null)
                return 0;

            return x.Priority.CompareTo(y.Priority);
        }
        #endregion

        /// <summary>
        /// Strips the sort wrappers and keeps the conditions in list order.
        /// </summary>
        public static IList<ConditionBase> ToList(IList<ConditionSortContext> list)
        {
            List<ConditionBase> result = new List<ConditionBase>(list.Count);

            for (int i = 0; i < list.Count; i++)
            {
                result.Add(list[i].Condition);
            }

            return result;
        }
    }

    #endregion // ConditionSortContextComparer

    /// <summary>
    /// One cfvo entry collected in CfRuleInfo.Values: its type, its value text and its
    /// greater-or-equal flag.
    /// </summary>
    internal class CfvoWrapper
    {
        public ST_CfvoType Type { get; set; }

        public string Value { get; set; }

        public bool GreaterOrEqual { get; set; }
    }

}
