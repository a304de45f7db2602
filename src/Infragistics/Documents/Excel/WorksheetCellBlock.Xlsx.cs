using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	// The forms of the cell block's members that the load and save managers call with themselves.
	internal sealed partial class WorksheetCellBlock
	{
		/// <summary>
		/// The value of the cell as it is stored.
		/// </summary>
		internal object GetCellValueRaw( WorksheetRow row, short columnIndex, WorkbookSaveManager saveManager )
		{
			return WorksheetCellBlock.ToSavedValue( row, this.GetValue( columnIndex ), saveManager );
		}

		/// <summary>
		/// The value a data type and cell value of the block stand for (as CellDataContext keeps them).
		/// </summary>
		internal object GetCellValueRaw( WorksheetRow row, short columnIndex, WorkbookSaveManager saveManager, DataType dataType, CellValue cellValue )
		{
			return WorksheetCellBlock.ToSavedValue( row, this.GetCellValueRaw( row, columnIndex, dataType, cellValue ), saveManager );
		}

		// The value as a file holds it: a text as the index of its shared string, a date as its serial number in the
		// workbook's date system.
		private static object ToSavedValue( WorksheetRow row, object value, WorkbookSaveManager saveManager )
		{
			if ( saveManager == null )
				return value;

			StringElement element = WorksheetCellBlock.GetStringElement( value );
			if ( element != null )
				return StringElementIndex.FromIndex( saveManager.GetSharedStringIndex( element, null ) );

			if ( value is System.DateTime )
				return CalcEngine.ExcelCalcValue.DateTimeToExcelDate( row.Worksheet.Workbook, (System.DateTime)value ) ?? value;

			return value;
		}
	}
}
