/*
 * Thirteen protection kinds numbered 0 to 12 in declared order, not bit flags.
 */
namespace Infragistics.Documents.Excel
{
	public enum WorksheetProtectionType
	{
		DeleteColumns,
		DeleteRows,
		Objects,
		Scenarios,
		AutoFilter,
		FormatCells,
		FormatColumns,
		FormatRows,
		InsertColumns,
		InsertHyperlinks,
		InsertRows,
		Sort,
		PivotTables,
	}
}
