namespace Infragistics.Documents.Excel
{
	// Interim like Worksheet.CellValues.cs: the workbook's cache of cell formats as a plain cache, until Styles.cs
	// (WorksheetCellFormatCollection) joins with the worksheet step and Workbook.CellFormatCollection.cs takes this
	// part's place.
	public partial class Workbook
	{
		private GenericCachedCollectionEx<WorksheetCellFormatData> cellFormats;

		/// <summary>
		/// The cell formats of the workbook, each distinct format once; the default element is the empty format.
		/// </summary>
		internal GenericCachedCollectionEx<WorksheetCellFormatData> CellFormats
		{
			get
			{
				if ( this.cellFormats == null )
				{
					this.cellFormats = new GenericCachedCollectionEx<WorksheetCellFormatData>(
						this.CreateNewWorksheetCellFormatInternal( WorksheetCellFormatType.CellFormat ), this, this.MaxCellFormats );
				}

				return this.cellFormats;
			}
		}
	}
}
