namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the column's MergedCellContentArea setting: the part of a merged cell its content is drawn in.
	/// </summary>
	public enum MergedCellContentArea
	{
		Default,
		VisibleRect
	}
}
