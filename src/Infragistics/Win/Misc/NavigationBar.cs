/*
 * Defines the UI elements for the buttons on a navigation bar. The shared base makes every button
 * borderless and accessible, records the last mouse button pressed, shows a tooltip on hover and
 * hides it on leave. The location-button base derives its visual state from its parent
 * LocationUIElement and that element's location. It resolves appearance and border colors from
 * that state and reports accessible state, name and actions through IAccessibleEntity. The
 * drop-down button places a centered image child and acts on a left mouse press rather than on a
 * click. Layout always runs through the parameterless PositionChildElements, which detaches the
 * old children and hands them to the virtual overload for reuse. Accessible navigation walks the
 * bar element's flat AccessibleElements list, and an expanded drop-down also steps into the
 * drop-down list's elements.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Misc;
using Infragistics.Win.Misc.UltraWinNavigationBar;
using Infragistics.Win.UltraWinToolTip;
using System.Drawing;
using System.Drawing.Imaging;
using Infragistics.Shared;

namespace Infragistics.Win.Misc
{
    #region NavigationBarButtonUIElementBase

    /// <summary>
    /// Base class for all NavigationBar buttons.
    /// </summary>
    public abstract class NavigationBarButtonUIElementBase : ButtonUIElementBase
    {
        #region Private/Internal Variables

        /// <summary>
        /// Cached accessibility wrapper, created on the first read of AccessibilityInstance and
        /// reused afterwards. Role and description are captured once at creation, while the
        /// wrapper's Name and Description getters read live values from the element whenever it
        /// implements IAccessibleEntity.
        /// </summary>
        private NavigationBarButtonUIElementAccessibleObject accessibleInstance;

        /// <summary>
        /// Mouse button of the most recent OnMouseDown that reached this base implementation. It
        /// keeps that value until the next such press and is MouseButtons.None before the first
        /// one.
        /// </summary>
        private MouseButtons lastButtonDown;

        #endregion //Private/Internal Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationBarButtonUIElementBase"/> class.
        /// </summary>
        /// <param name="parentElement"><see cref="UIElement"/> that is to be the parent of this element.</param>
        public NavigationBarButtonUIElementBase(UIElement parentElement)
            : base(parentElement) { }

        #endregion //Constructor

        #region Properties

        #region Public Properties

        #region AccessibilityInstance

        /// <summary>
        /// Returns the <see cref="AccessibleObject"/> instance for this button UI element.
        /// </summary>
        public override AccessibleObject AccessibilityInstance
        {
            get
            {
                // The wrapper is built only once; later reads skip this block and return the same
                // object, so equality checks against AccessibilityInstance stay stable.
                if (this.accessibleInstance == null)
                {
                    // The object's Role, Name, Description.
                    IAccessibleEntity entity = this as IAccessibleEntity;

                    AccessibleRole role = entity != null
                            ? entity.AccessibleRole
                            : 0;

                    string displayName = entity != null
                        ? entity.DisplayName
                        : string.Empty;

                    string description = entity != null
                        ? entity.Description
                        : string.Empty;

                    string name = entity != null
                        ? entity.Name
                        : string.Empty;

                    // The wrapper receives this element together with the role, name and
                    // description gathered above.
                    this.accessibleInstance = new NavigationBarButtonUIElementAccessibleObject(this, role, name, description);
                }

                // GetFocused and IAccessibleEntity.Focused compare against this returned value, so
                // it must be the same instance on every call, which the cache guarantees.
                return this.accessibleInstance.AccessibleObject;
            }
        }

        #endregion //AccessibilityInstance

        #region ButtonStyle

        /// <summary>
        /// Indicates that button elements in the navigation bar are always borderless.
        /// </summary>
        public override UIElementButtonStyle ButtonStyle
        {
            // Overrides the base style so that no button in the bar draws the standard button
            // frame; location buttons draw their own borders in DrawBorders.
            get { return UIElementButtonStyle.Borderless; }
        }

        #endregion //ButtonStyle

        #region IsAccessibleElement

        /// <summary>
        /// Returns true.
        /// </summary>
        public override bool IsAccessibleElement
        {
            get { return true; }
        }

        #endregion //IsAccessibleElement

        #region NavigationBar

        /// <summary>
        /// Returns this <see cref="UltraNavigationBar"/>.
        /// </summary>
        public UltraNavigationBar NavigationBar
        {
            // Null when the owning control is not an UltraNavigationBar, and every member that
            // uses this property checks for that before going on.
            get { return this.Control as UltraNavigationBar; }
        }

        #endregion //NavigationBar

        #region ScreenRect

        /// <summary>
        /// Returns the screen coordinates of <see cref="UIElement.Rect"/>.
        /// </summary>
        public Rectangle ScreenRect
        {
            // Converts Rect from the bar's client coordinates to screen coordinates. It returns
            // Rectangle.Empty when the element has no navigation bar.
            get
            {
                UltraNavigationBar navBar = this.NavigationBar;
                return navBar != null
                    ? navBar.RectangleToScreen(this.Rect)
                    : Rectangle.Empty;
            }
        }

        #endregion //ScreenRect

        #region UIRole

        /// <summary>
        /// Overridden. Returns the <see cref="UIRole"/> that corresponds to this element.
        /// </summary>
        public override UIRole UIRole
        {
            get
            {
                UltraNavigationBar navBar = this.NavigationBar;
                // The UIRole is looked up by the RoleId that each concrete button supplies. The
                // result is null when there is no bar or its ComponentRole is not an
                // UltraNavigationBarRole.
                UltraNavigationBarRole role = navBar != null ? navBar.ComponentRole as UltraNavigationBarRole : null;
                return role != null ? role.FromRoleId(this.RoleId) : null;
            }
        }

        #endregion //UIRole

        #endregion //Public Properties

        #region Private/Internal Properties

        #region ShouldDisplayToolTip

        /// <summary>
        /// Returns true if a ToolTip should be displayed for this element.
        /// </summary>
        internal bool ShouldDisplayToolTip
        {
            get
            {
                UltraNavigationBar navBar = this.NavigationBar;
                // Tooltips are suppressed while any location is expanded, that is while
                // ExpandedLocation is non-null, and also when there is no bar at all.
                return navBar != null ? navBar.ExpandedLocation == null : false;
            }
        }

        #endregion //ShouldDisplayToolTip

        #region WantsMouseHoverNotification

        /// <summary>
        /// Returns true.
        /// </summary>
        protected override bool WantsMouseHoverNotification
        {
            // Returning true is what makes OnMouseHover fire, and OnMouseHover is the only place a
            // tooltip is shown from.
            get { return true; }
        }

        #endregion //WantsMouseHoverNotification

        #region LastMouseButtonDown

        internal MouseButtons LastMouseButtonDown
        {
            get { return this.lastButtonDown; }
        }

        #endregion //LastMouseButtonDown

        #region RoleId
        /// <summary>
        /// Each concrete button maps itself to an application-styling role; UIRole depends on this
        /// value to find the role used for styling.
        /// </summary>
        internal abstract UltraNavigationBarApplicationStylingRole RoleId { get; }
        #endregion //RoleId

        #endregion //Private/Internal Properties

        #endregion //Properties

        #region Methods

        #region Public Methods

        #region OnClick

        /// <summary>
        /// Overridden. Raises the <see cref="Click"/> event.
        /// </summary>
        protected internal override void OnClick()
        {
            // Base click processing runs first, and only then is the Click event raised.
            base.OnClick();

            if (null != this.Click && null != this.NavigationBar)
            {
                // The sender is the navigation bar rather than the element, and the clicked
                // element travels in the event args. Nothing is raised without a bar.
                this.Click(this.NavigationBar, new UIElementEventArgs(this));
            }
        }

        #endregion //OnClick
        
        #region OnMouseDown

        /// <summary>
        /// Allows an element to process the mouse down notification specially.
        /// </summary>
        /// <param name="e">MouseEventArgs object describing the mouse button and its location</param>
        /// <param name="adjustableArea">True if the mouse position is within an adjustable area for the element</param>
        /// <param name="captureMouseForElement">Default null. If this parameter is set to a UIElement, that element will get mouse capture.</param>
        /// <returns>True to not allow event to be processed normally by the elements. False to allow it to be processed normally.</returns>
        protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // The button is stored before the base call, so any code running during base
            // processing that reads LastMouseButtonDown already sees this press.
            this.lastButtonDown = e.Button;
            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }

        #endregion //OnMouseDown

        #endregion //Public Methods

        #region Private/Internal Methods

        #region ToolTip-related Methods

        /// <summary>
        /// Does nothing by default. OnMouseHover calls it only when ShouldDisplayToolTip is true,
        /// and location buttons override it.
        /// </summary>
        internal virtual void DisplayToolTip()
        {
        }

        #endregion //ToolTip-related Methods

        #region OnMouseHover

        /// <summary>
        /// Overridden. Allows an element to know that the mouse is hovering over it.
        /// </summary>
        protected internal override void OnMouseHover()
        {
            // The tooltip is shown before base hover handling runs.
            if (this.ShouldDisplayToolTip)
                this.DisplayToolTip();

            base.OnMouseHover();
        }

        #endregion //OnMouseHover

        #region OnMouseLeave

        /// <summary>
        /// Overridden. Allows an element to process the mouse leave notification specially.
        /// </summary>
        protected internal override void OnMouseLeave()
        {
            // Any tooltip shown by the bar is hidden once the mouse leaves, which pairs with the
            // display done in OnMouseHover.
            base.OnMouseLeave();

            UltraNavigationBar navBar = this.NavigationBar;
            if (navBar != null)
                navBar.HideToolTip();
        }

        #endregion //OnMouseLeave

        #region PositionChildElements

        /// <summary>
        /// Called when the element tree is generated and should be positioned.
        /// </summary>
        /// <param name="oldElements">Child elements for reuse.</param>
        /// <param name="rectInsideBorders"><see cref="Rect"/> inside of borders.</param>
        internal virtual void PositionChildElements(
            UIElementsCollection oldElements,           
            Rectangle rectInsideBorders)
        {
        }

        /// <summary>
        /// Called when the element tree is generated and should be positioned.
        /// </summary>
        protected override void PositionChildElements()
        {
            // The current children are kept so the overload can reuse matching elements from them.
            // Clearing the backing field makes the overload's additions go into a fresh collection
            // rather than the one holding the old elements.
            UIElementsCollection oldElements = this.ChildElements;    
            this.childElementsCollection = null;

            // The overload gets RectInsideBorders, which for location buttons shrinks by
            // state-dependent border widths. Layout therefore changes when the pressed state
            // changes.
            this.PositionChildElements(oldElements, this.RectInsideBorders);
        }
        #endregion //PositionChildElements

        #endregion //Private/Internal Methods

        #endregion //Methods

        #region Events

        /// <summary>
        /// Event which is fired when the button is clicked.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public event UIElementEventHandler Click;

        #endregion //Events

        #region NavigationBarButtonUIElementAccessibleObject Class

        /// <summary>
        /// Accessible object for a single bar button. By default it reports no children, treats
        /// selection as focus, and routes focus changes through the bar's accessibility object.
        /// </summary>
        internal class NavigationBarButtonUIElementAccessibleObject : UIElementAccessibleObject
        {
            #region Private Vars

            /// <summary>
            /// Protected so the drop-down wrapper can assign it; every override here reads the bar
            /// and the accessible entity through this field.
            /// </summary>
            protected NavigationBarButtonUIElementBase buttonElement;

            #endregion //Private Vars

            #region Constructor

            public NavigationBarButtonUIElementAccessibleObject(NavigationBarButtonUIElementBase buttonElement,
                AccessibleRole role, string name, string description)
                : base(buttonElement, role, name, description)
            {
                // A null element is rejected, which lets every member below dereference
                // buttonElement without checking.
                if (buttonElement == null)
                    throw new System.ArgumentNullException("buttonElement");

                this.buttonElement = buttonElement;
            }

            #endregion //Constructor

            #region Base Class Overrides

            #region GetChild

            public override AccessibleObject GetChild(int index)
            {
                // A plain button is a leaf in the accessibility tree; the drop-down wrapper
                // overrides this to expose list items.
                return null;
            }

            #endregion //GetChild

            #region GetChildCount

            public override int GetChildCount()
            {
                // Kept consistent with GetChild, which returns null for every index.
                return 0;
            }

            #endregion //GetChildCount

            #region GetFocused

            public override System.Windows.Forms.AccessibleObject GetFocused()
            {
                // The element counts as focused only when State has the Focused bit, which comes
                // from IAccessibleEntity.Focused comparing the bar's focused object with this
                // element.
                if ((this.State & AccessibleStates.Focused) != AccessibleStates.Focused)
                    return null;

                return this.AccessibleObject;
            }

            #endregion //GetFocused

            #region GetSelected

            public override AccessibleObject GetSelected()
            {
                // Selection and focus are the same thing for these buttons, so State sets Selected
                // together with Focused.
                return this.GetFocused();
            }

            #endregion //GetSelected

            #region Parent

            public override AccessibleObject Parent
            {
                get
                {
                    UltraNavigationBar navBar = this.buttonElement.NavigationBar;
                    // The accessible parent is the bar's accessibility object rather than the
                    // parent UI element, so screen readers see buttons directly under the control.
                    return navBar != null ? navBar.AccessibilityObject : null;
                }
            }

            #endregion //Parent

            #region Select

            public override void Select(AccessibleSelection flags)
            {
                UltraNavigationBar navBar = this.buttonElement.NavigationBar;
                if (navBar == null)
                    return;

                // Only the exact TakeFocus or TakeSelection flag moves focus. Any other value,
                // including a combination of flags, is ignored, and so is a call with no bar.
                if (flags == AccessibleSelection.TakeFocus || flags == AccessibleSelection.TakeSelection)
                    navBar.NavigationBarAccessibilityObject.SetFocused(this.AccessibleObject);
            }

            #endregion //Select

            #region State

            public override AccessibleStates State
            {
                get
                {
                    // A detached element, one with no bar, reports no state at all, not even
                    // Focusable.
                    AccessibleStates state = AccessibleStates.None;
                    UltraNavigationBar navBar = this.buttonElement.NavigationBar;
                    if (navBar == null)
                        return state;

                    state |= AccessibleStates.Focusable; // always focusable
                    state |= AccessibleStates.Selectable; // element is capable of having selection state

                    IAccessibleEntity entity = this.buttonElement as IAccessibleEntity;

                    // Each flag below is read from the element's IAccessibleEntity implementation,
                    // so the state changes as the location's state changes.
                    if (!this.buttonElement.Enabled) state |= AccessibleStates.Unavailable;
                    if (!entity.Visible) state |= AccessibleStates.Invisible;
                    if (entity.Focused)
                    {
                        state |= AccessibleStates.Focused;
                        state |= AccessibleStates.Selected;
                    }
                    if (entity.Expanded) state |= AccessibleStates.Expanded;
                    if (entity.Collapsed) state |= AccessibleStates.Collapsed;
                    if (entity.Pressed) state |= AccessibleStates.Pressed;
                    if (entity.HotTracked) state |= AccessibleStates.HotTracked;

                    // an element larger than its clip rect is reported as offscreen
                    Rectangle rect = this.buttonElement.Rect;
                    Rectangle clipRect = this.buttonElement.ClipRect;

                    // Only size is compared, not position. For example, a 90x22 rect with a 60x22
                    // clip rect is wider than the clip, so it is reported as Offscreen.
                    if ((rect.Size.Width > clipRect.Size.Width) || (rect.Size.Height > clipRect.Size.Height))
                    {
                        state |= AccessibleStates.Offscreen;
                    }
                    return state;
                }
            }

            #endregion //State

            #region Navigate

            /// <summary>
            /// Moves through the bar element's AccessibleElements list in list order. Null means
            /// there is nothing in that direction.
            /// </summary>
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                UltraNavigationBar navBar = this.buttonElement.NavigationBar;
                UltraNavigationBarUIElement navBarElement = navBar == null
                    ? null
                    : navBar.UIElement;

                if (navBarElement == null)
                    return null;

                List<UIElement> AccessibleChildElements = navBarElement.AccessibleElements;

                if (AccessibleChildElements == null || AccessibleChildElements.Count == 0)
                    return null;

                // An element missing from the list cannot navigate at all, whatever the direction.
                int index = AccessibleChildElements.IndexOf(this.buttonElement);
                if (index < 0)
                    return null;

                int count = AccessibleChildElements.Count;

                int newIndex = -1;

                switch (navdir)
                {
                    // Down moves to the next element only when this button's location is expanded;
                    // otherwise it returns null.
                    case AccessibleNavigation.Down:
                        LocationUIElement locationElement =
                            this.buttonElement.GetAncestor(typeof(LocationUIElement)) as LocationUIElement;

                        UltraNavigationBarLocation location = locationElement != null
                            ? locationElement.Location
                            : null;

                        if (location != null && location.IsExpanded)
                        {
                            newIndex = index < count - 1 ? index + 1 : -1;
                        }
                        break;
                    // With count 5 and index 2, Previous gives 1 and Next gives 3. At index 4,
                    // Next gives -1, which returns null.
                    case AccessibleNavigation.Left:
                    case AccessibleNavigation.Previous:
                        newIndex = index > 0 ? index - 1 : -1; // move up
                        break;
                    case AccessibleNavigation.Right:
                    case AccessibleNavigation.Next:
                        newIndex = index < count - 1 ? index + 1 : -1; // move down
                        break;
                    // FirstChild and LastChild jump to the ends of the whole list, whatever this
                    // element's position. Up and any unlisted direction leave newIndex at -1.
                    case AccessibleNavigation.FirstChild:
                        newIndex = 0; // move to top
                        break;
                    case AccessibleNavigation.LastChild:
                        newIndex = count - 1;  // move to bottom ... (last)
                        break;
                }

                // clamp new index into range
                if (newIndex >= 0)
                {
                    // Every case above already yields an index between 0 and count - 1, so the
                    // clamp only guards that range.
                    newIndex = System.Math.Min(newIndex, count - 1);
                    newIndex = System.Math.Max(newIndex, 0);
                }

                UIElement newElement = newIndex >= 0 ? AccessibleChildElements[newIndex] : null;

                if (newElement == null)
                    return null;

                // The neighbor supplies its own cached accessible object.
                return newElement.AccessibilityInstance;
            }

            #endregion //Navigate

            #endregion //Base Class Overrides

            #region IAccessibleInfo Members
            /// <summary>
            /// Both the default action text and the action itself come from the element's
            /// IAccessibleEntity implementation.
            /// </summary>
            public override string DefaultAction
            {
                get
                {
                    IAccessibleEntity entity = this.buttonElement as IAccessibleEntity;
                    return entity.DefaultAction;
                }
            }

            public override void DoDefaultAction()
            {
                IAccessibleEntity entity = this.buttonElement as IAccessibleEntity;
                entity.DoDefaultAction();
            }

            /// <summary>
            /// When the element implements IAccessibleEntity, the getter returns its live Name, so
            /// a value stored through the setter is returned only when the element does not.
            /// </summary>
            public override string Name
            {
                get
                {
                    IAccessibleEntity entity = this.buttonElement as IAccessibleEntity;
                    return entity != null
                        ? entity.Name
                        : base.Name;
                }

                set
                {
                    base.Name = value;
                }
            }

            /// <summary>
            /// Like Name, this reads the entity each time, so the description follows changes to
            /// the location's path.
            /// </summary>
            public override string Description
            {
                get
                {
                    IAccessibleEntity entity = this.buttonElement as IAccessibleEntity;
                    return entity != null
                        ? entity.Description
                        : base.Description;
                }
            }
            #endregion
        }

        #endregion //NavigationBarButtonUIElementAccessibleObject Class
    }
 	#endregion //NavigationBarButtonUIElementBase

    #region LocationButtonUIElementBase

    /// <summary>
    /// Base class for location button elements.
    /// </summary>
    public abstract class LocationButtonUIElementBase : NavigationBarButtonUIElementBase, IAccessibleEntity
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="LocationButtonUIElementBase"/> class.
        /// </summary>
        /// <param name="parentElement">The parent element.</param>
        internal LocationButtonUIElementBase(LocationUIElement parentElement)
            : base(parentElement) { }

        #endregion //Constructor

        #region Properties
        
        #region Internal/Private Properties

        #region ButtonKind

        /// <summary>
        /// Abstract property which allows us to differentiate between <see cref="LocationTextButtonUIElement"/>
        /// and <see cref="LocationDropDownButtonUIElement"/> instances.
        /// </summary>
        internal abstract LocationButtonKind ButtonKind { get; }

        #endregion //ButtonKind


        #region DrawsOuterRightBorder

        /// <summary>
        /// When false, RectInsideBorders trims one pixel less on the right and DrawBorders passes
        /// false to the border helper, so the button does not draw an outer right edge.
        /// </summary>
        internal virtual bool DrawsOuterRightBorder
        {
            get { return true; }
        }

        #endregion //DrawsOuterRightBorder

        #region State

        /// <summary>
        /// Returns a value from the <see cref="LocationUIState"/> enumeration indicating the current state
        /// of the element.
        /// </summary>
        public LocationUIState State
        {
            get
            {
                // The state is built from flags. It starts at Normal and ORs in the parent's and
                // the location's bits.
                LocationUIState state = LocationUIState.Normal;

                LocationUIElement parentElement = this.LocationElement;
                // Without a LocationUIElement parent there is nothing to read, so the button
                // always reports Normal.
                if (null == parentElement)
                    return LocationUIState.Normal;

                // Hot-tracking and pressed bits live on the parent LocationUIElement, so both
                // buttons of one location see the same values.
                state |= parentElement.HotTrackingState;
                state |= parentElement.PressedState;

                UltraNavigationBarLocation location = this.Location;
                if (null != location)
				{
                    // ButtonActive and Expanded come from the location object itself rather than
                    // from the UI element.
                    if (location.IsButtonActive)
                        state |= LocationUIState.ButtonActive;
                    if (location.IsExpanded)
                        state |= LocationUIState.Expanded;
				}

                return state;
            }
        }

        #endregion //State

        #endregion //Internal/Private Properties 
        			
        #region Public Properties

        #region ButtonStyle

        /// <summary>
        /// Returns a value from the <see cref="UIElementButtonStyle"/> enumeration indicating the
        /// button style.
        /// </summary>
        public override UIElementButtonStyle ButtonStyle
        {
            // Location buttons stay borderless at the button-style level; their visible borders
            // come from the DrawBorders override.
            get { return UIElementButtonStyle.Borderless; }
        }

        #endregion //ButtonStyle

        #region BorderStyle

        /// <summary>
        /// Returns a value from the <see cref="UIElementBorderStyle"/> enumeration indicating the
        /// border style.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            // The Solid style goes with the custom DrawBorders, which draws the border colors
            // according to pressed and hot-tracked state.
            get { return UIElementBorderStyle.Solid; }
        }

        #endregion //BorderStyle

        #region RectInsideBorders

        /// <summary>
        /// Returns the element's rectangle less the space taken by the button borders.
        /// </summary>
        public override Rectangle RectInsideBorders
        {
            get
            {
                // Pressed buttons use the pressed margins; every other state uses the hot-tracked
                // margins, so the inner rect can shift on press.
                LocationUIState state = this.State;
                bool pressed = (state & LocationUIState.Pressed) == LocationUIState.Pressed;
                Margins borders = pressed
                    ? NavigationBarMetrics.LocationButtonBordersPressed
                    : NavigationBarMetrics.LocationButtonBordersHotTracked;

                Rectangle rect = this.Rect;
                bool drawsOuterBorder = this.DrawsOuterRightBorder;
                int left = borders.Left;
                // For example, with margins of 2 on each side and no outer right border, left is 2
                // and right is 1. A rect at (10, 0) sized 100 by 24 then becomes X 12, width 97, Y
                // 2, and the height shrinks by borders.Height.
                int right = drawsOuterBorder ? borders.Right : borders.Right - 1;

                rect.X += left;
                rect.Width -= (left + right);
                rect.Y += borders.Top;
                rect.Height -= borders.Height;
                return rect;
            }
        }

        #endregion //RectInsideBorders

        #region IsTextFullyVisible

        /// <summary>
        /// Returns true if the location's <see cref="UltraNavigationBarLocation.DisplayTextResolved"/>
        /// is fully displayed on the element (regardless of whitespace); otherwise false.
        /// </summary>
        internal virtual bool IsTextFullyVisible
        {
            // Defaults to false, and DisplayToolTip passes this value to the location's tooltip
            // logic.
            get { return false; }
        }

        #endregion //IsTextFullyVisible 

        #region LocationElement

        /// <summary>
        /// Returns the <see cref="LocationUIElement"/> which is the parent of this element.
        /// </summary>
        public LocationUIElement LocationElement
        {
            // Null when the parent is not a LocationUIElement, which makes Location null and State
            // report Normal.
            get { return this.parentElement as LocationUIElement; }
        }

        #endregion //LocationElement

        #region Location
        
        /// <summary>
        /// Returns the <see cref="UltraNavigationBarLocation"/>, which is the parent's location.
        /// </summary>
        public UltraNavigationBarLocation Location
        {
            get
            {
                LocationUIElement locationElement = this.LocationElement;
                // The location is always taken from the parent element, so both buttons of one
                // parent share it.
                return locationElement != null ? locationElement.Location : null;
            }
        }

        #endregion //Location
        
        #region AppearanceResolutionContext

        private LocationElementKind AppearanceResolutionContext
        {
            // Maps the abstract ButtonKind onto the element kind that appearance resolution, and
            // through it RoleId, work with.
            get { return this.ButtonKind == LocationButtonKind.Text ? LocationElementKind.TextButton : LocationElementKind.DropDownButton; }
        }

        #endregion //AppearanceResolutionContext

        #region RoleId

        internal override UltraNavigationBarApplicationStylingRole RoleId
        {
            get 
            { 
                LocationElementKind resolutionContext = this.AppearanceResolutionContext;

                // Text buttons get the text-button styling role; every other kind gets the
                // drop-down role.
                if (resolutionContext == LocationElementKind.TextButton)
                    return UltraNavigationBarApplicationStylingRole.NavigationBarLocationTextButton;
                else
                    return UltraNavigationBarApplicationStylingRole.NavigationBarLocationDropDownButton;

            }
        }

        #endregion //RoleId

        #endregion //Public Properties

        #endregion //Properties

        #region Methods

        #region Private/Internal Methods

        #region InitAppearance

        /// <summary>
        /// Initializes the appearance of this element.
        /// </summary>
        /// <param name="appearance">The appearance.</param>
        /// <param name="requestedProps">The requested props.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Appearance is resolved by the bar's appearance manager using the location, the
            // button kind and the current State. Without a bar, the appearance is left as passed
            // in.
            UltraNavigationBar navBar = this.NavigationBar;
            NavigationBarAppearanceManager appMgr = navBar != null ? navBar.AppearanceManager : null;

            if (appMgr != null)
                appMgr.ResolveLocationAppearance(this.Location, this.AppearanceResolutionContext,
                    ref appearance, ref requestedProps, this.State, true);
        }

        #endregion //InitAppearance

        #region OnButtonStateChange
        
        /// <summary>
        /// Overridden. Called when there is a change in the button state.
        /// </summary>
        protected override void OnButtonStateChange()
        {
            // After base processing, the parent LocationUIElement is told which button changed, so
            // the state it holds, which State reads, can follow.
            base.OnButtonStateChange();

            LocationUIElement locationElement = this.LocationElement;
            if (locationElement != null)
                locationElement.OnButtonStateChange(this);
        }

        #endregion //OnButtonStateChange

        #region OnMouseEnter

        /// <summary>
        /// Overridden. Allows an element to process the mouse enter notification specially.
        /// </summary>
        protected internal override void OnMouseEnter()
        {
            // The parent is passed this element as the one entered, together with the shared
            // hot-tracking button as the previous one.
            base.OnMouseEnter();

            LocationUIElement locationElement = this.LocationElement;
            if (locationElement != null)
                locationElement.OnMouseEnterOrLeave(this, LocationUIElement.hotTrackingButton);
        }

        #endregion //OnMouseEnter

        #region OnMouseLeave

        /// <summary>
        /// Overridden. Allows an element to process the mouse leave notification specially.
        /// </summary>
        protected internal override void OnMouseLeave()
        {
            // Finds which location button, if any, the cursor has moved onto. It hit-tests the
            // current mouse position in the bar's client coordinates.
            base.OnMouseLeave();

            UltraNavigationBar navBar = this.NavigationBar;
            UltraNavigationBarUIElement navbarElem =
                navBar != null ? this.ControlElement as UltraNavigationBarUIElement : null;

            if (null != navbarElem)
            {
                Point ptClient = navBar.PointToClient(Control.MousePosition);
                // The result may be null when the cursor left all location buttons, and it is
                // passed as the newly hot-tracked element with this one as the element being left.
                LocationButtonUIElementBase newElement = navbarElem.LocationButtonElementFromPoint(ptClient);

                LocationUIElement locationElement = this.LocationElement;
                if (locationElement != null)
                    locationElement.OnMouseEnterOrLeave(newElement, this);
            }
        }
                
        #endregion //OnMouseLeave

        #endregion //Private/Internal Methods

        #region Protected Methods

        #region DrawBorders

        /// <summary>
        /// Overridden. Draws this element's borders.
        /// </summary>
        /// <param name="drawParams">A structure containing information about the drawing operation.</param>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            AppearanceData appearance = drawParams.AppearanceData;
            Graphics g = drawParams.Graphics;

            Color borderColor = appearance.BorderColor;
            Color borderColor2 = appearance.BorderColor2;
            // When both border colors are transparent nothing is drawn, and the state is not even
            // computed.
            if (borderColor == Color.Transparent && borderColor2 == Color.Transparent)
                return;

            LocationUIState buttonState = this.State;

            bool pressed = (buttonState & LocationUIState.Pressed) == LocationUIState.Pressed;
            // A button that is hot-tracked, whether text or drop-down, or is the active button
            // gets hot-tracked borders. The active button therefore looks hot-tracked even without
            // the mouse over it.
            bool hotTracked = (buttonState & LocationUIState.TextButtonHotTracked) == LocationUIState.TextButtonHotTracked ||
                (buttonState & LocationUIState.DropDownButtonHotTracked) == LocationUIState.DropDownButtonHotTracked
                || (buttonState & LocationUIState.ButtonActive) == LocationUIState.ButtonActive;
            bool drawsOuterBorder = this.DrawsOuterRightBorder;

            // A middle border color is used only when pressed. Both derived colors come from
            // BorderColor2 through the location button color scheme helpers.
            Color borderColorMiddle = pressed
                ? VistaColorScheme._LocationButton.GetPressedBorderColorMiddle(borderColor2)
                : Color.Empty;
            Color borderColorInner = pressed
                ? VistaColorScheme._LocationButton.GetPressedBorderColorInner(borderColor2)
                : VistaColorScheme._LocationButton.GetHotTrackBorderColorInner(borderColor2);

            // Draws on the full Rect rather than RectInsideBorders, because the borders fill the
            // margins that RectInsideBorders removes.
            NavigationBarUtilities.Draw.DrawButtonBordersHelper(g, this.Rect,
                borderColor, borderColorMiddle, borderColorInner, pressed, hotTracked, drawsOuterBorder);
        }

        #endregion //DrawBorders

        #region DrawsFocusRect

        /// <summary>
        /// Overridden. Returns a boolean indicating whether this element should draw the focus rect.
        /// </summary>
        protected override bool DrawsFocusRect
        {
            get
            {
                UltraNavigationBar navBar = this.NavigationBar;
                // No focus rect is drawn unless the bar resolves focus-rect drawing as enabled.
                if (navBar == null || !navBar.DrawsFocusRectResolved)
                    return false;

                UltraNavigationBarLocation location = this.Location;

                // The location's state is read here rather than this element's State, and only its
                // ButtonActive bit matters.
                LocationUIState state = this.Location.State;

                if ((state & LocationUIState.ButtonActive) != LocationUIState.ButtonActive)
                    return false;

                // The text button draws the focus rect. The drop-down button draws it only when
                // its location has no text button, so at most one button of an active location
                // shows it.
                if (this.ButtonKind == LocationButtonKind.Text)
                    return true;

                return !(location.HasTextButton);
            }
        }
        #endregion //DrawsFocusRect
        
        #region DisplayToolTip

        internal override void DisplayToolTip()
        {
            // The button kind selects which part of the location the tooltip describes.
            LocationElementKind elementKind = this.ButtonKind == LocationButtonKind.Text
                ? LocationElementKind.TextButton
                : LocationElementKind.DropDownButton;

            // Tooltip placement uses the cursor location with the shared offset. The
            // text-visibility flag is passed so the location can decide whether to show it.
            this.Location.DisplayToolTip(elementKind, this.IsTextFullyVisible,
                NavigationBarUtilities.CursorLocationWithToolTipOffset);
        }

        #endregion //DisplayToolTip

        #endregion //Protected Methods

        #endregion //Methods

        #region IAccessibleInfo Members
        #region Collapsed
        bool IAccessibleEntity.Collapsed
        {
            // True whenever the Expanded bit is absent, so exactly one of Collapsed and Expanded
            // is reported.
            get { return (this.State & LocationUIState.Expanded) == 0; }
        }
        #endregion //IAccessibleInfo.Collapsed

        #region Expanded
        bool IAccessibleEntity.Expanded
        {
            get { return (this.State & LocationUIState.Expanded) == LocationUIState.Expanded; }
        }
        #endregion //IAccessibleInfo.Expanded

        #region Focused
        bool IAccessibleEntity.Focused
        {
            get
            {
                UltraNavigationBar navBar = this.NavigationBar;
                if (navBar == null)
                    return false;

                // The button is focused when the bar's accessibility object reports this button's
                // accessible instance as the focused one, which Select sets.
                return navBar.NavigationBarAccessibilityObject.GetFocused() == this.AccessibilityInstance;
            }
        }
        #endregion //IAccessibleInfo.Focused

        #region HotTracked
        bool IAccessibleEntity.HotTracked
        {
            // hotTrackingButton is accessed through the type, so it is shared by all location
            // elements and at most one button reports HotTracked at a time.
            get { return LocationUIElement.hotTrackingButton == this; }
        }
        #endregion //IAccessibleInfo.HotTracked

        #region Pressed
        bool IAccessibleEntity.Pressed
        {
            get { return (this.State & LocationUIState.Pressed) == LocationUIState.Pressed; }
        }
        #endregion //IAccessibleInfo.Pressed

        #region Visible
        bool IAccessibleEntity.Visible
        {
            // Visibility follows the location's resolved visibility rather than the element's own
            // visibility.
            get { return this.Location.VisibleResolved; }
        }
        #endregion //IAccessibleInfo.Visible

        #region AccessibleRole
        AccessibleRole IAccessibleEntity.AccessibleRole
        {
            get 
			{
                // Drop-down buttons report ButtonDropDown; every other kind reports PushButton.
                return this.ButtonKind == LocationButtonKind.DropDown
                    ? AccessibleRole.ButtonDropDown
                    : AccessibleRole.PushButton;
			}
        }
        #endregion //IAccessibleInfo.AccessibleRole
        
        #region DisplayName
        string IAccessibleEntity.DisplayName
        {
            // The display name comes from a string resource chosen by button kind.
            get { return SR.GetString(this.ButtonKind == LocationButtonKind.DropDown ? "LocationDropDownButtonUIElementAccessibleObject_DisplayName" : "LocationTextButtonUIElementAccessibleObject_DisplayName"); }
        }
        #endregion //IAccessibleInfo.DisplayName

        #region Name
        string IAccessibleEntity.Name
        {
            // The accessible name is the location's resolved display text, so it matches what is
            // shown on the button.
            get { return this.Location.DisplayTextResolved; }
        }
        #endregion //IAccessibleInfo.Name
        
        #region Description
        string IAccessibleEntity.Description
        {
            // The description is the location's full path including all ancestors, which places
            // the button within the hierarchy.
            get { return this.Location.GetFullPath(FullPathFormat.AllAncestors); }
        }
        #endregion //IAccessibleInfo.Description

        #region DefaultAction
        string IAccessibleEntity.DefaultAction
        {
            // Drop-down buttons use their own action resource; text buttons use the resource
            // shared by navigation bar buttons.
            get {  return SR.GetString(this.ButtonKind == LocationButtonKind.DropDown ? "LocationDropDownButtonElementAccessibleObject_DefaultAction" : "NavigationBarButtonElementAccessibleObject_DefaultAction"); }
        }
        #endregion //IAccessibleInfo.DefaultAction

        #region DoDefaultAction
        void IAccessibleEntity.DoDefaultAction()
        {
            if (this.ButtonKind == LocationButtonKind.Text)
            {
                // Runs as a left click, whichever mouse button was last pressed.
                base.OnClick();
                // base.OnClick reaches NavigationBarButtonUIElementBase.OnClick, so the Click
                // event is raised before the bar handles the text-button click.
                UltraNavigationBar navBar = this.NavigationBar;
                if (navBar != null)
                {
                    navBar.OnLocationElementClick(this.Location, LocationElementKind.TextButton, this);
                    // Marks child elements for re-positioning, since the click can change the
                    // location's state and layout.
                    this.DirtyChildElements(true);
                }
            }
            else
            {
                // The drop-down path raises no Click event and hands the drop-down click to the
                // bar, as a left mouse press does.
                UltraNavigationBar navBar = this.NavigationBar;
                if (navBar != null)
                {
                    navBar.OnLocationElementClick(this.Location, LocationElementKind.DropDownButton, this);
                    this.DirtyChildElements(true);
                }
            }
        }
        #endregion //IAccessibleInfo.DoDefaultAction

        #endregion //IAccessibleInfo Members
    }
    #endregion //LocationButtonUIElementBase

    #region LocationDropDownButtonUIElement

    /// <summary>
    /// The UI element that represents a location's drop-down button.
    /// </summary>
    public class LocationDropDownButtonUIElement : LocationButtonUIElementBase
    {
        #region Private/Internal Variables

        /// <summary>
        /// A separate cache of the derived wrapper type. This class overrides
        /// AccessibilityInstance, so the base class cache is never filled for it.
        /// </summary>
        private LocationDropDownButtonUIElementAccessibleObject accessibleInstance;

        #endregion //Private/Internal Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="LocationDropDownButtonUIElement"/> class.
        /// </summary>
        /// <param name="parentElement">The parent element.</param>
        public LocationDropDownButtonUIElement(LocationUIElement parentElement)
            : base(parentElement) { }

        #endregion //Constructor

        #region Properties
 
        #region Internal/Private Properties

        #region ButtonKind

        internal override LocationButtonKind ButtonKind
        {
            // Fixes this element's kind, which drives its role, appearance context, accessible
            // role and default action.
            get { return LocationButtonKind.DropDown; }
        }

        #endregion //ButtonKind

        #endregion //Private/Internal Properties
        
        #endregion //Properties

        #region Methods

        #region Private/Internal Methods

        #region PositionChildElements

        /// <summary>
        /// Called when the element tree is generated and should be positioned.
        /// </summary>
        /// <param name="oldElements">Child elements for reuse.</param>
        /// <param name="rectInsideBorders"><see cref="Rect"/> inside of borders.</param>
        internal override void PositionChildElements(UIElementsCollection oldElements, Rectangle rectInsideBorders)
        {
            UltraNavigationBarLocation location = this.Location;
            UltraNavigationBar navBar = this.NavigationBar;
            // The appearance manager supplies the foreground appearance that decides the image and
            // its coloring.
            NavigationBarAppearanceManager appMgr = navBar.AppearanceManager;

            Image image = null;
            ColorMap[] colorMaps = null;
            // The default image size is the whole inner rect, which is then replaced or reduced
            // below.
            Size imageSize = rectInsideBorders.Size;

            ImageName imageName = ImageName.Undefined;
            LocationUIState state = this.State;
            // The out parameter says whether a built-in named image applies; Undefined means only
            // the appearance's own image, if any, is used.
            AppearanceData appearance = appMgr.GetLocationDropDownButtonForegroundAppearanceData(location, state, out imageName);

            image = appearance.GetImage(null);

            // Named images are recolored to the appearance's ForeColor through color maps and take
            // their fixed size from the image manager.
            if (imageName != ImageName.Undefined)
            {
                colorMaps = NavigationBarImageManager.GetColorMaps(imageName,
                     appearance.ForeColor);

                imageSize = NavigationBarImageManager.GetImageSize(imageName);
            }
            else if (null != image)
            {
                // Other images are capped at the inner rect. For example, an inner rect of 16x20
                // gives a 9x5 image its own size but limits a 32x32 image to 16x20.
                imageSize.Width = Math.Min(imageSize.Width, image.Width);
                imageSize.Height = Math.Min(imageSize.Height, image.Height);
            }

            // With no image, no child is added, so the old children are simply discarded.
            if (image != null)
            {
                // An existing image element from the old children is reused and re-initialized
                // instead of being created again.
                NavigationBarImageUIElement imageElement = ExtractExistingElement(oldElements,
                     typeof(NavigationBarImageUIElement),
                     true) as NavigationBarImageUIElement;

                if (imageElement == null)
                    imageElement = new NavigationBarImageUIElement(this, image, imageSize);
                else
                    imageElement.Initialize(image, imageSize);

                if (null != colorMaps)
                    imageElement.ColorMaps = colorMaps;

                Rectangle imageElementRect = rectInsideBorders;
                imageElementRect.Size = imageSize;

                // The image is centered both ways within the inner rect.
                NavigationBarUtilities.Draw.AdjustRect(ref imageElementRect, rectInsideBorders, HAlign.Center, VAlign.Middle);

                imageElement.Rect = imageElementRect;
                // The image element is added to the fresh collection set up by the parameterless
                // PositionChildElements.
                this.ChildElements.Add(imageElement);
            }
        }

        #endregion //PositionChildElements

        #endregion //Private/Internal Methods

        #region Protected Methods

        #region OnMouseDown

        /// <summary>
        /// Overridden. Allows an element to process the mouse down notification specially.
        /// </summary>
        /// <param name="e">MouseEventArgs object describing the mouse button and its location</param>
        /// <param name="adjustableArea">True if the mouse position is within an adjustable area for the element</param>
        /// <param name="captureMouseForElement">Default null. If this parameter is set to a UIElement, that element will get mouse capture.</param>
        /// <returns>True to not allow event to be processed normally by the elements. False to allow it to be processed normally.</returns>
        protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // A left press acts immediately instead of waiting for a click. It skips the base
            // implementation, so LastMouseButtonDown is not updated for this press.
            if (e.Button == MouseButtons.Left)
            {
                UltraNavigationBar navBar = this.NavigationBar;
                if (navBar != null)
                {
                    navBar.OnLocationElementClick(this.Location, LocationElementKind.DropDownButton, this);
                    this.DirtyChildElements(true);
                    // Returning true stops normal mouse-down processing, so no mouse capture or
                    // click follows.
                    return true;
                }
            }

            // Other buttons, or a left press with no bar, go through the normal path, which
            // records the button.
            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }

        #endregion //OnMouseDown

        #region OnMouseLeave

        /// <summary>
        /// Allows an element to process the mouse leave notification specially.
        /// </summary>
        protected internal override void OnMouseLeave()
        {
            // Defers to the location button's leave handling, which updates hot-tracking for the
            // parent.
            base.OnMouseLeave();
        }

        #endregion //OnMouseLeave

        #endregion //Protected Methods

        #endregion //Methods

        #region Properties

        #region Protected Properties

        #region AccessibilityInstance

        /// <summary>
        /// Overridden. Returns the <see cref="AccessibleObject"/> instance for this UI element.
        /// </summary>
        public override AccessibleObject AccessibilityInstance
        {
            get
            {
                // Built once. Here entity is this element itself, so every conditional below takes
                // its entity branch.
                if (this.accessibleInstance == null)
                {
                    // The object's Role, Name, Description.
                    IAccessibleEntity entity = this;

                    AccessibleRole role = entity != null
                            ? entity.AccessibleRole
                            : 0;

                    string displayName = entity != null
                        ? entity.DisplayName
                        : string.Empty;

                    string description = entity != null
                        ? entity.Description
                        : string.Empty;

                    string name = entity != null
                        ? entity.Name
                        : string.Empty;

                    // The derived wrapper is what exposes the drop-down list's items as accessible
                    // children.
                    this.accessibleInstance = new LocationDropDownButtonUIElementAccessibleObject(this, role, name, description);
                }

                return this.accessibleInstance.AccessibleObject;
            }
        }

        #endregion //AccessibilityInstance

        #endregion //Protected Properties

        #endregion //Properties

        #region LocationDropDownButtonUIElementAccessibleObject Class

        /// <summary>
        /// Adds the drop-down list's items as accessible children of the drop-down button while its
        /// location is expanded.
        /// </summary>
        internal class LocationDropDownButtonUIElementAccessibleObject : NavigationBarButtonUIElementAccessibleObject
        {
            #region Constructor

            public LocationDropDownButtonUIElementAccessibleObject(LocationDropDownButtonUIElement dropDownButtonElement,
                AccessibleRole role, string name, string description)
                : base(dropDownButtonElement, role, name, description)
            {
                if (dropDownButtonElement == null)
                    throw new System.ArgumentNullException("dropDownButtonElement");

                // Stores the same element as the base constructor did, in the inherited protected
                // field.
                this.buttonElement = dropDownButtonElement;
            }

            #endregion //Constructor

            #region Base Class Overrides

            #region GetChild

            public override AccessibleObject GetChild(int index)
            {
                List<UIElement> AccessibleChildElements = this.AccessibleChildElements;

                // An index outside the list, or a missing list, gives null instead of throwing.
                return AccessibleChildElements != null && index >= 0 && index < AccessibleChildElements.Count
                    ? AccessibleChildElements[index].AccessibilityInstance
                    : null;
            }

            #endregion //GetChild

            #region GetChildCount

            public override int GetChildCount()
            {
                List<UIElement> AccesibleChildElements = this.AccessibleChildElements;
                // Zero when the location is collapsed or no list is available, consistent with
                // GetChild.
                return AccesibleChildElements != null ? AccesibleChildElements.Count : 0;
            }

            #endregion //GetChildCount

            #region Navigate

            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                // FirstChild, LastChild and Down step into the drop-down list; every other
                // direction uses the base list navigation.
                bool collapseNavigationKey = navdir == AccessibleNavigation.FirstChild ||
                    navdir == AccessibleNavigation.LastChild ||
                    navdir == AccessibleNavigation.Down;

                List<UIElement> AccessibleChildElements = collapseNavigationKey
                    ? this.AccessibleChildElements
                    : null;

                // With a collapsed location or an empty list, even these directions fall back to
                // base navigation.
                if (AccessibleChildElements == null || AccessibleChildElements.Count == 0)
                    return base.Navigate(navdir);

                // LastChild goes to the last list item, while FirstChild and Down both go to the
                // first.
                int index = navdir == AccessibleNavigation.LastChild
                    ? AccessibleChildElements.Count - 1
                    : 0;

                return AccessibleChildElements[index].AccessibilityInstance;
            }

            #endregion //Navigate

            #endregion //Base Class Overrides

            #region Private Properties

            private List<UIElement> AccessibleChildElements
            {
                get
                {
                    // The location is taken from the element's context, and a collapsed location
                    // exposes no children.
                    UltraNavigationBarLocation parentLocation = buttonElement.GetContext(typeof(UltraNavigationBarLocation)) as UltraNavigationBarLocation;

                    if (parentLocation == null || !parentLocation.IsExpanded)
                        return null;

                    UltraNavigationBar navBar = buttonElement.NavigationBar;
                    UltraLocationsDropDownListControl locationsDropDownList = navBar != null ? navBar.LocationsDropDownListControl : null;
                    UltraLocationsDropDownListControlUIElement locationsDropDownListUI = locationsDropDownList != null ? locationsDropDownList.UIElement : null;

                    // The items come from the bar's locations drop-down list UI element; null when
                    // any link in that chain is missing.
                    return locationsDropDownListUI != null ? locationsDropDownListUI.AccessibleElements : null;
                }
            }

            #endregion //Private Properties
        }

        #endregion //LocationDropDownButtonUIElementAccessibleObject Class
    }
 	#endregion //LocationDropDownButtonUIElement	
}
