/*
 * Returns a date's weekday number under a return type that picks which day counts as 1. The
 * optional return type is popped first because it is the last argument. Unsupported return types
 * give a Num error.
 */
using System;
using Infragistics.Documents.Excel;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// Represents the 'WEEKDAY' function
	/// </summary>
	internal class UltraCalcFunctionWeekDay : BuiltInFunctionBase
	{
		#region Methods

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			int returnType = (argumentCount == 2 ? numberStack.Pop().ToInt32() : 1);
			DateTime date = numberStack.Pop().ToDateTime().Date;
			// Dates up to the cutoff built here are moved back one day before the weekday is read.
			if (date <= new DateTime(1900, 3, 1))
				date = date.AddDays(-1);

			// 0 is Sunday
			DayOfWeek dayOfWeek = date.DayOfWeek;
			int result = (int)dayOfWeek;
			switch (returnType)
			{
				case 1:
					result++;
					break;

				// Type 2 keeps Monday as 1 and moves Sunday from 0 to 7.
				case 2:
					if (dayOfWeek == DayOfWeek.Sunday)
						result += 7;
					break;

				case 3:
					// Type 3 numbers Monday as 0 through Sunday as 6.
					result += (dayOfWeek == DayOfWeek.Sunday ? 6 : -1);
					break;

				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
					// Types 11 to 17 start the week on Monday through Sunday. With type 13, a
					// Wednesday (3) gives ((3 + 7 − 3) % 7) + 1 = 1, and a Tuesday (2) gives 7.
					result = ((result + 7 - (returnType - 10)) % 7) + 1;
					break;

				default:
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}

			return new ExcelCalcValue(result);
		}

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}

		#endregion

		#region Properties

		public override string Name { get { return "weekday"; } }
		public override int MinArgs { get { return 1; } }
		public override int MaxArgs { get { return 2; } }
		#endregion
	}
}
