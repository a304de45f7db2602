/*
 * Returns the last day of the month that lies a given number of months from a date. The month
 * count is popped first, and the time of day is dropped. The date is shifted by the date-add
 * helper, and its day is then replaced by that month's day count. For example, the 15th of a
 * 30-day month becomes the 30th.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// Represents the 'EOMONTH' function
	/// </summary>
	internal class UltraCalcFunctionEOMonth : BuiltInFunctionBase
	{
		#region Methods

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			double months = numberStack.Pop().ToDouble();

			DateTime date = numberStack.Pop().ToDateTime();

			DateTime result = date.Date;
			result = CalcManagerUtilities.DateAndTimeDateAdd(Microsoft.VisualBasic.DateInterval.Month, months, result);
			result = new DateTime(result.Year, result.Month, DateTime.DaysInMonth(result.Year, result.Month));
			return new ExcelCalcValue(result);
		}

		#endregion

		#region Properties

		public override string Name { get { return "eomonth"; } }
		public override int MinArgs { get { return 2; } }
		public override int MaxArgs { get { return 2; } }
		#endregion
	}
}
