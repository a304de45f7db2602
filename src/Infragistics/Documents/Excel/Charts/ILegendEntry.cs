namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// An entry of a chart's legend as it is shown: its names, font and fills resolved.
	/// </summary>
	internal interface ILegendEntry
	{
		ChartFillBase BorderFill { get; }

		ChartFillBase Fill { get; }

		IWorkbookFont Font { get; }

		ChartFillBase FontFill { get; }

		string[] Names { get; }
	}
}
