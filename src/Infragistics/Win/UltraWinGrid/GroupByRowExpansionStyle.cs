namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's GroupByRowExpansionStyle setting.
	/// </summary>
	public enum GroupByRowExpansionStyle
	{
		Default,
		ExpansionIndicator,
		ExpansionIndicatorAndDoubleClick,
		DoubleClick,
		Disabled
	}
}
