namespace Infragistics.Win.UltraWinGrid {

	using System;
	using System.Drawing;


	/// <summary>
	/// Base class for drop strategies
	/// </summary>
	internal abstract class DragStrategy
	{
		internal const int INVALID_DROP_POS = -1;

		/// <summary>
		/// Grid for which we're performing drop.
		/// </summary>
		protected UltraGrid grid;

		/// <summary>
		/// Band for which we're performing drop.
		/// </summary>
		protected UltraGridBand band;

		/// <summary>
		/// Column scroll region which we are dropping onto.
		/// </summary>
		protected ColScrollRegion csr;

		/// <summary>
		/// Used to determine whether we're dragging between two diffeerent 
		/// column scroll regions.
		/// </summary>
		protected bool sameCSR;

		/// <summary>
		/// Indicates the list of column we drag.
		/// </summary>
		protected System.Collections.Generic.List<HeaderBase> dragItems;

		/// <summary>
		/// This method checks if the item a user is dragging is valid to begin a drag operation on.
		/// If its valid then a DoDragDrop is initiated and the drop strategies IsDropValid and Drop
		/// functions are called as appropriate to check if the item can be dropped on the current
		/// element.
		/// </summary>
		/// <param name="headerItem">Header to drag</param>
		/// <returns>true if the item selected is valid to begin a drag operation</returns>
		internal abstract bool BeginDrag( HeaderBase headerItem );

		/// <summary>
		/// returns true if the current location of the item being dragged is valid for a drop location
		/// </summary>
		/// <param name="mouseLoc">Current location of the mouse being dragged</param>
		/// <param name="dropLocationInfo">Object that holds information about the location for the drop.</param>
		/// <param name="itemBounds">the bounds of the grid item the mouse is currently located on</param>
		/// <param name="isMultiSelectColumnChooser">Internal.</param>
		/// <returns>true if the element the mouse is currently located on is a valid place to drop the item</returns>
		internal abstract bool IsDropValid( Point mouseLoc,
			DropLocationInfo dropLocationInfo,
			Rectangle itemBounds,
			bool isMultiSelectColumnChooser = false );

		/// <summary>
		/// returns true if the header item was dropped on a valid place
		/// </summary>
		/// <param name="point">Contains information about the mouse click.</param>
		/// <param name="dropLocationInfo"> object that holds information about the location for the drop.</param>
		/// <param name="itemBounds">The bounds of the item pointed by point.</param>
		/// <returns>true if the item selected is valid to begin a drag operation</returns>
		internal abstract bool Drop( Point point,
			DropLocationInfo dropLocationInfo,
			Rectangle itemBounds );

		/// <summary>
		/// Reinitializes two lists for the current drags.
		/// </summary>
		/// <param name="headerItem">Header to drag</param>
		/// <returns>true if the item selected is valid to begin a drag operation</returns>
		internal abstract bool CreateDragItemsList( HeaderBase headerItem );

		/// <summary>
		/// Used to determine if the gridItem being targeted is a valid target to drop the items that are currently
		/// being dragged.
		/// </summary>
		/// <param name="gridItem">Item to drop on.</param>
		/// <returns>True if the items are valid, false otherwise.</returns>
		protected abstract bool IsGridItemValid( GridItemBase gridItem );


		/// <summary>
		/// Constructor for the DragStrategy base class
		/// </summary>
		/// <param name="band"></param>
		/// <param name="grid"></param>
		internal DragStrategy( UltraGridBand band, UltraGrid grid )
		{
			this.band = band;
			this.grid = grid;
			// dragItems is created here and is never null afterwards in this class, so
			// GetItemCount and DragItems can use it without a check.
			this.dragItems = new System.Collections.Generic.List<HeaderBase>( );
		}

		#region ToHeaderArray

