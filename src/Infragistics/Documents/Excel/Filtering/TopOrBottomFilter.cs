namespace Infragistics.Documents.Excel.Filtering
{
	using System;
	using System.Collections.Generic;
	using Infragistics.Documents.Excel;

	// A filter that keeps the greatest or least numbers of the column, by count or by percentage of the numbers.
	// The number the last kept value reaches (ReferenceValue, the element's filterVal) is worked out each time the
	// filter is applied.

	/// <summary>
	/// A filter that keeps the top or bottom values of the column, by count or percentage.
	/// </summary>
	public class TopOrBottomFilter : Filter
	{
		#region Member Variables

		private readonly TopOrBottomFilterType _type;
		private readonly int _value;
		private double _referenceValue;

		#endregion // Member Variables

		#region Constructors

		internal TopOrBottomFilter(IFilterable owner, TopOrBottomFilterType type, int value)
			: this(owner, type, value, 0)
		{
		}

		internal TopOrBottomFilter(IFilterable owner, TopOrBottomFilterType type, int value, double referenceValue)
			: base(owner)
		{
			Utilities.VerifyEnumValue(type);

			// Excel keeps 1 to 500 values, or 1 to 100 percent of them.
			int max = IsPercentType(type) ? 100 : 500;
			if (value < 1 || max < value)
				throw new ArgumentOutOfRangeException("value");

			_type = type;
			_value = value;
			_referenceValue = referenceValue;
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// Whether Value is a percentage of the numbers rather than their count.
		/// </summary>
		public bool IsPercent
		{
			get { return IsPercentType(_type); }
		}

		/// <summary>
		/// Whether the greatest numbers stay (otherwise the least).
		/// </summary>
		public bool IsTop
		{
			get { return _type == TopOrBottomFilterType.TopValues || _type == TopOrBottomFilterType.TopPercentage; }
		}

		/// <summary>
		/// The number the last kept value reached when the filter was last applied.
		/// </summary>
		internal double ReferenceValue
		{
			get { return _referenceValue; }
		}

		public TopOrBottomFilterType Type
		{
			get { return _type; }
		}

		/// <summary>
		/// The number of values, or the percentage of the values, that stay.
		/// </summary>
		public int Value
		{
			get { return _value; }
		}

		#endregion // Properties

		#region Methods

		internal override bool ShouldSaveIn2003Formats(out bool needsAUTOFILTER12Record, out System.Collections.Generic.IList<string> allowedTextValues)
		{
			needsAUTOFILTER12Record = false;
			allowedTextValues = null;
			return true;
		}

		internal static TopOrBottomFilterType GetFilterType(bool isPercent, bool isTop)
		{
			if (isPercent)
				return isTop ? TopOrBottomFilterType.TopPercentage : TopOrBottomFilterType.BottomPercentage;

			return isTop ? TopOrBottomFilterType.TopValues : TopOrBottomFilterType.BottomValues;
		}

		internal override bool HasSameData(Filter filter)
		{
			TopOrBottomFilter other = filter as TopOrBottomFilter;
			return other != null && other._type == _type && other._value == _value;
		}

		internal override bool MeetsCriteria(Worksheet worksheet, WorksheetRow row, int rowIndex, short columnIndex)
		{
			double number;
			if (!Utilities.TryGetNumericValue(worksheet.Workbook, Filter.GetCellValue(row, columnIndex), out number))
				return false;

			return this.IsTop ? number >= _referenceValue : number <= _referenceValue;
		}

		internal override bool OnBeforeFilterColumn(Worksheet worksheet, int firstRowIndex, int lastRowIndex, short columnIndex)
		{
			List<double> numbers = new List<double>();
			foreach (WorksheetRow row in worksheet.Rows.GetItemsInRange(firstRowIndex, lastRowIndex))
			{
				double number;
				if (Utilities.TryGetNumericValue(worksheet.Workbook, Filter.GetCellValue(row, columnIndex), out number))
					numbers.Add(number);
			}

			if (numbers.Count == 0)
				return true;

			numbers.Sort();
			if (this.IsTop)
				numbers.Reverse();

			int count = this.IsPercent ? Math.Max(1, numbers.Count * _value / 100) : _value;
			_referenceValue = numbers[Math.Min(count, numbers.Count) - 1];
			return true;
		}

		private static bool IsPercentType(TopOrBottomFilterType type)
		{
			return type == TopOrBottomFilterType.TopPercentage || type == TopOrBottomFilterType.BottomPercentage;
		}

		#endregion // Methods
	}
}
