/*
 * Defines four worksheet conditional formats and the threshold type used by icon sets. The four
 * formats match cells whose date falls in a time period relative to today, whose value repeats
 * within the regions, that hold an error, or for which a formula evaluates true. Each format
 * answers MeetsCriteria with Match or NoMatch for one cell. Copies are made by CreateInstance
 * followed by InitializeFrom. Public setters go through a static ChangeInfo array indexed by
 * per-class ID constants, so assignments are made by UpdateField and require FormatCells
 * permission. IconCriterion pairs a comparison with an IconCriterionInfo (icon, icon set, index in
 * that set) and reports changes to its owning IconSetCriterionCollection.
 */
#region Referenced Using Statements

using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

#endregion Referenced Using Statements


namespace Infragistics.Documents.Excel.ConditionalFormatting

{
    /// <summary>
    /// Conditional format that matches cells whose date falls in a given time period.
    /// </summary>
    public sealed class DateTimeConditionalFormat : ConditionalFormatBase
    {
        #region Private Members

        /// <summary>
        /// Name given to the ChangeInfo that records changes to DateOperator.
        /// </summary>
        internal const string DateOperatorPropertyName = "DateOperator";

        /// <summary>
        /// Index of the DateOperator entry in _ChangeInfos.
        /// </summary>
        private const int DateOperatorID = 0;
        private const int NextID = 1;     // The starting ID for the next class in the heirarchy.

        /// <summary>
        /// The period tested by MeetsCriteria; the internal constructor sets it to Today unless
        /// another value is passed.
        /// </summary>
        private FormatConditionTimePeriod _dateOperator;

        /// <summary>
        /// Built once per type by CreateChangeInfos, so it exists before any instance setter
        /// indexes it.
        /// </summary>
        private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();

        #endregion Private Members

        #region Constructors

        /// <summary>
        /// Used only by CreateInstance; the new instance gets its state from InitializeFrom.
        /// </summary>
        private DateTimeConditionalFormat()
        {
        }

