using System.Collections.Generic;
using System.Windows.Forms;
using System;
using System.Drawing;
namespace Infragistics.Win.UltraWinGrid
{
	//========================================================================================
	// class DragStrategyColumn
	//========================================================================================
	/// <summary>
	/// DragStrategyColumn
	/// </summary>
	/// <seealso cref="DragStrategy"/>
	internal class DragStrategyColumn : DragStrategy
	{
		/// <summary>
		/// This is true when the drag started from a button in the group-by box rather than from a
		/// column header.
		/// </summary>
		private bool isDraggingGroupByButton = false;
		internal DragStrategyColumn( 
			UltraGridBand band, UltraGrid grid, bool isDraggingGroupByButton )
			: base( band, grid )
		{
			this.isDraggingGroupByButton = isDraggingGroupByButton;
		}
		internal DragStrategyColumn( UltraGridBand band, UltraGrid grid ) 
			: base( band, grid )
		{
		}
		internal bool IsDraggingGroupByButton
		{
			get
			{
				return this.isDraggingGroupByButton;
			}
		}
		//===========================================================
		//		               BeginDrag
		//
		// If AllowColMoving is 'AllowMove' or we are in DesignMode,
		// we build the list of heades to be dragged: if the header
		// can not be dragged do not even start the drag operation
		//===========================================================
		internal override bool BeginDrag(HeaderBase header)
		{ 
			// ret starts as true. Below, a groupable column can set ret back to true after a band
			// or group rule has already refused the drag.
			bool ret = true;
			AllowColMoving acm = this.band.AllowColMovingResolved;
			if ( AllowColMoving.NotAllowed == acm && 
				false == this.band.Layout.Grid.DesignMode )
			{
				ret = false;
			}
			else if ( AllowColMoving.WithinGroup == acm )
			{
				this.CreateDragItemsList( header );
				// Disallow drag if the selected headers do not belong to the
				// same group.
				if ( false == DragStrategyColumn.AreAllColsInSameGroup( this.dragItems ) )
				{
					// The list is cleared so that a refused drag leaves no dragged headers behind.
					ret = false;
					this.dragItems.Clear();
				}
			}
			else
			{
				this.CreateDragItemsList( header );
			}

			// if we are dragging a column (as opposed to a group) and it is not
			// groupable while dragging a group-by button, disallow the drag
			if ( header is ColumnHeader )
			{			
				DefaultableBoolean allowGroupByResolved = header.Column.AllowGroupByResolved;
				if ( this.IsDraggingGroupByButton &&
					DefaultableBoolean.True != allowGroupByResolved )
				{
					// Only a groupable column may be dragged from the group-by box. This return
					// skips the scroll-region capture below.
					return false;	
				}
					
				if ( DefaultableBoolean.True == allowGroupByResolved )
				{
					// Dragging is allowed if we are initiating the drag from a GroupByButton or if
					// there is at most one selected column.
					if ( this.IsDraggingGroupByButton ||
						1 >= this.grid.Selected.Columns.Count ) 
					{
						// The drag list is rebuilt, which overrides a refusal from the WithinGroup
						// or NotAllowed rules.
						this.CreateDragItemsList( header );
						ret = true;
					}				
				}
			}

			// The column scroll region under the mouse when the drag starts is stored. DropHelper
			// refuses the drop when sameCSR is false.
			Point mouseLoc = this.grid.EditorContainerControl.PointToClient( Cursor.Position );
            ColScrollRegionsCollection csrs 
				= this.grid.DisplayLayout.GetColScrollRegions( false );
			this.csr  = csrs.GetRegionFromOrigin( mouseLoc.X );
			this.sameCSR = true;

			return ret;
		}

		#region GetFirstLastButtonWithBand

		private bool GetFirstLastButtonWithBand( 
			UltraGridBand band, GroupByBoxUIElement groupByBoxElem, 
			out UIElement firstElem, out UIElement lastElem )
		{
			// The first and last button and band label of this band are looked up separately.
			// Whichever lies further left becomes the first and whichever lies further right
			// becomes the last.
			UIElement firstButtonWithBand = DragStrategyColumn.GetButtonWithBandHelper( typeof( GroupByButtonUIElement ), band, groupByBoxElem, false );
			UIElement lastButtonWithBand = DragStrategyColumn.GetButtonWithBandHelper( typeof( GroupByButtonUIElement ), band, groupByBoxElem, true );
			UIElement firstBandLabelWithBand = DragStrategyColumn.GetButtonWithBandHelper( typeof( GroupByBandLabelUIElement ), band, groupByBoxElem, false );
			UIElement lastBandLabelWithBand = DragStrategyColumn.GetButtonWithBandHelper( typeof( GroupByBandLabelUIElement ), band, groupByBoxElem, true );

			UIElement firstElemTemp = null;
			if ( null != firstButtonWithBand && null != firstBandLabelWithBand )
				firstElemTemp = ( firstButtonWithBand.Rect.Left < firstBandLabelWithBand.Rect.Left ) ? firstButtonWithBand : firstBandLabelWithBand;
			else if ( null != firstButtonWithBand )
				firstElemTemp = firstButtonWithBand;
			else
				firstElemTemp = firstBandLabelWithBand;

			UIElement lastElemTemp = null;
			if ( null != lastButtonWithBand && null != lastBandLabelWithBand )
				lastElemTemp = ( lastButtonWithBand.Rect.Right > lastBandLabelWithBand.Rect.Right ) ? lastButtonWithBand : lastBandLabelWithBand;
			else if ( null != lastButtonWithBand )
				lastElemTemp = lastButtonWithBand;
			else
				lastElemTemp = firstBandLabelWithBand;

			firstElem = firstElemTemp;
			lastElem = lastElemTemp;

			// When the band has nothing in the group-by box, the search climbs to its parent
			// bands.
			if ( null == firstElem && null == lastElem && null != band.ParentBand )
			{
				return GetFirstLastButtonWithBand( band.ParentBand, groupByBoxElem, out firstElem, out lastElem );
			}

			// In right-to-left layout the screen order is reversed, so first and last are swapped.
			bool rightToLeft = ( this.grid.RightToLeft == System.Windows.Forms.RightToLeft.Yes );
			if ( rightToLeft )
			{
				UIElement temp = firstElem;
				firstElem = lastElem;
				lastElem = temp;
			}

			return ( null != firstElem && null != lastElem );
		}

		/// <summary>
		/// This scans the group-by box children forward for the first match of the given type and
		/// band, or backward for the last one. The loop bounds stop the scan at either end, even
		/// when there are no children.
		/// </summary>
		private static UIElement GetButtonWithBandHelper( Type buttonType, UltraGridBand band, GroupByBoxUIElement groupByBoxElem, bool last )
		{
			int i, j;

			if ( last )
			{
				i = groupByBoxElem.ChildElements.Count - 1;
				j = 0;
			}
			else
			{
				i = 0;
				j = groupByBoxElem.ChildElements.Count - 1;
			}

			// decide on the iteration direction
			int increment = ( last ) ? -1 : 1;

			for ( int loop = i;
				( loop <= Math.Max( i, j ) ) && ( loop >= Math.Min( i, j ) ); loop += increment )
			{
				if ( groupByBoxElem.ChildElements[loop].GetType() == buttonType )
				{
					if ( groupByBoxElem.ChildElements[loop] is GroupByBandLabelUIElement )
					{
						if ( band == ( (GroupByBandLabelUIElement)groupByBoxElem.ChildElements[loop] ).Band )
							return groupByBoxElem.ChildElements[loop];
					}
					else if ( groupByBoxElem.ChildElements[loop] is GroupByButtonUIElement )
					{
						if ( band == ( (GroupByButtonUIElement)groupByBoxElem.ChildElements[loop] ).Header.Band )
							return groupByBoxElem.ChildElements[loop];
					}
				}
			}

			return null;
		}
		#endregion // GetFirstLastButtonWithBand

