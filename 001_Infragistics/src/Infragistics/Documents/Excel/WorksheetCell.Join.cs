namespace Infragistics.Documents.Excel
{
	// The members of the cell that the hyperlinks and the .xls comment records call; the row keeps the comments
	// (WorksheetRow.Join.cs), so this part joins with the worksheet step.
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
	}
}
