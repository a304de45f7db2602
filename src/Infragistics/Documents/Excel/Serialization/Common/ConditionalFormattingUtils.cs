/*
 * Builds the formula text written out for conditional formats during serialization. The threshold
 * overload renders the condition's own Formula object to A1 text in the Excel2007 format. The
 * other overloads pick a fixed formula template by condition type and fill it with the reference
 * "A1". Types that match no case get null. The private helpers turn the top-left cell of a
 * condition's first region into a reference string.
 */
using System;

using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel.Serialization.Common
{
	internal static class ConditionalFormattingUtils
	{
		/// <summary>
		/// Returns null when the condition has no formula; otherwise the formula is evaluated
		/// through a string generator and returned with its equals sign removed.
		/// </summary>
		public static string GetFormula( ThresholdConditionBase condition )
		{
			Infragistics.Documents.Excel.Formula formula = condition.Formula;
			if ( formula == null )
				return null;

			// The formula's owning cell supplies the row and column that the generator context is
			// built around.
			Infragistics.Documents.Excel.WorksheetCellAddress address = formula.OwningCellAddress;

			Infragistics.Documents.Excel.FormulaUtilities.FormulaContext context =
				new Infragistics.Documents.Excel.FormulaUtilities.FormulaContext(
				condition.Worksheet,
				address.RowIndex, address.ColumnIndex,
				WorkbookFormat.Excel2007,
				formula,
				null,
				CellReferenceMode.A1 );

			FormulaStringGenerator gen = Infragistics.Documents.Excel.FormulaUtilities.FormulaStringGenerator.Initialize( context );

			// Evaluating the generator produces the formula text, which is read from
			// result.Result.
			EvaluationResult<string> result = gen.Evaluate();
			return Infragistics.Documents.Excel.ConditionalFormatting.FormulaConditionalFormat.RemoveEqualsSign( result.Result );
		}

		/// <summary>
		/// Picks a formula template from ConditionType, with cellReference standing for the cell
		/// being tested.
		/// </summary>
		public static string GetFormula(ConditionalFormatBase condition)
		{
            string cellReference = "A1";
		    if (String.IsNullOrEmpty(cellReference))
                return null;

		    string formula = null;
            switch (condition.ConditionType) {
                case FormatConditionType.DuplicateValues:
                case FormatConditionType.UniqueValues:
                    // Joins all of the condition's regions into one A1-mode reference list for
                    // COUNTIF.
                    string cellRefs = ConditionBase.RegionsToStringHelper(condition.Worksheet, condition.Regions, CellReferenceMode.A1, false, false, null, null);
                    string equals = condition.ConditionType == FormatConditionType.DuplicateValues ? ">" : "=";
                    // If cellRefs were "A1:A10", DuplicateValues gives "AND(COUNTIF(A1:A10,
                    // A1)>1,NOT(ISBLANK(A1)))", while UniqueValues uses "=1". Blank cells never
                    // match either condition.
                    formula = String.Format("AND(COUNTIF({0}, {1}){2}1,NOT(ISBLANK({1})))", cellRefs, cellReference, equals);
                    break;
                case FormatConditionType.NonBlank:
                    // TRIM makes a cell that holds only spaces count as blank, both here and in
                    // the Blank case.
                    formula = String.Format("LEN(TRIM({0}))>0", cellReference);
                    break;
                case FormatConditionType.NotContainsErrors:
                    formula = String.Format("NOT(ISERROR({0}))", cellReference);
                    break;
                case FormatConditionType.ContainsErrors:
                    formula = String.Format("ISERROR({0})", cellReference);
                    break;
                // Above and below average both produce the same AVERAGE text, so the direction is
                // not encoded in the formula.
                case FormatConditionType.AboveAverage:
                case FormatConditionType.BelowAverage:
                    formula = String.Format("AVERAGE({0})", cellReference);
                    break;
                case FormatConditionType.Blank:
                    formula = String.Format("LEN(TRIM({0}))=0", cellReference);
                    break;
                default:
                    formula = null;
                    break;
            }
		    return formula;
		}

        public static string GetFormula(TextOperatorConditionalFormat condition)
        {
            // A null text is treated as empty; the condition's own templates double any quote.
            return TextOperatorConditionalFormat.GetFormulaForSerialization(condition.Text ?? String.Empty, condition.TextOperator);
        }

        /// <summary>
        /// Maps DateOperator to a date-comparison template, and unmatched periods give null.
        /// </summary>
        public static string GetFormula(DateTimeConditionalFormat condition)
        {
            string cellReference = "A1";
            if (String.IsNullOrEmpty(cellReference))
                return null;

            string formula = null;
            switch (condition.DateOperator) {
                case FormatConditionTimePeriod.Today:
                    // FLOOR(x,1) drops the time-of-day fraction, so any time on today's date
                    // matches.
                    formula = String.Format("FLOOR({0},1)=TODAY()", cellReference);
                    break;
                case FormatConditionTimePeriod.Tomorrow:
                    formula = String.Format("FLOOR({0},1)=TODAY()+1", cellReference);
                    break;
                case FormatConditionTimePeriod.Yesterday:
                    formula = String.Format("FLOOR({0},1)=TODAY()-1", cellReference);
                    break;
                case FormatConditionTimePeriod.ThisWeek:
                    // With WEEKDAY returning 1 for Sunday, a Wednesday gives 4. That admits dates
                    // up to 3 days before and 3 days after today, which is Sunday through
                    // Saturday.
                    formula = String.Format("AND(TODAY()-ROUNDDOWN({0},0)<=WEEKDAY(TODAY())-1,ROUNDDOWN({0},0)-TODAY()<=7-WEEKDAY(TODAY()))", cellReference);
                    break;
                case FormatConditionTimePeriod.NextWeek:
                    // For a Wednesday, the day difference must be above 3 and below 11, which is
                    // next Sunday through next Saturday.
                    formula = String.Format("AND(ROUNDDOWN({0},0)-TODAY()>(7-WEEKDAY(TODAY())),ROUNDDOWN({0},0)-TODAY()<(15-WEEKDAY(TODAY())))", cellReference);
                    break;
                case FormatConditionTimePeriod.LastWeek:
                    // For a Wednesday, today minus the date must be 4 to 10, which is last
                    // Saturday back to last Sunday.
                    formula = String.Format("AND(TODAY()-ROUNDDOWN({0},0)>=(WEEKDAY(TODAY())),TODAY()-ROUNDDOWN({0},0)<(WEEKDAY(TODAY())+7))", cellReference);
                    break;
                case FormatConditionTimePeriod.LastSevenDays:
                    // This matches today and the six days before it, and excludes future dates.
                    formula = String.Format("AND(TODAY()-FLOOR({0},1)<=6,FLOOR({0},1)<=TODAY())", cellReference);
                    break;
                case FormatConditionTimePeriod.ThisMonth:
                    formula = null;
                    break;
                case FormatConditionTimePeriod.NextMonth:
                    // EDATE shifts today by one month. Comparing the year as well as the month
                    // keeps a December to January rollover correct.
                    formula = String.Format("AND(MONTH({0})=MONTH(EDATE(TODAY(),0+1)),YEAR({0})=YEAR(EDATE(TODAY(),0+1)))", cellReference);
                    break;
                case FormatConditionTimePeriod.LastMonth:
                    formula = String.Format("AND(MONTH({0})=MONTH(EDATE(TODAY(),0-1)),YEAR({0})=YEAR(EDATE(TODAY(),0-1)))", cellReference);
                    break;
                default:
                    formula = null;
                    break;
            }
            return formula;
        }
        
        private static string GetCellReferenceString( ConditionBase condition )
        {
            return GetCellReferenceString( condition.Regions );
        }

        private static string GetCellReferenceString( System.Collections.Generic.IList<WorksheetRegion> regions )
        {
            // An empty region list gives null, and otherwise only the first region is used.
            if ( regions.Count <= 0 )
                return null;
            return GetCellReferenceString( regions[ 0 ] );
        }

        private static string GetCellReferenceString( WorksheetRegion region )
        {
            // Formats the region's top-left cell as an A1-mode reference for Excel2007.
            return CellAddress.GetCellReferenceString(region.FirstRow, region.FirstColumn, WorkbookFormat.Excel2007, true, true, -1, -1, false, CellReferenceMode.A1);
        }
	}
}
