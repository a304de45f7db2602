namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's ClipRowBehavior setting.
	/// </summary>
	public enum ClipRowBehavior
	{
		Default,
		CellBased,
		PixelBased
	}
}