		/// <summary>
		/// This finds the group-by box item for the dragged column's band under the point. It
		/// returns true with the item, its bounds and the side of the drop, or false when the point
		/// is outside the group-by box or no item applies.
		/// </summary>
		internal bool GetGridItemInGroupByBoxHelper( ColumnHeader dragColumnHeader, Point point, ref Rectangle bounds, out object item, ref DropLocation dropLocation )
		{
			item = null;

			UIElement displayLayoutElem = this.grid.DisplayLayout.GetUIElement( true );
			if ( null == displayLayoutElem )
				return false;

			UIElement elem = displayLayoutElem.ElementFromPoint( point );

			if ( null == elem )
				return false;

			elem = elem.GetAncestor( typeof( GroupByBoxUIElement ) );

			if ( null == elem )
				return false;

			bool rightToLeft = ( this.grid.RightToLeft == System.Windows.Forms.RightToLeft.Yes );

			GroupByBoxUIElement groupByBoxElem = (GroupByBoxUIElement)elem;

			for ( int i = 0; i < groupByBoxElem.ChildElements.Count; i++ )
			{
				UIElement uiElem = groupByBoxElem.ChildElements[i];

				if ( uiElem is GroupByButtonUIElement )
				{
					GroupByButtonUIElement buttonElem = (GroupByButtonUIElement)uiElem;

					if ( dragColumnHeader.Band != buttonElem.Header.Band )
						continue;

					// The elements are assumed to be laid out left to right, so the first element
					// of the band whose right edge lies at or beyond the point is the hit. The
					// left half means Before and the right half means After.
					if ( false == rightToLeft )
					{
						if ( point.X > buttonElem.Rect.Right )
							continue;

						bounds = buttonElem.Rect;

						item = buttonElem.Header;

						dropLocation = point.X < ( bounds.Left + bounds.Width / 2 ) ? DropLocation.Before : DropLocation.After;

						return true;
					}
					else
					{
						// In right-to-left layout the test uses DrawingRect and a mirrored
						// midpoint, so the right half means Before.
						Rectangle drawingRect = buttonElem.DrawingRect;

						if ( point.X < drawingRect.Left )
							continue;

						bounds = drawingRect;

						item = buttonElem.Header;

						dropLocation = point.X > ( drawingRect.Right - drawingRect.Width / 2 ) ? DropLocation.Before : DropLocation.After;

						return true;
					}
				}
				else if ( uiElem is GroupByBandLabelUIElement )
				{
					GroupByBandLabelUIElement bandLabelElem = (GroupByBandLabelUIElement)uiElem;

					if ( dragColumnHeader.Band != bandLabelElem.Band )
						continue;

					if ( false == rightToLeft )
					{
						if ( point.X > bandLabelElem.Rect.Right )
							continue;

						bounds = bandLabelElem.Rect;

						item = bandLabelElem.Band;

						// A drop on a band label always goes before the label.
						dropLocation = DropLocation.Before;

						return true;
					}
					else
					{
						Rectangle drawingRect = bandLabelElem.DrawingRect;

						if ( point.X < drawingRect.Left )
							continue;

						bounds = drawingRect;

						item = bandLabelElem.Band;

						dropLocation = DropLocation.Before;

						return true;
					}
				}
			}

			// Need to find out where that mouse point falls between buttons or band labels.
			UIElement firstElem = null;
			UIElement lastElem = null;
			UIElement elemToReturn = null;

			this.GetFirstLastButtonWithBand( dragColumnHeader.Band, groupByBoxElem, out firstElem, out lastElem );

			if ( null != firstElem && null != lastElem )
			{
				UltraGridBand band = null;

				if ( firstElem is GroupByBandLabelUIElement )
					band = ( (GroupByBandLabelUIElement)firstElem ).Band;
				else if ( firstElem is GroupByButtonUIElement )
					band = ( (GroupByButtonUIElement)firstElem ).Header.Band;

				// The point lies between or outside the band's elements. Only a point to the left
				// of the first element or right of the last element picks an element. A point in a
				// gap between elements picks nothing.
				if ( band == dragColumnHeader.Band )
				{
					// Left of the first element
					if ( point.X <= firstElem.DrawingRect.Left )
					{
						elemToReturn = firstElem;
					}
					// Right of the last element
					else if ( point.X >= lastElem.DrawingRect.Right )
					{
						elemToReturn = lastElem;
					}
					
					if ( elemToReturn is GroupByBandLabelUIElement )
					{
						item = ( (GroupByBandLabelUIElement)elemToReturn ).Band;
						dropLocation = DropLocation.Before; 
					}
					else if ( elemToReturn is GroupByButtonUIElement )
					{
						item = (ColumnHeader)( (GroupByButtonUIElement)elemToReturn ).Header;

						Rectangle drawingRect = elemToReturn.DrawingRect;

						dropLocation = ( point.X >= drawingRect.X + drawingRect.Width / 2 ) ? DropLocation.After : DropLocation.Before; 
					}
				}
				else
				{
					// The band has nothing of its own in the box, so an ancestor band's elements
					// were found. A descendant of that band drops after the last of those
					// elements. Otherwise it drops before the first.
					if ( dragColumnHeader.Band.IsDescendantOfBand( band ) )
					{
						elemToReturn = lastElem;

						if ( elemToReturn is GroupByBandLabelUIElement )
						{
							item = ( (GroupByBandLabelUIElement)elemToReturn ).Band;
							dropLocation = DropLocation.After; 
						}
						else if ( elemToReturn is GroupByButtonUIElement )
						{
							item = (ColumnHeader)( (GroupByButtonUIElement)elemToReturn ).Header;
							dropLocation = DropLocation.After;
						}
					}
					else
					{
						elemToReturn = firstElem;

						if ( elemToReturn is GroupByBandLabelUIElement )
						{
							item = ( (GroupByBandLabelUIElement)elemToReturn ).Band;
							dropLocation = DropLocation.Before; 
						}
						else if ( elemToReturn is GroupByButtonUIElement )
						{
							item = (ColumnHeader)( (GroupByButtonUIElement)elemToReturn ).Header;
							dropLocation = DropLocation.Before; 
						}
					}
					
				}
			}

			// return false if we hit none of the elements inside of the GroupbyBox. The 
			// caller is supposed to deal with the situation where the cursor was inside the
			// GroupByBox but not on a column element within it.
			if ( null == elemToReturn )
				return false;

			bounds = elemToReturn.DrawingRect;

			// In right-to-left layout the drop side is flipped so that Before and After match the
			// screen.
			if ( rightToLeft )
			{
				switch ( dropLocation )
				{
					case DropLocation.Before:
						dropLocation = DropLocation.After;
						break;
					case DropLocation.After:
						dropLocation = DropLocation.Before;
						break;
				}
			}

			return null != elemToReturn;
		}

		//==============================================================
		//						GetGridItem
		//==============================================================
		/// <summary>
		/// This function looks at the 'point' provided as parameter
		/// and gets the grid element under it.
		/// Out parameter 'bounds' is the visible portion of that
		/// grid element.
		/// The grid elements playing role in this case are just 
		/// columns and groups.
		/// </summary>
		/// <param name="point">A Point which represents a point on the screen.</param>
		/// <param name="bounds">Returned by the function; passed by reference 
		/// this Rectangle variable returns the drawing bounds of the GridItem returned   
		/// by the function.</param>
		protected override object GetGridItem(
			Point point, ref Rectangle bounds )
		{
			// Only a single dragged column header is checked against the group-by box. Anything
			// else goes straight to the base class.
			if ( null != this.dragItems &&
				1 == this.dragItems.Count &&
				this.dragItems[0] is ColumnHeader )
			{
                object item = null;
                DropLocation dropLocation = DropLocation.After;          
                if ( this.GetGridItemInGroupByBoxHelper( (ColumnHeader)this.dragItems[0], 
                    point, 
                    ref bounds, 
                    out item, 
                    ref dropLocation ) )
                {
                    return item;
                }
                else
                {
                    UIElement groupByBoxElem = this.GetGroupByBoxUIElement();

                    // A point inside the group-by box that hits no item returns null, so the base
                    // class never resolves a grid item behind the box.
                    if ( null != groupByBoxElem &&
                        groupByBoxElem.Rect.Contains( point ) )
                    {
                        // If the mouse is over the GroupByBox no item should be returned.
                        return null;
                    }
                }
			}

			return base.GetGridItem( point, ref bounds );
		}

