namespace Infragistics.Documents.Excel
{
	// The members of the cell that the hyperlinks and the .xls comment records call; the row keeps the comments
	// (WorksheetRow.Join.cs).
	public partial class WorksheetCell
	{
		/// <summary>
		/// Gets or sets the comment of the cell (null when it has none).
		/// </summary>
		public WorksheetCellComment Comment
		{
			get { return this.Row.GetCellCommentInternal( this.ColumnIndexInternal ); }
			set { this.Row.SetCellCommentInternal( this.ColumnIndexInternal, value ); }
		}

		/// <summary>
		/// The worksheet's region object of the cell alone.
		/// </summary>
		internal WorksheetRegion GetCachedRegion()
		{
			return this.Worksheet.GetCachedRegion( this.RowIndex, this.ColumnIndex, this.RowIndex, this.ColumnIndex );
		}

		/// <summary>
		/// The cell's reference as formula text in the reference mode, with the worksheet's name in front when
		/// includeWorksheetName is true, and with a relative or absolute row and column.
		/// </summary>
		internal string ToString( CellReferenceMode cellReferenceMode, bool includeWorksheetName, bool useRelativeRow, bool useRelativeColumn )
		{
			Workbook workbook = this.Worksheet.Workbook;
			string address = FormulaUtilities.CellAddress.GetCellReferenceString( this.RowIndex, this.ColumnIndex,
				workbook != null ? workbook.CurrentFormat : WorkbookFormat.Excel2007,
				useRelativeRow, useRelativeColumn, -1, -1, false, cellReferenceMode );

			if ( includeWorksheetName )
				address = WorksheetRegion.FormatSheetName( this.Worksheet.Name ) + "!" + address;

			return address;
		}
	}
}
