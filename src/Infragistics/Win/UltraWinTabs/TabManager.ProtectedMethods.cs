using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.IGControls;
using Microsoft.Win32;
using System.Collections;

namespace Infragistics.Win.UltraWinTabs
{
    /// <summary>
    /// An object that manages tab groups that are dependent on an <see cref="ITabProvider"/> interface.
    /// </summary>
    /// <seealso cref="TabStyle"/>
    public partial class TabManager : Infragistics.Shared.SubObjectBase, IToolTipItem
    {
        #region Public Drawing Methods

        /// <summary>
        /// Draws a tab in the given shape.
        /// </summary>
        /// <param name="side">Specifies a TabOrientation value that indicates which side of the tab is active</param>
        /// <param name="rect">Boundary for drawing of the tab in client coordinates</param>
        /// <param name="drawParams">Includes a Graphics object for drawing</param>
        /// <param name="baseColor">Base color for mixing used when drawing border lines</param>
        /// <param name="tab">TabItem which is being drawn</param>
        /// <param name="useRoundedCornersAtBase">Boolean to determine if the base of the tab is shortened by one pixel.</param>
        protected void DrawVisualStudio2005Tab(TabOrientation side, Rectangle rect, 
                        ref UIElementDrawParams drawParams, 
                        Color baseColor, ITabItem tab,
                        bool useRoundedCornersAtBase)
        {
            Graphics graphics = drawParams.Graphics;

            SmoothingMode oldMode = graphics.SmoothingMode;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;

            int top = rect.Top;
            // Right and Bottom are one past the last pixel, so one is subtracted to draw inside
            // rect.
            int bottom = rect.Bottom - 1;
            int left = rect.Left;
            int right = rect.Right - 1;

            Pen borderPen = drawParams.GetPen(DrawCache.PenType.Solid, baseColor);
            Rectangle invalidRect = drawParams.InvalidRect;

            // For right-to-left layouts the orientation is mirrored so the tab is drawn the same
            // way as its position.
            if (drawParams.RightToLeft)
                side = TabUtilities.GetTabOrientationForRTL(side);

            switch (side)
            {
                case TabOrientation.TopLeft:
                case TabOrientation.TopRight:

                    // Pulling the base edge in by one pixel keeps the rounded outline off the
                    // shared line below the tab; the other orientations move the matching base
                    // edge the same way.
                    if (useRoundedCornersAtBase)
                        bottom--;
                    // The outline is five segments: two sides, a top edge, and two short diagonals
                    // that leave a two-pixel cut at each corner instead of overlapping at the
                    // corners.
                    var point1 = new Point(left, bottom);
                    var point2 = new Point(left, top + 3);
                    var point3 = new Point(left, top + 2);
                    var point4 = new Point(left + 2, top);
                    var point5 = new Point(left + 3, top);
                    var point6 = new Point(right - 3, top);
                    var point7 = new Point(right - 2, top);
                    var point8 = new Point(right, top + 2);
                    var point9 = new Point(right, top + 3);
                    var point10 = new Point(right, bottom);
                    DrawLine(graphics, invalidRect, borderPen, point1, point2);
                    DrawLine(graphics, invalidRect, borderPen, point3, point4);
                    DrawLine(graphics, invalidRect, borderPen, point5, point6);
                    DrawLine(graphics, invalidRect, borderPen, point7, point8);
                    DrawLine(graphics, invalidRect, borderPen, point9, point10);
                    break;
                case TabOrientation.BottomLeft:
                case TabOrientation.BottomRight:

                    if (useRoundedCornersAtBase)
                        top++;
                    var point11 = new Point(left, top);
                    var point12 = new Point(left, bottom - 3);
                    var point13 = new Point(left, bottom - 2);
                    var point14 = new Point(left + 2, bottom);
                    var point15 = new Point(left + 3, bottom);
                    var point16 = new Point(right - 3, bottom);
                    var point17 = new Point(right - 2, bottom);
                    var point18 = new Point(right, bottom - 2);
                    var point19 = new Point(right, bottom - 3);
                    var point40 = new Point(right, top);
                    DrawLine(graphics, invalidRect, borderPen, point11, point12);
                    DrawLine(graphics, invalidRect, borderPen, point13, point14);
                    DrawLine(graphics, invalidRect, borderPen, point15, point16);
                    DrawLine(graphics, invalidRect, borderPen, point17, point18);
                    DrawLine(graphics, invalidRect, borderPen, point19, point40);
                    break;
                case TabOrientation.LeftTop:
                case TabOrientation.LeftBottom:

                    if (useRoundedCornersAtBase)
                        right--;
                    var point20 = new Point(right, top);
                    var point21 = new Point(left + 3, top);
                    var point22 = new Point(left + 2, top);
                    var point23 = new Point(left, top + 2);
                    var point24 = new Point(left, top + 3);
                    var point25 = new Point(left, bottom - 3);
                    var point26 = new Point(left, bottom - 2);
                    var point27 = new Point(left + 2, bottom);
                    var point28 = new Point(left + 3, bottom);
                    var point29 = new Point(right, bottom);
                    DrawLine(graphics, invalidRect, borderPen, point20, point21);
                    DrawLine(graphics, invalidRect, borderPen, point22, point23);
                    DrawLine(graphics, invalidRect, borderPen, point24, point25);
                    DrawLine(graphics, invalidRect, borderPen, point26, point27);
                    DrawLine(graphics, invalidRect, borderPen, point28, point29);
                    break;
                case TabOrientation.RightTop:
                case TabOrientation.RightBottom:

                    if (useRoundedCornersAtBase)
                        left++;
                    var point30 = new Point(left, top);
                    var point31 = new Point(right - 3, top);
                    var point32 = new Point(right - 2, top);
                    var point33 = new Point(right, top + 2);
                    var point34 = new Point(right, top + 3);
                    var point35 = new Point(right, bottom - 3);
                    var point36 = new Point(right, bottom - 2);
                    var point37 = new Point(right - 2, bottom);
                    var point38 = new Point(right - 3, bottom);
                    var point39 = new Point(left, bottom);
                    DrawLine(graphics, invalidRect, borderPen, point30, point31);
                    DrawLine(graphics, invalidRect, borderPen, point32, point33);
                    DrawLine(graphics, invalidRect, borderPen, point34, point35);
                    DrawLine(graphics, invalidRect, borderPen, point36, point37);
                    DrawLine(graphics, invalidRect, borderPen, point38, point39);
                    break;
            }

            // The caller's smoothing mode is restored because the Graphics object is shared with
            // later drawing.
            graphics.SmoothingMode = oldMode;
        }

