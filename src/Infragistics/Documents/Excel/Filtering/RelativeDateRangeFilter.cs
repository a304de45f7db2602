/*
 * Relative date filters such as today, this week or next year work from two enum values (Offset
 * and Duration) plus the current date. GetRange turns them into the first day of the period and
 * the first day after it, which go to the base class. ReinitializeRangeHelper recomputes those
 * dates from the current date. Type2007 and TryGetOffsetAndDuration translate the pair to and from
 * the file's dynamic filter type.
 */
namespace Infragistics.Documents.Excel.Filtering
{
	using System;
	using Infragistics.Documents.Excel;
	using Infragistics.Documents.OfficeOpenXml.Excel;

	// The dynamic filters yesterday, today, tomorrow and last, this and next week, month, quarter and year (ECMA-376
	// Part 1, 18.18.26 ST_DynamicFilterType; a week starts on Sunday).

	/// <summary>
	/// A filter that keeps the dates of the day, week, month, quarter or year before, of, or after the current date.
	/// </summary>
	public class RelativeDateRangeFilter : DateRangeFilter
	{
		#region Member Variables

		private readonly RelativeDateRangeOffset _offset;
		private readonly RelativeDateRangeDuration _duration;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// Both dates come from the current date: the start is the first day of the period and the
		/// end is the first day after it.
		/// </summary>
		internal RelativeDateRangeFilter(IFilterable owner, RelativeDateRangeOffset offset, RelativeDateRangeDuration duration)
			: base(owner, GetRange(offset, duration, true), GetRange(offset, duration, false))
		{
			_offset = offset;
			_duration = duration;
		}

