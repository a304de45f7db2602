namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the band's RowLayoutStyle: whether its cells are laid out by the row layout and how.
	/// </summary>
	public enum RowLayoutStyle
	{
		None,
		ColumnLayout,
		GroupLayout
	}
}
