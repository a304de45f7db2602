/*
 * Converts conditional-formatting enum values between the Office Open XML schema types (the ST_
 * enums read from and written to the workbook) and the library's own FormatCondition, DataBar and
 * icon-set enums, in both directions. Every method is static and keeps no state, so calls can be
 * made in any order. The To methods map a schema value to a library value, and the From methods
 * map it back. Values a method does not list fall back to a fixed default instead of throwing.
 * Text conditions are split in the library into a TextString type plus a
 * FormatConditionTextOperator, so writing one rebuilds the schema type from both parts.
 */
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	/// <summary>
	/// EnumConverter class
	/// </summary>
    internal static class EnumConverter
    {
        /// <summary>
        /// Maps a schema rule type to the library's condition type with a switch, leaving the
        /// starting default in place for any schema value that has no case.
        /// </summary>
        public static FormatConditionType ToFormatConditionType(ST_CfType value)
        {
            // The default makes unlisted schema types read as cell-value rules rather than
            // failing.
            var type = FormatConditionType.CellValue;
            switch (value)
            {
                case ST_CfType.expression:
                    type = FormatConditionType.Expression;
                    break;
                case ST_CfType.cellIs:
                    type = FormatConditionType.CellValue;
                    break;
                case ST_CfType.colorScale:
                    type = FormatConditionType.ColorScale;
                    break;
                case ST_CfType.dataBar:
                    type = FormatConditionType.DataBar;
                    break;
                case ST_CfType.iconSet:
                    type = FormatConditionType.IconSets;
                    break;
                case ST_CfType.top10:
                    type = FormatConditionType.Rank;
                    break;
                case ST_CfType.uniqueValues:
                    type = FormatConditionType.UniqueValues;
                    break;
                case ST_CfType.duplicateValues:
                    type = FormatConditionType.DuplicateValues;
                    break;
                // Four schema types collapse into one library type here, so the specific text test
                // is lost by this method and has to be carried separately as a
                // FormatConditionTextOperator. Round trip example: beginsWith becomes TextString,
                // and FromFormatConditionType(TextString) with no operator then returns cellIs,
                // not beginsWith.
                case ST_CfType.containsText:
                case ST_CfType.notContainsText:
                case ST_CfType.beginsWith:
                case ST_CfType.endsWith:
                    type = FormatConditionType.TextString;
                    break;
                case ST_CfType.containsBlanks:
                    type = FormatConditionType.Blanks;
                    break;
                case ST_CfType.notContainsBlanks:
                    type = FormatConditionType.NoBlanks;
                    break;
                case ST_CfType.containsErrors:
                    type = FormatConditionType.Errors;
                    break;
                case ST_CfType.notContainsErrors:
                    type = FormatConditionType.NoErrors;
                    break;
                case ST_CfType.timePeriod:
                    type = FormatConditionType.TimePeriod;
                    break;
                // Only the rule type is mapped here; nothing in this method reads any other part
                // of the aboveAverage rule.
                case ST_CfType.aboveAverage:
                    type = FormatConditionType.Average;
                    break;
            }
            return type;
        }

        /// <summary>
        /// Reverse of ToFormatConditionType; the optional text operator is what restores the four
        /// text types that ToFormatConditionType merges into TextString.
        /// </summary>
        public static ST_CfType FromFormatConditionType(FormatConditionType value, FormatConditionTextOperator? textOperator = null)
        {
            // A non-null operator wins over value entirely, so passing DataBar together with an
            // operator still yields a text type; callers must pass null for non-text rules.
            if (textOperator != null)
            {
                switch (textOperator.Value)
                {
                    case FormatConditionTextOperator.BeginsWith:
                        return ST_CfType.beginsWith;
                    case FormatConditionTextOperator.DoesNotContain:
                        return ST_CfType.notContainsText;
                    case FormatConditionTextOperator.EndsWith:
                        return ST_CfType.endsWith;
                    // Contains, and any operator value not listed above, becomes containsText.
                    default:
                        return ST_CfType.containsText;
                }
            }
            switch (value)
            {
                case FormatConditionType.CellValue:
                    return ST_CfType.cellIs;
                case FormatConditionType.Expression:
                    return ST_CfType.expression;
                case FormatConditionType.ColorScale:
                    return ST_CfType.colorScale;
                case FormatConditionType.DataBar:
                    return ST_CfType.dataBar;
                case FormatConditionType.Rank:
                    return ST_CfType.top10;
                case FormatConditionType.IconSets:
                    return ST_CfType.iconSet;
                case FormatConditionType.UniqueValues:
                    return ST_CfType.uniqueValues;
                case FormatConditionType.DuplicateValues:
                    return ST_CfType.duplicateValues;
                // TextString has no schema type of its own without an operator, so it leaves the
                // switch and takes the cellIs fallback below.
                case FormatConditionType.TextString:
                    break;
                case FormatConditionType.Blanks:
                    return ST_CfType.containsBlanks;
                case FormatConditionType.TimePeriod:
                    return ST_CfType.timePeriod;
                case FormatConditionType.Average:
                    return ST_CfType.aboveAverage;
                case FormatConditionType.NoBlanks:
                    return ST_CfType.notContainsBlanks;
                case FormatConditionType.Errors:
                    return ST_CfType.containsErrors;
                case FormatConditionType.NoErrors:
                    return ST_CfType.notContainsErrors;
            }
            // Reached for TextString without an operator and for any library value with no case.
            return ST_CfType.cellIs;
        }

        /// <summary>
        /// Extension on the nullable schema value, so it can be called on an attribute that may be
        /// absent; null and unlisted values both give Today.
        /// </summary>
        public static FormatConditionTimePeriod ToFormatConditionTimePeriod(this ST_TimePeriod? value)
        {
            var timePeroid = FormatConditionTimePeriod.Today;
            // Without this check, reading Value on a missing period would throw
            // InvalidOperationException.
            if (value != null)
            {
                switch (value.Value)
                {
                    case ST_TimePeriod.today:
                        timePeroid = FormatConditionTimePeriod.Today;
                        break;
                    case ST_TimePeriod.yesterday:
                        timePeroid = FormatConditionTimePeriod.Yesterday;
                        break;
                    case ST_TimePeriod.tomorrow:
                        timePeroid = FormatConditionTimePeriod.Tomorrow;
                        break;
                    case ST_TimePeriod.last7Days:
                        timePeroid = FormatConditionTimePeriod.LastSevenDays;
                        break;
                    case ST_TimePeriod.thisMonth:
                        timePeroid = FormatConditionTimePeriod.ThisMonth;
                        break;
                    case ST_TimePeriod.lastMonth:
                        timePeroid = FormatConditionTimePeriod.LastMonth;
                        break;
                    case ST_TimePeriod.nextMonth:
                        timePeroid = FormatConditionTimePeriod.NextMonth;
                        break;
                    case ST_TimePeriod.thisWeek:
                        timePeroid = FormatConditionTimePeriod.ThisWeek;
                        break;
                    case ST_TimePeriod.lastWeek:
                        timePeroid = FormatConditionTimePeriod.LastWeek;
                        break;
                    case ST_TimePeriod.nextWeek:
                        timePeroid = FormatConditionTimePeriod.NextWeek;
                        break;
                }
            }
            return timePeroid;
        }

        /// <summary>
        /// Inverse of ToFormatConditionTimePeriod, pairing each of the ten periods with its schema
        /// value.
        /// </summary>
        public static ST_TimePeriod FromFormatConditionTimePeriod(FormatConditionTimePeriod value)
        {
            switch (value)
            {
                case FormatConditionTimePeriod.Today:
                    return ST_TimePeriod.today;
                case FormatConditionTimePeriod.Tomorrow:
                    return ST_TimePeriod.tomorrow;
                case FormatConditionTimePeriod.Yesterday:
                    return ST_TimePeriod.yesterday;
                case FormatConditionTimePeriod.ThisWeek:
                    return ST_TimePeriod.thisWeek;
                case FormatConditionTimePeriod.NextWeek:
                    return ST_TimePeriod.nextWeek;
                case FormatConditionTimePeriod.LastWeek:
                    return ST_TimePeriod.lastWeek;
                case FormatConditionTimePeriod.LastSevenDays:
                    return ST_TimePeriod.last7Days;
                case FormatConditionTimePeriod.ThisMonth:
                    return ST_TimePeriod.thisMonth;
                case FormatConditionTimePeriod.NextMonth:
                    return ST_TimePeriod.nextMonth;
                case FormatConditionTimePeriod.LastMonth:
                    return ST_TimePeriod.lastMonth;
            }
            // Any period without a case is written as today, matching the read-side default.
            return ST_TimePeriod.today;
        }

        /// <summary>
        /// Splits one schema operator into either a comparison operator or a text operator, because
        /// the library keeps these in two separate enums; at most one output is set per call.
        /// </summary>
        public static void ToOperator(ST_ConditionalFormattingOperator value, out FormatConditionOperator? conditionOperator, out FormatConditionTextOperator? containsOperator)
        {
            // Both outputs are cleared first, as C# requires out parameters to be assigned on
            // every path, and so that a schema operator with no case returns null in both.
            conditionOperator = null;
            containsOperator = null;
            switch (value)
            {
                case ST_ConditionalFormattingOperator.lessThan:
                    conditionOperator = FormatConditionOperator.Less;
                    break;
                case ST_ConditionalFormattingOperator.lessThanOrEqual:
                    conditionOperator = FormatConditionOperator.LessEqual;
                    break;
                case ST_ConditionalFormattingOperator.equal:
                    conditionOperator = FormatConditionOperator.Equal;
                    break;
                case ST_ConditionalFormattingOperator.notEqual:
                    conditionOperator = FormatConditionOperator.NotEqual;
                    break;
                case ST_ConditionalFormattingOperator.greaterThanOrEqual:
                    conditionOperator = FormatConditionOperator.GreaterEqual;
                    break;
                case ST_ConditionalFormattingOperator.greaterThan:
                    conditionOperator = FormatConditionOperator.Greater;
                    break;
                case ST_ConditionalFormattingOperator.between:
                    conditionOperator = FormatConditionOperator.Between;
                    break;
                case ST_ConditionalFormattingOperator.notBetween:
                    conditionOperator = FormatConditionOperator.NotBetween;
                    break;
                // The outer case groups the four text operators and the inner switch on the same
                // value picks which one; for example notContains sets containsOperator to
                // DoesNotContain and leaves conditionOperator null.
                case ST_ConditionalFormattingOperator.containsText:
                case ST_ConditionalFormattingOperator.notContains:
                case ST_ConditionalFormattingOperator.beginsWith:
                case ST_ConditionalFormattingOperator.endsWith:
                    switch (value)
                    {
                        case ST_ConditionalFormattingOperator.containsText:
                            containsOperator = FormatConditionTextOperator.Contains;
                            break;
                        case ST_ConditionalFormattingOperator.notContains:
                            containsOperator = FormatConditionTextOperator.DoesNotContain;
                            break;
                        case ST_ConditionalFormattingOperator.beginsWith:
                            containsOperator = FormatConditionTextOperator.BeginsWith;
                            break;
                        case ST_ConditionalFormattingOperator.endsWith:
                            containsOperator = FormatConditionTextOperator.EndsWith;
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Overload for comparison operators; C# chooses between the two FromOperator overloads by
        /// the argument's enum type, so the caller picks the path by what it holds.
        /// </summary>
        public static ST_ConditionalFormattingOperator FromOperator(FormatConditionOperator conditionOperator)
        {
            switch (conditionOperator)
            {
                case FormatConditionOperator.Between:
                    return ST_ConditionalFormattingOperator.between;
                case FormatConditionOperator.NotBetween:
                    return ST_ConditionalFormattingOperator.notBetween;
                case FormatConditionOperator.Equal:
                    return ST_ConditionalFormattingOperator.equal;
                case FormatConditionOperator.NotEqual:
                    return ST_ConditionalFormattingOperator.notEqual;
                case FormatConditionOperator.Greater:
                    return ST_ConditionalFormattingOperator.greaterThan;
                case FormatConditionOperator.Less:
                    return ST_ConditionalFormattingOperator.lessThan;
                case FormatConditionOperator.GreaterEqual:
                    return ST_ConditionalFormattingOperator.greaterThanOrEqual;
                case FormatConditionOperator.LessEqual:
                    return ST_ConditionalFormattingOperator.lessThanOrEqual;
            }
            // A comparison operator with no case is written as greaterThan.
            return ST_ConditionalFormattingOperator.greaterThan;
        }

        /// <summary>
        /// Overload for text operators, giving the same results as FromFormatConditionTextOperator,
        /// including the containsText fallback.
        /// </summary>
        public static ST_ConditionalFormattingOperator FromOperator(FormatConditionTextOperator containsOperator)
        {
            switch (containsOperator)
            {
                case FormatConditionTextOperator.BeginsWith:
                    return ST_ConditionalFormattingOperator.beginsWith;
                case FormatConditionTextOperator.EndsWith:
                    return ST_ConditionalFormattingOperator.endsWith;
                case FormatConditionTextOperator.Contains:
                    return ST_ConditionalFormattingOperator.containsText;
                case FormatConditionTextOperator.DoesNotContain:
                    return ST_ConditionalFormattingOperator.notContains;
            }
            return ST_ConditionalFormattingOperator.containsText;
        }

        /// <summary>
        /// Maps the schema type of a threshold value to the library's value type; unlisted schema
        /// types keep the Percentage default.
        /// </summary>
        public static FormatConditionValueType ToFormatConditionValueType(ST_CfvoType value)
        {
            var valType = FormatConditionValueType.Percentage;
            switch (value)
            {
                case ST_CfvoType.num:
                    valType = FormatConditionValueType.Number;
                    break;
                case ST_CfvoType.percent:
                    valType = FormatConditionValueType.Percentage;
                    break;
                case ST_CfvoType.max:
                    valType = FormatConditionValueType.HighestValue;
                    break;
                case ST_CfvoType.min:
                    valType = FormatConditionValueType.LowestValue;
                    break;
                case ST_CfvoType.formula:
                    valType = FormatConditionValueType.Formula;
                    break;
                case ST_CfvoType.percentile:
                    valType = FormatConditionValueType.Percentile;
                    break;
                case ST_CfvoType.autoMin:
                    valType = FormatConditionValueType.AutomaticMinimum;
                    break;
                case ST_CfvoType.autoMax:
                    valType = FormatConditionValueType.AutomaticMaximum;
                    break;
            }
            return valType;
        }

        /// <summary>
        /// Inverse of ToFormatConditionValueType, with percent as the fallback so that both
        /// directions share the same default.
        /// </summary>
        public static ST_CfvoType FromFormatConditionValueType(FormatConditionValueType value)
        {
            switch (value)
            {
                case FormatConditionValueType.Number:
                    return ST_CfvoType.num;
                case FormatConditionValueType.Percentage:
                    return ST_CfvoType.percent;
                case FormatConditionValueType.Percentile:
                    return ST_CfvoType.percentile;
                case FormatConditionValueType.Formula:
                    return ST_CfvoType.formula;
                case FormatConditionValueType.LowestValue:
                    return ST_CfvoType.min;
                case FormatConditionValueType.HighestValue:
                    return ST_CfvoType.max;
                case FormatConditionValueType.AutomaticMinimum:
                    return ST_CfvoType.autoMin;
                case FormatConditionValueType.AutomaticMaximum:
                    return ST_CfvoType.autoMax;
            }
            return ST_CfvoType.percent;
        }

        /// <summary>
        /// Extension on the schema value; the explicit context value and any unlisted value both
        /// become Context.
        /// </summary>
        public static DataBarDirection ToDataBarDirection(this ST_DataBarDirection value)
        {
            switch (value)
            {
                case ST_DataBarDirection.rightToLeft:
                    return DataBarDirection.RightToLeft;
                case ST_DataBarDirection.leftToRight:
                    return DataBarDirection.LeftToRight;
            }
            // Also covers the schema's context value, which has no case above.
            return DataBarDirection.Context;
        }

        /// <summary>
        /// Only the two explicit directions are tested; Context and any other value are written as
        /// context.
        /// </summary>
        public static ST_DataBarDirection FromDataBarDirection(DataBarDirection value)
        {
            if (value == DataBarDirection.LeftToRight)
                return ST_DataBarDirection.leftToRight;
            else if (value == DataBarDirection.RightToLeft)
                return ST_DataBarDirection.rightToLeft;
            return ST_DataBarDirection.context;
        }

        /// <summary>
        /// Extension on the schema value; automatic and any unlisted value become Automatic.
        /// </summary>
        public static DataBarAxisPosition ToDataBarAxisPosition(this ST_DataBarAxisPosition value)
        {
            switch (value)
            {
                case ST_DataBarAxisPosition.middle:
                    return DataBarAxisPosition.Midpoint;
                case ST_DataBarAxisPosition.none:
                    return DataBarAxisPosition.None;
            }
            return DataBarAxisPosition.Automatic;
        }

        /// <summary>
        /// Inverse of ToDataBarAxisPosition, writing automatic for Automatic and any unlisted
        /// value.
        /// </summary>
        public static ST_DataBarAxisPosition FromDataBarAxisPosition(DataBarAxisPosition value)
        {
            switch (value)
            {
                case DataBarAxisPosition.None:
                    return ST_DataBarAxisPosition.none;
                case DataBarAxisPosition.Midpoint:
                    return ST_DataBarAxisPosition.middle;
            }
            return ST_DataBarAxisPosition.automatic;
        }

        /// <summary>
        /// Extension on the schema's gradient flag: true gives Gradient and false gives SolidColor.
        /// </summary>
        public static DataBarFillType ToDataBarFillType(this bool hasGradient)
        {
            return hasGradient ? DataBarFillType.Gradient : DataBarFillType.SolidColor;
        }

        /// <summary>
        /// Inverse of ToDataBarFillType; SolidColor or any other non-Gradient value writes false.
        /// </summary>
        public static bool DataBarFillTypeToHasGradient(DataBarFillType value)
        {
            return value == DataBarFillType.Gradient;
        }

        /// <summary>
        /// Produces the schema pair that identifies an icon: the icon-set type and the icon's
        /// position within that set.
        /// </summary>
        public static void FromFormatConditionIcon(FormatConditionIcon icon, FormatConditionIconSet iconSet, out ST_IconSetType iconSetType, out int index)
        {
            // iconSet is passed by ref, so GetIndexOfIcon may replace it, and the set converted on
            // the next line is whatever that call leaves in it, which keeps the index and the set
            // type consistent.
            index = IconSetConditionalFormat.GetIndexOfIcon(icon, ref iconSet);
            // Runs after the index lookup on purpose: calling it first would convert the set as
            // given rather than the set the index belongs to.
            iconSetType = Utilities.FromFormatConditionIconSet(iconSet);
        }

        /// <summary>
        /// Converts a <see cref="FormatConditionTextOperator"/>value to a <see cref="ST_ConditionalFormattingOperator"/> value.
        /// </summary>
        /// <param name="textOperator">The operator to convert</param>
        /// <returns>The corresponding <see cref="ST_ConditionalFormattingOperator"/> value.</returns>
        public static ST_ConditionalFormattingOperator FromFormatConditionTextOperator(FormatConditionTextOperator textOperator)
        {
            // Each of the four text operators has a matching schema operator.
            switch (textOperator)
            {
                case FormatConditionTextOperator.BeginsWith:
                    return ST_ConditionalFormattingOperator.beginsWith;
                case FormatConditionTextOperator.EndsWith:
                    return ST_ConditionalFormattingOperator.endsWith;
                case FormatConditionTextOperator.Contains:
                    return ST_ConditionalFormattingOperator.containsText;
                case FormatConditionTextOperator.DoesNotContain:
                    return ST_ConditionalFormattingOperator.notContains;
            }

            // Text operators with no case are written as containsText, the same fallback the text
            // FromOperator overload uses.
            return ST_ConditionalFormattingOperator.containsText;
        }
    }
}
