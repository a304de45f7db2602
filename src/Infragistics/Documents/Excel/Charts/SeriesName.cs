/*
 * Stores the name of a chart series either as literal text or as a formula that is evaluated
 * against a sheet. When both a formula and a sheet are present, ToString evaluates the formula
 * through GetNames and joins the non-empty results with single spaces; otherwise it falls back to
 * the literal name and then to the text kept from deserialization. OnShift and UndoShift form a
 * pair: OnShift reports the formula text from before a cell shift through a callback, and
 * UndoShift restores a given text while returning the current one.
 */
using System;

using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

using CalcFunctionUtilities = Infragistics.Documents.Excel.CalcEngine.CalcFunctionUtilities;


namespace Infragistics.Documents.Excel.Charts
{
    /// <summary>
    /// An object that represents the name of a <see cref="Series"/> of a chart.
    /// </summary>
    public class SeriesName
    {
        #region Private/Internal Members

        /// <summary>
        /// Literal name, set only by the single-string constructor; ToString uses it when there is
        /// no formula-and-sheet pair.
        /// </summary>
        internal readonly string _name;
        private readonly Sheet _sheet;
        /// <summary>
        /// Parsed name formula; null for literal names, so every formula path checks it together
        /// with _sheet.
        /// </summary>
        internal SingleTargetFormula _formula;
        /// <summary>
        /// Text read alongside a formula during deserialization; ToString returns it only when
        /// neither a formula with a sheet nor a non-empty literal name is present.
        /// </summary>
        internal string _originalValue;

        #endregion // Private/Internal Members

        #region Constructors

        /// <summary>
        /// Creates an instance of <see cref="SeriesName"/> object.
        /// </summary>
        /// <param name="name">The name of the series.</param>
        public SeriesName(string name)
        {
            _name = name;
        }

        /// <summary>
        /// Creates an instance of <see cref="SeriesName"/> object.
        /// </summary>
        /// <param name="sheet">The chart sheet that this object belongs to.</param>
        /// <param name="formula">The series name formula.</param>
        /// <param name="cellReferenceMode">The reference mode with which the formula was created. <see cref="CellReferenceMode.A1"/> will be used by default.</param>
        public SeriesName(Sheet sheet, string formula, CellReferenceMode? cellReferenceMode = null)
        {
            Infragistics.Documents.Core.Utilities.VerifyNotNull(sheet, "sheet");
            Infragistics.Documents.Core.Utilities.VerifyNotNull(formula, "formula");

            _sheet = sheet;
            // _sheet must be assigned first because SetFormula reads the workbook from it.
            this.SetFormula(formula, cellReferenceMode);
        }

        private SeriesName(Sheet sheet, SingleTargetFormula formula)
        {
            _sheet = sheet;
            _formula = formula;

            // Anchors an already parsed formula to cell (0,0) of the sheet, the same way
            // SetFormula does for text formulas.
            var r = new Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.TempCellCalcReference(true, _sheet, new WorksheetCellAddress(0, 0));
            _formula.SetTargetReference(r, _sheet.Workbook, false);
        }

        #endregion // Constructors

        #region Overrides
       
        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>A string representation of this instance.</returns>
        /// <remarks>
        /// <para class="body">The names referenced by the formula are separated with a single space.</para>
        /// </remarks>
        public override string ToString()
        {
            // Evaluated names are joined and empty entries dropped, e.g. names "Q1", "" and
            // "Sales" give "Q1 Sales". GetNames does not call back into ToString on this path,
            // because it only does so when the formula or sheet is missing.
            if (_formula != null && _sheet != null)
            {
                var names = GetNames();

                string str = "";
                for (int i = 0; i < names.Length; i++)
                {
                    if (!string.IsNullOrEmpty(names[i]))
                    {
                        if (str.Length > 0)
                            str += " ";
                        str += names[i];
                    }
                }
                return str;
            }
            else if (!string.IsNullOrEmpty(_name))
                return _name;
            else if (_originalValue != null)
                return _originalValue;
            else
                return null;
        }
        #endregion // Overrides

        #region Internal/Private Methods

        /// <summary>
        /// Returns null when there is neither a formula nor serialized text, a literal name when
        /// only text exists, and otherwise a formula-based name that also keeps the serialized
        /// text.
        /// </summary>
        internal static SeriesName DeSerialize(Sheet sheet, SingleTargetFormula formula, string serializedValue)
        {
            Infragistics.Documents.Core.Utilities.VerifyNotNull(sheet, "sheet");
            if (formula == null)
            {
                if (string.IsNullOrEmpty(serializedValue))
                    return null;
                else
                    return new SeriesName(serializedValue);
            }
            else
            {
                SeriesName rv = new SeriesName(sheet, formula);
                rv._originalValue = serializedValue;
                return rv;
            }
        }

        /// <summary>
        /// Evaluates the formula with hidden cells included (false), turning each value into its
        /// display text; without a formula or sheet it returns a one-element array holding
        /// ToString's result, which may be null.
        /// </summary>
        internal string[] GetNames()
        {
            return _sheet != null && _formula != null
                ? SeriesValuesBase.GetCellValues<string>(_formula, _sheet, false, args =>
                    {
                        var vs = new string[args.Count];
                        for (int i = 0; i < vs.Length; i++)
                            vs[i] = SeriesValuesBase.GetStringValue(args[i]);
                        return vs;
                    })
                : new[]{ this.ToString() };
        }

        /// <summary>
        /// A literal name references no cells, so only a formula can make this true.
        /// </summary>
        internal bool IsReferencingAnythingInRegionImpl(Worksheet ws, WorksheetRegionAddress region)
        {
            if (_formula != null)
                return _formula.IsReferencingAnythingInRegion(ws.Workbook, ws, region);

            return false;
        }

        /// <summary>
        /// The formula text is captured in A1 mode before shifting so the callback receives the
        /// pre-shift value that UndoShift can later restore; the callback runs only when
        /// OnCellsShifted reports a change.
        /// </summary>
        internal void OnShift(Series owner, int propID, Action<IChartObject, object> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
        {
            if (_formula == null || _sheet == null)
                return;

            var originalValue = _formula.ToString(CellReferenceMode.A1, _sheet.Workbook.CultureResolved);

            if (_formula.OnCellsShifted(_sheet, shiftOperation, ReferenceShiftType.MaintainReference))
                callback(owner, Tuple.Create(propID, originalValue));
        }

        /// <summary>
        /// Requires a formula and sheet. Returns the current text with propID so the same callback
        /// tuple shape can drive a redo.
        /// </summary>
        internal object UndoShift(int propID, string formula)
        {
            var current = _formula.ToString(CellReferenceMode.A1, _sheet.Workbook.CultureResolved);

            this.SetFormula(formula, CellReferenceMode.A1);

            return Tuple.Create(propID, current);
        }

        private void SetFormula(string formula, CellReferenceMode? cellReferenceMode)
        {
            // The parser expects a leading '=', so "Sheet1!A1" becomes "=Sheet1!A1"; empty or null
            // text is passed through unchanged.
            if (formula != null && formula.Length > 0 && formula[0] != '=')
                formula = "=" + formula;

            _formula = ConditionBase.ParseSingleTargetFormula(formula, _sheet.Workbook, cellReferenceMode, default(FormulaType), 0, 0, null);

            var r = new Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.TempCellCalcReference(true, _sheet, new WorksheetCellAddress(0, 0));
            _formula.SetTargetReference(r, _sheet.Workbook, false);
        }
        #endregion // Internal/Private Methods
    }
}