        private static void DrawLine(Graphics g, Rectangle invalidRect, Pen pen, Point start, Point end)
        {
            DrawLine(g, invalidRect, pen, start.X, start.Y, end.X, end.Y);
        }

        internal void ElementCaptureAborted(UIElement element)
        {
			// While capture is moved to the tab group during a drag start, losing capture on the
			// tab is expected and must not cancel the drag.
			if (this.skipCaptureNotification)
			{
				return;
			}

            // A capture lost before the drag threshold was crossed just clears the pending state.
            if (this.isDragPending)
            {
                this.isDragPending = false;
                return;
            }

            if (this.IsDragging)
            {
                this.CancelDrag();
                return;
            }
        }

        #endregion Public Drawing Methods

        #region Protected Methods

        #region Protected Virtual

        /// <summary>
        /// Returns the alignment to use when rendering the close button.
        /// </summary>
        /// <param name="tab">The tab whose close button alignment is being determined.</param>
        /// <returns>A <see cref="TabCloseButtonAlignment"/> value indicating the relative position within the tab where it should be rendered.</returns>
        protected virtual TabCloseButtonAlignment GetCloseButtonAlignment(ITabItem tab)
        {
            return TabCloseButtonAlignment.AfterContent;
        }

        /// <summary>
        /// Returns the visibility of the close button.
        /// </summary>
        /// <param name="tab">The tab whose close button visibility is being determined.</param>
        /// <returns>A <see cref="TabCloseButtonVisibility"/> value indicating when the close button should be rendered.</returns>
        protected virtual TabCloseButtonVisibility GetCloseButtonVisibility(ITabItem tab)
        {
            return TabCloseButtonVisibility.Always;
        }

        /// <summary>
        /// Returns the last tab that can fit within the visible bounds of the tab area.
        /// </summary>
        /// <param name="startIndex">Index of tab to start at</param>
        /// <param name="forward">Indicates if search should be forward or backward</param>
        /// <param name="requiresEnabled">Indicates if only enabled tabs may be returned</param>
        /// <returns>The last tab that can fit</returns>
        private ITabItem GetLastTabThatCanFit(int startIndex, bool forward, bool requiresEnabled)
        {
            Size tabArea = this.GetTabArea();
            int spaceBetweenTabs = InterTabSpacingResolved;

            // Do the pixel calculations differently for vertical tabs
            bool vertical = IsVerticalTab;

            int pixels = 0;

            // Keep track of the last tab in the list so that if none of the tabs fit, we still return at least one
            ITabItem lastTabSeen = null;

            // The loop walks up when forward and down otherwise, stopping at either end of the tab
            // list.
            for (int i = startIndex; (forward && i < tabProvider.Tabs.Count) || (!forward && i >= 0); i += (forward ? 1 : -1))
            {
                ITabItem tab = tabProvider.Tabs[i] as ITabItem;

                // If this tab isn't visible, we can't display it
                if (!tab.Visible)
                    continue;

                TabItemMetrics metrics = GetTabItemMetrics(tab);

                // If we've seen a tab already, then do the width check. Always make sure we return at least one tab from this method.
                if (lastTabSeen != null && ((!vertical && tabArea.Width < pixels + metrics.DisplaySize.Width) ||
                                            (vertical && tabArea.Height < pixels + metrics.DisplaySize.Height)))
                    break;

                // With requiresEnabled, disabled tabs are not returned but their size still counts
                // toward the space used.
                if (!requiresEnabled || tab.Enabled)
                {
                    lastTabSeen = tab;
                }

                pixels += vertical ? metrics.DisplaySize.Height : metrics.DisplaySize.Width;

                // check one more time to avoid unnecessary inter tab spacing calculation
                if (lastTabSeen != null && ((!vertical && tabArea.Width <= pixels) || (vertical && tabArea.Height <= pixels)))
                    break;

                pixels += spaceBetweenTabs;
            }

            return lastTabSeen;
        }

        /// <summary>
        /// Returns the ImageList of the provider 
        /// </summary>
        /// <returns>ImageList</returns>
        protected internal virtual System.Windows.Forms.ImageList GetImageList(ITabItem tab)
        {
            return this.tabProvider.ImageList;
        }

        /// <summary>
        /// Gets the image color map table for the specified appearance image
        /// </summary>
        /// <param name="tab">The tab item</param>
        /// <param name="appearanceImage">The image appearance</param>
        /// <returns>ColorMap[]</returns>
        protected internal virtual ColorMap[] GetImageColorMapTable( ITabItem tab, object appearanceImage )
        {
            if (appearanceImage == null)
            {
                return null;
            }

			Color transparentColor = this.tabProvider.ImageTransparentColor;

			// The image list's transparent color is used only for indexed images, not for Image
			// instances, and only when it is set.
			if (this.tabProvider.ImageList != null &&
				appearanceImage is Image == false && 
				this.tabProvider.ImageList.TransparentColor != Color.Transparent)
				transparentColor = this.tabProvider.ImageList.TransparentColor;

			// If the image has a transparent color set, update the color table for the image
			if (transparentColor != Color.Transparent)
			{
				// One entry maps the transparent color to Color.Transparent when the image is
				// drawn.
				ColorMap colorMap = new ColorMap();

				colorMap.NewColor = Color.Transparent;
				colorMap.OldColor = transparentColor;
				return new ColorMap[] { colorMap };
			}

			return null;

        }

        /// <summary>
        /// Gets the ID of the Tab Group of which the specified tabItem is a part.
        /// </summary>
        /// <param name="tabItem"></param>
        /// <returns>Returns an object or null if not part of a group with preference adjustments.</returns>
        protected virtual object GetGroupId(ITabItem tabItem)
        {
            return null;
        }

        protected virtual int GetGroupPreferredExtent(object groupId)
        {
            return 0;
        }

        /// <summary>
        /// Returns the UIElement that represents the tab area.
        /// </summary>
        protected UIElement GetTabAreaUIElement()
        {
            return tabGroupUIElement;
        }

        /// <summary>
        /// Returns whether the element is the tab area the manager last created and renders into.
        /// </summary>
        public bool IsSameTabAreaUIElement(UIElement element)
        {
            return element != null && element == this.tabGroupUIElement;
        }

        /// <summary>
        /// Gets the image that will be used in the context menu for the specified tab
        /// </summary>
        /// <param name="tab">The tab whose image is being retrieved</param>
        /// <returns>An <see cref="System.Drawing.Image"/> to use in the context menu item</returns>
        protected virtual System.Drawing.Image GetTabListItemImage(ITabItem tab)
        {
            AppearanceData appearance = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.Image;
			tab.ResolveAppearance(TabState.Normal, ref appearance, ref requestedProps);
			return appearance.GetImage(TabProvider.ImageList);
        }