		#region IsGroupByBoxLocationValid

		/// <summary>
		/// This decides whether a single dragged groupable column may be dropped into the group-by
		/// box. It fills dropLocationInfo with either a target header and its insert index, or a
		/// target band. It returns false so the caller falls back to normal column moving.
		/// </summary>
		private bool IsGroupByBoxLocationValid( Point point, DropLocationInfo dropLocationInfo, ref Rectangle itemBounds )
		{
			// let the base class take care of this case
			if ( null == this.dragItems ||
				1 != this.dragItems.Count ||
				false == this.dragItems[0] is ColumnHeader )
			{
				return false;
			}

			ColumnHeader dragColumnHeader = (ColumnHeader)this.dragItems[0];

			UltraGridColumn dragColumn = dragColumnHeader.Column;

			// if the column is not allowed as a GroupBy then let cell drag and drop handle it
			if ( DefaultableBoolean.True != dragColumn.AllowGroupByResolved )
			{
				return false;
			}

			if ( this.band.Layout.HasGroupByBox )
			{
				UIElement groupByBoxUIElement = this.band.Layout.GetUIElement( false );
				groupByBoxUIElement = groupByBoxUIElement.GetDescendant( typeof( GroupByBoxUIElement ), this.band.Layout.GroupByBox );

				if ( null == groupByBoxUIElement || false == groupByBoxUIElement.DrawingRect.Contains( point ) )
				{
					return false;
				}

				UltraGridBand band = dragColumnHeader.Band;

				object item = null;
				DropLocation dropLocation = DropLocation.After;

                if ( this.GetGridItemInGroupByBoxHelper( dragColumnHeader, point, ref itemBounds, out item, ref dropLocation ) )
				{
					dropLocationInfo.DropLocation = dropLocation;
				}

				UltraGridBand targetBand = item as UltraGridBand;
				ColumnHeader targetColumnHeader = item as ColumnHeader;

				UIElement elem = null;

				// No item was hit, so a fallback element is chosen. The search walks up from the
				// dragged column's band to the nearest band that has a button, or whose parent has
				// a band label. Failing that, it takes any button and then any band label.
				if ( null == targetBand && null == targetColumnHeader )
				{
					while ( null != band )
					{
						elem = groupByBoxUIElement.GetDescendant( typeof( GroupByButtonUIElement ), band );

						// Ancestors (or band labels corresponding to those bands) can't be
						// dropped after their descendant bands.
						if ( null == elem 
							&& null != band.ParentBand )
						{						
							elem = groupByBoxUIElement.GetDescendant( typeof( GroupByBandLabelUIElement ), band.ParentBand );
						}

						if ( null != elem )
							break;

						band = band.ParentBand;
					}

					if ( null == elem )
						elem = groupByBoxUIElement.GetDescendant( typeof( GroupByButtonUIElement ) );
					if ( null == elem )
						elem = groupByBoxUIElement.GetDescendant( typeof( GroupByBandLabelUIElement ) );

					if ( null != elem )
					{
						itemBounds = elem.DrawingRect;
						dropLocationInfo.GridItem = null;
						dropLocationInfo.GroupByBand = null;
						dropLocationInfo.DropLocation = DropLocation.After;

						if ( elem is GroupByButtonUIElement )
						{
							targetColumnHeader = (ColumnHeader)( (GroupByButtonUIElement)elem ).Header;

							// A button from a descendant band forces Before so that the column
							// stays ahead of its descendant bands.
							if ( targetColumnHeader.Band != dragColumnHeader.Band
								&& targetColumnHeader.Band.IsDescendantOfBand( dragColumnHeader.Band ) )
							{
								dropLocationInfo.DropLocation = DropLocation.Before;
							}
							else
							{
								dropLocationInfo.DropLocation = DropLocation.After;
							}
						}
						else
						{
							targetBand = ( (GroupByBandLabelUIElement)elem ).Band;

							if ( targetBand == dragColumnHeader.Band
								|| targetBand.IsDescendantOfBand( dragColumnHeader.Band ) )
							{
								dropLocationInfo.DropLocation = DropLocation.Before;
							}
							else
							{
								dropLocationInfo.DropLocation = DropLocation.After;
							}

							// This unconditionally overrides the result of the if/else above, so a
							// band-label fallback always ends up as Before.
							dropLocationInfo.DropLocation = DropLocation.Before;
						}
					}
				}

				// A target header is always accepted at this point, unless the drop would leave it
				// unchanged.
				if ( null != targetColumnHeader )
				{
					if ( dragColumnHeader == targetColumnHeader )
						return false;

					if ( dragColumnHeader.Band == targetColumnHeader.Band )
					{
						int dragColumnIndex = dragColumnHeader.Band.SortedColumns.GetColumnIndex( dragColumn );

						// The insert index into SortedColumns is the target's index plus 1 for
						// After. For example, with target index 2 and an After drop, the insert
						// index is 3.
						int insertTargetIndex = targetColumnHeader.Band.SortedColumns.GetColumnIndex( targetColumnHeader.Column ) + ( DropLocation.Before == dropLocationInfo.DropLocation ? 0 : 1 );

						if ( insertTargetIndex == dragColumnIndex && dragColumn.IsGroupByColumn )
							return false;

						// Disallow to drop the column over itself.
						if ( dragColumnIndex >= 0 && dragColumnIndex < insertTargetIndex && ( insertTargetIndex - 1 == dragColumnIndex ) )
							return false;

						dropLocationInfo.GroupBySortedColsInsertIndex = insertTargetIndex;
						dropLocationInfo.GridItem = targetColumnHeader;
						dropLocationInfo.GroupByBand = null;
						return true;
					}
					else
					{
						// dropped on a column of another band: place it first
                        dropLocationInfo.GroupBySortedColsInsertIndex = 0;
						dropLocationInfo.GridItem = targetColumnHeader;
						dropLocationInfo.GroupByBand = null;				

						return true;
					}
				}

				if ( null != targetBand )
				{
					// A Before drop on the dragged column's own band label inserts right after the
					// last group-by column.
					if ( targetBand == dragColumnHeader.Band && DropLocation.Before == dropLocationInfo.DropLocation )
					{
						int insertTargetIndex = 1 + targetBand.SortedColumns.LastGroupByColIndex;

						int dragColumnIndex = dragColumnHeader.Band.SortedColumns.GetColumnIndex( dragColumn );

						// Disallow if the column is being dropped in its group by level.
						if ( insertTargetIndex == dragColumnIndex && dragColumn.IsGroupByColumn )
							return false;

						// Disallow to drop the column over itself.
						if ( dragColumnIndex >= 0 && dragColumnIndex < insertTargetIndex && ( insertTargetIndex - 1 == dragColumnIndex ) && dragColumn.IsGroupByColumn )
							return false;

						dropLocationInfo.GroupBySortedColsInsertIndex = insertTargetIndex;
						dropLocationInfo.GridItem = null;
						dropLocationInfo.GroupByBand = targetBand;

						return true;
					}

					// dragColumn is a child of targetBand
					if ( DropLocation.After == dropLocationInfo.DropLocation && dragColumnHeader.Band.IsDescendantOfBand( targetBand ) )
					{
						if ( targetBand.SortedColumns.Count > 0 && 0 == targetBand.SortedColumns.GetColumnIndex( dragColumn ) && dragColumn.IsGroupByColumn )
							return false;

						dropLocationInfo.GroupBySortedColsInsertIndex = 0;
						dropLocationInfo.GridItem = null;
						dropLocationInfo.GroupByBand = targetBand;
						return true;
					}

					if ( DropLocation.Before == dropLocationInfo.DropLocation )
					{
						if ( targetBand.SortedColumns.Count > 0 && 0 == targetBand.SortedColumns.GetColumnIndex( dragColumn ) && dragColumn.IsGroupByColumn )
							return false;

						// For dragging column to another band just set the index to 0
						dropLocationInfo.GroupBySortedColsInsertIndex = 0;
						dropLocationInfo.GridItem = null;
						dropLocationInfo.GroupByBand = targetBand;
						return true;
					}
				}

				// Fall back to the group by box itself.
				itemBounds = groupByBoxUIElement.DrawingRect;
				dropLocationInfo.GridItem = null;
				dropLocationInfo.GroupByBand = null;
				dropLocationInfo.DropLocation = DropLocation.Before;

				return true;
			}

			return false;
		}

