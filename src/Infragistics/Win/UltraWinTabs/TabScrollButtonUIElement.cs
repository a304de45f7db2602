using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using System.Security.Permissions;

namespace Infragistics.Win.UltraWinTabs
{
    /// <summary>
    /// A UIElement for the ScrollButton.
    /// </summary>
    public class TabScrollButtonUIElement : SpinButtonUIElement
    {
        #region Constructors
        /// <summary>
        /// Constructor, creates a new element from the given parent element.
        /// </summary>
        /// <param name="orientation">Specifies the horizontal or vertical orentation.</param>
        /// <param name="parent">Parent element.</param>
        public TabScrollButtonUIElement(System.Windows.Forms.Orientation orientation, UIElement parent) 
            : this( orientation, parent, 100, 400 ) { }

        /// <summary>
        /// Constructor, creates a new element from the given parent element.
        /// </summary>
        /// <param name="orientation">Specifies the horizontal or vertical orentation.</param>
        /// <param name="parent">Parent element.</param>
        /// <param name="autoRepeatDelay">Amount of time between button clicks.</param>
        /// <param name="initialDelay">Initial amount of time to wait until first button click after a down event.</param>
        public TabScrollButtonUIElement(System.Windows.Forms.Orientation orientation, UIElement parent, int autoRepeatDelay, int initialDelay)
            : base(orientation, parent, autoRepeatDelay, initialDelay)
        {
        }
        #endregion //Constructors	

    	#region TabManager
        /// <summary>
        /// Returns the associated TabManager.
        /// </summary>
        public TabManager TabManager
        {
            // The TabManager is looked up through the element's context, which includes the parent
            // chain, and may be null. Members in this class that check for null rely on that.
            get { return this.GetContext( typeof( TabManager), true ) as TabManager; }
        }
        #endregion // TabManager

        #region ButtonStyle

        /// <summary>
        /// The return value falls back to the base style whenever no TabManager is present.
        /// </summary>
        internal protected override UIElementButtonStyle ButtonStyle
        {
            get
            {
                TabManager manager = this.TabManager;
                // The button style resolved by the TabManager takes precedence. The base style is
                // used only while no TabManager can be found.
                return null != manager ? manager.ScrollButtonStyleResolved : base.ButtonStyle;
            }
        }
        #endregion //ButtonStyle

        #region ScrollBarElement
        private Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement scrollBarElement;
        private AccessibleObject accessibleObject;

        /// <summary>
        /// The contained scroll bar element.
        /// </summary>
        protected override UIElement ContainedElement
        {
            get
            {
                // No thumb is contained unless the resolved scroll button types include the Thumb
                // flag. Returning null gives the spin button no contained element.
                TabManager manager = this.TabManager;
                if (null == manager || (manager.ScrollButtonTypesResolved & ScrollButtonTypes.Thumb) == 0)
                    return null;

                return this.ScrollBarElement;
            }
        }

        /// <summary>
        /// Returns the internal scrollbar element
        /// </summary>
        private Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement ScrollBarElement
        {
            get
            {
                // The scroll bar element is created once and then reused for the life of this
                // element. It stays null while no TabManager is found in the parent chain.
                if (this.scrollBarElement == null && this.TabManager != null)
                {
                    //invokes internal constructor
                    this.scrollBarElement = new Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement(this, this.TabManager.ScrollBarInfo);
                }

                // The thumb button style is copied onto the shared scroll bar info on every
                // access, not only when the element is first created, so a later change to
                // ScrollThumbButtonStyle reaches the existing scroll bar element.
                this.TabManager.ScrollBarInfo.ButtonStyle = this.TabManager.ScrollThumbButtonStyle;
                
                return this.scrollBarElement;
            }
        }
        #endregion //ScrollBarElement

        #region Element behavior overrides

        /// <summary>
        /// Called when a spin button is clicked.
        /// </summary>
        protected override void SpinButtonClick(ScrollButton direction, SpinButtonTypes spinButtonType)
        {
            //protect against disposal.
            if (this.TabManager == null || this.TabManager.Disposed)
                return;

            // Scrolling is delegated entirely to the TabManager, and this element holds no scroll
            // position of its own.
            this.TabManager.Spin(direction, spinButtonType);
        }

