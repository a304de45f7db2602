/*
 * Holds the data of a chart series either as a fixed array of values or as a formula that is
 * evaluated against a sheet. GetValues evaluates the formula through GetCellValues when a formula
 * and sheet are present, turning each result into text or a number depending on ValuesType;
 * otherwise it returns a copy of the stored array. When cells are inserted or deleted, OnShift
 * works out which positions of the flattened value list are removed or added, passes them to the
 * owner's data points, shifts the formula and reports the old formula text so UndoShift can
 * restore it. OnFormulaChanged is the hook subclasses override to react after each formula change.
 */
using System;
using System.Collections.Generic;

using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.Serialization;

using CalcFunctionUtilities = Infragistics.Documents.Excel.CalcEngine.CalcFunctionUtilities;


namespace Infragistics.Documents.Excel.Charts
{
    /// <summary>
    /// An object that represents the collection of values of a <see cref="Series"/> of a chart.
    /// </summary>
    public abstract class SeriesValuesBase
    {
        #region Private/Internal Members
        /// <summary>
        /// Formula evaluation in GetValues leaves out hidden cells; SeriesName.GetNames passes
        /// false instead.
        /// </summary>
        internal const bool SkipHiddenCells = true;

        /// <summary>
        /// Fixed values, used only when there is no formula-and-sheet pair.
        /// </summary>
        internal object[] _values;
        internal Sheet _sheet;
        internal SingleTargetFormula _formula;
        /// <summary>
        /// Set nowhere in this file.
        /// </summary>
        internal string _originalString;

        #endregion // Private/Internal Members

        #region Constructors

        /// <summary>
        /// Creates an instance of <see cref="SeriesValuesBase"/> object.
        /// </summary>
        /// <param name="values">Series values.</param>
        public SeriesValuesBase(System.Collections.IEnumerable values)
        {
            Infragistics.Documents.Core.Utilities.VerifyNotNull(values, "values");
            this.SetValuesArray(values);
        }

        /// <summary>
        /// Creates an instance of <see cref="SeriesValuesBase"/> object.
        /// </summary>
        /// <param name="sheet">The chart sheet that this object belongs to.</param>
        /// <param name="formula">The series values formula.</param>
        /// <param name="cellReferenceMode">The reference mode with which the formula was created. <see cref="CellReferenceMode.A1"/> will be used by default.</param>
        protected SeriesValuesBase(Sheet sheet, string formula, CellReferenceMode? cellReferenceMode = null)
        {
            Infragistics.Documents.Core.Utilities.VerifyNotNull(sheet, "sheet");
            Infragistics.Documents.Core.Utilities.VerifyNotNull(formula, "sourceRange");

            _sheet = sheet;
            this.SetFormula(formula, cellReferenceMode);
        }

        /// <summary>
        /// Used when loading: the formula is anchored first, and the cached values are kept
        /// alongside it only when there are any.
        /// </summary>
        internal SeriesValuesBase(Sheet sheet, SingleTargetFormula formula, object[] values, bool dummy)
        {
            Infragistics.Documents.Core.Utilities.VerifyNotNull(sheet, "sheet");
            _sheet = sheet;
            _formula = formula;
            SetFormulaTargetReference();

            // SetValuesArray throws on an empty list, so empty or null input is skipped here.
            if (values != null && values.Length > 0)
                this.SetValuesArray(values);
        }

        #endregion // Constructors

        #region Virtual Properties

        /// <summary>
        /// Numeric by default; an override returning String makes GetValues produce display text
        /// instead of numbers.
        /// </summary>
        internal virtual SeriesValuesType ValuesType
        {
            get { return SeriesValuesType.Numeric; }
        }

        #endregion // Virtual Properties

        #region Instance Methods

        /// <summary>
        /// Returns an object array of the values evaluated from the formula associated with the object.
        /// If no formula is associated with the object the array returned contains the values specified
        /// at design time
        /// </summary>
        public virtual object[] GetValues()
        {
            // The formula takes precedence over stored values, so stored values are returned only
            // when no formula or no sheet is present.
            if (_sheet != null && _formula != null)
            {
                return GetCellValues<object>(_formula, _sheet, SkipHiddenCells, this.ValuesType == SeriesValuesType.String
                    ? args =>
                        {
                            var result = new object[args.Count];
                            for (int i = 0; i < result.Length; i++)
                                result[i] = GetStringValue(args[i]);
                            return result;
                        }
                    : (args =>
                        {
                            var result = new object[args.Count];
                            for (int i = 0; i < result.Length; i++)
                                result[i] = GetNumericValue(args[i]);
                            return result;
                        }));
            }
            else if (_values != null && _values.Length > 0)
            {
                // A copy is returned so callers cannot alter the stored array; an empty or missing
                // array yields null, not an empty array.
                var rv = new object[_values.Length];
                _values.CopyTo(rv, 0);
                return rv;
            }
            else
                return null;
        }
        #endregion // Instance Methods

