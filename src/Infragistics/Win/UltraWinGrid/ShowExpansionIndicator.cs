namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's ExpansionIndicator setting: when a row shows its expansion indicator.
	/// </summary>
	public enum ShowExpansionIndicator
	{
		Default,
		Always,
		Never,
		CheckOnExpand,
		CheckOnDisplay
	}
}