        /// <summary>
        /// Determines if the element is enabled.
        /// </summary>
        protected override bool CanSpin(ScrollButton direction, SpinButtonTypes spinButtonType)
        {
            //protect against disposal.
            if (this.TabManager == null || this.TabManager.Disposed)
                return false;

            // Whether a button is enabled follows the TabManager's current scroll state. A
            // disposed or missing manager disables all buttons.
            return this.TabManager.CanSpin(direction, spinButtonType);
        }

        /// <summary>
        /// This sets the orientation of an element that already exists, so the tab strip can be
        /// reoriented without creating a new button element.
        /// </summary>
        internal void Reset(System.Windows.Forms.Orientation orientation)
        {
            // orientaion is read only in the 7.2 spinbutton ui element so use the orientation
            // property directly
            this.Orientation = orientation;
        }
        #endregion //Element behavior overrides

        #region InitAppearance
        /// <summary>
        /// Called to initialize the resolved appearance for the element.
        /// </summary>
        /// <param name="appearance">AppearanceData structure to initialize.</param>
        /// <param name="requestedProps">AppearancePropFlags structure specifying which properties are being requested.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // The TabManager resolves its scroll button appearance first, and only the properties
            // it leaves unset fall through to the defaults below.
            TabManager manager = this.TabManager;
            if (null != manager)
                manager.ResolveScrollButtonAppearance(ref appearance, ref requestedProps);


            // A transparent back colour is the fallback only when the tab manager left BackColor
            // unset, so the tab area behind the button shows through. Clearing the flag marks the
            // property as resolved, so later resolution steps do not overwrite it.
            if ((requestedProps & AppearancePropFlags.BackColor) > 0 &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
            {
                appearance.BackColor = Color.Transparent;
                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
            }
        }
        #endregion //InitAppearance

        #region DrawThemedSpinButton
        /// <summary>
        /// Draws the spin button background using XP Theme.
        /// </summary>
        /// <param name="drawParams">The UIElementDrawParams containing information about the element to be drawn.</param>
        /// <returns>True if the themes were drawn</returns>
        protected internal override bool DrawThemedSpinButton(ref UIElementDrawParams drawParams)
        {
            SpinScrollButtonUIElement element = drawParams.Element as SpinScrollButtonUIElement;

            if (element != null)
            {
                // Left and Right buttons take the horizontal theme part, and every other direction
                // takes the vertical one.
                System.Windows.Forms.Orientation orientation = (System.Windows.Forms.ScrollButton.Left == element.Direction || System.Windows.Forms.ScrollButton.Right == element.Direction) ?
                    System.Windows.Forms.Orientation.Horizontal : System.Windows.Forms.Orientation.Vertical;

                Rectangle rect = element.Rect;
                // When the themed scroll thumb cannot be drawn, false is returned, so the theme
                // path is dropped and nothing is drawn on top of it.
                if (!Infragistics.Win.XPThemes.ScrollBar.DrawScrollThumb(orientation, 
                    ref drawParams, 
                    rect, 
                    drawParams.InvalidRect,
                    element.ButtonState, false))
                    return false;

                // Check whether we should draw a scaled scroll button.
                if (!this.TabManager.DrawScaledScrollButton(ref drawParams, true))
                {
                    // Draw our own standard scroll button on top of the theme background.
                    this.TabManager.DrawScrollButton(ref drawParams, rect,
                        element.SpinButtonType, element.Direction, true,
                        Point.Empty);
                }
                return true;
            }

            // Elements that are not spin scroll buttons fall back to the base theme drawing.
            return base.DrawThemedSpinButton(ref drawParams);
        }

