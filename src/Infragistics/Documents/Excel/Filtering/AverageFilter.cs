namespace Infragistics.Documents.Excel.Filtering
{
	using System;
	using Infragistics.Documents.Excel;
	using Infragistics.Documents.OfficeOpenXml.Excel;

	// The aboveAverage and belowAverage dynamic filters (ECMA-376 Part 1, 18.18.26); the average of the numbers of
	// the column is worked out each time the filter is applied and saved with it.

	/// <summary>
	/// A filter that keeps the numbers above or below the average of the numbers of the column.
	/// </summary>
	public class AverageFilter : DynamicValuesFilter
	{
		#region Member Variables

		private readonly AverageFilterType _type;
		private double _average;

		#endregion // Member Variables

		#region Constructors

		internal AverageFilter(IFilterable owner, AverageFilterType type)
			: this(owner, type, 0)
		{
		}

		internal AverageFilter(IFilterable owner, AverageFilterType type, double average)
			: base(owner)
		{
			Utilities.VerifyEnumValue(type);
			_type = type;
			_average = average;
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// The average of the numbers of the column when the filter was last applied.
		/// </summary>
		public double Average
		{
			get { return _average; }
		}

		/// <summary>
		/// Whether the values above or below the average stay.
		/// </summary>
		public AverageFilterType Type
		{
			get { return _type; }
		}

		internal override ST_DynamicFilterType Type2007
		{
			get { return _type == AverageFilterType.AboveAverage ? ST_DynamicFilterType.aboveAverage : ST_DynamicFilterType.belowAverage; }
		}

		#endregion // Properties

		#region Methods

		internal override bool HasSameData(Filter filter)
		{
			AverageFilter other = filter as AverageFilter;
			return other != null && other._type == _type;
		}

		internal override bool MeetsCriteria(Worksheet worksheet, WorksheetRow row, int rowIndex, short columnIndex)
		{
			double number;
			if (!Utilities.TryGetNumericValue(worksheet.Workbook, Filter.GetCellValue(row, columnIndex), out number))
				return false;

			return _type == AverageFilterType.AboveAverage ? number > _average : number < _average;
		}

		internal override bool OnBeforeFilterColumn(Worksheet worksheet, int firstRowIndex, int lastRowIndex, short columnIndex)
		{
			double sum = 0;
			int count = 0;
			foreach (WorksheetRow row in worksheet.Rows.GetItemsInRange(firstRowIndex, lastRowIndex))
			{
				double number;
				if (Utilities.TryGetNumericValue(worksheet.Workbook, Filter.GetCellValue(row, columnIndex), out number))
				{
					sum += number;
					count++;
				}
			}

			_average = count == 0 ? 0 : sum / count;
			return true;
		}

		#endregion // Methods
	}
}
