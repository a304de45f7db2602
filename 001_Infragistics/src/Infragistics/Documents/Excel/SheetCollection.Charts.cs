namespace Infragistics.Documents.Excel
{
	internal sealed partial class SheetCollection
	{
		// A chartsheet made for a reader comes with its chart (made when the workbook is not loading).
		partial void CreateChartsheet( string name, ushort sheetId, ref Sheet chartsheet )
		{
			chartsheet = new Chartsheet( name, _workbook, sheetId );
		}
	}
}