        /// <summary>
        /// Draws the spin button asks foreground using UltraTabManager's graphics capabilities.
        /// </summary>
        /// <param name="drawParams">The UIElementDrawParams containing information about the element to be drawn.</param>
        /// <returns>True if the foreground was drawn</returns>
        protected internal override bool DrawSpinButtonForeground(ref UIElementDrawParams drawParams)
        {
            SpinScrollButtonUIElement element = drawParams.Element as SpinScrollButtonUIElement;
            if (element != null)
            {
                // Check whether we should draw a scaled scroll button.
                if (!this.TabManager.DrawScaledScrollButton(ref drawParams, false))
                {
                    // The offset of the image is calculated using the button image offset.
                    // 
                    Size offset = DrawCache.GetButtonImageOffset(element.ButtonState, this.ButtonStyle, element.ButtonType);
                    // The Size from GetButtonImageOffset is turned into a Point because
                    // DrawScrollButton takes the offset as a point. For example, an offset of (1,
                    // 1) shifts the arrow one pixel right and one pixel down.
                    Point drawImageOffset = new Point(offset.Width, offset.Height);

                    // Draw our own standard scroll button foreground.
                    this.TabManager.DrawScrollButton(ref drawParams, element.Rect,
                        element.SpinButtonType, element.Direction, false, drawImageOffset);
                }

                return true;
            }

            // Only SpinScrollButtonUIElement children are drawn here. For any other element, false
            // reports that no foreground was drawn.
            return false;
        }
        #endregion //DrawThemedSpinButton	

        #region ToolTipProvider

        /// <summary>
        /// Postions the Child Elements
        /// </summary>
        protected override void PositionChildElements()
        {
            // Tooltips are assigned after the base class has created and positioned the child
            // buttons. Each layout pass assigns them again, so recreated children also get the
            // provider.
            base.PositionChildElements();

            UIElementsCollection children = this.ChildElements;
            if ( children != null )
            {
                foreach ( UIElement element in children )
                {
                    SpinScrollButtonUIElement spinButtonElement = element as SpinScrollButtonUIElement;

                    if ( null != spinButtonElement )
                        spinButtonElement.ToolTipItem = this.TabManager.ToolTipProvider;
                }
            }
        }
        #endregion //ToolTipProvider	

        #region Scroll Track Extent and ThumbRect Overrides

        /// <summary>
        /// Provides derived classes with an opportunity to adjust the ding pad extent assigned to the element.
        /// </summary>
        /// <param name="buttonCount">The number of scroll buttons currently displayed.</param>
        /// <param name="totalExtent">The total extent of all the buttons.</param> 
        /// <returns>Returns the scroll track extent to be used.</returns>
        protected override int GetContainedElementExtent(int buttonCount, int totalExtent)
        {
            // Return the scroll track extent as is.
            //
            if (null != this.TabManager)
                return this.TabManager.ScrollTrackExtentResolved;
            else
                return 0;
        }
        #endregion // Scroll Track Extent and ThumbRect Overrides

        #region AccessibleObject

        /// <summary>
        /// Creates the System.Windows.Forms.AccessibleObject for this control.
        /// </summary>
        protected virtual AccessibleObject CreateAccessibilityInstance()
        {
            AccessibleRole role = AccessibleRole.SpinButton;

            if ((this.TabManager.ScrollButtonTypesResolved | ScrollButtonTypes.Thumb) == ScrollButtonTypes.Thumb)
                role = AccessibleRole.ScrollBar;

            // The role chosen above and this fixed name are what accessibility tools see for the
            // whole button area.
            return new UIElementAccessibleObject(this,
                role, "TabScrollButton Area").AccessibleObject;
        }

        /// <summary>
        /// Gets the System.Windows.Forms.AccessibleObject for this control.
        /// </summary>
        public override AccessibleObject AccessibilityInstance
        {
            get
            {
                // The accessible object is created lazily on first request and then cached, so
                // callers always get the same instance.
                if (accessibleObject == null)
                    accessibleObject = this.CreateAccessibilityInstance();

                return accessibleObject;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is accessible element.
        /// <para><b>Note: </b>This currently only applies to embeddable elements since they are unsparsed.</para>
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note: </b>This property applies only to embeddable elements since they are unsparsed.</para>
        /// </remarks>
        public override bool IsAccessibleElement
        {
            get { return true; }
        }

        #endregion // AccessibleObject

    } //class TabScrollButtonUIElement
} //namespace Infragistics.Win.UltraWinTabs
