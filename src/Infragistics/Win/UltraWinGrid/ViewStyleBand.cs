namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A value that determines the orientation of a band. Horizontal or Vertical, default is Vertical.
	/// </summary>
	public enum ViewStyleBand
	{
		Horizontal,
		Vertical,
		OutlookGroupBy
	}
}
