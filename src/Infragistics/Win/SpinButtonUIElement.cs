using System;
using System.Windows.Forms;
using System.Drawing;
namespace Infragistics.Win
{
    using Infragistics.Win.AppStyling;

    /// <summary>
    /// Represents the SpinButtonUIElement class which arranges spin buttons (typically used 
    /// in conjunction with editors that support spinning such as ultra combos and edits).
    /// </summary>
	public class SpinButtonUIElement : UIElement
    {
        #region NonPublicMembers
		private SpinScrollButtonUIElement buttonInc;
		private SpinScrollButtonUIElement buttonDec;
		private UIElementEventHandler uiElementEventHandler;
		private Orientation orientation;
		private int autoRepeatDelay;
		private int initialDelay;
		// Button elements that page up and down and jump to the minimum and maximum values.
		private SpinScrollButtonUIElement buttonPageInc;
		private SpinScrollButtonUIElement buttonPageDec;
		private SpinScrollButtonUIElement buttonMin;
		private SpinScrollButtonUIElement buttonMax;

        private UIRoleCache roleCache;
        private bool alwaysDrawHorizontalInTouchMode;
        #endregion
        #region NewCode

        /// <summary>
        /// Constructor
        /// </summary>
    public SpinButtonUIElement( Orientation orientation, UIElement parent, int autoRepeatDelay, int initialDelay )
        : this( orientation, parent, autoRepeatDelay, initialDelay, SpinButtonTypes.NextOrPreviousItem, 1, 5, false )
    {
    }

        internal const bool DEFAULT_accelerationEnabled = false;
        internal const int DEFAULT_accelerationThreshold = 10;
        internal const int DEFAULT_acceleratedInterval = 1;
        private bool accelerationEnabled;
        private SpinButtonTypes spinButtons = SpinButtonTypes.NextOrPreviousItem;
        private int accelerationThreshold = DEFAULT_accelerationThreshold;
        private int acceleratedInterval = DEFAULT_acceleratedInterval;

		/// <summary>
		/// Constructor
		/// </summary>
    public SpinButtonUIElement( Orientation orientation, UIElement parent, int autoRepeatDelay, int initialDelay,
        SpinButtonTypes spinButtons, int acceleratedInterval = DEFAULT_acceleratedInterval, int accelerationThreshold = 5, bool accelerationEnabled = DEFAULT_accelerationEnabled )
            : base( parent )
		{
			this.spinButtons = spinButtons;
			this.orientation = orientation;
			this.initialDelay = initialDelay;
			this.autoRepeatDelay = autoRepeatDelay;
            // Initialize the acceleration settings before the button elements are created.
            //
            this.InitializeAccelerationSettings( acceleratedInterval, accelerationThreshold, accelerationEnabled );
			
			this.ResetSpinButtons();
		}

        /// <summary>
        /// Spin button representing positive increment.
        /// </summary>
        protected SpinScrollButtonUIElement IncrementSpinButton
        {
            get
            {
                return this.buttonInc;
            }
        }

        /// <summary>
        /// Spin button representing negative increment.
        /// </summary>
        protected SpinScrollButtonUIElement DecrementSpinButton
        {
            get
            {
                return this.buttonDec;
            }
        }

        /// <summary>
        /// Spin button representing positive page increment.
        /// </summary>
        protected SpinScrollButtonUIElement IncrementPageSpinButton
        {
            get
            {
                return this.buttonPageInc;
            }
        }

        /// <summary>
        /// Spin button representing negative page increment. 
        /// </summary>
        protected SpinScrollButtonUIElement DecrementPageSpinButton
        {
            get
            {
                return this.buttonPageDec;
            }
        }

        /// <summary>
        /// Spin button representing minimum value.
        /// </summary>
        protected SpinScrollButtonUIElement MinSpinButton
        {
            get
            {
                return this.buttonMin;
            }
        }

        /// <summary>
        /// Spin button representing maximum value.
        /// </summary>
        protected SpinScrollButtonUIElement MaxSpinButton
        {
            get
            {
                return this.buttonMax;
            }
        }

