namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's SortIndicator setting.
	/// </summary>
	public enum SortIndicator
	{
		None,
		Disabled,
		Ascending,
		Descending
	}
}
