namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's ForceActive setting.
	/// </summary>
	[System.Flags]
	public enum ForceActive
	{
		None = 0,
		Cell = 1,
		Row = 2
	}
}
