namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the column's SortComparisonType setting: whether sorting compares strings with case.
	/// </summary>
	public enum SortComparisonType
	{
		Default,
		CaseSensitive,
		CaseInsensitive
	}
}
