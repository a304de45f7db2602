namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Cells of a column in consecutive rows of a rows collection that show one value, drawn as one cell from the
	/// first of the rows to the last.
	/// </summary>
	public class MergedCell
	{
		/// <summary>
		/// What changed in a row or cell that may break or join merged cells.
		/// </summary>
		internal enum State
		{
			Value,
			Expanded,
			Hidden,
			Inserted,
			Deleted,
			Selection
		}

		private MergedCellsCollection parentCollection;
		private UltraGridColumn column;
		private UltraGridRow startRow;
		private UltraGridRow endRow;

		internal MergedCell( MergedCellsCollection parentCollection, UltraGridColumn column, UltraGridRow startRow, UltraGridRow endRow )
		{
			this.parentCollection = parentCollection;
			this.column = column;
			this.startRow = startRow;
			this.endRow = endRow;
		}

		/// <summary>
		/// The merged cells of the rows collection the merged cell is of.
		/// </summary>
		internal MergedCellsCollection ParentCollection
		{
			get { return this.parentCollection; }
		}

		/// <summary>
		/// The column of the merged cells.
		/// </summary>
		public UltraGridColumn Column
		{
			get { return this.column; }
		}

		/// <summary>
		/// The band of the merged cells.
		/// </summary>
		public UltraGridBand Band
		{
			get { return this.column.Band; }
		}

		/// <summary>
		/// The first row of the merged cells.
		/// </summary>
		public UltraGridRow StartRow
		{
			get { return this.startRow; }
		}

		/// <summary>
		/// The last row of the merged cells.
		/// </summary>
		public UltraGridRow EndRow
		{
			get { return this.endRow; }
		}

		/// <summary>
		/// Resolves the merged cell's appearance: that of the first row's cell of the column, in the state.
		/// </summary>
		internal void ResolveAppearance( ref AppearanceData appData, ref AppearancePropFlags flags, CellState state )
		{
			this.startRow.ResolveMergedCellAppearance( this.column, ref appData, ref flags, state );
		}
	}
}
