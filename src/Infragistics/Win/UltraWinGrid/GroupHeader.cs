#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;					
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Security.Permissions;

using Infragistics.Win;
using Infragistics.Shared.Serialization;
using Infragistics.Win.Layout;

using Infragistics.Shared;
using Infragistics.Win.UltraWinMaskedEdit;








using Infragistics.Win.UltraWinGrid.Design;

#endregion // Using directives

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// <see cref="HeaderBase"/> object that represents a header for a group on the display layout.
	/// </summary>
	[ Serializable() ]
	public sealed class GroupHeader : HeaderBase, ISerializable, ILayoutChildItem, ILayoutItem
	{
		// group associated with this header
		//
		private UltraGridGroup group;

		private bool firstItem;
		private bool lastItem;

		#region Constructors

		// GroupHeader constructor ...
		//
		/// <summary>
		/// Creates a new instance of the <see cref="GroupHeader"/> class.
		/// </summary>
		/// <param name="group">Group which the header is associated with</param>
		internal GroupHeader( UltraGridGroup group ) 
		{
			this.group = group;

			// The visiblePos field is only relevant for headers that are
			// not associated with a column or group yet.
			//
			this.visiblePos = -1;
		}

        /// <summary>
        /// Deserialization constructor for GroupHeader object
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Streaming context</param>
        private GroupHeader(SerializationInfo info, StreamingContext context)
        {
			// The visiblePos field is only relevant for headers that are
			// not associated with a column or group yet.
			//
			this.visiblePos = -1;

			// Call Helper
			//
            this.DeserializeHelper(info, context);
        }

		#region ISerializable Members

		/// <summary>
		/// Sets the SerializationInfo object with the required serialized data.
		/// </summary>
		/// <param name="info">SerializationInfo object that will be populated with serialized data.</param>
		/// <param name="context">Source and destination for the serialized stream specified by info.</param>
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Call helper
			//
			this.GetObjectData(info, context);
		}

		#endregion // ISerializable Members
		#endregion // Constructors

		#region Methods

		internal void InitGroup( UltraGridGroup group )
		{
			this.group = group;

			// Must be called explicitly after the constructor, otherwise
			// the resolved appearance is the default appearance.
			this.InitAppearanceHolder();
		}

		internal GroupHeader Clone()
		{

			// The shallow copy shares the group reference and all other fields with the original.
			GroupHeader groupHeader = (GroupHeader)this.MemberwiseClone();
			// Clear the appearanceHolder because we want the clone to get
			// its own appearance.
			// 
			groupHeader.appearanceHolder = null;

			return groupHeader;

		}

		#endregion // Methods

		#region Base Overrides

		#region Group
		/// <summary>
		/// Returns the <see cref="UltraGridGroup"/> element with which the header is associated. 
		/// </summary>        
		public override UltraGridGroup Group
		{
			get
			{ 
				return this.group; 
			}
		}
		#endregion
		
		#region Band

		/// <summary>
		/// Returns the associated <see cref="UltraGridBand"/>.
		/// </summary>
		[Browsable(false)]
		public override UltraGridBand Band 
		{ 
			get 
			{
				if ( this.group == null )
					return null;

				return this.group.Band; 
			}
		}
		#endregion
		
		#region PivotOnRowScrollRegion
		
		internal override bool PivotOnRowScrollRegion { get { return false; } } 		

		#endregion
		
		#region PivotOnColScrollRegion
		
		internal override bool PivotOnColScrollRegion { get { return true; } } 		

		#endregion

		#region DefaultHeaderCaption

		internal override string DefaultHeaderCaption
		{
			get
			{
				if ( null == this.group )
					return string.Empty;

				return this.group.Key;
			}
		}
		#endregion 

		#region Extent

		internal override int Extent
		{
			get
			{
				int extra = 0;

				// Left-most header needs to be pushed over to make room for
				// the row selector.
				//
				if ( this.FirstItem && null != this.Band )
				{
					extra = this.Band.RowSelectorExtent;
					return this.group.Extent + extra;
				}

				return this.group.Extent;
			}
		}
		#endregion

		#region Column Methods

		internal override UltraGridColumn GetFirstVisibleCol( bool includeNonActivateable )
		{
			IEnumerable<UltraGridColumn> columns = this.Group.ColumnsResolved;

			if ( null == columns )
				return null;

			foreach ( UltraGridColumn column in columns )
			{
				if ( !column.HiddenResolved )
				{
					if ( includeNonActivateable == true || column.Header.IsDisabled == false )
						return column;
				}
			}  
			
			return null;
		}

		internal override UltraGridColumn GetNextVisibleCol( UltraGridColumn column, bool includeNonActivateable )
		{
			IEnumerable<UltraGridColumn> columns = this.Group.ColumnsResolved;

			if ( null == columns )
				return null;

			ColScrollRegion exclScrollRegion = this.ExclusiveColScrollRegionResolved;
			bool columnFound = false;

			foreach ( UltraGridColumn curColumn in columns )
			{
				// Columns up to and including the given one are skipped. If the column is not in
				// this group, the result is null. Only columns in the same exclusive column scroll
				// region as this header qualify.
				if ( !columnFound )
					columnFound = ( column == curColumn );

				else if ( !curColumn.HiddenResolved && curColumn.Header.ExclusiveColScrollRegionResolved == exclScrollRegion  )
				{
					if ( includeNonActivateable == true || curColumn.Header.IsDisabled == false )
						return curColumn;
				}
			}

			return null;
		}

		internal override UltraGridColumn GetPrevVisibleCol( UltraGridColumn column, bool includeNonActivateable )
		{
			IEnumerable<UltraGridColumn> columns = this.Group.ColumnsResolved;

			if ( null == columns )
				return null;

			UltraGridColumn lastFound = null;
			// The scroll region is taken from the given column's header rather than from this
			// group header.
			ColScrollRegion region = column.Header.ExclusiveColScrollRegionResolved;

			foreach ( UltraGridColumn curColumn in columns )
			{
				// if they are the same return the cached one
				//
				if ( column == curColumn )
					return lastFound;

				if ( !curColumn.HiddenResolved  && curColumn.Header.ExclusiveColScrollRegionResolved == region )
				{
					if ( includeNonActivateable == true || curColumn.Header.IsDisabled == false )
						lastFound = curColumn;
				}						 
			}

			return null;
		}

		internal override UltraGridColumn GetLastVisibleCol( bool includeNonActivateable )
		{
			IEnumerable<UltraGridColumn> columns = this.Group.ColumnsResolved;

			if ( null == columns )
				return null;

			UltraGridColumn lastVisible = null;

			foreach ( UltraGridColumn col in columns )
			{
				if ( !col.HiddenResolved )
				{
					if ( includeNonActivateable == true || col.Header.IsDisabled == false )
						lastVisible = col;
				}
			}

			return lastVisible;
		}

		internal override UltraGridColumn GetVisibleColAbove( UltraGridColumn column, bool topMost, bool includeNonActivateable )
		{
			// A group header has a single level of columns, so the column is returned only when
			// the topmost (or bottommost) one is asked for and its activation is allowed.
			if ( !topMost ||  (!includeNonActivateable && column.Header.IsDisabled) )
				return null;
			
			return column;	
		}

		internal override UltraGridColumn GetVisibleColBelow( UltraGridColumn column, bool bottomMost, bool includeNonActivateable )
		{
			if ( !bottomMost ||  (!includeNonActivateable && column.Header.IsDisabled) )
				return null;
			
			return column;		
		}		

		#endregion
		
		#region IsGroup

		internal override bool IsGroup
		{
			get { return true; }
		}
		#endregion
		
		#region Hidden
		
		internal override bool Hidden
		{
			get 
			{
				return this.group.HiddenResolved;
			}
		}

		#endregion
		
		#region FirstItem
		
		internal override bool FirstItem
		{
			get
			{
				return this.firstItem;
			}
			// Mirrored onto the group, so the group also knows it is the leftmost item.
			set
			{
				this.firstItem = value;

				// Also set the flag on the associated Group.
				//
				this.Group.FirstItem = value;
			}
		}
		#endregion

		#region LastItem
		internal override bool LastItem
		{
			get
			{
				return this.lastItem;
			}
			set
			{
				this.lastItem = value;

				// Also set the flag on the associated Group.
				//
				this.group.LastItem = value;
			}
		}	
		#endregion
		
		#region SetOrigin
		
		internal override void SetOrigin( int origin ) 
		{
			base.SetOrigin(origin);

			// Update the group header's children
			this.Group.ReCalculateColumnOrigins();

		}
		#endregion
		
		#region SelectChangeType
		
		internal override SelectChange SelectChangeType
		{
			get
			{
				return SelectChange.Group;
			}
		}
		#endregion

		#region StartDragNoSelection

		// Starts a drag operation without any selection checks
		//
		internal bool StartDragNoSelection( )
		{
			UltraGridBand band = this.Band;

			UltraGrid grid = this.Group.Grid as UltraGrid;

			if ( grid == null || this.IsDisabled )
				return false;

			// In row layout the grid-bag drag is started with the group itself, and the group drag
			// strategy below is not used.
			if (band.UseRowLayoutResolved)
			{
				grid.StartGridBagLayoutDrag(this.group, false);
				return true;
			}

			DragStrategyGroup dragStr = new DragStrategyGroup(band, grid);

			if ( dragStr.BeginDrag(this) )
			{
				DragEffect dragEffect = grid.DragEffect;

				if ( null != dragEffect )
				{
					dragEffect.Setup(dragStr);
				
					dragEffect.Display();

					// True only when the drag strategy began and the grid has a drag effect to
					// show it.
					return true;
				}
			}

			return false;
		}
		#endregion

		#region StartDrag

		// In row layout mode the header is draggable only if it is selected
		// (when it is selectable at all).
		// 
		internal bool StartDrag()
		{
			UltraGridBand band = this.Band;
			UltraGrid grid = this.Group.Grid as UltraGrid;

			if ( grid == null || this.IsDisabled )
				return false;

			Selected selected = grid.Selected;
			if ( null == selected )
				return false;

			// In row layout a selectable header must already be selected to be dragged. The drag
			// is then handled by the grid-bag layout drag, not by DragStrategyGroup.
			if ( band.UseRowLayoutResolved )
			{
				if ( Selectable && ! this.Selected )
					return false;

				grid.StartGridBagLayoutDrag( this, false );
				return true;
			}

			DragStrategyGroup dragStr = new DragStrategyGroup( band,grid );

			if ( dragStr.BeginDrag(this) )
			{
				DragEffect dragEffect = grid.DragEffect;

				if ( null != dragEffect )
				{
					dragEffect.Setup(dragStr);
					
					dragEffect.Display();

					return true;
				}
			}

			return false;
		}
		#endregion

		#region GetMinWidth 

		internal override void GetResizeRange( ref int minWidth, ref int maxWidth )
		{
			UltraGridGroup group = this.Group;

			group.GetResizeRange( ref minWidth, ref maxWidth );

			// The header extent may include extra space, so inflate the min width, too.
			//
			int groupChildrenExtent = group.Extent;
			int extent = this.Extent;
			
			// The header may be wider than the group's columns because of the row selector, so the
			// minimum is raised by the same amount. Example: a group extent of 200 and a header
			// extent of 230 adds 30 to minWidth.
			if ( groupChildrenExtent != extent )
				minWidth += ( extent - groupChildrenExtent ); 
		}
		#endregion
		
		#region GetActualWidth

		internal override int GetActualWidth( bool ignoreDraggingWidth )
		{
			return this.Group.GetActualWidth( ignoreDraggingWidth );
		}
		#endregion
		
		#region Height
		/// <summary>
		/// Returns the height of the header (read-only). 
		/// </summary>
		/// <remarks>
		/// <para class="body">This property is intended for informational purposes and may not necessarily be the 
		/// exact bounds of the header element.</para>
		/// </remarks>
		public override int Height
		{ 
			get
			{
				// Ignore the MinHeight setting.
				//
				return this.Band.GetGroupHeaderHeight( true );
			}
		}
		#endregion	
	
		#region InternalSetWidth
		// Called internally (for scrolltips and autofit).
		//
		internal override void InternalSetWidth( int newWidth, bool autofit ) 
		{
			// Left-most header needs to be pushed over to make room for
			// the row selector.
			//
			if ( this.FirstItem )
				// Since sizing pertains to visual width, cause sizing to calculate
				// the new physical width by subtracting the row selector extent.
				//
				newWidth -= this.Band.RowSelectorExtent;

			UltraGridGroup group = this.group;

			// We can ignore the setting the header width while autofitting
			// as we are going to programmatically autofit the columns
			// again.
			// 
			group.SetWidth( newWidth, true, !autofit, true, true );

			// While autofitting, we need to update the orgins of the columns again.
			//
			if  (autofit )
				group.ReCalculateColumnOrigins(  ); 
		}	
		#endregion
		
		#region IsValidDropArea
		/// <summary>
		/// Returns true if the passed in location is a valid drop area.
		/// </summary>
		/// <param name="dropLocationInfo">Information about the drop location.</param>
		/// <param name="point">The drop point.</param>
		/// <returns>True if the header can be dropped there.</returns>
		internal override bool IsValidDropArea(
			DropLocationInfo dropLocationInfo,
			Point point
			)
		{
			// do the easy things first
			//
			bool isValidDropArea = false;

			// WithinBand allows drops, and design mode lets a NotAllowed band move groups anyway.
			// Any other setting rejects the drop.
			if ( this.Band.AllowGroupMovingResolved == AllowGroupMoving.WithinBand ||
				 // Group moving in design mode is always allowed. This matches the column moving
                 // behavior in design mode as well.
                 // 
                 ( null != this.Group.Grid && this.Group.Grid.DesignMode
				 && AllowGroupMoving.NotAllowed == this.Band.AllowGroupMovingResolved ) )
			{
				if ( dropLocationInfo.IsDropTargetGroup )
				{
					// the target header must be in the same band
					//
					if ( dropLocationInfo.GridItem.Band != this.Band )
						isValidDropArea = false;
					else
					{
						isValidDropArea = true;

						HeaderBase destHeader = dropLocationInfo.GroupHeader;

						// Headers without a fixed header indicator can only be dropped
						// on headers with the same fixed state.
						// 
						if ( FixedHeaderIndicator.None == this.FixedHeaderIndicatorResolved )
							isValidDropArea = isValidDropArea 
								&& null != destHeader && this.FixedResolved == destHeader.FixedResolved;
					}
				}
				else
					isValidDropArea = false;
			}

			return isValidDropArea;
		}
		#endregion

		#region AllowSizing

		internal override bool AllowSizing
		{
			get
			{
				return this.group.AllowSizing;
			}
		}

		#endregion
		
		#region AllowSwapping
		
		internal override bool AllowSwapping
		{
			get
			{
				return this.Group.AllowSwapping;
			}
		}
		#endregion // AllowSwapping
		
		#region CreateSwapList
		
		/// <summary>
		/// Creates a value list containing all groups that can be swapped
		/// </summary>
		internal override void CreateSwapList( ValueList swapDropDown )
		{
			this.Group.CreateSwapList( swapDropDown );
		}
		#endregion // CreateSwapList

		#region Swap

		// Inherited from UltraGridHeader
		internal override void Swap( HeaderBase swapItem )
		{
			this.Group.Swap( swapItem.Group );
		}
		#endregion
		
		#region ActivationResolvedInternal

		internal override Activation ActivationResolvedInternal
		{
			get 
			{
				return this.group.ActivationResolved;
			}
		}
		#endregion

		#region SelectionStrategyDefault
		/// <summary>
		/// Returns the default column selection strategy.
		/// </summary>
		internal override ISelectionStrategy     	SelectionStrategyDefault 
		{ 
			get
			{   
				return ((ISelectionStrategyProvider) this.Band).SelectionStrategyColumn;
			}
		}
		#endregion // SelectionStrategyDefault

        #region Selected

        /// <summary>
        /// Returns or sets a value indicating whether the group is selected. (read/write)
        /// </summary>
        /// <remarks>
        /// <p class="body">A group can only be selected if all the columns in the group are selected as well. This is automatically done when selecting a group header and not editable. You can dynamically determine which groups in a band are selected via the groups <see cref="Selected">Selected</see> property.</p>
        /// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool Selected 
		{
			get
			{
				// The group is selected if all of its visible, enabled columns are selected.
				// For GroupLayout, look at the descendant columns in the band.
				if ( null == this.Band || RowLayoutStyle.GroupLayout != this.Band.RowLayoutStyle )
				{
					bool retValue = true;
					bool hasAtleastOneVisibleEnabledColumn = false; 
					foreach ( UltraGridColumn column in this.group.ColumnsResolved )
					{
						ColumnHeader header = column.Header;
						if ( header.Hidden || ! header.Enabled )
							continue;

						if ( ! header.Selected )
						{
							retValue = false;
							break;
						}

						hasAtleastOneVisibleEnabledColumn = true;
					}

					// A group with no visible, enabled columns reports false rather than true.
					return hasAtleastOneVisibleEnabledColumn && retValue;
				}
				else
				{
					bool retValue = true;
					bool hasAtleastOneVisibleEnabledColumn = false; 
					foreach ( UltraGridColumn column in this.Band.Columns )
					{
						// In GroupLayout the columns belong to the band rather than to the group's
						// column list, so descendant membership is tested for each band column.
						if ( ! UltraGridGroup.IsDescendantOfGroup( this.group, column ) )
							continue;

						ColumnHeader header = column.Header;
						if ( header.Hidden || ! header.Enabled )
							continue;

						if ( ! header.Selected )
						{
							retValue = false;
							break;
						}

						hasAtleastOneVisibleEnabledColumn = true;
					}

					return hasAtleastOneVisibleEnabledColumn && retValue;
				}
			}
			set
			{
				base.Selected = value;
			}
		}

        #region AddToCollection

        /// <summary>
        ///  Add the group itself and all child columns to the passed-in selection collection.
        /// </summary>
        /// <param name="selected">selection collection to add to</param>
        /// <exception cref="ArgumentNullException">Thrown if selected is null</exception>
        internal override void AddToCollection( Selected selected )
        {
            if (null == selected)
            {
				throw new ArgumentNullException(ResourceStrings.GetString("LE_ArgumentNullException_153"));
            }

            foreach (UltraGridColumn column in this.group.ColumnsResolved)
            {
                selected.Columns.InternalAdd(column.Header);
            }

            // If a group is being added to selection then we should include the child
            // groups too because a group is dragged along with its child groups.
            // 
            IEnumerable<UltraGridGroup> childGroups = this.group.ChildGroupsResolved;
            if ( null != childGroups )
            {
				foreach ( UltraGridGroup childGroup in childGroups )
				{
					childGroup.Header.AddToCollection( selected );
				}
            }

            // The flag is set only after every column and child group has been added.
            this.SetSelectedFlag(true);
        }
        #endregion

        #region RemoveFromCollection
        /// <summary>
        /// Removes the group's columns from the specified collection.
        /// </summary>
        /// <param name="selected">Collection to remove the header from</param>
        internal override void RemoveFromCollection( Selected selected )
        {
            // Only this group's direct columns are removed. Child groups added by AddToCollection
            // are not touched here.
            foreach (UltraGridColumn column in this.group.ColumnsResolved)
            {
                selected.Columns.Remove(column.Header);
            }
        }
        #endregion

		#endregion // Selected

		#region CalcSelectionRange

		internal override void CalcSelectionRange( Selected newSelection
			, bool clearExistingSelection, bool select, Selected initialSelection )
		{
            GridItemBase pivotItem = this.Band.Layout.Grid.ActiveColScrollRegion.GetPivotItem();
            GroupHeader pivotGroup = pivotItem as GroupHeader;

            if ( this.Band.UseRowLayoutResolved )
            {
				// When the selection is extended rather than replaced, the rows and cells of the
				// grid's current selection and the initially selected columns are copied over
				// first. Selected is read only if it has been allocated, so reading it here never
				// creates it.
				if ( ! clearExistingSelection )
				{
                    UltraGrid grid = this.Band.Layout.Grid as UltraGrid;
					Selected selMat = grid != null && grid.HasSelectedBeenAllocated ? grid.Selected : null;

					if ( null != selMat )
					{
						foreach ( UltraGridRow temp in selMat.Rows )
						{
                            newSelection.Rows.InternalAdd(temp);
						}

						foreach ( UltraGridCell temp in selMat.Cells )
						{
                            newSelection.Cells.InternalAdd(temp);
						}
					}

					foreach ( ColumnHeader temp in initialSelection.Columns )
					{
                        newSelection.Columns.InternalAdd(temp);
					}
				}

                // The selection starts and ends on this same group, so only its own descendant
                // columns are added and the range scan is skipped. The Contains check keeps
                // columns that were carried over from being added twice.
                if ( this == pivotGroup )
                {
                    foreach ( UltraGridColumn column in this.Group.GetDescendantColumns( true ) )
                    {
                        if ( !newSelection.Columns.Contains( column.Header ) )
                            newSelection.Columns.InternalAdd( column.Header );
                    }
                    return;
                }

                UltraGridBand band = this.Band;
                GroupHeader group1 = pivotGroup;
                GroupHeader group2 = this;
                HeadersCollection headers = band.LayoutOrderedVisibleGroupHeaders;
                // Both ends must be among the layout-ordered visible group headers. Otherwise
                // nothing beyond the carried-over items is selected.
                if ( null != headers && headers.Contains( group1 ) && headers.Contains( group2 ) )
                {
                    // Union of the pivot group's and this group's cached header rectangles. Any
                    // visible group header that meets this area has its enabled descendant columns
                    // added, so a drag selection covers every group between the two ends.
                    Rectangle rect = Rectangle.Union( group1.Group.RowLayoutGroupInfo.CachedHeaderRect, group2.Group.RowLayoutGroupInfo.CachedHeaderRect );

                    // Loop over the visible group headers and add the columns of those
                    // groups that intersect with the rectangle of the selection.
                    // 
                    for ( int i = 0; i < headers.Count; i++ )
                    {
                        GroupHeader header = (GroupHeader)headers[i];
                        Rectangle mrct = header.Group.RowLayoutGroupInfo.CachedItemRectHeader;
                        // Shrinks each side by one pixel, so a header that overlaps the union only
                        // along a shared border pixel is not counted. Example: a header at x=99
                        // that is 50 wide and touches a union ending at x=100 starts at x=100
                        // after shrinking, and the two no longer intersect.
                        mrct.Inflate( -1, -1 );

                        List<UltraGridColumn> descendantColumns = header.group.GetDescendantColumns( true );
                        foreach ( UltraGridColumn column in descendantColumns )
                        {
                            // Disabled headers are skipped.
                            // 
                            if ( !column.Header.IsDisabled && rect.IntersectsWith( mrct ) )
                            {
                                if ( !newSelection.Columns.Contains( column.Header ) )
                                    newSelection.Columns.InternalAdd( column.Header );
                            }
                        }
                    }
                }


            }
            else
            {
                // The pivot may be a column header. Its owning group's header then serves as the
                // pivot. A column with no group leaves pivotGroup unchanged.
                if (pivotItem is ColumnHeader)
                {
                    UltraGridColumn lastCol = ((ColumnHeader)pivotItem).Column;
                    UltraGridGroup lastGroup = lastCol.GroupResolved;

                    if (null != lastGroup)
                        pivotGroup = lastGroup.Header;
                }

                HeadersCollection headers = this.GetHeadersForSelection(select, pivotGroup);

                for (int i = 0; i < headers.Count; i++)
                {
                    headers[i].AddToCollection(newSelection);
                }
                headers = null;

                // if not clearing the existing selection them preserve the current columns 
                // that reside outside the new range
                //
                if (!clearExistingSelection)
                {
                    int curEndPos = this.VisiblePosition;
                    int curStartPos = pivotGroup.VisiblePosition;

                    // for each initially selected col see if it falls outside the current range
                    // and if so add it to the new selection
                    //
                    foreach (ColumnHeader header in initialSelection.Columns)
                    {
                        int pos = header.VisiblePosition;

                        // The range can run either way, because the pivot may sit after the
                        // current header. Example: pivot at 5 and current at 2 keeps the columns
                        // at positions below 2 or above 5. Columns inside the range were already
                        // handled by the header loop above.
                        if (curEndPos > curStartPos)
                        {
                            if (pos < curStartPos ||
                                pos > curEndPos)
                                newSelection.Columns.InternalAdd(header);
                        }
                        else
                        {
                            if (pos < curEndPos ||
                                pos > curStartPos)
                                newSelection.Columns.InternalAdd(header);
                        }

                    }
                }
            }

        }
        #endregion

        #region Selectable

        /// <summary>
        /// Returns true if the group can be selected (read-only)
        /// </summary>
		protected internal override bool Selectable
		{
			get 
			{
                if( null == this.group )
                    return base.Selectable;

				// For GroupLayout, make sure there is a non-hidden descendent column
				// (since the GroupHeader will be hidden in this situation)
				if (this.Band != null && this.Band.RowLayoutStyle == RowLayoutStyle.GroupLayout)
				{
					List<UltraGridColumn> descendants = this.Group.GetDescendantColumns(true);
					foreach(UltraGridColumn descendant in descendants)
					{
						if (descendant.HiddenResolved == false)
							return true;
					}

					return false;
				}

				// Outside GroupLayout, a group with no columns at all cannot be selected.
				return group.Columns.Count > 0;
			}
		}
		#endregion

        #region Draggable

        /// <summary>
        /// Returns true if the group can be dragged (read-only)
        /// </summary>
		protected internal override bool Draggable
		{
			get
			{
                if ( null == this.Band )
                    return false;

				// If moving is not disabled then the group can be dragged.
				if ( AllowGroupMoving.NotAllowed != this.Band.AllowGroupMovingResolved )
					return true;
					
				// Group moving in design mode is always allowed. This matches the column moving
                // behavior in design mode as well.
                // 
                if ( null != this.Band.Layout && null != this.Band.Layout.Grid )
                    return this.Band.Layout.Grid.DesignMode;
                else
                    return false;
			}
		}
		#endregion // Draggable

        #region DefaultVisiblePosition

		internal override int DefaultVisiblePosition
		{ 
			get 
			{ 
				// Without a band the default position is -1. Otherwise it is the group's index.
				if ( null == this.group || null == this.group.Band )
					return -1;

				return this.group.Index;
			}
		}

		#endregion // DefaultVisiblePosition
			
		#region VisiblePosition
		/// <summary>
		/// Returns or sets an integer indicating the column's position in the band's visible column collection.
		/// </summary>
		/// <remarks>
		/// <b>Note:</b> This property should only be set if the column header was created at design-time. When creating a header column explicitly with Visual Basic code, the VisiblePosition property is set with the <b>Band.<see cref="UltraGridBand.Columns">Columns</see>.Add</b> method.
		/// </remarks>
		public override int VisiblePosition 
		{
			get
			{ 
                if ( null != this.group && this.group.Band != null )
                {
                    int serializedVisiblePosition = this.SerializedVisiblePosition;

                    int pos = this.Group.InternalGetVisiblePosition();

                    // A negative position from the group means it has none of its own, and the
                    // base value is used instead.
                    if (pos >= 0)
                        return pos;
                }
	
                return base.VisiblePosition; 
			}

			set 
			{ 

				// Handle the visible pos as implicit so the getter doesn't
				// constantly scan the arrays.
				//
				if ( null == this.group || null == this.group.Band )
				{
					this.visiblePos = value;
					return;
				}
				
				UltraGridGroup group = this.Group;

				// The visible position can't be set on a clone since that operation
				// is pretty expensive and it doesn't impact the actual band.
				//
				if ( group.IsClone )
				{
					throw new NotSupportedException( ResourceStrings.GetString("LE_NotSupportedException_154") );
				}

				// The valid range is 0 to the count of the band's ordered group headers minus one.
				if ( value < 0 || value >= this.Band.OrderedGroupHeaders.Count )
					throw new ArgumentOutOfRangeException( ResourceStrings.GetString("LE_ArgumentOutOfRangeException_155"), value, ResourceStrings.GetString("LE_ArgumentOutOfRangeException_331") );

                // If the visible position didn't actually change then don't raise the HeaderVisiblePositionChanged
                // event since nothing has been changed.
                //
                int oldPos = this.Group.InternalGetVisiblePosition( );
                // When the position is unchanged, SetVisiblePosition is not called, so no
                // HeaderVisiblePositionChanged event is raised.
                if ( value != oldPos )
                {               
				    // SetVisiblePosition raises the HeaderVisiblePositionChanged event.
				    //
				    bool changed = true;
                    this.Band.SetVisiblePosition( group, value, ref changed );

				    // SetVisiblePosition may report that nothing changed, for example when the
				    // event is cancelled. The property change notification is then skipped.
				    if ( changed )
					    this.NotifyPropChange( PropertyIds.VisiblePosition );
                }
			}
		}
		#endregion

		#region SizeResolved
		/// <summary>
		/// Returns the calcualted size for the header (read-only)
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Size SizeResolved 
		{
			get
			{ 
				UltraGridBand band = this.Band;

				if ( null == band )
					return Size.Empty;

				// The width includes the row selector for the first header.
				return new Size( this.Extent, this.Height );
			}
		}
		#endregion

		#region DefaultTextOrientation

		internal override TextOrientationInfo DefaultTextOrientation
		{
			get
			{
				UltraGridBand band = this.Band;

				if ( null == band )
					return null;

				return band.GroupHeaderTextOrientationResolved;
			}
		}
		#endregion	

		#region VisiblePositionWithinBand
        
        /// <summary>
        /// Returns the absolute position of the group within the band's collection of displayed visible groups.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property will return the local position of the group where object where its possible that it is also located in other bands. Note that other bands may not have the group in the same visible position.</p>
        /// <p class="body">This property will return -1 if the group is hidden.</p>
        /// </remarks>
        [Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int VisiblePositionWithinBand
		{
			get
			{
				int pos = -1;

				UltraGridGroup group = this.Group;

				// Check for GroupLayout as well.
				//
				if ( this.Band.GroupsDisplayed && RowLayoutStyle.GroupLayout != this.Band.RowLayoutStyle )
					pos = this.VisiblePosition;
				else
				{
					pos = this.Band.OrderedGroupHeaders.IndexOf( group.Header );
				}

				return pos;
			}
		}
		#endregion	// VisiblePositionWithinBand

		#region RowLayoutColumnInfo

        protected internal override RowLayoutColumnInfo RowLayoutColumnInfo
		{
			get
			{
				return this.Group.RowLayoutGroupInfo;
			}
		}

		#endregion //RowLayoutColumnInfo

		#endregion Base Overrides
		
		#region ILayoutItem methods

		bool ILayoutItem.IsVisible 	{ get{ return this.Group.IsVisibleInLayout; }	}
		ILayoutGroup ILayoutChildItem.AssociatedGroup	{get { return this.Group; } }

		ILayoutGroup ILayoutChildItem.GetDropGroup(GridBagLayoutDragStrategy.DropLocation dropLocation)
		{
			ILayoutChildItem gridBagLayoutChildItem = this;
			LabelPosition labelPos = this.Group.RowLayoutGroupInfo.LabelPositionResolved;

			// A drop on the side facing away from the label goes into this header's own group.
			// Every other side goes to the parent group. Example: with the label on top, only a
			// bottom drop enters the group.
			switch (labelPos)
			{
				case LabelPosition.Left:
				{
					if (dropLocation == GridBagLayoutDragStrategy.DropLocation.Right)
						return gridBagLayoutChildItem.AssociatedGroup;
					break;
				}
				case LabelPosition.Top:
				{
					if (dropLocation == GridBagLayoutDragStrategy.DropLocation.Bottom)
						return gridBagLayoutChildItem.AssociatedGroup;
					break;
				}
				case LabelPosition.Right:
				{
					if (dropLocation == GridBagLayoutDragStrategy.DropLocation.Left)
						return gridBagLayoutChildItem.AssociatedGroup;
					break;
				}
				case LabelPosition.Bottom:
				{
					if (dropLocation == GridBagLayoutDragStrategy.DropLocation.Top)
						return gridBagLayoutChildItem.AssociatedGroup;
					break;
				}
			}

			return gridBagLayoutChildItem.ParentGroup;
		}

        #endregion //ILayoutItem methods

        #region AllowGroupCollapsingResolved

        internal bool AllowGroupCollapsingResolved
        {
            get
            {
                if ( null == this.group )
                    return false;

                return this.group.AllowGroupCollapsingResolved;
            }
        }
        #endregion // AllowGroupCollapsingResolved

		#region GroupHeaderAccessibleObject

        /// <summary>
        /// Represents an accessibility object for a group
        /// </summary>
        public class GroupHeaderAccessibleObject : HeaderBase.HeaderAccessibleObjectBase
        {
            #region GroupHeaderAccessibleObject constructor

            /// <summary>
            /// Create an accessibility object instance
            /// </summary>
			/// <param name="groupHeader"><see cref="Infragistics.Win.UltraWinGrid.GroupHeader"/></param>
			/// <param name="parent"><see cref="Infragistics.Win.UltraWinGrid.HeadersCollection.HeadersAccessibleObject"/></param>
            public GroupHeaderAccessibleObject(GroupHeader groupHeader, HeadersCollection.HeadersAccessibleObject parent) : base(groupHeader, parent) { }
            #endregion // GroupHeaderAccessibleObject constructor

            #region Accessible interface methods

            #region GetChild

            /// <summary>
            /// Retrieves the specified group child
            /// </summary>
            /// <param name="index">Child index</param>
            /// <returns>Null</returns>
            public override AccessibleObject GetChild(int index)
            {
                return null;
            }
            #endregion // GetChild

            #region GetChildCount

            /// <summary>
            /// Returns the group child count
            /// </summary>
            /// <returns>0</returns>
            public override int GetChildCount()
            {
                return 0;
            }
            #endregion // GetChildCount

            #region GetFocused

            /// <summary>
            /// Returns the focused group child, if exists
            /// </summary>
            /// <returns>Null</returns>
            public override AccessibleObject GetFocused()
            {
                return null;
            }
            #endregion // GetFocused

            #region GetSelected

            /// <summary>
            /// Returns the selected group child, if exists
            /// </summary>
            /// <returns>Null</returns>
            public override AccessibleObject GetSelected()
            {
                return null;
            }
            #endregion // GetSelected

            #region Navigate

            /// <summary>
            /// Navigates from the group to a logically related object
            /// </summary>
            /// <param name="navdir">System Windows Forms accessible navigation option</param>
            /// <returns>Navigated object or null</returns>
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                switch (navdir)
                {
                    case AccessibleNavigation.FirstChild:
                    { return null; }

                    case AccessibleNavigation.LastChild:
                    { return null; }

                    case AccessibleNavigation.Up:
                    { 
                        // navigate to the band header if it is visible
                        if (false == this.Header.Band.Header.Hidden)
                            return this.ParentInternal.GetAccessibleObjectFor(this.Header.Band.Header);
                        break;
                    }

                    case AccessibleNavigation.Down:
                    { 
                        // navigate to the first visible column of the group
                        UltraGridColumn firstVisibleColumn = this.Header.GetFirstVisibleCol(true);
                        return null == firstVisibleColumn ? null : this.ParentInternal.GetAccessibleObjectFor(firstVisibleColumn.Header);
                    }

                    case AccessibleNavigation.Left:
                    {
                        // find the previous header in the visible group order
                        UltraGridGroup priorGroup = this.Group.GetRelatedVisibleGroup(VisibleRelation.Previous);
                        return null == priorGroup ? null : this.ParentInternal.GetAccessibleObjectFor(priorGroup.Header);
                    }

                    case AccessibleNavigation.Right:
                    {
                        // find the next header in the visible group order
                        UltraGridGroup nextGroup = this.Group.GetRelatedVisibleGroup(VisibleRelation.Next);
                        return null == nextGroup ? null : this.ParentInternal.GetAccessibleObjectFor(nextGroup.Header);	
                    }

                    case AccessibleNavigation.Next:
                    {
                        // navigate to the next header in the headers collection
                        System.Collections.Generic.List<HeaderBase> headers = this.ParentInternal.Headers;
                        HeaderBase header = this.Header;
                        int index = headers.IndexOf(header);
                        // The prefix increment moves to the following header, and the bound check
                        // stops at the last one.
                        if (index >= 0 && ++index < headers.Count)
                            return this.ParentInternal.GetAccessibleObjectFor(headers[index]);
                        break;
                    }

                    case AccessibleNavigation.Previous:
                    {
                        // navigate to the previous header in the headers collection
                        System.Collections.Generic.List<HeaderBase> headers = this.ParentInternal.Headers;
                        HeaderBase header = this.Header;
                        int index = headers.IndexOf(header);
                        // An index of 0 or -1 has no previous header.
                        if (index > 0)
                            return this.ParentInternal.GetAccessibleObjectFor(headers[--index]);
                        break;
                    }
                }

                return null;
            }
            #endregion // Navigate

            #region  Role
            /// <summary>
            /// Returns a value indicating the role of the group object
            /// </summary>
            public override AccessibleRole Role
            {
                get { return AccessibleRole.Grouping; }
            }
            #endregion // Role

            #endregion // Accessible interface methods

            #region Group

            /// <summary>
            /// Returns the associated <see cref="UltraGridGroup"/>
            /// </summary>
            public UltraGridGroup Group
            {
                // The header passed to the constructor is a GroupHeader, so this cast holds.
                get { return ((GroupHeader)this.Header).Group; }
            }
            #endregion // Group
        }
		#endregion // GroupHeaderAccessibleObject
	}
}
