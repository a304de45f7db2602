using System;
using System.Collections.Generic;
using System.Globalization;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
    // Description: Specifies a pattern of text and a TextOperator enum for comparing
    // that text with the value of the cell(s) referenced by the ConditionalFormat
    public sealed class TextOperatorConditionalFormat : ConditionalFormatBase
    {
        internal const string TextPropertyName = "Text";
        internal const string TextOperatorPropertyName = "TextOperator";

        /// <summary>
        /// Each template takes the cell reference as {0} and the pattern as {1}; the pattern is
        /// inserted inside quotes with any quote doubled, and LEN of the pattern fixes how many characters LEFT
        /// compares.
        /// </summary>
        internal const string Formula_BeginsWith = "LEFT({0},LEN(\"{1}\"))=\"{1}\"";
        /// <summary>
        /// SEARCH raises an error when the pattern is absent, so NOT(ISERROR(...)) is true exactly
        /// when the text is found, with case ignored.
        /// </summary>
        internal const string Formula_Contains = "NOT(ISERROR(SEARCH(\"{1}\",{0})))";
        /// <summary>
        /// Inverse of the contains template: true when SEARCH fails to find the pattern.
        /// </summary>
        internal const string Formula_NotContains = "ISERROR(SEARCH(\"{1}\",{0}))";
        internal const string Formula_EndsWith = "RIGHT({0},LEN(\"{1}\"))=\"{1}\"";

        private string _text;
        /// <summary>
        /// Set lazily on the first comparison and reset by DirtyCachedValues, so a cached value
        /// from an earlier Text or culture is never reused.
        /// </summary>
        private string _textLowered;                     // Cache the lower case version of _text once we compare against it. Used only during calc engine eval.
        private FormatConditionTextOperator _textOperator;

        #region ChangeInfos

        private const int TextID = 0;
        private const int TextOperatorID = 1;
        private const int NextID = 2;

        /// <summary>
        /// Indexed by TextID and TextOperatorID, so these ids must stay equal to the slots filled
        /// in CreateChangeInfos.
        /// </summary>
        private static readonly ChangeInfo[] _ChangeInfos = TextOperatorConditionalFormat.CreateChangeInfos();
        private static ChangeInfo CreateChangeInfo<TValue>(string name, Func<TextOperatorConditionalFormat, TValue> getter,
            Action<TextOperatorConditionalFormat, TValue> setter, Action<TextOperatorConditionalFormat, TValue> setterCore = null,
            bool isUndoable = true,
            WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
        {
            return new ChangeInfo<TextOperatorConditionalFormat, TValue>(name,
                ExcelChangeAction.ConditionalFormat, getter, setter, setterCore, isUndoable, permissionsRequired);
        }

        private static ChangeInfo[] CreateChangeInfos()
        {
            // Array size must match NextID; a new id needs both a larger array and its own
            // PopulateArray call.
            ChangeInfo[] changeInfos = new ChangeInfo[2];
            ChangeInfo.PopulateArray(changeInfos, TextOperatorConditionalFormat.TextID,
             TextOperatorConditionalFormat.CreateChangeInfo(TextOperatorConditionalFormat.TextPropertyName, d => d.Text, (d, v) => d.Text = v));
            ChangeInfo.PopulateArray(changeInfos, TextOperatorConditionalFormat.TextOperatorID,
             TextOperatorConditionalFormat.CreateChangeInfo(TextOperatorConditionalFormat.TextOperatorPropertyName, d => d.TextOperator, (d, v) => d.TextOperator = v));

            return changeInfos;
        }
        #endregion ChangeInfos

        #region A_Ctor
        private TextOperatorConditionalFormat() { }

        /// <summary>
        /// With no text given the condition never matches, because MeetsCriteria only compares when
        /// the pattern is non-empty.
        /// </summary>
        internal TextOperatorConditionalFormat(IList<WorksheetRegion> regions, string text = null, FormatConditionTextOperator textOperator = FormatConditionTextOperator.Contains)
            : base(regions, FormatConditionType.TextString)
        {
            this._text = text;
            this._textOperator = textOperator;
        }
        #endregion //A_Ctor

        #region Base class overrides

        #region CreateInstance
        internal override ConditionBase CreateInstance()
        {
            return new TextOperatorConditionalFormat();
        } 
        #endregion //CreateInstance

        #region DirtyCachedValues
        internal override void DirtyCachedValues()
        {
            base.DirtyCachedValues();

            // Cleared here so the next MeetsCriteria lowers the pattern again from the current
            // text and culture.
            this._textLowered = null;
        }
        #endregion //DirtyCachedValues

        #region InitializeFrom
        internal override void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
        {
            base.InitializeFrom(source, keepSourceFormatting);

            // The source is assumed to be of this same type; any other type leaves src null and
            // the field copies throw.
            TextOperatorConditionalFormat src = source as TextOperatorConditionalFormat;

            this._text = src._text;
            this._textOperator = src._textOperator;
        } 
        #endregion //InitializeFrom

        #region MeetsCriteria

        internal override ConditionMatchResult MeetsCriteria(object cellValue, int rowIndex, int columnIndex, Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.RefBase cellRef)
        {
            // Non-string values (numbers, booleans, errors) become null here and go through the
            // empty-cell branch.
            string text = cellValue as string;

            bool isMatch = false;

            //then match to desired operator - ALSO lets do case insensitive
            if (!string.IsNullOrEmpty(_text))
            {// IMPORTANT check for empty text string when searching, too, since the value is null for a cell with no contents
                // A null cell or one shorter than the pattern cannot contain it, so only
                // DoesNotContain can match; this also keeps the Substring calls below in range.
                if (text == null || text.Length < _text.Length)
                {
                    //the only time a cell can contain this is if it is null or empty     
                    isMatch = _textOperator == FormatConditionTextOperator.DoesNotContain;
                }
                else
                {
                    // Both sides are lowered with the workbook culture so the comparison ignores
                    // case in the same way for the pattern and the cell.
                    CultureInfo cultureInfo = this.Workbook.CultureResolved;
                    if (this._textLowered == null)
                        this._textLowered = _text.ToLower(cultureInfo);

                    string lowcase = text.ToLower(cultureInfo);

                    switch (_textOperator)
                    {
                        case FormatConditionTextOperator.BeginsWith:
                            isMatch = lowcase.Substring(0, _text.Length) == this._textLowered;
                            break;
                        case FormatConditionTextOperator.EndsWith:
                            // Start index is the cell length minus the pattern length; for
                            // "report.xls" with pattern "xls" this is 10 - 3 = 7.
                            isMatch = lowcase.Substring((text.Length - _text.Length), _text.Length) == this._textLowered;
                            break;
                        case FormatConditionTextOperator.Contains:
                            isMatch = lowcase.Contains(_textLowered);
                            break;
                        case FormatConditionTextOperator.DoesNotContain:
                        // Any unrecognized operator value is treated as DoesNotContain.
                        default:    // equivalent to FormatConditionTextOperator.DoesNotContain
                            isMatch = !lowcase.Contains(_textLowered);
                            break;
                    }
                }
            }

            // An empty or null pattern leaves isMatch false, so it never matches under any
            // operator.
            return isMatch ? ConditionMatchResult.Match : ConditionMatchResult.NoMatch;

        }
        #endregion //MeetsCriteria

        #endregion //Base class overrides

        #region Properties

        #region Text

        public string Text
        {
            get { return this._text; }
            set
            {
                // Writing an equal value is skipped, so no change record or undo entry is produced
                // for it.
                if (value != this._text)
                {
                    TextOperatorConditionalFormat._ChangeInfos[TextOperatorConditionalFormat.TextID].UpdateField(this, ref this._text, value);
                }
            }
        }

        #endregion //Text

        #region TextOperator

        public FormatConditionTextOperator TextOperator
        {
            get { return this._textOperator; }
            set
            {
                if (value != this._textOperator)
                {
                    TextOperatorConditionalFormat._ChangeInfos[TextOperatorConditionalFormat.TextOperatorID].UpdateField(this, ref this._textOperator, value);
                }
            }
        }

        #endregion //TextOperator 

        /// <summary>
        /// Indicates whether the conditional format should be evaluated against numbers. If no numbers are ever returned, or this property returns false, calculation speed is increased at times.
        /// </summary>
        internal override bool TestsNumbers
        {
            get { return false; }
        }

        /// <summary>
        /// Indicates whether the conditional format should be evaluated against strings. If no strings are ever returned, or this property returns false, calculation speed is increased at times.
        /// </summary>
        internal override bool TestsStrings
        {
            get { return true; }
        }

        #endregion //Properties

        #region Methods

        #region GetFormulaForSerialization

        /// <summary>
        /// Returns null for an operator outside the four handled ones. With rangeSpecifier "A1",
        /// text "ab" and BeginsWith the result is LEFT(A1,LEN("ab"))="ab".
        /// </summary>
        internal static string GetFormulaForSerialization(string text, FormatConditionTextOperator containsOperator, string rangeSpecifier = "A1")
        {
            string formula = null;
            if (text != null)
                text = text.Replace("\"", "\"\"");
            switch (containsOperator)
            {
                case FormatConditionTextOperator.BeginsWith:
                    formula = string.Format(Formula_BeginsWith, rangeSpecifier, text);
                    break;
                case FormatConditionTextOperator.EndsWith:
                    formula = string.Format(Formula_EndsWith, rangeSpecifier, text);
                    break;
                case FormatConditionTextOperator.Contains:
                    formula = string.Format(Formula_Contains, rangeSpecifier, text);
                    break;
                case FormatConditionTextOperator.DoesNotContain:
                    formula = string.Format(Formula_NotContains, rangeSpecifier, text);
                    break;
                default:
                    break;
            }

            return formula;
        }
        #endregion GetFormulaForSerialization 
        #endregion Methods
    }
}
