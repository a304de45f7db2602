namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the column's ReserveSortIndicatorSpaceWhenAutoSizing setting: whether a header's auto size leaves room for the sort indicator.
	/// </summary>
	public enum ReserveSortIndicatorSpaceWhenAutoSizing
	{
		Default
	}
}
