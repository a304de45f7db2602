namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Whose chart type a chart type is: the chart's (the default of its series) or a series'.
	/// </summary>
	internal enum ChartTypeContext
	{
		Default,
		Series,
	}
}