		private bool IsGroupByBoxDropValid( Point mouseLoc, DropLocationInfo dropLocationInfo, Rectangle itemBounds )
		{
			if ( false == this.IsGroupByBoxLocationValid( mouseLoc, dropLocationInfo, ref itemBounds ) )
				return false;

			// A column dropped onto itself is not a valid drop.
			if ( dropLocationInfo.GridItem == this.dragItems[0] )
				return false;

			return true;
		}

		#endregion // IsGroupByBoxLocationValid

		internal GroupByBoxUIElement GetGroupByBoxUIElement()
		{
			UIElement displayLayoutElem = this.grid.DisplayLayout.GetUIElement( false );

			displayLayoutElem = displayLayoutElem.GetDescendant( typeof( GroupByBoxUIElement ) );

			return displayLayoutElem as GroupByBoxUIElement;
		}

		/// <summary>
		/// The group-by box is tried first. Any other point inside the box is refused before the
		/// base class is consulted.
		/// </summary>
		internal override bool IsLocationValid(
			Point point, DropLocationInfo dropLocationInfo, ref Rectangle itemBounds )
		{
			// Try to deal with dragging into the group by box
			if ( this.IsGroupByBoxLocationValid( point, dropLocationInfo, ref itemBounds ) )
			{
				return true;
			}

			UIElement rowsElem = this.GetGroupByBoxUIElement();

			if ( null != rowsElem && rowsElem.DrawingRect.Contains( point ) )
				return false;

			if ( base.IsLocationValid( point, dropLocationInfo, ref itemBounds ) )
			{
				return true;
			}
			else if ( this.IsDraggingGroupByButton &&
				1 == this.dragItems.Count &&
				this.dragItems[0] is ColumnHeader )
			{
				ColumnHeader colHeader = this.dragItems[0] as ColumnHeader;
				// We need to verify that we are over an item of the same band.
				if ( colHeader != null && dropLocationInfo.GridItem != null && dropLocationInfo.GridItem.Band == colHeader.Band )
				{
					return true;
				}
			}
			
			// A group-by button can be released anywhere outside the group-by box. Releasing it
			// ungroups the column, so there is no target item or bounds.
			if ( this.IsDraggingGroupByButton &&
				1 == this.dragItems.Count && 
				this.dragItems[0] is ColumnHeader )
			{
				// When dragging a group by button anywhere else, reset the GridItem
				// and the bounds.
				dropLocationInfo.GridItem = null;
				itemBounds = Rectangle.Empty;

				return true;
			}

			// Allow to drop over a ColumnChooser control.
			UltraGridColumnChooser chooser = this.grid.GetDraggingColumnChooser( );
			// While a column chooser is being dragged, any point in the grid's client area is
			// accepted.
			if ( null != chooser ) 
			{
				Rectangle gridClientArea = this.grid.GridClientAreaRectangle;
				if ( gridClientArea.Contains( point ) )
					return true;
			}

			return false;
		}

		internal override bool IsDropValid(
			Point mouseLoc, DropLocationInfo dropLocationInfo, 
			Rectangle itemBounds, bool isMultiSelectColumnChooser = false )
		{
			// Try to deal with the logic of dragging over the GroupByBox
			if ( this.IsGroupByBoxDropValid( mouseLoc, dropLocationInfo, itemBounds ) )
				return true;

			UIElement groupByBoxUIElement = this.GetGroupByBoxUIElement();

			if ( null != groupByBoxUIElement && groupByBoxUIElement.Rect.Contains( mouseLoc ) )
				return false;

			// Dragged group-by buttons and headers from different groups are accepted here without
			// any position checks.
			if ( this.IsDraggingGroupByButton &&
				1 == dragItems.Count &&
				this.dragItems[0] is ColumnHeader )
			{
				return true;
			}

			if ( false == DragStrategyColumn.AreAllColsInSameGroup( this.dragItems ) )
			{
				return true;
			}

			if ( this.IsDraggingGroupByButton &&
				1 == this.dragItems.Count )
			{
				ColumnHeader colHeader = this.dragItems[0] as ColumnHeader;
				// We need to verify that we are over an item of the same band.
				if ( colHeader != null && dropLocationInfo.GridItem != null && dropLocationInfo.GridItem.Band == colHeader.Band )
				{
					return true;
				}
			}

			bool hidden = false;
			
			// Check whether any dragged column is hidden while taking part in the ColumnChooser.
			if ( null != this.dragItems )
			{
				// hidden records whether a dragged column that takes part in the column chooser is
				// hidden. Such a drop stays valid even when the order does not change.
				foreach( HeaderBase header in this.dragItems )
				{
					UltraGridColumn column = header.Column;
					if ( null != column )
					{
						if ( ExcludeFromColumnChooser.False == column.ExcludeFromColumnChooserResolved )
							hidden = column.HiddenResolved;
						
						if ( hidden )
							break;
					}
				}
			}

			if ( dropLocationInfo.IsDropTargetColumn)
			{
				ColumnHeader gridHeader = dropLocationInfo.GridItem as ColumnHeader;
				if ( null == gridHeader )
					return false;
				this.GetDropLocation( dropLocationInfo, mouseLoc, itemBounds );

				bool orderChanged = false;

				if ( null != gridHeader.Column.Group && this.band.RowLayoutStyle != RowLayoutStyle.GroupLayout )
				{
					OrderedDropColumns dropCols = new OrderedDropColumns( dropLocationInfo, this.dragItems );
					if ( null == dropCols || false == dropCols.Valid )
					{
						if ( null != dropCols )
						{
							dropCols.Dispose( );
							dropCols = null;
						}

						return false;
					}

					orderChanged = DragStrategyColumn.CompareGroupColVisiblePositions( dropCols, this.dragItems );

					dropCols.Dispose( );
					dropCols = null;
				}
				else
				{
					List<HeaderBase> newOrderedCols 
						= this.CreateNewOrderedCols( 
						dropLocationInfo.Header, dropLocationInfo.DropLocation, isMultiSelectColumnChooser );

					if ( null == newOrderedCols )
						return false;

					orderChanged = DragStrategy.CompareVisiblePositions( newOrderedCols, this.dragItems );

					DragStrategyColumn.CleanUp( newOrderedCols );
				}

				// The drop is valid when the order is unchanged or a column is hidden. A drop that
				// moves columns returns false here.
				if ( false == orderChanged || hidden )
				{
					return true;
				}
			}
			else if ( ( dropLocationInfo.IsDropTargetGroup || dropLocationInfo.IsDropTargetEmptyLevel ) )
			{
				GroupHeader groupHeader = dropLocationInfo.GroupHeader;
				if ( null == groupHeader )
					return false;

				// Make sure that the drop is valid.
				if ( false == DragStrategyColumn.AreAllColsInSameBand( this.dragItems, groupHeader.Band ) )
					return false;

				this.GetDropLocation( dropLocationInfo, mouseLoc, itemBounds );
					
				bool orderChanged = false;

				OrderedDropColumns dropCols = new OrderedDropColumns( dropLocationInfo, this.dragItems );
				if ( null == dropCols || ! dropCols.Valid )
				{
					if ( null != dropCols )
					{
						dropCols.Dispose( );
						dropCols = null;
					}

					return false;
				}

				orderChanged = DragStrategyColumn.CompareGroupColVisiblePositions( dropCols, this.dragItems ); 
				dropCols.Dispose( );
				dropCols = null;

				if ( false == orderChanged || hidden )
				{
					return true;
				}
			}
			return false;
		}

