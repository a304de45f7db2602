namespace Infragistics.Documents.Excel.Filtering
{
	using System;
	using Infragistics.Documents.Excel;

	// A filter that keeps the rows whose date falls in a range, from Start up to (not including) End, worked out
	// again from the current date each time the filter is applied.

	/// <summary>
	/// The base of the filters that keep the dates of a range relative to the current date.
	/// </summary>
	public abstract class DateRangeFilter : DynamicValuesFilter
	{
		#region Member Variables

		private DateTime _start;
		private DateTime _end;

		#endregion // Member Variables

		#region Constructors

		internal DateRangeFilter(IFilterable owner)
			: base(owner)
		{
			this.ReinitializeRangeHelper(out _start, out _end);
		}

		internal DateRangeFilter(IFilterable owner, DateTime start, DateTime end)
			: base(owner)
		{
			_start = start;
			_end = end;
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// The end of the range (the first date after it).
		/// </summary>
		public DateTime End
		{
			get { return _end; }
		}

		/// <summary>
		/// The first date of the range.
		/// </summary>
		public DateTime Start
		{
			get { return _start; }
		}

		#endregion // Properties

		#region Methods

		internal override bool HasSameData(Filter filter)
		{
			DateRangeFilter other = filter as DateRangeFilter;
			return other != null && other.GetType() == this.GetType() && other._start == _start && other._end == _end;
		}

		internal override bool MeetsCriteria(Worksheet worksheet, WorksheetRow row, int rowIndex, short columnIndex)
		{
			DateTime date;
			if (!Filter.TryGetDate(worksheet.Workbook, Filter.GetCellValue(row, columnIndex), out date))
				return false;

			return _start <= date && date < _end;
		}

		internal override bool OnBeforeFilterColumn(Worksheet worksheet, int firstRowIndex, int lastRowIndex, short columnIndex)
		{
			this.ReinitializeRangeHelper(out _start, out _end);
			return true;
		}

		/// <summary>
		/// The range the filter stands for on the current date.
		/// </summary>
		internal abstract void ReinitializeRangeHelper(out DateTime start, out DateTime end);

		#endregion // Methods
	}
}
