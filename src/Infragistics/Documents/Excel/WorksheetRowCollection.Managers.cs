namespace Infragistics.Documents.Excel
{
	// A row element without r (ECMA-376 Part 1, 18.3.1.73) is the row after the last one loaded.
	public partial class WorksheetRowCollection
	{
		private int lastLoadedIndex = -1;

		/// <summary>
		/// The index of the last row the reader placed without an index of its own (-1 before the first); the next
		/// such row goes after it.
		/// </summary>
		internal int LastLoadedIndex
		{
			get { return this.lastLoadedIndex; }
			set { this.lastLoadedIndex = value; }
		}
	}
}
