namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Determines how group by summaries will be displayed in a grouped-by column.
	/// </summary>
	public enum GroupBySummaryDisplayStyle
	{
		Default,
		SummaryCells,
		SummaryCellsAlwaysBelowDescription,
		Text
	}
}
