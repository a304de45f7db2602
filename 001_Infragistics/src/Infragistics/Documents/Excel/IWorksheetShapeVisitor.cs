namespace Infragistics.Documents.Excel
{
	internal interface IWorksheetShapeVisitor
	{
	}
}
