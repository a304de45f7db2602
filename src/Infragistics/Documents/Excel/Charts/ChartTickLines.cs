namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Exposes formatting information for ticklines shown on <see cref="WorksheetChart"/> axes.
	/// </summary>
	public class ChartTickLines : ChartLineBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of <see cref="ChartTickLines"/>.
		/// </summary>
		public ChartTickLines()
			: base(null)
		{
		}

		internal ChartTickLines(IChartObject owner)
			: base(owner)
		{
		}

		#endregion
		#region FillResolved

		/// <summary>
		/// With no fill set, the chart's shared Accent1 fill is used. Without a chart, a new
		/// Accent1 fill is created on each call.
		/// </summary>
		internal ChartFillBase FillResolved
		{
			get
			{
				if (this.Fill != null)
					return this.Fill;

				var chart = this.Chart;
				return chart != null
					? chart.SolidFill_Accent1
					: ChartSolidFill.Create(WorkbookThemeColorType.Accent1);
			}
		}
		#endregion // FillResolved
	}
}