        /// <summary>
        /// Element orientation (vertical or horizontal).
        /// </summary>
        public Orientation Orientation
        {
            get
            {
                return this.orientation;
            }
            set
            {
                if ( this.orientation == value )
                    return;
				
                this.orientation = value;
                this.ResetSpinButtons();
            }
        }


        /// <summary>
        /// SpinButtonTypes determines what spin buttons are visible.
        /// </summary>
        public SpinButtonTypes SpinButtonTypes
        {
            get
            {
                return this.spinButtons;
            }
            set
            {
                if ( this.spinButtons == value )
                    return;

                this.spinButtons = value;

                this.ResetSpinButtons();
                DirtyChildElements( !IsDrawing );
            }
        }

		/// <summary>
		/// Resets the spin button.
		/// </summary>
		protected void ResetSpinButtons()
		{
            // Despite its name, horiz is true only for Vertical orientation, so a vertical element
            // gets Up/Down buttons and a horizontal one gets Left/Right.
            bool horiz = this.Orientation == Orientation.Vertical;
            // The increment, page-increment and max buttons always take the bigEnd direction; the
            // decrement, page-decrement and min buttons take smallEnd.
            ScrollButton bigEnd = horiz ? ScrollButton.Up : ScrollButton.Right;
            ScrollButton smallEnd = horiz ? ScrollButton.Down : ScrollButton.Left;
		
			// Use the SpinButtonTypes enum to figure out which buttons to show and which to hide.

			// Spin Increment
			if( 0 != (this.SpinButtonTypes & SpinButtonTypes.NextOrPreviousItem) )
			{
                // Existing buttons are reinitialized rather than recreated, so the click handler
                // is attached only once per button instance.
                this.CreateSpinButtonElement( ref this.buttonInc, bigEnd, SpinButtonTypes.NextOrPreviousItem );
                this.CreateSpinButtonElement( ref this.buttonDec, smallEnd, SpinButtonTypes.NextOrPreviousItem );
			}
			// Destroy the element since it is not needed
			else
			{
				// Destroyed buttons are set to null, and a later reset creates fresh instances
				// with the click handler attached again.
				this.DestroySpinButtonElement( ref this.buttonInc );
				this.DestroySpinButtonElement( ref this.buttonDec );
			}

			// Page Increment
			if( 0 != (this.SpinButtonTypes & SpinButtonTypes.NextOrPreviousPage) )
			{
                this.CreateSpinButtonElement( ref this.buttonPageInc, bigEnd, SpinButtonTypes.NextOrPreviousPage );
                this.CreateSpinButtonElement( ref this.buttonPageDec, smallEnd, SpinButtonTypes.NextOrPreviousPage );
			}
			// Destroy the element since it is not needed
			else
			{
				this.DestroySpinButtonElement( ref this.buttonPageInc );
				this.DestroySpinButtonElement( ref this.buttonPageDec );
			}

			// Min/Max Values
			if( 0 != (this.SpinButtonTypes & SpinButtonTypes.FirstOrLast) )
			{
                // Max is created before the AutoScrollEnabled lines below, which assume both min
                // and max are non-null at that point.
                this.CreateSpinButtonElement( ref this.buttonMax, bigEnd, SpinButtonTypes.FirstOrLast );
                this.CreateSpinButtonElement( ref this.buttonMin, smallEnd, SpinButtonTypes.FirstOrLast );

				// We don't need auto-scrolling with Minimum and Maximum buttons.
				this.buttonMax.AutoScrollEnabled = false; 
				this.buttonMin.AutoScrollEnabled = false;
			}
			// Destroy the element since it is not needed
			else
			{
				this.DestroySpinButtonElement( ref this.buttonMax );
				this.DestroySpinButtonElement( ref this.buttonMin );
			}

			
		}
		
        /// <summary>
        /// Creates spin scroll button.
        /// </summary>
        /// <param name="direction">Direction of the button.</param>
        /// <param name="autoRepeatDelay">Auto repeat delay in milliseconds.</param>
        /// <param name="initialDelay">Initial delay in milliseconds.</param>
        /// <param name="buttonType">Type of the spin button.</param>
        /// <returns>The new spin scroll button element.</returns>
        protected virtual SpinScrollButtonUIElement CreateSpinScrollButton(
			ScrollButton direction, int autoRepeatDelay, int initialDelay, SpinButtonTypes buttonType )
		{
			return new SpinScrollButtonUIElement( this, direction, autoRepeatDelay, initialDelay, buttonType );
		}

