namespace Infragistics.Documents.Excel
{
	// The visit of a chart (WorksheetChart.Accept); joins with the charts.
	internal partial interface IWorksheetShapeVisitor<TArg, TResult>
	{
		TResult VisitWorksheetChart(WorksheetChart value, TArg argument);
	}
}
