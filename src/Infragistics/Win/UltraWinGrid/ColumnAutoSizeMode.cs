namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's ColumnAutoSizeMode setting: the rows whose cells a column's automatic width takes in.
	/// </summary>
	public enum ColumnAutoSizeMode
	{
		Default,
		None,
		VisibleRows,
		SiblingRowsOnly,
		AllRowsInBand
	}
}
