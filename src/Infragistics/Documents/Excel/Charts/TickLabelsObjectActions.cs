namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The changes of the tick labels of an axis, as the changes of the workbook they are.
	/// </summary>
	internal enum TickLabelsObjectActions
	{
		Alignment = ExcelChangeAction.ChartFormat,
		MultiLevel = ExcelChangeAction.ChartFormat,
		NumberFormat = ExcelChangeAction.UpdateLabel,
		NumberFormatLinked = ExcelChangeAction.UpdateLabel,
		Offset = ExcelChangeAction.ChartFormat,
		ReadingOrder = ExcelChangeAction.ChartFormat,
		Rotation = ExcelChangeAction.ChartFormat,
		TextDirection = ExcelChangeAction.ChartFormat,
	}
}
