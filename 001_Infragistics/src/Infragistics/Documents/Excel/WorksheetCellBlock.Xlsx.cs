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
			return this.GetValue( columnIndex );
		}

		/// <summary>
		/// The value a data type and cell value of the block stand for (as CellDataContext keeps them).
		/// </summary>
		internal object GetCellValueRaw( WorksheetRow row, short columnIndex, WorkbookSaveManager saveManager, DataType dataType, CellValue cellValue )
		{
			return this.GetCellValueRaw( row, columnIndex, dataType, cellValue );
		}
	}
}
