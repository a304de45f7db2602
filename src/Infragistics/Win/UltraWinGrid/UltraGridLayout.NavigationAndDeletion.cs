/*
 * Implements keyboard navigation between cells and rows of the grid layout, plus deletion of the
 * selected rows and a few window-geometry helpers. GetRelatedVisibleRow is the row-stepping
 * routine that the cell and row navigation methods call. GetNextCell, GetAboveBelowCell and the
 * First/Last helpers each take a candidate from it or from the band's column order, then step on
 * past cells or rows that are disabled or that the selection strategy refuses. Several navigation
 * methods update the shared snaking field as they move, using the card state and the active row
 * scroll region's pivot item. Deletion goes from DeleteSelectedRows through band permission checks
 * to InternalDeleteRowsHelper. That helper enforces the band's minimum row count, fires the before
 * events, optionally prompts, deletes the rows, and then fires the after events and dirties the
 * display.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraMessageBox;
using System.Runtime.Serialization;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridLayout : KeyedSubObjectBase, ICloneable, ISelectionStrategyProvider, ISerializable, IImageListProvider, ISupportPresets
	{
		#region Navigation Methods

		/// <summary>
		/// Convenience overload: forwards with byTabKey and includeDisabledHeaders both false, so
		/// the tab add-row repeat logic never runs from here.
		/// </summary>
		internal UltraGridCell GetNextCell(
			bool						next,
			UltraGridRow				currentRow,
			UltraGridCell				currentCell,
			bool						shiftKeyDown,
			bool						ctlKeyDown,
			bool						spanBands,
			bool						spanRows,
			bool						spanParents,
			bool						select)
		{
			return this.GetNextCell( next, currentRow, currentCell, shiftKeyDown, ctlKeyDown,
				spanBands, spanRows, spanParents, select, false, false );
		}


		/// <summary>
		/// Gets a raw candidate from GetNextCellHelper and then keeps calling the helper from each
		/// rejected cell until it finds one that is enabled and navigable. Because the helper takes
		/// the row by ref, currentRow follows the search into whichever row the last candidate came
		/// from. A null result means no navigable cell was found in that direction.
		/// </summary>
		internal UltraGridCell GetNextCell(
			bool						next,
			UltraGridRow				currentRow,
			UltraGridCell				currentCell,
			bool						shiftKeyDown,
			bool						ctlKeyDown,
			bool						spanBands,
			bool						spanRows,
			bool						spanParents,
			bool						select,
			bool						byTabKey,
			bool						includeDisabledHeaders = false )
		{
			UltraGridCell newCell = this.GetNextCellHelper( next, ref currentRow, ref currentCell,
				shiftKeyDown, ctlKeyDown, spanBands, spanRows, spanParents, select, byTabKey,
				includeDisabledHeaders );

			// Group-by rows have no cells to skip through, so the skipping loop and the add-row
			// handling are bypassed for them.
			if ( null != newCell && null != currentRow && !( currentRow is UltraGridGroupByRow ) )
			{
				// Records whether the first candidate was rejected; the add-row repeat below only
				// applies when skipping happened and carried the search off the current row or ran
				// out of cells.
				bool skippedCells = false;

				// Skip cells that are disabled or can't be navigated to.
				while ( null != newCell && ( newCell.IsDisabled 
					|| !((ISelectionManager)this.grid).GetSelectionStrategy(newCell).CanItemBeNavigatedTo( newCell, shiftKeyDown, ctlKeyDown ) ) )
				{
					skippedCells = true;
					// The rejected cell is passed as the new starting cell, and select is forced
					// to false on these retries.
					newCell = this.GetNextCellHelper( next, ref currentRow, ref newCell,
						shiftKeyDown, ctlKeyDown, spanBands, spanRows, spanParents, false, 
						byTabKey, includeDisabledHeaders );
				}

				// When tabbing off the add row while editing, commit it and add a new one.
				if ( skippedCells && ( null == newCell || newCell.Row != currentRow )
					&& next && byTabKey && null != currentCell
					&& currentCell == this.ActiveCell && currentCell.IsInEditMode )
				{
					// Marks the template-add-row case so the right kind of new row is created
					// below.
					bool addTemplateRow = false;
					bool repeatAddRow;

					// TabRepeat only counts when the cell's row is the add row itself.
					if ( AllowAddNew.TabRepeat == currentCell.Band.AllowAddNewResolved && currentCell.Row.IsAddRow )
					{
						repeatAddRow = true;
					}
					else
					{
						// The template case needs all three conditions: a modified add row created
						// from the template, the template row placed at the top, and
						// TemplateOnTopWithTabRepeat.
						addTemplateRow = currentCell.Row.IsModifiedAddRowFromTemplate && 
							TemplateAddRowLocation.Top == currentCell.Row.ParentCollection.TemplateRowLocationResolved && 
							AllowAddNew.TemplateOnTopWithTabRepeat == currentCell.Row.Band.AllowAddNewResolved;
						repeatAddRow = addTemplateRow;
					}

					if ( repeatAddRow )
					{
						// If the cell is still in edit mode after ExitEditMode, navigation is
						// abandoned and null is returned so the edit is not lost.
						currentCell.ExitEditMode();
						if ( currentCell.IsInEditMode )
							return null;
						// A failed row Update also returns null, so no new row is added on top of
						// an uncommitted one.
						if ( ! currentCell.Row.Update( ) )
							return null;

						// The template path adds the template row to the data list; otherwise the
						// band adds a new row directly.
						if ( addTemplateRow )
							currentCell.Row.ParentCollection.AddTemplateAddRowToDataList(true);
						else
							currentCell.Band.InternalAddNew();

						// Returns whatever cell is active after the add rather than the candidate
						// found by skipping.
						return this.ActiveCell;
					}
				}
			}
			
			return newCell;
		}

				
		/// <summary>
		/// Finds the next or previous visible column in the current row. When there is none and
		/// spanRows is set, it moves to the adjacent row and starts at that row's first column
		/// (going forward) or last column (going back). Both currentRow and currentCell are ref
		/// parameters, so callers see the row the returned cell belongs to.
		/// </summary>
		internal UltraGridCell GetNextCellHelper(
			bool						next,
			ref UltraGridRow			currentRow,
			ref UltraGridCell			currentCell,
			bool						shiftKeyDown,
			bool						ctlKeyDown,
			bool						spanBands,
			bool						spanRows,
			bool						spanParents,
			bool						select,
			bool						byTabKey,
			bool						includeDisabledHeaders = false )
		{
			UltraGridRow newRow = null;
			UltraGridCell newCell = null;
			NavigateType nt;

			if ( next )
				nt = NavigateType.Next;
			else
				nt = NavigateType.Prev;
		
			// Card rows always set snaking; for other rows it is cleared unless both Ctrl and
			// Shift are held, which leaves the previous state in place.
			if ( null != currentRow && currentRow.IsCard )
				this.snaking = true;
			else if ( !( ctlKeyDown && shiftKeyDown ) )
				this.snaking = false;


			// Asks the band for the visible column after or before the current one; null means the
			// row edge was reached.
			UltraGridColumn col = currentRow.Band.GetRelatedVisibleCol( 
				currentCell.Column, nt,
				includeDisabledHeaders, byTabKey );

			// Row crossing only happens at a row edge and only when spanRows allows it.
			if ( null == col && spanRows )
			{
				// When tabbing off the add row, commit it and add a new one.
				if ( next && byTabKey && null != currentCell )
				{
					// Same add-row repeat rules as in GetNextCell, applied here when tabbing
					// forward off the last column.
					bool addTemplateRow = false;
					bool repeatAddRow;

					if ( AllowAddNew.TabRepeat == currentCell.Band.AllowAddNewResolved && currentCell.Row.IsAddRow )
					{
						repeatAddRow = true;
					}
					else
					{
						addTemplateRow = currentCell.Row.IsModifiedAddRowFromTemplate && 
							TemplateAddRowLocation.Top == currentCell.Row.ParentCollection.TemplateRowLocationResolved && 
							AllowAddNew.TemplateOnTopWithTabRepeat == currentCell.Row.Band.AllowAddNewResolved;
						repeatAddRow = addTemplateRow;
					}

					if ( repeatAddRow )
					{
						// As in GetNextCell, a cell that stays in edit mode or a row that fails to
						// update stops navigation with null.
						currentCell.ExitEditMode();
						if ( currentCell.IsInEditMode )
							return null;
						if ( ! currentCell.Row.Update( ) )
							return null;

						if ( addTemplateRow )
							currentCell.Row.ParentCollection.AddTemplateAddRowToDataList(true);
						else
							currentCell.Band.InternalAddNew();

						// currentRow is moved to the active cell's row so the caller compares
						// against the newly added row.
						UltraGridCell activeCell = this.ActiveCell;
						if ( null != activeCell )
							currentRow = activeCell.Row;

						return activeCell;
					}
				}

				// Walks row by row until some row yields a visible column, rows run out, or
				// spanRows stops it.
				do
				{
					// Passing false excludes non-activateable rows from the step.
					newRow = GetRelatedVisibleRow( currentRow, nt, spanBands, spanParents, false );

					// Group by rows are not activateable so don't descend into them.
					if ( newRow is UltraGridGroupByRow )
					{
						currentRow = newRow;
						continue;
					}

					if ( null == newRow )
						break;

					// Entering a card row turns snaking on; otherwise the pivot item of the active
					// row scroll region decides.
					if ( newRow.IsCard )
					{
						this.snaking = true;
					}
					else
					{
						// With no pivot, snaking is cleared. Arriving on the pivot row clears it,
						// leaving the pivot row sets it, and any other move leaves it unchanged.
						GridItemBase pivot = grid.ActiveRowScrollRegion.GetPivotItem( );

						if ( null == pivot )
						{
							this.snaking = false;
						}
						else
						{
							UltraGridRow pivotRow = pivot.GetRow( );

							if ( newRow == pivotRow )
								this.snaking = false;
							else if ( currentRow == pivotRow )
								this.snaking = true;
						}
					}

					currentRow = newRow;
							
					// When descending into another row, start at its first or last column.
					NavigateType ntDesc;
					// Going backward starts at the new row's last column; going forward starts at
					// its first.
					if ( ! next )
						ntDesc = NavigateType.Last;
					else
						ntDesc = NavigateType.First;
					
					col = currentRow.Band.GetRelatedVisibleCol( 
						currentCell.Column, ntDesc,
						includeDisabledHeaders, byTabKey );
				}
				while ( null == col && spanRows && null != newRow );	
			}

			// Only non-group-by rows with a found column produce a cell; every other outcome
			// returns null.
			if ( col != null && null != currentRow && ! ( currentRow is UltraGridGroupByRow ) )
				newCell = currentRow.Cells[ col ];
			
			return newCell;
		}


		/// <summary>
		/// Get the next cell in the appropriate direction.
		/// </summary>
		/// <param name="down">Direction to go. Above, or below, is used as a reference to the screen.</param>
		internal UltraGridCell GetAboveBelowCell(
			bool						down,
			UltraGridRow				currentRow,
			UltraGridCell				currentCell,
			bool						shiftKeyDown,
			bool						ctlKeyDown,
			bool						spanBands,
			bool						spanRows,
			bool						spanParents,
			bool						select)
		{
			// Vertical navigation has three strategies: row-layout bands scan the vertically
			// ordered headers, card rows reuse horizontal cell navigation, and ordinary rows keep
			// the same column in the row above or below.
			UltraGridCell newCell = null;
			UltraGridRow newRow = null;
			NavigateType nt;

			if ( down ) nt = NavigateType.Below;
			else
				nt = NavigateType.Above;

			// Snaking is updated with the same card and Ctrl+Shift rules as in GetNextCellHelper.
			if ( null != currentRow && currentRow.IsCard )
				this.snaking = true;
			else if ( !( ctlKeyDown && shiftKeyDown ) )
				this.snaking = false;			

			if ( currentCell.Band.UseRowLayoutResolved )
			{
				if ( currentCell == null )
					return null;

				// In row-layout mode, the search starts in the given row, or in the current cell's
				// row when none is given.
				UltraGridRow row = currentRow;
				if ( row == null ) row = currentCell.Row;

				while ( row != null )
				{
					HeadersCollection orderedColumnHeaders = currentCell.Band.LayoutOrderedVisibleColumnHeadersVertical;

					if ( orderedColumnHeaders == null )
						break;

					bool passedCurrentCell = false;

					// Moving Above scans headers from the last index down, and Below scans from
					// index 0 up; for example, with 4 headers and Above, h goes 3, 2, 1, 0.
					bool startedAtLowest		= ( NavigateType.Above == nt ) ? true : false;
					bool startedAtHighest		= !startedAtLowest;
					int startOfHeadersIndex	= ( startedAtHighest ) ? 0 : orderedColumnHeaders.Count - 1;

					for ( int h = startOfHeadersIndex; startedAtHighest ? h < orderedColumnHeaders.Count : h > -1 ; h += ( startedAtHighest ) ? 1 : -1 )
					{
						// Headers without a visible column are ignored.
						UltraGridColumn col = orderedColumnHeaders[h].GetFirstVisibleCol( false );

						if ( col == null )
							continue;

						// In the starting row, every header up to and including the current cell's
						// column is skipped, so only columns beyond it in scan order are
						// candidates there.
						if ( ! passedCurrentCell && row == currentCell.Row )
						{
							if ( col == currentCell.Column )
								passedCurrentCell = true;
							
							continue;
						}

						// Shift-selecting within the starting row accepts only columns whose
						// OriginY is strictly above (Above) or strictly below (Below) the current
						// column.
						if ( select && shiftKeyDown && row == currentCell.Row )
						{
							if ( startedAtLowest )
							{
								if ( col.RowLayoutColumnInfo.OriginYResolved >= currentCell.Column.RowLayoutColumnInfo.OriginYResolved )
									continue;
							}
							else
							{
								if ( col.RowLayoutColumnInfo.OriginYResolved <= currentCell.Column.RowLayoutColumnInfo.OriginYResolved )
									continue;
							}		
						}
						else if ( select && shiftKeyDown )
						{
							// Shift-selecting in another row rejects columns that lie to the right
							// of the current one when moving Above, and to the left when moving
							// Below, judged by OriginX.
							if ( startedAtLowest )
							{
								if ( col.RowLayoutColumnInfo.OriginXResolved > currentCell.Column.RowLayoutColumnInfo.OriginXResolved )
									continue;
							}
							else
							{
								if ( col.RowLayoutColumnInfo.OriginXResolved < currentCell.Column.RowLayoutColumnInfo.OriginXResolved )
									continue;
							}	
						}
						else if ( RowLayoutCellNavigation.Adjacent == col.Band.RowLayoutCellNavigationVerticalResolved )
						{
							// Only move to a column that overlaps the current one horizontally.
							int colXOriginToTest = this.GetAbsoluteColumnX( col );
							// Both columns are compared as origin and span pairs on the absolute X
							// axis.
							int colSpanToTest = col.RowLayoutColumnInfo.SpanXResolved;

							int colXOrigin = this.GetAbsoluteColumnX( currentCell.Column );
							int colSpanX = currentCell.Column.RowLayoutColumnInfo.SpanXResolved;

							if ( ! LayoutUtility.Intersects( colXOriginToTest, colSpanToTest, colXOrigin, colSpanX ) )							
								continue;
							// if we're in the original row then we have to check and make sure we're actually moving down or up
							if ( row == currentCell.Row )
							{
								// In the starting row, an overlapping column still has to lie
								// strictly above or below the current one by OriginY.
								if ( startedAtLowest && col.RowLayoutColumnInfo.OriginYResolved >= currentCell.Column.RowLayoutColumnInfo.OriginYResolved )
									continue;

								if ( startedAtHighest && col.RowLayoutColumnInfo.OriginYResolved <= currentCell.Column.RowLayoutColumnInfo.OriginYResolved )
									continue;
							}
						}

						// The first candidate that passes the filters is taken from this row.
						newCell = row.Cells[col];

						// Make sure that this cell can be navigated to
						ISelectionStrategy selStrat = null == this.grid ? null : ((ISelectionManager)this.grid).GetSelectionStrategy(currentCell);						
						// The strategy is looked up for currentCell and asked about newCell; a
						// refused candidate only continues the header scan.
						if ( null != selStrat && ! selStrat.CanItemBeNavigatedTo( newCell, shiftKeyDown, ctlKeyDown ) )
						{
							// continue looking for 
							continue;
						}
						return newCell;
					}

					// Without spanRows, only the starting row is searched, and no match gives
					// null.
					if ( ! spanRows )
						break;

					// Move on to the next row that supports cells and can be navigated to.
					row = this.GetRelatedVisibleRow( row, nt, spanBands, spanParents, false );
					// Rows that do not support cells are stepped over, and the walk stops at the
					// first enabled, navigable row; a null row ends the outer loop. In later rows
					// passedCurrentCell no longer applies, so every header qualifies from the
					// start of the scan.
					while ( null != row )
					{
						if ( ! row.SupportsCells )
						{
							row = this.GetRelatedVisibleRow( row, nt, spanBands, spanParents, false );
							continue;
						}

						if ( ! row.IsDisabled &&
							((ISelectionManager)this.grid).GetSelectionStrategy(row).CanItemBeNavigatedTo( row, shiftKeyDown, ctlKeyDown ) )
							break;

						row = this.GetRelatedVisibleRow( row, nt, spanBands, spanParents, false );
					}
				}

				return null;
			}
			else if ( currentRow != null && currentRow.IsCard )
			{
				// For cards, Up and Down first move to the next or previous cell in the same card,
				// with no spanning. When that fails, the search moves to the related card row and
				// takes its first column (down) or last column (up) in the active column scroll
				// region, or cell 0 when there is none.
				do
				{
					newCell = 
						this.GetNextCell( down, currentRow, 
						currentCell, 
						shiftKeyDown,  ctlKeyDown,
						false, false, false, select );

					// A cell found inside the same card is returned without further checks.
					if ( null != newCell )
						break;

					newRow = this.GetRelatedVisibleRow( currentRow, nt, spanBands, spanParents, false ); 

					if ( newRow != null )
					{
						currentRow = newRow;

						UltraGridColumn col;
						if ( down )
							col = currentRow.Band.GetFirstVisibleCol( this.ActiveColScrollRegion, false );
						else
							col = currentRow.Band.GetLastVisibleCol( this.ActiveColScrollRegion, false );

						if (col != null)
							newCell = currentRow.Cells[col];								
						else
							newCell = currentRow.Cells[0];
						
						// Stop at this cell if it can be navigated to
						if ( null != newCell && ! newCell.IsDisabled &&
							((ISelectionManager)this.grid).GetSelectionStrategy(newCell).CanItemBeNavigatedTo( newCell, shiftKeyDown, ctlKeyDown ) )
						{
							break;
						}
					}
					else
					{
						newCell = null;
						break;
					}

				}
				while( newCell != null );
			}
			else
			{
				// For ordinary rows, the search keeps the same column in each successive row above
				// or below, stepping over disabled or refused cells.
				do
				{
					newRow = this.GetRelatedVisibleRow( currentRow, nt, spanBands, spanParents, false ); 

					// A missing row, or one that does not support cells, ends the search with null
					// instead of stepping over it.
					if ( newRow != null && newRow.SupportsCells )
					{
						// Snaking is cleared when there is no pivot or when the new row is the
						// pivot row; otherwise it is left as it was.
						GridItemBase pivot = grid.ActiveRowScrollRegion.GetPivotItem( );

						if ( null == pivot || pivot.GetRow( ) == newRow )
							this.snaking = false;

						currentRow = newRow;
						
						// The new row is indexed by the current cell's column, so the column is
						// kept across rows.
						newCell = currentRow.Cells[currentCell.Column];		
						
						// Stop at this cell if it can be navigated to
						if ( null != newCell && ! newCell.IsDisabled &&
							((ISelectionManager)this.grid).GetSelectionStrategy(newCell).CanItemBeNavigatedTo( newCell, shiftKeyDown, ctlKeyDown ) )
						{
							break;
						}
					}
					else
					{
						newCell = null;
						break;
					}
				}
				while( newCell != null );
			}

			return newCell;
		}

		/// <summary>
		/// Convenience overload that always updates the snaking state.
		/// </summary>
		internal UltraGridRow GetNextRow( 
			NavigateType		navType,
			UltraGridRow		currentRow,
			bool				shiftKeyDown,
			bool				ctlKeyDown,
			bool				spanBands,
			bool				spanParents,
			bool				select )
		{
			return GetNextRow( navType, currentRow, shiftKeyDown, ctlKeyDown, spanBands, spanParents, select, true );
		}
		/// <summary>
		/// Steps through related visible rows until one is enabled and accepted by its selection
		/// strategy, returning null when rows run out. When setSnakingState is true, each step sets
		/// snaking if the row just left was a card, and clears it only when there is no pivot item.
		/// </summary>
		internal UltraGridRow GetNextRow( 
												NavigateType		navType,
												UltraGridRow		currentRow,
												bool				shiftKeyDown,
												bool				ctlKeyDown,
												bool				spanBands,
												bool				spanParents,
												bool				select,
												bool				setSnakingState )
		{
			UltraGridRow newRow = null;

			do
			{
				newRow = this.GetRelatedVisibleRow( currentRow, navType, spanBands, spanParents, false );

				if ( null != newRow )
				{
					if( setSnakingState )
					{
						if ( currentRow != null && currentRow.IsCard ) 
						{
							this.snaking = true;
						}
						else
						{
							GridItemBase pivot = grid.ActiveRowScrollRegion.GetPivotItem( );

							if ( null == pivot )
								this.snaking = false;
						}
					}

					// currentRow advances even when the new row is refused, so the next step
					// starts from it.
					currentRow = newRow;
				}
			} while ( null != newRow && ( currentRow.IsDisabled 
				|| !((ISelectionManager)this.grid).GetSelectionStrategy(newRow).CanItemBeNavigatedTo( currentRow, shiftKeyDown, ctlKeyDown ) ) );

			// The loop exits on a null newRow or an acceptable row, so the result is either
			// acceptable or null.
			return newRow;
		}	

		
		/// <summary>
		/// Jumps to the first or last visible column of the active row. From there it steps inward
		/// with GetNextCell, with spanning disabled so the search stays in the row, until a cell is
		/// enabled and navigable.
		/// </summary>
		internal UltraGridCell GetFirstCellInRow(
			bool				first,
			UltraGridRow		activeRow,
			UltraGridCell		activeCell,
			bool				shiftKeyDown,
			bool				ctlKeyDown )
		{			
			UltraGridCell gotCell = null;

			NavigateType nt;
			bool afterFirst;

			if ( first )
			{
				nt = NavigateType.First;
				// Searching from the first column moves forward, and from the last column moves
				// backward.
				afterFirst = true;
			}
			else
			{
				nt = NavigateType.Last;
				afterFirst = false;
			}
		
			UltraGridColumn col = null;

			// The column is taken from the active row's band, relative to the active cell's
			// column.
			col = activeRow.Band.GetRelatedVisibleCol( 
				activeCell.Column, nt, 
				false );

			if ( col != null )
			{
				gotCell = activeRow.Cells[col];

				// Step forward until we find the first one we can go to.
				while ( null != gotCell && ( gotCell.IsDisabled ||
					!((ISelectionManager)this.grid).GetSelectionStrategy(gotCell).CanItemBeNavigatedTo( gotCell, shiftKeyDown, ctlKeyDown ) ) )
				{
					// protect against endless loop
					if (gotCell == activeCell)
						break;
					
					// Reaching the active cell stops the loop so the search cannot cycle forever;
					// the active cell is then returned.
					gotCell = this.GetNextCell( afterFirst, activeRow, 
						gotCell, 
						shiftKeyDown, 
						ctlKeyDown, 
						false, false, false );
				}
			}
							
			return gotCell;
		}
		
		/// <summary>
		/// Moves to the first or last sibling row, including special rows but not hidden ones, and
		/// keeps the active cell's column. If that cell is unusable, it steps across the row's
		/// cells in the same direction until one can be navigated to. Without a sibling in that
		/// direction, the active row itself is used.
		/// </summary>
		internal UltraGridCell GetFirstCellInBand(
			bool				first,
			UltraGridRow		activeRow,
			UltraGridCell		activeCell,
			bool				shiftKeyDown,
			bool				ctlKeyDown )
		{
			UltraGridCell	gotCell			= null;
			UltraGridRow	goingToRow		= null;
			bool			selectHidden	= false;

			bool  hasSibling;

			if ( first )
			{
				hasSibling = activeRow.HasPrevSibling(selectHidden, IncludeRowTypes.SpecialRows);
				if (hasSibling)
					goingToRow = activeRow.GetSibling(SiblingRow.First, selectHidden, false, IncludeRowTypes.SpecialRows);					
				else					
					goingToRow = activeRow;
			}
			else
			{
				hasSibling = activeRow.HasNextSibling(selectHidden, IncludeRowTypes.SpecialRows);
				if (hasSibling)
					goingToRow = activeRow.GetSibling(SiblingRow.Last, selectHidden, false, IncludeRowTypes.SpecialRows);
				else					
					goingToRow = activeRow;
			}


			// The target row is indexed by the active column; a null cell skips the loop and is
			// returned.
			gotCell = goingToRow.Cells[activeCell.Column];


			while ( gotCell != null && ( gotCell.IsDisabled ||
				!((ISelectionManager)this.grid).GetSelectionStrategy(gotCell).CanItemBeNavigatedTo( gotCell, shiftKeyDown, ctlKeyDown ) ) )
			{
				// protect against endless loop
				if (gotCell == activeCell)
					break;

				// Walking stays inside goingToRow because every spanning flag is false, and it
				// stops on reaching activeCell.
				gotCell = this.GetNextCell( first, goingToRow, 
					gotCell, 
					shiftKeyDown, 
					ctlKeyDown, false, false, false );					
			}

			return gotCell;
		}
		
		/// <summary>
		/// Finds the grid's first cell (first row, first visible column) or last cell (the view
		/// style's last row, last visible column). Group-by rows at either end are skipped, and the
		/// search then steps to the nearest navigable cell in that row.
		/// </summary>
		internal UltraGridCell GetFirstCellInGrid(
			bool				first,
			UltraGridCell		activeCell)		
		{
			UltraGridCell gotCell = null;
			UltraGridRow goingToRow = null;
			UltraGridColumn goingToCol;

			if( first )
			{
				// The column is picked from the band of this initial row, before any group-by rows
				// are skipped.
				goingToRow = this.grid.GetRow( ChildRow.First );
				goingToCol = goingToRow.Band.GetFirstVisibleCol( null, false );
			}
			else
			{
				// Make sure the view style is initialized before we
				// drill down farther.
				//
				ViewStyleBase viewStyle = this.viewStyleImpl;

				// Without a view style there is no last row to go to, so null is returned.
				if (viewStyle == null)
					return null;

				goingToRow = viewStyle.LastRow;
				goingToCol = goingToRow.Band.GetLastVisibleCol( null, false );
			}

			// Group by rows have no cells so skip over them.
			while ( goingToRow is UltraGridGroupByRow )
			{
				// Skips forward from the top or backward from the bottom until a row that is not a
				// group-by row is found, or none remain.
				if ( first )
					goingToRow = goingToRow.GetNextVisibleRow( );
				else
					goingToRow = goingToRow.GetPrevVisibleRow( );
			}

			if ( null == goingToRow )
				return null;

			gotCell = goingToRow.Cells[goingToCol];		
			
			// if the cell can't be navigated to, search for one that can
			while ( gotCell != null && ( gotCell.IsDisabled ||
				!((ISelectionManager)this.grid).GetSelectionStrategy(gotCell).CanItemBeNavigatedTo( gotCell, false,false) ) )
			{
				// protect against getting into an infinite loop
				if ( gotCell == activeCell )
					break;

				// Navigation checks run with Shift and Ctrl treated as up, and the walk stops if
				// it reaches activeCell.
				gotCell = this.GetNextCell( first, goingToRow, 
					gotCell, false,
					false,
					false, false, false );
			}

			return gotCell;
		}

		/// <summary>
		/// Returns the first visible top-level row, or the view style's last row; null when the
		/// view style is not available for the last-row case.
		/// </summary>
		internal UltraGridRow GetFirstOrLastRowInGrid( bool first )
		{
			UltraGridRow row = null; 

			ViewStyleBase viewStyle;

			if ( first )
			{
				row = this.grid.Rows.GetFirstVisibleRow( );
			}
			else
			{
				// Make sure the view style is initialized before we
				// drill down farther.
				//
				viewStyle = this.viewStyleImpl;

				if (viewStyle == null)
					return null;


				row =  viewStyle.LastRow;
			}
				
			return row;
		}

		/// <summary>
		/// Steps from a row to its neighbour in the given direction. Card rows first try a
		/// neighbouring card in the same collection; when there is none and neither spanning flag
		/// is set, the result is null. spanParents lets the step cross to a sibling under another
		/// parent, and spanBands is passed to the sibling and cross-parent lookups. A hidden result
		/// is not returned; the step is repeated from it instead.
		/// </summary>
		internal UltraGridRow GetRelatedVisibleRow(
			UltraGridRow				row,
			NavigateType				navType,
			bool						spanBands,
			bool						spanParents,
			bool						includeNonActivateable )
		{
			UltraGridRow newRow = null;

			if ( row.IsCard )
			{
				newRow = row.ParentCollection.GetRelatedVisibleCard( row, navType,
					includeNonActivateable );

				if (newRow != null)
					return newRow;

				if ( !spanParents && !spanBands)
					return null;
			}
			
			
			ViewStyleBase viewStyle = this.viewStyleImpl;

			if (viewStyle == null)
				return null;

			// If there are no multi-row tiers, then treat Up/Down like Prev/Next.
			if ( NavigateType.Above == navType || NavigateType.Below == navType )
			{
				// Without multi-row tiers, Above becomes Prev and Below becomes Next, so vertical
				// keys follow plain row order.
				if ( ! viewStyle.HasMultiRowTiers )
					navType = NavigateType.Above == navType ? NavigateType.Prev : NavigateType.Next;
			}

			while ( true )
			{
				switch (navType)
				{
					case NavigateType.First :

						newRow = this.grid.GetRow( ChildRow.First );
						break;

					case NavigateType.Last :
						
						UltraGridRow topRow = null;
						
						// Last starts from the last top-level row and descends to its deepest last
						// descendant, falling back to the top row when there is none.
						topRow = this.grid.GetRow( ChildRow.Last );

						// Scan to the bottom of the lowest expanded row
						if ( topRow != null )
						{
							newRow = viewStyle.GetLastDescendantRow( topRow );
							if ( newRow == null )
								newRow = topRow;
						}
					
						break;

					case NavigateType.Next :

						if ( spanParents ) 
						{
							if ( spanBands )
							{
								newRow = row.GetNextVisibleRow();
							}
							else
							{
								// The offset is 0 when the row itself is hidden and 1 otherwise. A
								// result of null or the same row falls back to the next visible
								// sibling under a different parent.
								int offset = row.HiddenResolved ? 0 : 1;
								newRow = row.ParentCollection.GetRowAtVisibleIndexOffset(row, offset );

								if (newRow == null || newRow == row)
								{
									UltraGridRow crossRow = null;

									crossRow = row.GetVisibleCrossParentSibling( false, spanBands ); 

									if ( crossRow != null )
										newRow = crossRow;
								}
							}
						}
						else
						{
							if ( spanBands )
							{
								newRow = row.GetSibling( SiblingRow.Next,
									spanBands, false, IncludeRowTypes.SpecialRows );
							}
							else
							{
								// Without spanParents, getting back the same row means there is no
								// next row, so null is returned.
								int offset = row.HiddenResolved ? 0 : 1;
								newRow = row.ParentCollection.GetRowAtVisibleIndexOffset(row, offset ); 

								if (newRow == row)
									newRow = null;
							}
						}

						break;

					case NavigateType.Prev :

						if ( spanParents )
						{

							if ( spanBands )
							{
								newRow = row.GetPrevVisibleRow( );
							}
							else
							{
								// Previous always uses offset -1; a null result falls back to the
								// previous visible sibling under another parent.
								newRow = row.ParentCollection.GetRowAtVisibleIndexOffset(row, -1 );

								if (newRow == null)
								{
									UltraGridRow crossRow = null;

									crossRow = row.GetVisibleCrossParentSibling( true, spanBands ); 

									newRow = crossRow;
								}
							}
						}
						else
						{
							if ( spanBands )
							{
								newRow = row.GetSibling( SiblingRow.Previous,
									spanBands, false, IncludeRowTypes.SpecialRows );
							}
							else
							{
								newRow = row.ParentCollection.GetRowAtVisibleIndexOffset(row, -1 );
							}
						}
					
						break;
				
					case NavigateType.Above :

						// If there's no previous sibling then look for the previous
						// sibling across parents.
						//
						bool hasPrevSibling = false;

						// Above moves to the previous sibling, including special rows. With no
						// such sibling, it crosses to another parent's sibling only when
						// spanParents is set.
						hasPrevSibling = row.HasPrevSibling( spanBands, false, IncludeRowTypes.SpecialRows );
						
						if ( hasPrevSibling )
						{
							newRow = row.GetSibling( SiblingRow.Previous, spanBands, false, IncludeRowTypes.SpecialRows );
						}
						else if ( spanParents )
						{
							UltraGridRow crossRow = row.GetVisibleCrossParentSibling( true, spanBands ); 

							if ( null != crossRow )
								newRow = crossRow;
						}
						break;
					
					case NavigateType.Below :

						// If there's no next sibling then look for the next
						// sibling across parents.
						//
						bool hasNextSibling = false;

						// Below mirrors Above, using the next sibling or the next cross-parent
						// sibling.
						hasNextSibling = row.HasNextSibling( spanBands, false, IncludeRowTypes.SpecialRows );
						
						if ( hasNextSibling )
						{
							newRow = row.GetSibling( SiblingRow.Next, spanBands, false, IncludeRowTypes.SpecialRows );
						}
						else if ( spanParents )
						{
							UltraGridRow crossRow = row.GetVisibleCrossParentSibling( false, spanBands ); 

							if ( null != crossRow )
								newRow = crossRow;
						}

						break;
				}				
				

				// A hidden result becomes the new starting point, and First and Last turn into
				// Next and Prev, so the loop keeps stepping past hidden rows in the same
				// direction.
				if ( null != newRow && newRow.HiddenResolved )
				{
					row = newRow;
					newRow = null;

					if ( NavigateType.First == navType )
						navType = NavigateType.Next;
					else if ( NavigateType.Last == navType )
						navType = NavigateType.Prev;

					continue;
				}

				break;
			}

			
			return newRow;
		}
		#endregion // Navigation Methods

		#region Internal Methods


		/// <summary>
		/// Uses the layout's ShowDeleteRowsPrompt setting as the prompt flag.
		/// </summary>
		internal void DeleteSelectedRows( bool checkAllowDeleteProp )
		{
			this.DeleteSelectedRows( checkAllowDeleteProp, this.ShowDeleteRowsPrompt );
		}

		/// <summary>
		/// Throws NotSupportedException when the grid is not an UltraGrid. It returns quietly when
		/// there is no selection, no selected rows, or when the first selected row is a group-by
		/// row. With checkAllowDeleteProp, only the first row's band is consulted: a resolved
		/// AllowDelete of False stops the delete. If band.AllowDelete(out) refuses, every row is
		/// checked and any single refusal cancels the whole delete. If it allows but the flag is
		/// false, nothing is deleted.
		/// </summary>
		internal void DeleteSelectedRows( bool checkAllowDeleteProp, bool displayPrompt )
		{
			UltraGrid grid = this.Grid as UltraGrid;
			if ( null == grid )
				throw new NotSupportedException( SR.GetString("LE_NotSupportedException_180") );

			Selected selected = grid.Selected;

			if ( null == selected )
				return;

			SelectedRowsCollection rows = selected.Rows;

			if ( null == rows || rows.Count < 1 )
				return;

			if ( rows[0] is UltraGridGroupByRow )
				return;

			if ( checkAllowDeleteProp )
			{
				UltraGridBand band = rows[0].Band;

				if ( null == rows[0] || band.AllowDeleteResolved == DefaultableBoolean.False )
					return;

				bool checkForCancelFlag;

				if ( ! band.AllowDelete( out checkForCancelFlag ) )
				{
					foreach ( UltraGridRow row in rows )
					{
						if ( ! band.AllowDelete( row ) )
							return;
					}
				}
				else if ( ! checkForCancelFlag )
				{
					return;
				}
			}
			
			this.InternalDeleteRowsHelper( rows, displayPrompt );
		}

		internal void RaiseMinRowsViolatedError( UltraGridRow rowOptional, int minRowsForBand )
		{
			UltraGrid ultraGrid = this.Grid as UltraGrid;
			
			if ( null != ultraGrid )
			{
				// The message is built from a resource string formatted with the band's minimum
				// row count and is reported through the grid's Error event as a row-delete error;
				// nothing happens when the grid is not an UltraGrid.
				string msg = SR.GetString( "LE_UltraGridLayout_MinRowsViolation", minRowsForBand );
				
				DataErrorInfo dataError = new DataErrorInfo( null, null, rowOptional, null /* cell */, DataErrorSource.RowDelete, msg );

				ErrorEventArgs errEvent = new ErrorEventArgs( dataError );	
				ultraGrid.FireEvent( GridEventIds.Error, errEvent );
			}
		}

		/// <summary>
		/// Validates, announces, optionally confirms and then deletes the given rows, reporting
		/// failures per row rather than stopping. Nothing is deleted when the minimum row count
		/// would be broken, when BeforeRowsDeleted is cancelled, or when the user answers anything
		/// but Yes.
		/// </summary>
		internal void InternalDeleteRowsHelper( SelectedRowsCollection Rows, bool displayPrompt )
		{
			if ( Rows.Count < 1 )
				return;

			UltraGrid grid = this.Grid as UltraGrid;
			if ( null == grid )
				throw new NotSupportedException( SR.GetString("LE_NotSupportedException_180") );
			
			// The rows are copied into an array, so the later steps work from this snapshot.
			UltraGridRow [] rowArray = new UltraGridRow[Rows.Count];

			for( int i = 0; i < Rows.Count; ++i )
				rowArray[i] = Rows[i];

			// Null entries are dropped here, while the array keeps them for the event args and
			// GetMinRowsForBand.
			List<UltraGridRow> listOfRows = new List<UltraGridRow>( rowArray.Length );

			for( int i = 0; i < rowArray.Length; ++i )
			{
				if( rowArray[i] != null)
					listOfRows.Add( rowArray[i] );
			}

			// The sorted order is what the deletion loop walks from the end, and the min-rows
			// check counts runs of consecutive rows in it.
			listOfRows.Sort( new ListIndexComparer() );

			int minRowsForBand = GetMinRowsForBand( rowArray );

			if( MinRowsConstraintWillBeViolatedIfTheseRowsAreDeleted( listOfRows, minRowsForBand ) )
			{
				RaiseMinRowsViolatedError( null, minRowsForBand );
				return;
			}

			// Take ShowDeleteRowsPrompt into account.
			//
            if ( !this.showDeleteRowsPrompt )
                displayPrompt = this.showDeleteRowsPrompt;

			// The event receives the effective prompt flag, which is forced off when
			// ShowDeleteRowsPrompt is false. Handlers can cancel the delete or change
			// DisplayPromptMsg.
			BeforeRowsDeletedEventArgs arg = new BeforeRowsDeletedEventArgs( rowArray, displayPrompt );

			grid.FireEvent( GridEventIds.BeforeRowsDeleted, arg );

			if ( arg.Cancel )
				return;

			if ( arg.DisplayPromptMsg )
			{

				string prompt;
				string message;
				// More than one row uses the plural prompt with the row count; otherwise the
				// single-row texts are used.
				if ( Rows.Count > 1 )
				{
					prompt = SR.GetString("DeleteMultipleRowsPrompt", Rows.Count);
					message = SR.GetString("DeleteRowsMessageTitle");
				}
				else
				{
					prompt = SR.GetString("DeleteSingleRowPrompt");
					message = SR.GetString("DeleteSingleRowMessageTitle");
				}

				DialogResult res = UltraMessageBoxManager.Show( prompt, message, 
					MessageBoxButtons.YesNo, MessageBoxIcon.Question );

				
				// At this point nothing has been deleted, so declining leaves the grid unchanged.
				if( res != DialogResult.Yes )
					return;
			}
			
			// Save the selected rows, so we can fire after select change
			Selected oldSelected = new Selected();
				
			// BeforeSelectChange is fired for rows before any deletion begins.
			grid.FireEvent( GridEventIds.BeforeSelectChange, 
				new BeforeSelectChangeEventArgs( typeof(UltraGridRow), oldSelected ) );
			
            // Delete the rows from the bottom to the top so that child rows
            // are deleted before their parents.
            //
            for ( int i = listOfRows.Count - 1; i >= 0; i-- )
            {
                UltraGridRow row = listOfRows[i];
				// A failure on one row is turned into a DataErrorInfo and handed to the grid's
				// data error handling, and the loop goes on with the remaining rows.
				try
				{
					row.DeleteHelper( );
				}
				catch ( Exception ex ) 
				{
					DataErrorInfo dataError = new DataErrorInfo( 
						ex, null, row, null /* cell */, DataErrorSource.RowDelete, 
						SR.GetString("DataErrorDeleteRowUnableToDelete", ex.Message) );

					UltraGrid ultraGrid = this.Grid as UltraGrid;
			
					if ( null != ultraGrid )
						ultraGrid.InternalHandleDataError( dataError );
				}
			}
			
			// Clear ALL selected rows and cells
			grid.ClearAllSelected();

			// Fire after select change
			grid.FireEvent( GridEventIds.AfterSelectChange, 
				new AfterSelectChangeEventArgs(typeof(UltraGridRow)) );
	
			
			// AfterRowsDeleted carries no event args; the visible rows and the grid element are
			// then marked dirty so the display is rebuilt.
			grid.FireEvent( GridEventIds.AfterRowsDeleted, null );
			
			this.RowScrollRegions.DirtyAllVisibleRows( false );
			this.DirtyGridElement( );
		}

		/// <summary>
		/// Walks the rows in list order, grouping consecutive rows that share a top-level rows
		/// collection. For each group, it counts how many would be removed from that collection's
		/// UnSortedActualRows. For example, with 5 rows and a minimum of 3, the third deletion
		/// leaves 2, which is less than 3, so it returns true. A collection that appears in two
		/// separate runs is counted afresh each time, and a minimum of -1 never triggers.
		/// </summary>
		internal static bool MinRowsConstraintWillBeViolatedIfTheseRowsAreDeleted( List<UltraGridRow> rowsToDelete, int minRowsForBand )
		{
			RowsCollection topLevelRowsCollectionCache = null;
			UltraGridRow row = null;

			int numDeletedRowsInThisRowsCollection = 0;
			int numRowsInThisRowsCollection = 0;

			for ( int i = 0; i < rowsToDelete.Count; i++ )
			{
				row = rowsToDelete[i];

				// Ignore any null rows.
				//
				if ( row != null )
				{
					// on the first iteration, set the topLevelRowsCollectionCache
					if ( null == topLevelRowsCollectionCache )
					{
						// The cache is set from the first row of each run, together with the
						// collection's total row count.
						topLevelRowsCollectionCache = row.ParentCollection.TopLevelRowsCollection;

						numRowsInThisRowsCollection = topLevelRowsCollectionCache.UnSortedActualRows.Count;
					}

					// if this is the same rows collection, increment and check the count
					if ( topLevelRowsCollectionCache == row.ParentCollection.TopLevelRowsCollection )
					{
						numDeletedRowsInThisRowsCollection++;

						// if it's still >= the minRowsForBand, then we haven't violated the constraint
						if ( ( numRowsInThisRowsCollection - numDeletedRowsInThisRowsCollection )
							>=
							minRowsForBand )
						{
							continue;
						}

						// we have violated the constraint
						return true;
					}

					// when you reach a row collection that doesn't match
					// the topLevelRowsCollectionCache, reset cache and its
					// count and the for loop also
					topLevelRowsCollectionCache = null;
					numDeletedRowsInThisRowsCollection = 0;
					// Decrementing i reprocesses the row that broke the run as the first row of a
					// new group.
					--i;
				}
			}

			return false;
		}

		/// <summary>
		/// Only the first non-null row's band is used, so all rows are assumed to share its
		/// MinRows; -1 is returned when every entry is null.
		/// </summary>
		private static int GetMinRowsForBand( UltraGridRow[] rowArray )
		{
			// If all the rows passed in are null then return -1.
			//
			for( int i = 0; i < rowArray.Length; i++ )
            {
				if( rowArray[i] != null )
					return rowArray[i].Band.MinRows;
			}

			return -1;
		}


		/// <summary>
		/// Returns the client rectangle of the form that contains the grid, in screen
		/// coordinates offset by the location of the grid's client area.
		/// </summary>
		internal System.Drawing.Rectangle GetFormRect()
		{
			// Any exception while finding the form is swallowed, and the container rectangle is
			// used when no form is found.
			System.Windows.Forms.Form form = null;
				
			try { form = this.Grid.EditorContainerControl.FindForm(); }
			catch (Exception)	{}

			if (form == null)
				return this.ContainerRect;
			
			return this.GetExternalWindowRect(form);
		}

		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		internal System.Windows.Forms.Form Form
		{
			get
			{
				// Returns null when the grid is absent or the form lookup throws.
				if (this.grid == null)
					return null;

				System.Windows.Forms.Form form;
				
				try { form = this.Grid.EditorContainerControl.FindForm(); }
				catch (Exception)	{ form = null; }
				return form;
			}
		}


		/// <summary>
		/// Converts the control's client area to screen coordinates and subtracts the screen origin
		/// of the grid's client area. For example, a grid client area at (100, 50) and a form
		/// client area at (80, 30) give X -20, Y -20. A null control returns the grid's own screen
		/// rectangle.
		/// </summary>
		internal System.Drawing.Rectangle GetExternalWindowRect( System.Windows.Forms.Control externalControl )
		{
			Rectangle rcTmp;
			Rectangle rcExternalControl;

			rcExternalControl = grid.EditorContainerControl.RectangleToScreen(grid.GridClientAreaRectangle);

			if ( null == externalControl )
				return rcExternalControl;

			rcTmp = externalControl.RectangleToScreen( externalControl.ClientRectangle );
			rcTmp.X -= ( rcExternalControl.X );
			rcTmp.Y -= ( rcExternalControl.Y );
			
			return rcTmp;
		}

		
		/// <summary>
		/// Returns the client rectangle of the grid's parent, in screen coordinates
		/// offset by the location of the grid's client area.
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		internal System.Drawing.Rectangle ContainerRect
		{
			get
			{ 
				Rectangle rcTmp		= Rectangle.Empty;

				// Any exception from measuring against the parent falls back to ClientRect.
				try { rcTmp	= this.GetExternalWindowRect(this.Grid.Parent); }	
				catch 
				{
					rcTmp = this.ClientRect;
				}

				return rcTmp;
			}
		}
		
		
		/// <summary>
		/// Moves to the next visible column scroll region. After the last one it advances the row
		/// scroll region (the true argument lets that lookup wrap) and restarts at the first column
		/// region. For example, with two regions of each kind, leaving column region 2 in row
		/// region 1 lands in column region 1 of row region 2. Each active region is reassigned only
		/// when it actually changes.
		/// </summary>
		internal void ActivateNextRegion()
		{
			ColScrollRegion		activeColRegion = this.grid.ActiveColScrollRegion;
			RowScrollRegion		activeRowRegion = this.grid.ActiveRowScrollRegion;
			ColScrollRegion		newRegion = null;

            if (activeColRegion == null ||
				activeRowRegion == null ||
				this.grid == null )
				return;

			newRegion = this.colScrollRegions.GetNextVisibleRegion( activeColRegion, false );

			// IF we are cycling, the RowScrollRegions will need to change as well.
			if ( newRegion == null )
			{
				RowScrollRegion	newRowRegion = this.rowScrollRegions.GetNextVisibleRegion( activeRowRegion, true );

				if ( newRowRegion != null && newRowRegion != activeRowRegion )
					this.grid.ActiveRowScrollRegion = newRowRegion;

				newRegion = this.colScrollRegions.GetNextVisibleRegion( null, false );
			}

			if ( newRegion != null && newRegion != activeColRegion )
				this.grid.ActiveColScrollRegion = newRegion;
		}

		#endregion


	}
}
