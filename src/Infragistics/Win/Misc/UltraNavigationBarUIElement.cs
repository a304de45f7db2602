/*
 * Lays out, draws and routes input for the main area of the navigation bar. PositionChildElements
 * rebuilds the child list on every layout, reusing old elements where it can, and places them left
 * to right in one row: an optional selected-location image, then either the edit-mode editor or
 * the visible locations followed by an edit-mode click area, then the previous-locations drop-down
 * button and the visible action buttons. DrawBorders paints nested border rectangles, and
 * RectInsideBorders shrinks Rect by the control border margins so that children sit inside them.
 * Mouse enter and leave toggle a hot-tracking flag and repaint, mouse down focuses the bar, and
 * key actions are forwarded to the owning UltraNavigationBar. LocationElements and
 * AccessibleElements read the current children, so they reflect the last layout.
 */
namespace Infragistics.Win.Misc
{
    #region Infragistics Source Cleaner Generated Code (Region)

    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Infragistics.Shared;
    using Infragistics.Win;
    using Infragistics.Win.Layout;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.Misc;
    using Infragistics.Win.Misc.UltraWinNavigationBar;
    using System.Runtime.Serialization.Formatters.Soap;
    using Infragistics.Shared.Serialization;

    #endregion // Using Directives

    #endregion // Infragistics Source Cleaner Generated Code

    /// <summary>
    /// Provides the primary area for the <see cref="UltraNavigationBar"/>.
    /// </summary>	
    public class UltraNavigationBarUIElement : ControlUIElementBase
    {
        #region Private Constants

        // Values used for drawing the control's borders.
        private const int OUTER_BORDER_OPACITY = 96;
        /// <summary>
        /// Alpha values from 0 to 255 for the border colors. The light and dark middle values
        /// supply the middle border's shadow alpha and its main alpha.
        /// </summary>
        private const int MIDDLE_BORDER_OPACITY_LIGHT = 40;
        private const int MIDDLE_BORDER_OPACITY_DARK = 144;
        /// <summary>
        /// Alpha for the two inner vertical lines, which makes them nearly opaque.
        /// </summary>
        private const int INNER_BORDER_OPACITY = 240;

        #endregion // Private Constants

        #region Private Vars

        /// <summary>
        /// Owning control, which supplies metrics, appearance, locations, buttons, key mappings and
        /// key handling to this element.
        /// </summary>
        private UltraNavigationBar navigationBar;
  		/// <summary>
  		/// Set by OnMouseEnter and cleared by OnMouseLeave; read through IsHotTracking.
  		/// </summary>
  		private bool isMouseOver;

        #endregion // Private Vars

        #region Constructor

        internal UltraNavigationBarUIElement(UltraNavigationBar navigationBar)
            : base(navigationBar, navigationBar)
        {
            this.navigationBar = navigationBar;
        }

        #endregion

        #region Base Class Overrides

        #region ClipChildren

        /// <summary>
        /// Returns true to indicate that we need to clip our the children.
        /// </summary>
        /// <remarks>
        /// This indicates that we don't want our children to go beyond our borders. This is 
        /// important because we are drawing the overflow indicator and want to prevent any
        /// locations from being shown past that indicator
        /// </remarks>
        protected override bool ClipChildren { get { return true; } }

        #endregion // ClipChildren

        #region UIRole

        /// <summary>
        /// Gets the <see cref="UIRole"/> associated with this element.
        /// </summary>
        public override UIRole UIRole
        {
            get
            {
				// Yields null when there is no navigation bar or its ComponentRole is not an
				// UltraNavigationBarRole, in which case no styling role applies.
				UltraNavigationBarRole role = this.navigationBar != null ? navigationBar.ComponentRole as UltraNavigationBarRole : null;

				if (role == null)
                    return null;

				return role.FromRoleId(UltraNavigationBarApplicationStylingRole.NavigationBarControlArea);
            }
        }

        #endregion // UIRole

        #endregion // Base Class Overrides

        #region Properties

        #region IsHotTracking

        internal bool IsHotTracking
        {
            get { return this.isMouseOver; }
        }