		#region DropHelper
		
		// Performs the drop operation of moving the dragged columns.
		private bool DropHelper( Point point, DropLocationInfo dropLocationInfo, Rectangle itemBounds )
		{
			// A drop into a column scroll region other than the one captured in BeginDrag is
			// ignored.
			if ( ! this.sameCSR )
				return false;

			ColumnHeader dropColumnHeader = null;
			GroupHeader dropGroupHeader = null;
			if ( dropLocationInfo.IsDropTargetColumn )
			{
				ColumnHeader colHeader = dropLocationInfo.ColumnHeader;

				if ( null != colHeader )
				{
					dropColumnHeader = colHeader;

					UltraGridGroup group = colHeader.Group;
					dropGroupHeader = null != group ? group.Header : null;
				}
			}
			else
			{
				dropGroupHeader = dropLocationInfo.GroupHeader;
			}

			if ( ( dropLocationInfo.IsDropTargetColumn || dropLocationInfo.IsDropTargetGroup )
				|| ( dropLocationInfo.IsDropTargetEmptyLevel && ( null != dropGroupHeader && this.band.RowLayoutStyle != RowLayoutStyle.GroupLayout ) ) )
			{
				if ( this.IsDropValid( point, dropLocationInfo, itemBounds, false ) )
				{
					this.GetDropLocation( dropLocationInfo, point, itemBounds );

					OrderedDropColumns dropCols = null;
					SelectedColsCollection movedCols = null;
					List<HeaderBase> newOrderedCols = null;
					bool fixedStateChanged = false;

					// With groups outside group layout, positions come from OrderedDropColumns and
					// are applied to the group. Otherwise the band's ordered-header clone is
					// applied to the band.
					if ( null != dropGroupHeader && this.band.RowLayoutStyle != RowLayoutStyle.GroupLayout )
					{
						dropCols = new OrderedDropColumns( dropLocationInfo, this.dragItems ); 
						if ( null == dropCols || ! dropCols.Valid )
						{
							if ( null != dropCols )
							{
								dropCols.Dispose( );
								dropCols = null;
							}

							return false;
						}

						movedCols = this.CreateMovedColsClone( dropCols, dropColumnHeader, out fixedStateChanged );
						if ( null == movedCols )
						{
							dropCols.Dispose( );
							dropCols = null;
							return false;
						}
					}
					else
					{
						// Get the new OrderedHeadersClone
						newOrderedCols = this.CreateNewOrderedCols( dropLocationInfo.Header, dropLocationInfo.DropLocation, false );
						if ( null == newOrderedCols )
							return false;

						//Clone the dragging columns with position according to the new ordered column list
						movedCols = this.CreateMovedColsClone( newOrderedCols, dropColumnHeader, out fixedStateChanged );
						if ( null == movedCols )
						{
							DragStrategyColumn.CleanUp( newOrderedCols );
							return false;
						}
					}

					PosChangedType posChangedType = PosChangedType.Moved;

					if ( fixedStateChanged )
						posChangedType |= PosChangedType.FixedStateChanged;

					BeforeColPosChangedEventArgs beforeArgs = 
						new BeforeColPosChangedEventArgs( PosChanged.Moved, 
						DragStrategy.ToColumnHeaderArray( movedCols.All ),
						posChangedType );

					// The before event receives clones that carry the new positions. Cancelling it
					// frees the working lists and leaves the band unchanged.
					this.grid.FireBeforeColPosChanged( beforeArgs );

					// if the event was cancelled then stop
					if ( beforeArgs.Cancel )
					{
						if ( null != newOrderedCols )
							DragStrategyColumn.CleanUp( newOrderedCols );
						else if ( null != dropCols )
						{
							dropCols.Dispose( );
							dropCols = null;
						}

						return false;
					}

					if ( null != dropGroupHeader && this.band.RowLayoutStyle != RowLayoutStyle.GroupLayout )
					{
						dropGroupHeader.Group.SetOrderedCols( dropCols );
					}
					else
					{
						this.band.SetOrderedCols( newOrderedCols, DragStrategy.ToHeaderArray( movedCols ) );
					}

					// Get the moved headers (new positions) from the band rather than from
					// our own clones.
					SelectedColsCollection movedClone = new SelectedColsCollection( );
					try
					{
						for ( int i = 0; i < movedCols.Count; i++ )
						{
							ColumnHeader ch = movedCols.GetItem( i ) as ColumnHeader;
							if ( null != ch )
							{
								UltraGridColumn col = ch.Column.ClonedFromColumn;

								if ( null != col && null != col.Header )
									ch = col.Header;

								movedClone.InternalAdd( ch );
							}
						}
					}
					catch ( System.Exception )
					{
						movedClone = null;
					}

					AfterColPosChangedEventArgs afterArgs = new AfterColPosChangedEventArgs( PosChanged.Moved, 
						DragStrategy.ToColumnHeaderArray( null == movedClone.All ? movedCols.All : movedClone.All ), 
						posChangedType );

					this.grid.FireAfterColPosChanged( afterArgs );

					if ( null != newOrderedCols )
						DragStrategyColumn.CleanUp( newOrderedCols );
					else if ( null != dropCols )
					{
						dropCols.Dispose( );
						dropCols = null;
					}

					if ( null != movedClone )
						movedClone.Dispose( );

					return true;
				}
			}
			return false;
		}
		#endregion // DropHelper

		//============================================================
		//								Drop
		//============================================================
		/// <summary>
		/// Moves the dragged headers to the drop location, or groups or
		/// ungroups the dragged column when the group by box is involved.
		/// </summary>
		/// <param name="point">A Point which represents the coordinates
		/// of the mouse on the screen.</param>
		internal override bool Drop(
			Point point, DropLocationInfo dropLocationInfo, Rectangle itemBounds )
		{
			ColumnHeader dragHeader = null;

			// determine if we are dragging out of the grid
			if ( this.IsDraggingGroupByButton &&
				1 == this.dragItems.Count &&
				this.dragItems[0] is ColumnHeader )
			{
				UIElement displayLayoutElem = this.grid.DisplayLayout.UIElementInternal;
				Rectangle rect = displayLayoutElem.Rect;
				if ( false == rect.Contains( point ) )
				{					
					dragHeader = this.dragItems[0] as ColumnHeader;
					dragHeader.Column.SetGroupByColumnStatus(false);

					return true;
				}
			}

			// First try to see if we can drop onto the GroupByBox.
			if ( this.IsGroupByBoxDropValid( point, dropLocationInfo, itemBounds ) &&
				dropLocationInfo.GridItem != this.dragItems[0] )
			{
				ColumnHeader dragColHeader = this.dragItems[0] as ColumnHeader;
				if ( null != dragColHeader )
				{
					UltraGridColumn dragColumn = dragColHeader.Column;

					int insertIndex = dropLocationInfo.GroupBySortedColsInsertIndex;

					// A negative insert index means no index was set. The column then goes at
					// LastGroupByColIndex, clamped to at least 0.
					if ( insertIndex < 0 )
					{
						insertIndex = Math.Max( 0, dragColumn.Band.SortedColumns.LastGroupByColIndex );
					}

					// Inserting into SortedColumns with true makes the column a group-by column at
					// that position.
					dragColumn.Band.SortedColumns.Insert( insertIndex, dragColumn, true );

					if ( this.grid.cachedColumnChooserDragInfo != null )
						this.grid.cachedColumnChooserDragInfo.droppedOverGroupByBox = DefaultableBoolean.True;

					return true;
				}
			}

			dragHeader = this.dragItems[0] as ColumnHeader;
			if ( null == dragHeader )
				return false;

			bool dropHelperReturnedTrue = false;
		
			// Exceptions from the move are swallowed, so a failed move simply counts as not done.
			try
			{
				if ( AllowColMoving.NotAllowed != dragHeader.Band.AllowColMovingResolved )
					dropHelperReturnedTrue = this.DropHelper( point, dropLocationInfo, itemBounds );
			}
			catch ( System.Exception )
			{
			}

			if ( null != this.grid.cachedColumnChooserDragInfo && this.IsDraggingGroupByButton && dropHelperReturnedTrue )
				this.grid.cachedColumnChooserDragInfo.groupByButtonDroppedOverColumnHeaders = DefaultableBoolean.True;

			// When moving is disallowed, or the move succeeded, a dragged group-by button is
			// ungrouped.
			if ( AllowColMoving.NotAllowed == dragHeader.Band.AllowColMovingResolved || dropHelperReturnedTrue )
			{
				// Don't call SetGroupByColumnStatus with false if the item is not
				// a GroupByButton
				if ( this.IsDraggingGroupByButton && null != dragHeader )
				{
					dragHeader.Column.SetGroupByColumnStatus( false );
				}						
				
				return true;
			}

			// A group by button dropped outside of the group by box removes the column
			// from the group by columns.
			if ( this.IsDraggingGroupByButton &&
				1 == this.dragItems.Count &&
				this.dragItems[0] is ColumnHeader )
			{
				UIElement groupByBox = this.grid.DisplayLayout.UIElementInternal;
				groupByBox = groupByBox.GetDescendant( typeof( GroupByBoxUIElement ) );

				if ( null == groupByBox || ! groupByBox.Contains( point ) )
				{
					dragHeader.Column.SetGroupByColumnStatus( false );
					return true;
				}
			}

			return false;
		}

