namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's SummaryDisplayAreas setting.
	/// </summary>
	[System.Flags]
	public enum SummaryDisplayAreas
	{
		Bottom = 1,
		Top = 2,
		TopFixed = 4,
		BottomFixed = 8
	}
}
