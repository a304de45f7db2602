namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Whether the UltraGrid displays expansion indicators for child rows.
	/// </summary>
	public enum BandExpansionIndicators
	{
		None
	}
}
