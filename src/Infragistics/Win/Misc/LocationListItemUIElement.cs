using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.Misc;
using Infragistics.Win.Misc.UltraWinNavigationBar;
using System.Collections.Generic;

namespace Infragistics.Win.Misc
{
    #region LocationListItemUIElement
    /// <summary>
    /// A UIElement that represents the substring of a location path beneath the active path 
    /// location when hovering over a dropdown list of backward or forward shortcut locations.
    /// </summary>
    public class LocationListItemUIElement : NavigationBarUIElementBase, IAccessibleEntity
    {
        #region Fields

        private const Int32 OUTER_BORDER_OPACITY = 144;
        private const Int32 INNER_BORDER_OPACITY = 32;

        private LocationListItemUIElement.LocationListItemUIElementAccessibleObject accessibleInstance;

        /// <summary>
        /// Decides whether we should force clicking with LMB only
        /// </summary>
        private MouseButtons lastButtonDown;

        private bool isNonVisibleSelectedLocation;

        private bool textIsFullyVisible = true;
        #endregion // Fields

        #region Constructor

        /// <summary>
        /// Constructs a new LocationListItemUIElement belonging to the given parent and 
        /// associated with the given location.
        /// </summary>
        /// <param name="parentElement">The UIElement to be the parent of the element being constructed.</param>
        /// <param name="location">The UltraNavigationBarLocation that this UIElement represents.</param>
        /// <param name="isNonVisibleSelectedLocation">If set to true, indicates that the selected location is not visible and therefore setting the active location should not cause the item to appear pressed.</param>
        public LocationListItemUIElement(UIElement parentElement, UltraNavigationBarLocation location, bool isNonVisibleSelectedLocation)
            : base(parentElement)
        {
            this.Initialize(location, isNonVisibleSelectedLocation);
        }
        #endregion // Constructor

        #region Properties
        #region Public
        /// <summary>
        /// Returns the UltraNavigationBar that ultimately owns this element.
        /// </summary>
        public override UltraNavigationBar NavigationBar
        {
            get
            {
                UltraLocationsDropDownListControl dropDownList = this.Control as UltraLocationsDropDownListControl;
                return null != dropDownList ? dropDownList.NavigationBar : null;
            }
        }

        /// <summary>
        /// Returns the UltraNavigationBarLocation this element represents.
        /// </summary>
        public UltraNavigationBarLocation Location
        {
            get
            {
                return this.PrimaryContext as UltraNavigationBarLocation;
            }
        }

        /// <summary>
        /// Indicates whether the element is currently being hot tracked (i.e. the mouse is over it).
        /// </summary>
        public bool IsHotTracking
        {
            get
            {
                return (LocationExpansionManager.hotTrackingItem == this);
            }
        }

        /// <summary>
        /// Returns an enumeration capturing which UI states apply for this element.
        /// </summary>
        public LocationUIState State
        {
            get
            {
                LocationUIState state = LocationUIState.Normal;
                UltraNavigationBarLocation location = this.Location;

                if (this.IsHotTracking)
                    state |= LocationUIState.ListItemHotTracked;

                    // Only the hot-tracked flag is gated by the if; the Selected and
                    // ListItemActive checks below run for every item, however they are indented.
                    if (!this.isNonVisibleSelectedLocation && null != location && location.IsSelected)
                        state |= LocationUIState.Selected;

                    // A location list item for the active path location should appear active, (if it is focused).
                    if (null != location && location.IsListItemActive)
                        state |= LocationUIState.ListItemActive;

                return state;
            }
        }
        #endregion // Public

        #region Internal
        internal override UltraNavigationBarApplicationStylingRole RoleId
        {
            get
            {
                return UltraNavigationBarApplicationStylingRole.NavigationBarLocationListItem;
            }
        }
        #endregion // Internal

