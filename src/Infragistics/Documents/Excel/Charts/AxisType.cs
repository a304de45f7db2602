namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The kind of an axis of a chart.
	/// </summary>
	public enum AxisType
	{
		Category,
		Value,
		SeriesAxis,
	}
}
