/*
 * Lists the two kinds of worksheet sort, Rows and Columns.
 */
namespace Infragistics.Documents.Excel
{
	public enum WorksheetSortType
	{
		Rows,
		Columns,
	}
}
