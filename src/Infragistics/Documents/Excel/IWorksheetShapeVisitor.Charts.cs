namespace Infragistics.Documents.Excel
{
	// The visit of a chart (WorksheetChart.Accept).
	internal partial interface IWorksheetShapeVisitor<TArg, TResult>
	{
		TResult VisitWorksheetChart(WorksheetChart value, TArg argument);
	}
}