        /// <summary>
        /// When spinButton is null this creates the button and subscribes the click handler.
        /// Otherwise it reapplies direction, delays and type to the existing button. Either way the
        /// acceleration settings and the enabled state are refreshed.
        /// </summary>
        private void CreateSpinButtonElement(ref SpinScrollButtonUIElement spinButton,  ScrollButton direction, SpinButtonTypes spinButtonType)
		{
			if (spinButton == null)
			{
                // Creation goes through the virtual CreateSpinScrollButton so derived elements can
                // supply their own button subclass.
                spinButton = this.CreateSpinScrollButton( direction, this.autoRepeatDelay, this.initialDelay, spinButtonType );

                spinButton.ElementClick += this.ElementClickHandler;
			}
			else
			{
				spinButton.Initialize( direction, this.autoRepeatDelay, this.initialDelay );
                spinButton.SpinButtonType = spinButtonType;
			}

            // Initialize the acceleration settings.
            //
            this.InitializeAccelerationSettings( spinButton );

            // The enabled state is computed here at creation, again in AddButton during layout,
            // and again after every click.
            spinButton.Enabled = this.CanSpin( direction, spinButtonType );
		}

		/// <summary>
		/// Unsubscribing before nulling the field keeps a discarded button from calling
		/// OnElementClick if it is still referenced elsewhere.
		/// </summary>
		private void DestroySpinButtonElement(ref SpinScrollButtonUIElement spinButton)
		{
			if (spinButton == null)
				return;

            spinButton.ElementClick -= this.ElementClickHandler;

			spinButton.Enabled = false;
			spinButton = null;
		}
		