        private ITabItem GetTabItemOnRelativePageHelper(ITabItem tab, bool nextPage, bool wrap)
        {
            this.VerifyMetrics();

            // if the style is multi-row, we need to do things differently
            if (this.IsMultiRowTabStyle)
            {
                // if there is only 1 row, return null (no page up or down possible)
                if (this.TabRowCount < 2)
                    return null;

                int rowNum = this.GetTabItemRowNumber(tab);

                // if the row number is -1 (the tab isn't visible, certainly can't calculate the relative page
                if (rowNum < 1)
                    return null;

                int posInRow = this.GetPositionInRow(tab);

                if (nextPage)
                {
                    // Page down moves by the number of visible rows when that stays in range.
                    // Example: 5 rows, 2 visible, row 2 goes to row 4.
                    if (rowNum + this.VisibleTabRowCount <= this.TabRowCount)
                    {
                        rowNum += this.VisibleTabRowCount;
                    }
                    else
                    {
                        if (!wrap)
                        {
                            // Without wrap a partial page goes to the last row, and null is
                            // returned only when already on it.
                            if (rowNum < this.TabRowCount)
                                rowNum = this.TabRowCount;
                            else
                                return null;
                        }
                        else
                        {
                            // otherwise calculate where the row number needs to be to wrap
                            rowNum = rowNum + this.VisibleTabRowCount - this.TabRowCount;
                        }
                    }
                }
                else
                {
                    if (rowNum > this.VisibleTabRowCount)
                    {
                        rowNum -= this.VisibleTabRowCount;
                    }
                    else
                    {
                        if (!wrap)
                        {
                            if (rowNum > 1)
                                rowNum = 1;
                            else
                                return null;
                        }
                        else
                        {
                            // calculate the wrapped row number
                            rowNum = rowNum + this.TabRowCount - this.VisibleTabRowCount;
                        }
                    }
                }

                // get the tab position for the affected row
                return GetTabItemAtPosition(posInRow, rowNum, true);
            }
            else
            {
                // gets the return tab
                ITabItem returnTab = null;

                if (nextPage)
                {
                    // gets last tab in view
                    returnTab = this.GetLastTabItemInView(true);

                    if (returnTab != null)
                    {
                        // if tab is not the last tab check enusre it can be selected
                        if (returnTab != tab)
                        {
                            if (!returnTab.Enabled)
                                returnTab = GetNextSelectableTabItem(returnTab);
                        }
                        else // get last tab that can fit	
                            returnTab = GetLastTabThatCanFit(returnTab.Index + 1, true, true);
                    }

                    // consider looping case
                    if ((returnTab == tab || returnTab == null) && wrap)
                        returnTab = FirstSelectableTabItem;
                }
                else
                {
                    returnTab = FirstDisplayedTabItem;

                    // if tab is not the first tab, check enusre it can be selected
                    if (returnTab != null)
                    {
                        if (returnTab != tab)
                        {
                            if (!returnTab.Enabled)
                                returnTab = GetPreviousSelectableTabItem(returnTab);
                        }
                        else // get last tab that can fit	
                            returnTab = GetLastTabThatCanFit(returnTab.Index - 1, false, true);
                    }

                    // consider looping case
                    if (returnTab == tab || returnTab == null)
                    {
                        if (wrap)
                            returnTab = LastSelectableTabItem;
                    }
                }

                return returnTab;
            }
        }

        /// <summary>
        /// Returns the UIElement used to display the specified tab, reusing the previous element where possible.
        /// </summary>
        /// <param name="tab">The object to get the element for.</param>
        /// <returns>The UIElement used by the tab.</returns>
        protected internal virtual UIElement GetTabItemUIElement(ITabItem tab, UIElement parentElement, UIElement previousElement, TabState state)
        {
            if (this.StyleResolved == TabStyle.StateButtons)
            {
                TabItemButtonUIElement element = previousElement as TabItemButtonUIElement;

                if (element == null || element.Disposed)
                    element = new TabItemButtonUIElement(parentElement, tab, this);
                else
                    element.TabItem = tab;

                return element;
            }

            TabItemUIElement element2 = previousElement as TabItemUIElement;

            if (element2 == null || element2.Disposed)
                element2 = new TabItemUIElement(parentElement, tab, this);
            else
                element2.TabItem = tab;

            return element2;
        }

        /// <summary>
        /// Gets the Type object used for the owner's ''TabItemUI'' UIElement.
        /// </summary>
        /// <remarks>For use in cases where only the type is needed without the overhead of having to instantiate an instance of an element.</remarks>
        /// <param name="tab">The object to get the element type for.</param>
        /// <returns>The type of UIElement used by the tab.</returns>
        protected internal virtual System.Type GetTabItemUIElementType(ITabItem tab)
        {
            if (StyleResolved == TabStyle.StateButtons)
                return typeof(TabItemButtonUIElement);
            else
                return typeof(TabItemUIElement);
        }

        /// <summary>
        /// Returns if a tab is considered to have priority; priority tabs are sized to
        /// the preferred width first if they cannot all fit, and then any leftover space
        /// is given to tabs that are not priority tabs
        /// </summary>
        /// <param name="tab">The tab to check for priority</param>
        /// <returns>True if the tab is a priority tab</returns>
        protected virtual bool IsPriorityTab(ITabItem tab)
        {
            return false;
        }

        /// <summary>
        /// Determines if the scroll buttons are required.
        /// </summary>
        /// <returns>True if the scroll buttons are required.</returns>
        protected internal virtual bool IsScrollButtonNeeded()
        {
            this.VerifyMetrics();

            return this.cachedScrollButtonsRequired;
        }

        #region Mouse Handling

        /// <summary>
        /// Processes the cursor being placed over a tab.
        /// </summary>
        /// <param name="tab">The tab being entered</param>
        protected internal virtual void MouseEnterTab(ITabItem tab)
		{
			// Update the tab that is currently tracking the mouse.
			this.SetHotTrackTabItem(tab);
		}

        /// <summary>
        /// Processes the cursor leaving a tab
        /// </summary>
        /// <param name="tab">The tab being left</param>
        protected internal virtual void MouseLeaveTab(ITabItem tab)
        {
            this.SetHotTrackTabItem(null);
        }


