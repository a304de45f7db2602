namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// A line of a series (the line of a line or scatter series, a trendline).
	/// </summary>
	public class ChartLine : ChartLineBase
	{
		/// <summary>
		/// Creates a line to be given to a chart.
		/// </summary>
		public ChartLine()
			: base( null )
		{
		}

		internal ChartLine( IChartObject owner )
			: base( owner )
		{
		}

		/// <summary>
		/// Returns or sets the dash style of the line.
		/// </summary>
		public LineStyle LineStyle { get; set; }

		internal override LineStyle? LineStyleInternal
		{
			get { return this.LineStyle; }
		}
	}
}