        #endregion // IsHotTracking

        #region LocationElements

        internal List<LocationUIElement> LocationElements
        {
            get
            {
                UIElementsCollection children = this.ChildElements;
                int count = children.Count;
                // The capacity is only a hint taken from the selected location count. The list
                // holds whatever LocationUIElement children the last layout created, in child
                // order.
                List<LocationUIElement> elements = new List<LocationUIElement>(this.navigationBar.SelectedLocations.Count);

                for (int i = 0; i < count; i++)
                {
                    LocationUIElement locationElement = children[i] as LocationUIElement;

                    if (locationElement != null)
                        elements.Add(locationElement);
                }

                return elements;
            }
        }

        #endregion // LocationElements 

        #region AccessibleElements

        internal List<UIElement> AccessibleElements
        {
            get
            {
                UIElementsCollection children = this.ChildElements;
                bool inEditMode = this.navigationBar.IsInEditMode;
                UltraNavigationBarLocation expandedLocation = this.navigationBar.ExpandedLocation;

                int ct = children.Count;
                // Capacity estimate. In edit mode there is one editor; otherwise each selected
                // location may add a text button and a drop-down button, so two per location. For
                // example, 3 selected locations, 2 action buttons and a visible previous-locations
                // button give 3*2+2+1 = 9.
                int capacity = inEditMode ? 1 : this.navigationBar.SelectedLocations.Count * 2;
                capacity += this.navigationBar.ActionButtons.Count;
                capacity += this.navigationBar.PreviousLocationsDropDownButtonVisible ? 1 : 0;

				int listCt, maxItem;
                if (expandedLocation != null)
                {
                    listCt = expandedLocation.Locations.VisibleCountForDropDownList;
					maxItem = expandedLocation.MaximumDropDownItemsResolved;
                    // An expanded location adds its shown list items, capped at the maximum, plus
                    // one more when there are more items than the maximum. For example, 12 items
                    // with a maximum of 8 add 8+1 = 9.
                    capacity += Math.Min(listCt, maxItem);
                    capacity += (listCt > maxItem) ? 1 : 0;
                }

                List<UIElement> accessibleElements = new List<UIElement>(capacity);

                for (int i = 0; i < ct; i++)
                {
                    LocationUIElement locationElement;

                    // In edit mode only the embedded editor child is taken here. Other children
                    // skip the location branch and fall through to the button checks below.
                    if (inEditMode && children[i] is EmbeddableUIElementBase)
                    {
                        accessibleElements.Add(children[i]);
                        continue;
                    }

                    if (inEditMode == false && (locationElement = children[i] as LocationUIElement) != null)
                    {
                        LocationTextButtonUIElement textButtonElement =
                            locationElement.GetDescendant(typeof(LocationTextButtonUIElement)) as LocationTextButtonUIElement;
                        LocationDropDownButtonUIElement dropDownButtonElement =
                            locationElement.GetDescendant(typeof(LocationDropDownButtonUIElement)) as LocationDropDownButtonUIElement;

                        if (textButtonElement != null)
                            accessibleElements.Add(textButtonElement);

                        if (dropDownButtonElement != null)
                            accessibleElements.Add(dropDownButtonElement);

                        // The expanded location's drop-down list elements are inserted right after
                        // that location's own buttons in the list.
                        if (null != expandedLocation && expandedLocation == locationElement.Location)
                        {
	                        Infragistics.Win.Misc.UltraWinNavigationBar.UltraLocationsDropDownListControl ddList;

	                        Infragistics.Win.Misc.UltraWinNavigationBar.UltraLocationsDropDownListControlUIElement ddListElement =
		                        null != (ddList = this.navigationBar.LocationsDropDownListControl)
		                        ? ddList.UIElement 
		                        : null;

                            List<UIElement> ddAccessibleElements;

							if (ddListElement is object)
							{
								if (null != (ddAccessibleElements = ddListElement.AccessibleElements))
                            accessibleElements.AddRange(ddAccessibleElements);
							}
						}
						// Location children never fall through to the drop-down and action button
						// checks.
						continue;
					}

                    PreviousLocationsDropDownButtonUIElement ddButtonElement = children[i] as PreviousLocationsDropDownButtonUIElement;

                    if (ddButtonElement != null)
                        accessibleElements.Add(ddButtonElement);

                    ActionButtonUIElement actionButtonElement = children[i] as ActionButtonUIElement;

                    if (actionButtonElement != null)
                        accessibleElements.Add(actionButtonElement);
                }

                return accessibleElements;
            }
        }

