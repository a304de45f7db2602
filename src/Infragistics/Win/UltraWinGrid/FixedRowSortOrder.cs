namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's FixedRowSortOrder setting.
	/// </summary>
	public enum FixedRowSortOrder
	{
		Default,
		Sorted
	}
}
