/*
 * Returns the fraction of a year between two dates under a day-count basis. It delegates the
 * arithmetic to CalcDateUtilities.YearFrac and rounds the result with
 * MathUtilities.RoundToExcelDisplayValue.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionYearFrac : BuiltInFunctionBase
    {
        #region Base class overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // The optional basis is the last argument and sits on top of the stack, so it is
            // popped only when three arguments were given.
            ExcelCalcValue basis = argumentCount == 3 ? numberStack.Pop() : null;
            ExcelCalcValue end_date = numberStack.Pop();
            ExcelCalcValue start_date = numberStack.Pop();

            DateTime startDate;
            // Dates are converted with the stack's culture, and a date that cannot be converted
            // gives #NUM here rather than #VALUE.
            if (false == start_date.ToDateTimeHelper(numberStack.Culture, out startDate, false, true))
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

            DateTime endDate;
            if (false == end_date.ToDateTimeHelper(numberStack.Culture, out endDate, false, true))
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

            // An omitted basis defaults to DayCountBasis.US_NASD_30_360; a supplied value must lie
            // in 0 to 4 before it is cast to the enum.
            int basisInt = basis != null ? basis.ToInt32() : (int)DayCountBasis.US_NASD_30_360;
            if ( basisInt < 0 || basisInt > 4 )
                return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

            double result = CalcDateUtilities.YearFrac(startDate, endDate, (DayCountBasis)basisInt);
            return new ExcelCalcValue( MathUtilities.RoundToExcelDisplayValue( result ) );
        }

        public override int MaxArgs
        {
            get { return 3; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }

        public override string Name
        {
            get { return "yearfrac"; }
        }

        #endregion //Base class overrides
    }
}
