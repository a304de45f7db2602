namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The direction a column is first sorted in.
	/// </summary>
	public enum SortDirection
	{
		Default,
		Ascending,
		Descending
	}
}
