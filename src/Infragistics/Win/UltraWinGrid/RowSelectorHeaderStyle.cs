namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's RowSelectorHeaderStyle setting.
	/// </summary>
	public enum RowSelectorHeaderStyle
	{
		Default,
		None,
		ExtendFirstColumn,
		SeparateElement,
		ColumnChooserButton,
		ColumnChooserButtonFixedSize
	}
}
