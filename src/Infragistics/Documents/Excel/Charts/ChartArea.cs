namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Exposes formatting information for the chart area for a <see cref="WorksheetChart"/>.
	/// </summary>
	public class ChartArea : ChartAreaBase
	{
		#region Constructor

		internal ChartArea(IChartObject owner)
			: base(owner)
		{
		}

		#endregion
		#region FillResolved

		/// <summary>
		/// Effective fill for painting. The chart's shared Light1 fill is used when no fill is set,
		/// and a fresh one is created when there is no chart.
		/// </summary>
		internal ChartFillBase FillResolved
		{
			get
			{
				var fill = this.Fill;
				if (fill != null)
					return fill;

				var chart = this.Chart;
				return chart != null
					? chart.SolidFill_Light1
					: ChartSolidFill.Create(WorkbookThemeColorType.Light1);
			}
		}
		#endregion // FillResolved
	}
}