		/// <summary>
		/// Null entries are skipped, so the result can be shorter than headers.Count.
		/// </summary>
		internal static HeaderBase[] ToHeaderArray( SelectedColsCollection headers )
		{
			System.Collections.Generic.List<HeaderBase> temp = new System.Collections.Generic.List<HeaderBase>( headers.Count );
			
			for ( int i = 0; i < headers.Count; i++ )
			{
				if ( null != headers[i] )
					temp.Add( headers[i] );
			}
			
            return temp.ToArray();
		}

		/// <summary>
		/// Groups that are null or have no header are skipped, so the result can be shorter than
		/// groups.Count.
		/// </summary>
		internal static HeaderBase[] ToHeaderArray( GroupsCollection groups )
		{
			System.Collections.Generic.List<HeaderBase> temp = new System.Collections.Generic.List<HeaderBase>( groups.Count );
			
			for ( int i = 0; i < groups.Count; i++ )
			{
				if ( null != groups[i] && null != groups[i].Header )
					temp.Add( groups[i].Header );
			}

			return temp.ToArray();
		}




		/// <summary>
		/// Every element must be non-null, because Header is read from each one without a check.
		/// </summary>
		internal static GroupHeader[] ToGroupHeaderArray( UltraGridGroup[] array )
		{
			GroupHeader[] temp = new GroupHeader[array.Length]; 

			for ( int i = 0; i < array.Length; i++ )
			{
				temp[i] = array[i].Header;
			}

			return temp;
		}

		/// <summary>
		/// The array is sized to the input but filled from the front, so entries that are neither
		/// ColumnHeader nor UltraGridColumn leave null slots at the end. Callers must allow for
		/// trailing nulls.
		/// </summary>
		internal static ColumnHeader[] ToColumnHeaderArray( object[] array )
		{
			ColumnHeader[] temp = new ColumnHeader[array.Length]; 
			int index = 0;

			for ( int i = 0; i < array.Length; i++ )
			{
				ColumnHeader header = array[ i ] as ColumnHeader;
				UltraGridColumn column = array[ i ] as UltraGridColumn;
				if ( null != header )
					temp[index++] = header;
				else if ( null != column )
					temp[index++] = column.Header;
			}

			return temp;
		}

		/// <summary>
		/// As with the column version, entries that are neither GroupHeader nor UltraGridGroup
		/// leave trailing null slots.
		/// </summary>
		internal static GroupHeader[] ToGroupHeaderArray( object[] array )
		{
			GroupHeader[] temp = new GroupHeader[array.Length]; 
			int index = 0;

			for ( int i = 0; i < array.Length; i++ )
			{
				GroupHeader header = array[ i ] as GroupHeader;
				UltraGridGroup group = array[ i ] as UltraGridGroup;
				if ( null != header )
					temp[index++] = header;
				else if ( null != group )
					temp[index++] = group.Header;
			}

			return temp;
		}

		#endregion // ToHeaderArray

		internal virtual bool IsLocationValid( Point point,
			DropLocationInfo dropLocationInfo,
			ref Rectangle itemBounds )
		{
			// set the current column scroll region
			ColScrollRegion csr = null;
			ColScrollRegionsCollection csrs = null;

			csrs = grid.DisplayLayout.GetColScrollRegions( false );
			csr = csrs.GetRegionFromOrigin( point.X );

			// sameCSR is true when no region is found under the point, when the point is in the
			// region already stored in this.csr, or when no region has been stored yet. It is
			// false only when a region is found, it differs from the stored one, and a region was
			// stored before.
			this.sameCSR = csr != null && ( csr != this.csr ) ? null == this.csr : true;

			bool   isValid = false;

			// Get the object under the mouse.
			//			
			GridItemBase gridItem = this.GetGridItem( point, ref itemBounds ) as GridItemBase;
			// With no header under the mouse, the location is kept only when
			// IsExtendedLocationValid accepts it. The base version always returns false, so here
			// only a header can be a target.
			if ( 
				null == gridItem &&
				!this.IsExtendedLocationValid( point, dropLocationInfo, ref itemBounds ) )
				return false;
			
			if ( null != gridItem )
			{
				if ( !this.IsGridItemValid( gridItem ) )
					return isValid; 

				dropLocationInfo.GridItem = gridItem;
			}


			// Iterate over drag items to make sure all are valid.
			//
			for ( int i = 0; i < this.dragItems.Count; i++ )
			{
				HeaderBase headerItem = this.dragItems[i];
				
				if ( null != headerItem )
					isValid = headerItem.IsValidDropArea( dropLocationInfo, point );
				
				if ( ! isValid )
					break;
			}

			// A failed header check clears GridItem so no stale target stays on dropLocationInfo.
			// A drag across column scroll regions is refused even when every header accepts the
			// drop area.
			if ( ! isValid )
				dropLocationInfo.GridItem = null;
			else if ( ! this.sameCSR )
				isValid = false;
			
			return isValid;
		}

