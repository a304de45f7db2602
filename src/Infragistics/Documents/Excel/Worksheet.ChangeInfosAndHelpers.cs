/*
 * Part of the worksheet class. It builds the table of change descriptors that record undo history
 * for worksheet property edits and for cell, comment, row and column operations. It hides or
 * unhides row and column ranges as one recorded change, and keeps the cached weak-referenced
 * regions in step. It also keeps the column-block list contiguous and turns address strings into
 * cells or regions. HideUnhideItemsCore picks its descriptor from the table by fixed index, so
 * those indexes must match the slots filled in CreateChangeInfos.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Sorting;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// An object that represents an Excel worksheet.
	/// </summary>
	public partial class Worksheet : Sheet, IWorksheetShapeOwner, ISheetProvider, ISortSettingsOwner, IWorkbookProvider, IWorksheetProvider
	{
		/// <summary>
		/// The cast applies to the ceiling only, and the result is then doubled plus one; for a
		/// zero-character width of 7, Ceiling(1.75) is 2, giving 2 * 2 + 1 = 5.
		/// </summary>
		private int GetColumnWidthPadding( double zeroCharacterWidth )
		{
			return (int)Math.Ceiling( zeroCharacterWidth / 4.0 ) * 2 + 1;
		}

        /// <summary>
        /// Sizes the table by NextID and fills slots by fixed index. HideUnhideItemsCore reads
        /// slots 5, 6, 9 and UnhideRowsID, so moving an entry changes which descriptor records a
        /// hide or unhide.
        /// </summary>
        private static ChangeInfo[] CreateChangeInfos()
        {
            ChangeInfo[] changeInfos = new ChangeInfo[NextID];

            // The int history value is narrowed to short by a cast in both setter delegates, so
            // only values that fit a short round-trip unchanged.
            ChangeInfo.PopulateArray(changeInfos, 0,
                SheetChangeInfoContext.Create<Worksheet, int>("DefaultColumnWidth", ExcelChangeAction.MaintainHistory,
                    delegate(Worksheet sheet) { return sheet.DefaultColumnWidthInteral; },
                    delegate(Worksheet sheet, int value) { sheet.DefaultColumnWidthInteral = (short)value; },
                    delegate(Worksheet w, int v) { w.DefaultColumnWidthInteral = (short)v; }, true, false, WorksheetPermissions.None));

            ChangeInfo.PopulateArray(changeInfos, 1,
                SheetChangeInfoContext.Create<Worksheet, int>("DefaultRowHeight", ExcelChangeAction.MaintainHistory,
                    delegate(Worksheet sheet) { return sheet.DefaultRowHeightInternal; },
                    delegate(Worksheet sheet, int value) { sheet.DefaultRowHeightInternal = (short)value; },
                    delegate(Worksheet w, int v) { w.DefaultRowHeightInternal = (short)v; }, true, false, WorksheetPermissions.None));

            ChangeInfo.PopulateArray(changeInfos, 2,
                SheetChangeInfoContext.Create<Worksheet, bool>("DefaultRowHidden", ExcelChangeAction.MaintainHistory,
                    delegate(Worksheet sheet) { return sheet.DefaultRowHidden; },
                    delegate(Worksheet sheet, bool value) { sheet.DefaultRowHidden = value; },
                    delegate(Worksheet w, bool v) { w.DefaultRowHidden = v; }, true, true, WorksheetPermissions.None));

            // The value recorded for history is the number of deleted comments; undo receives the
            // context together with that count.
            ChangeInfo.PopulateArray(changeInfos, 3,
                CreateCellCommentChangeInfo<int>("DeleteCellComments", (ExcelChangeAction)WorksheetChangeAction.DeleteCellComments,
                    delegate(CellCommentDeleteChangeContext a) { return a._deletedComments.Length; },
                    delegate(CellCommentDeleteChangeContext a, int v) { UndoCellCommentDelete(a, v); }, null, true, true, WorksheetPermissions.None));

            // The recorded value is the affected region's address text, formatted by the workbook
            // when the sheet belongs to one, otherwise in R1C1 form using the worksheet's culture.
            ChangeInfo.PopulateArray(changeInfos, 4,
                CreateCellChangeInfo<string>("DeleteCells", (ExcelChangeAction)WorksheetChangeAction.DeleteCells,
                    delegate(CellInsertDeleteChangeContext a) {
                        Workbook workbook = a._worksheet.Workbook;
                        return workbook != null
                            ? workbook.GetFormattedRegionAddress(a.Address.FirstRowIndex, a.Address.FirstColumnIndex, a.Address.LastRowIndex, a.Address.LastColumnIndex)
                            : Utilities.GetFormattedRegionAddressR1C1(a.Address.FirstRowIndex, a.Address.FirstColumnIndex, a.Address.LastRowIndex, a.Address.LastColumnIndex, a._worksheet.Culture);
                    },
                    delegate(CellInsertDeleteChangeContext a, string v) { UndoCellDelete(a, v); }, null, true, true, WorksheetPermissions.None));

            // Hide columns
            ChangeInfo.PopulateArray(changeInfos, 5,
                CreateHideUnhideRowsAndColumnsChangeInfo<string>("Hidden", (ExcelChangeAction)WorksheetChangeAction.HideUnhideColumns,
                    delegate(HideUnhideChangeContext a) { return a.GetAddress(); },
                    delegate(HideUnhideChangeContext a, string v) { UndoHideColumns(a, v); }, null, true, true, WorksheetPermissions.None));

            // Hide rows
            ChangeInfo.PopulateArray(changeInfos, 6,
                CreateHideUnhideRowsAndColumnsChangeInfo<string>("Hidden", (ExcelChangeAction)WorksheetChangeAction.HideUnhideRows,
                    delegate(HideUnhideChangeContext a) { return a.GetAddress(); },
                    delegate(HideUnhideChangeContext a, string v) { UndoHideRows(a, v); }, null, true, true, WorksheetPermissions.None));

            ChangeInfo.PopulateArray(changeInfos, 7,
                SheetChangeInfoContext.Create<Worksheet, Bitmap>("ImageBackground", ExcelChangeAction.MaintainHistory,
                    delegate(Worksheet sheet) { return sheet.ImageBackground; },
                    delegate(Worksheet sheet, Bitmap value) { sheet.ImageBackground = value; },
                    delegate(Worksheet w, Bitmap v) { w.ImageBackground = v; }, true, true, WorksheetPermissions.None));

            ChangeInfo.PopulateArray(changeInfos, 8,
                CreateCellChangeInfo<string>("InsertCells", (ExcelChangeAction)WorksheetChangeAction.InsertCells,
                    delegate(CellInsertDeleteChangeContext a) {
                        Workbook workbook = a._worksheet.Workbook;
                        return workbook != null
                            ? workbook.GetFormattedRegionAddress(a.Address.FirstRowIndex, a.Address.FirstColumnIndex, a.Address.LastRowIndex, a.Address.LastColumnIndex)
                            : Utilities.GetFormattedRegionAddressR1C1(a.Address.FirstRowIndex, a.Address.FirstColumnIndex, a.Address.LastRowIndex, a.Address.LastColumnIndex, a._worksheet.Culture);
                    },
                    delegate(CellInsertDeleteChangeContext a, string v) { UndoCellInsert(a, v); }, null, true, true, WorksheetPermissions.None));
            
            // Unhide columns
            ChangeInfo.PopulateArray(changeInfos, 9,
                CreateHideUnhideRowsAndColumnsChangeInfo<string>("Hidden", (ExcelChangeAction)WorksheetChangeAction.HideUnhideColumns,
                    delegate(HideUnhideChangeContext a) { return a.GetAddress(); },
                    delegate(HideUnhideChangeContext a, string v) { UndoUnhideColumns(a, v); }, null, true, true, WorksheetPermissions.None));

            // Unhide rows
            ChangeInfo.PopulateArray(changeInfos, UnhideRowsID,
                CreateHideUnhideRowsAndColumnsChangeInfo<string>("Hidden", (ExcelChangeAction)WorksheetChangeAction.HideUnhideRows,
                    delegate(HideUnhideChangeContext a) { return a.GetAddress(); },
                    delegate(HideUnhideChangeContext a, string v) { UndoUnhideRows(a, v); }, null, true, true, WorksheetPermissions.None));

            ChangeInfo.PopulateArray(changeInfos, ValidationInputMessagePositionID,
                SheetChangeInfoContext.Create<Worksheet, PointF?>("ValidationInputMessagePosition", ExcelChangeAction.MaintainHistory,
                    delegate(Worksheet sheet) { return sheet.ValidationInputMessagePosition; },
                    delegate(Worksheet sheet, PointF? value) { sheet.ValidationInputMessagePosition = value; },
                    null, false, false, WorksheetPermissions.None));

            // The getter returns null and undo ignores the value, calling the context's own Undo,
            // so all restore state lives in the context; the same pattern is used for shared
            // formula shifts and row or column resizes.
            ChangeInfo.PopulateArray(changeInfos, SharedFormulaGroupRemovedID,
                CreateSharedFormulaGroupChangeInfo<object>("SharedFormulaGroupRemoved",
                    delegate(SharedFormulaGroupChangeContext a) { return null; },
                    delegate(SharedFormulaGroupChangeContext a, object v) { a.Undo(); }, null, true, true, WorksheetPermissions.None));
            
            ChangeInfo.PopulateArray(changeInfos, SharedFormulasShiftID,
                CreateSharedFormulasShiftChangeInfo<object>("SharedFormulasShift",
                    delegate(SharedFormulasShiftChangeContext a) { return null; },
                    delegate(SharedFormulasShiftChangeContext a, object v) { a.Undo(); }, null, true, false, WorksheetPermissions.None));

            ChangeInfo.PopulateArray(changeInfos, ResizeColumnsID,
                CreateResizeItemsChangeInfo<object>("ResizeColumns",
                    delegate(ResizeItemChangeContext a) { return null; },
                    delegate(ResizeItemChangeContext a, object value) { a.Undo(); },
					null, WorksheetPermissions.None));

            ChangeInfo.PopulateArray(changeInfos, ResizeRowsID,
                CreateResizeItemsChangeInfo<object>("ResizeRows",
                    delegate(ResizeItemChangeContext a) { return null; },
                    delegate(ResizeItemChangeContext a, object value) { a.Undo(); },
					null, WorksheetPermissions.None));

            // Both setters go through SetResizeInfo with false, the same call HideUnhideItemsCore
            // uses to set and clear the resize info around its work.
            ChangeInfo.PopulateArray(changeInfos, ResizeInfoID,
                SheetChangeInfoContext.Create<Worksheet, WorksheetResizeInfo>("ResizeInfo",
                    ExcelChangeAction.MaintainHistory,
                    delegate(Worksheet a) { return a.ResizeInfo; },
                    delegate(Worksheet a, WorksheetResizeInfo value) { a.SetResizeInfo(value, false); },
                    delegate(Worksheet w, WorksheetResizeInfo v) { w.SetResizeInfo(v, false); }, true, false, WorksheetPermissions.None));

			ChangeInfo.PopulateArray(changeInfos, DisableRowResizeNotificationsID,
				SheetChangeInfoContext.Create<Worksheet, bool>( "DisableRowResizeNotifications",
					ExcelChangeAction.MaintainHistory,
					delegate( Worksheet a ) { return a.DisableRowResizeNotifications; },
					delegate( Worksheet a, bool value ) { a.SetDisableRowResizeNotifications(value, false); },
					delegate( Worksheet w, bool v ) { w.SetDisableRowResizeNotifications(v, false); }, true, false, WorksheetPermissions.None));

			ChangeInfo.PopulateArray(changeInfos, DisableColumnResizeNotificationsID,
				SheetChangeInfoContext.Create<Worksheet, bool>("DisableColumnResizeNotifications",
					ExcelChangeAction.MaintainHistory,
					delegate(Worksheet a) { return a.DisableColumnResizeNotifications; },
					delegate(Worksheet a, bool value) { a.SetDisableColumnResizeNotifications(value, false); },
					delegate(Worksheet w, bool v) { w.SetDisableColumnResizeNotifications(v, false); }, true, false, WorksheetPermissions.None));
            return changeInfos;
        }

		#region Hide Unhide Rows and Columns

        /// <summary>
        /// Resolves the range first: a missing start means index 0, and a missing count means the
        /// whole sheet when start is also missing, otherwise one item. With start 3 and no count, i
        /// = 3 and n = 3; with both missing, i = 0 and n = maxIndex - 1.
        /// </summary>
        private void HideUnhideItemsCore( int? startIndex, int? count, bool isRows, bool newHiddenState )
        {
            int maxIndex = isRows ? this.Rows.MaxCount : this.Columns.MaxCount;
            int i = startIndex ?? 0;
            int itemCount = count != null ? (int)count : startIndex == null ? maxIndex : 1;
            int n = itemCount + i - 1;

            // The last index n must be below the row or column maximum and neither the start nor
            // the count may be negative, otherwise the call throws before anything changes.
            if ( i < 0 || itemCount < 0 || maxIndex <= n )
                throw new ArgumentException( Utilities.GetString( "LE_ArgumentException_InvalidRowOrColumnRange" ) );

            bool isDefaultChange = false;
            // A row change becomes a default change when it conflicts with the current default and
            // n - i exceeds half the row maximum; with a maximum of 100, the range 0 to 99 gives
            // 99 > 50, so the default itself is flipped.
            if ( isRows && this.DefaultRowHidden != newHiddenState )
            {
                int notificationItemCount = n - i;
                if ( this.Rows.MaxCount / 2 < notificationItemCount )
                    isDefaultChange = true;
            }

            List<IndexRange> indexRanges;

            WorksheetElementResizeContext resizeContext = null;
            // When resize notifications are needed, one context covers the whole range, and
            // per-element notifications are turned off while the loop below runs; they are turned
            // back on before the context is closed.
            if (this.DoesNeedElementResizeNotification(isRows))
            {
                resizeContext = isRows
                    ? WorksheetElementResizeContext.CreateForMultiRowsVisibilityChange(this, i, n, newHiddenState, isDefaultChange, null)
					: WorksheetElementResizeContext.CreateForMultiColumnsVisibilityChange(this, i, n, newHiddenState, null);

				if (isRows)
					this.SetDisableRowResizeNotifications(true, false);
				else
					this.SetDisableColumnResizeNotifications(true, false);
            }

            // The changed index ranges come from the resize context when one exists, otherwise
            // they are computed directly with the same arguments.
            indexRanges = resizeContext != null
                ? resizeContext.ChangedRanges
                : isRows
					? WorksheetElementResizeContext.GetChangeRangesForMultiRowsVisibilityChange(this, i, n, newHiddenState, isDefaultChange)
					: WorksheetElementResizeContext.GetChangeRangesForMultiColumnsVisibilityChange(this, i, n, newHiddenState);

            // Change info indexes: 5 hides columns, 6 hides rows, 9 unhides columns.
            int modifiedIndex = 0;
            // Chooses the descriptor slot: 5 or 6 to hide columns or rows, 9 or UnhideRowsID to
            // unhide them.
            if ( isRows )
                modifiedIndex = (newHiddenState) ? 6 : UnhideRowsID;
            else
                modifiedIndex = (newHiddenState) ? 5 : 9;
					
            ChangeInfo info = _ChangeInfos[modifiedIndex];
            
            WorksheetResizeInfo ri = new WorksheetResizeInfo();

            HideUnhideChangeContext context = new HideUnhideChangeContext(this, i, n, isDefaultChange, isRows, indexRanges, ri);
            // The state returned here is handed back to OnAfterChange at the end, which is skipped
            // when the state is null.
            object state = info.OnBeforeChange( this.Workbook, this, null );
            
            bool oldR = false;
            
            // Undo unit creation is suppressed so the individual SetHidden, Hidden and default
            // changes below are not recorded one by one. The whole operation is recorded once
            // through OnChangeProcessed, and the previous flag value is restored rather than
            // cleared.
            if ( null != this.Workbook )
            {
                oldR = this.Workbook.PreventUndoUnitCreation;
                this.Workbook.PreventUndoUnitCreation = true;
            }

            // The fresh resize info is also held by the change context, and it stays on the
            // worksheet only until it is cleared after the changes.
            this.SetResizeInfo(ri, false);

            // The default is flipped before the rows are visited, so the check below then sees the
            // default equal to the new state.
            if ( isDefaultChange )
				this.SetDefaultRowHidden(newHiddenState, false);

			if (isRows)
			{
				// When the default already matches the new state, only rows returned by
				// GetItemsInRange are updated; otherwise every index from i to n is reached
				// through the indexer, so each row in the range gets the state explicitly.
				if (this.DefaultRowHidden == newHiddenState)
				{
					foreach (WorksheetRow row in this.Rows.GetItemsInRange(i, n))
						row.SetHidden(newHiddenState, false);
				}
				else
				{
					for ( int k = i; k <= n; k++ )
                    {
						this.Rows[k].SetHidden(newHiddenState, false); 
                    }
				}
			}
			else
			{
				// Any column blocks that only partially fall within the specified range, need
				// to be split before we unhide them.
				// 
				this.SplitColumnBlock( (short)i, (short)i );
				this.SplitColumnBlock( (short)n, (short)n );

				// Only blocks lying wholly inside i to n change, which relies on the splits above
				// for blocks that cross either edge.
				foreach ( WorksheetColumnBlock block in this.ColumnBlocks )
				{
					if ( i <= block.FirstColumnIndex && block.LastColumnIndex <= n )
						block.Hidden = newHiddenState;
				}
			}

			if (resizeContext != null)
			{
				if (isRows)
					this.SetDisableRowResizeNotifications(false, false);
				else
					this.SetDisableColumnResizeNotifications(false, false);

				resizeContext.Close();
			}

            this.SetResizeInfo(null, false);

            if ( null != this.Workbook )
                this.Workbook.PreventUndoUnitCreation = oldR;

            // The change is recorded once, with the range address text as its value.
            info.OnChangeProcessed<HideUnhideChangeContext, string>( context, null, context.GetAddress() );
            
            if ( null != state )
                info.OnAfterChange( this.Workbook, state );
        }

		#endregion //Hide Unhide Rows and Columns

        #region WorksheetCell Related

        /// <summary>
        /// Walks the list backwards so RemoveAt does not shift entries still to be visited. Entries
        /// whose weak target has been collected are dropped. Regions the callback asks to remove
        /// are re-added after the loop only while they still belong to a worksheet, so the list is
        /// not added to during iteration. A null callback only prunes dead entries.
        /// </summary>
        private void IterateCachedRegions(IterateCachedRegionCallback callback)
        {
            if (null == this.cachedRegions)
                return;

            List<WorksheetRegion> newList = null;

            for (int i = this.cachedRegions.Count - 1; i >= 0; i--)
            {
                WorksheetRegion target = (WorksheetRegion)Utilities.GetWeakReferenceTarget(this.cachedRegions[i]);

                if (target == null)
                    this.cachedRegions.RemoveAt(i);
                else if (null != callback)
                {
                    bool removeFromList;
                    callback(target, out removeFromList);

                    if (removeFromList)
                    {
                        this.cachedRegions.RemoveAt(i);

                        if (null != target.Worksheet)
						{
							if ( newList == null )
								newList = new List<WorksheetRegion>( );

							newList.Add( target );
						}
                    }
                    
                }
            }

            if (null != newList)
            {
                for (int i = 0; i < newList.Count; i++)
                {
                    WorksheetRegion region = newList[i];
                    WorksheetRegion newRegion;
                    // The out region from AddCachedRegion is not used here.
                    this.AddCachedRegion(region, out newRegion, true);
                }
            }
        }
		
        #endregion //WorksheetCell Related

		#region WorksheetColumn Related

		#region Columns Blocks

		#region Private/Internal Methods

		/// <summary>
		/// Renumbers blocks from the given index onward so they are contiguous, each keeping its
		/// column count; a first block spanning 3 to 5 becomes 0 to 2, and a following block of 4
		/// columns then becomes 3 to 6.
		/// </summary>
		private void FixupColumnBlockIndices( int firstModifiedBlockIndex )
		{
			WorksheetColumnBlock prevBlock = this.columnBlocks[firstModifiedBlockIndex];

			if ( 0 == firstModifiedBlockIndex )
			{
				prevBlock.LastColumnIndex -= prevBlock.FirstColumnIndex;
				prevBlock.FirstColumnIndex = 0;
			}

			for ( int i = firstModifiedBlockIndex + 1; i < this.columnBlocks.Count; i++ )
			{
				WorksheetColumnBlock block = this.columnBlocks[i];

				int countOfColumns = block.CountOfColumns;
				block.FirstColumnIndex = (short)( prevBlock.LastColumnIndex + 1 );
				block.LastColumnIndex = (short)( block.FirstColumnIndex + countOfColumns - 1 );
				prevBlock = block;
			}

			// A non-empty last block that stops short of the last column is followed by a new
			// default block, and whichever block ends the list is stretched to the last column
			// index.
			if ( prevBlock.LastColumnIndex < this.Workbook.MaxColumnCountInternal - 1 &&
				!prevBlock.IsEmpty )
				prevBlock = this.AddDefaultColumnBlock( (short)( prevBlock.LastColumnIndex + 1 ) );

			// Make sure that it extends to the end of the worksheet.
			prevBlock.LastColumnIndex = (short)( this.Workbook.MaxColumnCountInternal - 1 );			
		}

		/// <summary>
		/// Returns the index of the block containing columnIndex. For an insert it uses the block
		/// containing the column before it and widens that block by count, capped at the last
		/// column. At column 0, an insert either grows an empty first block or puts a new
		/// default-format block in front.
		/// </summary>
		private int GetBlockIndexHelper( short columnIndex, short count, bool isInsertOperation, out WorksheetColumnBlock block )
		{
			int maxColumnCount = this.Workbook.MaxColumnCountInternal;
			int blockIndex;

			if ( 0 == columnIndex )
			{
				block = this.columnBlocks[0];

				if ( isInsertOperation )
				{
					if ( block.IsEmpty )
						block.LastColumnIndex = (short)Math.Min( block.LastColumnIndex + count, maxColumnCount - 1 );
					else
					{
						block = new WorksheetColumnBlock( columnIndex, (short)( columnIndex + count - 1 ), this.Workbook.CellFormats.DefaultElement );
						this.columnBlocks.Insert( 0, block );
					}
				}

				blockIndex = 0;
			}
			else
			{
				if ( isInsertOperation )
					blockIndex = this.BinarySearchForColumnBlock( (short)( columnIndex - 1 ) );
				else
					blockIndex = this.BinarySearchForColumnBlock( columnIndex );

				// A negative search result is the complement of the insertion point, so
				// subtracting one gives the block that starts before the column; for a complement
				// of 4, block 3 is used.
				if ( blockIndex < 0 )
					blockIndex = ~blockIndex - 1;

				block = this.columnBlocks[blockIndex];

				if ( isInsertOperation )
					block.LastColumnIndex = (short)Math.Min( block.LastColumnIndex + count, maxColumnCount - 1 );
			}

			return blockIndex;
		}

		#endregion //Private/Internal Methods

		#endregion //Columns Blocks

		#endregion //WorksheetColumn Related

		#region GetCell

		#region GetCellOrRegion

		#region Shared

		/// <summary>
		/// Tries a plain address first: a non-negative last row gives a cached region, and a
		/// non-negative first row alone gives a single cell. Otherwise it asks the workbook to
		/// parse a reference, such as a name. throwOnError stays true unless that reference is
		/// undefined, and both outputs stay null when there is no workbook or nothing parses.
		/// </summary>
		private void GetCellOrRegionHelper( string address, CellReferenceMode cellReferenceMode, WorksheetCell originCell,
			out WorksheetCell cell, out WorksheetRegion[] regions, out bool throwOnError )
		{
			if ( null != originCell && null == originCell.Worksheet )
				throw new ArgumentException( Utilities.GetString( "LE_ArgumentException_CellShiftedOffWorksheet" ), "originCell" );

			throwOnError = true;

			if ( address == null )
				throw new ArgumentNullException( "address" );

			// TrimStart with an empty character array removes leading white space only; the
			// reference parse below trims both ends.
			address = address.TrimStart( new char[0] );

			int firstRowIndex;
			short firstColumnIndex;
			int lastRowIndex;
			short lastColumnIndex;
			this.GetCellOrRegionHelper( address, cellReferenceMode, originCell,
				out firstRowIndex, out firstColumnIndex, out lastRowIndex, out lastColumnIndex );

			cell = null;
			regions = null;

			if ( 0 <= lastRowIndex )
			{
				regions = new WorksheetRegion[1] { 
					this.GetCachedRegion( firstRowIndex, firstColumnIndex, lastRowIndex, lastColumnIndex ) 
				};
			}
			else if ( 0 <= firstRowIndex )
			{
				cell = this.Rows[firstRowIndex].Cells[firstColumnIndex];
			}
			else
			{
				// try to see if it's a formula
				Workbook workbook = this.Workbook;
				if ( null == workbook )
					return;

				cell = null;
				regions = null;

				WorksheetRow refRow = null;
				short refCol = -1;

				if ( null != originCell )
				{
					refRow = originCell.Row;
					refCol = originCell.ColumnIndexInternal;
				}

				bool isUndefinedAddress;
				RefBase refBase = workbook.ParseReference( address.Trim(), cellReferenceMode, this, refRow, refCol, out isUndefinedAddress, false, false );

				if ( isUndefinedAddress )
					throwOnError = false;

				if ( null == refBase )
					return;

				// A cell reference is taken only when it points to this worksheet.
				if ( refBase is CellCalcReference )
				{
					CellCalcReference cellRef = (CellCalcReference)refBase;

					if ( refBase.Worksheet == this )
						cell = cellRef.Row.Cells[ cellRef.ColumnIndex ];
				}
				else
				{
					// Other references expose their target through Context, which may be a named
					// reference, a cell, a region or a sequence of regions; a named reference
					// prefers its single cell, then its single region, then its region list.
					object obj = refBase.Context;
					if ( obj is NamedReference )
					{
						NamedReference namedRef = (NamedReference)obj;
						cell = namedRef.ReferencedCell;
						if ( cell == null )
						{
							WorksheetRegion region = namedRef.ReferencedRegion;
							if ( null != region )
								regions = new WorksheetRegion[1] { region };
							else
								regions = namedRef.ReferencedRegions;
						}
					}
					else if ( obj is WorksheetCell )
						cell = (WorksheetCell)obj;
					else if ( obj is WorksheetRegion )
						regions = new WorksheetRegion[1] { (WorksheetRegion)obj };
					else if ( obj is IEnumerable<WorksheetRegion> )
						regions = new List<WorksheetRegion>( (IEnumerable<WorksheetRegion>)obj ).ToArray( );
				}

				// Results on another worksheet are discarded. Region arrays are kept or dropped by
				// the worksheet of their first entry, and an empty array is kept.
				if ( null != cell && cell.Worksheet != this )
					cell = null;

				if ( null != regions )
				{
					if ( 0 != regions.Length && regions[0].Worksheet != this )
						regions = null;
				}
			}
		}

		/// <summary>
		/// Rejects undefined reference modes, then parses relative to the origin cell when one is
		/// given. Negative indexes in the outputs mean the address did not parse as a cell or
		/// region.
		/// </summary>
		private void GetCellOrRegionHelper( string address, CellReferenceMode cellReferenceMode, WorksheetCell originCell,
			out int firstRowIndex, out short firstColumnIndex, out int lastRowIndex, out short lastColumnIndex )
		{
			if ( !Enum.IsDefined( typeof( CellReferenceMode ), cellReferenceMode ) )
				throw new InvalidEnumArgumentException( "cellReferenceMode", (int)cellReferenceMode, typeof( CellReferenceMode ) );

			WorksheetRow refRow = null;
			short refCol = -1;
			if ( null != originCell )
			{
				refRow = originCell.Row;
				refCol = originCell.ColumnIndexInternal;
			}

			WorkbookFormat format = CurrentFormat;

			CultureInfo culture = this.Culture;

			Utilities.ParseRegionAddress( address, format, cellReferenceMode, culture, refRow, refCol,
				out firstRowIndex, out firstColumnIndex, out lastRowIndex, out lastColumnIndex );

			// With no origin cell, a failed Absolute-mode parse is retried using row 0, column 0
			// as the origin. If that retry succeeds, the address depends on an origin cell, so an
			// exception is thrown instead of returning the failed result.
			if ( firstRowIndex < 0 && cellReferenceMode == CellReferenceMode.Absolute && null == originCell )
			{
				Utilities.ParseRegionAddress( address, format, cellReferenceMode, culture, this.Rows[0], 0,
					out firstRowIndex, out firstColumnIndex, out lastRowIndex, out lastColumnIndex );

				if ( 0 <= firstRowIndex )
					throw new InvalidOperationException( Utilities.GetString( "LE_InvalidOperationException_RelativeR1C1AddressNeedsOriginCell" ) );
			}
		}

		#endregion // Shared

		#endregion // GetCellOrRegion

		#endregion //GetCell
	}
}
