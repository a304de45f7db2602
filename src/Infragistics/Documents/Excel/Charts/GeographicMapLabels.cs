/*
 * Which labels a geographic map chart shows: none, a best fit, or all.
 */
namespace Infragistics.Documents.Excel.Charts
{
	public enum GeographicMapLabels
	{
		None,
		BestFit,
		ShowAll,
	}
}
