namespace Infragistics.Documents.Excel
{
	public partial class WorksheetCell
	{
		/// <summary>
		/// The cell's reference as formula text in the reference mode, with the worksheet's name in front when
		/// includeWorksheetName is true (absolute row and column, as WorksheetRegion's form of the same name).
		/// </summary>
		internal string ToString( CellReferenceMode cellReferenceMode, bool includeWorksheetName )
		{
			return this.ToString( cellReferenceMode, includeWorksheetName, false, false );
		}

		/// <summary>
		/// The text the cell shows, formatted as the mode says.
		/// </summary>
		internal string GetText( TextFormatMode textFormatMode )
		{
			return this.row.GetCellTextInternal( this.columnIndex, textFormatMode );
		}
	}
}
