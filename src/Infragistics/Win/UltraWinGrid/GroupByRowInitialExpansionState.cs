namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's GroupByRowInitialExpansionState setting.
	/// </summary>
	public enum GroupByRowInitialExpansionState
	{
		Default,
		Collapsed,
		Expanded
	}
}