		/// <summary>
		/// Keeps the given dates instead of working them out, while offset and duration still
		/// decide Type2007 and HasSameData.
		/// </summary>
		internal RelativeDateRangeFilter(IFilterable owner, RelativeDateRangeOffset offset, RelativeDateRangeDuration duration, DateTime start, DateTime end)
			: base(owner, start, end)
		{
			_offset = offset;
			_duration = duration;
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// The length of the period.
		/// </summary>
		public RelativeDateRangeDuration Duration
		{
			get { return _duration; }
		}

		/// <summary>
		/// Which period, relative to the current one.
		/// </summary>
		public RelativeDateRangeOffset Offset
		{
			get { return _offset; }
		}

		/// <summary>
		/// For each duration, Previous maps to the last or yesterday form and Current to the this
		/// or today form. Any other offset maps to the next or tomorrow form, and any duration past
		/// Quarter falls to the year forms.
		/// </summary>
		internal override ST_DynamicFilterType Type2007
		{
			get
			{
				switch (_duration)
				{
					case RelativeDateRangeDuration.Day:
						return _offset == RelativeDateRangeOffset.Previous ? ST_DynamicFilterType.yesterday : _offset == RelativeDateRangeOffset.Current ? ST_DynamicFilterType.today : ST_DynamicFilterType.tomorrow;
					case RelativeDateRangeDuration.Week:
						return _offset == RelativeDateRangeOffset.Previous ? ST_DynamicFilterType.lastWeek : _offset == RelativeDateRangeOffset.Current ? ST_DynamicFilterType.thisWeek : ST_DynamicFilterType.nextWeek;
					case RelativeDateRangeDuration.Month:
						return _offset == RelativeDateRangeOffset.Previous ? ST_DynamicFilterType.lastMonth : _offset == RelativeDateRangeOffset.Current ? ST_DynamicFilterType.thisMonth : ST_DynamicFilterType.nextMonth;
					case RelativeDateRangeDuration.Quarter:
						return _offset == RelativeDateRangeOffset.Previous ? ST_DynamicFilterType.lastQuarter : _offset == RelativeDateRangeOffset.Current ? ST_DynamicFilterType.thisQuarter : ST_DynamicFilterType.nextQuarter;
					default:
						return _offset == RelativeDateRangeOffset.Previous ? ST_DynamicFilterType.lastYear : _offset == RelativeDateRangeOffset.Current ? ST_DynamicFilterType.thisYear : ST_DynamicFilterType.nextYear;
				}
			}
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Only offset and duration are compared, so two filters holding dates from different days
		/// still count as the same.
		/// </summary>
		internal override bool HasSameData(Filter filter)
		{
			RelativeDateRangeFilter other = filter as RelativeDateRangeFilter;
			return other != null && other._offset == _offset && other._duration == _duration;
		}

		/// <summary>
		/// Recomputes both dates from the current date, so the kept period moves as the days pass.
		/// </summary>
		internal override void ReinitializeRangeHelper(out DateTime start, out DateTime end)
		{
			start = GetRange(_offset, _duration, true);
			end = GetRange(_offset, _duration, false);
		}

		/// <summary>
		/// The offset and duration of a dynamic filter type from yesterday to nextYear.
		/// </summary>
		internal static bool TryGetOffsetAndDuration(ST_DynamicFilterType type, out RelativeDateRangeOffset offset, out RelativeDateRangeDuration duration)
		{
			// These are today's values; on a false return the outputs stay at Current and Day.
			offset = RelativeDateRangeOffset.Current;
			duration = RelativeDateRangeDuration.Day;
			switch (type)
			{
				case ST_DynamicFilterType.yesterday: offset = RelativeDateRangeOffset.Previous; break;
				case ST_DynamicFilterType.today: break;
				case ST_DynamicFilterType.tomorrow: offset = RelativeDateRangeOffset.Next; break;
				case ST_DynamicFilterType.lastWeek: offset = RelativeDateRangeOffset.Previous; duration = RelativeDateRangeDuration.Week; break;
				case ST_DynamicFilterType.thisWeek: duration = RelativeDateRangeDuration.Week; break;
				case ST_DynamicFilterType.nextWeek: offset = RelativeDateRangeOffset.Next; duration = RelativeDateRangeDuration.Week; break;
				case ST_DynamicFilterType.lastMonth: offset = RelativeDateRangeOffset.Previous; duration = RelativeDateRangeDuration.Month; break;
				case ST_DynamicFilterType.thisMonth: duration = RelativeDateRangeDuration.Month; break;
				case ST_DynamicFilterType.nextMonth: offset = RelativeDateRangeOffset.Next; duration = RelativeDateRangeDuration.Month; break;
				case ST_DynamicFilterType.lastQuarter: offset = RelativeDateRangeOffset.Previous; duration = RelativeDateRangeDuration.Quarter; break;
				case ST_DynamicFilterType.thisQuarter: duration = RelativeDateRangeDuration.Quarter; break;
				case ST_DynamicFilterType.nextQuarter: offset = RelativeDateRangeOffset.Next; duration = RelativeDateRangeDuration.Quarter; break;
				case ST_DynamicFilterType.lastYear: offset = RelativeDateRangeOffset.Previous; duration = RelativeDateRangeDuration.Year; break;
				case ST_DynamicFilterType.thisYear: duration = RelativeDateRangeDuration.Year; break;
				case ST_DynamicFilterType.nextYear: offset = RelativeDateRangeOffset.Next; duration = RelativeDateRangeDuration.Year; break;
				// Any other dynamic filter type is not a relative date range.
				default: return false;
			}

			return true;
		}

		// The first day of the period (or the first day after it, for the end) for the current date.
		private static DateTime GetRange(RelativeDateRangeOffset offset, RelativeDateRangeDuration duration, bool isStart)
		{
			// The local date at midnight, so the periods follow the machine's clock and time zone.
			DateTime today = DateTime.Today;
			// Previous, Current and Next step back one period, stay, or step forward one. The end
			// takes one more step, making it the start of the following period. For example,
			// Previous month gives step -1 for the start and 0 for the end.
			int step = offset == RelativeDateRangeOffset.Previous ? -1 : offset == RelativeDateRangeOffset.Next ? 1 : 0;
			if (!isStart)
				step++;

			switch (duration)
			{
				case RelativeDateRangeDuration.Day:
					return today.AddDays(step);

				case RelativeDateRangeDuration.Week:
					// DayOfWeek counts from Sunday as 0, so a Wednesday (3) goes back 3 days to
					// its Sunday before moving 7 days per step.
					return today.AddDays(-(int)today.DayOfWeek).AddDays(7 * step);

				case RelativeDateRangeDuration.Month:
					// Day 1 of the current month, moved by whole months; AddMonths rolls the year,
					// so month 12 with step 2 gives month 2 of the next year.
					return new DateTime(today.Year, today.Month, 1).AddMonths(step);

				case RelativeDateRangeDuration.Quarter:
					// Rounds down to the first month of the quarter; month 8 gives (8 - 1) / 3 * 3
					// + 1 = 7, then moves 3 months per step.
					return new DateTime(today.Year, (today.Month - 1) / 3 * 3 + 1, 1).AddMonths(3 * step);

				default:
					// The first day of the current year, moved by whole years.
					return new DateTime(today.Year, 1, 1).AddYears(step);
			}
		}

		#endregion // Methods
	}
}