        /// <summary>
        /// Processes the mouse going down within a tab before most normal tab pre-processing
        /// is done, if the signal to intercept normal TabManager actions is received
        /// the normal actions will not execute.
        /// </summary>
        /// <param name="element">Element which represents the tab</param>
        /// <param name="tab">Tab affected</param>
        /// <param name="e">Mouse event arguments</param>
        /// <returns>True if the normal TabManager MouseDown action is to be cancelled.</returns>
        protected internal virtual bool MouseDownTab(UIElement element, ITabItem tab, System.Windows.Forms.MouseEventArgs e)
        {
            // base class does not care about this interception point
            return false;
        }

        /// <summary>
        /// Processes the mouse going down within a tab after most normal tab mouse down processing
        /// is done.
        /// </summary>
        /// <param name="element">Element which represents the tab</param>
        /// <param name="tab">Tab affected</param>
        /// <param name="e">Mouse event arguments</param>
        /// <returns>True if the normal TabManager MouseDown action is to be cancelled.</returns>
        protected internal virtual bool AfterMouseDownTab(UIElement element, ITabItem tab, System.Windows.Forms.MouseEventArgs e)
        {
            // Any pending middle-click close is cleared first, so a close needs its own middle
            // press on this tab.
            this.tabPendingMiddleClickClose = null;

            if (tab != null && tab.AllowMoving && e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // This checks the live button state, since the button may already be up by the
                // time this runs.
                if (System.Windows.Forms.Control.MouseButtons != System.Windows.Forms.MouseButtons.Left)
                    return false;

                System.Windows.Forms.Control control = element.Control;
                if (control == null || control.Disposing || control.IsDisposed)
                    return false;

                // The position is read again so no drag is prepared if the cursor has already left
                // the tab.
                Point localMousePos = element.Control.PointToClient(System.Windows.Forms.Control.MousePosition);
                if (!element.PointInElement(localMousePos))
                    return false;

                element.ControlElement.CaptureMouseForElement(element); 

                // Use the MinDragSize to calculate the drag bounds along with the mouse-down point
                Size dragSize = ScaledSystemInformation.GetDragSize(control); 
                // The drag starts only after the mouse leaves this rectangle, centred on the press
                // point and twice the system drag size on each axis.
                this.dragBounds = new Rectangle(e.X - dragSize.Width, e.Y - dragSize.Height, dragSize.Width * 2, dragSize.Height * 2);

                System.Drawing.Rectangle tabElementRect = element.DrawingRect;
                // This stores the tab's offset from the cursor so the dragged tab keeps its grab
                // point.
                this.dragTabOffset = new Point(tabElementRect.X - e.X, tabElementRect.Y - e.Y);
                this.isDragPending = true;
            }
            else if (this.IsDragging)
                this.CancelDrag();


            // A middle press marks the tab for closing only when close buttons are shown and the
            // tab may be closed; the close happens on release.
            if (e.Button == System.Windows.Forms.MouseButtons.Middle && tab != null && this.CloseButtonLocationResolved != TabCloseButtonLocation.None && this.CanCloseTab(tab))
                this.tabPendingMiddleClickClose = tab;

            return false;
        }

        /// <summary>
        /// Processes the mouse hovering over a tab.
        /// </summary>
        /// <param name="element">The element associated with the tab in the hover condition.</param>
        /// <param name="tab">The tab</param>
        /// <param name="isAllTextRendered">This property indicates if this tab is rendered with all the text caption displayed</param>
        protected internal virtual void MouseHoverTab(UIElement element, ITabItem tab, bool isAllTextRendered)
        {
        }

        /// <summary>
        /// Processes the mouse moving over a tab.
        /// </summary>
        /// <param name="element">The element associated with the tab in the hover condition.</param>
        /// <param name="tab">The tab</param>
        /// <param name="e">Event arguments</param>
        protected internal virtual void MouseMoveTab(UIElement element, ITabItem tab, System.Windows.Forms.MouseEventArgs e)
        {
			if (this.isDragPending && tab != null)
			{
				// Make sure the element is still the one with capture.
				if (tab.AllowMoving && element.ControlElement.ElementWithMouseCapture == element && !dragBounds.Contains(e.X, e.Y))
				{
					this.isDragPending = false;
					this.isStartingDrag = true;

					try
					{
						if (this.DragManager.StartDrag(dragTabOffset, tab, element))
						{
							// Capturing the mouse would otherwise dirty the metrics, so
							// suppress that notification while the capture is transferred.
							this.skipCaptureNotification = true;

							try
							{
								element.ControlElement.CaptureMouseForElement(tabGroupUIElement);
							}
							finally
							{
								this.skipCaptureNotification = false; 
							}

							// If the tab group could not keep capture, the drag is cancelled
							// instead of running without mouse input.
							if (tabGroupUIElement.ControlElement.ElementWithMouseCapture != tabGroupUIElement)
							{
								this.CancelDrag();
								return;
							}

							// invalidate the element that had the hottracking currently since we won't track the mouse while dragging
							this.SetHotTrackTabItem(null);

							if (tabGroupUIElement != null)
								tabGroupUIElement.DirtyChildElements(true);
						}
						else
						{
							// if the start drag didn't work, clear the current capture so the mouse cursor and everything don't get all screwed up
							if (this.StyleResolved != TabStyle.StateButtons)
								element.ControlElement.TerminateCapture();
						}
					}
					finally
					{
						// make sure this is reset even if an exception happens
						this.isStartingDrag = false;
					}
				}
			}
        }

