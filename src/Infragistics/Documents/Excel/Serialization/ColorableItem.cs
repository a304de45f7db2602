/*
 * Names the workbook parts that a colour can be given to.
 */
namespace Infragistics.Documents.Excel.Serialization
{
	public enum ColorableItem
	{
		CellFill,
		CellBorder,
		CellFont,
		WorksheetTab,
	}
}