		#region CreateDragItemsList

		//==============================================================
		//					CreateDragItemsList
		//==============================================================
		/// <summary>
		/// Builds the drag items list. When a group by button is being
		/// dragged only the passed header is added. Otherwise the selected
		/// column headers of the band are added in their order, including
		/// the selected columns inside groups. If nothing is selected the
		/// passed header is added.
		/// </summary>
		/// <param name="headerItem">
		/// The header that was clicked on.
		/// </param>
		internal override bool CreateDragItemsList( HeaderBase headerItem )
		{
			// When dragging a group-by button only the given header is dragged. Otherwise the
			// selected headers are collected in the band's order, and selected columns inside
			// groups are taken instead of the group header.
			this.dragItems.Clear();

			if ( this.IsDraggingGroupByButton )
			{
				this.dragItems.Add( headerItem );
			}
			else
			{
				// Iterate over the ordered headers of the band and collect
				// the selected headers. This preserves the ordering which is
				// important for computing visible positions.
				HeadersCollection orderedHeaders = this.band.OrderedHeaders;
				if ( null != orderedHeaders )
				{
					for ( int i = 0; i < orderedHeaders.Count; i++ )
					{
						HeaderBase header = orderedHeaders[i];

						if ( header.IsGroup )
						{
							GroupHeader gh = header as GroupHeader;
							IEnumerable<UltraGridColumn> columns = gh.Group.ColumnsResolved;

							if ( null == columns )
								continue;

							foreach( UltraGridColumn col in columns )
							{
								if ( col.Header.Selected )
								{
									this.dragItems.Add( col.Header );
								}
							}
						}
						else
						{
							if ( header.Selected )
							{
								ColumnHeader colHeader = header as ColumnHeader;
								this.dragItems.Add( colHeader );
							}
						}
					}
				}

				// Make sure at least one item (passed in) is in the collection
				if (dragItems.Count == 0)
				{
					dragItems.Add(headerItem);
				}
			}

			return true;
		}
		#endregion //CreateDragItemsList
		
		/// <summary>
		/// Extended drops onto a column or group are refused unless every dragged header belongs to
		/// that band.
		/// </summary>
		internal override bool IsExtendedLocationValid(
			Point point, DropLocationInfo dropLocationInfo, ref Rectangle itemBounds )
		{
			// Make sure column drops are acceptable
			if ( dropLocationInfo.IsDropTargetColumn )
			{
				if (dropLocationInfo.ColumnHeader != null)
				{
					UltraGridBand band = dropLocationInfo.ColumnHeader.Band;
					if ( false == DragStrategyColumn.AreAllColsInSameBand( this.dragItems, band ) )
						return false;
				}
			}
			else if ( dropLocationInfo.IsDropTargetGroup || dropLocationInfo.IsDropTargetEmptyLevel )
			{
				if ( dropLocationInfo.GroupHeader != null )
				{
					UltraGridBand band = dropLocationInfo.GroupHeader.Band; 
					if ( false == DragStrategyColumn.AreAllColsInSameBand( this.dragItems, band ) )
						return false;
				}
			}

			// Get the itemBounds for this drop target
			return this.GetExtendedDropLocation( point, dropLocationInfo, ref itemBounds );
		}

		//==============================================================
		//								IsGridItemValid
		//==============================================================
		protected override bool IsGridItemValid( GridItemBase gridItem )
		{
			// Only column and group items can be drag targets.
			if ( null != gridItem )
				if ( SelectChange.Col == gridItem.SelectChangeType ||
					SelectChange.Group == gridItem.SelectChangeType )
					return true;
			return false;
		}

		//==============================================================
		//						GetDropLocation
		//==============================================================
		internal override void GetDropLocation(
			DropLocationInfo dropLocationInfo, Point point, Rectangle itemBounds )
		{
			GridItemBase gridItem = dropLocationInfo.GridItem;

			// Over the group-by box the drop side is left as IsGroupByBoxLocationValid set it.
			if ( this.band.Layout.HasGroupByBox )
			{
				UIElement groupByBoxUIElement = this.band.Layout.GetUIElement( false );
				groupByBoxUIElement = groupByBoxUIElement.GetDescendant( typeof( GroupByBoxUIElement ), this.band.Layout.GroupByBox );
				if ( null != groupByBoxUIElement && groupByBoxUIElement.Rect.Contains( point ) )
				{
					return;
				}
			}

			if ( ( null != gridItem ) && ( SelectChange.Group == gridItem.SelectChangeType ))
			{
				// A group target defaults to Before. Headers scrolled under the fixed headers on
				// the left flip it to After so that the drop lands on the visible side.
				dropLocationInfo.DropLocation = DropLocation.Before;

				HeaderBase header = dropLocationInfo.GroupHeader;
				if ( header != null )
				{
					ColScrollRegion csRegion = header.Band.Layout.ActiveColScrollRegion;
					if ( header.Band.IsHeaderScrolledUnderFixedHeadersLeft( csRegion, header ) )
					{
						dropLocationInfo.DropLocation = DropLocation.After;
					}
					else if ( header.Band.IsHeaderScrolledUnderFixedHeadersRight( csRegion, header ) )
					{
						dropLocationInfo.DropLocation = DropLocation.Before;
					}
				}
			}
			else if (dropLocationInfo.IsDropTargetCardLabel)
			{
				// Card labels are stacked vertically, so the drop side is decided by the vertical
				// midpoint. For example, at Top 100 and Height 20, a point with Y below 110 means
				// Before.
				int middlePoint = itemBounds.Top + itemBounds.Height / 2;
				dropLocationInfo.DropLocation = point.Y < middlePoint ? DropLocation.Before : DropLocation.After;
			}
			else
			{
				int middlePoint = itemBounds.Left + itemBounds.Width / 2;
				dropLocationInfo.DropLocation = point.X < middlePoint ? DropLocation.Before : DropLocation.After;

				// When the header is scrolled under the fixed headers, go to the next
				// or the previous visible position.
				if ( dropLocationInfo.IsDropTargetColumn || dropLocationInfo.IsDropTargetGroup )
				{
					HeaderBase headerBase = dropLocationInfo.IsDropTargetColumn 
						? dropLocationInfo.ColumnHeader : dropLocationInfo.GroupHeader;

					if ( null != headerBase )
					{
						ColScrollRegion csRegion = headerBase.Band.Layout.ActiveColScrollRegion;
						if ( headerBase.Band.IsHeaderScrolledUnderFixedHeadersLeft( csRegion, headerBase ) )
						{
							dropLocationInfo.DropLocation = DropLocation.After;
						}
						else if ( headerBase.Band.IsHeaderScrolledUnderFixedHeadersRight( csRegion, headerBase ) )
						{
							dropLocationInfo.DropLocation = DropLocation.Before;
						}
					}
				}
			}

			// In right-to-left layout the drop side is mirrored after every rule above.
			if ( RightToLeft.Yes == grid.RightToLeft )
			{
				switch ( dropLocationInfo.DropLocation )
				{
					case DropLocation.After:
						dropLocationInfo.DropLocation = DropLocation.Before;
						break;
					case DropLocation.Before:
						dropLocationInfo.DropLocation = DropLocation.After;
						break;
				}
			}
		}

