/*
 * Workbook file formats; cell references use Excel2007 when a cell has no workbook.
 */
namespace Infragistics.Documents.Excel
{
	public enum WorkbookFormat
	{
		Excel2007,
		Excel97To2003Template,
		Excel97To2003,
		StrictOpenXml,
		Excel2007MacroEnabled,
		Excel2007MacroEnabledTemplate,
		Excel2007Template,
	}
}