        /// <summary>
        /// Processes the mouse going up within a tab.
        /// </summary>
        /// <param name="element">The element associated with the tab.</param>
        /// <param name="tab">The tab</param>
        /// <param name="e">Event arguments</param>
        /// <returns>True if message is processed.</returns>
        protected internal virtual bool MouseUpTab(UIElement element, ITabItem tab, System.Windows.Forms.MouseEventArgs e)
        {
            ITabItem tabPendingMiddleClickClose = this.tabPendingMiddleClickClose;
            this.tabPendingMiddleClickClose = null;

            if (e.Button == System.Windows.Forms.MouseButtons.Middle &&
                tab != null &&
                tab == tabPendingMiddleClickClose &&
                element.Contains(e.Location))
            {
                this.CloseButtonClick(tab, TabCloseReason.MiddleMouseButton);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Processes the mouse double click on a tab.
        /// </summary>
        /// <param name="element">The element associated with the tab in the double click condition.</param>
        /// <param name="tab">The tab which was clicked</param>
        protected internal virtual void DoubleClickTab(UIElement element, ITabItem tab)
        {
        }

        /// <summary>
        /// Processes mouse click on a tab.
        /// </summary>
        /// <param name="element">The element associated with the tab in the click condition.</param>
        /// <param name="tab">The tab which was clicked</param>
        protected internal virtual void ClickTab(UIElement element, ITabItem tab)
        {
        }

        #endregion Mouse Handling

        #region Mouse Handling (TabGroup)

        /// <summary>
        /// Processes a move of the cursor over the tab area.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected internal virtual void MouseMoveTabGroup(System.Windows.Forms.MouseEventArgs e)
        {
			if (this.IsDragging)
				this.DragManager.ProcessMouseMove(e);
        }

        /// <summary>
        /// Processes the mouse going up anywhere in the tab area.
        /// </summary>
        /// <param name="e">Event arguments</param>
        /// <returns>True if the message has been processed.</returns>
        protected internal virtual bool MouseUpTabGroup(System.Windows.Forms.MouseEventArgs e)
        {
			if (!this.IsDragging)
				return false;

			this.DragManager.ProcessDrop();

			if (tabGroupUIElement != null)
				tabGroupUIElement.DirtyChildElements(true);

			return true;
        }

        #endregion Mouse Handling (TabGroup)

        /// <summary>
        /// Sets the provided appearance and required property names based on what the resolution logic has left unresolved and the context for which they are being resolved based on the provided parameters.
        /// </summary>
        /// <param name="appearance">Passed by reference. Contains the existing appearance values.</param>
        /// <param name="requestedProps">Passed by reference. Contains the properties which should be resolved.</param>
        /// <param name="tabItem">A reference to the <see cref="ITabItem"/> whose close button is being resolved.</param>
        /// <param name="buttonState">The button state for the close button for which we are querying the resolved appearance properties.</param>
        protected internal virtual void ResolveCloseButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, ITabItem tabItem, UIElementButtonState buttonState)
        {
            // by default use the provider's scroll button appearance. consumers can override
            // this not to use the same appearance as the scroll buttons
            this.tabProvider.ResolveScrollButtonAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Sets the provided appearance and required property names based on what the resolution logic has left unresolved and the context for which they are being resolved based on the provided parameters.
        /// </summary>
        /// <param name="appearance">Passed by reference. Contains the existing appearance values.</param>
        /// <param name="requestedProps">Passed by reference. Contains the properties which should be resolved.</param>
        protected internal virtual void ResolveScrollButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // by default just forward these to the provider
            this.tabProvider.ResolveScrollButtonAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Sets the provided appearance and required property names based on what the resolution logic has left unresolved and the context for which they are being resolved based on the provided parameters.
        /// </summary>
        /// <param name="appearance">Passed by reference. Contains the existing appearance values.</param>
        /// <param name="requestedProps">Passed by reference. Contains the properties which should be resolved.</param>
        protected virtual void ResolveScrollTrackAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
			this.tabProvider.ResolveScrollTrackAppearance(ref appearance, ref requestedProps);

			// Only a back color nobody has set is made transparent, and the flag is cleared so
			// later steps do not set it again.
			if(appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) == false
				&& (requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				appearance.BackColor = Color.Transparent;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
		}

		/// <summary>
        /// Sets the provided appearance and required property names based on what the resolution logic has left unresolved and the context for which they are being resolved based on the provided parameters.
        /// </summary>
        /// <param name="appearance">Passed by reference. Contains the existing appearance values.</param>
        /// <param name="requestedProps">Passed by reference. Contains the properties which should be resolved.</param>
        protected virtual void ResolveScrollThumbAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
			this.ResolveScrollButtonAppearance(ref appearance, ref requestedProps);
		}

		/// <summary>
        /// Sets the provided appearance and required property names based on what the resolution logic has left unresolved and the context for which they are being resolved based on the provided parameters.
        /// </summary>
        /// <param name="appearance">Passed by reference. Contains the existing appearance values.</param>
        /// <param name="requestedProps">Passed by reference. Contains the properties which should be resolved.</param>
        protected virtual void ResolveScrollBarAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
			if(appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) == false
				&& (requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				appearance.BackColor = Color.Transparent;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
        }

        /// <summary>
        /// Sets the provided appearance and required property names based on what the resolution logic has left unresolved and the context for which they are being resolved based on the provided parameters.
        /// </summary>
        /// <param name="appearance">Passed by reference. Contains the existing appearance values.</param>
        /// <param name="requestedProps">Passed by reference. Contains the properties which should be resolved.</param>
        /// <param name="buttonState">The button state for which we are querying the resolved appearance properties.</param>
        protected internal virtual void ResolveNewTabButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIElementButtonState buttonState)
        {
            // left blank in base class
        }

        /// <summary>
        /// Sets the provided appearance and required property names based on what the resolution logic has left unresolved and the context for which they are being resolved based on the provided parameters.
        /// </summary>
        /// <param name="appearance">Passed by reference. Contains the existing appearance values.</param>
        /// <param name="requestedProps">Passed by reference. Contains the properties which should be resolved.</param>
        /// <param name="buttonState">The button state for which we are querying the resolved appearance properties.</param>
        protected internal virtual void ResolveTabListButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIElementButtonState buttonState)
        {
            // left blank in base class
        }

        /// <summary>
        /// Sets the provided appearance and required property names based on what the resolution logic has left unresolved and the context for which they are being resolved based on the provided parameters.
        /// </summary>
        /// <param name="appearanceData">Passed by reference. Contains the existing appearance values.</param>
        /// <param name="requestedProps">Passed by reference. Contains the properties which should be resolved.</param>
        protected internal virtual void ResolveTabLineAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
        {
            this.TabProvider.ResolveClientAreaAppearance(ref appearanceData, ref requestedProps);
        }

