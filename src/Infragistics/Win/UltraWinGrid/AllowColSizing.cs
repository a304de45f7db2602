namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's AllowColSizing setting: how the width of a column may be changed.
	/// </summary>
	public enum AllowColSizing
	{
		Default,
		None,
		Free,
		Synchronized
	}
}
