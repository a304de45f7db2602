namespace Infragistics.Documents.Excel
{
	// A c element without r (ECMA-376 Part 1, 18.3.1.4) is the cell after the last one loaded in its row.
	public partial class WorksheetCellCollection
	{
		private int lastLoadedIndex = -1;

		/// <summary>
		/// The column index of the last cell of the row the reader placed without a reference of its own (-1 before
		/// the first); the next such cell goes after it.
		/// </summary>
		internal int LastLoadedIndex
		{
			get { return this.lastLoadedIndex; }
			set { this.lastLoadedIndex = value; }
		}
	}
}