        /// <summary>
        /// Fixes the condition type to TimePeriod; the period defaults to Today.
        /// </summary>
        internal DateTimeConditionalFormat(IList<WorksheetRegion> regions, FormatConditionTimePeriod dateOperator = FormatConditionTimePeriod.Today)
            : base(regions, FormatConditionType.TimePeriod)
        {
            _dateOperator = dateOperator;
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// The time period a cell's date is tested against.
        /// </summary>
        public FormatConditionTimePeriod DateOperator
        {
            get
            {
                return _dateOperator;
            }
            set
            {
                if (value != _dateOperator)
                {
                    // The field is passed by ref, so UpdateField performs the assignment. The
                    // guard above keeps an unchanged value from being recorded as a change.
                    _ChangeInfos[DateTimeConditionalFormat.DateOperatorID].UpdateField(this, ref _dateOperator, value, false);
                }
            }
        }

        #endregion Public Properties

        #region Private/Internal Methods

        /// <summary>
        /// MeetsCriteria reads the date from Worksheet.Rows[rowIndex], so evaluation needs the row
        /// object.
        /// </summary>
        internal override bool RequiresWorksheetRow
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Wraps the generic ChangeInfo constructor with the ConditionalFormat change action, so
        /// each property registration only supplies its name and accessors. By default it is
        /// undoable and requires FormatCells permission.
        /// </summary>
        private static ChangeInfo CreateChangeInfo<TValue>(string name, Func<DateTimeConditionalFormat, TValue> getter, Action<DateTimeConditionalFormat, TValue> setter, Action<DateTimeConditionalFormat, TValue> setterCore = null, bool isUndoable = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
        {
            return new ChangeInfo<DateTimeConditionalFormat, TValue>(name, ExcelChangeAction.ConditionalFormat, getter, setter, setterCore, isUndoable, permissionsRequired, false, null, null);
        }

        private static ChangeInfo[] CreateChangeInfos()
        {
            // Sized 1 to match the single ID below NextID.
            var infos = new ChangeInfo[1];

            // Slot 0 matches DateOperatorID; the lambdas go through the public property, so
            // replaying a change runs the same guarded setter.
            ChangeInfo.PopulateArray(infos, 0,
                CreateChangeInfo(
                    DateOperatorPropertyName,
                    d => d.DateOperator,
                    (d, v) => d.DateOperator = v));

            return infos;
        }

        /// <summary>
        /// Returns the Sunday that starts the week of the given date.
        /// </summary>
        private static DateTime GetFirstDayOfWeek(DateTime date)
        {
            // DayOfWeek counts Sunday as 0 through Saturday as 6, so this is the number of days
            // since the preceding Sunday.
            int dayOfWeek = (int)date.DayOfWeek;

            // Sunday already starts its own week.
            if (dayOfWeek == 0)
            {
                return date;
            }

            // Example: a Wednesday gives 3, so AddDays(-3) returns the Sunday three days earlier.
            return date.AddDays(-dayOfWeek);
        }

        #endregion Private/Internal Methods

        #region Base Class Overrides

        /// <summary>
        /// Returns an empty instance that InitializeFrom then fills when the format is copied.
        /// </summary>
        internal override ConditionBase CreateInstance()
        {
            return new DateTimeConditionalFormat();
        }

        internal override void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
        {
            // Base state is copied first, then the period.
            base.InitializeFrom(source, keepSourceFormatting);

            DateTimeConditionalFormat dateCondition = source as DateTimeConditionalFormat;

            // Assigns the field directly, so copying records no change.
            _dateOperator = dateCondition._dateOperator;
        }

        internal override ConditionMatchResult MeetsCriteria(object cellValue, int rowIndex, int columnIndex, RefBase cellRef)
        {
            // An empty cell never matches any period.
            if (cellValue == null)
            {
                return ConditionMatchResult.NoMatch;
            }

            DateTime cellDate;

            // The date is read from the cell at rowIndex and columnIndex rather than from
            // cellValue; the column is narrowed to short. A cell that yields no date does not
            // match.
            if (!this.Worksheet.TryGetDateTimeFromCell(this.Worksheet.Rows[rowIndex], (short)columnIndex, out cellDate, false))
            {
                return ConditionMatchResult.NoMatch;
            }

            // Time of day is dropped so every test compares calendar days. Today comes from the
            // local clock at evaluation time, so the same cell can match on one day and not on the
            // next.
            DateTime date = cellDate.Date;
            DateTime today = DateTime.Today.Date;
            bool isMatch = false;

            switch (this.DateOperator)
            {
                case FormatConditionTimePeriod.Today:
                    isMatch = date == today;
                    break;

                case FormatConditionTimePeriod.Tomorrow:
                    isMatch = date == today.AddDays(1);
                    break;

                case FormatConditionTimePeriod.Yesterday:
                    isMatch = date == today.AddDays(-1);
                    break;

                case FormatConditionTimePeriod.ThisWeek:
                case FormatConditionTimePeriod.NextWeek:
                case FormatConditionTimePeriod.LastWeek:
                    {
                        // Weeks run Sunday through Saturday. ThisWeek starts from the current
                        // Sunday, and the inner switch shifts that start by one week for NextWeek
                        // or LastWeek.
                        DateTime weekStart = GetFirstDayOfWeek(today);

                        switch (this.DateOperator)
                        {
                            case FormatConditionTimePeriod.NextWeek:
                                weekStart = weekStart.AddDays(7);
                                break;

                            case FormatConditionTimePeriod.LastWeek:
                                weekStart = weekStart.AddDays(-7);
                                break;
                        }

                        // A half-open range: the start Sunday is included and the following Sunday
                        // is excluded. Example: if today is a Wednesday, LastWeek starts ten days
                        // back and matches dates up to, but not including, the Sunday three days
                        // back.
                        if (date >= weekStart)
                        {
                            isMatch = date < weekStart.AddDays(7);
                        }
                    }
                    break;

                case FormatConditionTimePeriod.LastSevenDays:
                    // Today and the six days before it; a date exactly seven days back is
                    // excluded, and future dates never match.
                    isMatch = date <= today && date > today.AddDays(-7);
                    break;

                case FormatConditionTimePeriod.ThisMonth:
                    // The year is compared as well, so the same month in another year does not
                    // match.
                    isMatch = date.Month == today.Month && date.Year == today.Year;
                    break;

                case FormatConditionTimePeriod.NextMonth:
                    {
                        // AddMonths rolls the year over, so in December next month is January of
                        // the following year and the year test still holds.
                        DateTime nextMonth = today.AddMonths(1);
                        isMatch = date.Month == nextMonth.Month && date.Year == nextMonth.Year;
                    }
                    break;

                case FormatConditionTimePeriod.LastMonth:
                    {
                        // In January, last month is December of the previous year.
                        DateTime lastMonth = today.AddMonths(-1);
                        isMatch = date.Month == lastMonth.Month && date.Year == lastMonth.Year;
                    }
                    break;
            }

            // Any operator not listed leaves isMatch false and gives NoMatch.
            return isMatch ? ConditionMatchResult.Match : ConditionMatchResult.NoMatch;
        }

        #endregion Base Class Overrides
    }

    /// <summary>
    /// Conditional format that matches cells whose value occurs more than once in the regions.
    /// </summary>
    public sealed class DuplicateConditionalFormat : ConditionalFormatBase
    {
        #region Private Members

        /// <summary>
        /// Cache of the regions' values used to decide duplicates. It is built on the first
        /// MeetsCriteria call and cleared by OnCellInRegionChanged and OnRemoved, so the next
        /// evaluation rebuilds it from current values.
        /// </summary>
        private UniqueConditionalFormat.DuplicateValueHolder _duplicateValues;

        #endregion Private Members

        #region Constructors

        /// <summary>
        /// Used only by CreateInstance when the format is copied.
        /// </summary>
        private DuplicateConditionalFormat()
        {
        }

        internal DuplicateConditionalFormat(IList<WorksheetRegion> regions)
            : base(regions, FormatConditionType.DuplicateValues)
        {
        }

        #endregion Constructors

        #region Base Class Overrides

        /// <summary>
        /// One cell's change can alter whether other cells in the regions are duplicates, so any
        /// cell change in the regions triggers a re-check.
        /// </summary>
        internal override FormatConditionNotificationType NotificationType
        {
            get
            {
                return FormatConditionNotificationType.WhenCellInRegionChanges;
            }
        }

        /// <summary>
        /// Reports numbers as not tested and, below, strings as tested.
        /// </summary>
        internal override bool TestsNumbers
        {
            get
            {
                return false;
            }
        }

        internal override bool TestsStrings
        {
            get
            {
                return true;
            }
        }

        internal override ConditionBase CreateInstance()
        {
            return new DuplicateConditionalFormat();
        }

        /// <summary>
        /// Only base state is copied; the cache is not, so the copy builds its own on first use.
        /// </summary>
        internal override void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
        {
            base.InitializeFrom(source, keepSourceFormatting);
        }

        internal override ConditionMatchResult MeetsCriteria(object cellValue, int rowIndex, int columnIndex, RefBase cellRef)
        {
            // Empty cells are never counted as duplicates.
            if (cellValue == null)
            {
                return ConditionMatchResult.NoMatch;
            }

            if (_duplicateValues == null)
            {
                // Built from this.Regions once, then reused for every later cell until it is
                // cleared.
                _duplicateValues = new UniqueConditionalFormat.DuplicateValueHolder(this.Regions);
            }

            // The holder decides whether this value occurs more than once.
            return _duplicateValues.IsDuplicate(cellValue) ? ConditionMatchResult.Match : ConditionMatchResult.NoMatch;
        }

        internal override void OnCellInRegionChanged()
        {
            base.OnCellInRegionChanged();
            // Drops the cache so the next evaluation sees the changed values.
            _duplicateValues = null;
        }

        internal override void OnRemoved()
        {
            base.OnRemoved();
            // Releases the cache once the format leaves its worksheet.
            _duplicateValues = null;
        }

        #endregion Base Class Overrides
    }

    /// <summary>
    /// Conditional format that matches cells holding an error value.
    /// </summary>
    public sealed class ErrorsConditionalFormat : ConditionalFormatBase
    {
        #region Constructors

        /// <summary>
        /// Used only by CreateInstance when the format is copied.
        /// </summary>
        private ErrorsConditionalFormat()
        {
        }

        internal ErrorsConditionalFormat(IList<WorksheetRegion> regions)
            : base(regions, FormatConditionType.Errors)
        {
        }

        #endregion Constructors

        #region Base Class Overrides

        /// <summary>
        /// Reports numbers as not tested.
        /// </summary>
        internal override bool TestsNumbers
        {
            get
            {
                return false;
            }
        }

        internal override ConditionBase CreateInstance()
        {
            return new ErrorsConditionalFormat();
        }

        internal override void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
        {
            base.InitializeFrom(source, keepSourceFormatting);
        }

        internal override ConditionMatchResult MeetsCriteria(object cellValue, int rowIndex, int columnIndex, RefBase cellRef)
        {
            // Only ErrorValue instances match; null is not an ErrorValue, so empty cells do not
            // match.
            return (cellValue is ErrorValue) ? ConditionMatchResult.Match : ConditionMatchResult.NoMatch;
        }

        #endregion Base Class Overrides
    }

    /// <summary>
    /// Conditional format that matches cells for which a formula evaluates to true.
    /// </summary>
    public sealed class FormulaConditionalFormat : ConditionalFormatBase
    {
        #region Private Members

        /// <summary>
        /// Public name for the formula property. The ChangeInfo below is registered under
        /// "FormulaInternal".
        /// </summary>
        internal const string FormulaPropertyName = "Formula";

        /// <summary>
        /// Index of the formula entry in _ChangeInfos; it is also the context value that
        /// ShiftFormulasImpl passes and UndoFormulaShiftImpl checks.
        /// </summary>
        private const int FormulaID = 0;
        private const int NextID = 1;     // The starting ID for the next class in the heirarchy.

        /// <summary>
        /// A null value is handled as no formula: MeetsCriteria returns NoMatch, CanMatchOnBlanks
        /// is false, and IterateFormulas and ShiftFormulasImpl skip it.
        /// </summary>
        private SingleTargetFormula _formula;

        private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();

        #endregion Private Members

        #region Constructors

        /// <summary>
        /// Used only by CreateInstance; InitializeFrom supplies the formula.
        /// </summary>
        private FormulaConditionalFormat()
        {
        }

        /// <summary>
        /// Fixes the condition type to Expression and parses the text with the given reference
        /// mode.
        /// </summary>
        internal FormulaConditionalFormat(IList<WorksheetRegion> regions, string formula = null, CellReferenceMode? cellReferenceMode = null)
            : base(regions, FormatConditionType.Expression)
        {
            // Assigned directly at construction, so no change is recorded.
            _formula = this.ParseSingleTargetFormula(formula, cellReferenceMode);
        }

        #endregion Constructors

        #region Public Interface

        /// <summary>
        /// The formula evaluated for each cell.
        /// </summary>
        public Formula Formula
        {
            // Read-only at this level; replacing the formula goes through SetFormula or
            // FormulaInternal.
            get
            {
                return _formula;
            }
        }

        /// <summary>
        /// Parses and assigns a new formula.
        /// </summary>
        /// <param name="formula">The formula text.</param>
        /// <param name="cellReferenceMode">The reference mode used to parse the formula.</param>
        public void SetFormula(string formula, CellReferenceMode? cellReferenceMode = null)
        {
            // Goes through FormulaInternal, so the new formula gets a target reference and the
            // change is recorded.
            this.FormulaInternal = this.ParseSingleTargetFormula(formula, cellReferenceMode);
        }

        #endregion Public Interface

        #region Private/Internal Members

        internal SingleTargetFormula FormulaInternal
        {
            get
            {
                return _formula;
            }
            set
            {
                // Compares references, not formula text: a distinct but equal formula still counts
                // as a change.
                if (!ReferenceEquals(value, _formula))
                {
                    // A formula without a target reference is anchored to this format before it is
                    // stored.
                    if (value != null && value.TargetReference == null)
                    {
                        this.InitializeTargetReference(value);
                    }

                    _ChangeInfos[FormulaConditionalFormat.FormulaID].UpdateField(this, ref _formula, value, false);
                }
            }
        }

        /// <summary>
        /// Wraps the generic ChangeInfo constructor with the ConditionalFormat change action; by
        /// default it is undoable and requires FormatCells permission.
        /// </summary>
        private static ChangeInfo CreateChangeInfo<TValue>(string name, Func<FormulaConditionalFormat, TValue> getter, Action<FormulaConditionalFormat, TValue> setter, Action<FormulaConditionalFormat, TValue> setterCore = null, bool isUndoable = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
        {
            return new ChangeInfo<FormulaConditionalFormat, TValue>(name, ExcelChangeAction.ConditionalFormat, getter, setter, setterCore, isUndoable, permissionsRequired, false, null, null);
        }

        private static ChangeInfo[] CreateChangeInfos()
        {
            // Sized 1 to match FormulaID, the only ID below NextID.
            var infos = new ChangeInfo[1];

            // Slot 0 matches FormulaID; replaying a change goes through FormulaInternal, so the
            // target-reference step runs again.
            ChangeInfo.PopulateArray(infos, 0,
                CreateChangeInfo(
                    "FormulaInternal",
                    d => d.FormulaInternal,
                    (d, v) => d.FormulaInternal = v));

            return infos;
        }

        /// <summary>
        /// Example: "A1&gt;5" becomes "=A1&gt;5". The text is not checked first, so "=A1" becomes
        /// "==A1".
        /// </summary>
        internal static string PrependEqualsSign(string formula)
        {
            return string.Format("={0}", formula);
        }

        /// <summary>
        /// Null or empty text is returned unchanged.
        /// </summary>
        internal static string RemoveEqualsSign(string formula)
        {
            if (string.IsNullOrEmpty(formula))
            {
                return formula;
            }

            // Text that does not start with '=' is returned unchanged.
            if (formula[0] != '=')
            {
                return formula;
            }

            // Only one leading '=' is removed, so "==A1" becomes "=A1".
            return formula.Substring(1);
        }

        #endregion Private/Internal Members

        #region Base Class Overrides

        /// <summary>
        /// With a formula, even a blank cell can evaluate to true, so blanks are candidates;
        /// without one, nothing matches.
        /// </summary>
        internal override bool CanMatchOnBlanks
        {
            get
            {
                return _formula != null;
            }
        }

        internal override bool HasCrossSheetReference
        {
            get
            {
                // Checks this formula's references against the format's own worksheet.
                return ConditionBase.HasCrossSheetReferenceHelper(this.Formula, this.Worksheet);
            }
        }

        internal override FormatConditionNotificationType NotificationType
        {
            get
            {
                // The formula may refer to any cell, so any cell change calls for re-evaluation.
                return FormatConditionNotificationType.WhenAnyCellChanges;
            }
        }

        internal override bool RequiresCellReference
        {
            get
            {
                // MeetsCriteria evaluates relative to cellRef, so each cell needs its own
                // reference.
                return true;
            }
        }

        /// <summary>
        /// Reports numbers as not tested.
        /// </summary>
        internal override bool TestsNumbers
        {
            get
            {
                return false;
            }
        }

        internal override ConditionBase CreateInstance()
        {
            return new FormulaConditionalFormat();
        }

        internal override void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
        {
            // Base state is copied first.
            base.InitializeFrom(source, keepSourceFormatting);

            FormulaConditionalFormat formulaCondition = source as FormulaConditionalFormat;

            if (formulaCondition._formula != null)
            {
                // The formula is cloned so source and copy do not share one instance, and the
                // clone is anchored to this format. The field is set directly, so no change is
                // recorded.
                _formula = this.InitializeTargetReference(formulaCondition._formula.Clone() as SingleTargetFormula);
            }
        }

        internal override void IterateFormulas(Action<Worksheet, Formula> callback)
        {
            if (_formula == null)
            {
                return;
            }

            // The formula is anchored at the top-left cell of the first region, so at least one
            // region is required here.
            WorksheetRegion firstRegion = this.Regions[0];
            TempCellCalcReference targetReference = new TempCellCalcReference(true, this.Worksheet, new WorksheetCellAddress(firstRegion.FirstRow, (short)firstRegion.FirstColumn));

            // The target reference is set before the callback so the callback sees the formula
            // relative to that anchor cell.
            _formula.SetTargetReference(targetReference, this.Workbook, false);
            callback(this.Worksheet, _formula);
        }

        internal override ConditionMatchResult MeetsCriteria(object cellValue, int rowIndex, int columnIndex, RefBase cellRef)
        {
            if (_formula == null)
            {
                return ConditionMatchResult.NoMatch;
            }

            // Evaluated relative to the cell being tested; the result counts as true under the
            // workbook's resolved culture.
            Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue result = _formula.EvaluateHelper(this.Workbook, cellRef, false);

            return result.IsTrue(this.Workbook.CultureResolved) ? ConditionMatchResult.Match : ConditionMatchResult.NoMatch;
        }

        internal override void OnFormulaTargetReferenceChanged()
        {
            // Re-anchors the current formula when the target reference needs to change.
            this.InitializeTargetReference(this.FormulaInternal);
        }

        internal override void ShiftFormulasImpl(Action<ISupportFormulaShifts, object, string> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
        {
            if (_formula != null)
            {
                // The context value 0 tags this formula in the callback; UndoFormulaShiftImpl uses
                // it to find the formula again.
                this.ShiftFormulaHelper(callback, 0, ref _formula, shiftOperation, operationOverride);
            }

            // Base formulas are shifted after this one.
            base.ShiftFormulasImpl(callback, shiftOperation, operationOverride);
        }

        internal override string UndoFormulaShiftImpl(object context, string originalFormula)
        {
            // Only context 0 refers to this class's formula; any other context returns null.
            if (context is int && (int)context == 0)
            {
                return this.UndoFormulaShiftHelper(originalFormula, ref _formula);
            }

            return null;
        }

        #endregion Base Class Overrides
    }

    /// <summary>
    /// Represents a mapping of one value to an IconCriterionInfo.
    /// </summary>
    internal struct IconCriterionInfo : IEquatable<IconCriterionInfo>
    {
        /// <summary>
        /// The icon itself.
        /// </summary>
        internal readonly FormatConditionIcon _icon;

        /// <summary>
        /// The iconset from which the icon comes.
        /// </summary>
        internal readonly FormatConditionIconSet _iconSet;

        /// <summary>
        /// The index of the icon in the iconset.
        /// </summary>
        internal readonly int _indexInIconSet;

        /// <summary>
        /// Constructor requiring all variables to construct a new IconCriterionInfo.
        /// </summary>
        /// <param name="icon">The icon itself.</param>
        /// <param name="iconSet">The iconset in which it is contained.</param>
        /// <param name="indexInIconSet">The location of the icon in the iconset.</param>
        internal IconCriterionInfo(FormatConditionIcon icon, FormatConditionIconSet iconSet, int indexInIconSet)
        {
            _icon = icon;
            _iconSet = iconSet;
            _indexInIconSet = indexInIconSet;
        }

        /// <summary>
        /// Override of Object.Equals.
        /// </summary>
        /// <param name="obj">Object to compare against.</param>
        /// <returns>True if the two are equal, false otherwise.</returns>
        public override bool Equals(object obj)
        {
            // Only the icon and the set are compared; two infos that differ only in
            // _indexInIconSet are equal.
            if (obj is IconCriterionInfo)
            {
                return (
                    ((IconCriterionInfo)obj)._icon == this._icon &&
                    ((IconCriterionInfo)obj)._iconSet == this._iconSet);
            }

            return false;
        }

        /// <summary>
        /// Override of Object.GetHashCode.
        /// </summary>
        /// <returns>The hash code for this object.</returns>
        public override int GetHashCode()
        {
            // Uses the same two fields as Equals, so equal values hash alike.
            return _icon.GetHashCode() ^ _iconSet.GetHashCode();
        }

        /// <summary>
        /// Override of Object.ToString.
        /// </summary>
        /// <returns>A representation of this object in string format.</returns>
        public override string ToString()
        {
            return string.Format("Icon: {0}, Set: {1}", _icon, _iconSet);
        }

        /// <summary>
        /// Static overload of operator == for comparing two IconCriterionInfo objects.
        /// </summary>
        /// <param name="d1">Left side of the == operator.</param>
        /// <param name="d2">Right side of the == operator.</param>
        /// <returns>True if d1 equals d2, false otherwise.</returns>
        public static bool operator ==(IconCriterionInfo d1, IconCriterionInfo d2)
        {
            // Routes through Equals(object), so the same two-field rule applies and d2 is boxed.
            return d1.Equals(d2);
        }

        /// <summary>
        /// Static overload of operator != for comparing two IconCriterionInfo objects.
        /// </summary>
        /// <param name="d1">Left side of the != operator.</param>
        /// <param name="d2">Right side of the != operator.</param>
        /// <returns>True if d1 not equals d2, false otherwise.</returns>
        public static bool operator !=(IconCriterionInfo d1, IconCriterionInfo d2)
        {
            return !(d1 == d2);
        }

        /// <summary>
        /// Same two-field rule as Equals(object), without boxing.
        /// </summary>
        bool IEquatable<IconCriterionInfo>.Equals(IconCriterionInfo other)
        {
            return (_icon == other._icon && _iconSet == other._iconSet);
        }
    }

    /// <summary>
    /// Represents a threshold indicating how an IconSetConditionalFormat should map value ranges to icons.
    /// </summary>
    public sealed class IconCriterion : CriterionBase
    {
        #region Private vars

        /// <summary>
        /// The owner of this IconSetCriterion.
        /// </summary>
        private IconSetCriterionCollection _owner;

        /// <summary>
        /// The 0-based index of this IconSetCriterion in the _owner collection.
        /// </summary>
        private int _index;

        /// <summary>
        /// Exposes the mapping of this IconCriterion.
        /// </summary>
        private IconCriterionInfo _iconInfo;

        /// <summary>
        /// Holds value for which comparison operator to use below threshold.
        /// </summary>
        private ThresholdComparison _comparison;

        internal const string ThresholdComparisonPropertyName = "ThresholdComparison";
        internal const string IconPropertyName = "Icon";

        internal ThresholdComparison DefaultThresholdComparison;
        /// <summary>
        /// Indexes into _ChangeInfos: 0 records Comparison and 1 records IconInternal; NextID is
        /// the count.
        /// </summary>
        private const int ComparisonID = 0;
        private const int IconInfoID = 1;
        private const int NextID = 2;     // The starting ID for the next class in the heirarchy.

        private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();

        #endregion Private vars

        #region Private/Internal Members

        internal IconCriterion(IconSetCriterionCollection owner, int index)
        {
            // The owner is required because Owner, Icon, InitializeIcon and IsCustom dereference
            // it.
            if (owner == null)
                throw new ArgumentNullException("owner");

            _owner = owner;
            _index = index;
            // Starting state before any icon is chosen: NoCellIcon in IconSet3Arrows with index
            // -1.
            _iconInfo = new IconCriterionInfo(FormatConditionIcon.NoCellIcon, FormatConditionIconSet.IconSet3Arrows, -1);
        }

        /// <summary>
        /// Initializes a IconCriterion.
        /// </summary>
        /// <param name="owner">The IconSetCriterionCollection owner of this IconSetCriterion.</param>
        internal IconCriterion(IconSetCriterionCollection owner, int index, FormatConditionIconSet iconset, FormatConditionIcon icon)
            : this(owner, index)
        {
            // Replaces the default info with the given icon and its position in iconset.
            this.Initialize(iconset, icon, index);
        }

        internal override ThresholdConditionBase Owner 
        {
            get 
            {
                // The format that owns the collection, which supplies the current icon set.
                return _owner.Owner;
            }
        }

        internal IconSetCriterionCollection OwnerCollection
        {
            get
            {
                return _owner;
            }
        }

        /// <summary>
        /// Strongly typed reference to Comparison with no range checks.
        /// Allows access to internal values.
        /// </summary>
        public ThresholdComparison Comparison 
        {
            get
            {
                return _comparison;
            }
            set
            {
                if (value != _comparison)
                {
                    // UpdateField performs the assignment; the guard above avoids recording an
                    // unchanged value.
                    _ChangeInfos[IconCriterion.ComparisonID].UpdateField(this, ref _comparison, value, false);
                }
            }
        }

        /// <summary>
        /// Strongly typed reference to IconInternal with range checks.
        /// </summary>
        public FormatConditionIcon Icon
        {
            get
            {
                return _iconInfo._icon;
            }
            set
            {
                if (value != _iconInfo._icon)
                {
                    // The icon set starts as the owning format's set. Because it is passed by ref,
                    // the info stores whatever set GetIndexOfIcon leaves there.
                    FormatConditionIconSet iconSet = (_owner.Owner).IconSet;
                    int index = IconSetConditionalFormat.GetIndexOfIcon(value, ref iconSet);
                    // Assigned through IconInternal so the change is recorded.
                    IconInternal = new IconCriterionInfo(value, iconSet, index);
                }
            }
        }

        /// <summary>
        /// Sets the icon the same way as the Icon setter, but writes the field directly, so no
        /// change is recorded.
        /// </summary>
        internal void InitializeIcon(FormatConditionIcon icon)
        {
            FormatConditionIconSet iconSet = (_owner.Owner).IconSet;
            int index = IconSetConditionalFormat.GetIndexOfIcon(icon, ref iconSet);
            _iconInfo = new IconCriterionInfo(icon, iconSet, index);
        }

        /// <summary>
        /// Direct reference to Icon with no range checks.
        /// Allows access to internal values.
        /// </summary>
        internal IconCriterionInfo IconInternal
        {
            get
            {
                return _iconInfo;
            }
            set
            {
                // Uses the struct's ==, which ignores _indexInIconSet; a new value with the same
                // icon and set is not stored.
                if (value != _iconInfo)
                {
                    // UpdateField performs the assignment through the ref field.
                    _ChangeInfos[IconCriterion.IconInfoID].UpdateField(this, ref _iconInfo, value, false);                
                }
            }
        }

        /// <summary>
        /// Strongly typed reference to the the IconSet that the icon came from.
        /// </summary>
        public FormatConditionIconSet IconSet
        {
            get
            {
                return _iconInfo._iconSet;
            }
        }

        /// <summary>
        /// Internal member to track the index of this IconSetCriterion within its collection.
        /// </summary>
        internal int Index
        {
            get
            {
                return _index;
            }
        }

        /// <summary>
        /// True when the icon does not sit at this criterion's own index in the owner's current
        /// set. Example: criterion 1 holding the icon at index 1 of that set is not custom; holding
        /// the icon at index 2, or an icon from another set, it is.
        /// </summary>
        internal bool IsCustom
        {
            get
            {
                return _iconInfo._indexInIconSet != this.Index || _iconInfo._iconSet != this._owner.Owner.IconSet;
            }
        }

        internal int IndexInIconSet
        {
            get
            {
                return _iconInfo._indexInIconSet;
            }
        }

        internal IconCriterion Clone(IconSetCriterionCollection targetOwner)
        {
            // The clone keeps this index but belongs to targetOwner; InitializeFrom copies the
            // comparison and icon info.
            IconCriterion newCriterion = new IconCriterion(targetOwner, _index);
            newCriterion.InitializeFrom(this, false);
            return newCriterion;
        }

        private static ChangeInfo CreateChangeInfo<TValue>(string name, Func<IconCriterion, TValue> getter, Action<IconCriterion, TValue> setter, Action<IconCriterion, TValue> setterCore = null, bool isUndoable = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
        {
            return new ChangeInfo<IconCriterion, TValue>(name, ExcelChangeAction.ConditionalFormat, getter, setter, setterCore, isUndoable, permissionsRequired, false, null, null);
        }

        private static ChangeInfo[] CreateChangeInfos()
        {
            // Sized 2 to match the two IDs below NextID.
            var infos = new ChangeInfo[2];

            // Slot 0 matches ComparisonID.
            ChangeInfo.PopulateArray(infos, 0, 
                CreateChangeInfo(
                    "Comparison", 
                    d => d.Comparison, 
                    (d, v) => d.Comparison = v));

            // Slot 1 matches IconInfoID; replaying goes through IconInternal and its equality
            // guard.
            ChangeInfo.PopulateArray(infos, 1,
                CreateChangeInfo(
                    "IconInternal",
                    d => d.IconInternal,
                    (d, v) => d.IconInternal = v));

            return infos;
        }

        internal static int GetThresholdCount(FormatConditionIconSet iconSet)
        {
            // The threshold count is the number of icons GetIcons returns for the set.
            FormatConditionIcon[] icons = IconSetConditionalFormat.GetIcons(iconSet, false);
            return icons.Length;
        }

        internal void Initialize(FormatConditionIconSet iconSet, FormatConditionIcon icon, int index)
        {
            _index = this.Index;
            // Resolves the icon's position in the set; iconSet is passed by ref and may be updated
            // by the call.
            int indexInIconSet = IconSetConditionalFormat.GetIndexOfIcon(icon, ref iconSet);
            // Written directly, so initialization records no change.
            _iconInfo = new IconCriterionInfo(icon, iconSet, indexInIconSet);
        }


        #endregion Private/Internal Members

        #region Base Class Overrides

        internal override void InitializeFrom(CriterionBase source, bool keepSourceFormatting)
        {
            // Base state is copied first.
            base.InitializeFrom(source, keepSourceFormatting);

            IconCriterion thresholdCriterion = source as IconCriterion;

            _comparison = thresholdCriterion._comparison;

            // The comparison and icon info are copied directly, bypassing the setters, so no
            // change is recorded.
            _iconInfo = thresholdCriterion._iconInfo;
        }

        /// <summary>
        /// Called when any of the properties of a associated ConditionValue is changed.  This allows
        /// the criterion to notify the parent that it needs to be evaluated / updated.
        /// </summary>
        /// <param name="sender">The ConditionValue raising the event.</param>
        /// <param name="propertyName">The name of the property changing.</param>
        internal override void OnConditionValuePropertyChanged(ConditionValue sender, string propertyName)
        {
            // The property name is prefixed, so a change to property X of the value reaches the
            // collection as "Value.X".
            _owner.OnCriterionPropertyChanged(this, "Value." + propertyName);
        }

        internal override void ValidateValueType(ConditionValue sender, double value, FormatConditionValueType valueType)
        {
            switch (valueType)
            {
                // These four value types are rejected for icon thresholds; the exception message
                // is built from the LE_InvalidValueType resource and the value type.
                case FormatConditionValueType.LowestValue:
                case FormatConditionValueType.HighestValue:
                case FormatConditionValueType.AutomaticMinimum:
                case FormatConditionValueType.AutomaticMaximum:
                    throw new System.ArgumentException(Utilities.GetString("LE_InvalidValueType", valueType));
            }

            int count = _owner.Count;
            int index = this.Index;
            IconCriterion thresholdCriterion = index > 0 ? _owner[index - 1] : null;
            IconCriterion nextCriterion = index < count - 1 ? _owner[index + 1] : null;
        }

        internal override bool ShouldSerialize()
        {
            // Icon criteria are always serialized.
            return true;
        }

        #endregion Base Class Overrides
    }
}
