namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The rows a column's filter applies to: the sibling rows or all rows of the band.
	/// </summary>
	public enum RowFilterMode
	{
		Default,
		AllRowsInBand,
		SiblingRowsOnly
	}
}
