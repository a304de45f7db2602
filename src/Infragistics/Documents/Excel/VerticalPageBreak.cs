namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A page break between two columns: <see cref="PageBreak.Id"/> is the first column of the next page, the break
	/// runs across rows <see cref="PageBreak.Min"/> to <see cref="PageBreak.Max"/> or across its print area.
	/// </summary>
	public class VerticalPageBreak : PageBreak
	{
		/// <summary>
		/// A break left of the column down the rows of the print area.
		/// </summary>
		public VerticalPageBreak( int firstColumnOnPage, WorksheetRegion printArea )
			: base( firstColumnOnPage, printArea )
		{
		}

		internal VerticalPageBreak( int firstColumnOnPage, int? firstRow, int? lastRow )
			: base( firstColumnOnPage, firstRow, lastRow )
		{
		}

		internal override int GetFirstAcross( WorksheetRegion region )
		{
			return region.FirstRow;
		}

		internal override int GetLastAcross( WorksheetRegion region )
		{
			return region.LastRow;
		}

		internal override int GetMaxAcrossCount( WorkbookFormat format )
		{
			return Workbook.GetMaxRowCount( format );
		}
	}
}
