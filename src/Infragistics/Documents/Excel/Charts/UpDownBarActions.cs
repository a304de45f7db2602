namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The changes of the up and down bars of a chart, as the changes of the workbook they are.
	/// </summary>
	internal enum UpDownBarActions
	{
		Border = ExcelChangeAction.SetBorders,
		Fill = ExcelChangeAction.ChartFormat,
		GapWidth = ExcelChangeAction.ChartFormat,
	}
}
