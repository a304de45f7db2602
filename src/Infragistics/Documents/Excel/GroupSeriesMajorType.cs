namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The major chart type of a group of series of a combination chart.
	/// </summary>
	internal enum GroupSeriesMajorType
	{
		Undefined,
		Area,
		Bar,
		Column,
		Line,
		Pie,
		Radar,
		Scatter,
	}
}