		/// <summary>
		/// The function which will initialize an appearance structure based on the properties in this element
		/// The properties which are being resolved must be set in requestedPropFlags or they will be ignored.
		/// For inherited elements this function will be called and the element will be given 
		/// the opportunity to put in its values first.  Then the base element version is called where the 
		/// control and other elements are given a chance to fill in the properties they want.
		/// </summary>
		/// <param name="appearance">The AppearanceData structure which will be filled out with the resolved property values</param>
		/// <param name="requestedPropFlags">Flags which indicate the properties which are to be resolved</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags)
		{
            // if we get to this element and we still haven't been asked to resolve 
            // the back color flag then default it here to the control background color
            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && (AppearancePropFlags.BackColor & requestedPropFlags) != 0)
            {
                // Office2013 style buttons are drawn over a transparent background.
                // 
                if ( this.ButtonStyle == UIElementButtonStyle.Office2013Button )
                    appearance.BackColor = Color.Transparent;
                else
                    appearance.BackColor = SystemColors.Control;
                // Clearing the flag marks BackColor as resolved so later stages do not overwrite
                // it.
                requestedPropFlags &= ~AppearancePropFlags.BackColor;
            }
			
            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) && (AppearancePropFlags.ForeColor & requestedPropFlags) != 0)
            {
                appearance.ForeColor = SystemColors.ControlText;
                requestedPropFlags &= ~AppearancePropFlags.ForeColor;
            }
		}

		/// <summary>
        /// Used to position the child elements of this element.
        /// </summary>
		protected override void PositionChildElements()
        {
            // The child list is rebuilt on every layout; buttons that have been destroyed simply
            // drop out because AddButton ignores null.
            this.ChildElements.Clear();   

            Rectangle r = this.RectInsideBorders;

            // An empty or negative inner rectangle leaves the element with no children.
            if ( r.Width <= 0 || r.Height <= 0 )
                return;

            bool needPositiveIncrement = 0 != ( SpinButtonTypes.NextOrPreviousItem & this.SpinButtonTypes );
            bool needPositivePage = 0 != ( SpinButtonTypes.NextOrPreviousPage & this.SpinButtonTypes );
            bool needMinMax = 0 != ( SpinButtonTypes.FirstOrLast & this.SpinButtonTypes );
            int buttonCount = 0;
            if ( needPositiveIncrement ) buttonCount += 2;
            if ( needPositivePage ) buttonCount += 2;
            // Each enabled type contributes a pair of buttons, so buttonCount is 0, 2, 4 or 6.
            if ( needMinMax ) buttonCount += 2;

            UIElement ce = this.ContainedElement;

            if ( 0 == buttonCount && null == ce )
                return;

            // The layout uses OrientationResolved, while ResetSpinButtons uses Orientation. In
            // touch mode with AlwaysDrawHorizontalInTouchMode set, Up/Down buttons can therefore
            // be laid out side by side.
            bool vertical = this.OrientationResolved == Orientation.Vertical;

            // get the rect to lay the buttons into
			int buttonExtent = vertical ? r.Height : r.Width;

            int containedElementExtent = 0;

            // get the size of the element to take out of the rect for the non-buttons
            if ( null != ce )
            {
                // Only a derived element that supplies ContainedElement reserves space here; the
                // base implementation returns 0.
                containedElementExtent = this.GetContainedElementExtent( buttonCount, buttonExtent );
            }
			
			if ( buttonCount > 0 )
			{
				int availableExtent = buttonExtent - containedElementExtent;

				// Integer division drops the remainder, for example 50 / 6 = 8 with 2 pixels left
				// over. extraExtent stays 0, so that remainder is left in r after the buttons are
				// placed.
				int buttonBaseWidth = availableExtent / buttonCount;

				int extraExtent = 0;

                Size buttonSize = vertical ? new Size( r.Width, buttonBaseWidth ) : new Size( buttonBaseWidth, r.Height );

				// Buttons are placed in pairs from the outside inward: min/max outermost, then
				// page, then item. Each pair splits between the two ends of r.
				if ( needMinMax )
				{
					// add the min button
					this.AddButton( this.buttonMin, vertical, !vertical, ref r, buttonSize, ref extraExtent );
					this.AddButton( this.buttonMax, vertical, vertical, ref r, buttonSize, ref extraExtent );
				}

				if ( needPositivePage )
				{
					this.AddButton( this.buttonPageDec, vertical, !vertical, ref r, buttonSize, ref extraExtent );
					this.AddButton( this.buttonPageInc, vertical, vertical, ref r, buttonSize, ref extraExtent );
				}

				if ( needPositiveIncrement )
				{
					this.AddButton( this.buttonDec, vertical, !vertical, ref r, buttonSize, ref extraExtent );
					this.AddButton( this.buttonInc, vertical, vertical, ref r, buttonSize, ref extraExtent );
				}
			}


			// Whatever remains of r after the buttons have been placed, including any division
			// remainder, goes to the contained element.
			if ( r.Width > 0 && r.Height > 0 && null != ce )
			{
				ce.Rect = r;
				this.ChildElements.Add( ce );
			}
		}

        /// <summary>
        /// AddButton carves size off one end of workRect and shrinks workRect by that amount. While
        /// extraExtent is positive it adds one pixel to the button and decrements the counter.
        /// </summary>
        private void AddButton(SpinScrollButtonUIElement element, bool vertical, bool near, ref Rectangle workRect, Size size, ref int extraExtent )
		{

			if (element == null)
				return;

			Rectangle rect;

			if ( vertical )
			{
				if ( extraExtent > 0 )
				{
					// size is a value-type copy, so this extra pixel affects only this one button.
					size.Height ++;
					--extraExtent;
				}

				if (near)
				{
					rect = new Rectangle( workRect.Left, workRect.Top, size.Width, size.Height);
					workRect.Y += size.Height;
					workRect.Height -= size.Height;
				}
				else
				{
					// A far-end placement only reduces the extent because the origin of workRect
					// stays where it is; near placements also move the origin.
					rect = new Rectangle( workRect.Left, workRect.Bottom - size.Height, size.Width, size.Height);
					workRect.Height -= size.Height;
				} 
			}
			else
			{
				if ( extraExtent > 0 )
				{
					size.Width ++;
					--extraExtent;
				}

				if (near)
				{
					rect = new Rectangle( workRect.Left, workRect.Top, size.Width, size.Height);
					workRect.X += size.Width;
					workRect.Width -= size.Width;
				}
				else
				{
					rect = new Rectangle( workRect.Right - size.Width, workRect.Top, size.Width, size.Height);
					workRect.Width -= size.Width;
				} 
			}

			// The enabled state is reevaluated at each layout because the derived CanSpin may
			// depend on a value that has changed since creation.
			element.Enabled = this.CanSpin( element.Direction, element.SpinButtonType );
			
			element.Rect = rect;

			this.ChildElements.Add( element );
		}
		#region UIRole Support
		/// <summary>
		/// Returns a <see cref="AppStyling.UIRole"/> instance.
		/// </summary>
		public override UIRole UIRole
		{
			get
			{
                // The role is looked up once and then reused while the cache is non-empty.
                if ( roleCache.IsEmpty )
                    roleCache = new UIRoleCache( this, "SpinButton" );
                return roleCache.Role;
			}
		}
        #endregion

		private UIElementEventHandler ElementClickHandler
		{
			get
			{
				// Caching a single delegate instance lets DestroySpinButtonElement unsubscribe
				// with -=, which requires an equal delegate.
				if ( this.uiElementEventHandler == null )
					this.uiElementEventHandler = new UIElementEventHandler( this.OnElementClick );

				return this.uiElementEventHandler;
			}
		}

		private void OnElementClick(object sender, UIElementEventArgs e)
		{
			SpinScrollButtonUIElement clickedButton = e.Element as SpinScrollButtonUIElement;

			if ( null == clickedButton )
				return;

			SpinButtonTypes buttonType = clickedButton.SpinButtonType;

			// Item clicks go through the single-argument overload so overrides of either
			// SpinButtonClick overload are honoured.
			if ( buttonType == SpinButtonTypes.NextOrPreviousItem )
				this.SpinButtonClick( clickedButton.Direction );
			else
				this.SpinButtonClick( clickedButton.Direction, buttonType );

			// After a click every existing button is re-enabled or disabled, since reaching a
			// limit in one direction changes what the others can do.
			if ( this.buttonDec != null )
				this.buttonDec.Enabled = this.CanSpin( this.buttonDec.Direction );

			if ( this.buttonInc != null )
				this.buttonInc.Enabled = this.CanSpin( this.buttonInc.Direction );

			if ( this.buttonMax != null )
				this.buttonMax.Enabled = this.CanSpin( this.buttonMax.Direction, this.buttonMax.SpinButtonType );

			if ( this.buttonMin != null )
				this.buttonMin.Enabled = this.CanSpin( this.buttonMin.Direction, this.buttonMin.SpinButtonType );

			if ( this.buttonPageDec != null )
				this.buttonPageDec.Enabled = this.CanSpin( this.buttonPageDec.Direction, this.buttonPageDec.SpinButtonType );

			if ( this.buttonPageInc != null )
				this.buttonPageInc.Enabled = this.CanSpin( this.buttonPageInc.Direction, this.buttonPageInc.SpinButtonType );
		}

		/// <summary>
		/// Virtual function called when a spin button is pressed.
		/// </summary>
		/// <param name="direction">indicates what scrollButton was pressed.</param>
		protected virtual void SpinButtonClick( ScrollButton direction )
		{
			this.SpinButtonClick( direction, SpinButtonTypes.NextOrPreviousItem );
		}

		/// <summary>
		/// Defining this virtual function allows the developer to make a determination regarding whether the element should be enabled or not.
		/// </summary>
		/// <param name="direction">indicates what scrollButton the CanSpin function is depending on for the result.</param>
		/// <returns>Returns true if the spin button is enabled.</returns>
		protected virtual bool CanSpin( ScrollButton direction )
		{
			return this.CanSpin( direction, SpinButtonTypes.NextOrPreviousItem );
		}

        #region SpinButtonClickRepeatSupport

		/// <summary>
		/// Virtual function called when a spin button is pressed.
		/// </summary>
		/// <param name="direction">Indicates what spin button was pressed.</param>
		/// <param name="buttonType">Indicates what type of a spin button was pressed.</param>
        protected virtual void SpinButtonClick( ScrollButton direction, SpinButtonTypes buttonType )
        {
        }

		/// <summary>
		/// Determines whether the spin button of the given direction and type should be enabled.
		/// </summary>
		/// <param name="direction">Indicates the direction of the spin button.</param>
		/// <param name="buttonType">Indicates the type of the spin button.</param>
		/// <returns>Returns true if the spin button is enabled.</returns>
        protected virtual bool CanSpin( ScrollButton direction, SpinButtonTypes buttonType )
        {
            // By default every button stays enabled; derived elements override this to disable
            // buttons at a limit.
            return true;
        }

        #endregion SpinButtonClickRepeatSupport

        #region ButtonStyle

        internal protected virtual UIElementButtonStyle ButtonStyle
        {
            get
            {
                // The style resolves to Button when it is Default.
                return StyleUtilities.GetResolvedButtonStyle( this, UIElementButtonStyle.Default, UIElementButtonStyle.Button );
            }
        }

        #endregion // ButtonStyle

        #region SpinButtonAppearances

        internal protected virtual bool DrawThemedSpinButton( ref UIElementDrawParams drawParams )
        {
            return this.DrawSpinButton( ref drawParams, true );
        }

        internal protected virtual bool DrawSpinButtonForeground( ref UIElementDrawParams drawParams )
        {
            return this.DrawSpinButton( ref drawParams, false );
        }

        private bool DrawSpinButton( ref UIElementDrawParams drawParams, bool themed )
        {
            SpinScrollButtonUIElement element = drawParams.Element as SpinScrollButtonUIElement;

            if ( null == element )
                return false;
            
            if ( themed )
            {
                UIElementButtonState buttonState = element.ButtonState;

                Orientation orientation = element.Direction == ScrollButton.Left || element.Direction == ScrollButton.Right
                    ? Orientation.Horizontal : Orientation.Vertical;

                // When the themed thumb cannot be drawn the method returns false and the caller
                // falls back to its own drawing path.
                if ( !XPThemes.ScrollBar.DrawScrollThumb( orientation, ref drawParams, 
                    element.Rect, drawParams.InvalidRect, buttonState, false ) )
                {
                    return false;
                }
            }

            // The color used to replacing mask colors in the thumb image.
            Color colorToUse = this.GetReplacementColor( ref drawParams, element.Enabled );

            return ScaledImageDrawingHelper.DrawSpinButton( ref drawParams, themed, 0, colorToUse, null );
        }

        internal protected virtual bool ResolveSpinScrollButtonAppearance( ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps, SpinScrollButtonUIElement childElement )
        {
            // Returning false tells the child button to use its own appearance resolution.
            return false;
        }
        #endregion // SpinButtonAppearances

        #region Contained Element

        /// <summary>
        /// For internal use only.
        /// </summary>
        protected virtual UIElement ContainedElement
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <param name="buttonCount">Number of spin buttons.</param>
        /// <param name="totalExtent">Total extent available.</param>
        /// <returns>Extent reserved for the contained element.</returns>
        protected virtual int GetContainedElementExtent( int buttonCount, int totalExtent )
        {
            return 0;
        }

        #endregion // Contained Element

        #region OrientationResolved

        internal Orientation OrientationResolved
        {
            get
            {
                // Horizontal is forced only when both the flag is set and touch metrics are
                // active.
                if ( this.AlwaysDrawHorizontalInTouchMode && this.AreTouchMetricsEnabled )
                    return Orientation.Horizontal;

                return this.Orientation;
            }
        }

        #endregion // OrientationResolved

        #region AlwaysDrawHorizontalInTouchMode

        /// <summary>
        /// For internal use only.
        /// </summary>
        protected internal bool AlwaysDrawHorizontalInTouchMode
        {
            get
            {
                return this.alwaysDrawHorizontalInTouchMode;
            }
            set
            {
                this.alwaysDrawHorizontalInTouchMode = value;
            }
        }

        #endregion // AlwaysDrawHorizontalInTouchMode

        #region IsMouseOver

        internal bool IsMouseOver
        {
            get
            {
                ControlUIElementBase controlElement = this.ControlElement;

                if ( null != controlElement )
                {
                    // The mouse position is in control client coordinates, which are the same
                    // coordinates Contains uses for this element's Rect.
                    Point clientLocation = controlElement.CurrentMousePosition;                    

                    return this.Contains( clientLocation );
                }

                return false;
            }
        }

        #endregion // IsMouseOver

        #region AccelerationSettings

        internal void InitializeAccelerationSettings( int acceleratedInterval, int accelerationThreshold, bool accelerationEnabled )
        {
            this.acceleratedInterval = acceleratedInterval;
            this.accelerationThreshold = accelerationThreshold;
            this.accelerationEnabled = accelerationEnabled;

            // Only buttons currently in ChildElements are updated here. Buttons not yet laid out
            // receive the settings when CreateSpinButtonElement runs.
            foreach(UIElement element in this.ChildElements)
            {
                SpinScrollButtonUIElement spinButton = element as SpinScrollButtonUIElement;
                if ( null == spinButton )
                    continue;

                this.InitializeAccelerationSettings( spinButton);
            }
        }

        private void InitializeAccelerationSettings( SpinScrollButtonUIElement spinButton )
        {
            spinButton.AcceleratedInterval = this.acceleratedInterval;
            spinButton.AccelerationThreshold = this.accelerationThreshold;
            spinButton.AccelerationEnabled = this.accelerationEnabled;
        }

        #endregion // AccelerationSettings

        #region Spin Settings

        internal void InitializeSpinSettings( int initialDelay, int autoRepeatDelay )
        {
            // Buttons are only reinitialized when a delay has actually changed, which avoids
            // needless rebuilding.
            bool repositionElements = false;

            if ( this.initialDelay != initialDelay )
            {
                this.initialDelay = initialDelay;
                repositionElements = true;
            }

            if ( this.autoRepeatDelay != autoRepeatDelay )
            {
                this.autoRepeatDelay = autoRepeatDelay;
                repositionElements = true;
            }
            
            if ( repositionElements )
                this.ResetSpinButtons( );
        }

        // Initializes the spin and acceleration settings without changing the constructor's signature.
        // 
        public void InitializeSpinButtonSettings( 
            int initialDelay, int autoRepeatDelay, int acceleratedInterval, int accelerationThreshold, bool accelerationEnabled )
        {
            // Acceleration is stored before the spin settings so that a reset triggered by changed
            // delays passes the new acceleration values to the buttons.
            this.InitializeAccelerationSettings( acceleratedInterval, accelerationThreshold, accelerationEnabled );
            this.InitializeSpinSettings( initialDelay, autoRepeatDelay );
        }

        #endregion // Spin Settings

        #region RightToLeft
        
        /// <summary>
        /// For internal use only.
        /// </summary>
        public override RightToLeft RightToLeft
        {
            get
            {
                return base.RightToLeft;
            }
        }

        #endregion // RightToLeft

        #region IsPressed

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <returns>True if the mouse active state of the child elements was determined, otherwise false.</returns>
        protected internal virtual bool TryGetChildElementsMouseActive( out bool isMouseActive )
        {
            isMouseActive = false;
            return false;
        }

        #endregion // IsPressed

        #region GetReplacementColor

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <param name="drawParams">Draw parameters.</param>
        /// <param name="enabled">Whether the spin button is enabled.</param>
        /// <returns>The color used to draw the spin button arrow.</returns>
        protected virtual Color GetReplacementColor( ref UIElementDrawParams drawParams, bool enabled )
        {
            if ( !enabled )
                return SystemColors.GrayText;

            return SystemColors.ControlText;
        }

        #endregion // GetReplacementColor

        #region GetRoleInfoMatrix

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <returns>The role information matrix, or null to use the default one.</returns>
        protected internal virtual object[] GetRoleInfoMatrix( )
        {
            return null;
        }

        #endregion // GetRoleInfoMatrix

        #endregion
    }
}
