namespace Infragistics.Documents.Excel
{
	internal interface IWorksheetCellFormat
	{
	}
}
