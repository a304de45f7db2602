/*
 * Performs row inserts and removes by moving rows through the worksheet's cell shift. Each
 * operation stores the affected rows in a CollectionChangeContext and shifts through an
 * InsertRemoveOperationWrapper. It then marks displaced rows removed, restores rows saved for
 * undo, resets tree caches, closes the sort, filter and conditional-format snapshots, and
 * reconnects formulas. UndoAdd and UndoRemove run the opposite operation with the saved context,
 * so the rows it holds return to their indexes.
 */
namespace Infragistics.Documents.Excel
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;

	partial class WorksheetRowCollection
	{

		#region Insert

		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "It's an internal class and it needs to access stuff.")]
		private void InsertInternal(int index, int count, CollectionChangeContext? undoContext = null)
		{
			int maxRowCount = this.MaxCount;
			WorksheetRow preceedingRow = null;
			if (index > 0)
				preceedingRow = this.GetItem(index - 1, false);
			var remainingRows =
				new List<WorksheetRow>(this.GetItemsInRange(maxRowCount - count, maxRowCount - 1));

			// Rows next to the insertion point have their border thicknesses dirtied because their
			// neighbours change.
			if (0 < index)
			{
				WorksheetRow prevRow = this.GetIfCreated(index - 1);
				if (prevRow != null)
					prevRow.DirtyThicknesses(false, true);
			}
			WorksheetRow nextRow = this.GetIfCreated(index);
			if (nextRow != null)
				nextRow.DirtyThicknesses(false, true);

            
			// The context keeps the rows pushed off the end, and the same context goes to the
			// change info for undo.
			ChangeInfo cachedChangeInfo = _ChangeInfos[AddID];
			CollectionChangeContext context =
				new CollectionChangeContext(this, index, count, remainingRows.ToArray());
			var operationWrapper = new InsertRemoveOperationWrapper(cachedChangeInfo, context, true, undoContext != null);

			// Rows from index through maxRowCount - (count + 1) move down by count. Those are
			// exactly the rows that still fit on the sheet.
			WorksheetCellShiftResult result =
				this.Worksheet.ShiftCells(new CellShiftOperation(this.Worksheet,
					cellShiftType: CellShiftType.RowOperation,
					tableResizeOperation: null,
					firstRow: index,
					lastRow: maxRowCount - (count + 1),
					firstColumn: 0,
					lastColumn: (short)(Workbook.GetMaxColumnCount(this.Worksheet.CurrentFormat) - 1),
					shiftAmount: count,
					isUndoOperation: true),
					CellShiftInitializeFormatType.FromStationaryCellsAdjacentToInsertRegion,
					operationWrapper);

			this.Worksheet.OnOperationWithShiftEnd();

			this.ProcessCellShiftResult(result.Result);

			cachedChangeInfo.OnChangeProcessed(context, -1, index);



			// New rows copy formatting only when a row already existed just above the insertion
			// point.
			if (preceedingRow != null)
			{
				int endIndex = index + count;
				for (int i = index; i < endIndex; i++)
				{
					var row = this[i];
					row.InitializeFrom(preceedingRow);
					row.DirtyThicknesses(false, true);
				}
			}

			// Displaced rows are detached, and their formulas are collected into the context so an
			// undo can restore them.
			foreach (WorksheetRow row in remainingRows)
				row.OnRemovedFromCollection(context._cellFormulas);

			// On undo of a Remove, the rows that were removed come back at their original indexes.
			if (undoContext != null)
				this.ReinsertRows(undoContext.Value._rows, undoContext.Value._cellFormulas);

			// The version bump must precede the cache reset so adjustment points drop stale
			// heights.
			this.tree.OnRowHeightsChanged();
			this.tree.ResetExtentCache(false);

			operationWrapper.EndFilterSortSnapshot();
			if (operationWrapper.BeginReturnValue != null)
				cachedChangeInfo.OnAfterChange(this.Worksheet.Workbook, operationWrapper.BeginReturnValue);

			// Every row that moved down has its cell calculation references dirtied.
			foreach (var row in this.GetItemsInRange(index + count, this.MaxCount - 1))
				row.DirtyCellCalcReferences();


			//handle any remaining references to the moved region
			Workbook wb = this.Worksheet.Workbook;
			if (wb != null)
			{
				wb.IterateFormulas(
					(ws, f) => f.ReconnectReferences(wb), true);
			}

			this.Worksheet.RemoveDisconnectedVisitedHyperlinks();

			this.Worksheet.ProcessShiftOperationFinalCleanup();
		}

		#endregion // Insert

		#region Remove


		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "It's an internal class and it needs to access stuff.")]
		private void RemoveInternal(int index, int count, CollectionChangeContext? undoContext = null, WorksheetRow rowToClear = null)
		{
			List<WorksheetRow> items = new List<WorksheetRow>(this.GetItemsInRange(index, index + count - 1));
			if (items.Count != 0)
			{
				if (0 < index && items[items.Count - 1].Index == index + count - 1 && items[items.Count - 1].HasThickBottom)
					this.InternalIndexer(index - 1);
				if (index + count < this.MaxCount && items[0].Index == index && items[0].HasThickTop)
					this.InternalIndexer(index + count);
			}

			if (0 < index)
			{
				WorksheetRow prevRow = this.GetIfCreated(index - 1);
				if (prevRow != null)
					prevRow.DirtyThicknesses(false, true);
			}
			if (index + count < this.MaxCount)
			{
				WorksheetRow nextRow = this.GetIfCreated(index + count);
				if (nextRow != null)
					nextRow.DirtyThicknesses(false, true);
			}


			ChangeInfo cachedChangeInfo = _ChangeInfos[RemoveID];
			// The context holds the removed rows so an undo can reinsert them, and rowToClear goes
			// to the wrapper.
			CollectionChangeContext context =
				new CollectionChangeContext(this, index, count, items.ToArray());
			var operationWrapper = new InsertRemoveOperationWrapper(cachedChangeInfo, context, false, undoContext != null, rowToClear);


			var result = this.Worksheet.ShiftCells(new CellShiftOperation(this.Worksheet,
				cellShiftType: CellShiftType.RowOperation,
				tableResizeOperation: null,
				firstRow: index + count,
				lastRow: this.MaxCount - 1,
				firstColumn: 0,
				lastColumn: (short)(Workbook.GetMaxColumnCount(this.Worksheet.CurrentFormat) - 1),
				shiftAmount: -count,
				isUndoOperation: true),
				CellShiftInitializeFormatType.UseDefaultFormat,
				operationWrapper);

			this.Worksheet.OnOperationWithShiftEnd();

			this.ProcessCellShiftResult(result.Result);

			// Removed rows are detached, and their formulas are kept in the context.
			foreach (var row in items)
				row.OnRemovedFromCollection(context._cellFormulas);

			// When undoing an Add, the rows that the insert pushed off the end return to their
			// original indexes.
			if (undoContext != null)
				this.ReinsertRows(undoContext.Value._rows, undoContext.Value._cellFormulas);

			cachedChangeInfo.OnChangeProcessed(context, -1, index);

			this.tree.OnRowHeightsChanged();
			this.tree.ResetExtentCache(false);

			this.Worksheet.ProcessCellOwnedCommentsAfterShift();

			operationWrapper.EndFilterSortSnapshot();
			if (operationWrapper.BeginReturnValue != null)
				cachedChangeInfo.OnAfterChange(this.Worksheet.Workbook, operationWrapper.BeginReturnValue);

			// Every row from index down now sits at a new index, so its calculation references are
			// dirtied.
			foreach (var row in this.GetItemsInRange(index, this.MaxCount - 1))
				row.DirtyCellCalcReferences();


			//handle any remaining references to the moved region
			Workbook wb = this.Worksheet.Workbook;
			if (wb != null)
			{
				wb.IterateFormulas(
					(ws, f) => f.ReconnectReferences(wb), true);
			}

			this.Worksheet.RemoveDisconnectedVisitedHyperlinks();
		}

		#endregion // Remove

		#region ReinsertRows

		/// <summary>
		/// Re-adds the rows into the collection at their original indexes.
		/// </summary>
		/// <param name="oldRows">The rows that were removed.</param>
		/// <param name="cellFormulas">The formulas of the cells in the rows.</param>
		private void ReinsertRows(WorksheetRow[] oldRows, Dictionary<WorksheetCellAddress, SingleTargetFormula> cellFormulas)
		{
			// All rows are placed back before any is told it was re-added, so the second pass sees
			// every row at its index.
			byte changeVersion = this.ChangeVersion;

			foreach (WorksheetRow oldRow in oldRows)
			{
				// prepare the row for being added back to the worksheet
				oldRow.OnBeforeReAddedToCollection(this.Worksheet, changeVersion);

				// now add the row back into the collection with its original index
				var existingRow = this.SetItemAtIndex(oldRow, oldRow.Index);
			}

			foreach (WorksheetRow row in oldRows)
				row.OnReAddedToCollection(this.Worksheet, cellFormulas);
		}

		#endregion // ReinsertRows

		#region UndoAdd

		/// <summary>
		/// Pending history is applied to the tree first so indexes match the current layout.
		/// Passing the context lets RemoveInternal restore the rows the insert pushed off.
		/// </summary>
		private static void UndoAdd(CollectionChangeContext context, int oldIndex)
		{
			context._collection.ApplyChangeHistoryToTree();
			context._collection.RemoveInternal(context._index, context._count, context);
		}

		#endregion // UndoAdd

		#region UndoRemove

		private static void UndoRemove(CollectionChangeContext context, int oldIndex)
		{
			context._collection.ApplyChangeHistoryToTree();
			context._collection.InsertInternal(context._index, context._count, context);
		}

		#endregion // UndoRemove

		#region InsertRemoveOperationWrapper

		/// <summary>
		/// OnBeforeShift records the value returned by OnBeforeChange and opens the snapshots that
		/// EndFilterSortSnapshot closes. The insert and remove methods pass BeginReturnValue to
		/// OnAfterChange only when it is not null.
		/// </summary>
		private class InsertRemoveOperationWrapper : ICellShiftOperationOverride
		{
			internal readonly ChangeInfo ChangeInfo;
			internal readonly CollectionChangeContext Context;
			private object _beginReturnValue;
			internal readonly bool IsInsert;
			internal readonly bool IsUndo;
			internal readonly WorksheetRow RowToClear;

			internal InsertRemoveOperationWrapper(ChangeInfo changeInfo, CollectionChangeContext context, bool isInsert, bool isUndo, WorksheetRow rowToClear = null)
			{
				this.ChangeInfo = changeInfo;
				this.Context = context;
				this._beginReturnValue = null;
				this.IsInsert = isInsert;
				this.IsUndo = isUndo;
				this.RowToClear = rowToClear;
			}

			internal object BeginReturnValue
			{
				get { return this._beginReturnValue; }
			}

			internal void EndFilterSortSnapshot()
			{
				Worksheet worksheet = (Worksheet)this.Context.Sheet;
				worksheet.SortSettings.SnapshotRegionEnd();
				worksheet.FilterSettings.SnapshotRegionEnd();
				worksheet.ConditionalFormats.SnapshotRegionEnd();
			}

			bool ICellShiftOperationOverride.ShiftsColumns
			{
				get { return false; }
			}

			bool ICellShiftOperationOverride.ShiftsRows
			{
				get { return true; }
			}

			bool ICellShiftOperationOverride.IsRemoveOperation
			{
				get { return !this.IsInsert; }
			}

			bool ICellShiftOperationOverride.IsUndoOperation
			{
				get { return this.IsUndo; }
			}

			bool ICellShiftOperationOverride.PerformsShift
			{
				get { return true; }
			}

			Worksheet ICellShiftOperationOverride.Worksheet
			{
				get { return (Worksheet)this.Context.Sheet; }
			}

			int ICellShiftOperationOverride.Count
			{
				get { return this.Context._count; }
			}

			int ICellShiftOperationOverride.Index
			{
				get { return this.Context._index; }
			}

			bool ICellShiftOperationOverride.PerformShift(CellShiftOperation shiftOperation)
			{
				// The rows move as row objects with the shift; there are no cells to move here.
				return false;
			}

			void ICellShiftOperationOverride.OnBeforeShift(CellShiftOperation shiftOperation)
			{
				Worksheet worksheet = (Worksheet)this.Context.Sheet;
				this._beginReturnValue = this.ChangeInfo.OnBeforeChange(this.Context.Workbook, worksheet, null);
				worksheet.SortSettings.SnapshotRegionBegin(false);
				worksheet.FilterSettings.SnapshotRegionBegin();
				worksheet.ConditionalFormats.SnapshotRegionBegin(false);
				worksheet.OnOperationWithShiftBegin(false);
			}
		}

		#endregion // InsertRemoveOperationWrapper

		#region CollectionChangeContext

		/// <summary>
		/// Each context starts with its own empty formula dictionary. Detached rows fill it, and
		/// reinsertion reads it back.
		/// </summary>
		private struct CollectionChangeContext : IChangeInfoContext, IWorkbookProvider, ISheetProvider
		{
			internal readonly int _index;
			internal readonly int _count;
			internal readonly WorksheetRowCollection _collection;
			internal readonly WorksheetRow[] _rows;
			internal readonly Dictionary<WorksheetCellAddress, SingleTargetFormula> _cellFormulas;

			internal CollectionChangeContext(WorksheetRowCollection collection, int index, int count, WorksheetRow[] rows)
			{
				_collection = collection;
				_index = index;
				_count = count;
				_rows = rows;
				_cellFormulas = new Dictionary<WorksheetCellAddress, SingleTargetFormula>();
			}

			public Workbook Workbook
			{
				get { return _collection.Worksheet.Workbook; }
			}

			public Sheet Sheet
			{
				get { return _collection.Worksheet; }
			}

			public object Source
			{
				get { return _collection.Worksheet; }
			}
		}

		#endregion // CollectionChangeContext

	}
}