        #region Protected
        // Implemented focus rect drawing.
        // 
        protected override bool DrawsFocusRect
        {
            get
            {
                UltraNavigationBar nb = this.NavigationBar;
                if ( null == nb || ! nb.DrawsFocusRectResolved )
                    return false;

                // Reads the state from the location rather than this element, so only the
                // location's own ListItemActive flag decides the focus rectangle; hot tracking
                // does not.
                LocationUIState state = this.Location.State;
                return LocationUIState.ListItemActive == ( state & LocationUIState.ListItemActive );
            }
        }
        #endregion // Protected
        #endregion // Properties

        #region Methods
        #region Public
        /// <summary>
        /// Re-initializes the UIElement with state relevant for the given location and element-kind and UI state.
        /// </summary>
        /// <param name="location">The location associated with the element being initialized.</param>
        /// <param name="isNonVisibleSelectedLocation">If set to true, indicated that the selected location should not appear active.</param>
        public void Initialize(UltraNavigationBarLocation location, bool isNonVisibleSelectedLocation)
        {
            this.PrimaryContext = location;
            this.textIsFullyVisible = true;
            this.isNonVisibleSelectedLocation = isNonVisibleSelectedLocation;
        }
        #endregion // Public

        #region Protected

        #region OnMouseEnter / OnMouseLeave

        /// <summary>
		/// Performs default processing when the mouse enters the portion of a control associated with this element tree.
		/// </summary>
        protected internal override void OnMouseEnter()
        {
            base.OnMouseEnter();

	        // Entering an item makes it the single hot-tracked item across all drop-downs; the
	        // previous item is passed so the active location is reset only when the location
	        // changes.
	        SetHighlightedLocation(this, LocationExpansionManager.hotTrackingItem);
            this.DirtyChildElements(true);
        }

        /// <summary>
        /// Performs default processing when the mouse leaves the portion of a control associated with this element tree.
        /// </summary>
        protected internal override void OnMouseLeave()
        {
            base.OnMouseLeave();

            UltraNavigationBar navigationBar = this.NavigationBar;
            if (navigationBar != null)
                navigationBar.HideToolTip();

			// If the dropdown that this UIElement belongs to no longer has the mouse then 
			// set the tracking list item to null. This will avoid hit-testing for all other dropdowns.
			// 
            UltraLocationsDropDownListControl dropDownList = this.Control as UltraLocationsDropDownListControl;
            // The control element is only looked up when the control is a locations drop-down
            // list, since the point conversion below needs that control.
            UltraLocationsDropDownListControlUIElement dropDownListUIElem = null != dropDownList ? this.ControlElement as UltraLocationsDropDownListControlUIElement : null;
            if ( null != dropDownListUIElem )
            {
                // The mouse position is mapped into the list's client coordinates so that the list
                // can hit-test its own items.
                Point mousePosInsideDropDownList = dropDownList.PointToClient( System.Windows.Forms.Control.MousePosition );

                LocationListItemUIElement listItemElem = dropDownListUIElem.LocationListItemElementFromPoint( mousePosInsideDropDownList );
                // If the mouse has moved onto another item of the same list, that item becomes hot
                // tracked; if it has left the list, the null result clears hot tracking.
                SetHighlightedLocation( listItemElem, LocationExpansionManager.hotTrackingItem );
            }


            this.DirtyChildElements(true);
        }

        #region SetHighlightedLocation

        private static void SetHighlightedLocation(LocationListItemUIElement elementBeingEntered, LocationListItemUIElement elementBeingLeft)
        {
            // Set first, so IsHotTracking and the state seen during SetActiveLocationHelper
            // already reflect the item being entered.
            LocationExpansionManager.hotTrackingItem = elementBeingEntered;

            // When the mouse leaves onto empty space, the element being entered is null, so the
            // bar is taken from the element being left; with both null nothing is done.
            UltraNavigationBar navBar = null != elementBeingEntered ? elementBeingEntered.NavigationBar : null != elementBeingLeft ? elementBeingLeft.NavigationBar : null;
            if (null != navBar)
            {
                UltraNavigationBarLocation oldProviderLoc = null != elementBeingLeft ? elementBeingLeft.GetContext(typeof(UltraNavigationBarLocation)) as UltraNavigationBarLocation : null;
                UltraNavigationBarLocation newProviderLoc = null != elementBeingEntered ? elementBeingEntered.GetContext(typeof(UltraNavigationBarLocation)) as UltraNavigationBarLocation : null;

                // Locations paths are represented across multiple list item elements.  
                // Therefore this method will be called for each item element.
                // To avoid redundant work, only take action when the location changes.
                if (newProviderLoc != oldProviderLoc)
                {
                    navBar.SetActiveLocationHelper(newProviderLoc, true/*bringIntoView*/, true/*selectParent*/, LocationElementKind.ListItem, false/*triggerClick*/);
                }
            }
        }
        #endregion // SetHighlightedLocation

