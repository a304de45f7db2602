namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The directions in which a cell or label of the row layout may be sized.
	/// </summary>
	public enum RowLayoutSizing
	{
		None,
		Horizontal,
		Vertical,
		Both
	}
}
