using System;

namespace Infragistics.Documents.Excel
{
	// The shift of whole columns.
	public partial class WorksheetColumnCollection
	{
		#region PerformCellShift

		/// <summary>
		/// Inserts or removes count columns at index: the cells right of them move right or left (the columns as
		/// objects move in this collection's tree, Worksheet.VerifyCellShift), then the column blocks; an undo puts back
		/// the columns and blocks the undone change removed. An insert or remove that is not an undo ends here the
		/// transaction the operation began before the shift (InsertRemoveOperationWrapper.OnBeforeShift); an undo ends
		/// it in UndoAddRemoveHelper.
		/// </summary>
		private void PerformCellShift( int index, int count, bool isInsert, InsertRemoveOperationWrapper operationWrapper, CollectionChangeContext? undoContext )
		{
			Worksheet worksheet = this.Worksheet;
			int maxColumnCount = this.MaxCount;
			int lastRowIndex = Workbook.GetMaxRowCount( worksheet.CurrentFormat ) - 1;

			CellShiftOperation shiftOperation;
			CellShiftInitializeFormatType initializeFormatType;

			if ( isInsert )
			{
				// The columns from index to the last that stays on the sheet move right.
				shiftOperation = new CellShiftOperation( worksheet, CellShiftType.Horizontal, null,
					0, lastRowIndex, (short)index, (short)( maxColumnCount - ( count + 1 ) ), count, operationWrapper.IsUndo );
				initializeFormatType = CellShiftInitializeFormatType.FromStationaryCellsAdjacentToInsertRegion;
			}
			else
			{
				// The columns after the removed ones move left over them.
				shiftOperation = new CellShiftOperation( worksheet, CellShiftType.Horizontal, null,
					0, lastRowIndex, (short)( index + count ), (short)( maxColumnCount - 1 ), -count, operationWrapper.IsUndo );
				initializeFormatType = CellShiftInitializeFormatType.UseDefaultFormat;
			}

			WorksheetCellShiftResult result = worksheet.ShiftCells( shiftOperation, initializeFormatType, operationWrapper );
			worksheet.Rows.ProcessCellShiftResult( result.Result );

			if ( isInsert )
				worksheet.OnColumnsInserted( (short)index, (short)count );
			else
				worksheet.OnColumnsRemoved( (short)index, (short)count );

			if ( operationWrapper._deletedColumns != null )
				this.ReinsertColumns( operationWrapper._deletedColumns, operationWrapper._deletedColumnBlocks );

			if ( operationWrapper.IsUndo )
				return;

			operationWrapper.EndTransaction();

			// Reconnect the references of all formulas after the shift (as the undo does in UndoAddRemoveHelper).
			Workbook workbook = worksheet.Workbook;
			if ( workbook != null )
				workbook.IterateFormulas( delegate( Sheet sheet, Formula formula ) { formula.ReconnectReferences( workbook ); }, true );

			worksheet.RemoveDisconnectedVisitedHyperlinks();
			worksheet.ProcessShiftOperationFinalCleanup();
		}

		#endregion // PerformCellShift
	}
}
