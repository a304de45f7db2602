namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The high-low lines of a line or stock chart: from the highest to the lowest value of each category.
	/// </summary>
	public class ChartHighLowLines : ChartLineBase
	{
		/// <summary>
		/// Creates a line to be given to a chart.
		/// </summary>
		public ChartHighLowLines()
			: base( null )
		{
		}

		internal ChartHighLowLines( IChartObject owner )
			: base( owner )
		{
		}
	}
}
