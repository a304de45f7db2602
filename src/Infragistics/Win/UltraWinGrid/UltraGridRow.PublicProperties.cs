using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.Design;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.Misc;


namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Represents a row of an UltraWinGrid control.
    /// </summary>
    public partial class UltraGridRow : ActivateableGridItemBase, IUIElementTextProvider, IUIElementProvider, ISparseArrayMultiItem, ISparseArrayItem
    {
        #region Public Properties
		#region GetSibling

		internal UltraGridRow GetSibling(SiblingRow sibling, bool spanBands, bool excludeCardBands, IncludeRowTypes includeRowTypes)
		{
			UltraGridRow siblingRow = null;
			UltraGridRow parentRow = this.ParentRow;

			// Cache reference to prevent unnecessary calculations
			RowsCollection parentCollection = this.ParentCollection;

			switch (sibling)
			{
				case SiblingRow.First:
					// With spanBands, First and Last look across all of the parent's child bands,
					// not just this row's own collection. Top-level rows have no parent, so they
					// always use the collection.
					if (spanBands && parentRow != null)
					{
						siblingRow = parentRow.ChildBands.GetFirstRow(excludeCardBands, includeRowTypes);
					}
					else
					{
						siblingRow = parentCollection.GetFirstRow(includeRowTypes);
					}
					break;

				case SiblingRow.Last:
					if (spanBands && parentRow != null)
					{
						siblingRow = parentRow.ChildBands.GetLastRow(excludeCardBands, includeRowTypes);
					}
					else
					{
						siblingRow = parentCollection.GetLastRow(includeRowTypes);
					}
					break;

				case SiblingRow.Next:

					// Try the next row in the same collection first. Child bands are crossed only
					// when this row is the last match in its own band.
					siblingRow = parentCollection.GetRowAtIndexOffset(this, 1, includeRowTypes);

					if (null == siblingRow && spanBands && parentRow != null)
					{
						UltraGridChildBand childBand = this.ParentChildBand;
						// Walk forward through the parent's child bands, skipping empty ones,
						// until a band yields a row or the bands run out.
						while (true)
						{
							childBand = parentRow.ChildBands.GetNextChildBand(childBand, excludeCardBands);

							if (null != childBand)
								siblingRow = childBand.Rows.GetFirstRow(includeRowTypes);

							// Keep looping only while no row was found and another band exists. A
							// null band ends the walk with siblingRow still null.
							if (null == siblingRow && null != childBand)
								continue;
							else
								break;
						}
					}

					break;

				case SiblingRow.Previous:

					siblingRow = parentCollection.GetRowAtIndexOffset(this, -1, includeRowTypes);

					if (null == siblingRow && spanBands && parentRow != null)
					{
						UltraGridChildBand childBand = this.ParentChildBand;
						while (true)
						{
							// Mirror of the Next case: walk backward through the child bands and
							// take the last matching row of the first band that has one.
							childBand = parentRow.ChildBands.GetPreviousChildBand(childBand, excludeCardBands);

							if (null != childBand)
								siblingRow = childBand.Rows.GetLastRow(includeRowTypes);

							if (null == siblingRow && null != childBand)
								continue;
							else
								break;

						}

					}

					break;
			}

			return siblingRow;

		}

		#endregion GetSibling
		#region ParentChildBand

		internal UltraGridChildBand ParentChildBand
		{
			get
			{
				UltraGridRow parentRow = this.ParentRow;

				if ( parentRow == null )
					return null;

				Debug.Assert(this.band != null, "No band for row!");

				// Each child band of the parent is keyed by band, so this picks the child band
				// holding this row's collection.
				return parentRow.ChildBands[this.band];
			}
		}

		#endregion ParentChildBand
		
		#region ParentCollection

		/// <summary>
		/// Returns the collection that contains this row.
		/// </summary>
		public RowsCollection ParentCollection
		{
			get
			{
				return this.parentCollection;
			}
		}


		#endregion ParentCollection
		#region IsDescendantOf
		internal bool IsDescendantOf(UltraGridRow row)
		{
			if (row != null)
			{
				UltraGridRow parentRow = this.ParentRow;
				
				if ( parentRow == row )
					return true;

				if ( parentRow != null )
				{
					return parentRow.IsDescendantOf( row );	
				}
			}

			return false;
		}
        #endregion IsDescendantOf
        #region IsTrivialDescendantOf
        internal bool IsTrivialDescendantOf(UltraGridRow row)
		{
            if (this == row)
                return true;
            // Same as IsDescendantOf, except the row itself also counts.
            return this.IsDescendantOf(row);
		}
		#endregion IsTrivialDescendantOf
		#region IsDescendantOf

		internal bool IsDescendantOf(RowsCollection rows)
		{
            // The walk starts at this row, so a row directly inside rows counts as a descendant.
            UltraGridRow row = this;
            UltraGridRow parentRow = row;

            while (parentRow != null && parentRow.ParentCollection != rows)
                parentRow = parentRow.ParentRow;

			return parentRow != null;
		}

		#endregion IsDescendantOf
		#region ParentRow

		/// <summary>
		/// Gets parent row of the associated row.
		/// </summary>
		public UltraGridRow ParentRow
		{
			get 
			{
				// ensure that the group by version on the top level rows collection is up to date
				//
				if (null != this.parentCollection)
					this.parentCollection.TopLevelRowsCollection.VerifyGroupByVersionHelper();

				if ( this.parentCollection != null )
				{
					return this.parentCollection.ParentRow;
				}

				return null;
			}
		}
        #endregion ParentRow

        #region ContainedByRows
        internal RowsCollection ContainedByRows
        {
            get
            {
                return this.parentCollection;
            }
        }
#endregion ContainedRows
		#region RowSpacingBefore

		/// <summary>
		/// Indicates the spacing between this row and the row that precedes it.
		/// </summary>
		public int RowSpacingBefore
		{
			get
			{
				return this.rowSpacingBefore;
			}

			set
			{
				// Resolved spacing is cached per row, so the layout's grand verify version is
				// bumped to make those cached values recompute. Layout can be null while the row
				// is detached.
				if ( value != this.rowSpacingBefore )
				{
					this.rowSpacingBefore = value;

					// We now need to bump the GrandVerify version when changing the row
					// spacing or row spacing size, since these values are cached.
					// Add in a test for null Layout.
					//
					if (this.Layout != null)
						this.Layout.BumpGrandVerifyVersion();


					this.NotifyPropChange( PropertyIds.RowSpacingBefore );
				}
			}
		}

		#endregion RowSpacingBefore
		#region RowSpacingAfter

		/// <summary>
		/// Indicates the spacing between this row and the row that immediately follows it.
		/// </summary>
		public int RowSpacingAfter
		{
			get
			{
				return this.rowSpacingAfter;
			}

			set
			{
				// Same rule as RowSpacingBefore: a changed value must invalidate cached resolved
				// spacing.
				if ( value != this.rowSpacingAfter )
				{
					this.rowSpacingAfter = value;

					// We now need to bump the GrandVerify version when changing the row
					// spacing or row spacing size, since these values are cached.
					// Add in a test for null Layout.
					//
					if (this.Layout != null)
						this.Layout.BumpGrandVerifyVersion();

					this.NotifyPropChange( PropertyIds.RowSpacingAfter );
				}
			}
		}

		#endregion RowSpacingAfter		
        #region RowSpacingBeforeResolved

        /// <summary>
        /// Indicates the resolved spacing between this specific row and the previous row. 
        /// </summary>
        public virtual int RowSpacingBeforeResolved
        {
            get
            {
                UltraGridLayout.CachedRowInfo rowInfo = null;
                Dictionary<UltraGridRow, UltraGridLayout.CachedRowInfo> cachedRows = null;
                if ( null != this.Layout && this.Layout.IsCachingBandInfo )
                {
                    cachedRows = this.Layout.CachedRowData;

                    if ( cachedRows.TryGetValue( this, out rowInfo ) )
                    {
                        // A cached value of -1 or less means not computed yet. Anything from 0 up
                        // is reused until the layout stops caching band info.
                        if ( rowInfo.RowSpacingBefore > -1 )
                            return rowInfo.RowSpacingBefore;
                    }
                }

                int spacingBefore = this.RowSpacingBeforeResolvedBase;

                if ( this.HasSpecialRowSeparatorBefore )
                    spacingBefore += this.BandInternal.SpecialRowSeparatorHeightResolved;

                // This next bit of code is to resolve the fact that if two rows from
                // adjecent tiers are next to each other, the row spacing will show up
                // in both tiers, so if they are both set then only the larger one should be used.
                // Remember that RowSpacingBefore and RowSpancingAfter are mutually exclusive.

                UltraGridRow parentRow = this.ParentRow;

                if ( null != parentRow )
                {
                    ViewStyleBase viewStyle = this.band.Layout.ViewStyleImpl;

                    // In multi-row-tier views, a row with no earlier sibling (special rows
                    // included) and no sibling in an earlier band sits on its parent's edge. There
                    // the larger of the two spacings is kept, not both. Example: own spacing 2 and
                    // parent 5 gives 5.
                    if ( viewStyle.HasMultiRowTiers &&
                        !this.HasPrevSibling( false, true, IncludeRowTypes.SpecialRows ) &&
                        !this.HasSiblingInPrevSiblingBand( true ) )							
                    {
                        // This recurses up the ancestors, so the first row of a deep chain can
                        // take spacing from any ancestor that also sits on an edge.
                        spacingBefore = System.Math.Max( spacingBefore, parentRow.RowSpacingBeforeResolved );
                    }
                }

                // Store the result only while the layout is caching. The same CachedRowInfo entry
                // also carries the After value, so only this field is written.
                if ( null != cachedRows )
                {
                    if ( null != rowInfo )
                        rowInfo.RowSpacingBefore = spacingBefore;
                    else
                    {
                        rowInfo = new UltraGridLayout.CachedRowInfo();
                        rowInfo.RowSpacingBefore = spacingBefore;
                        cachedRows[ this ] = rowInfo;
                    }
                }

                return spacingBefore;
            }
        }

        #endregion RowSpacingBeforeResolved
        #region RowSpacingAfterResolved

        /// <summary>
        /// Indicates the resolved spacing between this specific row and the next row.
        /// </summary>
        public virtual int RowSpacingAfterResolved
        {
            get
            {
                UltraGridLayout.CachedRowInfo rowInfo = null;
                Dictionary<UltraGridRow, UltraGridLayout.CachedRowInfo> cachedRows = null;
                if ( null != this.Layout && this.Layout.IsCachingBandInfo )
                {
                    cachedRows = this.Layout.CachedRowData;

                    if ( cachedRows.TryGetValue( this, out rowInfo ) )
                    {
                        if ( rowInfo.RowSpacingAfter > -1 )
                            return rowInfo.RowSpacingAfter;
                    }
                }

                int spacingAfter = this.RowSpacingAfterResolvedBase;

                if ( this.HasSpecialRowSeparatorAfter )
                    spacingAfter += this.BandInternal.SpecialRowSeparatorHeightResolved;

                // This next bit of code is to resolve the fact that if two rows from
                // adjecent tiers are next to each other, the row spacing will show up
                // in both tiers, so if they are both set then only the larger one should be used.
                // Remember that RowSpacingBefore and RowSpancingAfter are mutually exclusive.

                UltraGridRow parentRow = this.ParentRow;

                if ( null != parentRow )
                {
                    ViewStyleBase viewStyle = this.band.Layout.ViewStyleImpl;

                    // Mirror of the Before side's edge test, checking for later siblings and
                    // using the parent's resolved After spacing. Example: own 0 and parent 3 gives 3.
                    if ( viewStyle.HasMultiRowTiers &&
                    null == this.GetSibling( SiblingRow.Next, false, true, IncludeRowTypes.SpecialRows ) &&
                    null == this.GetSibling( SiblingRow.Next, true, true, IncludeRowTypes.SpecialRows ) )
                    {
                        spacingAfter = System.Math.Max( spacingAfter, parentRow.RowSpacingAfterResolved );
                    }
                }

                // Write back into the shared per-row cache entry, touching only the After field.
                if ( null != cachedRows )
                {
                    if ( null != rowInfo )
                        rowInfo.RowSpacingAfter = spacingAfter;
                    else
                    {
                        rowInfo = new UltraGridLayout.CachedRowInfo();
                        rowInfo.RowSpacingAfter = spacingAfter;
                        cachedRows[ this ] = rowInfo;
                    }
                }

                return spacingAfter;
            }
        }

        #endregion RowSpacingAfterResolved
		#region Height

		/// <summary>
		/// Returns or sets the row height.
		/// </summary>
		public virtual int Height
		{
			get
			{
				return this.BaseHeight;
			}

			set 
			{
				// Height is never stored directly. The band applies the resize, so band-level
				// rules on row sizing take effect.
				this.band.ResizeRow( this, value, true );
			}
		}

		#endregion Height
		#region InternalSetHiddenState
		internal void HiddenStateChanged()
		{
			this.HiddenStateChanged(true);
		}
		internal void HiddenStateChanged(bool dirtySummaries)
		{
			// if the row is being set hidden and the cell being edited is in 
			// this row then exit edit mode first
			//
			if ( this.HiddenInternal )
			{
				UltraGridCell activeCell = this.band != null 
											&& this.band.Layout != null 
											? this.band.Layout.ActiveCellInternal 
											: null;

				if ( activeCell != null
					 && activeCell.IsInEditMode
					 && this == activeCell.Row )
				{
					// Force edit mode to exit.
					//
					activeCell.ExitEditMode(false, true);
				}
			}

			// Order matters: scroll count first, then the calc manager, then summaries, then the
			// scroll position, which relies on the updated counts.
			this.NotifyScrollCountChanged();

			this.ParentCollection.NotifyCalcManager_HiddenStateChanged( this );

			// Callers that recalculate summaries themselves pass false to skip dirtying them here.
			if ( this.parentCollection != null && dirtySummaries )
				this.parentCollection.DataChanged_DirtySummaries();

			this.parentCollection.MaintainScrollPositionHelper();
		}
		#endregion InternalSetHiddenState

		#region Hidden

		/// <summary>
		/// Indicates whether the row is hidden.
		/// </summary>
		public virtual bool Hidden
		{
			get 
			{
				// Deleted rows always report hidden, whatever the hidden flag holds.
				return this.hidden || this.deleted; 
			} 
			
			set 
			{
				// Setting Hidden on a deleted row is ignored, so the flag can't change under a row
				// already hidden by deletion.
				if (value != this.hidden && !this.deleted)
				{
					this.hidden = value;

					HiddenStateChanged();

					this.NotifyPropChange( PropertyIds.Hidden );
				}
			}
		}
		#endregion Hidden
		#region AreFiltersActiveOnChildRowsAndHasChildRows
		/// <summary>
		/// Returns true if filters are active on child rows (direct and deeply nested) 
		/// and there exist child rows of this row that are visible.
		/// </summary>
		/// <returns></returns>
		private bool AreFiltersActiveOnChildRowsAndHasChildRows()
		{
			ChildBandsCollection childBands = this.ChildBands;

			if ( null != childBands )
			{
				int count = childBands.Count;

				for ( int i = 0; i < count; i++ )
				{
					UltraGridChildBand childBand = childBands[ i ];

					// If no child rows exist yet, then we need to check the child
					// band's band and see if filters are active on the band.

					if ( childBand.Rows.Count > 0 )
					{
						// If child rows have not been initialized, the band-level filter setting
						// is checked, which avoids loading the child rows just to answer this.
						if ( childBand.HaveRowsBeenInitialized )
						{
							if ( childBand.Rows.AreAnyFiltersActive )
								return true;
						}
						else
						{
							if ( childBand.Band.AreAnyBandFiltersActive )
								return true;
						}

						// A collapsed child band that holds rows also counts, because those rows
						// exist but are not shown.
						if ( null != childBand && childBand.CollapsedResolved )
							return true;
					}
				}
			}

			return false;
		}

		#endregion // AreFiltersActiveOnChildRowsAndHasChildRows

		#region ApplyFilters
		internal virtual void ApplyFilters( ColumnFiltersCollection columnFilters )
		{
			// With no filter action set, the cached state is left untouched, so it stays -1 if it
			// was never evaluated.
			if (this.Band.RowFilterActionResolved == RowFilterAction.None)
				return;

			if (this.IsAddRow)
				return;

			// Non-data rows (group-by, special rows) are never filtered out. They are marked as
			// passing so the cache leaves -1.
			if (!this.IsDataRow)
			{
				this.InternalIsFilteredOut = false;
				return;
			}

            // A null filter collection means no filtering, so the row passes.
            this.InternalIsFilteredOut = columnFilters != null ? !columnFilters.DoesRowPassFilters(this) : false;


			UltraGridBase grid = this.Layout.Grid;
			if (grid != null)
			{	
				// let the user override the processing
				FilterRowEventArgs args = new FilterRowEventArgs( this, this.InternalIsFilteredOut );
				// The FilterRow event can overrule the computed result. Whatever the handler
				// leaves in RowFilteredOut is the value cached.
				grid.FireCommonEvent( CommonEventIds.FilterRow, args);
				this.InternalIsFilteredOut = args.RowFilteredOut;
			}
		}

		
		#endregion	// ApplyFilters

		#region InternalIsFilteredOut
		internal bool InternalIsFilteredOut
		{
			// use an sbyte instead of bool since before a filter has been applied
			// we want to recognize this case. This would not be necessary
			// for internal use, but sicne IsFilteredOut is exposed as a regular
			// bool we want to make sure that it retrieves the correct resolved
			// value in this case which is lazy calc whether we have any filters
			// in effect. 
			get
			{
				// Tri-state cache: -1 means not yet evaluated, 0 means filtered out, 1 means it
				// passes. This getter reports -1 as not filtered out; IsFilteredOut is the path
				// that resolves -1 lazily.
				return 0 == this.cachedIsFilteredOut;
			}
			set
			{
				// Only 0 or 1 is ever written here, so once assigned, the cache no longer reads as
				// unevaluated (-1).
				this.cachedIsFilteredOut = (sbyte)(value ? 0 : 1);
			}
		}

		#endregion  // InternalIsFilteredOut 

		#region IsFilteredOut
		
		/// <summary>
		/// Indicates whether the row is filtered out.
		/// </summary>
		public bool IsFilteredOut
		{
			get
			{
			
				if (this.parentCollection != null)
				{

					// Let the collection re-evaluate or reset stale filter state before the cache
					// is read, so an outdated 0/1 is not returned.
					this.parentCollection.EnsureFiltersEvaluated();

					// -1 means no filter pass has covered this row yet. Evaluate it now against
					// the collection's active filters.
					if ( -1 == this.cachedIsFilteredOut )
					{
						this.ApplyFilters	( this.parentCollection.ActiveColumnFilters );

						// Hidden-state listeners are told only when the lazy evaluation hides the
						// row. A passing row keeps the visibility it already had.
						if ( this.InternalIsFilteredOut )
							this.HiddenStateChanged();
					}
				}

				return (0 == this.cachedIsFilteredOut);

			}
		}

		#endregion IsFilteredOut
		#region MeetsCriteria

		private void ValidateNotGroupByRow()
		{
			if ( this is UltraGridGroupByRow )
				throw new NotSupportedException(SR.GetString("LER_NotSupportedException_347"));
		}
		/// <summary>
		/// Determines whether the associated row satisfies the given <see cref="FilterCondition"/>.
		/// </summary>
		/// <param name="filterCondition">Filter condition that needs to be tested for.</param>
		/// <returns>Returns true if the associated row satisfies the filter condition specified by the <paramref name="filterCondition"/> parameter; false otherwise.</returns>
		/// <remarks>
		/// <p class="body">Use this method to test the associated row against a <see cref="FilterCondition"/> object. If the row satisifes the filter then this method returns true, false otherwise.</p>
		/// </remarks>
		/// <exception cref="NotSupportedException">Row filtering is not supported on UltraGridGroupByRow objects. Calling this method on an UltraGridGroupByRow object will cause it to throw an exception.</exception>
		/// <exception cref="ArgumentNullException"> <paramref name="filterCondition"/> must be a non null value and must belong to the same band to which the associated row belongs. </exception>
		/// <exception cref="ArgumentException"> <paramref name="filterCondition"/> must be a non null value and must belong to the same band to which the associated row belongs. </exception>
		public bool MeetsCriteria( FilterCondition filterCondition )
		{
			this.ValidateNotGroupByRow();

			if ( filterCondition == null )
				throw new ArgumentNullException("filterCondition");

			// A condition from another band refers to columns this row does not have, so it is
			// rejected.
			if ( filterCondition.Column.Band != this.Band )
				throw new ArgumentException( SR.GetString("LER_ArgumentException_11"), "filterCondition" );

			return filterCondition.MeetsCriteria( this );
		}

		/// <summary>
		/// Determines whether the associated row satisfies the supplied <see cref="FilterCondition"/> objects
		/// </summary>
		/// <param name="filterConditions">Filter conditions that the row needs to be tested against.</param>
		/// <param name="logicalOperator">Indicates the boolean relationship (And/Or) between the supplied filter conditions. Please see the topic <seealso cref="FilterLogicalOperator" /> for more information.</param>
		/// <returns>Returns true if the associated row satisfies the supplied filter conditions; false otherwise.</returns>
		/// <remarks>
		/// <p class="body">Use this method to test the associated row against <see cref="FilterCondition"/> objects. The <paramref name="filterConditions" /> specifies the array containing the filter conditions against which the row needs to be tested. It uses the AND/OR boolean operator specified by the <paramref name="logicalOperator"/> parameter, to combine the multiple filter conditions. For more information on how filtering works with the FilterLogicalOperator, please see the topic <seealso cref="FilterLogicalOperator">FilterLogicalOperator Enumeration</seealso>.
		/// </p>
		/// </remarks>
		/// <exception cref="NotSupportedException">Row filtering is not supported on UltraGridGroupByRow objects. Calling this method on an UltraGridGroupByRow object will cause it to throw an exception.</exception>
		/// <exception cref="InvalidEnumArgumentException"> <paramref name="logicalOperator"/> must be a valid <see cref="FilterLogicalOperator"/> constant.</exception>
		/// <exception cref="ArgumentNullException"> <paramref name="filterConditions"/> must not be null.</exception>
		/// <exception cref="ArgumentException"> Each member of the <paramref name="filterConditions"/> array must be a valid <see cref="FilterCondition" /> object, and they must all belong to the same band. The <paramref name="filterConditions"/> array must also contain at least one <see cref="FilterCondition"/> object.</exception>
		public bool MeetsCriteria( FilterCondition [] filterConditions, FilterLogicalOperator logicalOperator )
		{
			this.ValidateNotGroupByRow();

			// Undefined operator values are rejected before anything else, so the loop below only
			// ever sees And or Or.
			if ( !Enum.IsDefined( typeof( FilterLogicalOperator ), logicalOperator ) )
				throw new InvalidEnumArgumentException("logicalOperator", (int)logicalOperator, typeof(FilterComparisionOperator));

			if ( filterConditions == null )
				throw new ArgumentNullException("filterConditions");

			if ( filterConditions.Length == 0 )
				throw new ArgumentException( SR.GetString("LER_ArgumentException_12"), "filterConditions" );

			for ( int i = 0; i < filterConditions.Length; i++ ) 
			{
				// And stops at the first failing condition and Or at the first passing one.
				// Example: Or over (false, true, x) never evaluates x.
				if ( logicalOperator == FilterLogicalOperator.And ) 
				{
					if( !this.MeetsCriteria( filterConditions[i] ) ) 
						return false;
				}
				else if ( FilterLogicalOperator.Or == logicalOperator )
				{
					if( this.MeetsCriteria( filterConditions[i] ) ) 
						return true;
				}
			}

			// Reaching this point means And found no failure, so the result is true; Or found no
			// match, so the result is false.
			if( logicalOperator == FilterLogicalOperator.And ) 
				return true;

			return false;
		}

		/// <summary>
		/// Determines whether the associated row satisfies the supplied <see cref="ColumnFilter"/> object.
		/// </summary>
		/// <param name="columnFilter">The column filter that the row needs to be tested against.</param>
		/// <returns>Returns true if the associated row satisfies the supplied filter; false otherwise.</returns>
		/// <remarks>
		/// <p class="body">Use this method to test the associated row against a <see cref="ColumnFilter"/> object.</p>
		/// </remarks>
		/// <exception cref="NotSupportedException">Row filtering is not supported on UltraGridGroupByRow objects. Calling this method on an UltraGridGroupByRow object will cause it to throw an exception.</exception>
		/// <exception cref="ArgumentNullException"> <paramref name="columnFilter"/> must not be null.</exception>
		/// <exception cref="ArgumentException"> <paramref name="columnFilter"/> must be a valid <see cref="ColumnFilter" /> object, and it must belong to the same band to which the associated row belongs. It must also contain at least one FilterCondition object in its FilterConditions collection.</exception>
		public bool MeetsCriteria( ColumnFilter columnFilter )
		{
			this.ValidateNotGroupByRow();

			if ( null == columnFilter )
				throw new ArgumentNullException( "columnFilter" );

			if ( columnFilter.Column.Band != this.Band )
				throw new ArgumentException( SR.GetString("LER_ArgumentException_13"), "columnFilter" );

			// An empty filter would otherwise fall through to the And/Or default. It is rejected
			// instead.
			if ( columnFilter.FilterConditions.Count <= 0 )
				throw new ArgumentException( SR.GetString("LER_ArgumentException_14"), "columnFilter" );

			// Conditions are copied into an array so the array overload's checks and short-circuit
			// logic are reused.
			FilterCondition [] conds =  new FilterCondition[ columnFilter.FilterConditions.Count ];
			for ( int i = 0; i < columnFilter.FilterConditions.Count; i++ )
				conds[i] = columnFilter.FilterConditions[i];

			return this.MeetsCriteria( conds, columnFilter.LogicalOperator );
		}

		/// <summary>
		/// Determines whether the associated row satisfies the supplied <see cref="ColumnFilter"/> objects.
		/// </summary>
		/// <param name="columnFilters">Column filters that the row needs to be tested against.</param>
		/// <param name="logicalOperator">Indicates the boolean relationship (And/Or) between the supplied column filters. Please see the topic <seealso cref="FilterLogicalOperator" /> for more information.</param>
		/// <returns>Returns true if the associated row satisfies the supplied column filters; false otherwise.</returns>
		/// <remarks>
		/// <p class="body">Use this method to test the associated row against <see cref="ColumnFilter"/> objects. The <paramref name="columnFilters" /> specifies the array containing the column filters against which the row needs to be tested. It uses the AND/OR boolean operator specified by the <paramref name="logicalOperator"/> parameter, to combine the multiple column filters. For more information on how filtering works with the FilterLogicalOperator, please see the topic <seealso cref="FilterLogicalOperator">FilterLogicalOperator Enumeration</seealso>.
		/// </p>
		/// </remarks>
		/// <exception cref="NotSupportedException">Row filtering is not supported on UltraGridGroupByRow objects. Calling this method on an UltraGridGroupByRow object will cause it to throw an exception.</exception>
		/// <exception cref="InvalidEnumArgumentException"> <paramref name="logicalOperator"/> must be a valid <see cref="FilterLogicalOperator"/> constant.</exception>
		/// <exception cref="ArgumentNullException"> <paramref name="columnFilters"/> must not be null.</exception>
		/// <exception cref="ArgumentException"> Each member of the <paramref name="columnFilters"/> array must be a valid <see cref="ColumnFilter" /> object, and they must all belong to the same band. The <paramref name="columnFilters"/> array must also contain at least one <see cref="ColumnFilter"/> object.</exception>
		public bool MeetsCriteria( ColumnFilter [] columnFilters, FilterLogicalOperator logicalOperator )
		{
			this.ValidateNotGroupByRow();

			if ( null == columnFilters )
				throw new ArgumentNullException( "columnFilters" );

			// Column filters are validated one at a time in the single-filter overload, so each
			// one must also belong to this band and hold at least one condition.
			if ( columnFilters.Length == 0 )
				throw new ArgumentException( "ColumnFilters must contain at least one value ColumnFilter.", "columnFilters" );

			if ( !Enum.IsDefined( typeof( FilterLogicalOperator ), logicalOperator) )
				throw new InvalidEnumArgumentException( "logicalOperator", (int)logicalOperator, typeof( FilterComparisionOperator ) );

			// Same short-circuit rule as the condition overload: And stops at the first false and
			// Or at the first true.
			for ( int i = 0; i < columnFilters.Length; i++ )
			{
				if ( logicalOperator == FilterLogicalOperator.And )
				{
					if ( !this.MeetsCriteria( columnFilters[i] ) ) 
						return false;
				}
				else if ( FilterLogicalOperator.Or == logicalOperator )
				{
					if ( this.MeetsCriteria( columnFilters[i] ) )
						return true;
				}
			}

			if ( logicalOperator == FilterLogicalOperator.And ) 
				return true;

			return false;
		}
		#endregion	// MeetsCriteria

		#region HasFilters

		internal bool HasFilters
		{
			get
			{
				if ( this.ParentCollection != null )
					return this.ParentCollection.AreAnyFiltersActive;
				
				return false;
			}
		}

		#endregion  // HasFilters

		#region HiddenInternal

		internal bool HiddenInternal
		{
			get
			{
				UltraGridChildBand childBand = this.ParentChildBand;
				
				// A collapsed parent child band hides every row in it except the placeholder row,
				// which stays visible to stand for the collapsed band.
				if ( null != childBand && childBand.CollapsedResolved && !this.IsPlaceHolderRow)
					return true;
				// A filtered-out row is hidden only when the band's filter action hides such rows.
				// Other actions leave it visible.
				if ( !this.Hidden &&
					 !( this.IsFilteredOut && RowFilterAction.HideFilteredOutRows == this.BandInternal.RowFilterActionResolved ) ) 
				{
					// The template add row shows only when its collection allows it.
					if ( this.IsTemplateAddRow )
						return ! this.ParentCollection.IsTemplateAddRowVisible;

					return false;
				}

				return true;
			}

		}

		#endregion // HiddenInternal

		#region HiddenResolved

		/// <summary>
		/// Indicates whether the associated row is hidden.
		/// </summary>
		public virtual bool HiddenResolved
		{
			get
			{
				if ( this.HiddenInternal )
					return true;

				// Band visibility and every ancestor's visibility are checked too, so a row under
				// a hidden parent resolves as hidden.
				if ( this.BandInternal.HiddenResolved )
					return true;

				UltraGridRow parentRow = this.ParentRow;

				if ( parentRow != null )
					return parentRow.HiddenResolved;

				return false;
			}
		}

		#endregion HiddenResolved

		#region IsAlternate

		/// <summary>
		/// Indicates whether the row is alternate colored.
		/// </summary>
		public bool IsAlternate
		{
			get
			{
				// Alternation follows the visible index, so hidden rows do not break the pattern.
				// Example: index 3 is alternate. -1 (not visible) is never alternate.
				int visIndex = this.ParentCollection.GetVisibleIndex( this, false );

				return visIndex >= 0 ? visIndex % 2 != 0 : false;
			}
		}
		#endregion IsAlternate
		#region Activation
		/// <summary>
		/// Gets or sets a value indicating whether a row can be activated and/or selected
		/// </summary>
		public Activation Activation
		{
			get
			{
				UltraGridBase grid = this.Layout != null ? this.Layout.Grid : null;
				// A per-row activation supplied by the grid takes precedence over the value stored
				// on the row.
				Activation? rowActivation = grid != null ? grid.GetRowActivation(this) : null;

				if (rowActivation != null)
					return rowActivation.Value;

				return this.activation;
			}
			set
			{
				if ( this.activation != value )
				{
					// Only defined Activation values are accepted. The check runs only when the
					// value actually changes.
					if ( !Enum.IsDefined( typeof( Activation ), value ) )
						throw new System.ArgumentException(SR.GetString("LE_ArgumentException_32"));

					this.activation = value;

					// Activation affects how the row is drawn, so every region showing it is
					// invalidated.
					this.InvalidateItemAllRegions(true);

					this.NotifyPropChange( PropertyIds.Activation );
				}
			}
		}

		#endregion Activation

		#region Appearance

		/// <summary>
		/// Gets or sets the default appearance for the associated row.
		/// </summary>
		public Appearance Appearance
		{
			get
			{				
                // Created on first access and hooked so sub-property changes reach the row.
                // Reading the property therefore makes HasAppearance true.
                if ( this.appearance == null )
                
                {
				
					this.appearance = new Appearance();
				
					this.appearance.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.appearance;
			}
			set
			{
				if(this.appearance != value)
				{
					UltraGridLayout layout = this.Layout;

					// Unhook the old appearance and remove it from the layout's multicast registry
					// before swapping, so it no longer notifies this row.
					if(this.appearance != null)
					{
						this.appearance.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

						if(null != layout)						
							this.Layout.RemoveMulticastAppearance(this.appearance, this);
					}

					this.appearance = value;

					// A lazily created appearance from the getter is not registered here. Only one
					// assigned through the setter, with a layout present, is registered.
					if(this.appearance != null  && null != layout)					
						this.Layout.SetMulticastAppearance(this.appearance, this);					

					this.NotifyPropChange( PropertyIds.Appearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the appearance of the associated row is set explicitly, false otherwise.
		/// </summary>
		public bool HasAppearance
		{
			get
			{
				return (null != this.appearance);
			}
      	}
		#endregion Appearance
		#region CellAppearance
	    /// <summary>
		/// Gets or sets a default cell appearance is applied to all cells in the associated row, unless its specifically overridden by a cell or by column appearances.
		/// </summary>
		public Appearance CellAppearance
		{
			get
			{				
                // Same lazy pattern as Appearance: reading the property creates it, and after that
                // HasCellAppearance reports true.
                if ( this.cellAppearance == null )
                {
				
					this.cellAppearance = new Appearance();
				
					this.cellAppearance.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.cellAppearance;
			}
			set
			{
				if(this.cellAppearance != value)
				{
					UltraGridLayout layout = this.Layout;

					if(this.cellAppearance != null)
					{
						this.cellAppearance.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

						if(null != layout)
							this.Layout.RemoveMulticastAppearance(this.cellAppearance, this);
					}

					this.cellAppearance = value;

					if(this.cellAppearance != null && null != layout)					
						this.Layout.SetMulticastAppearance(this.cellAppearance, this);
                    
					this.NotifyPropChange( PropertyIds.CellAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the cell appearance of the associated row is set explicitly, false otherwise.
		/// </summary>
		public bool HasCellAppearance
		{
			get
			{
				return (null != this.cellAppearance);
			}
		}	
		#endregion CellAppearance
		#region AutoPreviewHidden

		/// <summary>
		/// Indicates whether the row's preview area is hidden.
		/// </summary>
		public bool AutoPreviewHidden
		{
			get
			{
				return this.autoPreviewHidden;
			}
			set
			{
				if( this.autoPreviewHidden != value )
				{
					this.autoPreviewHidden = value;
					this.NotifyPropChange( PropertyIds.AutoPreviewHidden );
				}
			}
		}

		#endregion AutoPreviewHidden
		#region DataChanged

		/// <summary>
		/// Returns true if the associated row's data has been changed but not committed yet.
		/// </summary>
		public bool DataChanged
		{
			get 
			{
				UltraGridCell activeCell = this.Layout != null ? this.Layout.ActiveCell : null;

				// An uncommitted edit in the active cell of this row counts as a change even
				// before it reaches the row.
				if ( null != activeCell && this == activeCell.Row && activeCell.EditValueChanged )
					return true;
				
				return dataChanged;
			}
		}

		#endregion DataChanged
		#region CardCaption

		/// <summary>
		/// Indicates the text displayed as the caption of the associated row's card in card view.
		/// </summary>
		public virtual string CardCaption
		{
			get
			{
				// An explicit non-empty caption wins. An empty string falls through to the caption
				// field.
				if ( null != this.cardCaption && 0 < this.cardCaption.Length )
					return this.cardCaption;

				string captionColName = this.band.CardSettings.CaptionField;

				if ( null != captionColName && 0 < captionColName.Length )
				{
					UltraGridColumn captionCol = null;
					// A lookup failure is rethrown as an ArgumentException carrying the field
					// name. A name that simply doesn't exist gives null, not an exception.
					try
					{
						if ( this.band.Columns.Exists( captionColName ) )
							captionCol = this.band.Columns[ captionColName ];
					}
						// catch any Exceptions and re-throw a more specific Exception to make the error
						// more understandable
						//
					catch ( Exception )
					{
						throw new System.ArgumentException(SR.GetString("LER_Exception_315", captionColName));
					}

					if ( null != captionCol )
						return this.GetCellText( captionCol );
				}

				return null;
            }

			set
			{
				if ( this.cardCaption != value )
				{
					this.cardCaption = value;
					this.NotifyPropChange( PropertyIds.CardCaption );
				}
			}
		}

		#endregion CardCaption
		#region CardHeight

		/// <summary>
		/// Gets the calculated height of a single card. The calculated height is based on which columns are displayed on the card, 
		/// as well as the heights needed for those columns. A column's height can be set by using the Column.CardCellHeight property. 
		/// Columns having a negative or zero value for their CardCellHeight property will not be accounted for. The height of a card is 
		/// based on its CardViewStyle.
		/// </summary>
		internal int CardHeight
		{
			get
			{
				// Label styles use a fixed band height. The Compressed style picks the compressed
				// or full height per row.
				switch ( this.band.CardSettings.StyleResolved )
				{
					case CardStyle.MergedLabels:
					case CardStyle.StandardLabels:
						return this.band.CardHeight;

					case CardStyle.Compressed:
						return this.IsCardCompressed ? this.Band.CardHeightCompressed : this.Band.CardHeight;
				}

				// variable height cards are measured from the columns that are displayed
				// on the card and cached until the next draw
				//
				if ( this.cachedCardHeight < 1 || this.drawSequence != this.Layout.DrawSequence )
				{
					int cellsHeight = 0;

					for ( int i = 0; i < this.band.OrderedHeaders.Count; i++ )
					{
						HeaderBase header = this.band.OrderedHeaders[ i ];

						if ( header.Hidden )
							continue;

						GroupHeader groupHeader = header as GroupHeader;

						if ( null != groupHeader )
						{
							// A visible group contributes each of its visible columns that show a
							// value on this card.
							foreach ( UltraGridColumn column in groupHeader.Group.ColumnsResolved )
							{
								if ( !column.HiddenResolved && column.ShouldCellValueBeDisplayedInCard( this ) )
									cellsHeight += column.CardCellHeight;
							}

							continue;
						}

						ColumnHeader columnHeader = header as ColumnHeader;

						if ( null != columnHeader && columnHeader.Column.ShouldCellValueBeDisplayedInCard( this ) )
							cellsHeight += columnHeader.Column.CardCellHeight;
					}

					int borderThickness = this.Layout.GetBorderThickness( this.band.BorderStyleRowResolved );

					// Cells plus caption plus a border on each side. Example: cells 60, caption
					// 20, border 1 gives 82.
					this.cachedCardHeight = cellsHeight + this.band.CardCaptionHeight + 2 * borderThickness;
				}

				// The draw sequence is stamped even on a cache hit, so the value stays valid for
				// the rest of this draw.
				this.drawSequence = this.Layout.DrawSequence;

				return this.cachedCardHeight;
			}
		}

		#endregion CardHeight
		#region Description

		/// <summary>
		/// Gets or sets a value that specifies the text that will be displayed in the row's
		/// description area. If tiered rows are displayed this text spans all the tiers of 
		/// the row.
		/// </summary>
		public virtual string Description
		{
			get
			{				
				// Same resolution as CardCaption: explicit text first, then the AutoPreviewField
				// column's cell text, else null.
				if ( null != this.description && 0 < this.description.Length )
					return this.description;

				string descColName = this.band.AutoPreviewField;

				if ( null != descColName && 0 < descColName.Length )
				{
					UltraGridColumn descCol = null;
					try
					{
						if ( this.band.Columns.Exists( descColName ) )
							descCol = this.band.Columns[ descColName ];
					}
						// catch any Exceptions and re-throw a more specific Exception to make the error
						// more understandable
						//
					catch ( Exception )
					{
						throw new System.ArgumentException(SR.GetString("LER_Exception_315", descColName));
					}

					if ( null != descCol )
						return this.GetCellText( descCol );
				}

				return null;
			}
			
			set
			{ 
				if ( this.description != value )
				{
					this.description = value;
                    if (this.Layout != null)
                    {
                        UIElement mainElement = this.Layout.UIElementInternal;

                        // The grid element is dirtied only if this row currently has a UI element,
                        // so off-screen rows cause no redraw.
                        if (mainElement != null)
                        {
                            UIElement rowElem = mainElement.GetDescendant(typeof(RowUIElementBase), this);

                            if (rowElem != null)
                                this.Layout.DirtyGridElement(true);
                        }
                    }
					this.NotifyPropChange( PropertyIds.Description );
				}
			}
		}

		#endregion Description

		#region Expanded
		/// <summary>
		/// Indicates whether the row is expanded.
		/// </summary>
		public bool Expanded
		{
			get
			{
				return this.expanded;
			}
			set
			{
				UltraGrid grid = this.Band.Layout.Grid as UltraGrid;

				// Expansion events exist only on the full grid control. Other grid bases throw
				// even when the value would not change.
				if ( grid == null )
					throw new NotSupportedException(SR.GetString("LE_NotSupportedException_230"));

				if ( this.expanded != value )
				{
					// Fire BeforeRowExpanded/BeforeRowCollapsed events.
					//
					CancelableRowEventArgs e = new CancelableRowEventArgs( this );

					if ( value )
						grid.FireEvent( GridEventIds.BeforeRowExpanded, e );
					else
						grid.FireEvent( GridEventIds.BeforeRowCollapsed, e );

					// If the event wasn't cancelled then set ExpandState of this row to the
					// specified state. Also fire AfterRowExpanded/AfterRowCollapsed events.
					// 
					if ( e.Cancel )
						return;

					this.expanded = value;
					// State changes first, then scroll count and property notification, and only
					// then the After event, so handlers see the new state.
					this.NotifyScrollCountChanged();
					this.NotifyPropChange( PropertyIds.Expanded );

					RowEventArgs e2 = new RowEventArgs( this );

					if ( value )
						grid.FireEvent( GridEventIds.AfterRowExpanded, e2 );
					else
						grid.FireEvent( GridEventIds.AfterRowCollapsed, e2 );
				}
			}
		}
		#endregion Expanded
		#region IsExpandable
		/// <summary>
		/// Indicates whether the associated row is expandable. Returns true if the row has an expansion indicator, false otherwise.
		/// </summary>
		public virtual bool IsExpandable
		{
			get
			{
                // Non-expandable bands, cards and rows without child bands never expand.
                if (false == this.Band.Expandable ||
                    this.IsCard	||
                    false == this.Band.HasChildBands(true))
                    return false;

                if (ShowExpansionIndicator.CheckOnExpand == Band.ExpansionIndicatorResolved)
                {
                    // if no child bands were created then we know the row is expandable
                    if (null == this.childBands)
                        return true;

                    // With CheckOnExpand, a visible child band whose rows are not loaded yet
                    // counts as expandable, which avoids loading rows just to draw an indicator.
                    for (int i = 0; i < childBands.Count; i++)
                    {
                        UltraGridChildBand childBand = childBands[i];

                        // if the ChildBand Rows have not been initialized yet and the
                        // band is not hidden then we return true now so as not to
                        // waste unnecessary cycles initializing child rows
                        //
                        if (childBand.HaveRowsBeenInitialized == false &&
                            childBand.Band.HiddenResolved == false)
                            return true;
                    }
                }

                // if HasChild returns true there there definately is a child row that
                // is visible to the user and is a data row (not an add row, filter row, etc.)
                if (this.HasChild(true, IncludeRowTypes.SpecialRows))
                    return true;

                // Check to see if the user has enabled filtering on the child row
                // but hasn't populated any rows. If so, the row is expandable because
                // we don't know if any child rows will match the new filter conditions
                return this.AreFiltersActiveOnChildRowsAndHasChildRows();
            }
		}

		#endregion IsExpandable	
		#region HasExpansionIndicator

		/// <summary>
		/// Indicates whether the associated row has an expansion indicator.
		/// </summary>
		public virtual bool HasExpansionIndicator
		{
			get
			{
                // Template, unmodified or fixed add rows and filter, summary and empty-message
                // rows never show an indicator.
                if (this.IsTemplateAddRow ||
                    this.IsUnModifiedAddRowFromTemplate ||
                    (this.IsAddRowFromTemplate && this.FixedResolved) ||
                    this.IsFilterRow || 
                    this.IsSummaryRow ||
                    this.IsEmptyMessageRow)
                    return false;

                ShowExpansionIndicator showExpansionIndicator = this.expansionIndicator == ShowExpansionIndicator.Default
                    ? this.Band.ExpansionIndicatorResolved
                    : this.expansionIndicator;

                // Default resolves first to the band's setting, then to CheckOnExpand only in
                // multi-band views. Single-band views show none.
                if ( showExpansionIndicator == ShowExpansionIndicator.Default )
                {
                    if (this.Layout.ViewStyleImpl.IsMultiBandDisplay)
                    {
                        showExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
                    }
                    else
                    {
                        return false;
                    }
                }

                switch (showExpansionIndicator)
                {
                    case ShowExpansionIndicator.Never:
                        return false;

                    case ShowExpansionIndicator.Always:
                        return true;

                    case ShowExpansionIndicator.CheckOnDisplay:
                        if (this.band.GetChildBandCount(true) < 1)
                            return false;

                        // With CheckOnDisplay, a collapsed row that has child bands always shows
                        // the indicator. An expanded one falls through to the real child check.
                        if (!this.expanded)
                            return true;

                        break;
                }

                // if HasChild returns true there there definately is a child row that
                // is visible to the user and is a data row (not an add row, filter row, etc.)
                if (this.HasChild(true, IncludeRowTypes.SpecialRows))
                    return true;

                // Check to see if the user has enabled filtering on the child row
                // but hasn't populated any rows. If so, the row is expandable because
                // we don't know if any child rows will match the new filter conditions
                return this.AreFiltersActiveOnChildRowsAndHasChildRows();
			}
		}
			
		#endregion HasExpansionIndicator

		#region IsExpanded

		/// <summary>
		/// Indicates whether the row is expanded. Returns true if the row is expanded, false otherwise.
		/// </summary>
		public bool IsExpanded
		{
			get
			{
				return this.expanded;
			}
		}
		#endregion IsExpanded
		#region ShowAsExpanded
		/// <summary>
		/// Returns the expanded state of the row. If the row doesn't have an expansion indicator then 
		/// it returns the IsExpanded property otherwise it returns the Expanded property.
		/// </summary>
		public bool ShowAsExpanded
		{
			get
			{
				// Both branches currently read the same expanded field.
				return this.HasExpansionIndicator ? this.expanded : this.IsExpanded;
			}
		}
		#endregion ShowAsExpanded

		#region ExpansionIndicator
		/// <summary>
		/// Gets or sets a value that specifies when the expansion indicator is displayed.
		/// </summary>
		public ShowExpansionIndicator ExpansionIndicator
		{
			get
			{
				return this.expansionIndicator;
			}

			set
			{
				if ( this.expansionIndicator != value )
				{
					if ( !Enum.IsDefined( typeof( ShowExpansionIndicator ), value ) )
						throw new ArgumentException(SR.GetString("LE_ArgumentException_231"));

					this.expansionIndicator = value;

					this.NotifyPropChange( PropertyIds.ExpansionIndicator );
				}
			}
		}
		#endregion ExpansionIndicator
		#region FixedHeight

		/// <summary>
		/// Gets or sets a value that indicates whether the row height is fixed.
		/// </summary>
		public DefaultableBoolean FixedHeight
		{
			get
			{
				return this.fixedHeight;
			}

			set
			{
				if ( this.fixedHeight != value )
				{
					if ( !Enum.IsDefined( typeof( DefaultableBoolean ), value ) )
						throw new ArgumentException(SR.GetString("LE_ArgumentException_232"));

					this.fixedHeight = value;

					this.NotifyPropChange( PropertyIds.FixedHeight );
				}
			}
		}

		#endregion FixedHeight
        #region IsFixedHeight
        internal virtual bool IsFixedHeight
        {
            get
            {
                // only allow resizing in the designer.
                //
                if (this.Layout.Grid.DesignMode)
                    return true;

                bool val = true;

                switch (this.fixedHeight)
                {
                    // Default defers to the band's row sizing setting.
                    case DefaultableBoolean.Default:
                        val = this.Band.IsRowSizingFixed;
                        break;
                    case DefaultableBoolean.True:
                        val = true;
                        break;
                    case DefaultableBoolean.False:
                        val = false;
                        break;
                }

                return val;
            }
        }
		#endregion IsFixedHeight
        #region RowSelectorAppearance
        /// <summary>
        /// Gets or sets the appearance for the associated row selector for the associated row.
        /// </summary>
        public Appearance RowSelectorAppearance
        {
			get
			{				
                if ( this.rowSelectorAppearance == null )
                {
				
					this.rowSelectorAppearance = new Appearance();
				
					this.rowSelectorAppearance.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                }

				return this.rowSelectorAppearance;
			}
			set
			{
				if(this.rowSelectorAppearance != value)
				{
					if(this.rowSelectorAppearance != null)
					{
						this.rowSelectorAppearance.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
					
						if(null != this.Layout)
							this.Layout.RemoveMulticastAppearance(this.rowSelectorAppearance, this);
					}

					this.rowSelectorAppearance = value;

					if(this.rowSelectorAppearance != null && null != this.Layout)					
						this.Layout.SetMulticastAppearance(this.rowSelectorAppearance, this);

					this.NotifyPropChange( PropertyIds.RowSelectorAppearance);
				}
			}
        }

        /// <summary>
        /// Returns true if the row selector appearance of the associated row is set explicitly, false otherwise.
        /// </summary>
        public bool HasRowSelectorAppearance
        {
            get
            {
                return this.rowSelectorAppearance != null;
            }
        }
        #endregion RowSelectorAppearance
        #region PreviewAppearance
        /// <summary>
        /// Gets or sets the appearance object that determines the display settings for the row preview area.
        /// </summary>
        public Appearance PreviewAppearance
        {
			get
			{				
                if ( this.previewAppearance == null )
                {
				
					this.previewAppearance = new Appearance();
				
					this.previewAppearance.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                }

				return this.previewAppearance;
			}
			set 
			{
				if(this.previewAppearance != value)
				{
					if(this.previewAppearance != null)
					{
						this.previewAppearance.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
						
						if(null != this.Layout)
							this.Layout.RemoveMulticastAppearance(this.previewAppearance, this);
					}

					this.previewAppearance = value;

					if(this.previewAppearance != null && null != this.Layout)					
						this.Layout.SetMulticastAppearance(this.previewAppearance, this);

					this.NotifyPropChange( PropertyIds.RowPreviewAppearance);
				}
			}

        }

        /// <summary>
        /// Returns true if the preview appearance of the associated row is set explicitly, false otherwise.
        /// </summary>
        public bool HasPreviewAppearance
        {
            get
            {
                return this.previewAppearance != null;
            }
        }
		#endregion PreviewAppearance
        #region Activated
        /// <summary>
        /// Indicates whether a row is activated. Setting this property to true activates the row. Activating one row deactivates any currently activated rows.
        /// </summary>
        public override bool Activated 
		{
			get
			{
				return this == this.Band.Layout.ActiveRow;
			}
			set
			{
				// Only the display layout can hold an active row. Print or export layouts throw.
				if ( !this.Layout.IsDisplayLayout )
					throw new NotSupportedException(SR.GetString("LE_NotSupportedException_37"));

				if ( IsDisabled )
					throw new NotSupportedException(SR.GetString("LE_NotSupportedException_233"));

				// Activation goes through the grid so its activation events and checks run.
				// Setting false clears the active row only when this row is the one active.
				if ( value )
                {
					this.Band.Layout.Grid.ActiveRow = this;
                }
				else if ( this.Activated )
					this.Band.Layout.Grid.ActiveRow = null;
			}
        }

        #endregion Activated
        #region Selected

        internal override void InternalSelect(bool value)
        {
            // Only do something if the value was changed from what it was.
            if (this.selectedValue != value)
            {
                this.selectedValue = value;
                // Merged cells span several rows, so a selection change must also reach the merged
                // cells covering this row.
                this.ParentCollection.MergedCell_RowStateChanged(
                    this, MergedCell.State.Selection);

                this.NotifyPropChange(PropertyIds.Selected);
            }
        }

        /// <summary>
        /// Gets or sets a value which indicates whether the row is selected. If a band's SelectTypeRow property is set to <see cref="SelectType.Single"/>, 
        /// then only one row can be selected at a time.
        /// </summary>
        /// <remarks>
        /// <p class="body">If the <see cref="UltraGridOverride.SelectTypeRow"/> property is set to <b>SelectType.Single</b> then only one row can be selected at a time.</p>
        /// </remarks>
        public override bool Selected
        {
            get
            {
                return this.selectedValue;
            }
            set
            {
                if (this.selectedValue != value)
                {
                    UltraGrid gridCtrl = this.Layout.Grid as UltraGrid;

                    if (gridCtrl != null)
                    {
                        bool allowSingleSelect = true;

                        ISelectionStrategyProvider provider = this.Band;
                        SelectionStrategyBase strategy = provider.SelectionStrategyRow;
                        if (strategy != null)
                            allowSingleSelect = strategy.IsSingleSelect;

                        // If clearing the selected cells reports true, the selection change is
                        // abandoned here.
                        if (gridCtrl.ClearSelectedCells())
                            return;

                        // Selected prop is set only in the grid control for selection
                        // strategies.
                        gridCtrl.InternalSelectItem(this, allowSingleSelect, value);
                    }
                    else
                    {
                        UltraDropDownBase dropdownCtrl = this.Layout.Grid as UltraDropDownBase;
                        // A dropdown tracks selection through SelectedRow. Assigning it handles
                        // the change, and this setter returns without setting the flag here.
                        if (dropdownCtrl != null && dropdownCtrl.SelectedRow != this)
                        {
                            dropdownCtrl.SelectedRow = this;
                            return;
                        }
                        else
                        {
                            this.selectedValue = value;
                            this.NotifyPropChange(PropertyIds.Selected);
                        }
                    }
                }
            }
        }
		#endregion Selected

		#endregion Public Properties              
    }
}
