namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Gives the value by which a row is grouped under a group-by row.
	/// </summary>
	public interface IGroupByEvaluator
	{
		/// <summary>
		/// The value the row is grouped by, shared by the rows of the group-by row.
		/// </summary>
		object GetGroupByValue( UltraGridGroupByRow groupByRow, UltraGridRow row );
	}
}
