using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using Infragistics.Win.Layout;
using Infragistics.Win.Design;

using Infragistics.Shared;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	#region DragEffect Class

	/// <summary>
	/// Handles the Drag/Drop/DragOver of Columns and Groups 
	/// </summary>
	internal class DragEffect
	{
		private DragStrategy dragStrategy;
		private DragDropIndicatorManager dragDropIndicatorManager;
		private UltraGrid grid;
		private CurrentCursor currentCursor;
		private Rectangle activeItemRect = Rectangle.Empty;
		/// <summary>
		/// -1 differs from any real position, so the first move always does a full drop test.
		/// </summary>
		private int lastColScrollRegionPosition = -1;

		internal DragEffect(UltraGrid grid)
		{
			// Note that we don't reference the UltraGrid directly. Instead we go through the
			// DragStrategy. It's up to the DragStrategy to implement behavior for drag/drop
			// of the column/group.
			this.grid = grid;

			dragStrategy = null;
			this.currentCursor = CurrentCursor.None;
			this.activeItemRect = Rectangle.Empty;
		}

		internal bool Setup(DragStrategy strategy)
		{
            // When the strategy changes, we want to start from scratch; Trust that the previous
            // strategy has cleaned itself up (ie. restored original state).
			this.dragStrategy = strategy;

			if ( null != this.dragDropIndicatorManager )
			{
				// Clears the previous drag image so a new strategy never shows the old one.
				dragDropIndicatorManager.InitializeDragIndicator( null );
			}

            // Tell the header to render itself to a bitmap that it can use for 
            // the drag operation. Whatever derived header is in use will render 
            // an appropriate representation of itself.
            //
			if (dragStrategy != null)
			{
				HeaderBase dragHeader = dragStrategy.GetDragBitmapItem ();

				if (dragHeader != null)
				{
					dragHeader.SetDragBitmap( this, this.dragStrategy.IsMultiItemDrag( ) );

					UltraGridBand band = dragHeader.Band;

                    if (band != null)
                    {
						if ( null != this.dragDropIndicatorManager )
						{
							DragDropIndicatorSettings dropIndSettings = band.DragDropIndicatorSettingsResolved;

							// Drop indicator settings are applied only when the band has
							// non-default values.
							if ( dropIndSettings.ShouldSerialize() )
								this.dragDropIndicatorManager.InitializeDropIndicator( dropIndSettings );
						}
                    }
				}
			}

            return true;
		}

		internal DragStrategy DragStrategy
		{
			get
			{
				return dragStrategy;
			}
		}

		internal DragDropIndicatorManager DragDropIndicatorManager
		{
			get
			{
				if ( null == this.dragDropIndicatorManager )
				{
					// Created on first use; TerminateMove disposes and clears it so every drag
					// starts fresh.
					this.dragDropIndicatorManager = new Infragistics.Win.DragDropIndicatorManager( Orientation.Horizontal, this.grid, 0.6 );
					this.dragDropIndicatorManager.DropIndicatorArrowSize = DragDropIndicatorManager.ArrowSize.Large;
				}

				return this.dragDropIndicatorManager;
			}
		}

		/// <summary>
		/// Sets the drag bitmap and its translation region
		/// </summary>
		/// <param name="newBitmap">Bitmap Image</param>
		/// <param name="windowRegion">Null, or the region for the drag indicator. Region outside of the bitmap are transparent; inside the lines are render</param>
		/// <param name="dragWindowOffset">Offset the drag indicator from the mouse cursor (most used from this grid to translate the drag image to the mouse location)</param>
		internal void SetBitmap(Bitmap newBitmap, Region windowRegion, Point dragWindowOffset)
		{
			this.DragDropIndicatorManager.DragIndicatorOffset = dragWindowOffset;
			this.DragDropIndicatorManager.InitializeDragIndicator (newBitmap, windowRegion);
		}

		internal CurrentCursor	CurrentCursor
		{
			get
			{
				return this.currentCursor;
			}
			set
			{
				if (this.currentCursor != value)
				{
					// The currentCursor is cached, so that 
					// we don't have to constantly switch the cursor. 
					this.currentCursor = value;
				}
			}
		}

		internal void Display()
		{
			if ( null != this.DragDropIndicatorManager )
			{
				this.DragDropIndicatorManager.ShowDragIndicator( );
			}

			// Showing the drag image starts the drag in the valid state, which OnLeftButtonUp
			// requires to drop.
			this.CurrentCursor = CurrentCursor.Valid;
		}

		internal void MoveDragIndicator( Point mouseLoc )
		{
			// Checks the field first so a move does not create an indicator manager after the drag
			// ended.
			if ( null != this.dragDropIndicatorManager && this.DragDropIndicatorManager.IsDragIndicatorVisible )
				this.DragDropIndicatorManager.ShowDragIndicator( mouseLoc );
		}

		internal void HideDragIndicator()
		{
			if ( null != this.dragDropIndicatorManager )
				this.DragDropIndicatorManager.HideDragIndicator();
		}

		internal void OnDragMove( Point mouseLoc, bool isMultiSelectColumnChooser = false )
        {
            // When the mouse is still over the same item and the column scroll region
            // has not scrolled, only the drag indicator needs to be moved.
            //
            bool skip = true;

            if ( null != this.grid && null != this.grid.ActiveColScrollRegion )
            {
				int activeColScrollRegionPosition = this.grid.ActiveColScrollRegion.Position;

                // A scroll of the column region moves headers under a still mouse, so the full
                // test must run again.
                if ( this.lastColScrollRegionPosition != activeColScrollRegionPosition )
                    skip = false;
                    
                this.lastColScrollRegionPosition = activeColScrollRegionPosition;
            }

            // Fast path: still inside the last item and no scroll, so only the drag image moves.
            if ( skip && !this.activeItemRect.IsEmpty && this.activeItemRect.Contains( mouseLoc ) )
            {
                // The drag indicator is positioned in screen coordinates, while mouseLoc is in
                // EditorContainerControl client coordinates.
                if (grid != null)
                    mouseLoc = grid.EditorContainerControl.PointToScreen(mouseLoc);

                this.MoveDragIndicator( mouseLoc );

                if ( null != this.grid )
                    this.grid.Update();

                return;
            }

            bool validLocation = false;

            DropLocationInfo dropLocationInfo = new DropLocationInfo();
			Rectangle itemBounds = Rectangle.Empty;

            if ( null == this.dragStrategy )
                return;

            // We need to make a copy of the point because our logic might change it.
            // 
            Point normalMouseLoc = mouseLoc;

            // first test if the mouse is in a valid item
            //
            validLocation = IsLocationValid (ref mouseLoc, dropLocationInfo, ref itemBounds);
            if ( !validLocation )
            {
				this.CurrentCursor = CurrentCursor.Invalid;
				this.HideDropGuides();
            }
            else
            {
                this.CurrentCursor = CurrentCursor.Valid;

                if ( this.dragStrategy.IsDropValid( mouseLoc, dropLocationInfo, itemBounds, isMultiSelectColumnChooser ) )
                {
                    dropLocationInfo.SetDropTargetItemBounds( itemBounds );

                    bool drawDropGuide = true;

					this.dragStrategy.GetDropLocation( dropLocationInfo, mouseLoc, itemBounds );

					Point guidePoint = CalcDropGuideDisplayPoint( itemBounds, dropLocationInfo );

					// The guide is hidden when neither its point nor two pixels either side fall
					// in a column scroll region, for example a header scrolled out of view.
					if ( this.grid.DisplayLayout != null && 
						this.grid.DisplayLayout.GetColScrollRegions( false ) != null && this.grid.DisplayLayout.GetColScrollRegions( false ).GetRegionFromOrigin( guidePoint.X ) == null
						&& this.grid.DisplayLayout.GetColScrollRegions( false ).GetRegionFromOrigin( guidePoint.X - 2 ) == null
						&& this.grid.DisplayLayout.GetColScrollRegions( false ).GetRegionFromOrigin( guidePoint.X + 2 ) == null )
                    {
						drawDropGuide = false;
                    }

                    // Also check if the mouse is over a group-by area
                    //
                    if ( null != dropLocationInfo.GridItem )
                    {
                        UIElement mainElement = this.grid.DisplayLayout.GetUIElement( false );
                        UIElement drawElement = null; 

                        if ( null != mainElement )
                        {
                            drawElement = mainElement.ElementFromPoint( mouseLoc );

                            // Returns without moving the drag image or updating the grid when
                            // nothing is under the point.
                            if ( null == drawElement )
                                return;

							UIElement headerElem = null;
							if ( drawElement is HeaderUIElement )
								headerElem = drawElement;
							else
								headerElem = drawElement.GetAncestor( typeof( HeaderUIElement ) );

							if ( null == headerElem )
							{
								// Not over a header, so the target may be a button or band label
								// inside the group-by box.
								headerElem = drawElement.GetAncestor( typeof( GroupByBoxUIElement ) );

								if ( headerElem != null )
								{
									UIElement groupByButton = null;

									if ( null != dropLocationInfo.GridItem )
										groupByButton = headerElem.GetDescendant( typeof( GroupByButtonUIElement ), 
											dropLocationInfo.GridItem );
									else if ( null != dropLocationInfo.GroupByBand )
										groupByButton = headerElem.GetDescendant( typeof( GroupByBandLabelUIElement ), 
											dropLocationInfo.GroupByBand );							

									if ( null != groupByButton )
										headerElem = groupByButton;
								}
							}

							drawElement = headerElem;
                        }

                        if ( null != drawElement )
                        {
                            // Partially visible headers get the guide only when its point lies
                            // within or within four pixels of the visible clip.
                            if ( drawElement.IsFullyVisible & drawDropGuide )
                                this.ShowDropGuides( dropLocationInfo, mouseLoc, itemBounds );
                            else
                            {
                                Rectangle headerElemRect = drawElement.ClipRect;

                                // Make sure that the drop guide point is near the visible rectangle of
                                // the header.
                                //
                                Rectangle guidePointBounds = new Rectangle( guidePoint.X, guidePoint.Y, 1, 1 );
                                guidePointBounds.Inflate( 4, 4 );

								bool isNearHeader;
								// The point one pixel left is also tried, since a guide at the
								// right edge sits just outside the rectangle.
								if ( !headerElemRect.Contains( guidePoint ) &&
									 !headerElemRect.Contains( new Point( guidePoint.X - 1, guidePoint.Y ) ) )
									isNearHeader = !Rectangle.Intersect( headerElemRect, guidePointBounds ).IsEmpty;
								else
									isNearHeader = true;

								if ( isNearHeader & drawDropGuide )
									this.ShowDropGuides( dropLocationInfo, mouseLoc, itemBounds );
								else
									this.HideDropGuides( );
                            }
                        }
                    }
                    else 
                    {
                        if ( drawDropGuide )
                        {
                            if ( !itemBounds.IsEmpty )
                                this.ShowDropGuides( dropLocationInfo, mouseLoc, itemBounds );
                            else
                                this.HideDropGuides(  );
						}
						else if ( itemBounds.IsEmpty )
							this.HideDropGuides();
                    }
                }
                else
                {
                    this.HideDropGuides( );
                }
            }

			// The original point is used, not the one IsLocationValid may have shifted.
			if ( this.grid != null )
                normalMouseLoc = this.grid.EditorContainerControl.PointToScreen( normalMouseLoc );

            this.MoveDragIndicator( normalMouseLoc );

            if ( null != this.grid )
                this.grid.Update();
        }

        /// <summary>
        /// Mouse button is let up, so finish the drag operation. 
        /// </summary>
		/// <param name="mouseLoc"><c>Point</c> indicating the mouse position in client coordinates (relative to EditorContainerControl)</param>
        internal void OnLeftButtonUp(Point mouseLoc)
        {
            // Only drops when the last move left the cursor valid; otherwise just ends the drag.
            if ( this.dragStrategy != null && CurrentCursor.Valid == this.CurrentCursor )
            {
                DropLocationInfo dropLocationInfo = new DropLocationInfo();
			    Rectangle itemBounds = Rectangle.Empty;

                bool validLocation = this.IsLocationValid(ref mouseLoc, dropLocationInfo, ref itemBounds);

                if ( validLocation )
                {
                    ColScrollRegion activeColScrollRegion = this.grid == null ? null : this.grid.ActiveColScrollRegion;

                    HeaderBase dstHeader = null;
					if ( null != dropLocationInfo )
						dstHeader = dropLocationInfo.IsDropTargetColumn ? dropLocationInfo.ColumnHeader : dropLocationInfo.GroupHeader;

					// Fixed state is captured before Drop because Drop may reorder headers.
					bool isDstHeaderFixed = false;
                    if ( null != dstHeader && null != activeColScrollRegion )
						isDstHeaderFixed = dstHeader.Band.IsHeaderFixed( activeColScrollRegion, dstHeader );

                    bool shouldLocateIntoViewAfterDrop = true;
                    if ( null != activeColScrollRegion && null != this.dragStrategy && null != dropLocationInfo 
                        && null != this.dragStrategy.DragItems && this.dragStrategy.DragItems.Count > 0 )
                    {
                        // Dropping any fixed header cancels the later scroll into view.
                        for ( int i = 0; shouldLocateIntoViewAfterDrop && i < this.dragStrategy.DragItems.Count; i++ )
                        {
                            HeaderBase header = this.dragStrategy.DragItems[i];
                            if ( null != header && header.Band.IsHeaderFixed( activeColScrollRegion, header ) )
                                shouldLocateIntoViewAfterDrop = false;
                        }
                    }

                    this.dragStrategy.Drop( mouseLoc, dropLocationInfo, itemBounds );
                    
                    if ( null != activeColScrollRegion && null != this.dragStrategy && null != dropLocationInfo 
                        && null != this.dragStrategy.DragItems && this.dragStrategy.DragItems.Count > 0 )
                    {
                        // If the destination header was fixed and none of the dragged headers
                        // were fixed, scroll to show the first non-fixed header after the drop.
                        //
						if ( null != dstHeader && isDstHeaderFixed && shouldLocateIntoViewAfterDrop )
                        {
                            HeaderBase newHeader = dstHeader.Band.GetFirstNonFixedHeader( activeColScrollRegion );

                            if ( null != newHeader )
                                activeColScrollRegion.ScrollHeaderIntoView( newHeader, false );
                        }
                    }
                }
            }
            
            // Always ends the drag, whether or not a drop happened.
            this.TerminateMove();
        }

        /// <summary>
        /// Drag Cancelled by user (Escape was pressed).
        /// </summary>
        internal void OnCancelMode()
        {
            this.TerminateMove();

        }
    	
        /// <summary>
        /// Hides the indicators and releases the drag objects.
        /// </summary>
        private bool TerminateMove ()
        {
			// The property is used so hiding works even when no manager exists yet; the one it
			// creates is then disposed below.
			this.DragDropIndicatorManager.HideDragIndicator();        
			this.DragDropIndicatorManager.HideDropIndicator();

			if ( null != this.dragDropIndicatorManager )
			{
				this.dragDropIndicatorManager.Dispose();
				this.dragDropIndicatorManager = null;
			}

			System.Windows.Forms.Cursor.Current = Cursors.Default;

            // Release the objects
            //
            this.dragStrategy = null;

			return true;
        }


    #region HelperMethods

    /// <summary>
    /// Shows a location effect at the specified location
    /// </summary>
    /// <param name="dropLocationInfo"></param>
    /// <param name="point"></param>
	/// <remarks>point is the location of the mouse in the 
	/// EditorContainerControl coordinates</remarks>
    /// <param name="itemBounds"></param>
	/// <returns>Ivalue indicating if a drop guide was drawn</returns>
	internal bool ShowDropGuides( DropLocationInfo dropLocationInfo, 
		Point point, 
		Rectangle itemBounds )
	{
		if ( itemBounds.IsEmpty )
			return false;
		
		if ( null == this.DragDropIndicatorManager || null == grid )
			return false;

		if ( grid.IsOverColumnChooser( point, false ) )
			return false;

        // Since there is no way to programmatically change the oriention 
        // of the drag indicator manager to flip it we will temporarily
        // flip relativeLocation
        //
        DropLocation dropLocation = dropLocationInfo.DropLocation;

		// Before and After are swapped in right-to-left layout because the indicator's alignment
		// cannot be mirrored.
		if ( this.grid.RightToLeft == RightToLeft.Yes )
		{
			if ( DropLocation.Before == dropLocation )
				dropLocation = DropLocation.After;
			else if ( DropLocation.After == dropLocation )
				dropLocation = DropLocation.Before;
		}

		this.DragDropIndicatorManager.ShowDropIndicator(  
			this.grid.EditorContainerControl.RectangleToScreen( itemBounds ),
			DropLocation.Before == dropLocation ? IndicatorAlignment.Near : IndicatorAlignment.Far, 
			dropLocationInfo.IsDropTargetCardLabel ? Orientation.Horizontal : Orientation.Vertical );

		return true;
	}

	
    /// <summary>
    /// removes the location effect that was drawn
    /// </summary>
    /// <returns></returns>
    internal bool HideDropGuides()
    {
    	bool returnValue = false;
		
		if ( null != this.DragDropIndicatorManager )
		{
			this.DragDropIndicatorManager.HideDropIndicator();
			returnValue = true;
		}	

		// Forgets the active item so the next move runs the full drop test.
		this.activeItemRect = Rectangle.Empty;

		return returnValue;
    }	

	internal bool IsLocationValid (ref Point point, DropLocationInfo dropLocationInfo, ref Rectangle itemBounds)
	{
		if (this.dragStrategy == null)
			return false;

		bool result = false;

		int dragIndHeight = 0;

		if (this.DragDropIndicatorManager != null)
		{
		    Rectangle dragWndRect = this.DragDropIndicatorManager.DragIndicatorRectangle;
		    dragIndHeight = dragWndRect.Height;
		}

		Point translated = point;

		// First lets see if the mouse is directly over something
		translated = point;
		// First tries the exact mouse point; the point is reported back through the ref parameter.
		result= this.dragStrategy.IsLocationValid (translated, dropLocationInfo, ref itemBounds);

		if (result)
		{
			point = translated;			
			return true;
		}

		// For columns, a point over the group-by box is invalid here so the nudged retry cannot
		// land on a header next to it.
		if ( this.dragStrategy is DragStrategyColumn )
		{
			UIElement mainElem = this.grid.DisplayLayout.GetUIElement( false );
			UIElement grpByElem = mainElem.GetDescendant( typeof( GroupByBoxUIElement ) );
			if ( null != grpByElem && grpByElem.DrawingRect.Contains( point ) )
				// mouse is over the group by box.
				return false;
		}

        // Without a grid-bag layout drag, the test moves up by half the drag image height, e.g. a
        // 20 pixel image tests 10 pixels higher.
        if ( null == grid.gridBagLayoutDragStrategy )
        {
            translated.Y -= dragIndHeight / 2;
        }
		
		result= this.dragStrategy.IsLocationValid (translated, dropLocationInfo, ref itemBounds);

        if (result)
        {
			point = translated;
			return true;
        }

       return result;
    }

	internal static Point CalcDropGuideDisplayPoint( Rectangle itemBounds, DropLocationInfo dropLocationInfo )
	{
		DropLocation relativeLocation = dropLocationInfo.DropLocation;

		Point displayPoint = Point.Empty;

		if (dropLocationInfo.IsDropTargetCardLabel)
		{
			displayPoint.X = itemBounds.X;

			// Card labels are stacked, so the guide sits at the top or bottom edge.
			displayPoint.Y = DropLocation.Before == relativeLocation ? itemBounds.Top : itemBounds.Bottom;
		}
		else
		{
			displayPoint.Y = itemBounds.Top;
		
			// Any drop location other than Before or After leaves X at 0.
			if (DropLocation.Before == relativeLocation)
				displayPoint.X = itemBounds.Left;
			else if (DropLocation.After == relativeLocation)
				displayPoint.X = itemBounds.Right;
		}

		return displayPoint;
	}

    #endregion // HelperMethods
}
#endregion // DragEffect Class
}
