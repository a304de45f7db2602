/*
 * Three choices for formatting inserted cells; UseDefaultFormat is 0, the default.
 */
namespace Infragistics.Documents.Excel
{
	public enum CellShiftInitializeFormatType
	{
		UseDefaultFormat,
		FromShiftedCellsAdjacentToInsertRegion,
		FromStationaryCellsAdjacentToInsertRegion,
	}
}
