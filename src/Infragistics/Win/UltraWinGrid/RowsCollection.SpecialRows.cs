using System;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid {

	/// <summary>
	/// This object encapsulates a collection of UltraGridRows. Most of the time there is only one RowsCollection associated
	/// with a band, but when there is a band hierarchy bands at all non-leaf levels will have a second RowsCollection for
	/// the child rows. This collection is similar to an ArrayList in that it has an indexer and Count, and it is also
	/// sortable and stores the sorted order in the collection.
	/// </summary>
	public partial class RowsCollection : Infragistics.Shared.SubObjectsCollectionBase, System.Collections.IComparer, System.Collections.Generic.IEnumerable<UltraGridRow>
	{
		/// <summary>
		/// Moves every fixed row into the fixed section in FixedRows order: indexes 0..n-1 when the
		/// fixed rows are on top. When they are at the bottom, each row is moved to the last slot,
		/// so the rows end up in collection order at the tail.
		/// </summary>
		internal void MoveFixedRowsToProperLocation()
		{
			FixedRowsCollection fixedRows = this.FixedRows;

			if ( fixedRows.Count > 0 )
			{
				Infragistics.Shared.SparseArray sparseArray = this.SparseArray;
				bool isTop = fixedRows.TopFixed;

				// With bottom placement, moving each row to Count - 1 in turn pushes the earlier
				// ones forward, which keeps their relative order.
				for ( int i = 0; i < fixedRows.Count; i++ )
				{
					// Insert each fixed row at the correct location because results aren't guaranteed to be inserted in a
					// particular order.
					this.Move( fixedRows[ i ], isTop ? i : sparseArray.Count - 1, true );
				}
			}
		}

		/// <summary>
		/// Re-sorts a single row into place without sorting the whole collection. A row that is not
		/// in the sparse array (IndexOf &lt; 0) is left alone. Group-by rows and data rows use
		/// different comparers.
		/// </summary>
		internal void MoveRowToCorrectSortOrder( UltraGridRow row )
		{
			ScrollCountManagerSparseArray sparseArray = this.SparseArray;
			int oldIndex = sparseArray.IndexOf( row );

			if ( oldIndex < 0 )
				return;

			// Sort the row based on the sort comparisons for that row's type.
			// Create a comparer object for searching.
			IComparer compareTo;
			if ( row.IsGroupByRow )
			{
				compareTo = new GroupByRowsSortComparer( this );
			}
			else
			{
				compareTo = new RowsSortComparer( this );
			}

			FixedRowsCollection fixedRows = this.FixedRows;
			bool isFixedRow = row.Fixed;
			int start, end;
			// The search range is limited to the row's own section, so a sorted row never crosses
			// the fixed/non-fixed boundary. Example: with 10 rows and 2 fixed on top, a fixed row
			// searches 0..1 and a normal row searches 2..9.
			if ( isFixedRow )
			{
				if ( fixedRows.TopFixed )
				{
					start = 0;
					end = fixedRows.Count - 1;
				}
				else
				{
					start = sparseArray.Count - fixedRows.Count;
					end = sparseArray.Count - 1;
				}
			}
			else
			{
				if ( fixedRows.TopFixed )
				{
					start = fixedRows.Count;
					end = sparseArray.Count - 1;
				}
				else
				{
					start = 0;
					end = sparseArray.Count - 1 - fixedRows.Count;
				}
			}

			// Perform a binary search
			while ( start <= end )
			{
				// Binary search for the slot the row belongs in, limited to its own section: fixed
				// rows on top, fixed rows at the bottom, or the non-fixed rows. When the loop
				// ends, start is the insertion point, counted as if the row were not in the list.
				int midIndex = ( start + end ) / 2;
				UltraGridRow midRow = sparseArray.GetItem( midIndex, true );

				// The row may be in the list, so skip it if we find it.
				if ( row == midRow )
				{
					// The row being placed can sit at midIndex, so compare against its right-hand
					// neighbour. When start == end the row is already alone in the remaining
					// range, and start is its current slot.
					if ( start == end )
						break;

					midIndex++;
					midRow = sparseArray.GetItem( midIndex, true );
				}

				int compareResult = compareTo.Compare( row, midRow );

				if ( compareResult < 0 )
					end = midIndex - 1;
				else if ( compareResult > 0 )
					start = midIndex + 1;
				else
				{
					
					// We know we found it. However we want to place the row at a predictable location if you have two
					// rows that have sort keys that are equal. If we always favored the left row, a numeric sorted
					// grid connected to a 'partial page' query (where new rows are always appended at the end of the 
					// grid) would never show new rows until a sort happens.
					if ( oldIndex < midIndex )
					{
						// The old index is less, so the row was remove from a point that precedes the
						// point it was inserted, so move the row's destination to the left.
						end = midIndex - 1;
					}
					else
					{
						// The old index is greater, so the row was remove from a point that follows the
						// point it was inserted, so move the row's destination to the right.
						start = midIndex + 1;
					}
				}
			}

			// If the sparse array index is different from the new location, move it.
			if ( oldIndex != start )
			{
				// This code is a little tricky in that it allows you to move an item to itself
				// and then sets the index not to -1 but to the same index it was at.
				int newIndex = oldIndex < start ? start - 1 : start;

				this.Move( row, newIndex, true );

				// If this was fixed, also move the fixed rows collections item.
				if ( isFixedRow )
				{
					// The FixedRowsCollection is given newIndex relative to the fixed section so its
					// order follows the sparse array.
					fixedRows.Move( row, fixedRows.TopFixed ? newIndex : newIndex - ( sparseArray.Count - fixedRows.Count ) );
				}

				// Called only when the row actually moved.
				this.MaintainScrollPositionHelper();
			}
		}

		/// <summary>
		/// Returns/creates the UltraGridFilter row object for this band.
		/// </summary>
		/// <remarks>
		/// <p class="body">If the UltraGridFilter row has not been created yet for this band, it is created dynamically
		/// when this property set to true (i.e. FilterUIType property is set to FilterRow or the FilterUIType property is set to Default and the
		/// Band's Override.FilterUIType property is set to FilterRow).</p>
		/// <p class="body">In the event of modifying any of the properties of the UltraGridFilter row, if it is currently visible, the changes will happen dynamically.
		/// If it is not visible, the changes will be set and take affect once it is dynamically visible again.</p>
		/// </remarks>
		[LocalizedDescription("LD_RowsCollection_P_FilterRow")]
		public UltraGridFilterRow FilterRow
		{
			get
			{
				if ( this.filterRow == null )
					this.filterRow = new UltraGridFilterRow( this );

				return this.filterRow;
			}
		}

		/// <summary>
		/// Specifies whether a UltraGridFilterRow object has been created for this band.
		/// </summary>
		internal bool HasFilterRow
		{
			get
			{
				return this.filterRow != null;
			}
		}

		internal bool IsFilterRowVisibleHelper
		{
			get
			{
				#region TS18_Localization
				if (this.Band.FilterUITypeResolved               == FilterUIType.FilterRow &&
					!UltraGridFilterRow.GetHiddenHelper(this.filterRow, this.Band) &&
					this.IsTopLevel && !this.Band.CardView)
				#endregion TS18_Localization
				{
					if(this.Layout.IsDisplayLayout)
					{
						if(this.Band.BindingManager != null)
							return true;
						else
							return this.Band.Columns.Count > 0;
					}
				}
				
				return false;
			}
		}

		/// <summary>
		/// Both special-row arrays are rebuilt lazily once per layout GrandVerifyVersion. Either
		/// array can be null when empty.
		/// </summary>
		private UltraGridRow[] GetSpecialRows( bool top )
		{
			this.EnsureSpecialAndFixedRowsCacheCalculated();
			return	top ? this.cachedSpecialRowsTop : this.cachedSpecialRowsBottom;
		}
		
		/// <summary>
		/// Appends the special rows of a single rowType to list, but only when that kind of row
		/// applies. Rows taken from rowsToRecycle are reused so existing instances survive a
		/// recalculation.
		/// </summary>
		private void GetSpecialRowsHelper(
			System.Type rowType,           // type of row we're looking for
			System.Collections.Generic.List<UltraGridRow> list,                       // we add row that we find here
			bool  top,                     // are we looking for top special rows
			UltraGridRow[] rowsToRecycle)
		{
			// When the parent child band is collapsed, no add, filter, summary or empty-message
			// rows are produced.
			bool parentChildBandIsCollapsed = this.ParentChildBand != null && this.ParentChildBand.CollapsedResolved;
			TemplateAddRowLocation tarl;

			if ( rowType == typeof( UltraGridRow ) && !parentChildBandIsCollapsed )
			{
				tarl = top ? TemplateAddRowLocation.Fixed : TemplateAddRowLocation.BelowParentRowsFixed;
				UltraGridRow row = null;
				// The fixed template add-row has priority. The current add-row is used only when
				// the default location matches the requested fixed location.
				if ( this.TemplateRowLocationResolved == tarl )
					row = this.TemplateAddRow;
				else if ( this.currentAddRow != null &&
					this.TemplateRowLocationDefault == tarl )
					row = this.currentAddRow;
			
				if ( row != null )
					list.Add( row );
			}
		
			#region TS18_Localization
			if (top                                   &&
				rowType == typeof(UltraGridFilterRow) &&
				!parentChildBandIsCollapsed           &&
				this.IsFilterRowVisibleHelper)
			#endregion TS18_Localization
			{
				list.Add( this.FilterRow );
			}

			// handle summary rows
			if ( rowType == typeof(UltraGridSummaryRow) && !parentChildBandIsCollapsed && this.band.HasSummaries )
			{
				this.Band.Summaries.GetSummaryRows( list, top, this, rowsToRecycle );
			}

			// The empty-message row is only ever a top row, and only when the grid has a data
			// source.
			if ( top && rowType == typeof( UltraGridEmptyMessageRow ) && !parentChildBandIsCollapsed && this.band.Layout.Grid.DataSource is object )
			{
				UltraGridEmptyMessageRow emptyMessageRow = null;
				bool noRowsInDataSourceMessageEnabled = this.band.NoRowsInDataSourceMessageEnabledResolved;
				bool noVisibleRowsMessageEnabled = this.band.NoVisibleRowsMessageEnabledResolved;

				// With RowFilterAction.None, filtered rows are still counted, so Count == 0 is the
				// only empty case. An active column filter then selects the NoVisibleRows message
				// instead of NoRows.
				if ( this.band.RowFilterActionResolved == RowFilterAction.None )
				{
					if ( this.Count == 0 )
					{
						// If no rows are visible because of column filters,
						// then display the No Data Available row.
						bool isColumnFilterActive = this.band.ColumnFilters.IsAnyColumnFilterActive;

						if ( isColumnFilterActive && noVisibleRowsMessageEnabled )
						{
							emptyMessageRow = this.CreateEmptyMessageRow( rowsToRecycle, EmptyMessageUIElement.EmptyMessageType.NoVisibleRows );
						}
						else if ( !isColumnFilterActive && noRowsInDataSourceMessageEnabled )
						{
							emptyMessageRow = this.CreateEmptyMessageRow( rowsToRecycle, EmptyMessageUIElement.EmptyMessageType.NoRows );
						}
					}
				}
				else
				{
					if ( this.Count == 0 && noRowsInDataSourceMessageEnabled )
					{
						emptyMessageRow = this.CreateEmptyMessageRow( rowsToRecycle, EmptyMessageUIElement.EmptyMessageType.NoRows );
					}
					else if ( noVisibleRowsMessageEnabled &&
						this.Count > 0 && this.GetVisibleRowCount( false ) == 0 )
					{
						emptyMessageRow = this.CreateEmptyMessageRow( rowsToRecycle, EmptyMessageUIElement.EmptyMessageType.NoVisibleRows );
					}
				}

				if ( emptyMessageRow != null )
				{
					list.Add( emptyMessageRow );
				}
			}
			
			if ( top && rowType == typeof(UltraGridPlaceholderRow) && this.ShouldAddPlaceholderChildRow )
				list.Add( this.PlaceHolderRow );

		}

		/// <summary>
		/// Builds the ordered list of special rows for the top or bottom section. The row types are
		/// sorted by their band sequence numbers, then each type is appended in that order.
		/// </summary>
		private void GetSpecialRowsHelper(System.Collections.Generic.List<UltraGridRow> list, bool top, UltraGridRow[] rowsToRecycle )
		{
			UltraGridBand band = this.Band;
			UltraGridLayout layout = band.Layout;
			bool decrementRowCount = false;

			// The root rowscollection (Grid.Rows)
			// should always include template add row etc.
			bool hasSpecialRows = this.IsRootRowsCollection || this.SparseArray.VisibleCount > 0 || this.IsTemplateAddRowVisible;
			// An empty-message row is only possible when nothing is visible, even if no other
			// special row applies.
			bool hasEmptyMessageRow = ( band.NoRowsInDataSourceMessageEnabledResolved || band.NoVisibleRowsMessageEnabledResolved ) && this.SparseArray.VisibleCount == 0;

			if ( !hasSpecialRows && this.SparseArray.Count > 0 )
			{
				// Collapsed child bands should be represented by a summary row band.
				if ( this.ParentChildBand != null && this.ParentChildBand.CollapsedResolved )
				{
					hasSpecialRows = true;
					// decrementRowCount only matters for the top pass, where it decides whether a
					// headers row is appended below.
					decrementRowCount = top;
				}
				if ( layout.ViewStyleImpl.ShouldApplySpecialRowFiltersCode() && band.IsFilterUIEnabled )
				{
					if ( RowFilterAction.HideFilteredOutRows == band.RowFilterActionResolved )
					{
						hasSpecialRows = true;

						if (band.FilterUITypeResolved          != FilterUIType.FilterRow  )
						{
							decrementRowCount = top;
						}
					}
				}
			}

			if ( !hasSpecialRows && !hasEmptyMessageRow )
				return;

			// At this point we have unordered rows.
			Type[] types;

			// All we need to check at this point is the empty message row
			//
			if ( !hasSpecialRows && hasEmptyMessageRow )
				types = new Type[]{ typeof( UltraGridEmptyMessageRow ) };
			else
			{
				// Create an array of sequence numbers for determining
				// how to order the rows.
				long[] sequenceArray =
					{
						band.GetSequenceSummaryRowResolved( top ),
						band.GetSequenceFilterRowResolved( top ),
						band.GetSequenceEmptyMessageRowResolved( top ),
						band.GetSequenceFixedAddRowResolved( top ),
						band.GetSequencePlaceholderRowResolved( top )
					};


				// Create an array of types in the same order as the sequence numbers.
				types 					= new Type[]{
														typeof( UltraGridSummaryRow ),
														typeof( UltraGridFilterRow ),
														typeof( UltraGridEmptyMessageRow ),
														typeof( UltraGridRow ),
														typeof( UltraGridPlaceholderRow )
													};

				// Simple bubble sort.
				for ( int i = 0; i < sequenceArray.Length; i++ )
				{
					for ( int j = i + 1; j < sequenceArray.Length; j++ )
					{
						if ( sequenceArray[i] > sequenceArray[j] )
						{
							// Swap longs
							GridUtils.Swap( sequenceArray, i, j );

							// Swap types
							GridUtils.Swap( types, i, j );
						}
					}
				}
			}
			
			// It's possible that some of these objects have become visible.
			for ( int i = 0; i < types.Length; i++ )					
				this.GetSpecialRowsHelper( types[i], list, top, rowsToRecycle );
								
			if ( decrementRowCount )
			{
				// Add the headers row if the header placement calls for it.
				if ( layout.ViewStyleImpl.SupportsFixedRows )
				{
					bool showAppearanceRow = false;

					HeaderPlacement headerPlacement = this.Band.HeaderPlacementResolved;

					switch ( headerPlacement )
					{
						case HeaderPlacement.RepeatOnBreak:
						{
							showAppearanceRow = true;
							break;
						}
						case HeaderPlacement.FixedOnTop:
						{
							break;
						}
						case HeaderPlacement.OncePerRowIsland:
						{
							showAppearanceRow = true;
							break;
						}
						case HeaderPlacement.OncePerGroupedRowIsland:
						{
							// This header will be shown only if this collection
							// is a top level collection.
							if ( this.IsTopLevel )
								showAppearanceRow = true;
							
							break;
						}
					}
					if ( true == showAppearanceRow )
					{
						// To fix memory leak, we need to reuse the HeadersRows in the list of original rows.
						list.Add( this.CreateHeadersRow( rowsToRecycle ) );
					}
				}
			}
		}

		/// <summary>
		/// Reuses the first HeadersRow found in rowsToRecycle and nulls that slot so it cannot be
		/// handed out twice. A new row is created only when none is found.
		/// </summary>
		private HeadersRow CreateHeadersRow( UltraGridRow[] rowsToRecycle )
		{
			if ( rowsToRecycle != null )
			{
				for ( int i = 0; i < rowsToRecycle.Length; i++ )
				{
					HeadersRow headersRow = rowsToRecycle[ i ] as HeadersRow;
					if ( headersRow != null )
					{
						rowsToRecycle[ i ] = null;
						return headersRow;
					}
				}
			}

			return new HeadersRow( this, false );
		}

		/// <summary>
		/// Reuses an empty-message row only when it belongs to this collection, switching its
		/// message type if needed. The slot is nulled so it is not reused again.
		/// </summary>
		private UltraGridEmptyMessageRow CreateEmptyMessageRow( UltraGridRow[] rowsToRecycle, EmptyMessageUIElement.EmptyMessageType emptyMessageType )
		{
			if ( rowsToRecycle != null )
			{
				for ( int i = 0; i < rowsToRecycle.Length; i++ )
				{
					UltraGridEmptyMessageRow emptyMessageRow = rowsToRecycle[ i ] as UltraGridEmptyMessageRow;
					if ( emptyMessageRow != null && emptyMessageRow.ParentCollection == this )
					{
						if ( emptyMessageRow.EmptyMessageType != emptyMessageType )
						{ 
							this.ChangeEmptyMessageType( emptyMessageRow, emptyMessageType );
						}

						rowsToRecycle[ i ] = null;
						return emptyMessageRow;
					}
				}
			}

			return new UltraGridEmptyMessageRow( this.band, this, emptyMessageType );
		}

		internal void ChangeEmptyMessageType( UltraGridEmptyMessageRow emptyMessageRow, EmptyMessageUIElement.EmptyMessageType emptyMessageType )
		{
			emptyMessageRow.EmptyMessageType = emptyMessageType;
		}

		/// <summary>
		/// An empty or null list becomes null, so the caches hold null rather than zero-length
		/// arrays, and callers must check for null.
		/// </summary>
		private static UltraGridRow[] ToRowArrayHelper( System.Collections.Generic.List<UltraGridRow> list )
		{
			return list != null && list.Count > 0 ? list.ToArray() : null;
		}

		/// <summary>
		/// Adds allocated fixed rows only for the side they are fixed on.
		/// </summary>
		private void AddFixedRows( List<UltraGridRow> list, bool top )
		{
			if ( this.HasFixedRowsBeenAllocated && top == this.FixedRows.TopFixed )
			{
				foreach ( UltraGridRow row in this.FixedRows )
				{
					// A row we just added may dirty the FixedRowStyle, even to Default (which means from its parent collection).
					// In order to prevent us from adding a row to the collection while we are iterating over the fixed rows collection,
					// we should get the resolved FixedState and test that
					if ( row.FixedResolved )
						list.Add( row );
				}
			}
		}

		/// <summary>
		/// Works out the special rows and fixed rows for one side. Bottom fixed rows are added
		/// before the special-row fixing, and top fixed rows after it, so fixed data rows sit below
		/// the top special rows and above the bottom ones.
		/// </summary>
		private void CalcSpecialAndFixedRowsHelper( out System.Collections.Generic.List<UltraGridRow> outSpecialRows, out System.Collections.Generic.List<UltraGridRow> outFixedRows, bool top, UltraGridRow[] rowsToRecycle )
		{
			outSpecialRows = null;
			outFixedRows = null;

			bool includeFixedRows = this.SupportsFixedRows;

			List<UltraGridRow> fixedRows = new List<UltraGridRow>( 10 );
			List<UltraGridRow> specialRows = new List<UltraGridRow>( 5 );

			this.GetSpecialRowsHelper( specialRows, top, rowsToRecycle );

			// add the fixed rows from the previous grand verify now if needed
			if ( !top )
				this.AddFixedRows( fixedRows, top );

			if ( specialRows != null && specialRows.Count > 0 )
			{
				UltraGridRow activeAddRowFromTemplate;
				
				if ( specialRows.Contains( this.templateAddRow ) )
					activeAddRowFromTemplate = this.templateAddRow;
				else if ( specialRows.Contains( this.currentAddRow ) )
					activeAddRowFromTemplate = this.currentAddRow;
				else
					activeAddRowFromTemplate = null;

				// The add-row gets its fixed override from AllowAddNew before the scan, so the
				// FixedResolved checks below see it.
				if ( includeFixedRows && activeAddRowFromTemplate != null )
				{
					if ( AllowAddNew.FixedAddRowOnTop == this.Band.AllowAddNewResolved )
					{
						activeAddRowFromTemplate.InternalSetFixedResolvedOverride(FixedRowStyle.Top);
					}
					else if ( AllowAddNew.FixedAddRowOnBottom == this.Band.AllowAddNewResolved )
					{
						activeAddRowFromTemplate.InternalSetFixedResolvedOverride(FixedRowStyle.Bottom);
					}
					else
						activeAddRowFromTemplate.InternalSetFixedResolvedOverride(FixedRowStyle.Default);
				}
			
				// Scan the rows to see if any of the special rows should be fixed
				int start = -1, end = -1;

				// If fixed data rows are visible on this side, every special row on that side must
				// be fixed too, so no scrolling row sits between fixed ones.
				if ( top ? this.HasFixedDataRowsVisibleOnTop : this.HasFixedDataRowsVisibleOnBottom )
				{                    
					start = 0;
					end = specialRows.Count - 1;
				}
				else
				{                    
					for ( int i = 0; i < specialRows.Count; i++ )
					{
						UltraGridRow row = specialRows[i];

						// A row we just added may dirty the FixedRowStyle to Default (which means from its parent collection).
						// In order to prevent us from adding a row to the collection while we are iterating over the fixed rows 
						// collection, we should get the resolved FixedState and test that
						if ( row.FixedResolved )
						{
							if ( start < 0 )
								start = i;

							end = i;
						}
					}
				}

				for ( int i=0; i < specialRows.Count; i++ )
				{
					UltraGridRow specialRow = specialRows[i];

					bool fixSpecialRow;
				
					// On top, fixing runs from index 0 up to the last fixed special row. On the
					// bottom, it runs from the first fixed row to the end, so the fixed block
					// stays contiguous.
					if ( top ) 
						fixSpecialRow = end < 0 ? false : i <= end;
					else
						fixSpecialRow = start < 0 ? false : i >= start;

					if ( fixSpecialRow )
					{						
						specialRow.InternalSetFixedResolvedOverride(
							top ? FixedRowStyle.Top : FixedRowStyle.Bottom
							);

						fixedRows.Add( specialRow );
					}
					else if ( specialRow == this.currentAddRow )
					{
						// NOTE: If the right code has gotten through this point, then the AddRow
						// won't have Fixed state. This is because calcing specialRow fixed style
						// will return FixedRowStyle.Default which won't clear the AddRow's
						// RowFixedState.User.
						specialRows.RemoveAt(i);

						if ( start > i )
							start--;

						if ( end > i )
							end--;

						// We are removing the row so let the For loop do decrementing
						// by 1.
						//
						i--;
					}
				}
			}

			// if we're doing the top add the fixed rows now in case new fixed rows
			// got created above.
			if ( top )  
				this.AddFixedRows( fixedRows, top );

			outSpecialRows = specialRows;
			outFixedRows = fixedRows;
		}

		/// <summary>
		/// Recalculates both sides only when GrandVerifyVersion changed. The old arrays are passed
		/// in as recycle sources before they are replaced.
		/// </summary>
		internal void EnsureSpecialAndFixedRowsCacheCalculated()
		{
			if ( this.verifiedSpecialRowsCacheVersion != this.Layout.GrandVerifyVersion )
			{
				this.verifiedSpecialRowsCacheVersion = this.Layout.GrandVerifyVersion;

				this.CalcSpecialAndFixedRowsHelper( out System.Collections.Generic.List<UltraGridRow> specialRows, out System.Collections.Generic.List<UltraGridRow> fixedRows, true, this.cachedSpecialRowsTop );
				bool rowCountChanged = (fixedRows.Count != (this.cachedFixedRowsTop == null ? 0 : this.cachedFixedRowsTop.Length)) || (specialRows.Count != (this.cachedSpecialRowsTop == null ? 0 : this.cachedSpecialRowsTop.Length));
				this.cachedSpecialRowsTop = RowsCollection.ToRowArrayHelper( specialRows );
				this.cachedFixedRowsTop = RowsCollection.ToRowArrayHelper( fixedRows );

				this.CalcSpecialAndFixedRowsHelper( out specialRows, out fixedRows, false, this.cachedSpecialRowsBottom );
				rowCountChanged = rowCountChanged || (fixedRows.Count != (this.cachedFixedRowsBottom == null ? 0 : this.cachedFixedRowsBottom.Length)) || (specialRows.Count != (this.cachedSpecialRowsBottom == null ? 0 : this.cachedSpecialRowsBottom.Length));
				this.cachedSpecialRowsBottom = RowsCollection.ToRowArrayHelper( specialRows );
				this.cachedFixedRowsBottom = RowsCollection.ToRowArrayHelper( fixedRows );

				// The parent's scroll count is dirtied only when the number of special or fixed
				// rows changed.
				if ( rowCountChanged )
				{
					// Need to dirty the parent row's scroll count since the scroll count of this
					// collection changed.
					this.DirtyParentRowScrollCount( false );
				}
				
			}
		}

		internal UltraGridRow[] GetTopSpecialRows()
		{
			return this.GetSpecialRows( true );
		}

		internal UltraGridRow[] GetBottomSpecialRows()
		{
			return this.GetSpecialRows( false );
		}

		internal UltraGridRow GetSpecialRowAtIndex( int index, bool top )
		{
			if ( index >= 0 )
			{
				UltraGridRow[] specialRows = this.GetSpecialRows( top );

				if ( specialRows != null && index < specialRows.Length )
					return specialRows[index];
			}

			return null;
		}

		// SSP 8/26/04 - Virtual Binding
		// Virtual Binding.
		// 
		internal UltraGridRow GetSpecialRowAtVisibleIndex( int index, bool top )
		{
			return this.GetSpecialRowAtIndex( index, top );
		}

		internal UltraGridRow GetSpecialRowAtScrollIndex( int index, bool top )
		{
			return this.GetSpecialRowAtVisibleIndex( index, top );
		}

		internal int GetSpecialRowsCount( bool top )
		{
			UltraGridRow[] specialRows = this.GetSpecialRows( top );
			return specialRows == null ? 0 : specialRows.Length;
		}

		// SSP 8/26/04 - Virtual Binding
		// Virtual Binding.
		// 
		internal int GetSpecialRowsVisibleCount( bool top )
		{
			return this.GetSpecialRowsCount( top );
		}

		// SSP 8/26/04 - Virtual Binding
		// Virtual Binding.
		// 
		internal int GetSpecialRowsScrollCount( bool top )
		{
			return this.GetSpecialRowsVisibleCount( top );
		}

		internal int GetSpecialRowIndex( UltraGridRow specialRow, bool top )
		{
			UltraGridRow[] specialRows = this.GetSpecialRows( top );
			return null == specialRows ? -1 : Array.IndexOf( specialRows, specialRow );
		}

		// SSP 8/26/04 - Virtual Binding
		// Virtual Binding.
		// 
		internal int GetSpecialRowVisibleIndex( UltraGridRow specialRow, bool top )
		{
			return this.GetSpecialRowIndex( specialRow, top );
		}

		// SSP 8/26/04 - Virtual Binding
		// Virtual Binding.
		// 
		internal int GetSpecialRowScrollIndex( UltraGridRow specialRow, bool top )
		{
			return this.GetSpecialRowVisibleIndex( specialRow, top );
		}


		#region FixedAddRow_TranslateIndex

		// This is a helper method that can be called from getters or setters. Typically, it needs to be called by getters that need
		// to modify an index and setters that need to undo the modifications when setting the same property. This is because the index
		// needs to be modified so that the rows list index includes a variable number of special rows. For setters, the same translation
		// occured for the set property, so these values must be undone to avoid doubling up the translation.
		private int FixedAddRow_TranslateIndex( int index, bool toExternalIndexSpace )
		{
			// Need to adjust the index when the currentAddRow was inserted at a fixed location
			// to accomodate for the fix done in GetRowAtIndex/GetRowAtVisibleIndex methods
			// in an earlier change. The row after the add-row was being returned.
			//
			if ( null == this.currentAddRow )
				return index;

			UltraGridRow currRow = this.currentAddRow;

			int topSpecialRowIndex = this.GetSpecialRowIndex( currRow, true );
			int bottomSpecialRowIndex = this.GetSpecialRowIndex( currRow, false );

			if ( topSpecialRowIndex >= 0 || bottomSpecialRowIndex >= 0 )
			{
				int actualIndex = this.SparseArray.IndexOf( currRow );

				if ( actualIndex >= 0 )
				{
					// Example: 2 top special rows and the add-row at data index 3 gives
					// actualIndex 5, so external index 7 maps back to internal index 8.
					actualIndex += this.GetSpecialRowsCount( true );

					if ( index >= actualIndex )
						index += toExternalIndexSpace ? -1 : 1;
				}
			}
	
			return index;
		}

		#endregion FixedAddRow_TranslateIndex

		internal int CountIncludingSpecialRows
		{
			get
			{
				return this.GetRowCount( true );
			}
		}

		internal int GetRowIndex( UltraGridRow row, IncludeRowTypes includeRowTypes )
		{
			return this.GetRowIndex( row, IncludeRowTypes.SpecialRows == includeRowTypes );
		}

		internal int GetRowIndex( UltraGridRow row, bool includeSpecialRows )
		{
			this.EnsureNotDirty();

			int index = this.SparseArray.IndexOf( row );

			if ( includeSpecialRows )
			{
				//
				if ( row == this.currentAddRow )
				{
					int indexAmongTopSpecialRows = this.GetSpecialRowIndex( row, true );
					int indexAmontBottomSpecialRows = this.GetSpecialRowIndex( row, false );
					if ( indexAmongTopSpecialRows >= 0 || indexAmontBottomSpecialRows >= 0 )
						index = -1;
				}

				if ( index >= 0 )
					index += this.GetSpecialRowsCount( true );
                else
                {
					index = this.GetSpecialRowIndex( row, true );
					
					if ( index < 0 )
					{
						index = this.GetSpecialRowIndex( row, false );
						// A bottom special row's index comes after all top special rows and all
						// data rows.
						if ( index >= 0 )
						    index += this.GetSpecialRowsCount( true ) + this.SparseArray.Count;
					}
                }
                
				// Need to adjust the index when the currentAddRow was inserted at a fixed location
				// due to an earlier change made in GetRowAtIndex/GetRowAtVisibleIndex methods.
				//
				index = this.FixedAddRow_TranslateIndex( index, true );
			}

			return index;
		}

		internal int GetRowCount( IncludeRowTypes includeRowTypes )
		{
			return this.GetRowCount( IncludeRowTypes.SpecialRows == includeRowTypes );
		}

		internal int GetRowCount( bool includeSpecialRows )
		{
			int count = this.Count;

			if ( includeSpecialRows )
			{
				// The count includes both special sections, minus one when the add-row would
				// otherwise be counted twice.
				count += this.GetSpecialRowsCount( true ) + this.GetSpecialRowsCount( false );

				// Need to adjust the index when the currentAddRow was inserted at a fixed location
				// due to an earlier change made in GetRowAtIndex.
				//
				count = this.FixedAddRow_TranslateIndex( count, true );
			}

			return count;
		}

		internal UltraGridRow GetRowAtIndex( int index, IncludeRowTypes includeRowTypes )
		{
			return this.GetRowAtIndex( index, IncludeRowTypes.SpecialRows == includeRowTypes );
		}

		internal UltraGridRow GetRowAtIndex( int index, bool includeSpecialRows )
		{
			if ( index >= 0 )
			{			
				UltraGridRow row;

				if ( includeSpecialRows )
				{
					// Need to adjust the index when the currentAddRow was inserted at a fixed location
					// due to an earlier change made in GetRowCount method.
					//
					index = this.FixedAddRow_TranslateIndex( index, false );

					row = this.GetSpecialRowAtIndex( index, true );
					if ( row != null )
						return row;

					// After the top special rows, the index is rebased into data space, and then
					// into bottom-special space once past Count.
					index -= this.GetSpecialRowsCount( true );
				}

				int count = this.Count;
				if ( index >= 0 && index < count )
					return this[index];
				
				index -= count;

				if ( includeSpecialRows )
				{
					row = this.GetSpecialRowAtIndex( index, false );
					if ( row != null )
						return row;
				}
			}

			return null;
		}

		internal UltraGridRow GetRowAtIndexOffset( UltraGridRow row, int offset, IncludeRowTypes includeRowTypes )
		{
			return this.GetRowAtIndexOffset( row, offset, IncludeRowTypes.SpecialRows == includeRowTypes );
		}

		internal UltraGridRow GetRowAtIndexOffset( UltraGridRow row, int offset, bool includeSpecialRows )
		{
			int rowIndex = this.GetRowIndex( row, includeSpecialRows );
			if ( rowIndex < 0 )
				return null;

			rowIndex += offset;
			return this.GetRowAtIndex( rowIndex, includeSpecialRows );
		}

		internal UltraGridRow GetFirstRow( IncludeRowTypes includeRowTypes )
		{
			return this.GetFirstRow( IncludeRowTypes.SpecialRows == includeRowTypes );
		}

		internal UltraGridRow GetFirstRow( bool includeSpecialRows )
		{
			return this.GetRowAtIndex( 0, includeSpecialRows );
		}

		internal UltraGridRow GetLastRow( IncludeRowTypes includeRowTypes )
		{
			return this.GetLastRow( IncludeRowTypes.SpecialRows == includeRowTypes );
		}

		internal UltraGridRow GetLastRow( bool includeSpecialRows )
		{
			int index = this.GetRowCount( includeSpecialRows );
			return this.GetRowAtIndex( index - 1, includeSpecialRows );
		}

		internal int GroupByRowLevel
		{
			get
			{
				if ( !( this.ParentRow is UltraGridGroupByRow ) )
					return 0;

				return 1 + ((UltraGridGroupByRow)this.ParentRow).GroupByRowLevel;
			}
		}

		/// <summary>
		/// Returns true if the collection allows fixed rows and supports fixed rows as far as UI is concerned.
		/// </summary>
		internal bool SupportsFixedRows
		{
			get
			{
				UltraGridBand band = this.Band;
				UltraGridLayout layout = band == null ? null : band.Layout;
				ViewStyleBase viewStyle = layout == null ? null : layout.ViewStyleImpl;
				// Only root collections in a non-card display layout whose view style supports
				// fixed rows can have fixed rows. A null band gives a NullReferenceException on
				// CardView unless ParentRow is non-null.
				return
					this.ParentRow == null &&
					!band.CardView && viewStyle != null && viewStyle.SupportsFixedRows && layout.IsDisplayLayout;
			}
		}

		internal bool IsTemplateOrAddRowFromTemplate( UltraGridRow row )
		{            
			return row == this.templateAddRow || row == this.currentAddRow;
		}

		internal bool IsFixedAddRow( UltraGridRow row )
		{
			return this.IsTemplateOrAddRowFromTemplate( row ) && row.FixedResolved;
		}

		/// <summary>
		/// Returns true if the specified row is the last fixed row in the collection of rows that are on top. Used
		/// to determine whether border should be drawn or not.
		/// </summary>
		/// <param name="row">Row to check.</param>
		internal bool IsLastFixedRowOnTop( UltraGridRow row )
		{
			UltraGridRow[] s = this.GetFixedRows( true );
			return s != null && s.Length > 0 && s[s.Length - 1] == row;
		}

		/// <summary>
		/// Returns true if the specified row is the first fixed row in the collection of rows that are on bottom. Used
		/// to determine whether border should be drawn or not.
		/// </summary>
		/// <param name="row">Row to check.</param>
		internal bool IsFirstFixedRowOnBottom( UltraGridRow row )
		{
			UltraGridRow[] s = this.GetFixedRows( false );
			return s != null && s.Length > 0 && s[0] == row;
		}

		internal bool HasFixedRows( bool top )
		{
			UltraGridRow[] fixedRows = this.GetFixedRows( top );			
			return fixedRows != null && fixedRows.Length != 0;
		}

		internal UltraGridRow[] GetFixedRows( bool top )
		{
			this.EnsureSpecialAndFixedRowsCacheCalculated();
			return	top ? this.cachedFixedRowsTop : this.cachedFixedRowsBottom;
		}

		internal UltraGridRow GetFirstScrollableRow()
		{
			UltraGridRow row = null;

			// Returns the first non-fixed row. If every row is fixed, it returns the last one
			// checked, and it returns null for an empty collection.
			for ( int i = 0; i < this.ScrollCount; i++ )
			{
				row = this.GetRowAtScrollIndex( i );
				if ( null == row || !row.FixedResolved )
					break;
			}

			return row;
		}

		internal UltraGridRow GetLastScrollableRow()
		{
			for ( int i = this.ScrollCount - 1; i >= 0; i-- )
			{
				UltraGridRow oldRow = this.GetRowAtScrollIndex( i );
				if ( null == oldRow || !oldRow.FixedResolved )
					return oldRow;
			}

			return null;
		}

		internal bool IsLastScrollableRowNotAllocatedYet
		{
			get
			{
				// Only need to get non-fixed row that is not
				// yet allocated to trigger scrolling.
				//
				for ( int i = this.ScrollCount - 1; i >= 0; i-- )
				{
					UltraGridRow row = this.GetRowAtScrollIndex( i, false );
					if ( null == row ) 
						return true;

					if ( !row.FixedResolved ) 
						break;
				}

				return false;
			}
		}

		internal UltraGridRow GetFirstLastActivatableRow( bool first )
		{
			return this.GetFirstLastActivatableRow( first, false, false, false );
		}

		// AllowRowNavigation=ToNextRow now means the row cell should be able to navigate to. Previously it used
		// to mean the head of the SelectionStrategyRow.
		//
		private bool CanNavigateToViaSelectionStrategy( UltraGridRow row, bool shiftKeyDown, bool ctrlKeyDown )
		{
			ISelectionStrategy strategy = null != this.Layout && null != this.Layout.Grid ? ((ISelectionManager)this.Layout.Grid).GetSelectionStrategy( row ) : null;
			return null != strategy ? strategy.CanItemBeNavigatedTo( row, shiftKeyDown, ctrlKeyDown ) : false;
		}

		internal UltraGridRow GetFirstLastActivatableRow( bool first, bool checkForSelectionStrategyNavigation, bool shiftKeyDown, bool ctrlKeyDown )
		{
			UltraGridRow row = first ? this.GetFirstVisibleRow( ) : this.GetLastVisibleRow( );

			// Skips disabled rows (and, optionally, rows the selection strategy will not navigate
			// to) in the search direction. Returns null if none qualifies.
			while ( null != row &&
				( Activation.Disabled == row.ActivationResolvedInternal 
				|| ( checkForSelectionStrategyNavigation && !this.CanNavigateToViaSelectionStrategy( row, shiftKeyDown, ctrlKeyDown ) ) ) )
			{
				row = this.GetRowAtVisibleIndexOffset( row, first ? 1 : -1 );
			}

			return row;
		}


		
		/// <summary>
		/// Gets or sets whether the current add-row has been modified by the user.
		/// </summary>
		public bool AddRowModifiedByUser
		{
			get 
			{ 
				return this.CurrentAddRowModifiedByUser;
			}
			set
			{
				this.CurrentAddRowModifiedByUser = value;
			}
		}

		/// <summary>
		/// Expands all the cards in the collection.
		/// </summary>
		/// <remarks>
		/// <p class="body">This method can only be used if the band is in CardView mode and CardSettings style is set to Compressed.</p>
		/// <p class="body">For example, you could add a 'Expands all Cards' menu item to the context menu that executes the following code:
		/// <code>e.Row.ParentCollection.ExpandAllCards();</code>.</p>
		/// </remarks>
		/// <seealso cref="CollapseAllCards"/>
		/// <seealso cref="UltraGridRow.IsCardCompressed"/>
		/// <seealso cref="UltraGridBand.CardView"/>
		/// <seealso cref="UltraGridOverride.CardSettings"/>
		/// <seealso cref="CardSettings.Style"/>
		public void ExpandAllCards()
		{
			UltraGridLayout layout = this.Layout;

			UltraGridBand tempBand = this.Band;
			if ( tempBand != null ) 
				if ( !tempBand.CardView || tempBand.CardSettings.Style != CardStyle.Compressed )
					return;

			// If edit mode cannot be exited, nothing changes.
			if ( layout != null )
				if ( !layout.ExitEditModeHelper(true, true) ) 
					return;

			for ( int i = 0; i < this.Count; i++ )
				this[i].IsCardCompressed = false;
		}

		/// <summary>
		/// Collapses all the cards in the collection.
		/// </summary>
		/// <remarks>
		/// <p class="body">This method can only be used if the band is in CardView mode and CardSettings style is set to Compressed.</p>
		/// <p class="body">For example, you could add a 'Collapse all Cards' menu item to the context menu that executes the following code:
		/// <code>e.Row.ParentCollection.CollapseAllCards();</code>.</p>
		/// </remarks>
		/// <seealso cref="ExpandAllCards"/>
		/// <seealso cref="UltraGridRow.IsCardCompressed"/>
		/// <seealso cref="UltraGridBand.CardView"/>
		/// <seealso cref="UltraGridOverride.CardSettings"/>
		/// <seealso cref="CardSettings.Style"/>
		public void CollapseAllCards()
		{
			UltraGridLayout layout = this.Layout;

			UltraGridBand tempBand = this.Band;

			if ( tempBand != null ) 
				if ( !tempBand.CardView || tempBand.CardSettings.Style != CardStyle.Compressed ) 
					return;

			if ( layout != null )
				if ( !layout.ExitEditModeHelper(true, true) )
					return;

			for ( int i = 0; i < this.Count; i++ )
				this[i].IsCardCompressed = true;
		}

		internal System.Windows.Forms.CheckState GetHeaderCheckState( UltraGridColumn column )
		{
			if ( null == this.band || !this.band.Columns.Contains( column ) )
				throw new InvalidOperationException( Shared.SR.GetString("LE_RowsCollection_ColumnNotInBand") );

			// The cache is rebuilt when the band's synchronization version changes. With
			// synchronization None, the state is always Unchecked.
			if ( !this.IsCachedCheckStateValid( column ) )
			{
				System.Windows.Forms.CheckState state = column.HeaderCheckBoxSynchronizationResolved == HeaderCheckBoxSynchronization.None ? 
					System.Windows.Forms.CheckState.Unchecked : column.GetHeaderCheckedStateBasedOnCellValues( this );
				this.SetCheckStateCache( column, state, false, false );
			}

			return this.checkStateCache[column];
		}

		private bool IsCachedCheckStateValid( UltraGridColumn column )
		{
			UltraGridBand band = column.Band;

			// A version change invalidates every synchronized column's entry at once and records
			// the new version.
			if ( null != band && band.HeaderCheckBoxSynchronizationVersion != this.currentHeaderCheckBoxSynchronizationVersion &&
				HeaderCheckBoxSynchronization.None != column.HeaderCheckBoxSynchronizationResolved )
			{
				this.currentHeaderCheckBoxSynchronizationVersion = band.HeaderCheckBoxSynchronizationVersion;
				this.DirtyCheckStateCacheValidEntry( null );
				return false;
			}

			if ( !this.checkStateCacheValidHashTable.ContainsKey( column ) )
				return false;

			return this.checkStateCacheValidHashTable[column];
		}

		internal void DirtyCheckStateCacheValidEntry( UltraGridColumn column )
		{
			// A null column invalidates all synchronized columns of the band. Columns with
			// synchronization None are left untouched.
			if ( null == column )
			{
				if ( this.Band != null )
				{
					foreach ( UltraGridColumn col in this.Band.Columns )
					{
						if ( col.HeaderCheckBoxSynchronizationResolved != HeaderCheckBoxSynchronization.None )
							this.checkStateCacheValidHashTable[ col ] = false;
					}
				}
			}
			else
				this.checkStateCacheValidHashTable[ column ] = false;
		}
	}
}
