namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's AllowRowSummaries setting.
	/// </summary>
	public enum AllowRowSummaries
	{
		Default,
		False,
		SingleSummary,
		SingleSummaryBasedOnDataType,
		True,
		BasedOnDataType
	}
}
