/*
 * Shifts a date by a number of months. The month count is popped first because it is the last
 * argument. The start date's time of day is dropped, and the move is handed to a date-add helper
 * using the Month interval.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// Represents the 'EDATE' function
	/// </summary>
	internal class UltraCalcFunctionEDate : BuiltInFunctionBase
	{
		#region Methods

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			double months = numberStack.Pop().ToDouble();

			DateTime date = numberStack.Pop().ToDateTime();

			DateTime result = date.Date;
			result = CalcManagerUtilities.DateAndTimeDateAdd(Microsoft.VisualBasic.DateInterval.Month, months, result);
			return new ExcelCalcValue(result);
		}

		#endregion

		#region Properties

		public override string Name { get { return "edate"; } }
		public override int MinArgs { get { return 2; } }
		public override int MaxArgs { get { return 2; } }
		#endregion
	}
}
