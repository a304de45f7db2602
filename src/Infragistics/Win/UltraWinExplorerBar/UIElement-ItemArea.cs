/*
 * Lays out the item area inside an explorer bar group and draws the drag-and-drop indicator.
 * ItemAreaInnerUIElement either sizes and positions the group's hosted container control, or
 * builds one item or separator element per visible item. It offsets those elements by the group's
 * scroll state and adds listbar scroll buttons and a drop indicator when needed. Existing child
 * elements are pulled out of the previous child list and reused, so the order of extraction and
 * Add calls sets the new children. ItemDropHighlightUIElement reads the explorer bar's
 * ItemDragDropInfo to place itself over the drop-target item and draws arrow shapes for the drop
 * position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace Infragistics.Win.UltraWinExplorerBar
{
    /// <summary>
    /// Child of ItemAreaMiddleUIElement, placed inside the group's ItemAreaInnerMargins; it hosts
    /// the item, separator, scroll button and drop indicator elements of one group.
    /// </summary>
    public class ItemAreaInnerUIElement : UIElement
    {
        #region Constructor
        public ItemAreaInnerUIElement(UIElement parent)
			: base(parent)
		{}
		#endregion Constructor

		#region Overridden Properties

		/// <summary>
		/// Children are clipped to this element, so items partly scrolled past its top or bottom
		/// are cut off at its edges.
		/// </summary>
		protected override bool ClipChildren
		{
			get
			{
				return true;
			}
		}

		#endregion Overridden Properties

        #region Overridden Methods

		/// <summary>
		/// Paints no background, so the background drawn by the parent ItemAreaMiddleUIElement
		/// shows through.
		/// </summary>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
		}

		/// <summary>
		/// Paints no image background either; the parent element paints it.
		/// </summary>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
		}

        /// <summary>
        /// A right-click outside design mode opens the group's item area context menu and returns
        /// true to mark the event handled; any other button goes to the base handling.
        /// </summary>
        protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            if ((e.Button & System.Windows.Forms.MouseButtons.Right) == System.Windows.Forms.MouseButtons.Right &&
                ExplorerBar != null &&
                !ExplorerBar.IsDesignMode)
            {
                ExplorerBar.ShowGroupItemAreaContextMenu(this.Group);
                return true;
            }

            return base.OnMouseUp(e);
        }

		#endregion Overridden Methods

		#region Protected Method(s)

        /// <summary>
        /// Pixel height of the rows scrolled out of view above the item area. Example: RowHeights
        /// [20, 24, 20] and ItemScrollPosition 2 give 20 + 24 = 44, plus
        /// VERTICAL_SPACING_BETWEEN_ITEM_ICONS.
        /// </summary>
        internal int ItemVScrollOffset
        {
            get
            {
                UltraExplorerBar explorerBar = ExplorerBar;
                bool isNavigationPaneCollapsed = explorerBar.IsNavigationPaneCollapsed;
                int offset = 0;
                int itemScrollPosition = this.Group.ItemScrollPosition;
                ArrayList rowHeightsArrayList = Group.VisibleItemsManager.RowHeights;
                for (int row = 0; row < itemScrollPosition; row++)
                {
                    // When the scroll position is past the known rows, the sum so far is returned
                    // without the spacing.
                    if (row >= rowHeightsArrayList.Count)
                        return offset;
                    int height = (int)rowHeightsArrayList[row];
                    offset += height;
                }
                offset += UltraExplorerBarGroup.VERTICAL_SPACING_BETWEEN_ITEM_ICONS;

                return offset;
            }
        }
        protected override void PositionChildElements()
        {
            UIElementsCollection childElements = this.ChildElements;
            // The previous children stay in childElements so matching elements can be extracted
            // and reused; the Add calls below then build the new child list.
            this.childElementsCollection = null;

            Rectangle rcClient = RectInsideBorders;

            UltraExplorerBar explorer = this.ExplorerBar;
            UltraExplorerBarGroup group = this.Group;
            bool isOutlookNavStyle = explorer != null ? explorer.IsNavigationPaneCollapsed : false;

            // A control-container group shows its hosted control in place of item elements, so
            // this branch only moves, sizes and shows or hides the container, then returns.
            if (group.IsControlContainer)
            {
                Rectangle rectClient = this.DrawingRectInsideBorders;
                // An item area with no width or height hides the container control.
                if (rectClient.Height == 0 || rectClient.Width == 0)
                {
                    group.SetContainerControlVisibleStatus(false);
                    return;
                }

                // In styles other than the explorer bar style, the container stays hidden while an
                // animation is active or pending.
                if (!explorer.IsExplorerBarStyle)
                {
                    // If the control is animating, its container is hidden so that the control does not draw
                    // outside of the group.
                    if (explorer.IsAnimationActive || explorer.IsAnimationPending)
                    {
                        group.SetContainerControlVisibleStatus(false);
                        return;
                    }

                    group.SetContainerControlVisibleStatus(true);
                }
				else
					group.SetContainerControlVisibleStatus( true );

                // The flag is set while the container is moved and resized. The finally block
                // clears it again, even on the early return below.
                group.IgnoreContainerControlResize = true;
				try
				{
					// In explorer bar style with an animation pending, the container is left where
					// it is, and the flag is still reset by finally.
					if (explorer.IsAnimationPending && explorer.IsExplorerBarStyle)
						return;

					if (group.Container.Location != rectClient.Location)
						group.Container.Location = rectClient.Location;

					// While animating, the container control is re-sized only once the animation completes.
					if (group.Container.Size != rectClient.Size
						&& (!explorer.IsAnimationActive || group != explorer.AnimationGroup)
						)
					{
						group.Container.Size = rectClient.Size;
					}
				}
				finally
				{
					group.IgnoreContainerControlResize = false;
				}

				return;
            }
            else
            {
                // Groups that are not control containers verify their container control state
                // before their items are laid out.
                group.VerifyContainerControl();
            }

            // While this group is running an explorer bar expand or collapse animation, the method
            // returns without adding any item elements.
            if (explorer.AnimationGroup == group && !explorer.IsAnimationPending
                && (explorer.AnimationType == UltraExplorerBar.AnimationTypes.ExplorerBarCollapse
                || explorer.AnimationType == UltraExplorerBar.AnimationTypes.ExplorerBarExpand))
                return;

            // Styles that support scrollable groups use no offset; the others shift every item up
            // by ItemVScrollOffset.
            int vScrollOffset = explorer.CurrentStyleSupportsScrollableGroups ? 0 : this.ItemVScrollOffset;
            ItemUIElement dragItemUIElement = null;
            foreach (UltraExplorerBarItem item in group.VisibleItemsManager.VisibleItems)
            {
                // In these styles, items in rows above ItemScrollPosition are skipped. The loop
                // stops once the rows from the scroll position up to the item's row are taller
                // than the client area.
                if(!(explorer.IsExplorerBarStyle || explorer.IsVisualStudio2005ToolboxStyle))
                {
                    if (item.VirtualRow < group.ItemScrollPosition)
                        continue;
                    int height = 0;
                    for (int i = group.ItemScrollPosition; i < item.VirtualRow - 1; i++)
                        height += (int)group.VisibleItemsManager.RowHeights[i];
                    if (height > rcClient.Height)
                        break;
                }
                else
                {
                    // In explorer bar and Visual Studio 2005 toolbox styles, items whose bottom
                    // lies above the control's top are skipped. The loop ends at the first item
                    // whose top lies below the control's height.
                    if (rcClient.Top + item.VirtualRect.Bottom < 0)
                        continue;

                    if (rcClient.Top + item.VirtualRect.Top > explorer.Height)
                        break;
                }

                SeparatorUIElement elemSep = null;
                ItemUIElement elemItem = null;

                // ExtractExistingElement removes the element it returns from childElements, so
                // each old element is reused for at most one item.
                if (item.SettingsResolved.Style == ItemStyle.Separator)
                {
                    elemSep = UIElement.ExtractExistingElement(childElements, typeof(SeparatorUIElement), true)
                        as SeparatorUIElement;

                    if (elemSep == null)
                        elemSep = new SeparatorUIElement(this, item);
                    else
                        elemSep.InitializeElement(item);
                }
                else
                {
                    elemItem = UIElement.ExtractExistingElement(childElements, typeof(ItemUIElement), true)
                        as ItemUIElement;

                    if (elemItem == null)
                        elemItem = new ItemUIElement(this, item);
                    else
                        elemItem.InitializeElement(item);

                    // Set the enabled state of the element, so if it's disabled, use the disabled images.
                    //
                    elemItem.Enabled = item.SettingsResolved.Enabled;

					// Remember the item which is the drop target so we can draw the drop indicator over
					// it.
					// 
					if ( item.IsDropHighlightItem )
						dragItemUIElement = elemItem;
                }

                UIElement item2toposition = null;
                if (elemItem != null)
                    item2toposition = elemItem;
                else
                    item2toposition = elemSep;

                // The item's virtual rect is moved into client coordinates. Example: VirtualRect
                // (0, 50, 100, 20), rcClient Left 2, Top 10 and an offset of 30 give yOffset -20
                // and a rect of (2, 30, 100, 20). With rcClient.Right 90, the right edge 102 is
                // trimmed, so the width becomes 88.
                Rectangle itemRect = item.VirtualRect;
                int yOffset = rcClient.Top - vScrollOffset;
                itemRect.Offset(rcClient.Left, yOffset);

                if (itemRect.Right > rcClient.Right)
                    itemRect.Width -= (itemRect.Right - rcClient.Right);

                item2toposition.Rect = itemRect;

				this.ChildElements.Add( item2toposition );
            }

			// Scroll buttons of the group.
			// 
			if ( explorer.IsListbarStyle || explorer.IsOutlookNavigationPaneStyle )
			{
				// The up button appears only when the group is scrolled past its first row. It is
				// a square as wide as a vertical scrollbar, in the top-right corner.
				if (group.ItemScrollPosition > 0)
				{
					int scrollButtonSize = ScaledSystemInformation.GetVerticalScrollBarWidth( explorer );
					ListbarScrollButtonUIElement btnUp = this.GetScrollButtonUIElement( childElements, true, group );
					btnUp.Rect = new Rectangle( rcClient.Right - scrollButtonSize, rcClient.Top, scrollButtonSize, scrollButtonSize );
					this.ChildElements.Add( btnUp );
				}

                // The down button appears in the bottom-right corner while the group has visible
                // items and its last item is not fully visible.
                if (group.VisibleItems.Count > 0 && !group.IsLastItemFullyVisible)
                {
                    ListbarScrollButtonUIElement btnDown = this.GetScrollButtonUIElement( childElements, false, group );
					int scrollButtonSize = ScaledSystemInformation.GetVerticalScrollBarWidth( explorer );
					btnDown.Rect = new Rectangle( rcClient.Right - scrollButtonSize, rcClient.Bottom - scrollButtonSize, scrollButtonSize, scrollButtonSize );
					this.ChildElements.Add( btnDown );
                }
			}

			// The drop indicator is drawn relative to the item with the target highlight
			// instead of the group because, given that we are scrolling as we drag, the drop indicator
			// would otherwise be relative to the wrong item.
			// 
			if ( null != dragItemUIElement )
			{
				// One drop indicator is reused or created, and it is placed over the element of
				// the item marked as the drop highlight item.
				ItemDropHighlightUIElement dropIndicatorElem = UIElement.ExtractExistingElement( childElements, typeof( ItemDropHighlightUIElement ), true )
					as ItemDropHighlightUIElement;

				
				if ( null == dropIndicatorElem )
					dropIndicatorElem = new ItemDropHighlightUIElement( this, dragItemUIElement );
				else
					dropIndicatorElem.Initialize( dragItemUIElement );

				this.ChildElements.Add( dropIndicatorElem );
			}
		}

		/// <summary>
		/// Finds an old scroll button of the wanted direction, removes it from oldElements so it is
		/// not reused twice, and falls back to a new element when none matches.
		/// </summary>
		private ListbarScrollButtonUIElement GetScrollButtonUIElement( UIElementsCollection oldElements, bool up, UltraExplorerBarGroup group )
		{
			ScrollButton scrollButtonType = up ? ScrollButton.Up : ScrollButton.Down;
			ListbarScrollButtonUIElement scrollBtnElem = null;
			for ( int i = 0; i < oldElements.Count; i++ )
			{
				scrollBtnElem = oldElements[i] as ListbarScrollButtonUIElement;

				if ( scrollBtnElem != null && scrollBtnElem.ScrollButtonType == scrollButtonType )
				{
					oldElements.Remove( scrollBtnElem );
					break;
				}

				// Cleared so that an element of the wrong direction is never returned when the
				// loop ends without a match.
				scrollBtnElem = null;
			}

			if ( null == scrollBtnElem )
				scrollBtnElem = new ListbarScrollButtonUIElement( this, scrollButtonType );
			else
				scrollBtnElem.ScrollButtonType = scrollButtonType;

			// Re-initializes the button with its direction and its current repeat delays.
			scrollBtnElem.Initialize( scrollBtnElem.ScrollButtonType, 
				scrollBtnElem.AutoRepeatDelay, scrollBtnElem.InitialAutoRepeatDelay );

			if ( this.ExplorerBar.IsToolboxStyle )
				scrollBtnElem.VerifyEnabledState( );

			return scrollBtnElem;		
		}

		/// <summary>
		/// The point is in screen coordinates and is converted to client coordinates first. A point
		/// outside the element's horizontal span is never in a scroll area.
		/// </summary>
		internal bool IsPointInDragScrollArea( bool top, Point point, out int distance )
		{
			distance = 0;

			Point ptClient = this.Control.PointToClient( point );
			if ( ptClient.X < this.Rect.Left || ptClient.X > this.Rect.Right )
				return false;

			if ( top )
			{
				if ( ptClient.Y < this.Rect.Top + UltraExplorerBar.DRAG_SCROLL_AREA_HEIGHT )
				{
					// The distance grows as the point nears the top edge. Example: Rect.Top 100
					// and a client Y of 105 give 100 + DRAG_SCROLL_AREA_HEIGHT - 105.
					distance = this.Rect.Top + UltraExplorerBar.DRAG_SCROLL_AREA_HEIGHT - ptClient.Y;
					return true;
				}
			}
			else
			{
				if ( ptClient.Y > this.Rect.Bottom - UltraExplorerBar.DRAG_SCROLL_AREA_HEIGHT )
				{
					distance = ptClient.Y - this.Rect.Bottom - UltraExplorerBar.DRAG_SCROLL_AREA_HEIGHT;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns the first child ItemUIElementBase whose ClipRect contains the point. Points
		/// outside the control element's rect give null without checking any children.
		/// </summary>
		internal ItemUIElementBase GetItemUIElementAtPoint( Point point )
		{
			Rectangle ctlElemRect = this.ControlElement.Rect;
			if ( !ctlElemRect.Contains( point ) )
				return null;

			ItemUIElementBase itemElement = null;
			for ( int i = 0; i < this.ChildElements.Count; i++ )
			{
				UIElement childElem = this.ChildElements[ i ];
				itemElement = childElem as ItemUIElementBase;
				if ( null != itemElement )
				{
					ctlElemRect = itemElement.ClipRect;
					if ( ctlElemRect.Contains( point ) )
						return itemElement;
				}
			}

			return null;
		}

        #endregion Overridden Methods

		#region Public Properties(s)

        /// <summary>
        /// Null unless the element has a group and that group has an explorer bar; otherwise it is
        /// the control element's UltraControl cast to UltraExplorerBar.
        /// </summary>
        public UltraExplorerBar ExplorerBar
        {
            get
            {
                return this.Group != null &&
                    this.Group.ExplorerBar != null ?
                    this.ControlElement.UltraControl as UltraExplorerBar :
                    null;
            }
        }

        internal UltraExplorerBarGroup Group
        {
            get
            {
                return (UltraExplorerBarGroup)GetContext(typeof(UltraExplorerBarGroup), true);
            }
        }
		#endregion Public Properties(s)

		#region Private Const

		/// <summary>
		/// Height in pixels of the drop indicator band that ItemDropHighlightUIElement places over
		/// an item.
		/// </summary>
		internal static readonly int DROP_HIGHLIGHT_HEIGHT = 9;

		#endregion Private Const
    }

	// UIElement for drawing the drop indicator when dragging items.
	// 
	public class ItemDropHighlightUIElement : UIElement
	{
		#region Private Vars

		/// <summary>
		/// Stays at Next when Initialize returns early because no drop item is set.
		/// </summary>
		private ItemPosition itemPosition = ItemPosition.Next;

		#endregion Private Vars

		#region Constructor

		public ItemDropHighlightUIElement( ItemAreaInnerUIElement parent, ItemUIElement itemElement ) : base( parent )
		{
			this.Initialize( itemElement );
		}

		#endregion Constructor

		#region Overrides

		/// <summary>
		/// Draws in ControlText. First and Last draw corner triangles with halfWidth 7 plus a line
		/// along the top or bottom edge. Previous and Next use halfWidth 4 and draw inward-pointing
		/// triangles at all four corners plus a line at Top + 4.
		/// </summary>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Brush brush = Utilities.CreateSolidBrush( SystemColors.ControlText ); 
			Pen pen = Utilities.CreatePen( SystemColors.ControlText ); 
			Point[] points = new Point[ 3 ];
			int halfWidth = 4;
			Rectangle rect = drawParams.ElementDrawingRect;

			switch ( this.itemPosition )
			{
				case ItemPosition.First:
					halfWidth = 7;
					
					// Left side.
					points[ 0 ] = new Point( rect.Left + 0, rect.Top + 0 );
					points[ 1 ] = new Point( rect.Left + 0, rect.Top + halfWidth );
					points[ 2 ] = new Point( rect.Left + 0 + ( halfWidth + 1 ), rect.Top + 0 );
					drawParams.Graphics.FillPolygon( brush, points );

					// Right side.
                    points[0] = new Point(rect.Right - 1, rect.Top + 0);
					points[ 1 ] = new Point( rect.Right - 1, rect.Top + halfWidth );
					points[ 2 ] = new Point( rect.Right - 1 - halfWidth, rect.Top + 0 );
					drawParams.Graphics.FillPolygon( brush, points );

					// Vertical.
                    drawParams.Graphics.DrawLine( pen, rect.Right - 1, rect.Top + 0, rect.Right - 1, rect.Top + halfWidth - 1 );

					// Middle horizontal.
                    drawParams.Graphics.DrawLine( pen, rect.Left + 0, rect.Top + 0, rect.Right - 1, rect.Top + 0 );
					break;
				case ItemPosition.Last:
					halfWidth = 7;

					// Left side.
                    points[0] = new Point(rect.Left + 0, rect.Bottom - 1);
                    points[1] = new Point(rect.Left + 0, rect.Bottom - 1 - halfWidth);
                    points[2] = new Point(rect.Left + 0 + (halfWidth + 1), rect.Bottom - 1);
					drawParams.Graphics.FillPolygon( brush, points );

					// Right side.
                    points[0] = new Point(rect.Right - 1, rect.Bottom - 1);
                    points[1] = new Point(rect.Right - 1, rect.Bottom - 1 - halfWidth);
                    points[2] = new Point(rect.Right - 1 - halfWidth, rect.Bottom - 1);
					drawParams.Graphics.FillPolygon( brush, points );

					// Vertical.
                    drawParams.Graphics.DrawLine(pen, rect.Right - 1, rect.Bottom - 1, rect.Right - 1, rect.Bottom - halfWidth);

					// Middle horizontal.
                    drawParams.Graphics.DrawLine(pen, rect.Left + 0, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
					break;
				case ItemPosition.Previous:
				case ItemPosition.Next:
					points[ 0 ] = new Point( rect.Left + 0, rect.Bottom + 0 );
					points[ 1 ] = new Point( rect.Left + 0, rect.Bottom - halfWidth );
					points[ 2 ] = new Point( rect.Left + 0 + halfWidth * 2, rect.Bottom - halfWidth - 1 );
					drawParams.Graphics.FillPolygon( brush, points );

					points[ 0 ] = new Point( rect.Right + 0, rect.Bottom + 0 );
					points[ 1 ] = new Point( rect.Right + 0, rect.Bottom - halfWidth );
					points[ 2 ] = new Point( rect.Right + 0 - halfWidth * 2, rect.Bottom - halfWidth - 1 );
					drawParams.Graphics.FillPolygon( brush, points );

                    drawParams.Graphics.DrawLine(pen, rect.Left + 0, rect.Top + halfWidth, rect.Right - 1, rect.Top + halfWidth);

					points[ 0 ] = new Point( rect.Left + 0, rect.Top + 0 );
					points[ 1 ] = new Point( rect.Left + 0, rect.Top + halfWidth );
					points[ 2 ] = new Point( rect.Left + 0 + halfWidth * 2, rect.Top + halfWidth );
					drawParams.Graphics.FillPolygon( brush, points );

					points[ 0 ] = new Point( rect.Right + 0, rect.Top + 0 );
					points[ 1 ] = new Point( rect.Right + 0, rect.Top + halfWidth );
					points[ 2 ] = new Point( rect.Right + 0 - halfWidth * 2, rect.Top + halfWidth );
					drawParams.Graphics.FillPolygon( brush, points );

                    drawParams.Graphics.DrawLine(pen, rect.Left + 0, rect.Top + halfWidth, rect.Right - 1, rect.Top + halfWidth);
					break;
			}

			// The brush and pen are created on every draw call and disposed here.
			brush.Dispose( );
			pen.Dispose( );
			
		}

		#endregion Overrides

		#region Internal Methods

		/// <summary>
		/// Returns without changing the rect when there is no parent element or no drop item, so
		/// the earlier placement stays.
		/// </summary>
		internal void Initialize( ItemUIElement parent )
		{
			if ( null == parent )
				return;

			if ( null == parent.Item.ExplorerBar.ItemDragDropInfo.DropItem )
				return;

			this.itemPosition = parent.Item.ExplorerBar.ItemDragDropInfo.DropPosition;
			
			switch ( this.itemPosition )
			{
				// Example for an item rect with Top 40 and Bottom 60: First gives a band at 40..49
				// and Last one at 50..59, both inside the item. Previous starts at 40 - 4 - 1 = 35
				// and Next at 60 - 4 = 56, so those bands straddle the item's top or bottom edge.
				case ItemPosition.First:
					this.Rect = new Rectangle( parent.Rect.Left, parent.Rect.Top, parent.Rect.Width, 
						ItemAreaInnerUIElement.DROP_HIGHLIGHT_HEIGHT );
					break;
				case ItemPosition.Last:					
					this.Rect = new Rectangle( parent.Rect.Left, parent.Rect.Bottom - 1 - ItemAreaInnerUIElement.DROP_HIGHLIGHT_HEIGHT, 
						parent.Rect.Width, ItemAreaInnerUIElement.DROP_HIGHLIGHT_HEIGHT );
					break;
				case ItemPosition.Previous:
					this.Rect = new Rectangle( parent.Rect.Left, parent.Rect.Top - ItemAreaInnerUIElement.DROP_HIGHLIGHT_HEIGHT / 2 - 1, 
						parent.Rect.Width, ItemAreaInnerUIElement.DROP_HIGHLIGHT_HEIGHT );					
					break;
				case ItemPosition.Next:
					this.Rect = new Rectangle( parent.Rect.Left, parent.Rect.Bottom - ItemAreaInnerUIElement.DROP_HIGHLIGHT_HEIGHT / 2, 
						parent.Rect.Width, ItemAreaInnerUIElement.DROP_HIGHLIGHT_HEIGHT );
					break;
			}
		}

		#endregion Internal Methods

		#region DrawBackColor

		/// <summary>
		/// Paints no background, so only the indicator shapes draw over the items below.
		/// </summary>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
		}

		#endregion DrawBackColor
	}
}
