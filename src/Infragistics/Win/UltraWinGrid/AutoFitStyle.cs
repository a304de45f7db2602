namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's AutoFitStyle setting.
	/// </summary>
	public enum AutoFitStyle
	{
		None,
		ResizeAllColumns,
		ExtendLastColumn
	}
}