        #region Internal/Private Methods

        /// <summary>
        /// Called after OnShift changes the formula and after UndoShift; empty here.
        /// </summary>
        internal virtual void OnFormulaChanged()
        {
        }

        /// <summary>
        /// Evaluates the formula as if placed at cell (0,0) of the sheet and flattens the result
        /// into a list of values. Any error result gives an empty array. The list comes from a
        /// shared cache and goes back to it after getValues returns, so getValues must copy what it
        /// needs and not keep the list.
        /// </summary>
        internal static T[] GetCellValues<T>(SingleTargetFormula formula, Sheet sheet, bool skipHiddenCells, Func<IList<ExcelCalcValue>, T[]> getValues)
        {
            var r = new TempCellCalcReference(false, sheet, new WorksheetCellAddress(0, 0));
            var rv = formula.EvaluateHelper(sheet.Workbook, r, false);
            if (rv.IsError)
                return new T[0];

            var args = CalcFunctionUtilities.GetValueList(10);
            ExcelCalcFunction.GetArguments(args, rv, false, skipHiddenCells, true);
            var result = getValues(args);
            CalcFunctionUtilities.CacheValueList(args);

            return result;
        }

        /// <summary>
        /// Converts one evaluated value for plotting: references resolve to their value, blanks and
        /// #N/A become null, other errors and strings become 0, booleans become a boxed int 1 or 0,
        /// and anything convertible becomes a double.
        /// </summary>
        internal static object GetNumericValue(ExcelCalcValue v)
        {
            if (v.IsReference)
            {
                var r = v.ToReference();
                return GetNumericValue(r.Value);
            }

            if (v.IsNull)
                return null;
            else if (v.IsError)
            {
                ExcelCalcErrorValue vErrVal = v.ToErrorValue();
                // #N/A maps to null rather than 0, so it stays distinct from a real zero.
                if (vErrVal.Code == ExcelCalcErrorCode.NA)
                    return null;
                else
                    return 0;
            }
            else if (v.IsString)
                return 0;
            else if (v.IsBoolean)
                return v.ToBoolean() ? 1 : 0;
            else if (true == v.ToDouble(out double vDbl))
                return vDbl;

            return null;
        }
        /// <summary>
        /// For a cell reference with a row, returns the cell's formatted text, ignoring column
        /// width; other values use their own text, with blank becoming an empty string.
        /// </summary>
        internal static string GetStringValue(ExcelCalcValue v)
        {
            if (v.IsReference)
            {
                var cellRef = v.ToReference() as CellCalcReferenceBase;
                if (cellRef != null)
                {
                    var row = cellRef.Row;
                    if (row != null)
                        return row.GetCellTextInternal(cellRef.ColumnIndex, TextFormatMode.IgnoreCellWidth);
                }
            }

            return v.IsNull ? "" : v.ToString();

        }

        internal bool IsReferencingAnythingInRegionImpl(Worksheet ws, WorksheetRegionAddress region)
        {
            if (_formula != null)
                return _formula.IsReferencingAnythingInRegion(ws.Workbook, ws, region);

            return false;
        }

