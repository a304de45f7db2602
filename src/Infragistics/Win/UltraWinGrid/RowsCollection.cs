#region Using directives

using System;

using System.Data;

using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinDataSource;

using Infragistics.Win.CalcEngine;

#endregion // Using directives


namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A collection of row objects within a band.
	/// </summary>
	public partial class RowsCollection : SubObjectsCollectionBase, IComparer, IEnumerable<UltraGridRow>
	{
        #region Private Methods

        private void BindToList( IBindingList list )
		{
			if ( null == this.band || !this.Band.HookIntoList )
				return;

            // Only the top-level collection is hooked into the list.  Since this
            // may be called for a band too, we should check that this is the collection
            // for the band before continuing
            if (!this.IsTopLevel)
                return;

			// Binding is switched off even though a null list still goes on to unhook the old list
			// below.
			if ( list == null )
			{
				// If the list is null e.g for a Conditional band then make sure we
				// don't get into a binding issue by setting hookIntoList to false
				// So if a list becomes available AFTER the bind we won't bind and go 
				// out of sync
				band.HookIntoList = false;
			}

			// Rebinding to the same list returns early so that the ListChanged handler is never
			// attached twice.
			if ( list == this.oldBoundList )
				return;

			if ( null != this.Layout && this.Layout.ExtractDataStructureOnly )
				return;

			// Unhook ListChanged handler from the old list.
			//
			if ( null != this.oldBoundList )
			{
				// The old list is unhooked before the new one is hooked, so that at most one list
				// raises events into this collection.
				this.oldBoundList.ListChanged -= this.ListChangedHandler;
			}
			this.oldBoundList = null;

			if ( null != list )
			{

				// Hook the new list to receive ListChanged notifications.
				//
				list.ListChanged += this.ListChangedHandler;
				this.oldBoundList = list;
			}
		}
        #endregion // Private Methods

        #region Internal Methods

        internal bool HasAnyVisibleRows()
        {
            return this.VisibleRowCount > 0;
        }

        internal UltraGridRow AllocateNewRow()
        {
            return new UltraGridRow(this.Band, this);
        }

        internal UltraGridRow AllocateNewRow(int listIndex)
        {
            UltraGridRow row = this.AllocateNewRow();

            IList data_List = this.Data_List;

            if (null != data_List && listIndex >= 0 && listIndex < data_List.Count)
                row.InternalCachedListObject = data_List[listIndex];

            return row;
        }

        internal static void RowDeleted(UltraGridRow row)
        {
            // Initialize the addRow if necessary
            if ( row.ParentCollection != null &&
                row.ParentCollection.CurrentAddRow == row )
                row.ParentCollection.CurrentAddRow = null;

			// We should close the UltraGridRowEditTemplate if it's present.
			//
			UltraGridRowEditTemplate ret = row.RowEditTemplateResolved;
			if ( null != ret && ret.IsShown )
				ret.Close( true, true );

			// The row is marked deleted before Dispose so that code running during disposal sees
			// it as deleted.
			row.deleted = true;

            row.Dispose();
		}

        internal void NotifyCalcManager_RowAdded(UltraGridRow row)
        {
			this.MergedCell_RowStateChanged( row, MergedCell.State.Inserted );

            if (ShouldByPassCalcManagerNotifications())
                return;

            ScrollCountManagerSparseArray rows = null != row.ParentCollection ? row.ParentCollection.SparseArray : null;
            // The parser version is bumped unless the row is last, so that, for example, inserting
            // at index 2 of 5 renumbers the rows at 3 and 4.
            if ( null == rows || rows.IndexOf( row ) + 1 != rows.Count )
            {
                // "Inserting/Appending before the end causes the subsequent rows in the collection to be renumerated and the 
                // version numbers of subsequent rows to be bumped up."
                if ( null != this.CalcReference )
                    this.CalcReference.BumpParserInstanceVersion();
            }

            this.CalcManger.AddRowReference(row.CalcReference);
        }

        internal void NotifyCalcManager_RowDeleted(UltraGridRow row)
        {
			this.MergedCell_RowStateChanged( row, MergedCell.State.Deleted );

            if (ShouldByPassCalcManagerNotifications())
                return;

            if (null != this.CalcReference)
                this.CalcReference.BumpParserInstanceVersion();

            // "Deleting the value of a formatted, non-data reference causes the subsequent rows in the collection to be renumerated 
            // and the version numbers of subsequent rows to be bumped."
            this.NotifyCalcManager_ValueChanged(row);

            this.CalcManger.RemoveRowReference(row.CalcReference);
        }

        internal void NotifyCalcManager_HiddenStateChanged(UltraGridRow row)
        {
			// Lowering the verified version forces the special rows cache to be checked again
			// after the hidden state changes.
			this.verifiedSpecialRowsCacheVersion--;
			
			this.MergedCell_RowStateChanged( row, MergedCell.State.Hidden );
			
			if ( null == this.CalcManger )
				return;

            // only fire if the visibleindex is the calcReferenceOrdinal
            FormulaRowIndexSource src = this.band.FormulaRowIndexSourceResolved;
            // Row references follow visibility only when formulas index rows by visible index, so
            // hiding removes the reference and showing adds it back.
            if ( FormulaRowIndexSource.VisibleIndex == src )
            {
                // create or destroy the calcreference
                if ( row.HiddenInternal )
                {
                    this.NotifyCalcManager_RowDeleted(row);
                }
                else
                {
                    this.NotifyCalcManager_RowAdded(row);
                }
            }
        }

        internal static void NotifyCalcManager_ValueChanged(UltraGridRefBase reference)
        {
			UltraGridLayout layout = reference.Layout;

			if ( layout != null && ! layout.CalcManagerNotificationsSuspended )
				if ( reference.Formula == null )
					reference.NotifyCalcEngineValueChanged( );
        }

        internal void NotifyCalcManager_ValueChanged(UltraGridRow row, UltraGridColumn column)
        {
			this.MergedCell_CellStateChanged( row, column, MergedCell.State.Value );

            if (null != this.CalcManger)
            {
                UltraGridCell cell = row.GetCellIfAllocated(column);
                if (cell != null)
                    this.NotifyCalcManager_ValueChanged(cell);
            }
        }

        internal void NotifyCalcManager_ValueChanged(UltraGridCell cell)
        {
			this.MergedCell_CellStateChanged( cell, MergedCell.State.Value );

            if ( null != cell 
				&& cell.HasCalcReference
				&& ! cell.CalcReference.HasFormula 
				// Added a check for active editors not ending edit.
				// 
				&& ! this.ShouldByPassCalcManagerNotifications( ) )
			{
                cell.CalcReference.NotifyCalcEngineValueChanged();
			}
        }

        internal void NotifyCalcManager_ValueChanged(UltraGridRow row)
        {
			this.MergedCell_RowStateChanged( row, MergedCell.State.Value );

			// Added a check for active editors not ending edit.
			// 
            if (ShouldByPassCalcManagerNotifications())
                return;

			// Do not notify the calc manager of cells' reference value changes 
			// for the row whose cell values are stored.
			// 
			if ( row == this.Layout.StoredCellValuesRow )
				return;

			try
			{

				IUltraCalcManager calcMngr = this.CalcManger;
			
				// It could be calling reference for other operations as well
				// such as summaries etc... so check and make sure it's the row
				// reference instance we need before notifying the manager.
				//
				RowReference rowReference = row.CalcReference as RowReference;
				if ( null != rowReference )
				{
					// Cells are notified unless a cell reference value set is in progress, except
					// during InitializeRow, when they are always notified.
					if ( ! rowReference.inCellReferenceValueSet || row.InInitializeRowEvent )
					{
						CellsCollection cells = row.HasCells ? row.Cells : null;
						if ( null != cells )
						{
							for ( int i = 0; i < cells.Count; i++ )
							{
								// HasCell is checked first so that this loop does not create cells
								// that were never allocated.
								if ( !cells.HasCell(i) )
									continue;

								UltraGridCell cell = cells[i];
								if ( null != cell && cell.HasCalcReference && ! cell.CalcReference.HasFormula )
									calcMngr.NotifyValueChanged( cell.CalcReference );
							}
						}
					}
				}
			}
			catch ( Exception )
			{
				// It could fail if the reference is from the previous instance
				// of the row collection. This makes sure that the grid doesn't
				// break in that case.
				//
			}
        }

        internal void NotifyCalcManager_RowsCollectionResynced()
        {
            IUltraCalcManager calcMngr = this.CalcManger;

            if ( calcMngr != null && !this.Layout.CalcManagerNotificationsSuspended )
                try
                {
                    this.CalcReference.BumpParserInstanceVersion();
                    if ( this.CalcReference.resyncEventCounter > 0  && this.CalcReference.resyncEventSuspended == 0)
                        calcMngr.RowsCollectionReferenceResynched(this.CalcReference);
                }
                catch
                {
                }

            // always increment the resyncEventCounter so when it's turned back on it will fire
            if ( this.CalcReference != null )
                this.CalcReference.resyncEventCounter++;
        }

        internal void NotifyCalcManager_RowsCollectionSorted()
        {
			this.ClearMergedCellCache( );

			IUltraCalcManager calcMngr = this.CalcManger;
			
			if ( calcMngr != null && !this.Layout.CalcManagerNotificationsSuspended )
				try
				{
					this.CalcReference.BumpParserInstanceVersion();
					if ( this.CalcReference.resyncEventCounter > 0 )
						calcMngr.RowsCollectionReferenceSorted( this.CalcReference );
				}
				catch
				{
				}
        }

		/// <summary>
		/// Called before rows collection gets cleared to clear the rows
		/// </summary>
		/// <param name="rows"></param>
		internal static void DisposeRows( IList rows )
		{
			// If the collection is being cleared, then mark the row as deleted, and do
			// some necessary other house keeping stuff.
			//
			if ( null != rows )
			{			
				for ( int i = 0; i < rows.Count; i++ )
				{
					UltraGridRow row = rows[i] as UltraGridRow;

					if ( null != row )
						RowsCollection.RowDeleted( row );
				}
			}
		}

        private void ActivateAddRow(UltraGridRow addedRow)
        {
            if ( this.IsRowsDirty )
                return;

            if (this.Layout == null || this.Layout.Grid == null )
                return;

            if ( null != this.Band && this.Band.HiddenResolved )
				return;						

            UltraGridRow parentRow = this.TopLevelRowsCollection.ParentRow;
            // An add row under a parent that is not on the current-row path would not match the
            // binding manager, so it is not activated.
            if (parentRow != null && !parentRow.AreAllAncestorsCurrentRows)
                return;
																									
            // try to get the binding manager. If we have one see if this is the addedrow
            // before making it active
            //
            int position = null != this.Band.BindingManager ? this.Band.BindingManager.Position : -1;
			// The added row becomes active only when the binding manager's position points at it
			// in list order.
			if (position >= 0 && position < this.UnSortedActualRows.Count && addedRow == this.UnSortedActualRows[position] )
            {
                this.Layout.Grid.TempActiveRow = addedRow;
            }
        }
		

		internal void OnListChangedHelper( ListChangedEventArgs e , bool calledFromBandListChanged )
		{
            // Ignore event if updating is suspended by the grid
            //
			UltraGridBase grid = this.Layout.Grid;
            // While synchronization is suspended, notifications are not processed one by one; the
            // rows are dirtied and rebuilt in full later.
            if ( grid != null && grid.RowSynchronizationSuspended )
            {
                this.DirtyRows();
                return;
            }

			// Handle the case where our parent row is orphaned
			//
			if ( this.ParentRow != null && !this.ParentRow.IsStillValid ||
				this.ParentRow == null && this != this.Layout.Rows )
			{
				this.UnBind();
				return;
			}

            this.BumpVerifyVersion();
            RowsCollection.RowsSparseArray rows = this.UnSortedActualRows;
			IBindingList bindingList = this.ResolvedDataList as IBindingList;

			// Need to add a null check to list since we now check all related rowsCollections
			//
            if ( null == bindingList )
                return;


            // Dirty rows are rebuilt from the list as a whole, so applying an incremental change
            // to them would be pointless.
            if ( this.IsRowsDirty )
                return;


            switch (e.ListChangedType)
			{
				case ListChangedType.Reset:
                    {
					    this.DirtyRows();
                        break;
                    }

				case ListChangedType.ItemAdded:
                    {
						// When the row count already matches or exceeds the list count, a row for
						// the added item exists, so no new row is inserted; this keeps a repeated
						// ItemAdded from adding the row twice.
						if ( rows.Count >= bindingList.Count )
						{
							// The row for the added item already exists.
							//
							if ( ! calledFromBandListChanged )
							{
								// Defer only when a DataView reports the add at a different index
								// than the previous ItemAdded, since a sorted view then sends an
								// ItemMoved that carries the row's final position.
								if ( e.NewIndex >= 0 && e.NewIndex < rows.Count )
								{
									// A sorted DataView sends an ItemMoved after the ItemAdded. In that
									// case defer initializing the row until the ItemMoved arrives.
									//
									DataView dataView = bindingList as DataView;
									if ( null != dataView 
										&& null != this.listChanged_LastItemAddedNotification 
										&& this.listChanged_LastItemAddedNotification.newIndex != e.NewIndex )
									{
										// The pending notification remembers the new index so the
										// matching ItemMoved can fire InitializeRow once the row
										// has reached its final place.
										this.listChanged_LastItemAddedNotification.fireInitializeRowInItemMoved = true;
										this.listChanged_LastItemAddedNotification.newIndex = e.NewIndex;
										return;
									}

									this.listChanged_LastItemAddedNotification = null;

									UltraGridRow existingRow = rows[ e.NewIndex ] as UltraGridRow;
									if ( null != existingRow )
										existingRow.FireInitializeRow( );

									return;
								}

								// For Child rows just redrive the Parent band's listChanged event.
								if ( this.band.ParentBand != null && e.NewIndex == rows.Count )
								{							
									// With no child rows yet there is nothing to append to
									// incrementally, so the whole collection is marked dirty and
									// rebuilt on the next access.
									if ( rows.Count == 0 )
									{
										this.DirtyRows();
										return;
									}

									// Dirtying the data list and lowering the parent's verified
									// version makes the child rows resync from the parent row's
									// list when they are next verified.
									this.DirtyDataList();
									
									if ( this.parentRow != null )
										this.parentRow.InternalDecrementVerifiedVersion();

									this.InvalidateRowCollection(true);
								}
							}

							return;
						}

						int newIndex = e.NewIndex;

						// Valid insert index is index >= 0 and <= Count. 
						//
						if ( newIndex >= 0 && newIndex <= rows.Count )
						{
						    if ( this.Band.HookIntoList )
						        this.rowsDirty = false;

							Debug.Assert( !this.inInitGroupByRows && !this.inInitNonGroupByRows,
								"New rows are getting added to the grid in InitializeRow event or while sorting/grouping!" );
						    
							UltraGridRow tmpRow = this.inAddingTemplateAddRow ?
								SyncRows_GetTemplateAddRow() : this.AllocateNewRow();

							// The row is inserted before its list object is cached, because the
							// index into the binding list only lines up with the rows once the
							// insert has shifted the later rows down.
							rows.Insert(newIndex, tmpRow);
							tmpRow.InternalCachedListObject = bindingList[newIndex];
						    
							if ( this.inAddingTemplateAddRow || this.band.inAddNew )
								this.CopyDefaultValuesToAddRow( tmpRow );

							// Sync the new row into the sorted/grouped rows.
							//
							if ( this.verifiedGroupByHierarchyBandsVersion == this.band.GroupByHierarchyVersion )
							{
								bool externalSort = false;
								if ( null != this.Band )
								{
									HeaderClickAction headerClickAction = this.Band.GetHeaderClickActionResolved( false );
									externalSort = HeaderClickAction.ExternalSortMulti == headerClickAction 
										|| HeaderClickAction.ExternalSortSingle == headerClickAction;
								}

								// Without grid-side sorting, or when sorting happens outside the
								// grid, the row goes at its list index; otherwise SyncRows_Add
								// finds the row's sorted position itself.
								if ( null != this.Band && ( !this.Band.HasSortedColumns || externalSort ) )
									this.SyncRows_Add( tmpRow, newIndex );
								else
									this.SyncRows_Add( tmpRow );
							}

						    // Setting the rows as an add-row needs to be done only on the newly added rows.
						    // 
						    if ( this.Band.inAddNew || this.inAddingTemplateAddRow )
								tmpRow.InternalSetIsAddRow( true );

                            // Save added row for when the UltraGrid clears the temp active
                            // row on pipeline exhaustion
                            if ( this.Band.inAddNew )
                                this.Band.addedRow = tmpRow;

                            // This is recorded so that an ItemMoved arriving right after this add
                            // can be matched to it.
                            this.listChanged_LastItemAddedNotification = new LastListChangedEventInfo( e );

                            // if this is true then this row is the addrow in more
                            // places than the grid. Make sure it is the active row so
                            // all the UIElements hook up right
                            //
                            this.ActivateAddRow( tmpRow );

						    tmpRow.FireInitializeRow( );
						}

						break;
                    }

				case ListChangedType.ItemDeleted:
                    {
						// An ItemDeleted that does not leave the rows outnumbering the list has
						// already been applied, so it is ignored to avoid removing a second row.
						if ( rows.Count <= bindingList.Count )
							return;

                        int deletedRow = e.NewIndex;

						if ( deletedRow >= 0 && deletedRow < rows.Count )
                        {
                            UltraGridRow row = (UltraGridRow)rows[deletedRow];

                            // The active state is read before removal because disposing the row
                            // below would lose it.
                            bool isActiveRow = row != null ? row.IsActiveRowInternal : false;

                            rows.RemoveAt(deletedRow);

                            // A null slot means the row was never allocated, so only its matching
                            // entry in the sorted array needs removing.
                            if ( row == null )
                                this.SparseArray.RemoveAt(deletedRow);
						    else
						    {
						        this.SyncRows_Remove( row );

						        row.OnDeleted( );
						        RowsCollection.RowDeleted( row );
						    }

                            // The active row was deleted, so when the grid is set to follow the
                            // currency manager, the row at the binding manager's position becomes
                            // the temporary active row.
                            if (isActiveRow && grid.ActiveRow == null)
                            {
                                UltraGrid grd = grid as UltraGrid;

                                if (grd != null && grd.SyncWithCurrencyManagerAfterRowDeletionResolved)
                                {
                                    UltraGridBand rowsBand = this.Band;

                                    if (rowsBand != null)
                                    {
                                        BindingManagerBase bindingManagerbase = this.band.BindingManager;

                                        if (bindingManagerbase != null)
                                        {
                                            UltraGridRow currentRow = this.GetRowWithListIndex(bindingManagerbase.Position);
                                            if (currentRow != null)
                                                this.Layout.Grid.SetTempActiveRow(currentRow, false);
                                        }
                                    }
                                }
                            }
                        }

						break;
                    }

				case ListChangedType.ItemMoved:

                    {
                            int oldIndex = e.OldIndex;
                            int newIndex2 = e.NewIndex;

                            if ( oldIndex >= 0 && oldIndex < rows.Count && newIndex2 >= 0 && newIndex2 < rows.Count )
                            {
							    UltraGridRow row = (UltraGridRow)rows[oldIndex];
							    
							    // Move only when the slot is empty or the row still reports the
							    // old list index; a row that already shows a different index has
							    // been repositioned.
							    if ( null == row || row.ListIndex == oldIndex )
							    {
									rows.RemoveAt(oldIndex);
									rows.Insert(newIndex2, row);

                                    // Don't reset the rows if the layout is null.
									if ( this.Layout != null )
									{
										RowScrollRegion activeRowScrollRegion = this.Layout.ActiveRowScrollRegion;
										bool scrollbarShown = true;
										// Whether the scrollbar shows is checked before the row
										// scroll region changes, so the first row can be reset
										// when the scrollbar will be hidden.
										if ( null != activeRowScrollRegion && ! this.IsRowsDirty )
											scrollbarShown = activeRowScrollRegion.WillScrollbarBeShown( );

										// The sorted array mirrors list order only when the band
										// has no sorted columns, so only then is the row moved
										// there as well.
										if ( ! this.Band.HasSortedColumns && oldIndex < this.SparseArray.Count && newIndex2 < this.SparseArray.Count )
										{	
											int index = this.SparseArray.IndexOf( row );

											if ( index >= 0 )
											{
												this.SparseArray.RemoveAt( index );
												this.SparseArray.Insert( newIndex2, row );
											}
										}

										// If there is a new row pending and this event was
										// a result of an Add or Update, we are going to get a second ListChanged
										// event due to the sorting of the new row, so we need to
										// defer initializing the row until the second event. To do this
										// we stored the event info and watch for the move.

										if (this.listChanged_LastItemAddedNotification != null) 
										{
											// InitializeRow fires here only for the move that
											// completes a deferred add, matched on the target
											// index, and the pending info is cleared either way.
											bool fireInit = this.listChanged_LastItemAddedNotification.fireInitializeRowInItemMoved &&
															this.listChanged_LastItemAddedNotification.newIndex == newIndex2;

											this.listChanged_LastItemAddedNotification = null;

											if (fireInit && row != null) 
												row.FireInitializeRow();
										}

										// After the move, keep the active row on the currency
										// manager's current row when the grid follows it.
										if ( grid is UltraGrid && ((UltraGrid)grid).SyncWithCurrencyManager )
										{
											UltraGridRow newActiveRow = this.Layout.ActiveRow;

											if ( null != newActiveRow && 
												 newActiveRow.Band == this.Band &&  
												 // Don't do this if we are dirty
												 !this.IsRowsDirty)
											{
												UltraGridRow currentRow = this.Band.GetCurrentRow(false, true );
												if ( currentRow != null )
													this.Layout.Grid.TempActiveRow = currentRow;
											}
										}

										// When no scrollbar will be shown, clearing the first row
										// lets the region scroll back to the top.
										if ( ! scrollbarShown && null != activeRowScrollRegion )
											activeRowScrollRegion.FirstRow = null;
									}
							    }
							}
                            else if ( null != rows && null != bindingList && rows.Count != bindingList.Count )
                            {
                                // in this case the Count of rows and bindingList is different.
                                // Occurs when we're adding new rows during a ListChanged event when
                                // BindingManager changed is suspended.
                                this.DirtyRows();
                            }
                        }
						break;

				case ListChangedType.ItemChanged:
                    {
                        int changedRow = e.NewIndex;

                        if ( changedRow >= 0 && changedRow < rows.Count )
                        {
                            UltraGridRow row = (UltraGridRow)rows[changedRow];

                            if ( row != null )
                            {
                                // first bump the child rows verifyversion.
                                row.BumpChildRowsVerifyVersion();

                                // invalidate the row to repaint with the new value
                                if ( row.IsPotentiallyVisibleOnScreen )
                                {
                                    PropertyDescriptor propertyDescriptor = e.PropertyDescriptor;

                                    UltraDataSourceListChangedEventArgs dataSourceArgs = e as UltraDataSourceListChangedEventArgs;
                                    if ( null != dataSourceArgs )
                                        propertyDescriptor = dataSourceArgs.PropertyDescriptor;

                                    if ( null != propertyDescriptor )
                                    {
                                        UltraGridColumn column = this.band.Columns.FindColumn( propertyDescriptor );

                                        if ( null != column )
                                        {
                                            UltraGridBand rowsBand = this.Band;

                                            bool dirtyRowSelector = null != rowsBand && rowsBand.SupportsDataErrorInfoOnRowsResolved
                                                ? rowsBand.RowSelectorExtent > 0 : false;

                                            string columnKey = column.Key;
                                            string autoPreviewField = null != rowsBand ? rowsBand.AutoPreviewField : string.Empty;

                                            // Changing the auto-preview field also changes the
                                            // preview area, so the cell invalidation is told to
                                            // repaint it; keys are compared ignoring case.
                                            bool isAutoPreviewField = null != rowsBand && null != rowsBand.Layout && rowsBand.AutoPreviewEnabled
                                                && ! string.IsNullOrEmpty( autoPreviewField ) && ! string.IsNullOrEmpty( columnKey )
                                                ? 0 == string.Compare( autoPreviewField, columnKey, true, CultureInfo.CurrentCulture ) : false;

                                            row.InvalidateCellAllRegions( column, true, true, dirtyRowSelector, isAutoPreviewField );
                                        }
                                    }
                                    else
                                    {
                                        row.InvalidateItemAllRegions( true );
                                    }
                                }

                                // InitializeRow is fired here only for rows that are not on the
                                // current-row path under a parent row.
                                if ( null != this.parentRow && ! row.AreAllAncestorsCurrentRows )
                                    row.FireInitializeRow( );

                                row.ParentCollection.NotifyCalcManager_ValueChanged( row );

                                UltraGridRowEditTemplate rowEditTemplate = row.RowEditTemplateResolved;
                                if ( null != rowEditTemplate && ( rowEditTemplate.IsShown || null != rowEditTemplate.Row ) )
                                {
                                    rowEditTemplate.DirtyAllProxies( );
                                    rowEditTemplate.RefreshBindings( this.Band );
                                }
                            }
                        }
                        else if (changedRow < 0)
					        this.DirtyRows();
						break;
                    }

				case ListChangedType.PropertyDescriptorAdded:

					break;

				case ListChangedType.PropertyDescriptorDeleted:

					break;

				case ListChangedType.PropertyDescriptorChanged:

					break;
			}

            // Check in case UltraCombo is associated with this rowscollection
            // and fire an event that it has changed.
            //
            if ( this.Layout != null &&
                this.Layout.Grid is UltraDropDownBase)
            {
                ((UltraDropDownBase)this.Layout.Grid).FireListChanged();
            }

            this.DirtyCheckStateCacheValidEntry(null);

            // Dirty the band CheckState cache if necessary
            if ( this.Band != null )
                this.Band.DirtyCheckStateCacheValidEntry( null );
        }

		private void OnListChanged( object sender, ListChangedEventArgs e )
		{
			try
			{
				this.OnListChangedHelper( e, false );
			}
			catch ( Exception )
			{
				// Rethrowing here means FireDataChanged is skipped when processing the change
				// fails.
				throw;
			}

			// Data Changed. 
			// 
			PropertyDescriptor descriptor = e.PropertyDescriptor;
			string propName = ( null != descriptor ) ? descriptor.Name : string.Empty;
			CheckedListSettings.DataChangedEventArgs args = new CheckedListSettings.DataChangedEventArgs( null, propName, e );
			this.FireDataChanged( args );
		}

        internal void BumpRowFiltersVersion()
        {
            rowFiltersVersion++;

            if ( this.Layout != null )
            {
                this.Layout.BumpGrandVerifyVersion();
                
				// Even though we did bump the grand verify version we must also bump the CellChildElementsCacheVersion
				// because row orientation may be changing due to row filtering.
                this.Layout.BumpCellChildElementsCacheVersion();
            }
        }
        #endregion // Internal Methods

        #region Private Methods
        internal bool InternalTraverseRowsHelper( UltraGridBand band, IRowCallback rowCallback, bool recursive, bool includeTemplateAddRows ) 
		{
            return this.InternalTraverseRowsHelper( band, rowCallback, null, recursive, includeTemplateAddRows );
		}

        internal bool InternalTraverseRowsHelper( UltraGridBand band, IRowCallback rowCallback, IRowsCollectionCallback rowsCollectionCallback, bool recursive, bool includeTemplateAddRows ) 
        {
            if ( null != rowsCollectionCallback )
            {
                if ( !rowsCollectionCallback.ProcessRowsCollection( this ) )
                    return false;
            }

            int count = this.Count;
            for ( int i = 0; i < count; i++ ) 
            {
                UltraGridRow row = this[i];

                if ( row.Band == band ) 
                {
                    if ( !rowCallback.ProcessRow( row ) )
                        return false;
                }

                if ( recursive ) 
                {
                    // Recurse into a row's child bands only when the target band lies below the
                    // row's band, or when the row is a group-by row of that same band.
                    if ( band.IsDescendantOfBand( row.Band ) || ( row is UltraGridGroupByRow && band == row.Band ) ) 
                    {
                        if ( null != row.ChildBands ) 
                        {
                            for ( int j = 0; j < row.ChildBands.Count; j++ ) 
                            {
                                UltraGridChildBand childBand = row.ChildBands[ j ];

                                if ( band == childBand.Band || band.IsDescendantOfBand( childBand.Band ) ) 
                                {
                                    // A successful child traversal stops the loop over child
                                    // bands; one that is stopped early ends the whole traversal.
                                    if ( childBand.Rows.InternalTraverseRowsHelper( band, rowCallback, rowsCollectionCallback, recursive, includeTemplateAddRows ) )
                                        break;
                                    else
                                        return false;
                                }
                            }
                        }
                    }
                }
            }

            if ( includeTemplateAddRows && this.IsTemplateAddRowVisible && null != this.TemplateAddRow ) 
            {
                UltraGridRow row = this.TemplateAddRow;

                if ( row.Band == band )
                {
                    if ( !rowCallback.ProcessRow( row ) )
                        return false;
                }
            }
            return true;
        }


		internal bool InternalTraverseRowsHelper( UltraGridBand band, IRowCallback rowCallback, bool recursive ) 
		{
            return this.InternalTraverseRowsHelper( band, rowCallback, recursive, false );

		}

		internal void InternalClearHelper()
		{
			// The sorted array is cleared before the rows are disposed so it holds no references
			// to disposed rows.
			if ( this.sparseArray != null )
			{
				this.sparseArray.Clear();
			}

            // Before we do anything else - dispose any rows that were allocated 
            // and clear the array
            //
             if ( this.unsortedActualRows != null )
            {
				// If the collection is being cleared, then mark the row as deleted, and do
				// some necessary other house keeping stuff.
				//
				RowsCollection.DisposeRows( this.unsortedActualRows );
									

                this.unsortedActualRows.Clear();
                this.unsortedActualRows = null;
            }

            // Once the rows are cleared, no moved rows remain to track.
            this.hasMovedRows = false;
		}

		internal void DirtyRows()
		{
			this.rowsDirty = true;


            // Set the fireInitializeRowsOnAllRow member so that 
            // all rows get initialized later when refreshing the collection
            // because synchronization was suspended and we must play catchup
            //
			UltraGridBase grid = this.Layout != null ? this.Layout.Grid : null;
            // Rows dirtied while synchronization is suspended all need InitializeRow later,
            // because the changes in between were skipped.
            if ( !this.fireInitializeRowsOnAllRow && grid != null && grid.RowSynchronizationSuspended )
                this.fireInitializeRowsOnAllRow = true;

			// Set the rows dirty flag in the UltraGrid's Selected collection as well so 
			// SelectedRowsCollection.VerifySelectedRows will know that it has to call
			// VerifyRows on the rows collections.
			//
			if ( grid is UltraGrid )
			{	
				UltraGrid ultraGrid = grid as UltraGrid;

				Selected selected = ultraGrid.SelectedIfAllocated;
				if ( selected != null )
					selected.needsToVerifyRowCollections = true;
			}

            this.BumpVerifyVersion();

            // Bump the filter version if necessary
            if ( this.AreAnyFiltersActive )
                this.BumpRowFiltersVersion();

            this.DirtyParentRowScrollCount( );
        }

		/// <summary>
		/// This method gets called whenever any thing changes that breaks the cache
		/// of verifed rows. 
		/// </summary>
		internal void BumpVerifyVersion()
		{
			this.verifyVersion++;

            this.DataChanged_DirtySummaries();

            // If we have a layout bump the grand version
            // This tells us when the layout has to be resynched
            if (this.Layout != null)
                this.Layout.BumpGrandVerifyVersion(false);
		}


		private void SortGroupByRowsHelper()
		{
			if ( this.SparseArray.Count > 0 )
			{
				UltraGridColumn groupByColumn = this.GroupByColumn;
                if ( groupByColumn != null ) 
				{
					if ( SortIndicator.Ascending == groupByColumn.SortIndicator )
					{
						if ( ! this.verifiedGroupBySortDirectionAscending )
						{
							this.verifiedGroupBySortDirectionAscending = true;

							// When the direction flips, a comparer re-sort is used where one
							// exists; the descending branch sorts and then reverses.
							if ( null != groupByColumn.GroupByComparer )
								this.SparseArray.Sort( groupByColumn.GroupByComparer );
							else
								this.SparseArray.Reverse( );
						}
					}
					else
					{
						if ( this.verifiedGroupBySortDirectionAscending )
						{
							this.verifiedGroupBySortDirectionAscending = false;

							if ( null != groupByColumn.GroupByComparer )
								this.SparseArray.Sort( groupByColumn.GroupByComparer );

							this.SparseArray.Reverse( );
						}
					}
				}
			}
		}

        private void AfterUngroupRows_EnsureActiveRow()
        {
            UltraGridLayout layout = this.Layout;

            if ( null != this.ParentRow || null == layout || ! layout.IsDisplayLayout || this.IsGroupByRows )
                return;

            if ( null != layout.Grid && layout.Grid is UltraGrid )
            {
                UltraGridRow tmpRow = layout.Grid.TempActiveRow;
                if( tmpRow == null )
                    tmpRow = this.Layout.ActiveRow;

                if ( null == tmpRow )
                {
                    UltraGrid grid = layout.Grid as UltraGrid;
                    if ( null != grid && grid.SyncWithCurrencyManager )
                    {
                        UltraGridRow curRow = this.band.GetCurrentRow( false, true );
                        if ( null != curRow )
                            layout.Grid.SetTempActiveRow( curRow, false );
                    }
                }
            }
        }

        internal void VerifyGroupByVersion()
        {
            // The grand verify version acts as a cache, so the work below runs at most once per
            // layout change.
            if ( this.band.Layout.GrandVerifyVersion == this.verifiedGrandVersion_VerifyGroupByVersion )
                return;

			// If the rows are in sync rows, then return otherwise grouping can cause
			// a recursion.
			// 
			if ( this.InSyncRows )
				return;


            if ( this.inInitGroupByRows
                 || this.inInitNonGroupByRows 
                 // Check the flag on the top level collection as well.
                 //
                 || this.TopLevelRowsCollection.inInitGroupByRows || this.TopLevelRowsCollection.inInitNonGroupByRows
                 )
                return;
            
			SortedColumnsCollection sortedColumns = this.Band.InternalSortedColumns;
			bool isBandWithSortedColumns = null != sortedColumns;			
			if ( null != sortedColumns && sortedColumns.inProcessingNewSortedColumns )
				return;

            // Suspend verifying the group level summary formulas of the band while
            // the rows are being changed.
            //
            this.verifiedGrandVersion_VerifyGroupByVersion = this.band.Layout.GrandVerifyVersion;
            BandReference bandRefSuspend = this.Band.HasCalcReference ? this.Band.CalcReference : null;			
            if ( null != bandRefSuspend )
                bandRefSuspend.SuspendVerifyGroupLevelSummaryFormulas( );

            try
            {
                // Group-by rows below a group-by parent are rebuilt by the top level, so they do
                // not regroup themselves.
                if ( this.verifiedGroupByHierarchyBandsVersion != this.band.GroupByHierarchyVersion 
                    && ! ( this.ParentRow is UltraGridGroupByRow ) )
                {
                    if (   ViewStyleBand.OutlookGroupBy == this.band.Layout.ViewStyleBand
						&& this.band.HasGroupBySortColumns)
						this.InitGroupByRows( );
					else
						this.InitNonGroupByRows();

                    this.verifiedGroupByHierarchyBandsVersion = this.band.GroupByHierarchyVersion;
                    if (this.GroupByColumn != null)
                    {
                        this.verifiedGroupByHierarchyVersion = this.GroupByColumn.GroupByHierarchyVersion;

                        this.verifiedGroupBySortDirectionAscending = SortIndicator.Ascending == this.GroupByColumn.SortIndicator;
                    }

                    this.UnSelectRowsNotInCollection( );
            
                    // Ensure that if this is a grid and the rows are being ungrouped
                    // and the activerow is null, that the temp active row is set
                    // otherwise scrolling on the grid won't work!
                    //
                    this.AfterUngroupRows_EnsureActiveRow( );
															
				    this.FireInitializeRowsCollection( );
                }

				if ( isBandWithSortedColumns && ViewStyleBand.OutlookGroupBy == this.band.Layout.ViewStyleBand )
                {
					UltraGridColumn groupByColumn = this.GroupByColumn;

					if ( null == groupByColumn )
						return;

					if ( this.verifiedGroupByHierarchyVersion != groupByColumn.GroupByHierarchyVersion )
					{
						// If not valid then return out without doing anything otherwise a recursion will occur
						if ( !this.IsStillValid )
							return;

						this.InitGroupByRows();
						this.verifiedGroupBySortDirectionAscending = SortIndicator.Ascending == this.GroupByColumn.SortIndicator;
                        this.verifiedGroupByHierarchyVersion = this.GroupByColumn.GroupByHierarchyVersion;
                        this.verifiedGroupByHierarchyBandsVersion = this.band.GroupByHierarchyVersion;

						this.Band.Layout.ColScrollRegions.DirtyMetrics( false );

                        this.UnSelectRowsNotInCollection( );

                        // Ensure that if this is a grid and the rows are being ungrouped
                        // and the activerow is null, that the temp active row is set
                        // otherwise scrolling on the grid won't work!
                        //
                        this.AfterUngroupRows_EnsureActiveRow( );

						this.FireInitializeRowsCollection( );
					}

					if ( this.verifiedGroupBySortDirectionAscending != ( SortIndicator.Ascending == groupByColumn.SortIndicator ) )
					{
						this.SortGroupByRowsHelper();
                        this.verifiedGroupBySortDirectionAscending = SortIndicator.Ascending == groupByColumn.SortIndicator;

						// After a group-by re-sort with formulas present, every group's child rows
						// are made current before the calc manager is told of the resync.
						if ( null != this.calcReference && null != this.CalcManger )
							this.TopLevelRowsCollection.VerifyGroupByVersion_EnsureNotDirtyRecursiveHelper( );
					
					}
                    // Re-sort the groupby rows if any of the sort columns in the band got updated
                    else if ( this.sortVersion != this.Band.SortedColumns.SortVersion && null != groupByColumn.GroupByComparer )
                    {
                        this.sortVersion = this.Band.SortedColumns.SortVersion;

                        this.SparseArray.Sort( groupByColumn.GroupByComparer );
                        
                        if ( ! this.verifiedGroupBySortDirectionAscending )
                            this.SparseArray.Reverse( );
                    }
                }
            }
            finally
            {
                // Resuming in finally keeps summary formula verification from staying suspended
                // when grouping throws or returns early.
                if ( null != bandRefSuspend )
                    bandRefSuspend.ResumeVerifyGroupLevelSummaryFormulas( true );
            }
        }

		private void VerifyGroupByVersion_EnsureNotDirtyRecursiveHelper( )
		{
			if ( this.IsGroupByRows )
			{
				foreach ( UltraGridGroupByRow groupByRow in this )
				{
					RowsCollection childRows = groupByRow.Rows;
					if ( null != childRows )
					{
						// Child rows must be current before recursing into them, so that nested
						// group-by levels are verified from the top down.
						childRows.EnsureNotDirty( );
						childRows.VerifyGroupByVersion_EnsureNotDirtyRecursiveHelper( );
					}
				}
			}

			if ( this.IsTopLevel )
				this.NotifyCalcManager_RowsCollectionResynced();
		}

		internal void MaintainScrollPositionHelper( )
		{
            MaintainScrollPositionHelper(0);
        }

        internal void MaintainScrollPositionHelper(int deltaScrollPos)
		{
			// go through each row scroll region and see if the rows are
			// in any of the scrollregions
			//
			RowScrollRegionsCollection rowScrollRegions = this.Layout != null ? this.Layout.RowScrollRegions : null;

			if ( rowScrollRegions != null )
			{
				for ( int i = 0; i < rowScrollRegions.Count; i++ )
				{
					// get the region from regions collection and see if we 
					// have a top row and if it is a descendant of this rows
					
					RowScrollRegion 
						rScrollReg = rowScrollRegions[i];

					UltraGridRow 
						topRow = rScrollReg.InternalFirstRow;

					if ( topRow != null && 
						 topRow.IsDescendantOf( this ) )
					{										
						// save the scroll position of the top row
                        int i24_theoreticalFirstIndex = rScrollReg.HasScrollBarInfo ? rScrollReg.ScrollBarInfo.Value : 0;

						// Clamped at zero, for example a scroll value of 3 with a delta of -5
						// saves 0.
						int newScroll = Math.Max( 0, i24_theoreticalFirstIndex + deltaScrollPos );

						if ( newScroll >= 0 )
							rScrollReg.AfterSortScrollPositionToMaintain = newScroll;
					}
				}

				// Ugly code, but we need to reset card scroll position
				// for non-variable height cards
				//
				if ( this.IsCardRows && this.IsPotentiallyVisibleOnScreen )
				{
					// Only do this for non- variable height cards since we can't
					// have multiple rows per card
                    //
					if ( CardStyle.VariableHeight != this.Band.CardSettings.StyleResolved && CardStyle.Compressed != this.Band.CardSettings.StyleResolved )
					{
						ColScrollRegionsCollection colScrollRegions = this.Layout.ColScrollRegions;

						for ( int j = 0; j < rowScrollRegions.Count; j++ )
						{								
							for ( int k = 0; k < colScrollRegions.Count; k++ )
							{
								CardAreaUIElement element = this.GetCardAreaElement( rowScrollRegions[j], colScrollRegions[k], false );
								// The element could be null or disposed, so we should check for that.
								if ( null != element && !element.Disposed )
									element.MaintainScrollPositionHelper( );
							}												  
						}
					}
                    // The first visible card is cleared so that card scrolling starts over after
                    // the row positions change.
                    this.firstVisibleCard = null;
				}
			}			
		}

		
        #endregion // Private Methods
    }
}
