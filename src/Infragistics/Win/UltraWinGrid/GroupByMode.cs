namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the column's GroupByMode setting: how rows grouped by the column are put together.
	/// </summary>
	public enum GroupByMode
	{
		Default
	}
}