		internal virtual bool IsExtendedLocationValid( Point point, DropLocationInfo dropLocationInfo, ref Rectangle itemBounds )
		{
			return false;
		}

		/// <summary>
		/// Gets the drop location. Can be non-sibling or sibling drop location based on point.X.
		/// </summary>
		/// <param name="dropLocationInfo"></param>
		/// <param name="point"></param>
		/// <param name="itemBounds"></param>
		internal virtual void GetDropLocation( DropLocationInfo dropLocationInfo,
			Point point, 
			Rectangle itemBounds )
		{
			// Integer midpoint of the item. For example, Left 100 and Width 81 give 140, so X 139
			// drops Before and X 140 drops After.
			int middleHeader = itemBounds.Left + itemBounds.Width / 2;

			// set the drop location to before if the dragged cursor
			// is in the left half of the header
			if ( point.X < middleHeader )
				dropLocationInfo.DropLocation = DropLocation.Before;
			else
				dropLocationInfo.DropLocation = DropLocation.After;

			if ( dropLocationInfo.IsDropTargetColumn || dropLocationInfo.IsDropTargetGroup )
			{
				HeaderBase header = dropLocationInfo.IsDropTargetColumn 
					? dropLocationInfo.ColumnHeader 
					: dropLocationInfo.GroupHeader;

				if ( null != header )
				{
					ColScrollRegion csr = header.Band.Layout.ActiveColScrollRegion;

					// A header scrolled under the fixed headers on the left can only be dropped
					// after, and one under the fixed headers on the right only before. This
					// overrides the half-of-header choice above.
					if ( header.Band.IsHeaderScrolledUnderFixedHeadersLeft( csr, header ) )
						dropLocationInfo.DropLocation = DropLocation.After;
					else if ( header.Band.IsHeaderScrolledUnderFixedHeadersRight( csr, header ) )
						dropLocationInfo.DropLocation = DropLocation.Before;
				}
			}
		}

		#region DragItems

		/// <summary>
		/// returns the headers that are currently being dragged
		/// </summary>
		internal System.Collections.Generic.List<HeaderBase> DragItems
		{
			get{ return this.dragItems; }
		}

		/// <summary>
		/// returns true if there are more than one drag items
		/// </summary>
		/// <returns></returns>
		internal virtual bool IsMultiItemDrag( )
		{
			return this.GetItemCount( ) > 1;
		}

		/// <summary>
		/// returns the header that is to used as the draging bitmap render
		/// </summary>
		/// <returns></returns>
		internal virtual HeaderBase GetDragBitmapItem( )
		{
			// The first drag item is the one used for the drag image. This returns null when
			// nothing is being dragged.
			HeaderBase header = null;

			if ( null != this.dragItems && 
				this.dragItems.Count > 0 )
				header = this.dragItems[0];

			return header;
		}

		#endregion // DragItems

