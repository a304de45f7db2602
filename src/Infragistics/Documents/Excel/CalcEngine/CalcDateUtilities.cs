/*
 * Computes the fraction of a year between two dates under a chosen day-count basis. YearFrac
 * orders the dates and DateDiff counts the days: calendar days for the actual bases, 30/360 rules
 * for the NASD and European bases. CalculateAnnualBasis supplies the year length that the count is
 * divided by.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// Provides a number of helper functions for date/time calculations
	/// </summary>
	internal static class CalcDateUtilities
	{
		#region Private Methods

		#region CalculateAnnualBasis
		/// <summary>
		/// For the Actual basis, the year length depends on the span. A single year gives 365 or
		/// 366. A span of at most one year that crosses into the next year gives 366 only if it
		/// includes a February 29. Longer spans average every year touched, so 2019 to 2021 gives
		/// (365+366+365)/3 = 365.33. The other bases use a fixed 365 or 360.
		/// </summary>
		private static double CalculateAnnualBasis(DateTime start, DateTime end, DayCountBasis basis)
		{
			switch (basis)
			{
				case DayCountBasis.Actual:
					{
						int startDay = start.Day;
						int startMonth = start.Month;
						int startYear = start.Year;
						int endDay = end.Day;
						int endMonth = end.Month;
						int endYear = end.Year;

						if (startYear == endYear)
							return IsLeapYear(startYear) ? 366 : 365;

						if (startYear + 1 == endYear &&
							(startMonth > endMonth || startMonth == endMonth && startDay >= endDay))
						{
							if (IsLeapYear(startYear))
								return (startMonth < 2 || (startMonth == 2 && startDay <= 29)) ? 366 : 365;

							if (IsLeapYear(endYear))
								return (endMonth > 2 || (endMonth == 2 && endDay == 29)) ? 366 : 365;

							return 365;
						}

						double avgYearDays = 0;
						for (int year = startYear; year <= endYear; year++)
							avgYearDays += IsLeapYear(year) ? 366 : 365;

						return avgYearDays / (endYear - startYear + 1);
					}
				case DayCountBasis.Actual365:
					return 365;
				case DayCountBasis.Actual360:
				case DayCountBasis.NASD360:
				case DayCountBasis.European360:
				default:
					return 360;
			}
		}

		#endregion //CalculateAnnualBasis

		#region CalculateDays360
		/// <summary>
		/// Plain 30/360 count: 2020-01-30 to 2021-03-15 gives 360 + 2*30 + (15-30) = 405.
		/// </summary>
		private static int CalculateDays360(int startYear, int endYear, int startMonth, int endMonth, int startDay, int endDay)
		{
			return ((endYear - startYear) * 360) + ((endMonth - startMonth) * 30) + (endDay - startDay);
		}
		#endregion //CalculateDays360

		#region DateDiff
		private static int DateDiff(DateTime start, DateTime end, DayCountBasis basis)
		{
			start = start.Date;
			end = end.Date;
			switch (basis)
			{
				case DayCountBasis.NASD360:
					return DateDiffNasd(start, end);
				case DayCountBasis.European360:
					return DateDiffEuro(start, end);
				case DayCountBasis.Actual:
				case DayCountBasis.Actual360:
				case DayCountBasis.Actual365:
				default:
					TimeSpan ts = end.Date - start.Date;
					return (int)MathUtilities.MidpointRoundingAwayFromZero(ts.TotalDays);
			}
		}
		#endregion //DateDiff

		#region DateDiffEuro
		private static int DateDiffEuro(DateTime start, DateTime end)
		{
			int day1 = start.Day,
				month1 = start.Month,
				year1 = start.Year;

			int day2 = end.Day,
				month2 = end.Month,
				year2 = end.Year;

			//Make a day equal to 30 if it's 31
			if (day1 == 31)
				day1 = 30;

			if (day2 == 31)
				day2 = 30;

			return CalculateDays360(year1, year2, month1, month2, day1, day2);
		}
		#endregion //DateDiffEuro

		#region DateDiffNasd
		/// <summary>
		/// Order matters, because the end-day test reads day1 before day1 is adjusted. For Feb 28
		/// 2021 to Mar 31 2021, day2 stays 31 because day1 is still 28; day1 then becomes 30,
		/// giving 30 + 1 = 31.
		/// </summary>
		private static int DateDiffNasd(DateTime start, DateTime end)
		{
			int day1 = start.Day,
				month1 = start.Month,
				year1 = start.Year;

			int day2 = end.Day,
				month2 = end.Month,
				year2 = end.Year;

			if (month2 == 2 && IsEndOfMonth(day2, month2, year2) && month1 == 2 && IsEndOfMonth(day1, month1, year1))
				day2 = 30;

			if (day2 == 31 && day1 >= 30)
				day2 = 30;

			if (day1 == 31)
				day1 = 30;

			if (month1 == 2 && IsEndOfMonth(day1, month1, year1))
				day1 = 30;

			return CalculateDays360(year1, year2, month1, month2, day1, day2);
		}
		#endregion //DateDiffNasd

		#region IsEndOfMonth
		private static bool IsEndOfMonth(int day, int month, int year)
		{
			switch (month)
			{
				case 2:
					return IsLeapYear(year) ? day == 29 : day == 28;
				case 4:
				case 6:
				case 9:
				case 11:
					return day == 30;
				default:
					return day == 31;
			}
		}
		#endregion //IsEndOfMonth

		#region IsLeapYear
		/// <summary>
		/// Gregorian rule: 2024 and 2000 are leap years, 1900 is not.
		/// </summary>
		private static bool IsLeapYear(int year)
		{
			if (year % 4 == 0)
			{
				if (year % 100 == 0)
					return year % 400 == 0;

				return true;
			}

			return false;
		}
		#endregion //IsLeapYear

		#endregion //Private Methods

		#region YearFrac

		/// <summary>
		/// The dates are swapped so that start is not after end. The int day count is divided by a
		/// double, so the division is not truncated.
		/// </summary>
		internal static double YearFrac(DateTime start, DateTime end, DayCountBasis basis)
		{
			if (start > end)
			{
				DateTime temp = end;
				end = start;
				start = temp;
			}

			return DateDiff(start, end, basis) / CalculateAnnualBasis(start, end, basis);
		}

		#endregion //YearFrac
	}

}
