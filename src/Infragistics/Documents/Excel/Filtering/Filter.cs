namespace Infragistics.Documents.Excel.Filtering
{
	using System;
	using Infragistics.Documents.Excel;
	using Infragistics.Documents.Excel.CalcEngine;

	// The base of the filters of a column of a filter area.

	/// <summary>
	/// The base of a filter of a column: which rows of the filter area stay visible.
	/// </summary>
	public abstract class Filter
	{
		#region Member Variables

		private IFilterable _owner;

		#endregion // Member Variables

		#region Constructor

		internal Filter(IFilterable owner)
		{
			_owner = owner;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The column filter the filter belongs to (null for a filter read from a file before it is placed).
		/// </summary>
		internal IFilterable Owner
		{
			get { return _owner; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Places the filter in its owner (the load managers make a filter before the column it belongs to).
		/// </summary>
		internal void SetOwner(IFilterable owner)
		{
			_owner = owner;
		}

		/// <summary>
		/// Whether the other filter is of the same kind with the same settings.
		/// </summary>
		internal abstract bool HasSameData(Filter filter);

		/// <summary>
		/// Whether the row stays visible: its cell in the column meets the filter. The row is null when it was
		/// never made (all its cells are empty).
		/// </summary>
		internal abstract bool MeetsCriteria(Worksheet worksheet, WorksheetRow row, int rowIndex, short columnIndex);

		/// <summary>
		/// Whether an .xls AUTOFILTER record, which holds two conditions or a top ten filter, can hold the filter;
		/// needsAUTOFILTER12Record tells whether the filter needs the AUTOFILTER12 record of later versions instead, and
		/// allowedTextValues gives the texts of a values filter. A dynamic, colour or icon filter needs that record.
		/// </summary>
		internal virtual bool ShouldSaveIn2003Formats(out bool needsAUTOFILTER12Record, out System.Collections.Generic.IList<string> allowedTextValues)
		{
			needsAUTOFILTER12Record = true;
			allowedTextValues = null;
			return false;
		}

		/// <summary>
		/// Called before the rows from firstRowIndex to lastRowIndex are tested, so a filter that depends on all the
		/// values of the column (an average, the top values) or on the current date can prepare; false stops the
		/// reapply.
		/// </summary>
		internal virtual bool OnBeforeFilterColumn(Worksheet worksheet, int firstRowIndex, int lastRowIndex, short columnIndex)
		{
			return true;
		}

		/// <summary>
		/// Reapplies the filters of the sheet after a setting of the filter changed.
		/// </summary>
		internal void OnModified()
		{
			WorksheetColumnFilter columnFilter = _owner as WorksheetColumnFilter;
			if (columnFilter != null)
				columnFilter.OnFilterModified();
		}

		#region Cell value helpers

		internal static object GetCellValue(WorksheetRow row, short columnIndex)
		{
			return row == null ? null : row.GetCellValueInternal(columnIndex);
		}

		internal static string GetCellText(WorksheetRow row, short columnIndex)
		{
			return row == null ? string.Empty : row.Cells[columnIndex].GetText();
		}

		internal static bool IsBlank(object value)
		{
			return value == null || (value is string && ((string)value).Length == 0);
		}

		/// <summary>
		/// The date a cell value stands for: a date, or a number as a serial date of the workbook's date system.
		/// </summary>
		internal static bool TryGetDate( Workbook workbook, object value, out DateTime date )
		{
			if ( value is DateTime )
			{
				date = (DateTime)value;
				return true;
			}

			double number;
			DateTime? converted = null;
			if ( Utilities.TryGetNumericValue( workbook, value, out number ) )
				converted = ExcelCalcValue.ExcelDateToDateTime( workbook, number );

			date = converted.GetValueOrDefault();
			return converted.HasValue;
		}

		#endregion // Cell value helpers

		#endregion // Methods
	}
}
