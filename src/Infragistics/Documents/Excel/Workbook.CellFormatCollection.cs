namespace Infragistics.Documents.Excel
{
	// The workbook's cache of cell formats.
	public partial class Workbook
	{
		private WorksheetCellFormatCollection cellFormats;

		/// <summary>
		/// The cell formats of the workbook, each distinct format once; the default element is the empty format.
		/// </summary>
		internal WorksheetCellFormatCollection CellFormats
		{
			get
			{
				if ( this.cellFormats == null )
					this.cellFormats = new WorksheetCellFormatCollection( this.CreateNewWorksheetCellFormatInternal( WorksheetCellFormatType.CellFormat ), this );

				return this.cellFormats;
			}
		}
	}
}
