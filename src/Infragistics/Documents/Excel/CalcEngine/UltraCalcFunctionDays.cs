/*
 * Returns the whole-day difference between two dates, each given either as date text or as a
 * serial number. Text is parsed and turned into a workbook serial, while numbers are used
 * directly. Either value outside the accepted serial range gives #NUM.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionDays : BuiltInFunctionBase
    {
        #region Base class overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // The start date is the last argument, so it comes off the stack first.
            ExcelCalcValue dateStart = numberStack.Pop();
            ExcelCalcValue dateEnd = numberStack.Pop();

            double serial_end;
            if (dateEnd.IsString)
            {
                DateTime dateEndDateTime;
                if (false == dateEnd.ToDateTimeHelper(dateEnd.Culture, out dateEndDateTime, true, false))
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

                double? dateEndDouble = ExcelCalcValue.DateTimeToExcelDate(dateEnd.Workbook, dateEndDateTime);
                // A date that cannot be expressed as a serial becomes -1, so the range check below
                // rejects it with #NUM.
                serial_end = ( dateEndDouble == null ) ? -1 : dateEndDouble.Value;
            }
            else
            {
                serial_end = dateEnd.ToDouble();
            }


            double serial_start;
            if (dateStart.IsString)
            {
                DateTime startDateTime;
                if (false == dateStart.ToDateTimeHelper(dateStart.Culture, out startDateTime, true, false))
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

                double? startDouble = ExcelCalcValue.DateTimeToExcelDate( dateStart.Workbook, startDateTime );
                serial_start = ( startDouble == null ) ? -1 : startDouble.Value;
            }
            else
            {
                serial_start = dateStart.ToDouble();
            }

            if (serial_start < 0 || serial_start >= 2958466 ||
                serial_end < 0 || serial_end >= 2958466)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }

            // Fractional parts are dropped before subtracting, so times of day are ignored.
            // Example: 45000.9 minus 44999.1 gives 1, and an end before the start gives a negative
            // count.
            double result = Math.Floor(serial_end) - Math.Floor(serial_start);
            return new ExcelCalcValue(result);
        }

        public override int MaxArgs
        {
            get { return 2; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }

        public override string Name
        {
            get { return "days"; }
        }

        #endregion //Base class overrides
    }
}