		internal List<HeaderBase> CreateNewOrderedCols( 
			HeaderBase dropHeader, DropLocation dropLocation, bool isMultiSelectColumnChooser = false )
		{
			// A drop onto a header inside a group is refused when the band has no row layout
			// style.
			if ( dropHeader.Group != null && RowLayoutStyle.None == this.band.RowLayoutStyle )
			{
				return null;
			}

			// OrderedColsClone is edited in place here: the dragged headers are removed, then
			// reinserted at the drop index. Each failure path clears it through CleanUp before
			// returning null.
			List<HeaderBase> clonedColHeadersList = this.band.OrderedColsClone;

			// With group layout just return a clone of the band's existing ordered headers.
			if ( this.band.RowLayoutStyle == RowLayoutStyle.GroupLayout && dropHeader is GroupHeader )
				return clonedColHeadersList;

			int dropIndex = -1;
			if ( null != clonedColHeadersList )
			{
				for ( int i = 0; i < this.dragItems.Count; i++ )
				{
					try
					{
						// Remove the dragItems from the OrderedHeaders clone
						clonedColHeadersList.Remove( this.dragItems[i] );
					}
					catch ( System.Exception )
					{
					}
				}

				// If we are dragging from within the column chooser, then place the selected column(s)
				// at the drop header.
				if ( isMultiSelectColumnChooser )
				{
					// Dropping a single column-chooser item onto its own header leaves dropIndex
					// at -1. The clone then has the headers put back and null is returned.
					if ( 1 == this.dragItems.Count && dropHeader == this.dragItems[0] )
					{
						dropIndex = -1;
					}
					else
					{
						// The HashSet keeps each header once while the list is rebuilt in order.
						// The dragged headers go right before the drop header, or right after it
						// for an After drop.
						HashSet<ColumnHeader> uniqueHeadersHash = new HashSet<ColumnHeader>( );
						List<HeaderBase> uniqueHeadersList = new List<HeaderBase>( );

						// A drop header that is missing from the clone gives -1. No index then
						// matches, so the dragged headers are never inserted.
						int dropHeaderIndex = clonedColHeadersList.IndexOf( dropHeader );
						if ( dropHeaderIndex >= 0 && DropLocation.After == dropLocation )
							dropHeaderIndex++;

						for ( int i = 0; i < clonedColHeadersList.Count; i++ )
						{
							ColumnHeader colHeader = clonedColHeadersList[i] as ColumnHeader;

							if ( i < dropHeaderIndex )
							{
								if ( uniqueHeadersHash.Add( colHeader ) )
									uniqueHeadersList.Add( colHeader );
							}
							else if ( i == dropHeaderIndex )
							{
								for ( int j = 0; j < this.dragItems.Count; j++ )
								{
									ColumnHeader dragColHeader = this.dragItems[j] as ColumnHeader;
									if ( null != dragColHeader && uniqueHeadersHash.Add( dragColHeader ) )
										uniqueHeadersList.Add( dragColHeader );
								}

								if ( uniqueHeadersHash.Add( colHeader ) )
									uniqueHeadersList.Add( colHeader );
							}
							else
							{
								if ( uniqueHeadersHash.Add( colHeader ) )
									uniqueHeadersList.Add( colHeader );
							}
						}

						if ( dropHeaderIndex == clonedColHeadersList.Count )
						{
							for ( int j = 0; j < this.dragItems.Count; j++ )
							{
								ColumnHeader dragColHeader = this.dragItems[j] as ColumnHeader;
								if ( null != dragColHeader && uniqueHeadersHash.Add( dragColHeader ) )
									uniqueHeadersList.Add( dragColHeader );
							}
						}

						DragStrategyColumn.CleanUp( clonedColHeadersList );

						return uniqueHeadersList;
					}
				}
				else
				{
					// add the drag items to their drop location
					dropIndex = DragStrategy.GetNewVisiblePos( dropHeader, clonedColHeadersList );
				}

				// GetNewVisiblePos returned -1, so the drop header is not in the clone. The
				// dragged headers are appended back before the list is cleared and null is
				// returned.
				if ( -1 == dropIndex )
				{
					for ( int i = 0; i < this.dragItems.Count; i++ )
					{
						clonedColHeadersList.Add( this.dragItems[i] );
					}

					DragStrategyColumn.CleanUp( clonedColHeadersList );

					return null;
				}

				// An After drop lands one slot past the drop header. For example, a drop header at
				// index 3 gives an insert index of 4.
				if ( DropLocation.After == dropLocation )
					dropIndex += 1;

				// insert them at the proper location in the clone
				int insertIndex = dropIndex;
				// The dragged headers are inserted one after another from the same starting index,
				// so they keep their dragItems order, which follows the band's ordered headers.
				for ( int i = 0; i < this.dragItems.Count; i++ )
				{
					clonedColHeadersList.Insert( insertIndex++, this.dragItems[i] );
				}
			}

			return clonedColHeadersList;
		}

		//==============================================================
		//						CreateMovedColsClone
		//==============================================================
		/// <summary>
		/// Clones the columns from the headers from this.dragItems.
		/// Sets their visible positions from the headers in this.dragItems
		/// using the orderedColHeadersClone list as a reference.
		/// </summary>
		/// <param name="orderedColHeadersClone">
		/// The new ordered list of headers which is used as a reference in setting
		/// the new visible positions of the cloned columns.
		/// </param>
		/// <param name="dropColumnHeader">The column header the items are dropped on.</param>
		/// <param name="fixedStateChanged">Set to true if the fixed state of any column changes.</param>
		internal SelectedColsCollection CreateMovedColsClone(
			List<HeaderBase> orderedColHeadersClone, ColumnHeader dropColumnHeader, out bool fixedStateChanged )
		{
			fixedStateChanged = false;
			
			if ( null == orderedColHeadersClone )
				return null;
        
			PositionInfo dropColPosInfo = new PositionInfo();

			// A fresh PositionInfo means that under group layout the Level and Group values of the
			// drop column are never read.
			if ( this.band.RowLayoutStyle != RowLayoutStyle.GroupLayout )
			{
				dropColPosInfo = dropColumnHeader.Column.PositionInfo;
			}

			SelectedColsCollection movedCols = new SelectedColsCollection();
			if ( null != movedCols )
			{
				for ( int i = 0; i < this.dragItems.Count; i++ )
				{
					ColumnHeader dragHeader = this.dragItems[i] as ColumnHeader;
					if ( null != dragHeader )
					{
						PositionInfo pi = new PositionInfo();
						UltraGridColumn dragColumn = dragHeader.Column;

						pi = dragColumn.PositionInfo;
						// The new visible position is the index of the dragged header in the new
						// ordered list. The cast to short assumes there are fewer than 32768
						// headers.
						pi.VisiblePos = (short)DragStrategy.GetNewVisiblePos( dragHeader, orderedColHeadersClone );

						if ( this.band.RowLayoutStyle != RowLayoutStyle.GroupLayout )
						{ 
							// The moved columns take on the level and group of the column they are
							// dropped on.
							pi.Level = dropColPosInfo.Level;
							pi.Group = dropColPosInfo.Group;
						}

						UltraGridColumn cloneCol = dragColumn.Clone();
						if ( null != cloneCol )
                        {
							cloneCol.SetPositionInfo( pi );
							movedCols.InternalAdd( cloneCol.Header );

							// Set the fixed state after adding it onto the movedCols.
							if ( null != dropColumnHeader && null != cloneCol.Header )
							{
								if ( dropColumnHeader.FixedResolved )
								{
									cloneCol.Header.InternalSetFixed( true );
									cloneCol.Header.InternalSetFixOnRight( dropColumnHeader.FixOnRight );
								}
								else
								{
									cloneCol.Header.InternalSetFixed( false );
								}
							}

							fixedStateChanged |= cloneCol.Header.Fixed != dragHeader.Fixed;
						}
					}
				}
			}

			return movedCols;
		}

