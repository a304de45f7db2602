namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The kind of plot a series is drawn as, whatever its chart type's variant.
	/// </summary>
	public enum SeriesType
	{
		Area,
		Bar,
		Line,
		Pie,
		Radar,
		Surface,
		Scatter,
		Bubble,
	}
}
