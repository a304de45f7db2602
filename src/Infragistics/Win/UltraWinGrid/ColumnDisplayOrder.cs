namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The order in which the column chooser lists the columns.
	/// </summary>
	public enum ColumnDisplayOrder
	{
		Alphabetical,
		SameAsGrid
	}
}