        /// <summary>
        /// Data point adjustments are computed only when propID is 31, and before the formula is
        /// shifted, because the referenced regions must still be read at their pre-shift addresses.
        /// </summary>
        internal void OnShift(Series owner, int propID, Action<IChartObject, object> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
        {
            if (_formula == null || _sheet == null)
                return;

            // A negative shift amount marks a deletion; insertion is checked only when the
            // deletion branch is not taken, so at most one of deleted and inserted is set.
            bool isDelete = shiftOperation.ShiftAmount < 0;
            List<Tuple<bool, int, int>> changes = null;
            int currentVal = 0;
            if (propID == 31 /* Values */)
            {
                // intersection of region address of deleted/inserted shift operation and its overlapping dependency
                WorksheetRegionAddress? deleted = default(WorksheetRegionAddress?), inserted = default(WorksheetRegionAddress?);
                if (isDelete && shiftOperation.DeletedRegionAddress.HasValue && _formula.IsReferencingAnythingInRegion(_sheet.Workbook, shiftOperation.Worksheet, shiftOperation.DeletedRegionAddress.Value))
                    deleted = shiftOperation.DeletedRegionAddress;
                else if (shiftOperation.InsertedRegionAddress.HasValue && _formula.IsReferencingAnythingInRegion(_sheet.Workbook, shiftOperation.Worksheet, shiftOperation.InsertedRegionAddress.Value))
                    inserted = shiftOperation.InsertedRegionAddress;

                if (deleted.HasValue || inserted.HasValue)
                {
                    // Each referenced region adds its cells to one flattened values list, in
                    // order; currentVal tracks where the current region starts in that list.
                    var allReferencedRegions = _formula.GetAllReferencedRegions(_sheet.Workbook, shiftOperation.Worksheet);
                    if (allReferencedRegions.Length > 0)
                        changes = new List<Tuple<bool, int, int>>();

                    foreach (var rgnAddr in allReferencedRegions)
                    {
                        // A region one column wide is read by rows; any wider region is measured
                        // and offset by columns.
                        bool IsVertical = rgnAddr.Width == 1;
                        int first = IsVertical ? rgnAddr.FirstRowIndex : rgnAddr.FirstColumnIndex;

                        if (isDelete)
                        {
                            var intersection = deleted.HasValue
                                ? WorksheetRegionAddress.Intersection(rgnAddr, deleted.Value)
                                : default(WorksheetRegionAddress?);

                            if (intersection.HasValue)
                                changes.Add(CalculateChangeRange(true, currentVal, rgnAddr, IsVertical, intersection));
                        }
                        else
                        {
                            var intersection = inserted.HasValue
                                ? WorksheetRegionAddress.Intersection(rgnAddr, inserted.Value)
                                : default(WorksheetRegionAddress?);

                            if (intersection.HasValue)
                            {
                                bool insertedRegionBeforeOrSame = false;
                                int insertedFirst = IsVertical ? inserted.Value.FirstRowIndex : inserted.Value.FirstColumnIndex;

                                // only count the insertion when it starts at or after the first index of the referenced region
                                if (insertedFirst >= first)
                                    insertedRegionBeforeOrSame = true;

                                if (insertedRegionBeforeOrSame)
                                {
                                    if (IsVertical)
                                        intersection = intersection.Value.WithLastRowIndex(intersection.Value.FirstRowIndex + shiftOperation.ShiftAmount - 1);
                                    else
                                        intersection = intersection.Value.WithLastColumnIndex((short)(intersection.Value.FirstColumnIndex + shiftOperation.ShiftAmount - 1));

                                    changes.Add(CalculateChangeRange(false, currentVal, rgnAddr, IsVertical, intersection));
                                }
                            }
                        }

                        // advance the index into the flattened values array by the number of values in this region
                        currentVal += IsVertical ? rgnAddr.Height : rgnAddr.Width;
                    }
                }
            }

            // Captured in A1 mode before shifting so the callback can hand back the old text for
            // UndoShift.
            var originalValue = _formula.ToString(CellReferenceMode.A1, _sheet.Workbook.CultureResolved);

            // Data points, the OnFormulaChanged hook and the callback are updated only when
            // OnCellsShifted reports that the formula changed; currentVal then holds the total
            // number of values across all regions.
            if (_formula.OnCellsShifted(_sheet, shiftOperation, ReferenceShiftType.MaintainReference))
            {
                if (changes != null && changes.Count >= 0)
                    owner.DataPointCollection.OnSeriesShift(currentVal, changes, callback);

                this.OnFormulaChanged();
                callback(owner, Tuple.Create(propID, originalValue));
            }
        }

        /// <summary>
        /// Builds (isDelete, start index in the flattened list, count). Example: a vertical region
        /// on rows 1 to 9 starting at list index 0 whose intersection covers rows 4 and 5 gives
        /// start 0 + (4 - 1) = 3 and count 2.
        /// </summary>
        private static Tuple<bool, int, int> CalculateChangeRange(bool isDelete, int currentIndex, WorksheetRegionAddress rgnAddr, bool IsVertical, WorksheetRegionAddress? deletedIntersection)
        {
            int currentTempShift = currentIndex
                                 + (IsVertical
                                    ? deletedIntersection.Value.FirstRowIndex - rgnAddr.FirstRowIndex
                                    : deletedIntersection.Value.FirstColumnIndex - rgnAddr.FirstColumnIndex
                                    );
            int temp = IsVertical ? deletedIntersection.Value.Height : deletedIntersection.Value.Width;
            return Tuple.Create(isDelete, currentTempShift, temp);
        }

        /// <summary>
        /// Requires a formula and sheet. Returns the current text with propID so a later call can
        /// reverse this undo.
        /// </summary>
        internal object UndoShift(int propID, string formula)
        {
            var current = _formula.ToString(CellReferenceMode.A1, _sheet.Workbook.CultureResolved);

            SetFormula(formula, CellReferenceMode.A1);
            OnFormulaChanged();

            return Tuple.Create(propID, current);
        }

        /// <summary>
        /// The parser expects a leading '=', so text without one gets it prepended; empty or null
        /// text is passed through unchanged.
        /// </summary>
        private void SetFormula(string formula, CellReferenceMode? cellReferenceMode)
        {
            if (formula != null && formula.Length > 0 && formula[0] != '=')
                formula = "=" + formula;

            _formula = ConditionBase.ParseSingleTargetFormula(formula, _sheet.Workbook, cellReferenceMode, default(FormulaType), 0, 0, null);
            SetFormulaTargetReference();
        }

        /// <summary>
        /// Anchors the formula to cell (0,0) of the sheet; does nothing when there is no formula.
        /// </summary>
        private void SetFormulaTargetReference()
        {
            if (_formula != null)
            {
                var r = new TempCellCalcReference(true, _sheet, new WorksheetCellAddress(0, 0));
                _formula.SetTargetReference(r, _sheet.Workbook, false);
            }
        }

        /// <summary>
        /// Copies the enumerable into a list, then throws when the list is empty or holds any
        /// element that is not null, not a string and not IConvertible. For example, numbers and
        /// strings pass, while an empty list or a list containing an arbitrary object throws.
        /// </summary>
        private void SetValuesArray(System.Collections.IEnumerable values)
        {
            List<object> list = new List<object>();
            foreach (object o in values)
                list.Add(o);

            bool isValid = true;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] is string || list[i] == null || list[i] is IConvertible)
                    isValid = false;
                else
                {
                    isValid = true;
                    break;
                }
            }