		//==============================================================
		//						CreateMovedColsClone
		//==============================================================
		internal SelectedColsCollection CreateMovedColsClone(
			OrderedDropColumns orderedDropCols, ColumnHeader dropColumn, out bool fixedStateChanged )
		{
			fixedStateChanged = false;
			
			if ( null == orderedDropCols )
				return null;

			SelectedColsCollection movedCols = new SelectedColsCollection();
			
			for ( int i = 0; i < this.dragItems.Count; i++ )
			{
				ColumnHeader dragHeader = this.dragItems[i] as ColumnHeader;
				if ( null != dragHeader )
				{
					// The positions come from the OrderedDropColumns layout built for the drop
					// group.
					PositionInfo pi = orderedDropCols.GetPositionInfo( dragHeader );
					UltraGridColumn cloneCol = dragHeader.Column.Clone( );
					if ( null != cloneCol )
					{
						cloneCol.SetPositionInfo( pi );
						movedCols.InternalAdd( cloneCol.Header );

						if ( null != dropColumn && null != cloneCol.Header )
						{
							if ( dropColumn.FixedResolved )
							{
								// Unlike the list overload, this one never copies FixOnRight.
								cloneCol.Header.InternalSetFixed( true );
							}
							else
							{
								cloneCol.Header.InternalSetFixed( false );
							}
						}

						fixedStateChanged |= cloneCol.Header.Fixed != dragHeader.Fixed;
					}
				}
			}

			return movedCols;
		}

		internal static bool CompareGroupColVisiblePositions( 
			OrderedDropColumns newPos, List<HeaderBase> existingPosHeadersList )
		{
			if ( null == newPos || null == existingPosHeadersList )
				return false;

			// This returns true only when every dragged header keeps its group, level and visible
			// position, which means the drop changes nothing. A non-column header returns false.
			for ( int i = 0; i < existingPosHeadersList.Count; i++ )
			{
				ColumnHeader header = existingPosHeadersList[i] as ColumnHeader;

				if ( null == header )
					return false;

				PositionInfo newPInfo = new PositionInfo( );

				newPInfo = newPos.GetPositionInfo( header );
				PositionInfo existingPInfo = header.Column.PositionInfo;
				newPInfo = newPos.GetPositionInfo( header );
				if ( null == newPInfo ||
					newPInfo.Group != existingPInfo.Group ||
					newPInfo.Level != existingPInfo.Level ||
					newPInfo.VisiblePos != existingPInfo.VisiblePos )
				{
					return false;
				}
			}

			return true;
		}

		//==============================================================
		//							CleanUp
		//==============================================================
		/// <summary>
		/// Clears the list passed as parameter if it is not null.
		/// </summary>
		/// <param name="orderedColHeadersClone">The list which we want to clear.
		///</param>
		internal static void CleanUp( List<HeaderBase> orderedColHeadersClone )
		{
			if ( null != orderedColHeadersClone )
				orderedColHeadersClone.Clear();
		}

		//==============================================================
		//					AreAllColsInSameGroup
		//==============================================================
		/// <summary>
		///  returns true if all the headers inside the list passed
		///  as parameter belong to the same group. False otherwise
		/// </summary>
		internal static bool AreAllColsInSameGroup(List<HeaderBase> colHeaderList)
		{
			if(null == colHeaderList)
				return false;

			// An empty list counts as being in the same group. A null header makes the result
			// false.
			bool ret = true;
			UltraGridGroup group = null;
			foreach(HeaderBase header in colHeaderList)
			{
				if(null == header)
				{
					ret = false;
					break;
				}
				// The group of the first header is the reference. Because of the null check, a
				// later header with a null group is not compared until a non-null group has been
				// seen.
				if( null == group )
					group = header.Group;
				else
				{
					if(header.Group != group)
					{
						ret = false;
						break;
					}
				}
			}
			return ret;
		}

		//==============================================================
		//					AreAllColsInSameBand
		//==============================================================
		/// <summary>
		/// returns true if all the headers inside the list passed
		///  as parameter belong to the same band. False otherwise
		/// </summary>
		internal static bool AreAllColsInSameBand(List<HeaderBase> colHeaderList, UltraGridBand band)
		{
			if(null == colHeaderList)
				return false;

			bool ret = true;
			foreach(HeaderBase header in colHeaderList)
			{
				// This assumes every header is a ColumnHeader. A group header in the list would
				// make colHeader null.
				ColumnHeader colHeader = header as ColumnHeader;
				if( colHeader.Band != band )
				{
					ret = false;
					break;
				}
			}
			return ret;
		}

		internal bool GetExtendedDropLocation(Point point, DropLocationInfo dropLocationInfo, ref Rectangle itemBounds)
		{
			bool ret = false;
			UltraGridLayout layout = grid.DisplayLayout;

			if ( null != layout && null != layout.GetUIElement( false ) )
			{
				// verify we are on a header
				UIElement elem = layout.GetUIElement( false ).ElementFromPoint( point );
				if ( ( null != elem ) && elem.GetType( ) == typeof( BandHeadersUIElement ) )
				{
					UIElementsCollection childColl = elem.ChildElements;
					if ( null != childColl )
					{
						Rectangle lastRect = Rectangle.Empty;
						int num = childColl.Count;

						for (int i = 0; i < num; i++)
						{
							UIElement childElem = childColl[i];
							Rectangle tempRect = childElem.Rect;

							// The strict comparisons mean a point exactly on a header's edge
							// matches no header.
							if (point.X > tempRect.Left && point.X < tempRect.Right)
							{								
								HeaderBase hdrBase = childElem.GetContext(typeof(ColumnHeader)) as HeaderBase;
								if( null == hdrBase )
									hdrBase = childElem.GetContext(typeof(GroupHeader)) as HeaderBase;

								if ( hdrBase != null &&
									hdrBase.IsGroup )
								{
									dropLocationInfo.GroupHeader = hdrBase as GroupHeader;
									lastRect = tempRect;
									break;
								}
							}
						}

						// The level is the vertical offset below the group header divided by the
						// height of one level. For example, with a 60-pixel header and 3 levels, a
						// point 25 pixels below the group header falls on level 1. When no group
						// header is hit, lastRect is empty and the offset is measured from its
						// bottom.
						int level = ( point.Y - lastRect.Bottom ) / 
						    ( this.band.GetColumnHeaderHeight( true, true, false ) / this.band.LevelCountResolved );

						dropLocationInfo.Level = level;

						int levelHeight = this.band.GetColumnHeaderHeight() / this.band.LevelCountResolved;
						itemBounds.Y = lastRect.Bottom + level * levelHeight;
						itemBounds.Height = levelHeight;
						itemBounds.X = lastRect.Left;
						itemBounds.Width = lastRect.Width;
					}
				}
			}

			// This succeeds only after a group header was found under the point and a level other
			// than -1 was set.
			if ( -1 != dropLocationInfo.Level && null != dropLocationInfo.GroupHeader )
				ret = true;

			return ret;
		}
	}
}
