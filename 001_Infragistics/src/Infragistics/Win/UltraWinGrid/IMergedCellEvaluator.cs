namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Decides, in place of the column's MergedCellEvaluationType, whether the cells of a column in two adjacent
	/// rows are merged.
	/// </summary>
	public interface IMergedCellEvaluator
	{
		/// <summary>
		/// True when the column's cells in the two rows are shown as one merged cell.
		/// </summary>
		bool ShouldCellsBeMerged( UltraGridRow row1, UltraGridRow row2, UltraGridColumn column );
	}
}
