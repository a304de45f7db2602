using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Represents the area in a UltraToolbar that contain items.
	/// </summary>
	public class RibbonPagerAreaUIElement : UIElement 
	{
        #region Private Members

        private UIElement contentElement;
        private RibbonPagerButtonUIElement leftTopScrollElement;
        private RibbonPagerButtonUIElement rightBottomScrollElement;
        private RibbonPagerContentAreaUIElement contentAreaElement;
		private UIElementBorderStyle borderStyleRegion;
		private int position;
		private System.Windows.Forms.Orientation orientation;

		internal const int InitialScrollDelay = 500;
		internal const int RepeatScrollDelay = 150;
		private RibbonPagerAreaUIElement.ScrollPositionCallback scrollHandler;
        private Ribbon ribbon;
        private RibbonContentAreaPinButtonUIElement pinElement;

        #endregion // Private Members

        #region Constructor

        internal RibbonPagerAreaUIElement( UIElement parent, Ribbon ribbon )
            : base( parent )
        {
            this.ribbon = ribbon;
        }

        #endregion // Constructor

        #region Properties

        #region Internal

        internal UIElementBorderStyle BorderStyleRegion
		{
			get { return this.borderStyleRegion; }
			set { this.borderStyleRegion = value; }
        }

        internal RibbonPagerContentAreaUIElement ContentAreaElement
        {
            get
            {
                if ( this.contentAreaElement == null )
                    this.contentAreaElement = new RibbonPagerContentAreaUIElement( this );

                return this.contentAreaElement;
            }
        }

        internal UIElement ContentElement
        {
            get { return this.contentElement; }
            set
            {
				// The field must be set before clamping, because MaxScrollPosition measures the
				// new content. Example: position 300 with new content whose maximum is 120 becomes
				// 120.
				this.contentElement = value;

                // make sure math.max is done last (after calling MaxScrollPosition)
                // to set the position adjusted properly negative values aren't useful
				this.SetPosition( Math.Max( 0, Math.Min( this.position, this.MaxScrollPosition ) ) );
            }
        }

		internal int ContentExtent
		{
			get
			{
				if ( null != this.contentElement )
				{
					return orientation == Orientation.Horizontal 
						? this.contentElement.Rect.Width
						: this.contentElement.Rect.Height;
				}
				// With no content the extent is 0, so nothing scrolls.
				return 0;
			}
		}

        internal void Initialize( Ribbon ribbon )
        {
            this.ribbon = ribbon;
        }

        /// <summary>
        /// True if the pin button should be included when measuring the size of the content and when positioning the pin button.
        /// </summary>
        private bool IsPinButtonVisible
        {
            get
            {
                // The pin is shown only with the Office2013 style, outside auto-hide mode, with no
                // tabs shown, when the content is a group area, and when this area is not inside a
                // RibbonGroup.
                if ( this.ribbon == null )
                    return false;

                UltraToolbarsManager toolbarsManager = this.ribbon.ToolbarsManager;
                if ( toolbarsManager == null )
                    return false;

                if ( toolbarsManager.StyleResolved != ToolbarStyle.Office2013 )
                    return false;

                if ( this.ribbon.DisplayModeResolved == RibbonDisplayMode.AutoHide )
                    return false;

                if ( this.ribbon.TabItemAreaDisplayStyleResolved != TabItemAreaDisplayStyle.Hidden )
                    return false;

                if ( !( this.ContentElement is RibbonGroupAreaUIElement ) )
                    return false;

                if ( null != this.GetContext( typeof( RibbonGroup ) ) )
                    return false;

                return true;
            }
        }

		internal RibbonPagerButtonUIElement LeftTopScrollElement
		{
            get
            {
                if ( this.leftTopScrollElement == null )
                {
                    this.leftTopScrollElement = new RibbonPagerButtonUIElement( this );
                    // The new button is initialized at once, so its scroll direction matches the
                    // current orientation.
                    this.InitializeScrollButtonElements();
                }

                return this.leftTopScrollElement;
            }
        }

        private int MaxScrollPosition
		{
			get
			{
				// With no content the position can only clamp to 0.
				if ( null == this.contentElement )
					return 0;

				int availableExtent = this.orientation == Orientation.Vertical
					? this.Rect.Height
					: this.Rect.Width;

                int totalElementsExtent = this.ContentExtent;

                // The pin button's default size counts as extra content, so the last part of the
                // content can still scroll out from under the pin.
                if ( this.IsPinButtonVisible )
                {
                    totalElementsExtent += this.orientation == Orientation.Vertical
                        ? this.PinElement.DefaultSize.Height
                        : this.PinElement.DefaultSize.Width;
                }

                // One pager button extent is kept back from the visible extent. Example: width
                // 400, content 700, button 20 gives 700 - 380 = 320 as the largest position. This
                // path reads ribbon metrics, so the ribbon must be set whenever the content
                // overflows.
                if ( availableExtent < totalElementsExtent )
				{
					availableExtent -= this.ribbon.Metrics.PagerButtonExtentResolved;

                    return totalElementsExtent - availableExtent;
				}

				return 0;
			}
		}

		internal System.Windows.Forms.Orientation Orientation
		{
			get { return this.orientation; }
			set 
			{
				this.orientation = value;
				// Buttons that already exist are re-initialized so their directions follow the new
				// orientation. Buttons not yet created pick it up when first used.
				this.InitializeScrollButtonElements();
			}
		}

		internal int Position
		{
            get { return this.position; }
			set { this.SetPosition( value ); }
		}

		internal RibbonPagerButtonUIElement RightBottomScrollElement
		{
            get
            {
                if ( this.rightBottomScrollElement == null )
                {
                    this.rightBottomScrollElement = new RibbonPagerButtonUIElement( this );
                    this.InitializeScrollButtonElements();
                }

                return this.rightBottomScrollElement;
            }
        }

        internal RibbonContentAreaPinButtonUIElement PinElement
        {
            get
            {
                if ( this.pinElement == null )
                    this.pinElement = new RibbonContentAreaPinButtonUIElement( this );

                return this.pinElement;
            }
        }

		internal RibbonPagerAreaUIElement.ScrollPositionCallback ScrollHandler
		{
			get { return this.scrollHandler; }
			set { this.scrollHandler = value; }
		}

        #endregion Internal 

        #endregion Properties

        #region Methods

        #region Internal

		internal Corners GetButtonCorners( RibbonPagerButtonUIElement button )
		{
			if (!DrawUtility.IsRoundedBorderStyle(this.borderStyleRegion))
				return Corners.None;

			// Buttons are compared by reference. Any button other than the current left/top one
			// gets right/bottom corners and arrows.
			if (this.leftTopScrollElement == button)
				return this.orientation == Orientation.Vertical ? Corners.Top : Corners.Left;
			else
				return this.orientation == Orientation.Vertical ? Corners.Bottom : Corners.Right;
		}

		internal ArrowUIElement.ArrowOrientation GetArrowOrientation( RibbonPagerButtonUIElement button )
		{
			if ( this.leftTopScrollElement == button )
			{
				return this.orientation == Orientation.Vertical 
					? ArrowUIElement.ArrowOrientation.Up
					: ArrowUIElement.ArrowOrientation.Left;
			}
			else
			{
				return this.orientation == Orientation.Vertical 
					? ArrowUIElement.ArrowOrientation.Down
					: ArrowUIElement.ArrowOrientation.Right;
			}
        }

        private void InitializeScrollButtonElements()
        {
            if ( null != this.leftTopScrollElement )
                this.leftTopScrollElement.Initialize( this.orientation == Orientation.Vertical
                   ? System.Windows.Forms.ScrollButton.Up
                   : System.Windows.Forms.ScrollButton.Left,
                    RibbonPagerAreaUIElement.RepeatScrollDelay,
                    RibbonPagerAreaUIElement.InitialScrollDelay );

            if ( null != this.rightBottomScrollElement )
                this.rightBottomScrollElement.Initialize( this.orientation == Orientation.Vertical
                    ? System.Windows.Forms.ScrollButton.Down
                    : System.Windows.Forms.ScrollButton.Right,
                     RibbonPagerAreaUIElement.RepeatScrollDelay,
                     RibbonPagerAreaUIElement.InitialScrollDelay );
        }

		internal bool IsScrollButtonVisible( bool leftTop, System.Drawing.Size sizeAvailable, bool isFlatMode )
		{
			if ( this.ContentElement == null )
				return false;

			// The left/top button shows whenever the content is scrolled at all, whatever the
			// size.
			if ( leftTop )
				return this.Position > 0;

			int contentExtent = this.ContentExtent;

			// The right/bottom button only gets the space left after the left/top button, so this
			// asks whether that button is shown. The left/top check depends only on Position, so
			// the recursion is one level deep.
			if ( this.IsScrollButtonVisible(true, sizeAvailable, isFlatMode) )
			{
				if ( this.Orientation == Orientation.Vertical )
					sizeAvailable.Height -= this.ribbon.Metrics.PagerButtonExtentResolved;
				else
					sizeAvailable.Width -= this.ribbon.Metrics.PagerButtonExtentResolved;
			}

			int availableExtent = this.Orientation == Orientation.Vertical
				? sizeAvailable.Height
				: sizeAvailable.Width;

			// If everything from Position to the end fits, there is nothing further to scroll to.
			if ( availableExtent >= contentExtent - this.Position )
				return false;

			// Hides the right/bottom button once the hidden tail is no wider than one pager
			// button. Example with a 20 pixel button: content 500, available 300, position 185
			// leaves 15 hidden, so the button is hidden; at position 150, 50 stays hidden and the
			// button shows.
			if ( this.Position > 0 && contentExtent - ( availableExtent + this.Position ) <= this.ribbon.Metrics.PagerButtonExtentResolved )
				return false;

			return true;
		}

		internal void ProcessScrollButtonClick( RibbonPagerButtonUIElement scrollButton )
		{
			if ( null == scrollButton )
				return;

			int oldPosition = this.Position;

            int newPosition = oldPosition;

            bool scrollBeyondZero = false;

            bool isLeftTopScrollButton = scrollButton == this.leftTopScrollElement;

            int pagerButtonExtent = this.ribbon.Metrics.PagerButtonExtentResolved;
			// A page is the visible extent minus both pager buttons. Example: width 400 and button
			// 20 give a 360 pixel page.
			int availableExtent = this.Orientation == Orientation.Vertical ? this.Rect.Height : this.Rect.Width;
			availableExtent -= pagerButtonExtent * 2;

            if ( isLeftTopScrollButton )
            {
                // Paging back can go negative. The check below and SetPosition's clamp bring it
                // back to 0.
                newPosition -= availableExtent;
            }
            else
            {
                scrollBeyondZero = true;
                if (this.Position < pagerButtonExtent)
                {
                    // If scrolling for the first time, the position is likely to be zero. In this
                    // case we need to include the first scroller in the amount we are scrolling
                    // by because the first scroller becomes visible and takes away from the space
                    // for scrolling.
                    newPosition = pagerButtonExtent + availableExtent;
                }
                else
                    newPosition += availableExtent;
            }

            // Handle situation when the group right after the first scroller is bigger
            // than availableExtent in which case we don't want to keep on scrolling since
            // the first scroller won't be visible.
            //
            if (!scrollBeyondZero && newPosition <= pagerButtonExtent)
                newPosition = 0;

            // SetPosition clamps to the range 0 to MaxScrollPosition, so paging forward never runs
            // past the end.
            this.SetPosition(newPosition);

            // The clamped position is compared, so a click at either end leaves the layout
            // untouched.
            if (this.Position != oldPosition)
            {
                this.DirtyChildElements(true);
                // Dirty the ribbon caption element if sliding has occurred.
                //
                Ribbon ribbon = (Ribbon)this.GetContext(typeof(Ribbon));
                if (ribbon != null  && ribbon.ShouldSerializeContextualTabGroups())
                    ribbon.DirtyRibbonCaptionElement();
            }
        }

		private void SetPosition( int newPosition )
		{
			// The early return compares the request before clamping. A request that clamps back to
			// the current value still reaches the scroll handler.
			if ( this.position == newPosition )
				return;

			// With no content nothing limits the value, so even a negative position is stored.
			// Setting ContentElement clamps it later.
			if ( null == this.ContentElement )
			{
				this.position = newPosition;
			}
			else
			{
				// make sure the new position is not past the end of the element
				newPosition = Math.Min( this.MaxScrollPosition, newPosition );
				newPosition = Math.Max( 0, newPosition );

				this.position = newPosition;
			}

			// The handler receives the clamped position, not the requested one.
			if ( null != this.scrollHandler )
				this.scrollHandler( this.position );
        }

        #endregion Internal

        #region Protected

        #region DrawBackColor

		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// no-op - this step is handled by our child element
			return;
		}

		#endregion DrawBackColor

        #region PositionChildElements

		protected override void PositionChildElements()
		{
			// Children are rebuilt on every layout pass. The lazily created buttons, pin and
			// content area are reused, not recreated.
			this.ChildElements.Clear();

            Rectangle bounds = this.RectInsideBorders;

			ControlUIElementBase controlElement = this.ControlElement;
            // Without a control element nothing is laid out. The content area's children are
            // cleared so stale elements don't stay in it.
            if (null == controlElement)
            {
                // If the control element is null, clear the ChildElements of the content area as well.
                // 
                this.ContentAreaElement.ChildElements.Clear();

                return;
            }

			bool vertical = this.Orientation == Orientation.Vertical;
            int pagerButtonExtent = this.ribbon.Metrics.PagerButtonExtentResolved;
			bool isFlatMode = controlElement.UltraControl.IsFlatMode;
			// Layout order matters: the left/top button first, then the pin, then the right/bottom
			// button. Each one shrinks bounds, so later checks see only the space still free.
			if ( this.IsScrollButtonVisible( true, bounds.Size, isFlatMode ) )
			{
				if ( vertical )
				{
					this.LeftTopScrollElement.Rect = new Rectangle(
						bounds.X, bounds.Y, bounds.Width, pagerButtonExtent );
					bounds.Height -= pagerButtonExtent;
					bounds.Y += pagerButtonExtent;
				}
				else
				{
					this.LeftTopScrollElement.Rect = new Rectangle(
						bounds.X, bounds.Y, pagerButtonExtent, bounds.Height );
					bounds.Width -= pagerButtonExtent;
					bounds.X += pagerButtonExtent;
				}

                this.ChildElements.Add( this.LeftTopScrollElement );
            }
            else if ( this.ControlElement != null && this.ControlElement.ElementWithMouseCapture == this.LeftTopScrollElement )
                this.ControlElement.TerminateCapture();

            #region Pin Button

            // put the button when we are measuring the size of the child elements
            if (this.IsPinButtonVisible )
            {
                RibbonContentAreaPinButtonUIElement pinElement = this.PinElement;
                Size pinButtonSize = Infragistics.Win.Touch.TouchUtilities.AdjustForTouchMode(
                    this.Control, this.ribbon.ToolbarsManager.TouchMetricsEnabledResolved, pinElement.DefaultSize );

                // The pin sits in the bottom-right corner of the remaining bounds, inset by one
                // pixel. Only the extent along the scrolling axis is reduced for it.
                this.PinElement.Rect = new Rectangle( bounds.Right - 1 - pinButtonSize.Width, bounds.Bottom - 1 - pinButtonSize.Height, pinButtonSize.Width, pinButtonSize.Height );

                if ( vertical )
                    bounds.Height -= pinButtonSize.Height;
                else
                    bounds.Width -= pinButtonSize.Width;

                this.ChildElements.Add( pinElement );
            }

            #endregion // Pin Button

            // Measured on bounds that already exclude the left/top button and the pin, so this
            // call deducts no space for the left/top button a second time.
            if ( this.IsScrollButtonVisible( false, bounds.Size, isFlatMode ) )
			{
				if ( vertical )
				{
					this.RightBottomScrollElement.Rect = new Rectangle(
						bounds.X, bounds.Bottom - pagerButtonExtent, bounds.Width, pagerButtonExtent );
					bounds.Height -= pagerButtonExtent;
				}
				else
				{
					this.RightBottomScrollElement.Rect = new Rectangle(
						bounds.Right - pagerButtonExtent, bounds.Y, pagerButtonExtent, bounds.Height );
					bounds.Width -= pagerButtonExtent;
				}

                this.ChildElements.Add( this.RightBottomScrollElement );
            }
            else if ( this.ControlElement != null && this.ControlElement.ElementWithMouseCapture == this.RightBottomScrollElement )
                this.ControlElement.TerminateCapture();


			// The content area gets whatever is left after the buttons and the pin.
			this.ContentAreaElement.Rect = bounds;

            // This should be done after positioning everything legitimately because 
            // PositionChildElements functionality of the child elements may depend on
            // the other elements being positioned properly. Specifically in the following
            // scenario:
            //
            //		ribbon.WindowRegionElement.ContentAreaElement.PositionElementsHorizontally();
            //
            // If this element is positioned first, it will appear to the top right corner
			// of the window region since the other elements haven't been sized yet.
			this.ChildElements.Insert( 0, this.ContentAreaElement );
        }

		#endregion PositionChildElements

        #region CreateUIAutomationProvider

		/// <summary>
		/// Creates the UI automation provider stub (<see cref="UIElement.UIElementUIAProviderStub"/>).
		/// </summary>
		/// <returns>A newly-created provider stub.</returns>
		protected override System.Windows.Automation.Provider.IRawElementProviderFragment CreateUIAutomationProvider()
		{
			return new RibbonPagerAreaUIElementUiaProviderStub(this).Provider;
		}

		#endregion // CreateUIAutomationProvider
		#endregion Protected

		#endregion Methods

		#region UI Automation

		/// <summary>
		/// Returns whether the UIElement should be returned as part of UIAutomation model when UI Automation is enabled.
		/// </summary>
		public override bool IsUiaElement
		{
			get { return true; }
		}

		/// <summary>
		/// UI automation provider stub element responsible for exposing RibbonPagerAreaUIElement to the UI automation.
		/// </summary>
		public class RibbonPagerAreaUIElementUiaProviderStub : UIElement.UIElementUIAProviderStub, System.Windows.Automation.Provider.ISelectionProvider
		{
			#region Member Variables

			private bool isContentArea;

			#endregion // Member Variables

			#region Constructor

			internal RibbonPagerAreaUIElementUiaProviderStub( UIElement ribbonPagerAreaUIElement )
				: base( ribbonPagerAreaUIElement )
			{
				// Worked out once, at construction. It decides between the two fixed names used
				// for both the automation id and the default name.
				this.isContentArea = ribbonPagerAreaUIElement.GetAncestor( typeof( RibbonTabPageUIElement ) ) != null;
			}

			#endregion // Constructor

			#region Base Class Overrides

			#region CreateAutomationId

			/// <summary>
			/// Constructs the automation id that's identifies an element to UIA.
			/// </summary>
			/// <returns></returns>
			protected override string CreateAutomationId()
			{
				return this.isContentArea ? "Lower Ribbon" : "Ribbon Tabs";
			}

			#endregion // CreateAutomationId

			#region GetControlType

			/// <summary>
			/// Returns a value identifying automation control type for this particular element.
			/// </summary>
			/// <returns></returns>
			public override System.Windows.Automation.ControlType GetControlType()
			{
				return System.Windows.Automation.ControlType.Pane;
			}

			#endregion // GetControlType

			#region GetDefaultName

			/// <summary>
			/// Returns the default automation Name which would usually be the value of what's displayed on the screen.
			/// </summary>
			/// <returns></returns>
			protected internal override string GetDefaultName( )
			{
				return this.isContentArea ? "Lower Ribbon" : "Ribbon Tabs";
			}

			#endregion // GetDefaultName

			#region GetIsKeyboardFocusable

			/// <summary>
			/// Returns true if this element should support keyboard interface. Otherwise returns false.
			/// </summary>
			/// <returns></returns>
			protected override bool GetIsKeyboardFocusable()
			{
				return false;
			}

			#endregion // GetIsKeyboardFocusable

			#region GetOrientation

			/// <summary>
			/// Returns whether the contents of the associated control are arranged horizontally, vertically or in some other way. 
			/// </summary>
			/// <returns>A System.Windows.Automation.OrientationType enumeration value.</returns>
			protected internal override System.Windows.Automation.OrientationType GetOrientation()
			{
				// Maps the Windows Forms orientation onto the automation orientation. Anything not
				// vertical is reported as horizontal.
				return this.RibbonPagerAreaUIElement.Orientation == System.Windows.Forms.Orientation.Vertical ? System.Windows.Automation.OrientationType.Vertical : System.Windows.Automation.OrientationType.Horizontal;
			}

			#endregion // GetOrientation

			#endregion // Base Class Overrides

			#region Properties

			#region Private Properties

			private Ribbon Ribbon
			{
				get
				{
					UIElement uiElement = this.UIElement;
					if ( null != uiElement )
						return uiElement.GetContext( typeof( Ribbon ) ) as Ribbon;

					return null;
				}
			}

			private RibbonPagerAreaUIElement RibbonPagerAreaUIElement
			{
				get { return this.UIElement as RibbonPagerAreaUIElement; }
			}

			#endregion // Private Properties

			#endregion // Properties

			#region ISelectionProvider Members

			bool System.Windows.Automation.Provider.ISelectionProvider.CanSelectMultiple
			{
				get { return false; }
			}

			System.Windows.Automation.Provider.IRawElementProviderSimple[] System.Windows.Automation.Provider.ISelectionProvider.GetSelection()
			{
				Ribbon ribbon = this.Ribbon;
				RibbonTab selectedTab = ribbon.SelectedTab;

				// Always one entry, which is null when no tab is selected.
				return new System.Windows.Automation.Provider.IRawElementProviderSimple[] { null == selectedTab ? null : selectedTab.AutomationProviderStub.Provider };
			}

			bool System.Windows.Automation.Provider.ISelectionProvider.IsSelectionRequired
			{
				get { return true; }
			}

			#endregion // ISelectionProvider Members
		}
		#endregion // UI Automation

		internal delegate void ScrollPositionCallback( int newScrollPosition );
	}
}
