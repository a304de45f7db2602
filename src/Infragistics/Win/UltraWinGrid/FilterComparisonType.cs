namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the column's FilterComparisonType setting: whether a filter condition compares strings with case.
	/// </summary>
	public enum FilterComparisonType
	{
		Default,
		CaseSensitive,
		CaseInsensitive
	}
}