        #endregion // OnMouseEnter / OnMouseLeave

        #region InitAppearance

        /// <summary>
        /// Initial appearance resolution functionality specific to the derived element type.
        /// </summary>
        /// <param name="appearance"></param>
        /// <param name="requestedProps"></param>
		/// <seealso cref="UIElement.InitAppearance(ref AppearanceData, ref AppearancePropFlags)"/>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.NavigationBar.AppearanceManager.ResolveLocationAppearance(this.Location, LocationElementKind.ListItem, ref appearance, ref requestedProps, this.State);
        }
        #endregion // InitAppearance

        #region PositionChildElements

        /// <summary>
        /// Add and position any child-elements of this element.
        /// </summary>
        protected override void PositionChildElements()
        {
            UIElementsCollection childElements = this.ChildElements;

            // Clearing the collection field makes the children be rebuilt while the old ones, held
            // in childElements, can still be reused through ExtractExistingElement.
            this.childElementsCollection = null;

            UltraNavigationBar navigationBar = this.NavigationBar;
            NavigationBarMetrics metrics = navigationBar.Metrics;
            UltraNavigationBarLocation location = this.Location;
            Rectangle rectInsideBorders = this.RectInsideBorders;
            Size imageSize = navigationBar.ImageSizeResolved;
            Margins textPadding = NavigationBarMetrics.LocationListItemTextPadding;
            Margins imagePadding = NavigationBarMetrics.LocationListItemImagePadding;

			const int distBetweenImageAndText = 2;

            string displayText = location.DisplayTextResolved;

            // Resolve appearance properties.
            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags requestedProps = AppearancePropFlags.TextVAlign |
                                                 AppearancePropFlags.ImageVAlign |
                                                 AppearancePropFlags.Image;

            this.InitAppearance(ref appearance, ref requestedProps);

            Image image = appearance.GetImage(null);
            Rectangle rect = rectInsideBorders;

            #region Image

            Rectangle rectImageUIElem = rect;
            // The image slot is always reserved, even without an image, so text in every list item
            // starts at the same X. For example, a 16-pixel image with 2+2 padding gives a
            // 20-pixel slot.
            rectImageUIElem.Width = imageSize.Width + imagePadding.Width;
            if (image != null)
            {    // Create Image
                NavigationBarImageUIElement imageElement = ExtractExistingElement(childElements, typeof(NavigationBarImageUIElement), true) as NavigationBarImageUIElement;
                if (imageElement == null)
                    imageElement = new NavigationBarImageUIElement(this, image, imageSize);
                else
                    imageElement.Initialize(image, imageSize);

                // Position the image element within the UIElement that allocates its sphere of interest.
                Rectangle imageRect = rectImageUIElem;
                imageRect.X += imagePadding.Left;
                imageRect.Width = imageSize.Width;

                NavigationBarUtilities.Draw.AdjustRect(ref imageRect, rectImageUIElem, HAlign.Default, appearance.ImageVAlign);
                imageElement.Rect = imageRect;

                this.ChildElements.Add(imageElement);
            }


            #endregion // Image

            #region Text

            // The text starts past the image slot plus a 2-pixel gap; with a 20-pixel slot, the
            // text rect begins 22 pixels in from the inner border.
            rect.X += rectImageUIElem.Width + distBetweenImageAndText;
            rect.Width -= rectImageUIElem.Width + distBetweenImageAndText;

            Rectangle rectTextUIElem = rect;

            if (displayText != null)
            {
                TextUIElement textElement = ExtractExistingElement(childElements, typeof(TextUIElement), true) as TextUIElement;
                if (textElement == null)
                    textElement = new TextUIElement(this, displayText);
                else
                    textElement.Text = displayText;

                Rectangle textRect = rectTextUIElem;
                textRect.Height = metrics.LocationListItemTextHeight;

                // For anti-aliasing, the text height needs to exceed its metrically-resolved height.
                // This is somewhat tedious given that the parent element metrics in not currently
                // available in a specialized element-method.
                textRect.Height += NavigationBarMetrics.LocationListItemTextPadding.Height;

                // But this expansion exceeds the height of the parent rect.
                // To fix this, take the smaller of the two heights to insure correct positioning.
                textRect.Height = Math.Min(textRect.Height, rectInsideBorders.Height);

				textRect.X += textPadding.Left;
				textRect.Width -= textPadding.Width;

				// The GetSize method is a bit expensive so we can cache it.
				//
				int listItemSize;
				// The cached item width comes from the location, so the full text measurement is
				// not repeated on every layout.
				location.GetListItemSize( out listItemSize );

				// This is compared with the text slot before the padding is subtracted. When it is
				// false, the tooltip shows the full display text instead of the location's own
				// tooltip.
				this.textIsFullyVisible = listItemSize <= rectTextUIElem.Width;

                NavigationBarUtilities.Draw.AdjustRect(ref textRect, rectTextUIElem, HAlign.Default, appearance.TextVAlign);
                textElement.Rect = textRect;

                this.ChildElements.Add(textElement);
            }

			#endregion // Text

		}
		#endregion // PositionChildElements

