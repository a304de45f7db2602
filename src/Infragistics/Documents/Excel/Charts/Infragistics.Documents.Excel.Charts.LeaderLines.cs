/*
 * Leader line formatting whose resolved fill falls back to a default theme-colored solid fill when
 * none is set.
 */
using Infragistics.Documents.Excel.Charts;

namespace Infragistics.Documents.Excel.Charts
{
	public class LeaderLines : ChartLineBase
	{
		private ChartFillBase _defaultFill;

		internal ChartFillBase FillResolved
		{
			get
			{
				if (Fill != null)
				{
					return Fill;
				}
				if (_defaultFill == null)
				{
					// Created once and cached, so later calls return the same default object.
					_defaultFill = ChartSolidFill.Create(WorkbookThemeColorType.Dark1, null, 0.35, 0.65);
				}
				return _defaultFill;
			}
		}

		public LeaderLines()
			: base(null)
		{
		}

		internal LeaderLines(IChartObject owner)
			: base(owner)
		{
		}
	}
}
