namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The changes of the walls and floor of a 3-D chart, as the changes of the workbook they are.
	/// </summary>
	internal enum WallActions
	{
		Border = ExcelChangeAction.SetBorders,
		Fill = ExcelChangeAction.ChartFormat,
		Thickness = ExcelChangeAction.ChartFormat,
	}
}
