namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Whether a row layout info is a column's or a group's.
	/// </summary>
	public enum RowLayoutColumnInfoContext
	{
		Column,
		Group
	}
}
