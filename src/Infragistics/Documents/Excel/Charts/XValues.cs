using System;
using System.Collections.Generic;

using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Charts
{
    /// <summary>
    /// An object that represents the X values of a <see cref="Series"/> of a chart.
    /// </summary>
    public class XValues : SeriesValuesBase
    {
        #region Private/Internal Members

        /// <summary>
        /// Per-value level numbers from serialization. The number of distinct levels gives the area
        /// width.
        /// </summary>
        internal readonly int[] _levels;
        private Series _owner;
        internal bool? _plotByRows;
        internal XValuesDataType _dataType;
        /// <summary>
        /// Number of cells per category, i.e. the number of text levels. 1 means single-level
        /// categories.
        /// </summary>
        internal int _areaWidth = 1;

        #endregion // Private/Internal Members

        #region Constructors

        /// <summary>
        /// Creates an instance of <see cref="XValues"/> object.
        /// </summary>
        /// <param name="values">Series values.</param>
        public XValues(System.Collections.IEnumerable values)
            : base(values)
        {

        }

        internal XValues(XValuesDataType dataType, System.Collections.IEnumerable values, int[] levels)
            : base(values)
        {
            _dataType = dataType;
            _levels = levels;
        }

        internal XValues(Sheet sheet, SingleTargetFormula formula, XValuesDataType dataType, object[] values, int[] levels)
            : base(sheet, formula, values, false)
        {
            _dataType = dataType;
            _levels = levels;
        }
        /// <summary>
        /// Creates an instance of <see cref="XValues"/> object.
        /// </summary>
        /// <param name="sheet">The chart sheet that this object belongs to.</param>
        /// <param name="formula">The series values formula.</param>
        /// <param name="cellReferenceMode">The reference mode with which the formula was created. <see cref="CellReferenceMode.A1"/> will be used by default.</param>
        public XValues(Sheet sheet, string formula, CellReferenceMode? cellReferenceMode = null)
            : base(sheet, formula, cellReferenceMode)
        {
        }

        internal XValues(Sheet sheet, bool plotByRows, XValuesDataType dataType, string formula, CellReferenceMode? cellReferenceMode = null)
            : base(sheet, formula, cellReferenceMode)
        {
            _dataType = dataType;
            _plotByRows = plotByRows;
        }
        #endregion // Constructors

        #region Overrides
        /// <summary>
        /// A changed range can change its shape, so the area width and data type are recomputed.
        /// </summary>
        internal override void OnFormulaChanged()
        {
            base.OnFormulaChanged();
            RefreshAreaWidth();
        }

        internal override SeriesValuesType ValuesType
        {
            get
            {
                if (_dataType == XValuesDataType.Number)
                    return SeriesValuesType.Numeric;
                else
                    return SeriesValuesType.String;
            }
        }

        internal Series Owner
        {
            get { return _owner; }
        }

        /// <summary>
        /// Returns an object array of the values evaluated from the formula associated with the object.
        /// If no formula is associated with the object the array returned contains the values specified
        /// at design time
        /// </summary>
        public override object[] GetValues()
        {
            // Multi-level categories are joined with spaces, e.g. ["East", "Q1"] becomes "East
            // Q1".
            if (_dataType != XValuesDataType.StringArray)
                return base.GetValues();

            // join the strings of each multi level value into a single space separated string
            GetXValuesResult result = this.GetXValues();
            List<object> values = new List<object>();

            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            char stdSeparator = ' ';

            foreach (var xVal in result.Values)
            {
                strBuilder.Clear();
                for (int i = 0; i < xVal.StringArrayValue.Length; i++)
                {
                    if (i > 0)
                        strBuilder.Append(stdSeparator);
                    strBuilder.Append(xVal.StringArrayValue[i]);
                }
                values.Add(strBuilder.ToString());
            }

            return values.ToArray();
        }

        /// <summary>
        /// Flat cell values, one per cell, without grouping into levels.
        /// </summary>
        internal object[] GetValuesFlat()
        {
            return base.GetValues();
        }
        #endregion // Overrides

        #region Internal/Private Methods

        /// <summary>
        /// This only ever switches to StringArray. It never switches back when the width drops to
        /// 1.
        /// </summary>
        private void VerifyDataType()
        {
            // if it's calculated as a string array then set the type
            if (_areaWidth > 1)
                _dataType = XValuesDataType.StringArray;
        }

        /// <summary>
        /// Levels {0, 0, 1, 1} give an area width of 2. Null or single-entry levels give 1.
        /// </summary>
        internal static XValues DeSerialize(Sheet sheet, SingleTargetFormula formula, object[] serializedValues, int[] levels, XValuesDataType dataType)
        {
            Infragistics.Documents.Core.Utilities.VerifyNotNull(sheet, "sheet");

            // the area width is the number of distinct levels
            int areaWidth = 1;
            if (levels != null && levels.Length > 1)
            {
                var set = new HashSet<int>();
                foreach (int level in levels)
                {
                    if (!set.Contains(level))
                        set.Add(level);
                }
                areaWidth = set.Count;
            }

            XValues rv;
            if (formula == null)
            {
                if (serializedValues == null || serializedValues.Length == 0)
                    return null;

                rv = new XValues(dataType, serializedValues, levels);
            }
            else
            {
                rv = new XValues(sheet, formula, dataType, serializedValues, levels);
            }

            // Set after construction, overriding anything the formula constructor derived.
            rv._areaWidth = areaWidth;
            rv._dataType = dataType;

            return rv;
        }

        internal GetXValuesResult GetXValues()
        {
            // Must run before the switch so a width above 1 is read as multi-level text.
            VerifyDataType();

            var values = base.GetValues();
            switch (_dataType)
            {
                
                case XValuesDataType.StringArray:
                    return GetXValues_StringArray(values, _areaWidth);

                case XValuesDataType.Number:
                    return GetXValues_Number(values);

                default:
                    return GetXValues_String(values);
            }
        }

        /// <summary>
        /// Values that cannot be converted, such as text or null, become 0 rather than being
        /// skipped, so indexes stay aligned.
        /// </summary>
        private static GetXValuesResult GetXValues_Number(object[] values)
        {
            List<XValue> newValues = new List<XValue>(values.Length);

            for (int i = 0; i < values.Length; i++)
            {
                object val = values[i];
                double numericValue = 0.0;

                try
                {
                    numericValue = Convert.ToDouble(val);
                }
                catch
                {
                }
                newValues.Add(new XValue { Index = i, Number = numericValue, StringValue = null, StringArrayValue = null });
            }

            return new GetXValuesResult(newValues, XValuesDataType.Number);
        }

        /// <summary>
        /// Null values stay null here, unlike the multi-level path, which uses an empty string.
        /// </summary>
        private
                static GetXValuesResult GetXValues_String(object[] values)
        {
            List<XValue> newValues = new List<XValue>(values.Length);

            for (int i = 0; i < values.Length; i++)
            {
                object val = values[i];
                string stringValue = val?.ToString();
                newValues.Add(new XValue { Index = i, Number = double.NaN, StringValue = stringValue, StringArrayValue = null });
            }

            return new GetXValuesResult(newValues, XValuesDataType.String);
        }

        /// <summary>
        /// Consecutive values are grouped into categories of areaWidth items. For example, 6 values
        /// with width 2 give 3 categories. With 5 values, the last category holds a single item.
        /// </summary>
        private static GetXValuesResult GetXValues_StringArray(object[] values, int areaWidth)
        {
            // areas will at least be 1 but if not validated by the deserializer then we'd
            // throw an exception due to a div by zero here so we'll just bump it up
            areaWidth = Math.Max(areaWidth, 1);
            List<List<string>> lists = new List<List<string>>(values.Length / areaWidth);

            List<string> activeList = null;
            int listIndex = 0;
            string stringValue;

            // construct list of lists. each list is a row
            for (int i = 0; i < values.Length; i++)
            {
                // check for the onset of a new list 
                if (listIndex == areaWidth)
                {
                    listIndex = 0;
                }

                // restart list if necessary
                if (listIndex == 0)
                {
                    activeList = new List<string>();
                    lists.Add(activeList);
                }

                stringValue = values[i] == null
                    ? string.Empty
                    : values[i].ToString();

                activeList.Add(stringValue);

                listIndex++;
            }

            // construct final result
            List<XValue> newValuesFinal = new List<XValue>(values.Length);

            for (int i = 0; i < lists.Count; i++)
            {
                string[] vals = lists[i].ToArray();

                newValuesFinal.Add(new XValue { Index = i, Number = double.NaN, StringValue = null, StringArrayValue = vals });
            }

            return new GetXValuesResult(newValuesFinal, XValuesDataType.StringArray);
        }

        internal void InitializeOwner(Series owner)
        {
            this._owner = owner;
        }

        /// <summary>
        /// When the plot order is unknown, it is inferred from the owner's value count. Without an
        /// owner or values, the width is left unchanged.
        /// </summary>
        internal void RefreshAreaWidth()
        {
            // the area width is only needed when the source range can produce multiple result shapes
            if (this._formula != null)
            {
                
                int valCount = 0;
                if (_plotByRows == null && this._owner != null)
                {
                    SeriesValues vals = this._owner.Values;
                    valCount = vals?.GetValues()?.Length ?? 0;
                }

                if (_plotByRows != null || valCount > 0)
                {
                    // we cant guess the plot order if we have a multi range token
                    if (this._formula.PostfixTokenList != null && this._formula.PostfixTokenList.Length == 1)
                    {
                        var a3dt = this._formula.PostfixTokenList[0] as Area3DToken;
                        if (a3dt != null)
                        {
                            CellAddressRange caddr = a3dt.CellAddressRange;
                            // For A1:C4, rowWidth is 4 (the number of rows) and columnWidth is 3
                            // (the number of columns).
                            int rowWidth = 1 + caddr.BottomRightCellAddress.Row - caddr.TopLeftCellAddress.Row;
                            int columnWidth = 1 + caddr.BottomRightCellAddress.Column - caddr.TopLeftCellAddress.Column;

                            // if we don't have a plot order defined then autodetect based on value count matching the column count
                            if (_plotByRows == null) 
                                _plotByRows = (columnWidth == valCount) 
                                    ? true 
                                    : false;

                            this._areaWidth = this._plotByRows.Value
                                ? rowWidth
                                : columnWidth;

                        }
                        else
                        {
                            _areaWidth = 1;
                        }
                    }
                }
            }

            // Runs even without a formula, so a deserialized width above 1 still marks the data as
            // multi-level.
            VerifyDataType();
        }
        #endregion // Internal/Private Methods
    }
}
