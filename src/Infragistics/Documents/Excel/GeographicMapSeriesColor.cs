/*
 * Public set of three values: Diverging, HighMidLow and HighLow; Diverging is the zero value and
 * so the default.
 */
namespace Infragistics.Documents.Excel
{
	public enum GeographicMapSeriesColor
	{
		Diverging,
		HighMidLow,
		HighLow,
	}
}
