/*
 * Kinds of cell shift, including moves, rotations and row operations.
 */
namespace Infragistics.Documents.Excel
{
	public enum CellShiftType
	{
		RotateCellsVertically,
		VerticalMove,
		HorizontalShift,
		VerticalShift,
		Horizontal,
		Vertical,
		RowOperation,
	}
}
