namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's SummaryPosition setting.
	/// </summary>
	public enum SummaryPosition
	{
		Left,
		Center,
		Right,
		UseSummaryPositionColumn
	}
}
