namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the band's RowLayoutLabelStyle setting: whether the row layout shows the column labels with the cells or in an area of their own.
	/// </summary>
	public enum RowLayoutLabelStyle
	{
		Separate,
		WithCellData
	}
}
