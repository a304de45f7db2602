using System;
using Microsoft.VisualBasic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// The date arithmetic of the date functions, by the Visual Basic runtime's DateAdd and DateDiff (the
	/// intervals, first day of the week and first week of the year those take).
	/// </summary>
	internal static class CalcManagerUtilities
	{
		internal static DateTime DateAndTimeDateAdd( DateInterval interval, double number, DateTime date )
		{
			return DateAndTime.DateAdd( interval, number, date );
		}

		/// <summary>
		/// The interval is written as Visual Basic writes it: yyyy, q, m, y, d, w, ww, h, n, s.
		/// </summary>
		internal static DateTime DateAndTimeDateAdd( string interval, double number, DateTime date )
		{
			return DateAndTime.DateAdd( interval, number, date );
		}

		internal static long DateAndTimeDateDiff( DateInterval interval, DateTime date1, DateTime date2, FirstDayOfWeek firstDayOfWeek, FirstWeekOfYear firstWeekOfYear )
		{
			return DateAndTime.DateDiff( interval, date1, date2, firstDayOfWeek, firstWeekOfYear );
		}

		internal static long DateAndTimeDateDiff( string interval, DateTime date1, DateTime date2, FirstDayOfWeek firstDayOfWeek, FirstWeekOfYear firstWeekOfYear )
		{
			return DateAndTime.DateDiff( interval, date1, date2, firstDayOfWeek, firstWeekOfYear );
		}
	}
}
