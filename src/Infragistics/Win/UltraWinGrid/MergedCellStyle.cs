namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the column's MergedCellStyle setting: whether cells of equal value are merged.
	/// </summary>
	public enum MergedCellStyle
	{
		Default
	}
}