        #endregion // AccessibleElements

        #region BorderStyle

        // Overrode to ensure the border style stays consistent and doesn't become default
        // when the ResetBorderStyle is called on the element.
        //
        /// <summary>
        /// Gets the border style.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                return UIElementBorderStyle.Solid;
            }
        }

        #endregion // BorderStyle

        #region RectInsideBorders

        /// <summary>
        /// Returns the area within the borders. Child elements are positioned in this rect.
        /// </summary>
        public override Rectangle RectInsideBorders
        {
            get
            {
                // For example, Rect (0,0,300,24) with borders whose Left and Top are 2 and whose
                // Width and Height are 4 gives (2,2,296,20).
                Rectangle r = this.Rect;
                Margins borders = NavigationBarMetrics.ControlBorders;

                r.X += borders.Left;
                r.Width -= borders.Width;
                r.Y += borders.Top;
                r.Height -= borders.Height;

                return r;
            }
        }

        #endregion // RectInsideBorders

        #endregion // Properties

        #region Overrides

		#region DrawBorders

		/// <summary>
		/// Draws the borders of the element.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            AppearanceData appearance = drawParams.AppearanceData;
            Graphics graphics = drawParams.Graphics;
            

            // Draw the borders surrounding the control
            Rectangle ctrlRect = this.Rect;
            // DrawRectangle covers Width+1 by Height+1 pixels, so without this decrement the outer
            // line would fall one pixel outside the element.
            ctrlRect.Width--;
            ctrlRect.Height--;

            Rectangle middleBorder = ctrlRect;
            // Each nested border sits one pixel inside the previous one.
            middleBorder.Inflate(-1, -1);

            Rectangle innerBorder = middleBorder;
            innerBorder.Inflate(-1, -1);

            Color outerColor = appearance.BorderColor;
            Color innerColor = appearance.BorderColor2;

            int outerOpactity = OUTER_BORDER_OPACITY;
            int middleOpacityLight = MIDDLE_BORDER_OPACITY_LIGHT;
            int middleOpacityDark = MIDDLE_BORDER_OPACITY_DARK;
            int innerOpacity = INNER_BORDER_OPACITY;

            // The outer border is drawn by the helper, then the middle rectangle is stroked in the
            // same outer color and alpha.
            NavigationBarUtilities.Draw.DrawControlBorders(graphics, ctrlRect, outerColor, outerOpactity, Color.Empty, 2, true);

            // Pens are disposed in finally blocks so they are released even if drawing throws.
            Pen pen = new Pen(Color.FromArgb(outerOpactity, outerColor));
            try
            {
                graphics.DrawRectangle(pen, middleBorder);
            }
            finally
            {
                pen.Dispose();
            }

            Color shadowColor = Color.FromArgb(middleOpacityLight, innerColor);
            // Draws the middle border again through the helper in BorderColor2 at the dark alpha,
            // with a light-alpha BorderColor2 shadow.
            NavigationBarUtilities.Draw.DrawControlBorders(graphics, middleBorder, innerColor, middleOpacityDark, shadowColor, 2, false);

            // The inner border is only two vertical lines in the outer color; the pen variable is
            // reused after the first pen was disposed.
            pen = new Pen(Color.FromArgb(innerOpacity, outerColor));

            try
            {
                // The lines start one pixel below the top and stop one above the bottom, and the
                // second pair is shifted by the width to reach the right edge. For example,
                // innerBorder (2,2,95,19) draws at x=2 and x=97 from y=3 to y=20.
                Point p1 = new Point(innerBorder.Left, innerBorder.Top + 1);
                Point p2 = new Point(innerBorder.Left, innerBorder.Bottom - 1);

                graphics.DrawLine(pen, p1, p2);

                p1.Offset(innerBorder.Width, 0);
                p2.Offset(innerBorder.Width, 0);

                graphics.DrawLine(pen, p1, p2);
            }
            finally
            {
                pen.Dispose();
            }
        }

		#endregion // DrawBorders

		#region DrawBackColor

		/// <summary>
		/// Draws the back color of the element.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            AppearanceData appearance = drawParams.AppearanceData;
            Rectangle rect = this.RectInsideBorders;

            // Overlap the borders...
            rect.Inflate(1, 1);

            DrawUtility.DrawBackColor(this.navigationBar, drawParams.Graphics, ref appearance, rect, drawParams.InvalidRect, this.Enabled);
        }

        #endregion // DrawBackColor

		#region InitAppearance

		/// <summary>
		/// Resolves the appearance.
		/// </summary>
		/// <param name="appearance">The appearance data</param>
		/// <param name="requestedProps">The properties that should be resolved.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Appearance resolution is handed entirely to the bar's appearance manager.
            this.navigationBar.AppearanceManager.ResolveControlAppearance(ref appearance, ref requestedProps);
        }

		#endregion // InitAppearance

		#region PositionChildElements

		/// <summary>
		/// Positions the child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
            // The old children are captured in elements before the field is cleared, so
            // ExtractExistingElement can reuse them while the new collection is built in placement
            // order.
            UIElementsCollection elements = this.ChildElements;

            // Blank out the child collection so that the child elements are re-created in the
            // right z-order.
            this.childElementsCollection = null;

            NavigationBarMetrics metrics = this.navigationBar.Metrics;

            Rectangle rect = this.RectInsideBorders;
            // rectRow is the remaining free strip. Each placed element moves its X right and
            // reduces its Width by the element's width.
            Rectangle rectRow = rect;

            int dropDownButtonWidth = metrics.PreviousLocationsDropDownButtonWidth;
            int actionButtonWidth = metrics.ActionButtonAreaWidth;

            NavigationBarEditorOwner editorOwner = this.navigationBar.EditorOwner;

            bool inEditMode = editorOwner.IsInEditMode;

            UltraNavigationBarLocation selectedLocation = this.navigationBar.SelectedLocation;

            bool imageVisible = this.navigationBar.SelectedLocationImageVisibleResolved;

            // Add the image area location.
            //
            if (imageVisible)
            {
                SelectedLocationImageAreaUIElement imageArea =
                        ExtractExistingElement(elements, typeof(SelectedLocationImageAreaUIElement), true) as SelectedLocationImageAreaUIElement;

                if (imageArea == null)
                    imageArea = new SelectedLocationImageAreaUIElement(this);

                Size imageAreaSize = metrics.SelectedLocationImageAreaSize;
                // The image area is at least as tall as the content area.
                imageAreaSize.Height = Math.Max(imageAreaSize.Height, rect.Height);

                Rectangle imageAreaRect = rectRow;
                imageAreaRect.Size = imageAreaSize;
                imageArea.Rect = imageAreaRect;

                this.ChildElements.Add(imageArea);

                rectRow.X += imageAreaSize.Width;
                rectRow.Width -= imageAreaSize.Width;
            }

            if (inEditMode)
            {
                // The editor takes all remaining width after reserving the drop-down button and
                // action button widths. For example, a row 280 wide with 16 and 40 reserved gives
                // an editor 224 wide.
                int availWidth = rectRow.Width - (dropDownButtonWidth + actionButtonWidth);
                Size editorSize = new Size(availWidth, rect.Height);

                Rectangle editorRect = rectRow;
                editorRect.Size = editorSize;

                EditorWithCombo editor = editorOwner.EditorWithCombo;

                EmbeddableUIElementBase editorElement = editorOwner.GetEmbeddableElement(selectedLocation);

                editorElement.Rect = editorRect;
                this.ChildElements.Add(editorElement);

                rectRow.X += availWidth;
                rectRow.Width -= availWidth;
            }
            else
            {
                // Add the up to all locations.
                //
                int availWidthForLocations = metrics.GetWidthAvailableForSelectedLocations(rect.Width);
                int locationsWidth = 0;

                // Only the selected locations that fit availWidthForLocations are returned; those
                // that do not fit get no element in this layout.
                List<UltraNavigationBarLocation> locations =
                        metrics.GetVisibleSelectedLocations(availWidthForLocations, out locationsWidth);

                for (int i = 0; i < locations.Count; i++)
                {
                    UltraNavigationBarLocation location = locations[i];
                    // The width comes from the location's own Size, and the height is forced to
                    // the content height.
                    Size locationSize = location.Size;
                    locationSize.Height = rect.Height;

                    Rectangle locationRect = rectRow;
                    locationRect.Size = locationSize;

                    // Passing the location asks for an existing element tied to it. A reused
                    // element is re-initialized with the location anyway.
                    LocationUIElement locationElement =
                        ExtractExistingElement(elements, typeof(LocationUIElement), true, location) as LocationUIElement;

                    if (locationElement == null)
                        locationElement = new LocationUIElement(this, location);
                    else
                        locationElement.Initialize(location);

                    locationElement.Rect = locationRect;

                    this.ChildElements.Add(locationElement);

                    rectRow.X += locationSize.Width;
                    rectRow.Width -= locationSize.Width;
                }

                // The click area takes whatever width is left after the locations, minus the
                // reserved button widths. For example, 200 left with 16 and 40 reserved gives 144.
                NavigationBarEditModeClickAreaUIElement editAreaElement =
                    ExtractExistingElement(elements, typeof(NavigationBarEditModeClickAreaUIElement), true) as NavigationBarEditModeClickAreaUIElement;

                if (editAreaElement == null)
                    editAreaElement = new NavigationBarEditModeClickAreaUIElement(this);

                Rectangle editAreaRect = rectRow;
                editAreaRect.Width -= dropDownButtonWidth;
                editAreaRect.Width -= actionButtonWidth;

                editAreaElement.Rect = editAreaRect;
                this.ChildElements.Add(editAreaElement);

                rectRow.X += editAreaRect.Width;
                rectRow.Width -= editAreaRect.Width;
            }

            // Placed right after the editor or the click area, in the width that was reserved for
            // it.
            bool dropDownArrowVisible = this.navigationBar.PreviousLocationsDropDownButtonVisible;

            if (dropDownArrowVisible)
            {
                PreviousLocationsDropDownButtonUIElement dropDownButtonElement =
                        ExtractExistingElement(elements, typeof(PreviousLocationsDropDownButtonUIElement), true) as PreviousLocationsDropDownButtonUIElement;

                if (dropDownButtonElement == null)
                    dropDownButtonElement = new PreviousLocationsDropDownButtonUIElement(this);

                Size ddButtonSize = new Size(dropDownButtonWidth, rect.Height);
                Rectangle ddButtonRect = rectRow;
                ddButtonRect.Size = ddButtonSize;

                dropDownButtonElement.Rect = ddButtonRect;

                this.ChildElements.Add(dropDownButtonElement);

                rectRow.X += ddButtonSize.Width;
                rectRow.Width -= ddButtonSize.Width;
            }

            NavigationBarActionButtonsCollection actionButtons = this.navigationBar.ActionButtons;
            bool buttonsVisible = actionButtons.VisibleCount > 0;

            if (buttonsVisible)
            {
                // Each button is as wide as the resolved image plus the image padding width and
                // the button border width, and as tall as the content area. For example, a
                // 16-pixel image with 4 of padding and 2 of borders gives 22.
                Size actionButtonSize = this.navigationBar.ImageSizeResolved;

                // While we're in here get the available area for the buttons so the images can be centered.
                Margins actionButtonImagePadding = NavigationBarMetrics.ActionButtonImagePadding;
                Size buttonBorders = NavigationBarMetrics.ButtonBorders;

                actionButtonSize.Width = actionButtonSize.Width + actionButtonImagePadding.Width;
                actionButtonSize.Width = actionButtonSize.Width + buttonBorders.Width;
                actionButtonSize.Height = rect.Height;

                NavigationBarActionButtonsCollection.VisibleActionButtonsCollection visibleActionButtons = actionButtons.VisibleMembers;

                for (int i = 0; i < visibleActionButtons.Count; i++)
                {
                    UltraNavigationBarActionButton button = visibleActionButtons[i];
                    // Any leftover action button element is reused and re-initialized for the
                    // current button; otherwise a new one is created.
                    ActionButtonUIElement buttonElement = ExtractExistingElement(elements, typeof(ActionButtonUIElement), true) as ActionButtonUIElement;

                    if (buttonElement == null)
                        buttonElement = new ActionButtonUIElement(this, button);
                    else
                        buttonElement.Initialize(button);

                    Rectangle buttonRect = rectRow;
                    buttonRect.Size = actionButtonSize;
                    buttonElement.Rect = buttonRect;

                    this.ChildElements.Add(buttonElement);

                    rectRow.X += actionButtonSize.Width;
                    rectRow.Width -= actionButtonSize.Width;
                }
            }
        }

		#endregion // PositionChildElements

		#region OnPreMouseDown

		/// <summary>
		/// Called when a mouse down occurs over the control. The mouseDown message will not actually get passed 
		/// to the control.
		/// </summary>
		protected override bool OnPreMouseDown(ref MouseMessageInfo msgInfo)
		{
			// the NavigationBar should get the focus as soon as the mouse goes down anywhere on the bar.
			UltraNavigationBar navBar = this.navigationBar;
			// Focus is taken only when the bar is enabled and focus is not already inside it.
			if (navBar.Enabled && !navBar.ContainsFocus)
			{
				try
				{
					// Types that share this library's public key are focused through
					// Utilities.FocusControl, others through Focus. Any exception raised while
					// focusing is swallowed, so the mouse down still finishes.
					if (DisposableObject.HasSamePublicKey(navBar.GetType()))
					{
						Utilities.FocusControl(navBar);
					}
					else
					{
						navBar.Focus();
					}
				}
				catch
				{
				}
			}		

			return false;
		}

		#endregion // OnPreMouseDown

        #region PerformKeyAction

        /// <summary>
        /// Key handling is delegated to the bar. The mappings and current state also come from the
        /// bar, and the state is widened to long for the base class.
        /// </summary>
        protected override bool PerformKeyAction(Enum actionCode, bool shiftKeyDown, bool ctlKeyDown)
        {
            return this.navigationBar.PerformKeyAction(actionCode, shiftKeyDown, ctlKeyDown);
        }

        protected override KeyActionMappingsBase KeyActionMappings { get { return this.navigationBar.KeyActionMappings; } }

        protected override long CurrentState { get { return (long)this.navigationBar.CurrentState; } }

        #endregion // PerformKeyAction

		#region OnMouseEnter

		/// <summary>
		/// Called when the mouse enters the associated element.
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			// The flag is set before the base call and the repaint, so drawing sees the
			// hot-tracked state.
			this.isMouseOver = true;

			base.OnMouseEnter();

			this.Invalidate(true);
		}
		#endregion // OnMouseEnter

		#region OnMouseLeave

		/// <summary>
		/// Called when the mouse leaves the associated element.
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			// Cleared before the repaint, so the element draws without hot tracking.
			this.isMouseOver = false;

			base.OnMouseLeave();

			this.Invalidate(true);
		}
		#endregion // OnMouseLeave

		#endregion // Overrides

        #region Methods

        /// <summary>
        /// Walks up from the deepest element at the point through its parents and returns the first
        /// LocationButtonUIElementBase, or null if there is none. For example, a point over content
        /// inside a location button still yields that button.
        /// </summary>
        internal LocationButtonUIElementBase LocationButtonElementFromPoint(Point point)
        {
            UIElement uiElem = this.ElementFromPoint(point);
            LocationButtonUIElementBase button = null;

            while (uiElem != null)
            {
                button = uiElem as LocationButtonUIElementBase;

                if (button != null)
                    break;

                uiElem = uiElem.Parent;
            }

            return button;
        }

        #endregion // Methods
    }
}
