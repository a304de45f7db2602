namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The series lines of a stacked bar or column chart or of a pie of pie or bar of pie chart.
	/// </summary>
	public class ChartSeriesLines : ChartLineBase
	{
		/// <summary>
		/// Creates a line to be given to a chart.
		/// </summary>
		public ChartSeriesLines()
			: base( null )
		{
		}

		internal ChartSeriesLines( IChartObject owner )
			: base( owner )
		{
		}
	}
}
