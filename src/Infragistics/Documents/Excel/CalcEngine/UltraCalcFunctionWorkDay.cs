/*
 * Finds the date a given number of working days before or after a start date, skipping Saturdays,
 * Sundays and holidays. Holiday arguments are popped first and turned by GetHolidayList into a set
 * of weekday dates; the network-days function calls that method too. The day count and the start
 * date are popped next. Evaluate then steps one calendar day at a time in the direction of the
 * count's sign, counting only the days IsWorkDay accepts.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// Represents the 'WORKDAY' function
	/// </summary>
	internal class UltraCalcFunctionWorkDay : BuiltInFunctionBase
	{
		#region Methods

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue[] holidayRefs = this.GetArguments(numberStack, argumentCount - 2, true);
			Dictionary<DateTime, object> holidays;
			ExcelCalcValue errorValue;
			if (!GetHolidayList(holidayRefs, out holidays, out errorValue))
				return errorValue;

			int days = numberStack.Pop().ToInt32();

			DateTime date = numberStack.Pop().ToDateTime().Date;
			DateTime result = date;

			int absNumber = Math.Abs(days);
			int counter = 0;
			// A count of zero returns the start date unchanged, even when that date is a weekend
			// or holiday.
			if (days != 0)
			{
				int value = days < 0 ? -1 : 1;

				// The loop ends only after absNumber working days, so a nonzero count always lands
				// on a working day. For example, a Friday with 1 day steps through Saturday and
				// Sunday without counting them and stops on Monday.
				while (counter < absNumber)
				{
					result = result.AddDays(value);
					counter += (IsWorkDay(result, holidays) ? 1 : 0);
				}
			}

			return new ExcelCalcValue(result);
		}

		public override bool CanParameterBeEnumerable(int parameterIndex)
		{
			if (parameterIndex == 2)
				return true;

			return false;
		}

		/// <summary>
		/// Dates arrive with no time part, so an exact DateTime lookup matches the date-only
		/// holiday keys.
		/// </summary>
		private bool IsWorkDay(DateTime workDay, Dictionary<DateTime, object> holidays)
		{
			if (IsWeekend(workDay))
				return false;

			// Check for holidays.			
			if (holidays != null && holidays.ContainsKey(workDay))
				return false;

			return true;
		}

		#endregion

		#region Properties

		public override string Name { get { return "workday"; } }
		public override int MinArgs { get { return 2; } }
		public override int MaxArgs { get { return 3; } }
		#endregion

		#region internal static methods

		/// <summary>
		/// Returns false with the first error value found among the holiday arguments, and holidays
		/// is then only partly filled. Otherwise it returns true with a null errorValue. An empty
		/// argument array gives a null map, which the callers test for.
		/// </summary>
		internal static bool GetHolidayList(ExcelCalcValue[] holidayRefs, out Dictionary<DateTime, object> holidays, out ExcelCalcValue errorValue)
		{
			// If a list of holidays has been specified.
			if (holidayRefs.Length > 0)
			{
				holidays = new Dictionary<DateTime, object>(holidayRefs.Length);

				foreach (ExcelCalcValue cv in holidayRefs)
				{
					if (cv.IsError)
					{
						errorValue = new ExcelCalcValue(cv.ToErrorValue());
						return false;
					}

					// Dropping the time of day lets a holiday match the midnight dates the callers
					// compare against.
					DateTime holiday = cv.ToDateTime();
					DateTime holidayDate = holiday.Date;

					// Do not add weekends or duplicates.
					if (IsWeekend(holidayDate) || holidays.ContainsKey(holidayDate))
						continue;

					// The value is unused; the dictionary serves as a set of dates.
					holidays.Add(holidayDate, null);
				}
			}
			else
			{
				holidays = null;
			}

			errorValue = null;
			return true;
		}

		internal static bool IsWeekend(DateTime date)
		{
			return IsWeekend(date.DayOfWeek);
		}

		/// <summary>
		/// The weekend is fixed as Saturday and Sunday.
		/// </summary>
		internal static bool IsWeekend(DayOfWeek dayOfWeek)
		{
			return dayOfWeek == DayOfWeek.Sunday || dayOfWeek == DayOfWeek.Saturday;
		}

		/// <summary>
		/// Array intermediate results are allowed only when the argument does not come from a
		/// region reference.
		/// </summary>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return isCreatedFromRegionReference == false;
		}
		#endregion
	}
}
