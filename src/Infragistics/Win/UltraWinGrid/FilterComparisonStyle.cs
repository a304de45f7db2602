namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the column's FilterComparisonStyle setting: whether a filter condition compares the cell's value, its text or either.
	/// </summary>
	public enum FilterComparisonStyle
	{
		Default,
		ValueOnly,
		DisplayTextOnly,
		ValueOrDisplayText
	}
}
