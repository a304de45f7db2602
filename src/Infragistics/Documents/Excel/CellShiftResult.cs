/*
 * Outcomes of shifting cells: success, or which error prevented it.
 */
namespace Infragistics.Documents.Excel
{
	public enum CellShiftResult
	{
		Success,
		ErrorLossOfData,
		ErrorSplitFilterArea,
		ErrorSplitTable,
		ErrorSplitMergedRegion,
		ErrorSplitBlockingValue,
		ErrorLossOfObject,
	}
}
