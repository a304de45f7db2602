namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The changes of the font of a chart text, as the changes of the workbook they are.
	/// </summary>
	internal enum FontActions
	{
		Color = ExcelChangeAction.ChartFormat,
	}
}
