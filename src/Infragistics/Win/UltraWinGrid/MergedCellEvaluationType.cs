namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the column's MergedCellEvaluationType setting: what of two cells is compared to merge them.
	/// </summary>
	public enum MergedCellEvaluationType
	{
		Default
	}
}
