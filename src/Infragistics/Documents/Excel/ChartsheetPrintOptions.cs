namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The print options of a chartsheet (those of every sheet: page setup, margins, headers and footers).
	/// </summary>
	public class ChartsheetPrintOptions : PrintOptionsBase
	{
		internal ChartsheetPrintOptions( Chartsheet chartsheet, bool isOwnedByCustomView )
			: base( chartsheet, isOwnedByCustomView )
		{
		}
	}
}
