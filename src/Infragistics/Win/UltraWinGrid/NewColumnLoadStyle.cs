namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's NewColumnLoadStyle setting.
	/// </summary>
	public enum NewColumnLoadStyle
	{
		Hide,
		Show
	}
}
