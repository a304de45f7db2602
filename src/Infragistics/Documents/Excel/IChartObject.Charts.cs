namespace Infragistics.Documents.Excel
{
	// The member of IChartObject that names the chart model (WorksheetChart).
	internal partial interface IChartObject
	{
		/// <summary>
		/// The chart the object belongs to.
		/// </summary>
		WorksheetChart Chart { get; }
	}
}
