/*
 * Counts working days between two dates, inclusive at both ends, leaving out Saturdays, Sundays
 * and listed holidays. Holiday arguments come off the stack first and are filtered by the workday
 * function's shared holiday builder; the end date and then the start date are popped after that.
 * The dates are put in order so the count runs forward. Each whole week loses two days, and the
 * partial week is corrected by the start weekday. The sign is restored at the end.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// Represents the 'NETWORKDAYS' function
	/// </summary>
	internal class UltraCalcFunctionNetWorkDays : BuiltInFunctionBase
	{
		#region Methods

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// When there is no holidays argument, GetHolidayList sets holidays to null, and the
			// holiday loop below is skipped.
			ExcelCalcValue[] holidayRefs = this.GetArguments(numberStack, argumentCount - 2, true);
			Dictionary<DateTime, object> holidays;
			ExcelCalcValue errorValue;
			if (!UltraCalcFunctionWorkDay.GetHolidayList(holidayRefs, out holidays, out errorValue))
				return errorValue;

			DateTime date = numberStack.Pop().ToDateTime().Date;

			DateTime startDate = numberStack.Pop().ToDateTime().Date;

			// Swapping makes the day difference non-negative. The sign remembers the order, so a
			// reversed pair gives the negated count.
			long sign = 1;
			if (startDate > date)
			{
				sign = -1;
				DateTime date3 = startDate;
				startDate = date;
				date = date3;
			}

			long result = UltraCalcFunctionDateDiff.DateDiffInvariant(numberStack.Culture, Microsoft.VisualBasic.DateInterval.Day, startDate, date);
			// Adding one counts both end dates, so equal dates give 1, less any weekend or
			// holiday.
			result += 1;

			if (result > 0)
			{
				int weekCount = (int)(result / 7);
				int remainder = (int)(result % 7);

				// ///////////////////////////////////////
				// Subtract the non working days.
				// ///////////////////////////////////////

				// Remove two days for each week.
				result -= weekCount * 2;

				// Get the remainder days.
				switch (startDate.DayOfWeek)
				{
					// A Sunday start puts Sunday first in the leftover tail. A tail of at most six
					// days then stops before Saturday, so only one day is dropped.
					case System.DayOfWeek.Sunday:
						if (remainder >= 1)
							result--;

						break;

					case System.DayOfWeek.Saturday:
					case System.DayOfWeek.Friday:
					case System.DayOfWeek.Thursday:
					case System.DayOfWeek.Wednesday:
					case System.DayOfWeek.Tuesday:
					case System.DayOfWeek.Monday:
						// 8 − weekday is the number of tail days needed to reach Sunday. A Friday
						// start (5) gives 3: a remainder of 3 or more covers Saturday and Sunday
						// and drops 2, and a remainder of exactly 2 ends on Saturday and drops 1.
						int numDaysInWeek = 8 - (int)startDate.DayOfWeek;

						if (remainder >= numDaysInWeek)
							result = result - Math.Min(2, numDaysInWeek);
						else if (remainder == numDaysInWeek - 1)
							result = result - Math.Min(1, numDaysInWeek);
						break;
				}

				// Subtract for the number of holidays which are working days.
				if (holidays != null)
				{
					// Holidays already exclude weekends and duplicates, so each one inside the
					// range removes exactly one counted day.
					foreach (DateTime holiday in holidays.Keys)
					{
						if (holiday >= startDate && holiday <= date)
							result--;
					}
				}

				result *= sign;
			}

			return new ExcelCalcValue(result);
		}

		/// <summary>
		/// Only the third argument, the holiday list, may be an enumerable range.
		/// </summary>
		public override bool CanParameterBeEnumerable(int parameterIndex)
		{
			if (parameterIndex == 2)
				return true;

			return false;
		}

		#endregion

		#region Properties

		public override string Name { get { return "networkdays"; } }
		public override int MinArgs { get { return 2; } }
		public override int MaxArgs { get { return 3; } }
		#endregion
	}
}
