namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's RowSizing setting: how the height of a row is set.
	/// </summary>
	public enum RowSizing
	{
		Default,
		Fixed,
		Free,
		Sychronized,
		AutoFixed,
		AutoFree
	}
}
