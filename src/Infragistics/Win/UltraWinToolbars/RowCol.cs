namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The row and the column of a toolbar in a dock area (-1, -1 when the dock area does not hold it).
	/// </summary>
	internal struct RowCol
	{
		/// <summary>The index of the dock row.</summary>
		public int Row;

		/// <summary>The index of the toolbar in its dock row.</summary>
		public int Col;

		public RowCol(int row, int col)
		{
			this.Row = row;
			this.Col = col;
		}
	}
}
