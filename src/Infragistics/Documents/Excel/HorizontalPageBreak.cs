namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A page break between two rows: <see cref="PageBreak.Id"/> is the first row of the next page, the break runs
	/// across columns <see cref="PageBreak.Min"/> to <see cref="PageBreak.Max"/> or across its print area.
	/// </summary>
	public class HorizontalPageBreak : PageBreak
	{
		/// <summary>
		/// A break above the row across the columns of the print area.
		/// </summary>
		public HorizontalPageBreak( int firstRowOnPage, WorksheetRegion printArea )
			: base( firstRowOnPage, printArea )
		{
		}

		internal HorizontalPageBreak( int firstRowOnPage, int? firstColumn, int? lastColumn )
			: base( firstRowOnPage, firstColumn, lastColumn )
		{
		}

		internal override int GetFirstAcross( WorksheetRegion region )
		{
			return region.FirstColumn;
		}

		internal override int GetLastAcross( WorksheetRegion region )
		{
			return region.LastColumn;
		}

		internal override int GetMaxAcrossCount( WorkbookFormat format )
		{
			return Workbook.GetMaxColumnCount( format );
		}
	}
}
