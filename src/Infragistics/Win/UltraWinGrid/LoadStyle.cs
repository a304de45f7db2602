namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// When a layout creates the rows of its data source: all at once, or as they are shown.
	/// </summary>
	public enum LoadStyle
	{
		PreloadRows,
		LoadOnDemand
	}
}