		/// <summary>
		/// Returns a GridItem of the grid on the Specified Point and Rectangle
		/// </summary>
		/// <param name="point">Point</param>
		/// <param name="bounds">Bounds</param>
		/// <returns></returns>
		protected virtual object GetGridItem( Point point, ref Rectangle bounds )
		{
			UltraGridLayout layout = this.grid.DisplayLayout;
			if ( null == layout )
				return null;

			UIElement gridInternalElement = layout.GetUIElement( true );
			if ( null == gridInternalElement )
				return null;

			UIElement element = gridInternalElement.ElementFromPoint( point );

			object item = null;
			if ( null != element )
				item = element.SelectableItem as GridItemBase;

			// Only non-band headers count as drop targets. Any other selectable item is treated as
			// nothing under the point.
			if ( !( item is HeaderBase ) ||
				item is BandHeader )
				item = null;

			// Return the HeaderUIElement instead of the element inside it.
			//

			if ( null != item )
			{
				// Bounds come from the enclosing HeaderUIElement, so the before/after midpoint
				// uses the whole header and not an inner part.
				UIElement foundElement = element.GetAncestor( typeof( HeaderUIElement ) );
				if ( null != foundElement )
					element = foundElement;
				
				if ( null != element )
					bounds = element.DrawingRect;
			}
			else
				bounds = Rectangle.Empty;

			return item;
		}
	
		/// <summary>
		/// Used to get the new position of the header after it will be draged and droped
		/// to an new Location
		/// </summary>
		/// <param name="headerItem">Current Position of the header item</param>
		/// <param name="orderedHeaders">Orderd list of headers</param>
		/// <returns>New Position of the header after the operation</returns>
		internal static int GetNewVisiblePos( HeaderBase headerItem,
			System.Collections.Generic.List<HeaderBase> orderedHeaders )
		{
			if ( headerItem == null || orderedHeaders == null )
				return INVALID_DROP_POS;

			int tempVisiblePos			= 0;			
			int newVisiblePos			= INVALID_DROP_POS;
			
			for( int i = 0; i < orderedHeaders.Count; i++, tempVisiblePos++ )
			{
				if ( orderedHeaders[i] == headerItem )
				{
					newVisiblePos = tempVisiblePos;
					// Break out of the loop as soon as we find the header because if the
					// dest. header is same as dragged header, then the index tends to be
					// -1 and if we let it do one more iteration, it winds up setting it
					// to 0 which is not correct. We just want to break out of the loop
					// the moment we find the dragged header.
					break;
				}
			}

			return newVisiblePos;
		}

		/// <summary>
		/// Returns true when every header found in both lists has a VisiblePosition equal to its
		/// index in newHeaderList. Headers found in only one list are ignored. Either list being
		/// null returns false, and an empty existing list returns true.
		/// </summary>
		internal static bool CompareVisiblePositions( System.Collections.Generic.List<HeaderBase> newHeaderList,
			System.Collections.Generic.List<HeaderBase> existingHeaderList )
		{
			if ( null == newHeaderList || null == existingHeaderList )
				return false;

			// check if order of the headers in newHeaderList have changed
			// by comparing the visblePos of the headers in the old list with
			// the new fixed visible-pos in the new list. If a new header
			// does not exist in the old list, then it gets inserted in the
			// old list and the visiblepos changes of that particular header
			// will also cause other headers to change. So, this needs to be
			// taken into account when checking the visible positions of other
			// headers in the old list
			for ( int i = 0; i < existingHeaderList.Count; i++ )
			{
				HeaderBase oldHeader = existingHeaderList[i];
								
				for ( int j = 0; j < newHeaderList.Count; j++ )
				{
					HeaderBase newHeader = newHeaderList[j];
					if ( null != newHeader && newHeader == oldHeader )
					{
                        int newPos          = GetNewVisiblePos( oldHeader, newHeaderList );
                        int oldPos          = oldHeader.VisiblePosition;						

						// The inner search stops at the first match, so a header that appears
						// twice in newHeaderList is checked only at its first index.
						if ( newPos == oldPos )
							break;
						else
							return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// returns item count
		/// </summary>
		/// <returns></returns>
		internal int GetItemCount( )
		{
			return this.dragItems.Count;
		}
    }
}
