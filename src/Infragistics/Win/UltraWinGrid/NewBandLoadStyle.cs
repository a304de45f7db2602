namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's NewBandLoadStyle setting.
	/// </summary>
	public enum NewBandLoadStyle
	{
		Hide,
		Show
	}
}
