using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Security.Permissions;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Shared;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Text;
using System.Security.Cryptography;

using System.ComponentModel.Design;
using System.Windows.Forms.Design;

using System.Linq;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The RowsCollection class.
	/// </summary>
	public partial class RowsCollection : SubObjectsCollectionBase, IComparer, IEnumerable<UltraGridRow>
	{
		#region SyncRows

        /// <summary>
        /// Rebuilds the rows so they match boundList, reusing existing row objects where a list
        /// item is still present. Returns false only when the rows already matched the list item
        /// for item and nothing was rebuilt; callers treat true as "rows changed".
        /// </summary>
        internal bool SyncRowsHelper( System.Collections.IList boundList )
		{

            RowsCollection.RowsSparseArray actualRows = this.UnSortedActualRows;

			bool cleanSync;

            // The fast path applies only when the counts are equal. A null slot in the sparse
            // array is skipped rather than treated as a mismatch, so unallocated virtual rows
            // don't force a rebuild.
            if ( actualRows.Count == boundList.Count )
			{
				cleanSync = true;

				for (int i=0; i < actualRows.Count; i++)
				{
                    UltraGridRow row = (UltraGridRow)actualRows[i];

					if (row != null)
					{
						object rowObj1 = RowsCollection.GetObjectForRowComparisionFromRow(row);
                        object rowObj2 = RowsCollection.GetObjectForRowComparision( boundList[i] );

						// Objects are compared by reference, and a null on either side counts as a
						// mismatch. An item whose comparison object is null therefore always
						// forces a full resync.
						if (rowObj1 == null || rowObj2 == null ||
							rowObj1 != rowObj2)
						{
							cleanSync=false;
							break;
						}
					}
				}

				if (cleanSync)
				{
					bool groupByRows = false;

                    // With no sorted columns the visible order must equal the unsorted order. If
                    // the sorted sparse array differs in length or in any slot, the non-group-by
                    // rows are reinitialized even though the list itself is unchanged.
                    if ( this.Band.HasSortedColumns == false )
					{
						SparseArray sparseArray = this.SparseArray;

						if (sparseArray != null && sparseArray.Count == actualRows.Count)
						{
							cleanSync = true;

							for (int i = 0; cleanSync && i < sparseArray.Count; i++)
							{
								cleanSync = sparseArray[i] == actualRows[i];
							}
						}
						else
						{
							cleanSync = false;
						}

						if (!cleanSync)
						{
							this.InitNonGroupByRows();
							// This flag records that rows were reinitialized, so the calc manager
							// notification below is skipped.
							groupByRows = true;
						}
					}

					if (this.fireInitializeRowsOnAllRow)
					{
						RowsCollection.FireInitializeRow(actualRows);
					}

					if (!groupByRows)
					{
						// notify the CalcManager that the rows collections resynced
						this.NotifyCalcManager_RowsCollectionResynced();
					}

					// The list already matched, so no row was created, moved or disposed.
					return false;
				}
			}

			// From here the rows are rebuilt, so any moved-row tracking is no longer valid.
			this.hasMovedRows = false;

			// Reset the cache, as we could be recreating a row that is still cached in the cache. 
			this.ClearMergedCellCache();

			// empty the rows, and create new UltraGridRow's for each of the items
			// in the cached list
			UltraGridRow addRow = null;

            // In virtual mode, rows for unmatched indices are left null and allocated on demand
            // instead of being created eagerly.
            bool reUseRows = this.VirtualModeResolved;

            // if the bound list is empty, or the current rows are empty then rebuild all the rows
            if ( boundList.Count == 0 || actualRows.Count == 0 )
			{
                // An empty bound list disposes every row. An empty row set with a non-empty list
                // is filled from scratch.
                if ( boundList.Count == 0 )
                {
                    RowsCollection.DisposeRows( actualRows );
                    actualRows.Clear();
                }
                else
                {
                    int copyCount = actualRows.Count;
                    actualRows.Clear( );
                    // Expand sizes the array to the list count with null slots, which are filled
                    // below.
                    actualRows.Expand( boundList.Count );

                    // An add-row can only be placed at the last position when exactly one
                    // item was added to the list.
                    int count = boundList.Count;

                    // Example: 5 existing rows and 6 list items means the 6th item is the newly
                    // added row. A template add-row or an add-new row is placed there instead of a
                    // fresh row, and count drops to 5 so the loop below won't overwrite it.
                    if ( copyCount + 1 == count )
                    {
                        if ( this.inAddingTemplateAddRow || this.Band.inAddNew )
                        {
                            UltraGridRow row;

                            if (this.inAddingTemplateAddRow)
                            {
                                // This takes ownership of the template add-row and clears the
                                // template field, so a new template is produced later.
                                row = this.SyncRows_GetTemplateAddRow();
                            }
                            else
                            {
                                row = this.AllocateNewRow();
                            }

                            addRow = row;

                            // set the rows index relative to this rows collection
                            //
                            actualRows[count - 1] = addRow;

                            addRow.InternalCachedListObject = boundList[ count - 1 ];

                            // The add-row slot is already filled, so the loop below stops one item
                            // short.
                            count -= 1;
                        }
                    }

                    // if we can't reuse the rows then we need to create new row objects at each index
                    if ( false == reUseRows )
                    {
                        for (int i=0;i < count ;i ++ )
                        {
                            UltraGridRow row = this.AllocateNewRow();
                            row.InternalCachedListObject = boundList[i];
                            // set the rows index relative to this rows collection
                            //
                            actualRows[i] = row;
                        }
                    }
                }

				// Default values are copied before SyncRowsHelper_AddRowHelper runs, so the
				// add-row already holds its defaults at that point.
				if ( addRow != null )
					this.CopyDefaultValuesToAddRow( addRow );

                if (addRow != null)
                    this.SyncRowsHelper_AddRowHelper(addRow);

                // If grouping by columns is applied, then just reinit the groupby rows.
				//
				if ( this.Band.HasGroupBySortColumns )
				{
					// InitializeRow fires on every row before the group-by rows are rebuilt from
					// them.
					RowsCollection.FireInitializeRow(actualRows);

					this.InitGroupByRows( );

					return true;
				}

				this.InitNonGroupByRows( actualRows );

			}
			else
			{
				// we need to try and reuse some rows here so that 
				// events are fired for existing rows
				//
				// Store off the rows which do not have a matching value in the list.
				// We want to wait to dispose these rows until we are completely done 
				// with the remaining rows.
				//
				bool dirtyGroupByRows = false;
				// The lookup table stays null in virtual mode. AdjustScrollRegionFirstRow receives
				// whichever of the two is in effect.
				System.Collections.Hashtable lookupTable = null;
				// Unmatched rows are held back and disposed only at the end, after siblings and
				// special rows have been updated, because those may still refer to them.
				System.Collections.Generic.List<UltraGridRow> rowsWithNoMatchingValue = new System.Collections.Generic.List<UltraGridRow>();

				// In virtual mode we don't have to touch all the rows. So only re-use list object
				// of the rows that are actually still in the bound list.
				//
				if ( this.VirtualModeResolved && ! this.Band.Layout.UseOptimizedDataResetMode )
				{
					// Get the list of list-objects that are still in the bound list. Then only 
					// re-use the list object of those rows.
					//
					System.Collections.Generic.List<ListObjectHolder> reusableListObjectHolders = new System.Collections.Generic.List<ListObjectHolder>( );

					#region reuse rows list object in virtual mode

					foreach ( UltraGridRow row in actualRows.NonNullItems )
					{
						object listObj = row.InternalCachedListObject;

						object listObjForComparison = RowsCollection.GetObjectForRowComparisionFromRow( row );

						// A linear IndexOf is used for each row, which costs O(rows × list items).
						// This path is taken only in virtual mode without the optimized data reset
						// mode.
						int listIndex = null != listObjForComparison ? boundList.IndexOf( listObjForComparison ) : -1;
						if ( listIndex >= 0 )
						{
							reusableListObjectHolders.Add( new ListObjectHolder( row, listObj, listObjForComparison, listIndex ) );
						}
						else
						{
							rowsWithNoMatchingValue.Add( row );
						}
					}

					// The array is cleared and resized, then only the matched rows are put back at
					// their new list indices. All other slots stay null.
					actualRows.Clear( );
					actualRows.Expand( boundList.Count );

					foreach ( ListObjectHolder holder in reusableListObjectHolders )
					{
						// Sparse array may be smaller than the actual size because of calculated column.
						if ( holder.listIndex < actualRows.Count )
						{
							// When two rows map to the same list index, the last one wins and the
							// row it displaces is queued for disposal.
							UltraGridRow prevRow = (UltraGridRow)actualRows[ holder.listIndex ];

							// If there is already a row in location holder.listIndex and
							// we are setting a new row in it then dispose the previous row.
							if ( null != prevRow )
								rowsWithNoMatchingValue.Add( prevRow );

							actualRows[ holder.listIndex ] = holder.row;
						}
					}

					#endregion // reuse rows list object in virtual mode
				}
				else
				{
					#region reuse rows list object in non-virtual mode

					// create a hashtable for efficient look-ups
					lookupTable = new Hashtable( boundList.Count, 0.9f );

					for( int i = 0; i < boundList.Count; ++i )
					{
						object obj = boundList[ i ];
						object objForComparison = RowsCollection.GetObjectForRowComparision( obj );
						if ( null != objForComparison )
						{
							// ListObjectHolder serves as both key and value, so a probe built from
							// a row's objects with index -1 finds the holder that carries the real
							// list index.
							ListObjectHolder holder = new ListObjectHolder( obj, objForComparison, i );
							lookupTable[holder] = holder;
						}
					}

					// remember we have a lookup table to access now
					dirtyGroupByRows = true;

					// This array holds one slot per list item. Rows that match land at their new
					// list index and all other slots stay null.
					UltraGridRow[] newRows = new UltraGridRow[ boundList.Count ];
					foreach( UltraGridRow row in actualRows.NonNullItems )
					{
						ListObjectHolder holder = null;

						if ( null != row && null != row.InternalCachedListObject )
						{
							object listObj = row.InternalCachedListObject;
							object listObjForComparison = RowsCollection.GetObjectForRowComparisionFromRow( row );
							if ( null != listObjForComparison )
								holder = (ListObjectHolder)lookupTable[ new ListObjectHolder( listObj, listObjForComparison, -1 ) ];
						}

						if ( null == holder )
						{
							// this row can no longer be found in this rows collection
							// but we need to keep it alive until we are done updating
							// the values of it's sibling row's or special row's.
							//
							if ( null != row )
								rowsWithNoMatchingValue.Add( row );
						}
						else
						{
							// At least one existing row was reused, so the group-by rows can be
							// updated incrementally.
							dirtyGroupByRows = false;

							int index = holder.listIndex;

							// handle the case where we have defined a binding with duplicate
							// instances of the underlying data object to point to
                            if ( newRows[ index ] != null && newRows[ index ] != row )
                                rowsWithNoMatchingValue.Add( newRows[ index ] );

                            // The row keeps its object identity, which is what lets row events
                            // fire for existing rows. Its cached list object is refreshed to the
                            // current list instance.
                            newRows[ index ] = row;
							
							row.InternalCachedListObject = holder.listObject;							
						}
					}

					// set the actual rows array
					//
					actualRows.Clear( );
					actualRows.AddRange( newRows );

					#endregion // reuse rows list object in non-virtual mode
				}

				// now make sure the empty positions in the list have rows assigned.
				//
				System.Collections.Generic.List<UltraGridRow> rowsFromUnboundIndices = new System.Collections.Generic.List<UltraGridRow>();
				// In virtual mode, empty slots are filled only while an add-row is pending. The
				// first empty slot then receives the add-row, and the loop stops at the next one.
				if ( ! reUseRows || this.inAddingTemplateAddRow || this.Band.inAddNew )
				{
					for (int i = 0; i < actualRows.Count;i++)
					{
						UltraGridRow row = (UltraGridRow)actualRows[i];

						if ( row == null )
						{
							// Only one add-row is placed. It goes into the first null slot, and
							// later null slots get ordinary rows.
							if ( null == addRow && ( this.inAddingTemplateAddRow || this.Band.inAddNew ) )
							{
								if (this.inAddingTemplateAddRow)
									addRow = this.SyncRows_GetTemplateAddRow();
								else
									addRow = this.AllocateNewRow();

								row = addRow;
							}
							else
							{
								// In virtual mode the remaining rows are allocated on demand.
								//
								if ( reUseRows )
									break;

								row = this.AllocateNewRow();
							}

							// set the row and its list object at this index
							//
							actualRows[i] = row;
							// Each row filled here is collected, so InitializeRow fires only on
							// these new rows unless fireInitializeRowsOnAllRow is set.
							row.InternalCachedListObject = boundList[i];
							rowsFromUnboundIndices.Add(row);
						}
					}
				}

				// The removed-rows version is bumped only when at least one row actually left the
				// collection.
				if ( null != rowsWithNoMatchingValue && rowsWithNoMatchingValue.Count > 0 )
					this.BumpRemovedRowsVersion( );

				if ( addRow != null )
					this.CopyDefaultValuesToAddRow( addRow );

				if ( addRow != null )
					this.SyncRowsHelper_AddRowHelper( addRow );

				if (this.Band.HasGroupBySortColumns)
				{
					if (this.fireInitializeRowsOnAllRow)
					{
						RowsCollection.FireInitializeRow(actualRows);
					}
					else
					{
						RowsCollection.FireInitializeRow(rowsFromUnboundIndices);
					}

					// In virtual mode, or when the band's group-by hierarchy version has moved on,
					// the group-by rows are rebuilt completely instead of being patched.
					bool groupByHierarchyChanged = reUseRows ||
						this.verifiedGroupByHierarchyBandsVersion != this.band.GroupByHierarchyVersion;

					if ( groupByHierarchyChanged || dirtyGroupByRows )
					{
						this.InitGroupByRows();
					}
					else
					{
						// Removals are applied before additions, so the incremental group-by
						// update never has a stale row and its replacement side by side.
						foreach (UltraGridRow row in rowsWithNoMatchingValue)
							this.SyncRows_Remove(row, true);

						foreach (UltraGridRow row in rowsFromUnboundIndices)
							this.SyncRows_Add(row);

						this.NotifyCalcManager_RowsCollectionResynced();
					}
				}
				else
				{
					// if we need to init the rows we are using - use all the rows
					// when the fireInitializeRowsOnAllRow flag is set
					//
					this.InitNonGroupByRows(this.fireInitializeRowsOnAllRow ? actualRows : rowsFromUnboundIndices);
				}

				// Also make sure that if the scroll positions has moved, reflect that in the collections.
				//
				this.AdjustScrollRegionFirstRow( lookupTable );

				// Disposal comes last, after scroll regions were adjusted away from the rows being
				// removed.
				if ( null != rowsWithNoMatchingValue )
					// dispose all the rows that we didn't use anymore.
					// 
					RowsCollection.DisposeRows(rowsWithNoMatchingValue);
            }

            return true;
		}

		/// <summary>
		/// Resynchronizes this collection with the resolved data list. Re-entrance is blocked by
		/// inSyncRows, and the body runs under the row array's SyncRoot lock.
		/// </summary>
		internal void SyncRows()
		{   
			if ( this.inSyncRows )
				return;

			if ( this.dontSyncRows )
                return;

			UltraGridLayout layout = this.Layout;

			UltraGridBase grid = layout == null ? null : layout.Grid;

			// If the grid is initializing, then don't sync.
			//
			if (null != grid && grid.Initializing)
				return;

            if ( null != layout )
                layout.EnsureDataSourceAttached();

			if ( null != this.parentRow &&
				!this.parentRow.IsDataRow )
                return;

			// Monitor.Enter with lockTaken ensures Exit runs only if the lock was really acquired.
			object syncRoot = this.UnSortedActualRows.SyncRoot;
			bool lockTaken = false;

			try
			{
				Monitor.Enter( syncRoot, ref lockTaken );

				this.BumpVerifyVersion( );
				// Rows are marked clean before syncing, so reads triggered during the sync don't
				// call SyncRows again.
				this.rowsDirty = false;

				this.inSyncRows = true;
				try
				{
					if (this.parentRow == null)
						layout.InternalInitializeUltraGridUIElementRect(true, true);

					// Only a rows collection that belongs to the layout's rows is synchronized.
					if ( null == this.band || null == layout ||
						( null == this.parentRow && layout.Rows != this ) )
						return;

					// Only the top-level collection syncs itself. Other collections return after
					// the version bump above.
					if ( ! this.IsTopLevel )
						return;

					// Without a data source, rows are cleared at run time. At design time there
					// are always exactly two placeholder rows, and they are re-created only when
					// the count is not already two.
					if ( ! this.band.Layout.ShouldDisplayDataFromDataSource )
					{
						if (null != grid &&
							( this.Layout.SortedBands.Count > 1 || this.Band.Columns.Count > 0) )
						{
							if ( grid.DesignMode == false )
							{
								this.SparseArray.Clear();
								this.UnSortedActualRows.Clear();
							}
							else if ( 2 != this.GetAllNonGroupByRows().Length )
							{
								// In design mode, always display two rows.
								this.SparseArray.Clear();
								this.UnSortedActualRows.Clear();
								this.UnSortedActualRows.Add( this.AllocateNewRow() );
								this.UnSortedActualRows.Add( this.AllocateNewRow() );
								this.Band.BumpGroupByHierarchyVersion();
							}
						}

						return;
					}

					IList dataList = null;

					try
					{
						if (this.parentRow != null)
						{
							// The parent's verified version is lowered so the parent re-verifies
							// after this child collection changes.
							this.parentRow.InternalDecrementVerifiedVersion();
						}
						
						# region Data Checking

						this.DirtyDataList( );

						// if we have bindingList - reset it from element
						if (this.BindingList != null)
							this.BindToList();

						dataList = this.ResolvedDataList;

						#endregion Data Checking
					}
					catch (Exception)
					{
						// A data list that can't be resolved is treated as no data.
					}

					// A null or unresolvable list clears only the sorted array, and the unsorted
					// rows are left as they are.
					if (null == dataList)
					{
						this.SparseArray.Clear();
						return;
					}

					SparseArray unsortedActualRows = this.UnSortedActualRows;

					if (unsortedActualRows.Count == 0)
						this.sortVersion--;

					UltraGridRow selectedRow = layout.ActiveRow;

					// Remember the position of the active row's parent.
					//
					UltraGridRow oldSelRowParent = null;
					int oldSelRowParentRowIndex = -1;
					RowsCollection oldSelRowParentRowCollection = null;
					// The active row's group-by parent is recorded by index before the sync,
					// because the group-by row objects may be replaced during the sync.
					if ( null == this.Band.ParentBand )
					{
						oldSelRowParent = null == selectedRow ? null : selectedRow.ParentRow;
						oldSelRowParentRowIndex = null == oldSelRowParent ? -1 : oldSelRowParent.Index;
						oldSelRowParentRowCollection = null == oldSelRowParent ? null : oldSelRowParent.ParentCollection;
					}

					bool anyUpdates = this.SyncRowsHelper( dataList );

					// Sync the temp active row with the binding manager's current position.
					//
					if ( grid is UltraGrid &&
						null == this.Band.ParentBand &&
                        ((UltraGrid)grid).SyncWithCurrencyManager &&
						false == layout.IsPrintLayout &&
						false == layout.IsExportLayout )
					{
						UltraGrid ultraGrid = grid as UltraGrid;

						// The temp active row is realigned only when the current active row is
						// missing, invalid, or a data row of this collection. An active row
						// elsewhere is left alone.
						if ( ultraGrid.ActiveRowInternal == null || ultraGrid.ActiveRowInternal.IsStillValid == false ||
							ultraGrid.ActiveRowInternal.ParentCollection == this &&
							ultraGrid.ActiveRowInternal.IsDataRow)
						{
							System.Windows.Forms.BindingManagerBase mgr = this.Band.BindingManager;
							int position = null != mgr ? mgr.Position : -1;
							// A negative currency-manager position, such as the -1 of an empty
							// list, is clamped to 0.
							if ( position < 0 )
								position = 0;

							ultraGrid.TempActiveRow = null;

							bool tempActiveRowSet = false;

							if ( null != oldSelRowParent && null != oldSelRowParentRowCollection &&
								oldSelRowParent is UltraGridGroupByRow && 
								oldSelRowParentRowIndex >= 0 && oldSelRowParentRowIndex < oldSelRowParentRowCollection.Count)
							{
								UltraGridGroupByRow groupByRow = oldSelRowParentRowCollection[ oldSelRowParentRowIndex ] as UltraGridGroupByRow;

								UltraGridRow curRow = position >= 0 && position < unsortedActualRows.Count ? (UltraGridRow)unsortedActualRows[ position ] : null;

								// If the current row is not under the same group-by row, or that
								// group-by row is collapsed, the group-by row itself becomes the
								// temp active row.
								if ( null == curRow || null == curRow.ParentCollection ||
									groupByRow != curRow.ParentCollection.ParentRow ||
									false == groupByRow.Expanded )
								{
									ultraGrid.SetTempActiveRow( groupByRow, false );
									tempActiveRowSet = true;
								}
							}													

							// No temp active row is set when the position lies beyond the row
							// count, for example when the list is empty.
							if ( ! tempActiveRowSet && position < unsortedActualRows.Count )
								ultraGrid.SetTempActiveRow( (UltraGridRow)unsortedActualRows[ position ], false );
						}
					}

					if ( anyUpdates )
					{
						if ( null != layout &&
							this.IsPotentiallyVisibleOnScreen )
							layout.DirtyGridElement( true );

						// Selected rows that no longer belong to this collection are unselected
						// after any change.
						this.UnSelectRowsNotInCollection();
					}
				}
				finally
				{
					this.inSyncRows = false;
                
					// Set this flag to false whether or not exception is thrown so we don't get
					// into a bad state.
					//
					this.fireInitializeRowsOnAllRow = false;
				}
			}
			finally
			{
				if ( lockTaken )
					Monitor.Exit( syncRoot );
			}

			// Fire the ListChanged event to the Grid.Datasource if Grid.DS is a DDB or Combo.
			if ( this.Layout != null && this.Layout.Grid is UltraDropDownBase)
			{
				UltraDropDownBase dropdownbase = (UltraDropDownBase)this.Layout.Grid;

				dropdownbase.FireListChanged();

				UltraCombo combo = dropdownbase as UltraCombo;
				
				if (combo != null)
				{
					// Sync selected row and binding manager position after binding list change.
					combo.SyncSelectedRowWithCurrencyManager(true);
				}
			}
		}
		#endregion SyncRows        

		#region ScrollCount
        
		// below 2 functions are based on the ScrollIndex of the items, not the
		// visibleIndex
        //
        internal UltraGridRow FindFirstNonCompressedCard()
        {
            for( int i = 0; i < this.Count; i++ )
            {
                if ( this[i].IsCardCompressed == false )
                    return this[i];
            }

            return null;
        }

        /// <summary>
        /// Counts card "pages" and returns the scroll range as the page count minus one.
        /// scrollBarValue receives the page that holds firstVisibleCardIndex. Example: 3 cards 100
        /// high, spacing 10, height 250 give pages [0,1],[2], returning 1.
        /// </summary>
        internal int CalculateCardAreaScrollRange( int heightAvailableForCards, int firstVisibleCardIndex, out int scrollBarValue )
        {
            scrollBarValue = 0;

            int cardViewSpacing   = this.Band.CardSpacingVertical;
            int currentHeight     = heightAvailableForCards;
            int scrollableCards   = 0;
            
            int i;
            UltraGridRow row;

            for( i = 0; i < this.VisibleRowCount; i++ )
            {
                row = this.GetRowAtVisibleIndex( i );

                if( row == null || row.HiddenInternal ) 
                    continue;

                int rowHeight = row.CardHeight;

                // start a new page if it wouldn't fit
                if( currentHeight < rowHeight )
                {
                    // The overflowing card starts a new page, and the height it uses is charged to
                    // that page.
                    currentHeight = (heightAvailableForCards - rowHeight - cardViewSpacing);

                    // count it as a scrollable row
                    scrollableCards++;
                }
                else // subtract the height and the spacing from the remaining height
                {
                    currentHeight = currentHeight - (rowHeight + cardViewSpacing);

                    if ( 0 == scrollableCards )
						scrollableCards = 1;
                }
   
                if( 0 == scrollBarValue )
                {
                    if( firstVisibleCardIndex <= i ) // equal sign being hit the last time
                    {
                        // The value is set once at the first index at or after
                        // firstVisibleCardIndex. A hidden card at that index moves it to the next
                        // counted card.
                        scrollBarValue = scrollableCards - 1;
                    }
                }
            }
            
			// A value of 0 here means either that the first page was reached or that no index
			// matched. Both resolve to the full page count.
			if ( 0 == scrollBarValue )
				scrollBarValue = scrollableCards;

			return scrollableCards-1;
        }

		/// <summary>
		/// Returns true with a reduced height when the cards need less than a one-row card area.
		/// This applies only to variable-height cards, or when every card is compressed.
		/// </summary>
		private bool ForceSingleColumnCompressedAndVariableCardView( out int height )
		{
			height = 0;

            int topLevelHeight = this.Band.CalculateRequiredCardAreaHeight( 1 );
            CardStyle cardStyle = this.Band.CardSettings.StyleResolved;
            if ( ( CardStyle.Compressed == cardStyle || CardStyle.VariableHeight == cardStyle )
					// Only in variable height view or when all cards are compressed.
					// 
					&& ( CardStyle.VariableHeight == cardStyle || null == this.FindFirstNonCompressedCard( ) ) )
			{
				int cardSpacing = this.Band.CardSpacingVertical;
				int totalHeight = 0;

				int borderHeight = this.Layout.GetBorderThickness( this.Band.BorderStyleCardAreaResolved );
				// Fixed overhead is the horizontal scrollbar plus margins and borders on both the
				// top and the bottom.
				totalHeight += this.CardAreaHorizontalScrollbarHeightResolved + 2 * (this.Band.CardAreaMarginsResolved + borderHeight);
				
				int initialHeight = totalHeight;
                int maxRowHeight = 0;

				for ( int i = 0; i < this.VisibleRowCount; i++ )
				{
					UltraGridRow curRow = this.GetRowAtVisibleIndex( i );
					if ( null != curRow ) 
					{
                        int height2 = curRow.CardHeight;

                        totalHeight += height2;

                        if ( 0 != i )
							totalHeight += cardSpacing;

                        if ( CardStyle.VariableHeight == cardStyle )
                        {
                            // Find the largest row.
                            //
                            if ( height2 > maxRowHeight )
                                maxRowHeight = height2;
                        }
                        else if ( totalHeight >= topLevelHeight )
                            break;
					}
				}

                // Variable-height cards need only the tallest card plus the overhead, not the
                // stacked total.
                if ( CardStyle.VariableHeight == cardStyle && maxRowHeight + initialHeight < topLevelHeight )
                {
                    height = maxRowHeight + initialHeight;
                    return true;
                }
				
				if ( totalHeight < topLevelHeight )
				{
					height = totalHeight;
                    return true;
				}
			}

            return false;
		}

        internal int GetTotalActualRowsInCardArea(int totalCardAreaHeight)
        {
            int resultRows = this.Band.GetTotalRowsInCardArea(totalCardAreaHeight);
            // Example: 4 rows fit but only 2 are visible gives 2. With 0 visible rows the result
            // is still at least 1, as long as the band allows one.
            int result = System.Math.Min(resultRows, System.Math.Max(1, this.VisibleRowCount));

            return result;
        }


		#endregion // ScrollCount

		#region ValidateCard

		internal bool ValidateCard( UltraGridRow row )
		{
			// A card is valid only if it belongs to this collection and still has an index in it.
			return this == row.ParentCollection && this.GetRowIndex( row, true ) >= 0;
		}

		#endregion // ValidateCard

		#region VerifyGroupByVersion

		internal void VerifyGroupByVersionHelper()	
		{
			if ( this.rowsDirty )
				this.SyncRows( );

			this.VerifyGroupByVersion( );
		}

		#endregion // VerifyGroupByVersion
		
		#region SortedRows, GroupByRows

		internal UltraGridRow GetFirstVisibleRow()
		{
			return this.GetFirstVisibleRow( true );
		}
        
        internal UltraGridRow GetFirstVisibleRow( IncludeRowTypes includeRowTypes )
		{
			return this.GetFirstVisibleRow( includeRowTypes == IncludeRowTypes.SpecialRows );
		}

		internal UltraGridRow GetFirstVisibleRow( bool includeSpecialRows )
		{
			return this.GetRowAtVisibleIndex( 0, includeSpecialRows );
		}

		internal UltraGridRow GetLastVisibleRow()
		{
			return this.GetLastVisibleRow( true );
		}

		internal UltraGridRow GetLastVisibleRow( IncludeRowTypes includeRowTypes )
		{
			return this.GetLastVisibleRow( includeRowTypes == IncludeRowTypes.SpecialRows );
		}

		internal UltraGridRow GetLastVisibleRow( bool includeSpecialRows )
		{
			int visibleCount = this.GetVisibleRowCount( includeSpecialRows );

			if ( visibleCount <= 0 )
				return null;

			return this.GetRowAtVisibleIndex( visibleCount - 1, includeSpecialRows );
		}

		#endregion // SortedRows, GroupByRows
		
		#region UnSortedRows

		internal UltraGridRow GetRowWithListIndexHelper( int listIndex, bool dontSyncRows )
		{
			return this.GetRowWithListIndexHelper( listIndex, dontSyncRows, true );
		}

		/// <summary>
		/// The recursion guard matters because SyncRows itself reaches this path. Out-of-range
		/// indices return null, and create decides whether an unallocated slot gets a row.
		/// </summary>
		internal UltraGridRow GetRowWithListIndexHelper( int listIndex, bool dontSyncRows, bool create )
		{
			// If dontSyncRows is true then skip the sync-verify logic to avoid an infinite recursion.
			// 
			if ( ! dontSyncRows )
			{
				if ( this.rowsDirty )
					this.SyncRows( );

				this.VerifyGroupByVersion( );
			}

			if ( listIndex < 0 || listIndex >= this.UnSortedActualRows.Count )
                return null;

			return this.UnSortedActualRows.GetItem( listIndex, create );
		}

		internal int GetRowListIndex( UltraGridRow row )
		{
			return this.UnSortedActualRows.IndexOf( row );
		}

		#endregion // UnSortedRows

		#region GetScrollIndex/GetVisibleIndex
		
		/// <summary>
		/// The scroll order is the top special rows, then the data rows, then the bottom special
		/// rows. Example: with 2 top special rows, data row 0 has scroll index 2.
		/// </summary>
		internal int GetScrollIndex( UltraGridRow row )
		{
			int retVal = this.SparseArray.ScrollIndexOf( row );
			if ( retVal >= 0 )
			{
				retVal += this.GetSpecialRowsScrollCount( true );
			}
			else
			{
				retVal = this.GetSpecialRowScrollIndex( row, true );
				if ( retVal < 0 )
				{
					retVal = this.GetSpecialRowScrollIndex( row, false );
					if ( retVal >= 0 )
						retVal += this.GetSpecialRowsScrollCount( true )
							+ this.SparseArray.ScrollCount;
				}
			}

			return retVal;
		}

		internal int GetVisibleIndex( UltraGridRow row )
		{
			return this.GetVisibleIndex( row, true );
		}

		internal int GetVisibleIndex( UltraGridRow row, bool includeSpecialRows )
		{
			int retVal = this.SparseArray.VisibleIndexOf( row );
			if ( includeSpecialRows )
			{
				if ( retVal >= 0 )
				{
					retVal += this.GetSpecialRowsVisibleCount( true );
				}
				else
				{
					retVal = this.GetSpecialRowVisibleIndex( row, true );
					if ( retVal < 0 )
					{
						retVal = this.GetSpecialRowVisibleIndex( row, false );
						if ( retVal >= 0 )
							retVal += this.GetSpecialRowsVisibleCount( true )
								+ this.SparseArray.VisibleCount;
					}
				}
			}

			return retVal;
		}
		
		#endregion // GetScrollIndex/GetVisibleIndex

		#region NotifyRowScrollCountChanged
		
		internal void NotifyRowScrollCountChanged( UltraGridRow row )
		{
			if (null != this.Layout &&
				this.Layout.IsCachingChildBandsInfo)
				this.Layout.ResetCachedScrollCounts(row);

			this.MergedCell_RowStateChanged( row, MergedCell.State.Expanded );

			this.SparseArray.NotifyItemScrollCountChanged( row );
		}

		#endregion // NotifyRowScrollCountChanged

		#region DirtyParentRowScrollCount

		internal void DirtyParentRowScrollCount( )
		{
			this.DirtyParentRowScrollCount( true );
		}

		internal void DirtyParentRowScrollCount( bool dirtyFixedRowsCollection )
		{
            UltraGridBand band = this.Band;
			UltraGridLayout layout = band.Layout;

			if ( dirtyFixedRowsCollection && this.HasFixedRowsBeenAllocated )
				this.FixedRows.BumpFixedRowsCollectionVersion( );

            // Dirty the cached width of the row selectors in case rows get added or removed.
            //
            band.DirtyCachedRowSelectorNumberWidth();

			UltraGridRow parentRow = this.ParentRow;

			if ( null != parentRow )
			{
				if ( parentRow.Expanded )
				{
					parentRow.NotifyScrollCountChanged( );
				}
				else
				{
                    // If the ParentRow is not currently expanded, still dirty the grid element if needed.
                    // 
                    if ( parentRow.IsPotentiallyVisibleOnScreen && null != layout )
                    {
                        UltraGridBase grid = layout.Grid;

                        if ( null != grid && ! grid.Drawing )
                            layout.DirtyGridElement( );
                    }
				}
				return;
			}

			if ( null != layout )
			{
				layout.BumpGrandVerifyVersion( );

				layout.DirtyGridElement( true );

				UltraDropDownBase dropDown = layout.Grid as UltraDropDownBase;

				// Recalculate the drop down size.
				//
				if ( null != dropDown && ! this.inEnsureFiltersEvaluated && ! this.inEnsureSortOrder )
				{
                    bool alreadyProcessingTextChanged = false;
                    UltraCombo combo = dropDown as UltraCombo;
                    if ( null != combo )
                        alreadyProcessingTextChanged = null != combo.AutoCompleteInfo && combo.AutoCompleteInfo.IsProcessingTextChanged;

					// Don't recalculate the drop down size if the editor is still processing 
					// the text changed event.
					// 
					if ( dropDown.IsUpdating || alreadyProcessingTextChanged )
						dropDown.dropDownSizeNeedsRecalculating = true;
					else
						dropDown.ReCalculateDropDownSize( true );					
				}
			}
		}

		#endregion // DirtyParentRowScrollCount

		#region InvalidateRowCollection
		/// <summary>
        /// Invalidates the RowsCollection and all child collections
        /// </summary> 
        internal void InvalidateRowCollection( bool dirtyGridElem )
        {
            if (this.IsPotentiallyVisibleOnScreen == false)
                return;

            UltraGridLayout layout = this.Layout;

            if ( null != layout )
                layout.DirtyGridElement( );
        }
		
		#endregion // InvalidateRowCollection

		#region CardView

		internal UltraGridRow GetRowAtScrollIndex( int scrollIndex )
		{
			return this.GetRowAtScrollIndex( scrollIndex, true);   
		}

		/// <summary>
		/// Returns the UltraGridRow located at the specified scroll index.
		/// </summary>        
		private UltraGridRow GetRowAtScrollIndex( int scrollIndex, bool allocate )
		{
            // In card view only scroll index 0 maps to a row: the first visible row, or the first
            // row if none is visible. All other indices return null.
            if (this.IsCardRows)
			{
                UltraGridRow cardRow = null;

                if ( scrollIndex == 0 )
                {
                    cardRow = this.GetFirstVisibleRow( );

                    if ( cardRow == null && this.Count > 0 )
                        cardRow = this[0];
                }

                return cardRow;
			}

			if ( scrollIndex < 0 )
				return null;

			UltraGridRow item = this.GetSpecialRowAtScrollIndex( scrollIndex, true );
			if ( null == item )
			{    
				scrollIndex -= this.GetSpecialRowsScrollCount( true );
				item = this.SparseArray.GetItemAtScrollIndex( scrollIndex, allocate );

				if ( null == item )
				{
				    // Indices past the data rows are rebased to find the bottom special rows.
				    scrollIndex -= this.SparseArray.ScrollCount;
				    item = this.GetSpecialRowAtScrollIndex( scrollIndex, false );
				}
			}		

			return item;
		}

		#endregion // CardView

        #region GetCardAreaElement
        private CardAreaUIElement GetCardAreaElement(RowScrollRegion rsr, ColScrollRegion csr, bool scrollIntoView, bool exitEditMode)
        {
            return this.GetCardAreaElement(rsr, csr, scrollIntoView, null, exitEditMode);
        }
        private CardAreaUIElement GetCardAreaElement(RowScrollRegion rsr, ColScrollRegion csr, bool scrollIntoView, UltraGridRow row, bool exitEditMode)
        {
            return this.GetCardAreaElement(rsr, csr, scrollIntoView, row, exitEditMode, true);
        }

        private CardAreaUIElement GetCardAreaElement(RowScrollRegion rsr, ColScrollRegion csr, bool verifyElements)
        {
            return this.GetCardAreaElement(rsr, csr, false, null, false, verifyElements);
        }

        /// <summary>
        /// Helper For GetCardAreaElement Methods 
        /// </summary>
        private CardAreaUIElement GetCardAreaElement(RowScrollRegion rsr, ColScrollRegion csr, bool scrollIntoView, UltraGridRow row, bool exitEditMode, bool verifyElements)
        {
            UltraGrid grid = this.Layout.Grid as UltraGrid;
            if (grid == null)
                return null; 

            if (rsr == null)
                rsr = grid.ActiveRowScrollRegion;

            if (csr == null)
                csr = grid.ActiveColScrollRegion;

            UIElement uiElement = this.Layout.UIElementInternal;
            if (uiElement == null)
                return null;

            if (verifyElements)
                uiElement.VerifyChildElements(true);

            // The intersection element is keyed by both scroll regions. A null result means this
            // pair isn't laid out.
            RowColRegionIntersectionUIElement rcrie =
                uiElement.GetDescendant(typeof(RowColRegionIntersectionUIElement), new object[] { rsr, csr }) as RowColRegionIntersectionUIElement;

            if (rcrie == null)
                return null;

            if (scrollIntoView)
            {
                if (row != null)
                    rsr.EnsureRowIsFullyInView(row, exitEditMode, false);
                else
                    rsr.EnsureRowIsFullyInView(this.FirstVisibleCard, exitEditMode);
                rcrie.VerifyChildElements(true);
            }

            CardAreaUIElement caui = rcrie.GetDescendant(typeof(CardAreaUIElement), new object[] { this }) as CardAreaUIElement;

            // If the card area is still missing after scrolling, the data area is dirtied and
            // verified once more, and a second lookup is made.
            if (caui == null && scrollIntoView)
            {
                rcrie.GetAncestor(typeof(DataAreaUIElement)).DirtyChildElements();
                rcrie.VerifyChildElements(true);
                caui = rcrie.GetDescendant(typeof(CardAreaUIElement), new object[] { this }) as CardAreaUIElement;
            }

            return caui;
        }
        #endregion // GetCardAreaElement

        #region SyncRows_AddTemplateAddRowToDataList

        /// <summary>
        /// Fires the InitializeTemplateAddRow event for the template add-row.
        /// </summary> 
        internal void FireInitializeTemplateAddRow( )
        {
			UltraGrid grid;
			grid = this.Layout != null ? ( this.Layout.Grid as UltraGrid ) : null;

			if ( null != grid )
			{
				UltraGridRow templateAddRow;

				templateAddRow = this.templateAddRow;

				if ( null != templateAddRow )
				{
					InitializeTemplateAddRowEventArgs initTAR =
						new InitializeTemplateAddRowEventArgs( templateAddRow );

                    grid.FireEvent( GridEventIds.InitializeTemplateAddRow, initTAR );
				}
			}
        }

		internal object GetTemplateAddRowValue( UltraGridColumn column ) 
		{
			object val = null;

			// A stored null counts as "no value" and falls back to the column's DefaultCellValue.
			if ( this.AddRowDefaultCellValues.ContainsKey( column ) )
				val = this.AddRowDefaultCellValues[ column ];

			// If there is no value on the add row, then return
			// the DefaultCellValue of the column.
			//
			if ( null == val ) 
				return column.DefaultCellValue;
        
			return val;
		}

		internal void SetTemplateAddRowValue( UltraGridColumn column, object val ) 
		{
			this.AddRowDefaultCellValues[ column ] = val;		
		}

		/// <summary>
		/// Called when the visible state of the add row changes. 
		/// </summary>		
		private void OnTemplateAddRowVisibleStateChanged( )
		{
			this.OnTemplateAddRowVisibleStateChanged( this.currentAddRow );
		}

		/// <summary>
		/// Called when the visible state of the add row changes. 
		/// </summary>
		private void OnTemplateAddRowVisibleStateChanged( UltraGridRow currentAddRowParam )
		{
			// The visibility of the add row affects the cached special rows, so dirty the cache.
			//
			this.verifiedSpecialRowsCacheVersion--;

			if ( null != this.Layout )
			{
				this.DirtyParentRowScrollCount( );

				RowScrollRegion rsr = this.Layout.ActiveRowScrollRegion;

                if ( null != rsr && null != currentAddRowParam )
                {
					if (TemplateAddRowLocation.Top == this.TemplateRowLocationResolved && 
						currentAddRowParam == rsr.FirstRow)
					{
						UltraGridRow previousRow = currentAddRowParam.GetPrevVisibleRow( );
						// When the template add-row sits at the top just before the first row in
						// the scroll region, the region is scrolled up so the template stays
						// visible.
						if ( previousRow == this.templateAddRow )
						{
							rsr.SetFirstRow( previousRow );

							// Also dirty the row displays.
							//
							rsr.SetDestroyVisibleRows( true );
							// Regeneration is skipped during SyncRows, because SyncRows rebuilds
							// the rows itself.
							if ( ! this.InSyncRows )
							{
								rsr.RegenerateVisibleRows( );
								rsr.ScrollRowIntoView( currentAddRowParam, false, true );
							}
						}
					}
                    else if ( AllowAddNew.FixedAddRowOnTop == this.Band.AllowAddNewResolved ||
						AllowAddNew.FixedAddRowOnBottom == this.Band.AllowAddNewResolved )
                    {
						if ( null == this.currentAddRow )
                            rsr.ScrollRowIntoView( currentAddRowParam, false, true );
                    }
                }

				this.Layout.DirtyGridElement( );
            }
		}

		/// <summary>
		/// Is called when user changes a field value on the add row.
		/// </summary>
		/// <param name="cell"></param>
		internal void OnUserModifiedCellValue( UltraGridCell cell )
		{
			if ( null != cell && cell.Row == this.currentAddRow )
				this.CurrentAddRowModifiedByUser = true;

			this.MergedCell_CellStateChanged( cell, MergedCell.State.Value );
		}

		#endregion // SyncRows_AddTemplateAddRowToDataList

		#region TemplateAddRow

		internal UltraGridRow SyncRows_GetTemplateAddRow( )
		{
			UltraGridRow row = this.TemplateAddRow;

			this.templateAddRow = null;

            this.CurrentAddRow = row;
			
			return row;
		}

		// Copies the default values of the columns to the add row. When the add row belongs
		// to a group-by row, the grouping values are used for the grouped columns.
		//
		internal void CopyDefaultValuesToAddRow( UltraGridRow addRow ) 
		{
			foreach ( UltraGridColumn column in addRow.Band.Columns )
			{
				if ( ! column.IsChaptered )
				{
					object val = this.GetTemplateAddRowValue(	column );

					// Walks up the chain of group-by ancestors. The nearest group-by row on this
					// column supplies the value, so a new row lands in its own group.
					for (UltraGridGroupByRow gbr = this.parentRow as UltraGridGroupByRow; null != gbr; gbr = gbr.ParentRow as UltraGridGroupByRow)
					{
						if (gbr.Column == column)
						{
							val = gbr.Value;
							break;
						}
					}					
					
					// Null values are skipped, so such cells keep whatever value the row already
					// has.
					if ( null != val )
						addRow.SetCellValue( column, val );
				}
			}
		}

		internal bool AddTemplateAddRowToDataListHelper( bool activateFirstCellInNewRow, 
			out UltraGridRow addedRow )
		{
			addedRow = null;

			if ( null == this.Layout || !( this.Layout.Grid is UltraGrid ) )
			{
                System.Diagnostics.Debug.Assert(false);
				return false;
			}

			UltraGridLayout layout = this.Layout;
			UltraGrid grid = (UltraGrid)layout.Grid;

			// Position to the parent row first.
			// 
			if ( null != this.ParentRow )
			{
				// The data source position change caused by positioning to the parent is ignored,
				// so the grid doesn't react to its own move.
				bool oldIgnoreDataSourePositionChange = layout.IgnoreDataSourePositionChange;
				layout.IgnoreDataSourePositionChange = true;
				try
				{
					this.ParentRow.InternalPositionToRow();
				}
				finally
				{
					layout.IgnoreDataSourePositionChange = oldIgnoreDataSourePositionChange;
				}

				System.Windows.Forms.BindingManagerBase mgr = null != this.Band ? this.Band.BindingManager : null;

				// If syncing with the currency manager and the parent chain isn't current, the new
				// row would attach to a different parent, so no row is added.
				if ( null != mgr && ! this.ParentRow.AreAllAncestorsCurrentRows && grid.SyncWithCurrencyManager )
					return false;
			}

			// This flag makes SyncRowsHelper use the template add-row for the new list item
			// instead of allocating a row.
			this.inAddingTemplateAddRow = true;
            try
            {
                UltraGridRow templateAddRow = this.TemplateAddRow;

                this.Band.AddNewHelper(this);

                // The template add row is replaced once it has been added to the data list,
                // so check whether it's changed.
                if (templateAddRow == this.templateAddRow)
                    return false;

                addedRow = this.CurrentAddRow;

                // Activate the first enabled cell in the newly added add-row after the template
                // add-row has been added into the data source.
                //
                if (null != addedRow && activateFirstCellInNewRow && null == this.Layout.ActiveCell && this.Layout.ActiveRow == addedRow)
                    addedRow.EnterFirstCellInEditMode();
            }
            finally
            {
                this.inAddingTemplateAddRow = false;
            }

            return true;
		}

		/// <summary>
		/// Adds the template add-row to the data list the grid is bound to.
		/// </summary>
		/// <param name="activateFirstCellInNewRow"></param>
		/// <returns></returns>
		internal bool AddTemplateAddRowToDataList( bool activateFirstCellInNewRow ) 
		{
			UltraGridRow temp;

			try
			{
				return this.AddTemplateAddRowToDataListHelper( activateFirstCellInNewRow, out temp );
			}
            catch (Exception e)
            {
				// Give the grid a chance to handle the data error.
				//
				UltraGrid grid = null != this.Layout ? this.Layout.Grid as UltraGrid : null;
				if ( null != grid )
				{
					DataErrorInfo dataError = new DataErrorInfo( 
						e, null, null, null, DataErrorSource.RowAdd, 
						Shared.SR.GetString( "DataErrorRowAddMessage", e.Message ) );
					
					grid.InternalHandleDataError( dataError );
				}

				return false;
			}
		}

		#endregion // TemplateAddRow
	}
}
