namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's GridRowType setting.
	/// </summary>
	public enum GridRowType
	{
		None,
		DataRow,
		GroupByRow
	}
}
