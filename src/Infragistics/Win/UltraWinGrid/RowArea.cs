namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The area of a row.
	/// </summary>
	public enum RowArea
	{
		GroupByRowArea,
		RowSelectorArea,
		RowPreviewArea,
		Cell,
		CellArea
	}
}
