namespace Infragistics.Documents.Excel
{
	internal interface IWorkbookFont
	{
	}
}