        /// <summary>
        /// Returns the number of pixels by which the selected tab's height is increased.
        /// </summary>
        protected internal virtual int SelectTabHeightIncrease
        {
            get {
                if (StyleResolved == TabStyle.PropertyPage || StyleResolved == TabStyle.PropertyPageSelected)
                    return 2;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Gets the number of pixels the selected tab must be moved back in order 
        /// right past the unselected tab which comes before
        /// </summary>
        /// <value>Returns the number of pixels the selected tab must overlap the
        /// unselected tab which comes before it</value>
        /// <remarks>
        /// <p class="body">This mechanism is needed because when tabs are "fanned", the
        /// selected tab should overlab the tab which comes before and so forth. However,
        /// since the drawing order is such that each subsequent tab is drawn after the tab
        /// which comes before it, attempting to overlap or move tabs by using a negative
        /// "SpaceBetweenTabs" value does not produce the desired effects as the unselected
        /// tabs will appear on top of the selected tab. Therefore, it is logically necessary
        /// to overlap tabs while things are being drawn which is the purpose of this member.</p>
        /// </remarks>
        protected internal virtual int SelectedTabOverlapBefore
        {
            get
            {
				TabStyle style = this.StyleResolved;

				if (style == TabStyle.PropertyPage || 
					  style == TabStyle.PropertyPageSelected
					)
				{
					return 2;
				}
                
                return 0;
            }
        }

		/// <summary>
		/// Gets the number of pixels the selected tab must be moved to the right in order 
		/// right past the unselected tab which comes before
		/// </summary>
		/// <value>Returns the number of pixels the selected tab must overlap the
		/// unselected tab which comes after it</value>
		/// <remarks>
		/// <p class="body">This mechanism is needed because when tabs are "fanned", the
		/// selected tab should overlab the tab which comes before and so forth. However,
		/// since the drawing order is such that each subsequent tab is drawn after the tab
		/// which comes before it, attempting to overlap or move tabs by using a negative
		/// "SpaceBetweenTabs" value does not produce the desired effects as the unselected
		/// tabs will appear on top of the selected tab. Therefore, it is logically necessary
		/// to overlap tabs while things are being drawn which is the purpose of this member.</p>
		/// </remarks>
		protected internal virtual int SelectedTabOverlapAfter
		{
			get
			{
				TabStyle style = this.StyleResolved;

				if (style == TabStyle.PropertyPage || 
					style == TabStyle.PropertyPageSelected
					)
				{
					return 2;
                }
                
                return 0;
			}
		}

        /// <summary>
        /// Called to determine if we need to draw a glow on the tab
        /// </summary>
        /// <param name="tab">The tab to check</param>
        /// <param name="shouldDraw">true if we need to draw a glowing button otherwise false</param>
        /// <param name="glowColor">The color to use for the glow</param>
        /// <param name="glowOrientation">The orientation to use for the glow</param>
        /// <param name="circleExtentPercentage">The percentage of the circle extent for the radial gradient</param>
        /// <param name="firstFalloff">The first falloff value for the radial gradient</param>
        /// <param name="secondFalloff">The second falloff value for the radial gradient</param>
        /// <param name="drawAmbientGlow">Indicates if we should draw a big ambient glow</param>
        protected internal virtual void ShouldDrawGlow(ITabItem tab, out bool shouldDraw, out Color glowColor, out GlowOrientation glowOrientation,
            out int circleExtentPercentage, out int firstFalloff, out int secondFalloff, out bool drawAmbientGlow)
        {
            //set the return values to default
            shouldDraw = false;
            glowColor = Color.Empty;
            glowOrientation = GlowOrientation.Bottom;
            circleExtentPercentage = 0;
            firstFalloff = 0;
            secondFalloff = 0;
            drawAmbientGlow = false;
        }

        /// <summary>
        /// Overrideable method to determine whether the tab hightlight glow should be suppressed for the tab.
        /// </summary>
        /// <param name="tab">The item to check</param>
        /// <returns>True to suppress the highlight glow for the tab.</returns>
        protected internal virtual bool ShouldSuppressTabHighlightGlow(ITabItem tab)
        {
            return false;
        }

        /// <summary>
        /// Returns the extra space that exists before the first (or last in the case of RightToLeft) tab.
        /// </summary>
        /// <remarks>
        /// <p class="body">The inherited base class version returns different values based on the <see cref="TabStyle"/> -- 
        /// to alter the behavior in a dervived class, simply override this property.</p>
        /// </remarks>
        protected internal virtual int SpaceBeforeTabs
        {
            get
            {
                TabStyle style = this.StyleResolved;

                switch (style)
                {
                    case TabStyle.Standard:
                    case TabStyle.PropertyPage:
                        return 2;
                    case TabStyle.StateButtons:
                    case TabStyle.VisualStudio:
                    case TabStyle.Office2003:
                        return 0;
                    case TabStyle.Excel:
						if (this.tabProvider.TabLayoutStyle == TabLayoutStyle.SingleRowJustified)
							return 3;
						else
							return 4;
                    case TabStyle.Flat:
                        return 2;
                    case TabStyle.PropertyPageFlat:
                        return 2;
                    case TabStyle.VisualStudio2005:
                        return 2;
                    case TabStyle.PropertyPageSelected:
                        return 0;
                    case TabStyle.Office2007Ribbon:
                    case TabStyle.Wizard:
                        return 2;
                }
                return 0;
            }
        }

        /// <summary>
        /// Returns the resolved property value for the <call>SpaceBeforeTabs</call> member.
        /// </summary>
        /// <seealso cref="SpaceBeforeTabs"/>
        public int SpaceBeforeTabsResolved
        {
            get
            {
                // The margin is at least the selected tab's overlap, so an overlapping selected
                // tab is not clipped at the end of the strip.
                return Math.Max(this.SpaceBeforeTabs, this.SelectedTabOverlapBefore);
            }
        }

        /// <summary>
        /// Returns the extra space that exists after the last (or first in the case of RightToLeft) tab.
        /// </summary>
        /// <remarks>
        /// <p class="body">The inherited base class version returns different values based on the <see cref="TabStyle"/> -- 
        /// to alter the behavior in a dervived class, simply override this property.</p>
        /// </remarks>
        protected internal virtual int SpaceAfterTabs
        {
            get
            {
                TabStyle style = this.StyleResolved;

                switch (style)
                {
                    case TabStyle.Standard:
                    case TabStyle.PropertyPage:
                        return 2;
                    case TabStyle.StateButtons:
                    case TabStyle.VisualStudio:
                    case TabStyle.Office2003:
                        return 0;
                    case TabStyle.Excel:
						if (this.tabProvider.TabLayoutStyle == TabLayoutStyle.SingleRowJustified)
							return 2;
						else
							return 0;
                    case TabStyle.Flat:
                        return 2;
                    case TabStyle.PropertyPageFlat:
                        return 2;
                    case TabStyle.VisualStudio2005:
                        return 1;
                    case TabStyle.PropertyPageSelected:
                        return 0;
                    case TabStyle.Office2007Ribbon:
                    case TabStyle.Wizard:
                        return 2;
                }

                return 0;
            }
        }

        /// <summary>
        /// Returns the resolved property value for the <call>SpaceAfterTabs</call> member.
        /// </summary>
        /// <seealso cref="SpaceAfterTabs"/>
        public int SpaceAfterTabsResolved
        {
            get
            {
                return Math.Max(this.SpaceAfterTabs, this.SelectedTabOverlapAfter);
            }
        }

        /// <summary>
        /// Method called to handle the Spin event to scroll the tabs
        /// </summary>
        /// <param name="direction">Indicates if tabs should be scrolled forward or back.</param>
        /// <param name="spinButtonType">Specifies which spin button was pressed.</param>
        protected internal virtual void Spin(System.Windows.Forms.ScrollButton direction, SpinButtonTypes spinButtonType)
        {
            ScrollType st = this.GetScrollType(direction, spinButtonType);
            this.ScrollTabs(st, 1);
        }

        /// <summary>
        /// Returns a reference to a <see cref="Margins"/> object that describes the amount and type of extra
        /// space that exists around the Tab Area.
        /// </summary>
        protected internal virtual Margins TabAreaMargins
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Processes a click on a tab, selecting it or repositioning it if it is already selected.
        /// </summary>
        /// <param name="tab">The tab which was clicked</param>
        protected internal virtual void TabClick(ITabItem tab)
        {
            if (tab == null)
                return;

            // Selecting a different tab is all that is needed; clicking the selected tab again
            // redraws it and repositions it.
            if (tab != this.SelectedTabItem)
            {
                this.SelectedTabItem = tab;
                return;
            }

            this.DirtyTabItem(tab, true, false, false);
            this.RepositionTabAfterSelection();
        }

        /// <summary>
        /// Returns the Line height of the tab line
        /// </summary>
        protected internal virtual int TabLineHeight
        {
            get
            {
                TabStyle style = this.StyleResolved;

                switch (style)
                {
                    case TabStyle.Standard:
                    case TabStyle.PropertyPage:
                        return 2;
                    case TabStyle.StateButtons:
                        return 0;
                    case TabStyle.Excel:
                    case TabStyle.Flat:
                        return 1;
                    case TabStyle.VisualStudio:
                    case TabStyle.Office2003:
                        return 1;
                    case TabStyle.PropertyPageFlat:
                        return 1;
                    case TabStyle.VisualStudio2005:
                        return 1;
                }
                return 1;
            }
        }

        /// <summary>
        /// Returns the style of the context menu used to list the tabs.
        /// </summary>
        protected virtual MenuStyle TabListContextMenuStyle
        {
            get
            {
                return MenuStyle.VisualStudio2005;
            }
        }
        #endregion Protected Virtual

        /// <summary>
        /// Tests to see if all the item can fit in the visible tab area, and sets FirstDisplayedTabItem to the FirstVisibleTabItem
        /// </summary>
        protected void VerifyAllItemsInView()
        {
            if (tabProvider.VisibleTabsCount == 0)
                return;

            this.VerifyMetrics();

            Size tabAreaSize = this.GetTabArea(); 
            Size tabAreaUsage = this.cachedRequiredTabAreaSize;
            
            bool isVertical = IsVerticalTab;

            // All tabs fit along the strip's main axis, so the view goes back to the first visible
            // tab.
            if (isVertical && tabAreaSize.Height >= tabAreaUsage.Height)
                this.FirstDisplayedTabItem = this.FirstVisibleTabItem;
            else if (!isVertical && tabAreaSize.Width >= tabAreaUsage.Width)
                this.FirstDisplayedTabItem = this.FirstVisibleTabItem;
        }

        // recalculates the metrics if necessary 
        /// <summary>
        /// Verified the metrics are up to date
        /// </summary>
        protected void VerifyMetrics()
        {
            // This guard prevents re-entry when a metrics step calls back into this method.
            if (inVerifyMetrics)
                return;

            this.inVerifyMetrics = true;

            try
            {
                this.VerifyFirstDisplayedTabItem();

                int tabCount = tabProvider.VisibleTabsCount;

                if (this.tabListDirty || tabCount != this.cachedVisibleTabCount ||
                     this.tabAreaSizeVersion != this.metricsVersion || 
                     this.cachedMaxAvailableSize != this.tabProvider.MaxAvailableTabAreaSize)
                {
                    this.cachedVisibleTabCount = tabCount;

                    // recalculate the display sizes and scroll metrics
                    this.CalculateAllMetrics();

                    // For multi-row styles the first displayed tab is checked again, because new
                    // row metrics can make the earlier choice out of range.
                    if (this.IsMultiRowTabStyle)
                        this.VerifyFirstDisplayedTabItem();

                    this.InitializeScrollBar();
                }
            }
            finally
            {
                inVerifyMetrics = false;
            }

            // If something marked the list dirty during the calculation, it runs again after the
            // guard is cleared.
            if (this.tabListDirty)
                VerifyMetrics();
        }

        #endregion Protected Methods

        #region Private Methods

        private void AddButtonSizeAndTabPadding(ref System.Drawing.Size size, System.Drawing.Size buttonSize)
        {
            if (!buttonSize.IsEmpty)
            {
                // With vertical text the button is placed along the text, so heights add up and
                // widths take the larger value.
                if (this.IsVerticalText)
                {
                    size.Width = System.Math.Max(size.Width, buttonSize.Width);
                    size.Height = size.Height + buttonSize.Height;
                }
                else
                {
                    size.Width = size.Width + buttonSize.Width;
                    size.Height = System.Math.Max(size.Height, buttonSize.Height);
                }
            }

            System.Drawing.Size tabPadding = this.TabProvider.TabPadding;
            // Padding is added on both sides of each axis.
            size.Width = size.Width + tabPadding.Width * 2;
            size.Height = size.Height + tabPadding.Height * 2;
        }

        private System.Drawing.Size AddTabBorders(ITabItem tab, System.Drawing.Size size, UIElementBorderWidths borders)
        {
            System.Windows.Forms.Border3DSide tabBorderSides = this.TabBorderSides;

            if ((tabBorderSides & System.Windows.Forms.Border3DSide.Left) != 0)
                size.Width = size.Width + borders.Left;

            if ((tabBorderSides & System.Windows.Forms.Border3DSide.Right) != 0)
                size.Width = size.Width + borders.Right;

            if ((tabBorderSides & System.Windows.Forms.Border3DSide.Top) != 0)
                size.Height = size.Height + borders.Top;

            if ((tabBorderSides & System.Windows.Forms.Border3DSide.Bottom) != 0)
                size.Height = size.Height + borders.Bottom;

            return size;
        }

        /// <summary>
        /// Extends grouped tabs so that each group reaches its preferred extent.
        /// </summary>
        private int AdjustTabsInGroupsProportionally(IList<ITabItem> tabs, int startIndex, int tabsToAdjust, bool vertical, int adjustment)
        {
            int spaceBetweenTabs = InterTabSpacingResolved;

            // First collect the visible tabs by their group id.
            Dictionary<object, List<ITabItem>> groups = new Dictionary<object, List<ITabItem>>();

            for(int i = startIndex; i < startIndex + tabsToAdjust && i < tabs.Count; i++)
            {
                ITabItem tabItem = tabs[i];

                if( !tabItem.Visible )
                {
                    // A hidden tab does not count toward tabsToAdjust, so the window is widened by
                    // one to still reach that many visible tabs.
                    tabsToAdjust++;
                    continue;
                }

                object id = this.GetGroupId(tabItem);

                if( null != id )
                {
                    List<ITabItem> tabList;

                    if(!groups.TryGetValue(id, out tabList))
                    {
                        tabList = new List<ITabItem>();
                        groups[id] = tabList;
                    }
                    tabList.Add(tabItem);
                }
            }

            // iterate over the groups to find out which ones are too small for their group.
            List<ContextualTabGroupAdjustmentInfo> adjustments = new List<ContextualTabGroupAdjustmentInfo>();
            
            var dictionaryEnumerator = groups.GetEnumerator();
            while(dictionaryEnumerator.MoveNext())
            {
                var pair = dictionaryEnumerator.Current;
                object groupId = pair.Key;
                List<ITabItem> list = pair.Value;

                // The group's current extent includes the spacing between its own tabs: n tabs
                // have n - 1 gaps.
                int size = (list.Count - 1) * spaceBetweenTabs;

                for(int i = 0; i < list.Count; i++)
                {
                    ITabItem tabItem = list[i];
                    TabItemMetrics metrics = this.GetTabItemMetrics(tabItem);

                    size += vertical ? metrics.DisplaySize.Height : metrics.DisplaySize.Width;
                }

                int groupSize = this.GetGroupPreferredExtent(groupId);

                // Only groups narrower than their preferred extent are recorded; groups already at
                // or past it are left unchanged.
                if( size < groupSize )
                    adjustments.Add( new ContextualTabGroupAdjustmentInfo(groupId, groupSize - size) );
            }

            // Zero is returned when no group needs space, so the caller keeps the whole adjustment
            // for other tabs.
            if( 0 == adjustments.Count )
                return 0;

            // sort the groups so we can do them from smallest to largest so we can
            // fill the smaller adjustments first.
            adjustments.Sort();

            int appliedAdjustments = 0;

            // Now determine the requisite adjustments based on the number of groups.
            int skippedItemCount = 0;
            foreach (ContextualTabGroupAdjustmentInfo tgai in adjustments)
            {
                object groupId = tgai.groupId;
                int adj = tgai.adjustment;

                // Each remaining group gets an equal share of what is left, capped at its own
                // shortfall; groups were sorted smallest first, so a small group's unused share
                // rolls over to the larger ones. Example: 90 pixels over three groups short by 10,
                // 40 and 100 gives 10, then 80/2 = 40, then 40/1 = 40.
                int eachAdjustment = adjustment / (adjustments.Count - skippedItemCount);
                eachAdjustment = Math.Min(eachAdjustment, adj);

                if (eachAdjustment > 0)
                {
                    List<ITabItem> list = groups[groupId];

                    int tabAdj = eachAdjustment / list.Count;
                    // The last tab in the group takes the remainder so the group grows by exactly
                    // eachAdjustment. Example: 10 over 3 tabs gives 3, 3 and 4.
                    int tabExtra = eachAdjustment - (tabAdj * (list.Count - 1));

                    for (int i = 0; i < list.Count; i++)
                    {
                        ITabItem tabItem = list[i];

                        // Get the metrics..
                        var metrics = GetTabItemMetrics(tabItem);

                        // adjust the metrics...
                        int amount = i != (list.Count - 1) ? tabAdj : tabExtra;

                        if (vertical)
                            metrics.DisplaySize.Height += amount;
                        else
                            metrics.DisplaySize.Width += amount;
                    }

                    adjustment -= eachAdjustment;

                    appliedAdjustments += eachAdjustment;

                    // Once the available space runs out, larger groups are left unchanged.
                    if (adjustment <= 0)
                        break;

                    // This counter only grows for groups that received space, so a group whose
                    // share came to zero still counts in the divisor for the next group.
                    skippedItemCount++;
                }
            }

            // The caller subtracts this from its remaining adjustment; it can be less than the
            // amount passed in when the groups' shortfalls are smaller.
            return appliedAdjustments;
        }

        /// <summary>
        /// Adjusts the tabs proportionally without a limit on the extension per tab.
        /// </summary>
        private int AdjustTabsProportionally(IList<ITabItem> tabs, int startIndex, int tabsToAdjust, bool vertical, int adjustment, bool expanding)
        {
            return AdjustTabsProportionally(tabs, startIndex, tabsToAdjust, vertical, adjustment, expanding, 0);
        }

        /// <summary>
        /// Try and adjust each tab evenly, first by priority tab, then by other tabs
        /// </summary>
        private int AdjustTabsProportionally(IList<ITabItem> tabs, int startIndex, int tabsToAdjust, bool vertical, int adjustment, bool expanding, int maxPerTabExtension)
        {
            int tabsCanExtend = 0;
            int priorityTabCount = 0;

            for (int i = startIndex; i < tabs.Count; i++)
            {
                ITabItem tab = tabs[i];

                if (!tab.Visible)
                    continue;

                if (!IsPriorityTab(tab))
                {
                    tabsCanExtend++;
                }
                else
                {
                    priorityTabCount++;
                }

                // Counting stops once tabsToAdjust visible tabs have been seen, so the two counts
                // cover the same window the adjustment passes work on.
                if (tabsCanExtend + priorityTabCount == tabsToAdjust)
                    break;
            }

            // When expanding, priority tabs are adjusted first and other tabs get what is left;
            // when shrinking, non-priority tabs are adjusted first so priority tabs keep their
            // preferred size as long as possible.
            int startingAdjustment = AdjustTabsProportionally(
                tabs,
                startIndex,
                (expanding) ? priorityTabCount : tabsCanExtend,
                vertical,
                adjustment,
                expanding,
                maxPerTabExtension,
                (expanding) ? DefaultableBoolean.True : DefaultableBoolean.False);
            adjustment -= startingAdjustment;

            // The second pass runs only if the first one could not use the whole adjustment.
            if (adjustment != 0)
            {
                startingAdjustment += AdjustTabsProportionally(
                    tabs,
                    startIndex,
                    (expanding) ? tabsCanExtend : priorityTabCount,
                    vertical,
                    adjustment,
                    expanding,
                    maxPerTabExtension,
                    (expanding) ? DefaultableBoolean.False : DefaultableBoolean.True);
            }

            return startingAdjustment;
        }
        #endregion

    }

}