            // Reaching here with isValid true means either the loop never ran or it broke on an
            // element of another kind.
            if (isValid)
                throw new ArgumentException(Utilities.GetString("LE_ArgumentException_InvalidSeriesValues"));

            _values = list.ToArray();
        }
        #endregion // Internal/Private Methods
    }

    /// <summary>
    /// An object that represents the values of a <see cref="Series"/> of a chart.
    /// </summary>
    public class SeriesValues : SeriesValuesBase
    {
        #region Private/Internal Members

        internal readonly int[] _levels;
        /// <summary>
        /// Set only by the public sheet-and-range constructor; true when colorBy is
        /// SecondaryCategory.
        /// </summary>
        internal bool _colorBySecondaryCategoryValues;

        #endregion // Private/Internal Members

        #region Constructors

        /// <summary>
        /// Creates an instance of <see cref="SeriesValues"/> object.
        /// </summary>
        /// <param name="values">Series values.</param>
        public SeriesValues(System.Collections.IEnumerable values)
            : base(values)
        {
        }

        internal SeriesValues(Sheet sheet, SingleTargetFormula formula, object[] values, bool dummy)
            : base(sheet, formula, values, dummy)
        {
        }

        /// <summary>
        /// Creates an instance of <see cref="SeriesValues"/> object.
        /// </summary>
        /// <param name="sheet">The chart sheet that this object belongs to.</param>
        /// <param name="sourceRange">The series values formula.</param>
        /// <param name="cellReferenceMode">The reference mode with which the formula was created. <see cref="CellReferenceMode.A1"/> will be used by default.</param>
        /// <param name="colorBy">Determines whether the values are colored by their numerical value or by the secondary category.</param>
        public SeriesValues(Sheet sheet, string sourceRange, CellReferenceMode? cellReferenceMode = null, SeriesValuesColorBy colorBy = SeriesValuesColorBy.NumericalValue)
            : base(sheet, sourceRange, cellReferenceMode)
        {
            _colorBySecondaryCategoryValues = colorBy == SeriesValuesColorBy.SecondaryCategory;
        }

        #endregion // Constructors

        #region Internal Methods

        /// <summary>
        /// Returns null when there is neither a formula nor any serialized value; the empty check
        /// also prevents the values constructor from throwing on an empty array.
        /// </summary>
        internal static SeriesValues DeSerialize(Sheet sheet, SingleTargetFormula formula, object[] serializedValues)
        {
            Infragistics.Documents.Core.Utilities.VerifyNotNull(sheet, "sheet");

            if (formula == null)
            {
                if (serializedValues == null || serializedValues.Length == 0)
                    return null;

                return new SeriesValues(serializedValues);
            }

            return new SeriesValues(sheet, formula, serializedValues, false);
        }

        /// <summary>
        /// Unlike GetValues, returns the stored array itself without evaluating or copying it, plus
        /// the formula's default text or null.
        /// </summary>
        internal object[] GetValues(out string formula, out int[] levels)
        {
            formula = _formula != null ? _formula.ToString() : null;
            levels = _levels;
            return _values;
        }

        #endregion // Internal Methods
    }
}
