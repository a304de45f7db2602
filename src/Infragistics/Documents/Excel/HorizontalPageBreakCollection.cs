namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The page breaks between rows of a worksheet's print options.
	/// </summary>
	public partial class HorizontalPageBreakCollection : PageBreakCollection<HorizontalPageBreak>
	{
		internal HorizontalPageBreakCollection()
		{
		}

		/// <summary>
		/// Moves the breaks with the rows a vertical shift of cells moves: a break runs across its columns as a one-row
		/// region whose row is the first of the next page; it moves when its columns all lie across the shifted block
		/// and goes when its row is lost.
		/// </summary>
		internal void ShiftPageBreaksVertically( CellShiftOperation shiftOperation )
		{
			Workbook workbook = shiftOperation.Worksheet.Workbook;
			WorkbookFormat format = workbook == null ? WorkbookFormat.Excel2007 : workbook.CurrentFormat;
			int lastColumn = Workbook.GetMaxColumnCount( format ) - 1;

			for ( int i = this.Count - 1; i >= 0; i-- )
			{
				HorizontalPageBreak pageBreak = this[ i ];
				WorksheetRegionAddress address = new WorksheetRegionAddress( pageBreak.Id, pageBreak.Id,
					(short)pageBreak.MinResolved, (short)System.Math.Min( pageBreak.MaxResolved, lastColumn ) );

				ShiftAddressResult result = shiftOperation.ShiftRegionAddress( ref address, false );
				if ( result.DidShift == false )
					continue;

				if ( result.IsDeleted )
					this.RemoveAt( i );
				else
					pageBreak.SetId( address.FirstRowIndex );
			}
		}
	}
}
