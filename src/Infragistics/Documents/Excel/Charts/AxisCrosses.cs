namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Where an axis crosses the other axis.
	/// </summary>
	public enum AxisCrosses
	{
		Automatic,
		Minimum,
		Maximum,
		Custom,
	}
}
