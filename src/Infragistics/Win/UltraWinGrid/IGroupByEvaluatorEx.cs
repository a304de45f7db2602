namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A group-by evaluator that also orders the rows it groups.
	/// </summary>
	public interface IGroupByEvaluatorEx : IGroupByEvaluator
	{
		/// <summary>
		/// Compares the two cells: less than zero, zero or more than zero.
		/// </summary>
		int Compare( UltraGridCell cellX, UltraGridCell cellY );
	}
}
