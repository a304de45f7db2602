namespace Infragistics.Documents.Excel.Filtering
{
	using System;
	using Infragistics.Documents.Excel;
	using Infragistics.Documents.OfficeOpenXml.Excel;

	// The dynamic filters M1 to M12 and Q1 to Q4 (ECMA-376 Part 1, 18.18.26), which keep the dates of a month or
	// quarter of any year.

	/// <summary>
	/// A filter that keeps the dates in a month (1 to 12) or a quarter (1 to 4) of any year.
	/// </summary>
	public class DatePeriodFilter : DynamicValuesFilter
	{
		#region Member Variables

		private readonly DatePeriodFilterType _type;
		private readonly int _value;

		#endregion // Member Variables

		#region Constructor

		internal DatePeriodFilter(IFilterable owner, DatePeriodFilterType type, int value)
			: base(owner)
		{
			Utilities.VerifyEnumValue(type);

			int max = type == DatePeriodFilterType.Month ? 12 : 4;
			if (value < 1 || max < value)
				throw new ArgumentOutOfRangeException("value");

			_type = type;
			_value = value;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Whether the period is a month or a quarter.
		/// </summary>
		public DatePeriodFilterType Type
		{
			get { return _type; }
		}

		/// <summary>
		/// The month (1 to 12) or quarter (1 to 4).
		/// </summary>
		public int Value
		{
			get { return _value; }
		}

		internal override ST_DynamicFilterType Type2007
		{
			get
			{
				return _type == DatePeriodFilterType.Month
					? ST_DynamicFilterType.M1 + (_value - 1)
					: ST_DynamicFilterType.Q1 + (_value - 1);
			}
		}

		#endregion // Properties

		#region Methods

		internal override bool HasSameData(Filter filter)
		{
			DatePeriodFilter other = filter as DatePeriodFilter;
			return other != null && other._type == _type && other._value == _value;
		}

		internal override bool MeetsCriteria(Worksheet worksheet, WorksheetRow row, int rowIndex, short columnIndex)
		{
			DateTime date;
			if (!Filter.TryGetDate(worksheet.Workbook, Filter.GetCellValue(row, columnIndex), out date))
				return false;

			if (_type == DatePeriodFilterType.Month)
				return date.Month == _value;

			return (date.Month - 1) / 3 + 1 == _value;
		}

		#endregion // Methods
	}
}
