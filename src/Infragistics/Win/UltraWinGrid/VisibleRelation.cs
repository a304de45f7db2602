namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's VisibleRelation setting.
	/// </summary>
	public enum VisibleRelation
	{
		First,
		Last,
		Next,
		Previous
	}
}
