namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's SummaryType setting.
	/// </summary>
	public enum SummaryType
	{
		Custom,
		Average,
		Sum,
		Minimum,
		Maximum,
		Count,
		Formula,
		External
	}
}
