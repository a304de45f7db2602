/*
 * Keeps a worksheet's column blocks, cell comments, shared formula groups, filtered rows and other
 * per-sheet state consistent when the sheet is loaded, edited, shifted, reformatted or removed
 * from its workbook. Column blocks form an ordered list of column ranges, each carrying a cell
 * format, width, outline level and hidden flag. The insert, remove, reapply and format-change code
 * splits, renumbers, trims or appends these blocks in place. A shift operation sets
 * _isInShiftOperation in OnOperationWithShiftBegin, re-keys comments and updates hyperlinks in
 * OnOperationWithShiftEnd, and clears the flag only in ProcessShiftOperationFinalCleanup. While
 * that flag is set, OnSharedFormulaRemoved keeps the group's entry in the region map and records
 * no undo unit.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.Excel.Filtering;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Sorting;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Represents an Excel Worksheet. Note, to create a new Worksheet use the <see cref="WorksheetCollection.Add"/> method of the <see cref="Workbook.Worksheets"/>.
	/// <para><img src="images/Worksheet_Overview_01.gif"/></para>
	/// </summary>
	/// <seealso cref="WorksheetRow"/> 
	/// <seealso cref="WorksheetColumn"/>
	/// <seealso cref="WorksheetRowCollection"/>
	/// <seealso cref="WorksheetColumnCollection"/>
	/// <seealso cref="WorksheetDisplayOptions"/>
	/// <seealso cref="WorksheetCollection"/>
	/// <seealso cref="WorksheetHyperlinkCollection"/>
	/// <seealso cref="WorksheetMergedCellsRegionCollection"/>
	/// <seealso cref="Workbook"/>
	public partial class Worksheet : Sheet, IWorksheetShapeOwner, ISheetProvider, ISortSettingsOwner, IWorkbookProvider, IWorksheetProvider
	{
		#region Base class overrides

		#region OnRemovedFromCollection

		/// <summary>
		/// Detaches the sheet's content from workbook-wide caches and objects before the base class
		/// finishes the removal: cell strings, column and merged-region formats, shape strings and
		/// tables, in that order.
		/// </summary>
		internal override void OnRemovedFromCollection()
		{
			Workbook workbook = this.Workbook;
			SharedStringTable sst = workbook.SharedStringTable;

			// Use the UnhookCells method to unhook the sheet from
			// sst and other Collections and objects hanging off the cells.
			// We can pass null for the second argument (data) because we
			// don't use that parameter.
			foreach (WorksheetRow row in this.Rows)
				row.UnhookCells(sst, null);

			// Each column block holds a reference to a cached format, so that reference is
			// released here; otherwise the cache would keep counting the removed sheet.
			for (int i = 0; i < this.columnBlocks.Count; i++)
			{
				WorksheetColumnBlock cb = this.columnBlocks[i];
				GenericCacheElementEx.ReleaseEx(cb.CellFormat);
			}

			foreach (WorksheetMergedCellsRegion cl in this.MergedCellsRegions)
				if (cl.HasCellFormat)
					cl.CellFormatInternal.OnUnrooted();

			Worksheet.UnrootStringsInShapes(this);

			foreach (WorksheetTable table in Tables)
				table.OnRemovedFromWorkbook(workbook);

			// Drops any zoom request still waiting on this sheet, so it is not applied once the
			// sheet is detached.
			_pendingZoomToSelectionRegion = null;

			// The base call comes last because every step above still reads this.Workbook.
			base.OnRemovedFromCollection();
		}

		#endregion //OnRemovedFromCollection
		#endregion //Base class overrides

		#region Internal methods

		#region GetUsedRange

		/// <summary>
		/// Finds the smallest region within the given bounds that holds column formatting, cell
		/// content, tables, comments, merged regions and, if asked, shapes. The first/last pairs
		/// start inverted (last at the minimum, first at the maximum), so any found item widens
		/// them. If nothing is found, for example with minRow 0 and maxRow 99, lastRowIndex stays 0
		/// and firstRowIndex stays 99. The final clamp then lowers firstRowIndex to 0, so the
		/// result is a one-row, one-column region at the minimum corner rather than an inverted
		/// one.
		/// </summary>
		internal WorksheetRegionAddress GetUsedRange(int minRow, int maxRow, short minColumn, short maxColumn, bool includeShapes)
		{
			int lastColumnIndex = minColumn;
			int lastRowIndex = minRow;
			int firstColumnIndex = maxColumn;
			int firstRowIndex = maxRow;

			List<WorksheetColumnBlock> blocks = this.ColumnBlocks;
			WorksheetCellFormatData defaultColumnFormat = this.DefaultColumnFormatResolved;

			// Find the last column block that differs from the default.
			for (int i = blocks.Count - 1; i >= 0; i--)
			{
				WorksheetColumnBlock block = blocks[i];

				// Scanning from the right, the first block with an outline level, or with a format
				// different from the default column format, sets the last used column.
				if (block.OutlineLevel != 0)
				{
					lastColumnIndex = block.LastColumnIndex + 1;
					break;
				}

				if (!object.Equals(block.CellFormat, defaultColumnFormat))
				{
					lastColumnIndex = block.LastColumnIndex;
					break;
				}
			}

			// Find the first column block that differs from the default.
			for (int i = 0; i < blocks.Count; i++)
			{
				WorksheetColumnBlock block = blocks[i];

				if (block.OutlineLevel != 0)
				{
					firstColumnIndex = block.FirstColumnIndex;
					break;
				}

				if (!object.Equals(block.CellFormat, defaultColumnFormat))
				{
					firstColumnIndex = block.FirstColumnIndex;
					break;
				}
			}

			MutableItemRange columnRange = new MutableItemRange(firstColumnIndex, lastColumnIndex);

			// Each row that holds content returns a widened column range. Because lastRowIndex is
			// simply assigned, it ends as the index of the last such row visited, while
			// firstRowIndex keeps the lowest.
			foreach (WorksheetRow row in this.Rows.GetItemsInRange(minRow, maxRow, true))
			{
				MutableItemRange updatedRange = row.UpdateUsedRange(columnRange, minColumn, maxColumn);

				if (updatedRange != null)
				{
					columnRange = updatedRange;
					lastRowIndex = row.Index;

					if (firstRowIndex > lastRowIndex)
						firstRowIndex = lastRowIndex;
				}
			}

			firstColumnIndex = columnRange.FirstItem;
			lastColumnIndex = columnRange.LastItem;

			// Tables and merged regions count only when they intersect the search bounds. Comments
			// are filtered only by row here. The clamp at the end brings any part outside the
			// bounds back inside.
			WorksheetRegionAddress searchRegion = new WorksheetRegionAddress(minRow, maxRow, minColumn, maxColumn);

			foreach (WorksheetTable table in this.Tables)
			{
				WorksheetRegionAddress tableAddress = table.WholeTableAddress;

				if (tableAddress.IntersectsWith(searchRegion))
				{
					if (tableAddress.FirstRowIndex < firstRowIndex)
						firstRowIndex = tableAddress.FirstRowIndex;

					if (tableAddress.FirstColumnIndex < firstColumnIndex)
						firstColumnIndex = tableAddress.FirstColumnIndex;

					if (tableAddress.LastColumnIndex > lastColumnIndex)
						lastColumnIndex = tableAddress.LastColumnIndex;

					if (tableAddress.LastRowIndex > lastRowIndex)
						lastRowIndex = tableAddress.LastRowIndex;
				}
			}

			if (this.HasCellOwnedComments)
			{
				foreach (WorksheetCellAddress commentAddress in this.CellOwnedComments.Keys)
				{
					if (commentAddress.RowIndex >= minRow && commentAddress.RowIndex <= maxRow)
					{
						if (commentAddress.RowIndex < firstRowIndex)
							firstRowIndex = commentAddress.RowIndex;

						if (commentAddress.ColumnIndex < firstColumnIndex)
							firstColumnIndex = commentAddress.ColumnIndex;

						if (commentAddress.ColumnIndex > lastColumnIndex)
							lastColumnIndex = commentAddress.ColumnIndex;

						if (commentAddress.RowIndex > lastRowIndex)
							lastRowIndex = commentAddress.RowIndex;
					}
				}
			}

			if (this.HasCellOwnedAssociatedMergedCellsRegions)
			{
				foreach (KeyValuePair<WorksheetCellAddress, WorksheetMergedCellsRegion> entry in this.CellOwnedAssociatedMergedCellsRegions)
				{
					WorksheetRegionAddress mergedAddress = entry.Value.Address;

					if (mergedAddress.IntersectsWith(searchRegion))
					{
						if (mergedAddress.FirstRowIndex < firstRowIndex)
							firstRowIndex = mergedAddress.FirstRowIndex;

						if (mergedAddress.FirstColumnIndex < firstColumnIndex)
							firstColumnIndex = mergedAddress.FirstColumnIndex;

						if (mergedAddress.LastColumnIndex > lastColumnIndex)
							lastColumnIndex = mergedAddress.LastColumnIndex;

						if (mergedAddress.LastRowIndex > lastRowIndex)
							lastRowIndex = mergedAddress.LastRowIndex;
					}
				}
			}

			// Shapes are scanned only if the range does not already reach the maximum row or
			// column. A shape's bottom-right corner is capped at the bounds when it is taken.
			if (includeShapes && (lastColumnIndex < maxColumn || lastRowIndex < maxRow))
			{
				foreach (WorksheetShape shape in this.Shapes)
				{
					WorksheetCellAddress topLeft = shape.TopLeftCornerCellInternal;

					if (topLeft.RowIndex < firstRowIndex)
						firstRowIndex = topLeft.RowIndex;

					if (topLeft.ColumnIndex < firstColumnIndex)
						firstColumnIndex = topLeft.ColumnIndex;

					WorksheetCellAddress bottomRight = shape.BottomRightCornerCellInternal;

					if (bottomRight.RowIndex > lastRowIndex)
						lastRowIndex = Math.Min(bottomRight.RowIndex, maxRow);

					if (bottomRight.ColumnIndex > lastColumnIndex)
						lastColumnIndex = Math.Min(bottomRight.ColumnIndex, maxColumn);
				}
			}

			// Clamps every edge into the requested bounds. Then, if nothing widened a pair, its
			// first index is collapsed onto its last index.
			if (firstColumnIndex < minColumn)
				firstColumnIndex = minColumn;

			if (firstRowIndex < minRow)
				firstRowIndex = minRow;

			if (lastColumnIndex > maxColumn)
				lastColumnIndex = maxColumn;

			if (lastRowIndex > maxRow)
				lastRowIndex = maxRow;

			if (firstColumnIndex > lastColumnIndex)
				firstColumnIndex = lastColumnIndex;

			if (firstRowIndex > lastRowIndex)
				firstRowIndex = lastRowIndex;

			// The column casts are exact because both column values were clamped to the short
			// bounds above.
			return new WorksheetRegionAddress(firstRowIndex, lastRowIndex, (short)firstColumnIndex, (short)lastColumnIndex);
		}

		#endregion //GetUsedRange

		#region CopyTable

		/// <summary>
		/// Creates a table on this sheet, at the region given as a reference string, from an
		/// existing table. A custom style is cloned into this workbook under a name no custom style
		/// there already uses. A built-in style is looked up by name in this workbook's standard
		/// styles.
		/// </summary>
		internal WorksheetTable CopyTable(WorksheetTable source, bool tableHasHeaders, string region, CellReferenceMode? cellReferenceMode = null, bool keepSourceFormatting = false)
		{
			WorksheetRegion targetRegion = cellReferenceMode != null
				? GetRegion(region, cellReferenceMode.Value)
				: GetRegion(region);

			WorksheetTableStyle style = source.Style;
			if (style != null)
			{
				if (style.IsCustom)
				{
					string newName = style.Name;
					// The name grows by " 2" until it is free. For example, if "Blue" and "Blue 2"
					// both exist, the loop gives "Blue 2 2".
					while (Workbook.CustomTableStyles[newName] != null)
						newName = newName + " 2";

					style = style.Clone(newName, keepSourceFormatting);
					Workbook.CustomTableStyles.Add(style);
				}
				else
					style = Workbook.StandardTableStyles[style.Name];	
			}

			WorksheetTable result = Tables.Add(
				targetRegion,
				tableHasHeaders,
				style,
				source,
				keepSourceFormatting
			);
			return result;
		}

		#endregion //CopyTable

		#region CircleCellsWithInvalidData

		/// <summary>
		/// Rebuilds the list of cells whose values fail their data validation rule. The list is
		/// cleared first, so cells that have become valid drop out even when the sheet no longer
		/// has rules.
		/// </summary>
		internal void CircleCellsWithInvalidData()
		{
			List<WorksheetCell> cellsWithInvalidValueCircles = this.CellsWithInvalidValueCircles;
			cellsWithInvalidValueCircles.Clear();

			if (this.HasDataValidationRules)
			{
				bool hasMergedCellRegions = this.HasMergedCellRegions;

				foreach (KeyValuePair<DataValidationRule, WorksheetReferenceCollection> entry in this.DataValidationRules)
					foreach (WorksheetRegionAddress loopRegion in entry.Value.Regions)
					{
						int rowIndex = loopRegion.FirstRowIndex;
						int lastRowIndex = loopRegion.LastRowIndex;

						int firstColumnIndex = loopRegion.FirstColumnIndex;
						int lastColumnIndex = loopRegion.LastColumnIndex;

						for (int r = rowIndex; r <= lastRowIndex; r++)
						{
							for (int c = firstColumnIndex; c <= lastColumnIndex; c++)
							{
								// A non-null result from ValidateCellValue means the value fails.
								// The Rows and Cells indexers are used only for such cells.
								if (this.ValidateCellValue(r,c) != null)
								{
									WorksheetCell cell = this.Rows[r].Cells[c];

									cellsWithInvalidValueCircles.Add(cell);

									if (hasMergedCellRegions)
									{
										// For a cell in a merged region, the column loop jumps to
										// the region's last column, so a row of the region adds
										// one cell, not one per merged column.
										WorksheetMergedCellsRegion mcr = cell.AssociatedMergedCellsRegion;

										if (mcr != null)
											c = mcr.Address.LastColumnIndex;
									}
								}
							}
						}
					}
			}
		}

		#endregion //CircleCellsWithInvalidData

		#region InsertCellsAndShiftDown

		/// <summary>
		/// Inserts one cell per column in the range at rowIndex by moving cells from rowIndex
		/// through the second-to-last row down by one. The lowest allowed source row is MaxCount -
		/// 2, so its content lands on the last row, MaxCount - 1.
		/// </summary>
		internal WorksheetCellShiftResult InsertCellsAndShiftDown(int rowIndex,
			short firstColumnIndex, short lastColumnIndex,
			CellShiftInitializeFormatType initializeFormatType)
		{
			return this.ShiftCellsVertically(
				rowIndex,
				this.Rows.MaxCount - 2,
				firstColumnIndex,
				lastColumnIndex,
				1,
				initializeFormatType
				);
		}

		#endregion //InsertCellsAndShiftDown

		#region IsColumnHidden

		/// <summary>
		/// Reads the hidden flag from the block that covers the column, so all columns in one block
		/// share the answer.
		/// </summary>
		internal bool IsColumnHidden(short columnIndex)
		{
			return this.GetColumnBlock(columnIndex).Hidden;
		}

		#endregion //IsColumnHidden

		#region IsDataPresentInRow

		/// <summary>
		/// Returns true as soon as any existing row in the range holds a cell with a value between
		/// the given columns. It returns false when no row matches, including when the range has no
		/// rows.
		/// </summary>
		internal bool IsDataPresentInRow(int firstRowIndex, int lastRowIndex,
			short firstColumnIndex, short lastColumnIndex)
		{
			foreach (WorksheetRow row in this.Rows.GetItemsInRange(firstRowIndex, lastRowIndex))
			{
				foreach (CellDataContext context in row.GetCellsWithData(firstColumnIndex, lastColumnIndex, true))
				{
					if (context.HasValue)
						return true;
				}
			}
			return false;
		}

		#endregion //IsDataPresentInRow

		#region IsRowHidden

		/// <summary>
		/// GetIfCreated avoids creating a row just to read its state. A row that was never created
		/// reports the sheet's default hidden state.
		/// </summary>
		internal bool IsRowHidden(int rowIndex)
		{
			WorksheetRow row = this.Rows.GetIfCreated(rowIndex);
			return this.IsRowHidden(row);
		}


		internal bool IsRowHidden(WorksheetRow row)
		{
			if (row == null)
				return this.DefaultRowHidden;

			return row.Hidden;
		}

		#endregion //IsRowHidden

		#region OnColumnBlockLoaded

		/// <summary>
		/// Applies a column record read from a file. SplitColumnBlock isolates a block that covers
		/// exactly the given columns. A non-empty format replaces the block's format through the
		/// shared cache: the old reference is released, and an equal cached format is reused or the
		/// new one is added. The row heights are then marked for re-measuring. Hidden, outline
		/// level and width are set even when the format is empty.
		/// </summary>
		internal void OnColumnBlockLoaded(short firstColumnIndex, short lastColumnIndex, int width, bool hidden, byte outlineLevel, WorksheetCellFormatData cellFormat, bool isCustomWidth = false)
		{
			WorksheetColumnBlock columnBlock = this.SplitColumnBlock(firstColumnIndex, lastColumnIndex);

			if (cellFormat != null && cellFormat.IsEmpty == false)
			{
				GenericCachedCollection<WorksheetCellFormatData> coll = GenericCacheElementEx.ReleaseEx(columnBlock.CellFormat);
				columnBlock.CellFormat = GenericCacheElementEx.FindExistingOrAddToCacheEx(cellFormat, coll);

				this.DirtyMeasuredRowHeight();
			}

			columnBlock.Hidden = hidden;
			columnBlock.OutlineLevel = outlineLevel;
			columnBlock.Width = width;
			columnBlock.IsCustomWidth = isCustomWidth; 
		}

		#endregion //OnColumnBlockLoaded

		#region OnColumnsInserted

		/// <summary>
		/// Shifts column blocks to the right after columns are inserted. From the block found by
		/// GetBlockIndexHelper onward, each following block keeps its column count and is
		/// renumbered to start right after the previous one. A block that would start at or past
		/// the workbook's column limit is counted, and that many blocks are removed from the end of
		/// the list.
		/// </summary>
		internal void OnColumnsInserted(short columnIndex, short count)
		{
			WorksheetColumnBlock oldColumnBlock;
			int blockIndex = GetBlockIndexHelper(
				columnIndex,
				count,
				true,
				out oldColumnBlock);
			int originalBlockIndex = blockIndex;

			short maxColumnCount = this.Workbook.MaxColumnCountInternal;
			short nextColumn = (short)(oldColumnBlock.LastColumnIndex + 1);
			int columnsPushedOffSheet = 0;

			for (int i = blockIndex + 1; i < this.columnBlocks.Count; i++)
			{
				if (nextColumn >= maxColumnCount)
				{
					columnsPushedOffSheet++;
					continue;
				}

				WorksheetColumnBlock columnBlock = this.columnBlocks[i];
				int countOfColumnsInBlock = columnBlock.LastColumnIndex + 1 - columnBlock.FirstColumnIndex;
				columnBlock.FirstColumnIndex = nextColumn;
				// A block that straddles the limit is cut to end on the last column. For example,
				// with a 256-column limit, a 10-column block placed at 253 becomes 253 to 255.
				columnBlock.LastColumnIndex = (short)Math.Min(nextColumn + countOfColumnsInBlock - 1, maxColumnCount - 1);
				nextColumn = (short)(columnBlock.LastColumnIndex + 1);
			}

			while (0 < columnsPushedOffSheet--)
			{
				blockIndex = this.columnBlocks.Count - 1;
				this.RemoveBlockHelper(blockIndex, this.columnBlocks[blockIndex]);
			}

			// Block indices are recomputed starting from the first affected block, which covers
			// the blocks renumbered above.
			this.FixupColumnBlockIndices(originalBlockIndex);
		}

		#endregion //OnColumnsInserted

		#region OnColumnsRemoved

		/// <summary>
		/// Removes count columns starting at columnIndex from the column blocks. It then relies on
		/// FixupColumnBlockIndices to renumber the remaining blocks. For example, removing 5
		/// columns from 8 with blocks 0-9, 10-11 and 12-20 works like this. The first block shrinks
		/// by min(10 - 8, 5) = 2 to 0-7, leaving 3. Block 10-11 is removed, leaving 1. Block 12-20
		/// is shortened to 12-19.
		/// </summary>
		internal void OnColumnsRemoved(short columnIndex, short count)
		{
			int iColBlock = this.BinarySearchForColumnBlock(columnIndex);

			// A negative search result is turned into an index with ~ and then reduced by one,
			// giving the block just before that position.
			if (iColBlock < 0)
				iColBlock = ~iColBlock - 1;

			int originalColBlockIndex = iColBlock;

			WorksheetColumnBlock colBlock = this.columnBlocks[iColBlock];

			int countOfColumnsRemaining = count;

			// If the block starts at the removed range and lies entirely within it, remove the block.
			if (colBlock.FirstColumnIndex == columnIndex && colBlock.FirstColumnIndex + count >= colBlock.LastColumnIndex + 1)
			{
				countOfColumnsRemaining -= colBlock.CountOfColumns;
				RemoveBlockHelper(iColBlock, colBlock);

				if (iColBlock < this.columnBlocks.Count)
				{
					WorksheetColumnBlock colBlockAfterDeleted = this.columnBlocks[iColBlock];
					int count2 = colBlockAfterDeleted.CountOfColumns;
					colBlockAfterDeleted.FirstColumnIndex = columnIndex;
					colBlockAfterDeleted.LastColumnIndex = (short)(columnIndex + count2 - 1);
				}

				if (0 < originalColBlockIndex)
					originalColBlockIndex--;
			}
			else
			{
				// Otherwise shorten the block by the columns being removed from it and
				// continue with the next block.
				int columnIncrementer = Math.Min(colBlock.LastColumnIndex + 1 - columnIndex, count);
				colBlock.LastColumnIndex -= (short)columnIncrementer;

				countOfColumnsRemaining -= (columnIncrementer);

				// Increment the index to continue from there
				iColBlock++;
			}

			// Remove blocks that are entirely contained within the range.
			// Continue so long as there are countOfColumnsRemaining columns to remove
			while (countOfColumnsRemaining > 0)
			{
				// Whole blocks inside what is left of the range are removed. The block where the
				// range ends keeps its first index and loses columns from its end, because
				// renumbering happens in the fixup call.
				colBlock = this.columnBlocks[iColBlock];
				int cCol = colBlock.CountOfColumns;

				if (cCol <= countOfColumnsRemaining)
				{
					countOfColumnsRemaining -= cCol;
					this.RemoveBlockHelper(iColBlock, colBlock);
				}
				else
				{
					// Don't remove a block because the specified range ends in the middle of it. Instead
					// adjust the block to end at the specified index
					cCol -= countOfColumnsRemaining;
					countOfColumnsRemaining = 0;
					colBlock.LastColumnIndex = (short)(colBlock.FirstColumnIndex + cCol - 1);
				}
			}

			// The list must not be left empty, so a default block starting at column 0 is added if
			// every block was removed.
			if (this.columnBlocks.Count == 0)
				this.AddDefaultColumnBlock(0);

			this.FixupColumnBlockIndices(originalColBlockIndex);


		}

		#endregion //OnColumnsRemoved

		#region OnCurrentFormatChanged

		/// <summary>
		/// Fits the column blocks to the new format's column limit, then passes the change to rows,
		/// columns, display options, conditional formats, filters and sort settings. At least one
		/// block is kept. When only one block remains and it is too long, it is shortened instead
		/// of removed.
		/// </summary>
		internal override void OnCurrentFormatChanged(WorkbookFormat oldFormat)
		{
			// Add or remove from the end as needed
			WorksheetColumnBlock columnBlock = this.columnBlocks[this.columnBlocks.Count - 1];

			short maxColumnIndex = (short)(this.Workbook.MaxColumnCountInternal - 1);

			while (columnBlock.LastColumnIndex > maxColumnIndex)
			{
				if (1 == this.columnBlocks.Count)
				{
					// The only column block is too big. Make it the length of the sheet.
					columnBlock.LastColumnIndex = maxColumnIndex;
					break;
				}

				// Otherwise remove the last column block.
				GenericCacheElementEx.ReleaseEx(columnBlock.CellFormat);
				this.columnBlocks.RemoveAt(this.columnBlocks.Count - 1);

				columnBlock = this.columnBlocks[this.columnBlocks.Count - 1];
			}

			// If the last column block doesn't reach the end of the sheet,
			// either extend the block to the end or append a new block.
			if (columnBlock.LastColumnIndex < maxColumnIndex)
			{
				// An empty last block is stretched to the new limit. Otherwise, a new block with
				// the workbook's default format covers the added columns, and that format's
				// reference count is increased because the new block now holds it.
				if (columnBlock.IsEmpty)
				{
					columnBlock.LastColumnIndex = maxColumnIndex;
				}
				else
				{
					WorksheetColumnBlock newColBlock = new WorksheetColumnBlock(
						(short)(columnBlock.LastColumnIndex + 1), maxColumnIndex, this.Workbook.CellFormats.DefaultElement);
					newColBlock.CellFormat.IncrementReferenceCount();
					this.columnBlocks.Add(newColBlock);
				}
			}

			// Update the rows and columns for the new format.
			this.Rows.OnCurrentFormatChanged();
			this.Columns.OnCurrentFormatChanged();

			if (this.displayOptions != null)
				this.displayOptions.OnCurrentFormatChanged();

			if (null != this._conditionalFormats)
				this._conditionalFormats.OnCurrentFormatChanged(oldFormat);

			if (this._filterSettings != null)
				this._filterSettings.OnCurrentFormatChanged(oldFormat);

			if (null != this._sortSettings)
				this._sortSettings.OnCurrentFormatChanged(oldFormat);

			base.OnCurrentFormatChanged(oldFormat); 
		}

		#endregion //OnCurrentFormatChanged

		#region OnOperationWithShiftBegin

		/// <summary>
		/// Only raises the flag. The parameter is not read.
		/// </summary>
		internal void OnOperationWithShiftBegin(bool calledFromCellInsertDelete)
		{
			this._isInShiftOperation = true;
		}

		#endregion //OnOperationWithShiftBegin

		#region OnOperationWithShiftEnd

		/// <summary>
		/// Runs after cells have moved: comments are re-keyed by their new addresses, and
		/// hyperlinks are told the shift is done. _isInShiftOperation stays set until
		/// ProcessShiftOperationFinalCleanup.
		/// </summary>
		internal void OnOperationWithShiftEnd()
		{
			// Fix up the cell ownership of comments if they're out of range due to a cell
			// insert/delete/column insert/delete operation shift.
			this.ProcessCellOwnedCommentsAfterShift();

			if (null != this._hyperlinks)
				this._hyperlinks.OnAfterShiftOperationEnded();
		}

		#endregion //OnOperationWithShiftEnd

		#region OnSharedFormulaApplied

		/// <summary>
		/// Records the region a shared formula group covers, keyed by the group key. A null region
		/// is stored as InvalidReference, so the key is still present in the map.
		/// </summary>
		internal void OnSharedFormulaApplied(Formula formula, WorksheetRegion region)
		{
			WorksheetRegionAddress regionAddress = region == null ? WorksheetRegionAddress.InvalidReference : region.Address;
			this._sharedFormulaRegionsBySharedGroupKey[formula.SharedGroupKey] = regionAddress;
		}

		#endregion //OnSharedFormulaApplied

		#region OnSharedFormulaRemoved

		/// <summary>
		/// When a shared formula is removed, checks whether any other formula in its recorded
		/// region still belongs to the same group. Only when none does are the formula's references
		/// disconnected, the map entry dropped and an undo unit recorded. During a shift, the entry
		/// is kept and no undo unit is created.
		/// </summary>
		internal void OnSharedFormulaRemoved(Formula formula, bool allowUndoUnitCreation = true)
		{
			#region OPTIMIZED_CODE_THAT_DUPLICATES_LOGIC_IN_Formula.DisconnectSharedFormulaReferences

			object key = formula.SharedGroupKey;
			WorksheetRegionAddress region;
			if (this._sharedFormulaRegionsBySharedGroupKey.TryGetValue(key, out region))
			{
				bool otherUsageFound = false;

				foreach (var row in this.Rows.GetItemsInRange(region.FirstRowIndex, region.LastRowIndex))
				{
					for (int columnIndex = region.FirstColumnIndex; columnIndex <= region.LastColumnIndex; columnIndex++)
					{
						Formula formulaInRegionCell = row.GetCellFormula(columnIndex);
						if (formulaInRegionCell != null && formulaInRegionCell != formula
							&& formulaInRegionCell.IsSharedFormula && formulaInRegionCell.SharedGroupKey == key)
						{
							// One other member of the group is enough to keep the group alive, so
							// both loops stop.
							otherUsageFound = true; 
							break;
						}
					}

					if (otherUsageFound)
						break;
				}

				if (otherUsageFound == false)
				{
					if (!this._isInShiftOperation)
						this._sharedFormulaRegionsBySharedGroupKey.Remove(key);
					formula.DisconnectReferences();

					if (allowUndoUnitCreation && this.Workbook != null && !this._isInShiftOperation)
					{
						ChangeInfo<SharedFormulaGroupChangeContext, object> sharedFormulaGroupChangeInfo = (ChangeInfo<SharedFormulaGroupChangeContext, object>)_ChangeInfos[SharedFormulaGroupRemovedID];
						SharedFormulaGroupChangeContext changeContext = new SharedFormulaGroupChangeContext(region, key, this);
						sharedFormulaGroupChangeInfo.OnChange(changeContext);
					}
				}
			}

			#endregion //OPTIMIZED_CODE_THAT_DUPLICATES_LOGIC_IN_Formula.DisconnectSharedFormulaReferences
		}

		#endregion //OnSharedFormulaRemoved
		#region OnTransactionalChange

		/// <summary>
		/// Returns null when the sheet has no workbook or the workbook has no owner, meaning no
		/// transaction was started. The result must be passed back to OnTransactionalChangeEnd.
		/// </summary>
		internal object OnTransactionalChangeBegin(ExcelChangeAction changeType, string name = null)
		{
			if (this.Workbook == null || !this.Workbook.HasOwner)
				return null;

			return this.Workbook.OnTransactionalChangeBegin(this, changeType, name);
		}

		/// <summary>
		/// A null begin value means nothing was started, so there is nothing to end.
		/// </summary>
		internal void OnTransactionalChangeEnd(object beginReturnValue)
		{
			if (beginReturnValue == null || this.Workbook == null)
				return;

			this.Workbook.OnTransactionalChangeEnd(beginReturnValue);
		}

		#endregion //OnTransactionalChange

		#region ProcessCellOwnedCommentsAfterShift

		/// <summary>
		/// Adjusts the ownership of the comments whose associated cells have shifted position as a result of cell insert/delete/column insert/delete.
		/// </summary>
		internal void ProcessCellOwnedCommentsAfterShift()
		{
			// Both lists are created only when needed, because the dictionary cannot be changed
			// while it is being enumerated.
			List<KeyValuePair<WorksheetCellAddress, WorksheetCellComment>> changeOwnershipList = null;
			List<KeyValuePair<WorksheetCellAddress, WorksheetCellComment>> commentsWithLostOwnership = null;

			foreach (KeyValuePair<WorksheetCellAddress, WorksheetCellComment> kvp in this.CellOwnedComments)
			{
				// A comment whose cell is gone, or whose cell address is no longer valid, has lost
				// its owner and is removed below.
				if (null == kvp.Value.Cell || false == kvp.Value.Cell.Address.IsValid)
				{
					if (null == commentsWithLostOwnership)
						commentsWithLostOwnership = new List<KeyValuePair<WorksheetCellAddress, WorksheetCellComment>>();

					commentsWithLostOwnership.Add(kvp);
					continue;
				}

				// A comment whose cell now has a different address than its key is moved to the
				// new key.
				if (kvp.Value.Cell.Address != kvp.Key)
				{
					if (null == changeOwnershipList)
						changeOwnershipList = new List<KeyValuePair<WorksheetCellAddress, WorksheetCellComment>>();

					changeOwnershipList.Add(kvp);
				}
			}

			if (null != changeOwnershipList)
			{
				// All old keys are removed before any new one is written, so a new address
				// cannot overwrite an entry that has yet to move.
				foreach (KeyValuePair<WorksheetCellAddress, WorksheetCellComment> kvp in changeOwnershipList)
					this.CellOwnedComments.Remove(kvp.Key);

				foreach (KeyValuePair<WorksheetCellAddress, WorksheetCellComment> kvp in changeOwnershipList)
					this.CellOwnedComments[kvp.Value.Cell.Address] = kvp.Value;
			}

			// Lost comments are removed from the map, and their Cell is cleared.
			if (null != commentsWithLostOwnership)
			{
				foreach (KeyValuePair<WorksheetCellAddress, WorksheetCellComment> kvp in commentsWithLostOwnership)
				{
					this.CellOwnedComments.Remove(kvp.Key);
					kvp.Value.Cell = null;
				}
			}

			// The deletion of lost comments goes through the change-info pipeline with before,
			// processed and after calls. The after call runs only if the before call returned a
			// value.
			if (null != commentsWithLostOwnership)
			{
				ChangeInfo commentDeleteChangeInfo = _ChangeInfos[3];
				CellCommentDeleteChangeContext changeContext = new CellCommentDeleteChangeContext(this, commentsWithLostOwnership);
				object beforeChangeResult = commentDeleteChangeInfo.OnBeforeChange(this.Workbook, this, null);
				commentDeleteChangeInfo.OnChangeProcessed<CellCommentDeleteChangeContext, int>(changeContext, 0, changeContext._deletedComments.Length);

				if (beforeChangeResult != null)
					commentDeleteChangeInfo.OnAfterChange(this.Workbook, beforeChangeResult);
			}
		}

		#endregion //ProcessCellOwnedCommentsAfterShift

		#region ProcessShiftOperationFinalCleanup

		/// <summary>
		/// Ends a shift operation. Pending comment deletions are re-anchored without being cached.
		/// Comments from an earlier undone deletion whose cell has moved away from their key are
		/// re-anchored at the key's address. Both stores are then cleared. The shift flag is reset
		/// last, so the steps above still run in shift mode.
		/// </summary>
		internal void ProcessShiftOperationFinalCleanup()
		{
			if (this._pendingCellComments != null)
			{
				this.ProcessPendingUndoCellCommentDeletions(_pendingCellComments, false);
				this._pendingCellComments = null;
			}

			if (this._undoneCommentsDeletions != null)
			{
				foreach (KeyValuePair<WorksheetCellAddress, WorksheetCellComment> kvp in this._undoneCommentsDeletions)
				{
					if (kvp.Value.Cell != null && kvp.Value.Cell.Address != kvp.Key)
						kvp.Value.ReinitializeAnchors(this.GetCell(kvp.Key.ToString(true, true, this.Workbook.CurrentFormat, CellReferenceMode.A1), CellReferenceMode.A1), kvp.Value.TopLeftCornerCellSnapshot, kvp.Value.BottomRightCornerCellSnapshot);
				}

				this._undoneCommentsDeletions = null;
			}

			this._isInShiftOperation = false;
		}

		#endregion ProcessShiftOperationFinalCleanup

		#region ProcessPendingUndoCellCommentDeletions

		/// <summary>
		/// Re-anchors the pending undone comments after first having been deleted as a result of a row shift.
		/// </summary>
		/// <param name="pendingComments">List of comments to re-anchor.</param>
		/// <param name="cache">wheather to save the comments for future restoration after a subsequent redo action that would otherwise nullify the <see cref="WorksheetCellComment.Cell"/> property since here in undo we need to place the comment at the cell.</param>
		private void ProcessPendingUndoCellCommentDeletions(KeyValuePair<WorksheetCellAddress, WorksheetCellComment>[] pendingComments, bool cache)
		{
			// Each comment is re-anchored at the cell given by its snapshot address, using its
			// snapshot corner cells. It is then stored in the map under that address, replacing
			// any entry already there.
			if (null != pendingComments)
			{
				// When caching, the array is kept so ProcessShiftOperationFinalCleanup can
				// re-anchor these comments again after a later shift.
				if (cache)
					this._undoneCommentsDeletions = pendingComments;

				foreach (KeyValuePair<WorksheetCellAddress, WorksheetCellComment> kvp in pendingComments)
				{
					WorksheetCellComment comment = kvp.Value;
					comment.ReinitializeAnchors(this.GetCell(comment.CellAddressSnapshot.ToString(true, true, this.Workbook.CurrentFormat, CellReferenceMode.A1), CellReferenceMode.A1), comment.TopLeftCornerCellSnapshot, comment.BottomRightCornerCellSnapshot);
					this.CellOwnedComments[comment.CellAddressSnapshot] = comment;
				}
			}
		}

		#endregion //ProcessPendingUndoCellCommentDeletions

		#region ReapplyColumnBlocks
		/// <summary>
		/// Puts saved column blocks back one at a time, in the array's order. Each call edits the
		/// list that the next call searches.
		/// </summary>
		internal void ReapplyColumnBlocks(WorksheetColumnBlock[] oldColumnBlocks)
		{
			foreach (WorksheetColumnBlock columnBlock in oldColumnBlocks)
			{
				this.ReapplyColumnBlock(columnBlock);
			}
		} 
		#endregion //ReapplyColumnBlocks

		#region ReapplyColumnBlock
		/// <summary>
		/// Restores one saved block by comparing it with the block GetBlockIndexHelper finds at its
		/// first column. Depending on the case, the found block is extended, replaced, shortened or
		/// split around the saved one. Any columns of later blocks that the saved block now covers
		/// are then cut away.
		/// </summary>
		private void ReapplyColumnBlock(WorksheetColumnBlock oldColumnBlock)
		{
			short firstColumnIndex = oldColumnBlock.FirstColumnIndex;
			short lastColumnIndex = oldColumnBlock.LastColumnIndex;

			WorksheetColumnBlock columnBlock;
			int index = this.GetBlockIndexHelper(firstColumnIndex, (short)(lastColumnIndex - (firstColumnIndex + 1)), false, out columnBlock);

			bool isSameBlock = object.ReferenceEquals(columnBlock, oldColumnBlock);
			int columnCountToRemove = 0;

			if (isSameBlock)
			{
				// Same instance: nothing is needed if it already reaches the saved end. Otherwise
				// it is stretched to that end, and the extra columns are taken from the blocks
				// that follow.
				if (columnBlock.LastColumnIndex >= oldColumnBlock.LastColumnIndex)
					return;

				columnCountToRemove = oldColumnBlock.LastColumnIndex - columnBlock.LastColumnIndex;
				columnBlock.LastColumnIndex = oldColumnBlock.LastColumnIndex;
			}
			else
			{
				if ( columnBlock.FirstColumnIndex == oldColumnBlock.FirstColumnIndex &&
					columnBlock.LastColumnIndex == oldColumnBlock.LastColumnIndex)
				{
					this.columnBlocks[index] = oldColumnBlock;
					return;
				}

				// Same start but the current block is longer: the saved block goes before it, and
				// the current block starts right after the saved end.
				if (columnBlock.FirstColumnIndex == oldColumnBlock.FirstColumnIndex &&
					columnBlock.LastColumnIndex > oldColumnBlock.LastColumnIndex) 
				{
					this.columnBlocks.Insert(index, oldColumnBlock);
					columnBlock.FirstColumnIndex = (short)(oldColumnBlock.LastColumnIndex + 1);
					return;
				}

				if (columnBlock.FirstColumnIndex == oldColumnBlock.FirstColumnIndex &&
					columnBlock.LastColumnIndex < oldColumnBlock.LastColumnIndex) 
				{
					columnCountToRemove = oldColumnBlock.LastColumnIndex - columnBlock.LastColumnIndex;
					this.columnBlocks[index] = oldColumnBlock;
				}
				else if (oldColumnBlock.LastColumnIndex >= columnBlock.LastColumnIndex)
				{
					columnCountToRemove = oldColumnBlock.LastColumnIndex - columnBlock.LastColumnIndex;
					columnBlock.LastColumnIndex = (short)(oldColumnBlock.FirstColumnIndex - 1);
					this.columnBlocks.Insert(index + 1, oldColumnBlock);
				}
				else
				{
					// The saved block lies strictly inside the current one. The current block is
					// split into a left part, the saved block and a clone covering the columns to
					// the right of the saved end.
					short originalEndingColumnIndex = columnBlock.LastColumnIndex;
					columnBlock.LastColumnIndex = (short)(oldColumnBlock.FirstColumnIndex - 1);
					this.columnBlocks.Insert(index + 1, oldColumnBlock);

					if (originalEndingColumnIndex > oldColumnBlock.LastColumnIndex)
					{
						this.columnBlocks.Insert(index + 2, columnBlock.Clone(this.Workbook, (short)(oldColumnBlock.LastColumnIndex + 1), originalEndingColumnIndex));
					}
				}
			}

			// Removes columnCountToRemove columns from the blocks after index. Whole blocks are
			// dropped, and a partly covered block has its start moved forward. For example, with 5
			// to remove, a following 3-column block is removed, and the next block's first index
			// rises by 2.
			while (columnCountToRemove > 0)
			{
				++index;
				columnBlock = this.columnBlocks[index];

				if (columnCountToRemove >= columnBlock.CountOfColumns)
				{
					columnCountToRemove -= columnBlock.CountOfColumns;
					this.columnBlocks.RemoveAt(index);
				}
				else
				{
					columnBlock.FirstColumnIndex += (short)columnCountToRemove;
					columnCountToRemove = 0;
				}
			}
		}
		#endregion //ReapplyColumnBlock

		#region RaisePropertyChanged
		/// <summary>
		/// A tab color change is also raised on the display options before the sheet's own
		/// notification.
		/// </summary>
		internal override void RaisePropertyChanged(string propname)
		{
			if ("TabColorInfo" == propname)
				((IRaisePropChangeEvent)this.DisplayOptions).RaisePropertyChanged(propname);

			base.RaisePropertyChanged(propname);
		}
		#endregion // RaisePropertyChanged

		#region ReapplyFilters
		/// <summary>
		/// Sets the hidden state of each row from firstRowIndex to lastRowIndex from the given
		/// filters. A row is hidden when it fails any filter and shown otherwise. Nothing happens
		/// while the workbook is loading.
		/// </summary>
		internal void ReapplyFilters(int firstRowIndex, int lastRowIndex, List<IFilterable> filterableItems)
		{
			// Avoid loading worksheets when the Workbook is loading
			if (this.Workbook != null && this.Workbook.IsLoading)
				return;

			// With no filters, every row in the range is shown. If rows are hidden by default,
			// rows not yet created are hidden too, so each one is created through the indexer.
			// Otherwise, only existing rows can be hidden, so only they are visited.
			if (0 == filterableItems.Count)
			{
				// If there are no IFilterableS to apply to this row, unhide any hidden
				// rows
				if (this.DefaultRowHidden)
				{
					for (int i = firstRowIndex; i <= lastRowIndex; i++)
						this.Rows[i].Hidden = false;
				}
				else
				{
					foreach (WorksheetRow row in this.Rows.GetItemsInRange(firstRowIndex, lastRowIndex))
						row.Hidden = false;
				}

				return;
			}

			int index;

			// Every filter is prepared before any row changes. If one returns false, the method
			// stops and leaves all rows as they were.
			for (index = 0; index < filterableItems.Count; index++)
			{
				IFilterable filterableItem = filterableItems[index];

				if (!filterableItem.Filter.OnBeforeFilterColumn(this, firstRowIndex, lastRowIndex, filterableItem.ColumnIndex))
					return;
			}

			for (int i = firstRowIndex; i <= lastRowIndex; i++)
			{
				// The Rows collection will create WorksheetRow instances for every
				// row demanded, so only get the row if it already exists.
				bool isUnhiding = false;
				WorksheetRow rowToUpdate = this.Rows.GetIfCreated(i);

				for (index = 0; index < filterableItems.Count; index++)
				{
					IFilterable filterableItem = filterableItems[index];

					// The flag is set when the row fails a filter and becomes the row's new Hidden
					// value below. A row that was never created is passed as null together with
					// its index.
					if (!filterableItem.Filter.MeetsCriteria(this, rowToUpdate, i, filterableItem.ColumnIndex))
					{
						isUnhiding = true;
						break;
					}
				}

				// IsRowHidden(null) gives the default hidden state, so a missing row is compared
				// correctly without being created.
				if (isUnhiding != this.IsRowHidden(rowToUpdate))
				{
					// Create the WorksheetRow instance only when its hidden state has to change.
					if (null == rowToUpdate)
						rowToUpdate = this.Rows[i];

					rowToUpdate.Hidden = isUnhiding;
				}
			}
		}
		#endregion // ReapplyFilters

		#endregion //Internal methods
	}
}
