using System;
using System.Threading;
using System.Drawing;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win
{
	/// <summary>
	/// ScrollButtonUIElement is a UIElement that represents a scrollbar scroll button.
	/// </summary>
	/// <remarks>
	/// <p><b>Note</b>: The arrow indicator's appearance is governed by the element's ButtonStyle property of <see cref="Infragistics.Win.UIElementButtonStyle">UIElementButtonStyle</see>.</p>
	/// </remarks>

	public class ScrollButtonUIElement : ButtonUIElementBase
	{
		#region Static
		/// <summary>
		/// The timer and its state are static, so only one scroll button across all instances
		/// auto-repeats at a time; starting one stops any other.
		/// </summary>
		private static System.Threading.Timer systemTimer = null;
		/// <summary>
		/// A new identity is made for each timer, so late ticks from a disposed timer are
		/// recognized and ignored.
		/// </summary>
		private static object TimerIdentification = null;
		/// <summary>
		/// Holds the pending marshalled click, so at most one click waits on the message loop at a
		/// time.
		/// </summary>
		private static IAsyncResult lastAsyncResult = null;
		private static bool verifyMouseIsDownInTick = false;

		// Because multiple instances of this class may be created, we need to
		// have a synchronization object that is static
		private static object TimerSynchronization = new object();
		#endregion Static

		#region Private Vars

		/// <summary>
		/// Values in milliseconds; the initial delay applies before the first repeat and the
		/// interval between later ones.
		/// </summary>
		private int autoFireInterval					= 250;
		private int accelerationThreshold				= 5;
		/// <summary>
		/// After the threshold number of clicks, repeats come every millisecond unless changed.
		/// </summary>
		private int acceleratedInterval					= 1;
		private bool accelerationEnabled				= false;

		private int clickCount							= 0;
		private System.Windows.Forms.ScrollButton		scrollButtonType;
		private bool fillScrollArrow					= true;
		private bool autoScrollEnabled					= true;
		private bool priorityScrolling;
		private int initialAutoRepeatDelay				= 250;
		#endregion Private Vars

		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent UIElement</param>
		/// <param name="scrollButtonType">Type of button: up|down|left|right.</param>
		public ScrollButtonUIElement(UIElement parent, ScrollButton scrollButtonType) : base(parent)
		{
			this.scrollButtonType = scrollButtonType;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent UIElement</param>
		/// <param name="scrollButtonType">Type of button</param>
		/// <param name="autoFireRepeatInterval">Interval at which auto scroll occurs.</param>
		public ScrollButtonUIElement(UIElement parent, ScrollButton scrollButtonType, int autoFireRepeatInterval)
			: base(parent)
		{
			this.autoFireInterval = autoFireRepeatInterval;
			this.scrollButtonType = scrollButtonType;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent UIElement</param>
		/// <param name="scrollButtonType">Type of button</param>
		/// <param name="autoFireRepeatInterval">Interval at which auto scroll occurs.</param>
		/// <param name="initialAutoRepeatDelay">Initial interval at which auto scroll occurs.</param>
		public ScrollButtonUIElement(UIElement parent, 
			ScrollButton scrollButtonType, 
			int autoFireRepeatInterval,
			int initialAutoRepeatDelay) 
			: base(parent)
		{
			this.Initialize(scrollButtonType, autoFireRepeatInterval, initialAutoRepeatDelay);
		}
		#endregion Constructors

		#region Protected Properties
        /// <summary>
        /// Gets whether the element draws an image background.
        /// </summary>
		protected virtual bool DrawsImageBackground
		{
			get
			{
				return false;
			}
		}
		#endregion Protected Properties

		#region Methods
		protected override void PositionChildElements()
		{			
		}

		/// <summary>
		/// Overridable method that is called after the mouse button has been clicked
		/// </summary>
		protected internal override void OnClick()
		{
			// A real left click fires the event only while enabled; with enter-scrolling, timer
			// ticks arrive without a button press and perform the click instead.
			if (this.leftButtonDown && this.Enabled)
			{
				this.FireClickEvent();
			}
            else if (this.AutoScrollOnMouseEnter && ScrollButtonUIElement.IsTimerActive)
            {
                this.PerformClick();
            }
			
			base.OnClick();

			// Every click, timer-driven or not, counts toward the acceleration threshold.
			this.clickCount++;

			// Switch to the accelerated interval once the threshold has been reached.
			//
			if (this.ShouldAccelerate() && ScrollButtonUIElement.systemTimer != null )
				ScrollButtonUIElement.systemTimer.Change( this.acceleratedInterval, this.acceleratedInterval );

            // A button that becomes disabled, for example at the end of the scroll range, stops
            // its own repeating.
            if (!this.Enabled)
                this.StopTimer();
		}

		/// <summary>
		/// Called when the mouse is pressed.
		/// </summary>
		/// <param name="e">Provides information about the mouse event.</param>
		/// <param name="adjustableArea">Whether the position is in the adjustable area or not.</param>
		/// <param name="captureMouseForElement">Returns the element that wants to capture mouse</param>
		/// <returns></returns>
		protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			// If the scroll buttons scroll when the mouse enters, we never handle the mouse-down.
			if (this.AutoScrollOnMouseEnter)
                return false;

			// If the mouse is pressed, Fire the click event
			bool result = base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);			

			// Fire click Only if left button is clicked and the click hasn't been consumed
			if (e.Button != MouseButtons.Left || result == false)
				return result;

			// if we can't click the button don't capture the mouse and don't start the timer
			if (this.CanClickButton == false)
				return result;

			// The immediate click plus the timer give one scroll at once, then repeats after the
			// initial delay.
			if (captureMouseForElement != null && AutoScrollEnabled)
			{
				this.OnClick();
				this.StartTimer();
			}

			return result;
		}
        /// <summary>
        /// Overriden. Called when the mouse button is released.
        /// </summary>
        /// <param name="e">A <see cref="System.Windows.Forms.MouseEventArgs"/> ojbect that contains the event data.</param>
        /// <remarks>
        /// <p class="body">Gets called when the mouse button is released. The base class method calls its control container's <see cref="ControlUIElementBase.RaiseMouseUpEvent">RaiseMouseUpEvent</see> on its container and returns the bool value indicating whether the event was consumed or not.</p>
        /// </remarks>
        /// <returns>True if the mouse up event is consumed, false otherwise.</returns>
        protected internal override bool OnMouseUp(MouseEventArgs e)
        {
            // Without auto-scroll the base handling is left intact.
            if (this.AutoScrollEnabled == false)
            {
				return base.OnMouseUp(e);
            }

            // At this point, forget about remembering the button state.
            this.ResetButtonState();

            base.OnMouseUp(e);

            // Make sure we stop the timer if the mouse is not over the button
            // or we don't autoscroll on mouseenter
            if (this.IsMouseOver == false || this.AutoScrollOnMouseEnter == false)
                this.StopTimer();

            // Always reports the mouse-up as consumed once auto-scroll is on.
            return true;
        }

		/// <summary>
		/// Overridden. Draws the foreground of the element
		/// </summary>
		/// <param name="drawParams"><see cref="UIElementDrawParams"/> that contain information required for drawing.</param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Rectangle rect = this.Rect;
			UIElementButtonStyle buttonStyle = this.ButtonStyle;

			if (buttonStyle == UIElementButtonStyle.WindowsXPCommandButton)
			{
                drawParams.DrawXPStyleArrowIndicator(this.scrollButtonType, this.ButtonState, rect);
			}
			else
			{
				// A missing scrollbar ancestor or scroll look falls back to the default arrow
				// drawing.
				switch ((this.GetAncestor(typeof(ScrollBarUIElement)) as ScrollBarUIElement)?.ScrollLook?.ViewStyle ?? 0)
				{
					case ScrollBarViewStyle.Windows8:
						drawParams.DrawWindows8ArrowIndicator(this.scrollButtonType, rect, Size.Empty, false, false);
						break;

					default:
						drawParams.DrawArrowIndicator(this.scrollButtonType, rect, rect.Size, this.ButtonState, buttonStyle, this.ButtonType,
							this.BaseArrowSizeOnSystemSize, false, !this.DrawFilledScrollArrow);
						break;
				}
			}
		}

		/// <summary>
		/// Overridden. Method is called when the addin has to paint the element.
		/// </summary>
		/// <param name="drawParams">Draw params that contains information required for drawing.</param>
		/// <returns></returns>
		/// <remarks>
		/// <p class="body">Gets called if the <see cref="UIElementDrawParams.UseVisualStyles"/> property of the UIElementDrawParams passed in is true and the <see cref="UIElement.InitializeThemeInfo"/> method initialized the UIElement's ThemeHandle and ThemePart to the appropriate values for this kind of element (refer to the documentation for the InitializeThemeInfo method for more information). In the DrawParams the relevant properties are the following: <see cref="UIElementDrawParams.GraphicsContext"/>, 
		/// <see cref="UIElement.Rect"/>, <see cref="UIElementDrawParams.InvalidRect"/>, 
		/// <see cref="UIElement.WindowsThemeElementState"/>, <see cref="UIElement.ThemeHandle"/> and <see cref="UIElement.ThemePart"/>.</p> 
		/// </remarks>
		protected override bool DrawTheme(ref UIElementDrawParams drawParams)
		{
			return XPThemes.ScrollBar.DrawScrollButton(this.scrollButtonType, 
				ref drawParams, 
				this.Rect, 
				drawParams.InvalidRect, 
				this.ButtonState);
		}
		#endregion Methods

		#region Properties (Protected)

		/// <summary>
		/// Gets whether the arrow size is based on the system size.
		/// </summary>		
		protected virtual bool BaseArrowSizeOnSystemSize
		{
			get { return true; }
		}
		#endregion Properties (Protected)

		#region Properties (Public)
        /// <summary>
        /// Determines whether after a mouse capture is setup for an element, pressing escape will cancel the capture. 
        /// </summary>
        public override bool CancelCaptureOnEscape
        {
            get
            {
                // Escape does not end a held-down scroll.
                return false;
            }
        }

        /// <summary>
        /// AutoScrollEnabled property for the scroll button. If set to true, the click is
        /// repeated while the left mouse button is held down over the button.
        /// </summary>
        public bool AutoScrollEnabled
        {
            get
            {
                return this.autoScrollEnabled;
            }

            set
            {
                if (this.autoScrollEnabled == value)
                    return;

                this.autoScrollEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the scroll arrow is drawn filled.
        /// </summary>
        public virtual bool DrawFilledScrollArrow
        {
            get
            {
                return this.fillScrollArrow;
            }
            set
            {
                if (this.fillScrollArrow == value)
                    return;

                this.fillScrollArrow = value;
                if (this.IsDrawing == false)
                    this.Invalidate();
            }
        }
		#endregion Properties (Protected)

		#region Methods (Private & Protected)

		/// <summary>
		/// Called when the mouse capture has been aborted.
		/// </summary>
		protected internal override void OnCaptureAborted()
		{
			this.StopTimer();

			base.OnCaptureAborted();
		}

		/// <summary>
		/// Creates a Timer associated with the scroll button, replacing any running one.
		/// </summary>
		private void StartTimer()
		{
			this.StopTimer();

			lock (typeof(ScrollButtonUIElement))
			{
				ScrollButtonUIElement.TimerIdentification = new object();

				// For enter-scrolling no button is held, so ticks must not require the left
				// button.
				verifyMouseIsDownInTick = !this.AutoScrollOnMouseEnter;
                // The timer fires on a thread-pool thread; SystemTimerCallback marshals work to
                // the control's thread.
                ScrollButtonUIElement.systemTimer = new System.Threading.Timer(this.SystemTimerCallback, ScrollButtonUIElement.TimerIdentification, this.initialAutoRepeatDelay, this.autoFireInterval);
            }
		}

		/// <summary>
		/// Invoked by the timer to perform a scroll button click.
		/// </summary>
		private void TimerClick()
		{
			if (ScrollButtonUIElement.IsTimerActive)
			{
				this.OnClick();
			}
		}

		private void SystemTimerCallback(object state)
		{
			// Ticks with the left button already released do nothing, but the timer keeps running
			// until stopped elsewhere.
			if (verifyMouseIsDownInTick)
				if ((Control.MouseButtons & MouseButtons.Left) == 0)
					return;

			Control control = this.Control;

			// A disposed control cannot be marshalled to, so the timer stops without touching
			// capture.
			if (null == control || control.IsDisposed || control.Disposing)
			{
				this.StopTimer(false);
				return;
			}

			// Priority mode waits synchronously with Invoke, so each click completes before the
			// tick returns, with no throttling.
			if ( this.priorityScrolling )
			{
				if ( state != ScrollButtonUIElement.TimerIdentification )
					return;

				if ( control.InvokeRequired )
				{
					control.Invoke( new TimerCallback( this.SystemTimerCallback ), new object[] { state } );
					return;
				}

				this.TimerClickHelper();

				return;
			}

			// don't allow the timer to tick while we already are processing the
			// click so we don't get overlapping clicks
			if (Monitor.TryEnter(ScrollButtonUIElement.TimerSynchronization) == false)
				return;

			try
			{
				// If the TimerIdentification has been changed, we should
				// not perform the tick.
				//
				if (state != ScrollButtonUIElement.TimerIdentification)
					return;

				// Throttle the number of scroll messages we are sending to the control.
				//
				IAsyncResult ar = ScrollButtonUIElement.lastAsyncResult;
				// A click still pending on the message loop causes this tick to be dropped, so
				// slow scrolling does not pile up queued clicks.
				if (null != ar)
				{
					// we've got one more pending so abort this message
					if (ar.IsCompleted == false)
						return;
				}

				// execute the click on the message loop
				if (control.InvokeRequired)
				{
					ScrollButtonUIElement.lastAsyncResult = control.BeginInvoke(new System.Windows.Forms.MethodInvoker(this.TimerClickHelper));
				}
				else
					this.TimerClickHelper();
			}
			finally
			{
				Monitor.Exit(ScrollButtonUIElement.TimerSynchronization);
			}
		}

		private void TimerClickHelper()
		{
			try
			{
				// Verify the state of the mouse. We may not have gotten a mouse leave when the mouse was moved over another control
				//
				this.VerifyMouseOverButton();

				// When the pointer is off the button, repeating falls back to the initial delay
				// and acceleration restarts.
				if ((this.ButtonState & UIElementButtonState.MouseOver) != UIElementButtonState.MouseOver)
				{
					this.ResetScrollButtonDelay();

					this.clickCount = 0;
				}
				else if ((System.Windows.Forms.Control.MouseButtons & MouseButtons.Left) == 0 && this.HasCapture)
				{
					// the button has been released, so release the capture
					this.ResetCaptureFlags();
				}
				else
					this.TimerClick();
			}
			finally
			{
				// Cleared even if the click throws, so the throttle never stays blocked.
				ScrollButtonUIElement.lastAsyncResult = null;
			}
		}

		/// <summary>
		/// If a timer is active destroys the timer.
		/// </summary>
		private void StopTimer()
		{
			this.StopTimer(true);
		}

		private void StopTimer(bool terminateCapture)
		{
			// The count is reset even when there is no timer.
			this.clickCount = 0;

			lock (typeof(ScrollButtonUIElement))
			{
				if (ScrollButtonUIElement.systemTimer == null)
					return;

				// Cleared before disposal so any tick already under way sees a mismatched identity
				// and does nothing.
				ScrollButtonUIElement.TimerIdentification = null;
				ScrollButtonUIElement.systemTimer.Dispose();
				ScrollButtonUIElement.systemTimer = null;
			}

			// Capture is released only if this element holds it.
			if ( terminateCapture )
			{
				ControlUIElementBase controlElement = this.ControlElement;
				if ( null != controlElement && controlElement.ElementWithMouseCapture == this )
					controlElement.TerminateCapture( );
			}
		}

		private static bool IsTimerActive
		{
			get
			{
				return (ScrollButtonUIElement.systemTimer != null);
			}
		}

		private void ResetScrollButtonDelay()
		{
			lock (typeof(ScrollButtonUIElement))
			{
				// Restores the normal delays; while accelerated, this also leaves the accelerated
				// interval.
				if ( ScrollButtonUIElement.systemTimer != null )
					ScrollButtonUIElement.systemTimer.Change( this.initialAutoRepeatDelay, this.autoFireInterval );
			}
		}

		/// <summary>
		/// Gets/sets the number of milliseconds between auto scroll clicks.
		/// </summary>
		public int AutoRepeatDelay
		{
			get
			{ 
				return this.autoFireInterval;
			}

			set
			{
				if ( this.autoFireInterval == value )
					return;

				this.autoFireInterval = value;

				// A running timer picks up the new interval right away.
				this.ResetScrollButtonDelay();
			}
		}

		/// <summary>
		/// Gets/sets whether the timer clicks are processed synchronously on the control's thread.
		/// </summary>
		public bool PriorityScrolling
		{
			get
			{
				return this.priorityScrolling;
			}

			set
			{
				this.priorityScrolling = value;
			}
		}

		/// <summary>
		/// Gets/sets the number of milliseconds before the first auto scroll click.
		/// </summary>
		public int InitialAutoRepeatDelay
		{
			get
			{
				return this.initialAutoRepeatDelay;
			}

			set
			{
				// Takes effect on the next start or reset, not on a running timer.
				this.initialAutoRepeatDelay = value;
			}
		}

		/// <summary>
		/// Gets the type of scroll button.
		/// </summary>
		public System.Windows.Forms.ScrollButton ScrollButtonType
		{
			get
			{ 
				return this.scrollButtonType; 
			}

			set
			{ 
				this.scrollButtonType = value;
			}
		}

		/// <summary>
		/// Initializes the scroll button.
		/// </summary>
		/// <param name="scrollButtonType">type of scroll button to create.</param>
		/// <param name="autoFireRepeatInterval">interval at which autofiring is to occur.</param>
		/// <param name="initialAutoRepeatDelay">Initial interval at which autofiring is to occur.</param>
		public virtual void Initialize(System.Windows.Forms.ScrollButton scrollButtonType, int autoFireRepeatInterval, int initialAutoRepeatDelay)
		{
			this.autoFireInterval = autoFireRepeatInterval;
			this.scrollButtonType = scrollButtonType;
			this.initialAutoRepeatDelay = initialAutoRepeatDelay;
		}

		#endregion Methods (Private)

		#region Methods(Protected)

		/// <summary>
		/// Notification from the associated ControlUIElement (via the element's container)
		/// that a double-click has occured.
		/// </summary>
		/// <param name="adjustableArea">True, if double-click occured within an out-of-band margin of a resizable boundary (such as an edit area boundary, a grid row boundary, a title bar boundary, etc.)</param>
		protected internal override void OnDoubleClick(bool adjustableArea)
		{
			// While auto-scroll is held down, a double-click is ignored, since the repeated clicks
			// already account for it.
			if(this.AutoScrollEnabled && this.leftButtonDown == true)
				return;

			base.OnDoubleClick( adjustableArea);
		}

		/// <summary>
		/// Gets whether scrolling should automatically occur when the mouse enters the element.
		/// </summary>
		protected virtual bool AutoScrollOnMouseEnter
		{
			get { return false; }
		}

		/// <summary>
		/// Called when the mouse enters the element.
		/// </summary>        
		/// <seealso cref="UIElement.OnMouseLeave"/>
		/// <seealso cref="UIElement.OnMouseMove"/>
		protected internal override void OnMouseEnter()
		{
			base.OnMouseEnter();

			// AutoScroll - Mouse is already down. Don't resetButtonState
			if (this.AutoScrollOnMouseEnter)
				this.StartTimer();
		}

		/// <summary>
		/// Called when the mouse leaves the element
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			// AutoScroll - Mouse is already down. Don't resetButtonState
			if (this.AutoScrollOnMouseEnter)
				this.StopTimer();

			base.OnMouseLeave();
		}
		#endregion Methods(Protected)

		#region Acceleration Properties

		/// <summary>
		/// Specifies whether to enable the scroll acceleration
		/// </summary>
		public bool AccelerationEnabled
		{
			get
			{
				return this.accelerationEnabled;
			}

			set
			{
				if (this.accelerationEnabled == value)
					return;

				this.accelerationEnabled = value;

				this.ResetScrollButtonDelay(); 
			}
		}

		/// <summary>
		/// Specifies the number of millisecond between scrolling after specified threshold clicks
		/// </summary>
		public int AcceleratedInterval
		{
			get
			{
				return this.acceleratedInterval;
			}

			set
			{
				if (this.acceleratedInterval == value)
					return;

				this.acceleratedInterval = value;

				if ( this.ShouldAccelerate() )
					this.ResetScrollButtonDelay();
			}
		}

		/// <summary>
		/// Specifies the number of times a scroll button must be clicked in order for accelerated scrolling to occur.
		/// </summary>
		public int AccelerationThreshold
		{
			get
			{
				return this.accelerationThreshold;
			}

			set
			{
				if (this.accelerationThreshold == value)
					return;

				this.accelerationThreshold = value;
			}
		}

		#endregion Acceleration Properties

		#region Methods (Private & Internal)

		/// <summary>
		/// Sets acceleration through the properties, so a running timer is reset and the delays
		/// applied as when each property is set.
		/// </summary>
		internal void InitializeAccelerationSettings(
			bool accelerationEnabled,
			int accelerationThreshold,
			int acceleratedInterval)
		{
			this.AccelerationEnabled	= accelerationEnabled;
			this.AccelerationThreshold	= accelerationThreshold;
			this.AcceleratedInterval	= acceleratedInterval;

		}

		/// <summary>
		/// Accelerates only on the exact click where the count reaches the threshold; e.g. with
		/// threshold 5, the fifth click switches the timer to the accelerated interval. A threshold
		/// of zero or less never accelerates.
		/// </summary>
		private bool ShouldAccelerate()
		{
			if ( !this.AccelerationEnabled )
				return false;

			if ( this.AccelerationThreshold <= 0 )
				return false;

			// Accelerate once the threshold has been reached.
			return this.clickCount == this.AccelerationThreshold;
		}

		#endregion Methods (Private & Internal)
	}
}
