namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The drop lines of a line or area chart: from each data point down to the category axis.
	/// </summary>
	public class ChartDropLines : ChartLineBase
	{
		/// <summary>
		/// Creates a line to be given to a chart.
		/// </summary>
		public ChartDropLines()
			: base( null )
		{
		}

		internal ChartDropLines( IChartObject owner )
			: base( owner )
		{
		}
	}
}