		#region PerformAction
		/// <summary>
        /// Implemented to allow control behavior, such as navigation bars to respond to element-clicks.
        /// </summary>
        protected internal override void OnClick()
		{
            base.OnClick();

            // The button recorded at mouse-down is passed along, so that only left clicks
            // navigate.
            this.OnClickHelper(this.lastButtonDown);
		}

        internal void OnClickHelper( MouseButtons lastButtonDown )
        {
            if (lastButtonDown == MouseButtons.Left)
            {
                UltraNavigationBar navigationBar = this.NavigationBar;
                if (navigationBar != null)
                    navigationBar.OnLocationElementClick(this.Location, LocationElementKind.ListItem, this);
            }
        }
		#endregion // PerformAction

        #region Focus and Activation

        /// <summary>
        /// Implemented to allow control behavior, such as navigation bars to respond to mouse-up on the element.
        /// </summary>
        /// <remarks>
        /// 	<para class="note"><b>Note: </b>It is essential that the behavior within this method complete well before
        /// processing events with executing user code, since this method can get called within layout-dependent 
        /// contexts, including Paint events. Hence this method's implementation should not call control.Invalidate
        /// directly or indirectly for example by setting an appearance property. Any such operations should be deferred
        /// until after all event handling is complete (for instance using Control.BeginInvoke).</para>
        /// </remarks>
        /// <param name="e"></param>
        /// <param name="adjustableArea"></param>
        /// <param name="captureMouseForElement"></param>
        /// <returns></returns>
        protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // Remembered so that OnClick, which gets no button information, can ignore
            // right-button and middle-button clicks.
            lastButtonDown = e.Button;
            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }
        #endregion // Focus and Activation

        #region RectInsideBorders

        /// <summary>
        /// Returns the visible portion of the element within its given borders.
        /// </summary>
        public override Rectangle RectInsideBorders
        {
            get
            {
                Rectangle rectOutsideBorders = this.Rect;

                Margins listItemBorders = NavigationBarMetrics.LocationListItemBorders;

                // For example, borders of 1 on each side turn a 100x20 rect into (X+1, Y+1, 98,
                // 18).
                rectOutsideBorders.X += listItemBorders.Left;
                rectOutsideBorders.Width -= listItemBorders.Width;
                rectOutsideBorders.Y += listItemBorders.Top;
                rectOutsideBorders.Height -= listItemBorders.Height;

                return rectOutsideBorders;
            }
        }
        #endregion // RectInsideBorders

        #region DrawBorders

        /// <summary>
        /// Draws the borders of the given element based on its UIElementBorderStyle.
        /// </summary>
        /// <param name="drawParams">UIElement draw parameters.</param>
		/// <seealso cref="BorderStyle"/>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            // Retrieve the border colors.
            AppearanceData appearance = drawParams.AppearanceData;
            Graphics graphics = drawParams.Graphics;

            Color outerBorderColor = appearance.BorderColor;
            Color innerBorderColor = appearance.BorderColor2;

            // If both border colors are transparent, we don't have to draw anything.
            if (outerBorderColor == Color.Transparent && innerBorderColor == Color.Transparent)
                return;

            // NOTES on the following calculation of the borderRect:
            //   - rounded rects (with THIN borders) render a 1-pixel border around their entire shape
            //   - rect (with THIN borders) draw a 1-pixel border on their bottom-right face (but superimposed on bottom-left for right-to-left)
            //
            // Result of these differences: we want consistent behavior for these 2 shapes, so we
            //   - reduce the rect size to (width-1,height-1) to help make them consistent

            Rectangle border1 = this.Rect;
            // Shrinks the outer rect by one pixel so rounded and square border shapes cover the
            // same pixels; the inner rect is then a further pixel in on each side.
            border1.Width -= 1;
            border1.Height -= 1;

            Rectangle border2 = border1;
            border2.Inflate(-1, -1);

            // Create opacities for drawing gradient.
            int outerBorderOpacity = OUTER_BORDER_OPACITY;
            int innerBorderOpacity = INNER_BORDER_OPACITY;

            // The appearance alpha is replaced by fixed alphas: 144 for the outer border and 32
            // for the inner one.
            Color color1 = Color.FromArgb(outerBorderOpacity, outerBorderColor);
            Color color2 = Color.FromArgb(innerBorderOpacity, innerBorderColor);

            // Draw RoundedRect borders on the Navigation Bar.
            NavigationBarUtilities.Draw.DrawLocationListItemBorders(graphics, // Graphics
                                                     border1,  // Outer Rect
                                                     color1,      // Outer Color
                                                     true);       // Outside

            NavigationBarUtilities.Draw.DrawLocationListItemBorders(graphics, // Graphics
                                                     border2,  // Inner Rect
                                                     color2,      // Inner Color
                                                     false);      // Inside
        }

        /// <summary>
        /// Returns the border style of the given element.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                return UIElementBorderStyle.Solid;
            }
        }
        #endregion // DrawBorders

        #region DrawBackColor

        /// <summary>
        /// Implemented for custom background drawing.
        /// </summary>
        /// <param name="drawParams">UIElement draw parameters.</param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            AppearanceData appearance = drawParams.AppearanceData;
            Rectangle rect = this.RectInsideBorders;

            DrawUtility.DrawBackColor(this.NavigationBar,
                                      drawParams.Graphics,
                                      ref appearance,
                                      rect,
                                      drawParams.InvalidRect,
                                      this.Enabled);
        }

        internal string ToolTipText
        {
            get
            {
                // A truncated item shows its full text as the tooltip; a fully visible item shows
                // the location's own tooltip text.
                if (this.textIsFullyVisible)
                {
                    return this.Location.ToolTipText;
                }
                else
                {
                    return this.Location.DisplayTextResolved;
                }
            }
        }
        #endregion // DrawBackColor

        #region OnMouseHover

        /// <summary>
        /// Displays the tooltip of the location when the mouse hovers over the element.
        /// </summary>
        protected internal override void OnMouseHover()
        {
            base.OnMouseHover();

            UltraLocationsDropDownListControl dropDownList = this.Control as UltraLocationsDropDownListControl;
            if (dropDownList == null)
                return;

            TextUIElement textElement = this.GetDescendant(typeof(TextUIElement)) as TextUIElement;
            // The tooltip is anchored at the text's top-left so it lines up over the text; without
            // a text element, the item's own corner is used.
            Point toolTipPoint = null != textElement ? textElement.Rect.Location : this.Rect.Location;
            Point toolTipScreenPoint = dropDownList.PointToScreen(toolTipPoint);

            this.Location.DisplayToolTip(LocationElementKind.ListItem, this.textIsFullyVisible, toolTipScreenPoint);
        }

        /// <summary>
        /// Indicates that the element wants to be notified when the mouse hovers over it.
        /// </summary>
        protected override bool WantsMouseHoverNotification
        {
            get
            {
                return true;
            }
        }
        #endregion // OnMouseHover

        #region AccessibilityInstance

        /// <summary>
        /// Returns the accessible object representing this element.
        /// </summary>
        public override AccessibleObject AccessibilityInstance
        {
            get
            {
                // The accessible object is created once and kept, so the accessible name and
                // description given here are the values at first access.
                if (this.accessibleInstance == null)
                {
                    IAccessibleEntity accessibleEntity = this;

                    this.accessibleInstance = new LocationListItemUIElement.LocationListItemUIElementAccessibleObject(this,
                        accessibleEntity.AccessibleRole,
                        accessibleEntity.Name,
                        accessibleEntity.Description);
                }

                return this.accessibleInstance.AccessibleObject;
            }
        }
        #endregion // AccessibilityInstance

		#region LocationListItemUIElementAccessibleObject class
		internal class LocationListItemUIElementAccessibleObject : UIElementAccessibleObject
		{
			#region Member variables

			private LocationListItemUIElement listItemElement;

			#endregion Member variables

			#region Constructor

			public LocationListItemUIElementAccessibleObject(LocationListItemUIElement listItemElement,
				System.Windows.Forms.AccessibleRole role,
				string name,
				string description)
				: base(listItemElement, role, name, description)
			{
				if (listItemElement == null)
					throw new ArgumentNullException("listItemElement");

				this.listItemElement = listItemElement;
			}

			#endregion Constructor

			#region Overrides

			public override AccessibleObject GetChild(int index)
			{
				return null;
			}

			public override int GetChildCount()
			{
				return 0;
			}

			public override AccessibleObject GetFocused()
			{
				// An item is reported as focused or selected only when the navigation bar's
				// accessible focus is on this item.
				if ((this.State & AccessibleStates.Focused) != AccessibleStates.Focused)
					return null;

				return this.AccessibleObject;
			}

			public override AccessibleObject GetSelected()
			{
				return this.GetFocused();
			}

			public override AccessibleObject Parent
			{
				get
				{
					UltraNavigationBar navBar = this.listItemElement.NavigationBar;

					return navBar == null ? null : navBar.AccessibilityObject;
				}
			}

			public override void Select(AccessibleSelection flags)
			{
				UltraNavigationBar navBar = this.listItemElement.NavigationBar;

				if (null == navBar)
					return;

				if (flags == AccessibleSelection.TakeFocus || flags == AccessibleSelection.TakeSelection)
					navBar.NavigationBarAccessibilityObject.SetFocused(this.AccessibleObject);
			}

			public override AccessibleStates State
			{
				get
				{
					AccessibleStates state = AccessibleStates.None;

					UltraNavigationBar navBar = this.listItemElement.NavigationBar;

					if (null == navBar)
						return state;

					state |= AccessibleStates.Focusable;
					state |= AccessibleStates.Selectable;
					IAccessibleEntity accessibleEntity = this.listItemElement;

					if (!this.listItemElement.Enabled)
						state |= AccessibleStates.Unavailable;

					if (!accessibleEntity.Visible)
						state |= AccessibleStates.Invisible;

					if (accessibleEntity.Focused)
					{
						state |= AccessibleStates.Focused;
						state |= AccessibleStates.Selected;
					}

					if (accessibleEntity.Expanded)
						state |= AccessibleStates.Expanded;

					if (accessibleEntity.Collapsed)
						state |= AccessibleStates.Collapsed;

					if (accessibleEntity.Pressed)
						state |= AccessibleStates.Pressed;

					if (accessibleEntity.HotTracked)
						state |= AccessibleStates.HotTracked;

					Rectangle screenRect = this.listItemElement.Rect;
					Rectangle clipRect = this.listItemElement.ClipRect;

					// Only the sizes are compared: an item is treated as offscreen when clipping
					// cuts off part of its width or height, not when its position is outside.
					if (screenRect.Size.Width > clipRect.Size.Width ||
						screenRect.Size.Height > clipRect.Size.Height)
						state |= AccessibleStates.Offscreen;

					return state;
				}
			}

			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				UltraNavigationBar navBar = this.listItemElement.NavigationBar;
				UltraLocationsDropDownListControl ddListCtrl = navBar != null ? this.listItemElement.Control as UltraLocationsDropDownListControl : null;
				UltraLocationsDropDownListControlUIElement navigationBarList = ddListCtrl != null ? ddListCtrl.UIElement : null;

				if (null == navigationBarList)
					return null;

				ScrollBarUIElement scrollBarElement = null;
				scrollBarElement = navigationBarList.GetDescendant(typeof(ScrollBarUIElement)) as ScrollBarUIElement;

				switch (navdir)
				{
					case AccessibleNavigation.Previous:
					case AccessibleNavigation.Next:
					case AccessibleNavigation.Up:
					case AccessibleNavigation.Down:
						{
							bool isPrevious = navdir == AccessibleNavigation.Previous || navdir == AccessibleNavigation.Up;
							UltraNavigationBarLocation expandedLocation = navBar.ExpandedLocation;
							// Navigation walks the child locations of the expanded location in
							// drop-down order; if nothing is expanded, it falls through to the
							// base implementation.
							List<UltraNavigationBarLocation> visibleLocations = null != expandedLocation ? expandedLocation.Locations.VisibleMembers.VisibleMembersForDropDownList : null;
							UltraNavigationBarLocation location = null != visibleLocations ? this.listItemElement.Location : null;
							int index = null != location ? visibleLocations.IndexOf(location) : -1;
							if (index >= 0 && null != visibleLocations)
							{
								int locIndex = index;
								
								if (isPrevious)
								{
									// Moving up from the first item collapses the drop-down and
									// moves focus to the expanded location's drop-down button. The
									// item only wraps to the last item if no such button element
									// exists.
									if (index == 0)
									{
										if (expandedLocation != null)
										{
											LocationUIElement visibleLocationsUIElem = expandedLocation.UIElement;
											LocationDropDownButtonUIElement ddButtonElem = null != visibleLocationsUIElem ?
												visibleLocationsUIElem.GetDescendant(typeof(LocationDropDownButtonUIElement)) as LocationDropDownButtonUIElement : null;
											if (null != ddButtonElem)
											{
												navBar.ExpansionManager.Collapse();
												return ddButtonElem.AccessibilityInstance;
                            }

											locIndex = visibleLocations.Count - 1;
										}
									}
									else
										locIndex = index - 1;
								}
								else
								{
									// Moving down from the last item wraps around to the first
									// item.
									if (index == visibleLocations.Count - 1)
										locIndex = 0;
									else
										locIndex = !isPrevious ? index + 1 : index - 1;
                        }

								// A clamp for safety; after the branches above, the index is
								// already within range.
								locIndex = Math.Max(0, locIndex);
								locIndex = Math.Min(locIndex, visibleLocations.Count - 1);

								UltraNavigationBarLocation possiblyVisibleLocation = visibleLocations[locIndex];

								// Get the child ui element associated with the location first and if whose 
								// rect is not set, then scroll the location into view and query for it again.
								// 
								// ----------------------------------------------------------------------------
								LocationListItemUIElement liUIElem = navigationBarList.GetDescendant( typeof( LocationListItemUIElement ), possiblyVisibleLocation ) as LocationListItemUIElement;
								// Items that are scrolled out of view have no element yet, so the
								// list is scrolled to the location and the search is run once
								// more.
								if ( null == liUIElem )
								{
									ddListCtrl.BringIntoView( possiblyVisibleLocation );
									liUIElem = navigationBarList.GetDescendant( typeof( LocationListItemUIElement ), possiblyVisibleLocation ) as LocationListItemUIElement;
								}

								return null != liUIElem ? liUIElem.AccessibilityInstance : null;
								// ----------------------------------------------------------------------------
							}
						}
						break;
					case AccessibleNavigation.Left:
						// Left has no meaning inside the list and uses the default navigation;
						// Right moves to the list's scroll bar when there is one.
						break;
					case AccessibleNavigation.Right:
						if (null != scrollBarElement)
							return scrollBarElement.AccessibilityInstance;
						break;
				}

				// Fallback to the default implementation
				return base.Navigate(navdir);
			}

			public override string DefaultAction
			{
				get
				{
					IAccessibleEntity accessibleEntity = this.listItemElement;
					return accessibleEntity.DefaultAction;
				}
			}

			public override void DoDefaultAction()
			{
				IAccessibleEntity accessibleEntity = this.listItemElement;
				accessibleEntity.DoDefaultAction();
			}

			public override string Name
			{
				get
				{
					IAccessibleEntity accessibleEntity = this.listItemElement;
					return accessibleEntity == null ? base.Name : accessibleEntity.Name;
				}
				set
				{
					base.Name = value;
				}
			}

			public override string Description
			{
				get
				{
					IAccessibleEntity accessibleEntity = this.listItemElement;
					return accessibleEntity == null ? base.Description : accessibleEntity.Description;
				}
			}

			protected override Control GetMarshallingControl()
			{
				// Accessibility calls are marshalled through the navigation bar, not the drop-down
				// list control.
				return this.listItemElement.NavigationBar;
			}

			#endregion Overrides
		}
		#endregion LocationListItemUIElementAccessibleObject class

		#region IAccessibleEntity
		bool IAccessibleEntity.Collapsed
		{
			get
			{
				return false;
			}
		}

		bool IAccessibleEntity.Expanded
		{
			get
			{
				return false;
			}
		}

		bool IAccessibleEntity.Focused
		{
			get
			{
				UltraNavigationBar navBar = this.NavigationBar;

				if (null == navBar)
					return false;

				return navBar.NavigationBarAccessibilityObject.GetFocused() == this.AccessibilityInstance;
			}
		}

		bool IAccessibleEntity.HotTracked
		{
			get
			{
				return LocationExpansionManager.hotTrackingItem == this;
			}
		}

		bool IAccessibleEntity.Pressed
		{
			get
			{
				return false;
			}
		}

		bool IAccessibleEntity.Visible
		{
			get
			{
				return this.Location.VisibleResolved;
			}
		}

		AccessibleRole IAccessibleEntity.AccessibleRole
		{
			get
			{
				return AccessibleRole.ListItem;
			}
		}

		string IAccessibleEntity.DisplayName
		{
			get
			{
				return SR.GetString("LocationListItemUIElementAccessibleObject_DisplayName");
			}
		}

		string IAccessibleEntity.Name
		{
			get
			{
				return this.Location.DisplayTextResolved;
			}
		}

		string IAccessibleEntity.Description
		{
			get
			{
				return this.Location.GetFullPath(FullPathFormat.EditMode);
			}
		}

		string IAccessibleEntity.DefaultAction
		{
			get
			{
				return SR.GetString("NavigationBarButtonElementAccessibleObject_DefaultAction");
			}
		}

		void IAccessibleEntity.DoDefaultAction()
		{
			// Treated as a left click, so an accessibility default action always goes through
			// navigation.
			this.OnClickHelper( MouseButtons.Left );
		}
		#endregion IAccessibleEntity
		#endregion // AccessibilityObject

		#region IsAccessibleElement
		public override bool IsAccessibleElement
		{
			get { return true; }
		}
		#endregion // IsAccessibleElement

		#endregion // Methods
	}
    #endregion // LocationListItemUIElement
}
