namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's ColumnSizingArea setting.
	/// </summary>
	public enum ColumnSizingArea
	{
		Default,
		HeadersOnly,
		EntireColumn
	}
}
