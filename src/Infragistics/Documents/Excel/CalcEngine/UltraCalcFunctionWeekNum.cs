using System;
using Infragistics.Documents.Excel;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// Represents the 'WEEKNUM' function
	/// </summary>
	internal class UltraCalcFunctionWeekNum : BuiltInFunctionBase
	{
		#region Methods

		/// <summary>
		/// Week 1 is the week holding 1 January; later weeks start on Sunday (type 1) or Monday
		/// (type 2).
		/// </summary>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			int returnType = (argumentCount == 2 ? numberStack.Pop().ToInt32() : 1);

			DayOfWeek dayOfWeek;
			switch (returnType)
			{
				case 1:
					dayOfWeek = DayOfWeek.Sunday;
					break;
				case 2:
					dayOfWeek = DayOfWeek.Monday;
					break;
				default:
					// Only return types 1 and 2 are supported; any other value gives #NUM!.
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}

			DateTime dateValue = numberStack.Pop().ToDateTime();

			DateTime date = dateValue.Date;
			DateTime firstOfYear = new DateTime(date.Year, 1, 1);
			DateTime firstWeek = firstOfYear;

			// Search for the first instance of the week day.
			while (firstWeek.DayOfWeek != dayOfWeek)
				firstWeek = firstWeek.AddDays(1);

			TimeSpan timeSpanFromFirstWeek = date - firstWeek;
			// Days before firstWeek give a negative span; integer division truncates toward zero,
			// so dates in the partial opening week still yield 1 here.
			int weekNum = (timeSpanFromFirstWeek.Days / 7) + 1;

			// When 1 January is not itself the week-start day, the days before firstWeek form week
			// 1, so later dates move up by one.
			if (firstOfYear != firstWeek)
			{
				// 'date' provided is within the first week if the day of the week is less than
				// firstWeek.

				// Add 1 to weekNumber if 'date' is not within the first week.
				if (date >= firstWeek)
					weekNum++;
			}

			return new ExcelCalcValue(weekNum);
		}

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return isCreatedFromRegionReference == false;
		}

		#endregion

		#region Properties

		public override string Name { get { return "weeknum"; } }
		public override int MinArgs { get { return 1; } }
		public override int MaxArgs { get { return 2; } }
		#endregion
	}
}
