namespace Infragistics.Win.UltraWinScrollBar
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
	using Infragistics.Win;
    using Infragistics.Win.AppStyling;

	/// <summary>
	/// Summary desription for ScrollThumbUIElement.
	/// </summary>
	public class ScrollThumbUIElement : ButtonUIElementBase
	{
		#region Private Vars

		/// <summary>
		/// True from a left-button press that starts a thumb drag until mouse-up or lost capture;
		/// while it is true, mouse moves reposition the thumb.
		/// </summary>
		private bool inDrag;
		/// <summary>
		/// Flipped by every focus timer tick; the hatched focus fill is drawn only while it is
		/// true, which makes the thumb blink.
		/// </summary>
		private bool drawFocus;
		private Timer focusTimer;

		#endregion // Private Vars

		#region Constructor

		/// <summary>
		/// Initializes the thumb element
		/// </summary>
		/// <param name="parent"></param>
		public ScrollThumbUIElement( ScrollTrackUIElement parent ) : base( parent )
		{
		}
        #endregion //Constructor

        #region Base Class Overrides

            #region InitAppearance

        /// <summary>
        /// Resolves the appearance of the thumb.
        /// </summary>
        /// <param name="appearance">The appearance to resolve.</param>
        /// <param name="requestedProps">Flags specifying the properties to resolve.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // The style info fills in the thumb-specific properties first, and the base resolves
            // whatever it leaves unset.
            this.StyleInfo.ResolveAppearance(ScrollBarItem.Thumb, this.ButtonState, ref appearance, ref requestedProps);

            base.InitAppearance(ref appearance, ref requestedProps);
        }

            #endregion //InitAppearance

            #region InitializeDefaultAppearance

        /// <summary>
        /// Called to initialize the default appearance of the thumb. 
        /// </summary>
        /// <param name="appearanceData">Structure to initialize</param>
        /// <param name="requestedProps">Flags specifying</param>
        protected override void InitializeDefaultAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
        {
			// A 3D border base that is not already set defaults to the control color, and the flag
			// is cleared so later resolvers leave it alone.
			if ((requestedProps & AppearancePropFlags.BorderColor3DBase) == AppearancePropFlags.BorderColor3DBase)
			{
				if (!appearanceData.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase))
				{
					appearanceData.BorderColor3DBase = SystemColors.Control;

					requestedProps = requestedProps & ~AppearancePropFlags.BorderColor3DBase;
				}
			}

			// Only these button styles get the base defaults; any other style skips them and falls
			// through to the BackColor default below.
			switch (this.ButtonStyle)
			{
				case UIElementButtonStyle.DefaultCommand:
				case UIElementButtonStyle.ThreeD:
				case UIElementButtonStyle.Office2003Command:
				case UIElementButtonStyle.Office2007Command:
				case UIElementButtonStyle.OfficeXPCommand:
				case UIElementButtonStyle.VisualStudio2005ScrollbarCommand:
				case UIElementButtonStyle.VisualStudio2010ScrollbarCommand:
				case UIElementButtonStyle.VisualStudio2012ScrollbarCommand:
				case UIElementButtonStyle.VisualStudio2013ScrollbarCommand:
					base.InitializeDefaultAppearance(ref appearanceData, ref requestedProps);
					break;
			}

            // A BackColor not set by the style or the base defaults to the control color.
            if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor)
            {
                if ( !appearanceData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )                
                {
                    appearanceData.BackColor = SystemColors.Control;
                    requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                }
            }
        }
		#endregion //InitializeDefaultAppearance

		#region DrawBorders
		
		/// <summary>
		/// Draws the borders of the thumb
		/// </summary>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			ScrollBarInfo sbi = this.ScrollInfo;

			// Mouse-over borders are drawn while pressed or when forced, so a pressed thumb does
			// not show a sunken border.
			if (sbi != null &&
				(sbi.ForceMouseOverBorders ||
				(this.ButtonState & UIElementButtonState.MouseDown) == UIElementButtonState.MouseDown))
			{
				drawParams.DrawButtonBorders(this.ButtonStyle, UIElementButtonState.MouseOver);
			}
			else
			{
				base.DrawBorders(ref drawParams);
			}
		}
		#endregion DrawBorders	

		#region OnMouse*
		/// <summary>
		/// Called when the left mouse button has been depressed over the thumb element
		/// </summary>
		/// <param name="e">The event arguments</param>
		/// <param name="adjustableArea">Value indicating whether the mouse was over a resize area</param>
		/// <param name="captureMouseForElement">The control element that should capture the mouse.</param>
		/// <returns>A boolean indicating whether to prevent other elements from processing the message</returns>
		protected internal override bool OnMouseDown( 
			System.Windows.Forms.MouseEventArgs e,
			bool adjustableArea,
			ref UIElement captureMouseForElement) 
		{
			// Only start a drag operation if the left mouse button is pressed
			if ( (e.Button & MouseButtons.Left) == MouseButtons.Left )
			{
				// Let the ScrollBarUIelement know that a drag has started.  The 
				// x, y offset will be the distance from the top left corner of the
				// thumb to the point the user clicked on.  We use this offset in
				// calculating where to move the visible thumb to so it stays in the
				// same place relative to the mouse
				if ( this.ScrollInfo != null )
				{
					// The grab offset is measured from the thumb's top-left corner, so the thumb
					// keeps the same position relative to the cursor while it moves.
					Rectangle thumbRect = this.DrawingRect;
					this.ScrollInfo.StartThumbDrag(e.X - thumbRect.Left, e.Y - thumbRect.Top);

                    // The scroll info may refuse the drag; the press is then consumed without
                    // taking capture, so mouse moves do not drive the thumb.
                    if (this.ScrollInfo.IsThumbInDrag)
                    {
                        // set the drag flag so we know to handle stuff in the mouse
                        this.inDrag = true;

                        //capture mouse so we can continue getting mouse movements
                        return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
                    }
                    else
                    {
                        // Returning true stops other elements from handling this press.
                        return true;
                    }                    
				}
				// With no scroll info the drag flag is still set and capture taken, but
				// OnMouseMove then has nothing to move.
				this.inDrag = true;

				//capture mouse so we can continue getting mouse movements
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
			}

			// Presses other than the left button clear any earlier drag state.
			this.inDrag = false;

			return base.OnMouseDown ( e, adjustableArea, ref captureMouseForElement );
		}

		/// <summary>
		/// Called when the mouse moves over the thumb element
		/// </summary>
		/// <param name="e">Event Arguments</param>
		protected internal override void OnMouseMove(System.Windows.Forms.MouseEventArgs e) 
		{
			// See if we are in the middle of a drag operation
			if ( this.inDrag )
			{
				// If so, get the scrollinfo and let it position the thumb the
				// point where the mouse is and we don't pass any offsets becasue
				// we want the thumb to move based on the mouse position
				ScrollBarInfo si = this.ScrollInfo;
				// Coordinates are passed raw with the track as reference; the grab offset stored
				// at drag start is applied inside ThumbDragMove.
				if ( si != null )
					si.ThumbDragMove( this.Parent as ScrollTrackUIElement, e.X, e.Y );
			}
			else
            {
				base.OnMouseMove( e );
            }
		}

		/// <summary>
		/// Called when the left mouse button is released over the thumb element
		/// </summary>
		/// <param name="e">The event arguments</param>
		/// <returns>A boolean indicating whether to prevent other elements from processing the message</returns>
		protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e) 
		{
			// If we've been dragging, end the drag.  This will release
			// the mouse capture and let the scrollinfo wrap things up
			if ( this.inDrag )
			{
				// reset the drag flag
				this.inDrag = false;

				ScrollBarInfo scroll = this.ScrollInfo;
				if ( scroll != null )
					scroll.EndThumbDrag();

				// Repaints so the thumb leaves its pressed look once the drag ends.
				this.InvalidateBtnStateArea();
			}

			return base.OnMouseUp( e );
		}

		/// <summary>
		/// Called when mouse messages are being aborted.
		/// </summary>
		protected internal override void OnCaptureAborted()
		{
			// reset the drag flag
			this.inDrag = false;

			// Lost capture ends the drag in the same way as a mouse-up, so the scroll info is not
			// left in a dragging state.
			ScrollBarInfo scroll = this.ScrollInfo;
			if ( scroll != null )
				scroll.EndThumbDrag();

			base.OnCaptureAborted ();

            // Reset the button state and mouse down flag so the thumb won't be drawn active,
            // which is which it should be when the element loses capture
            this.ResetButtonState();
            // Without this, the next mouse-up would be taken as the end of a press that never
            // completed.
            this.leftButtonDown = false;
		}

        #endregion  //OnMouse

        #region ButtonStyle
        /// <summary>
        /// Returns the button style from the ScrollBarStyleInfo
        /// </summary>
        public override UIElementButtonStyle ButtonStyle
        {
            get
            {
                ScrollBarStyleInfo osi = this.StyleInfo;
                if ( osi != null )
                    return osi.ButtonStyleResolved;

                return base.ButtonStyle;
            }
        }
        #endregion //ButtonStyle

        #region DrawTheme

        /// <summary>
        /// Draws the element's UI using XPThemes
        /// </summary>
        /// <param name="drawParams">Parameters to use when drawing</param>
        /// <returns>True if the theme was drawn, false if it wasn't.</returns>
        protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {
            ScrollBarInfo scrollInfo = this.ScrollInfo;

            if (null == scrollInfo)
                return false;

            return XPThemes.ScrollBar.DrawScrollThumb(
                scrollInfo.Orientation,
                ref drawParams,
                this.Rect,
                drawParams.InvalidRect,
                this.ButtonState);
        }

        #endregion DrawTheme

        #region DrawBackColor

        /// <summary>
        /// Draws the background of the element.
        /// </summary>
        /// <param name="drawParams">Information about how to draw the element.</param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            //  While the scrollbar has focus, the thumb shows it by being filled with a pattern.
            //  The focus timer toggles the drawFocus flag with the caret blink time, so the
            //  pattern is drawn and erased in turn, like a blinking caret.

            if (!this.inDrag                                    //  if we are not in drag-mode
                && this.drawFocus                               //  AND there is a need to execute 
                && this.Control.Focused                         //  AND there is a scrollbar with the thumb that has focus
                && ControlElement.ElementWithMouseCapture == null
                )
            {
                // we are not in drag-mode so we can draw the thumb with "focus" look

                //  Get thumb color that have been set
                Color color = drawParams.AppearanceData.GetBackColor(this.Enabled);

                //  Create the common difference between the white color and the thumb color
                int deltaR = Math.Abs(color.R - 255);
                // Each channel is its distance from 255, which gives the color's inverse; for
                // example, RGB (212, 208, 200) becomes (43, 47, 55).
                int deltaG = Math.Abs(color.G - 255);
                int deltaB = Math.Abs(color.B - 255);

                //  Create "inverse" color
                Color c = Color.FromArgb(color.A, deltaR, deltaG, deltaB);

                //  instantiate the brush with the pattern with the "forward" and "backward laced" diagonal patterns
                // and tweaks the colors of this patter to make the "focus" look of the thumb
                HatchBrush brush = drawParams.CreateHatchBrush(
                    HatchStyle.Percent50,
                    c,
                    color
                    );

                // A 50% hatch mixes the inverse and the original color one pixel at a time, so the
                // thumb looks checkered when the flag is true.
                drawParams.Graphics.FillRectangle(brush, this.RectInsideBorders );

                // dispose the instance of the HatchBrush class
                brush.Dispose();
                // The base back color is skipped because the hatch already covers the area inside
                // the borders.
                return;
            }
                // If there is no "focus" - routine, we need just call the base-DrawBackground()
            else
            {
                base.DrawBackColor(ref drawParams);
            }


        }

        #endregion DrawBackColor

        #region OnDispose

        /// <summary>
        /// Prepares to be garbage collected
        /// </summary>
        protected override void OnDispose()
        {
            // the focus timer has to be freed
            if (this.focusTimer != null)
            {
                // The handler is detached before disposal so a tick that is already queued cannot
                // reach an element that has been disposed.
                this.focusTimer.Tick -= new EventHandler(OnFocusTimerTick);
                this.focusTimer.Dispose();
                this.focusTimer = null;
            }

            base.OnDispose();
        }

        #endregion OnDispose

		#region OnControlFocus
		/// <summary>
		/// Allow the scroll bar to control when we set focus to the control
		/// </summary>
		/// <param name="controlElement">The control element</param>
		protected override void OnControlFocus(ref ControlUIElementBase controlElement)
		{
			// When the scrollbar is set not to take focus on click, pressing the thumb leaves
			// focus where it was.
			if (this.ScrollInfo.SetFocusOnClick == false)
				return;

			base.OnControlFocus(ref controlElement);
		}
		#endregion // OnControlFocus
        #endregion //Base Class Overrides

        #region Private Prop

        #region ScrollInfo
        private ScrollBarInfo ScrollInfo
		{
			get
			{
				// Assumes the thumb always sits under a ScrollBarUIElement; with no such ancestor
				// this getter throws.
				ScrollBarUIElement element = this.GetAncestor (typeof(ScrollBarUIElement)) as ScrollBarUIElement;
				return element.ScrollInfo;
			}
		}
		#endregion //ScrollInfo

        #region ScrollLook
        /// <summary>
        /// Gets the resolved ScrollBarLook instance
        /// </summary>
        private ScrollBarLook ScrollLook
        {
            get
            {
                ScrollBarUIElement element = this.GetAncestor(typeof(ScrollBarUIElement)) as ScrollBarUIElement;
                return element.ScrollLook;
            }
        }
        #endregion //ScrollLook

        #region FocusTimer
        /// <summary>
        /// Timer instance that causes the thumb area to be repainted to show focus if necessary
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Implementation of the "Focus"-drawing is implemented on the basis of the Timer, because it
        /// solves the problem of "extra"-Focusrectangles drawing.
        /// </para>
        /// </remarks>
        private Timer FocusTimer
        {
            get
            {
                // If we haven't created the timer yet, create it and set its properties
                if (null == this.focusTimer)
                {
                    // Created lazily, so a scrollbar that never shows focus never allocates a
                    // timer.
                    this.focusTimer = Utilities.CreateTimer();

                    int blinkTime = NativeWindowMethods.CaretBlinkTime;

                    // Falls back to 500 ms when the system reports no usable caret blink time.
                    if (blinkTime <= 0)
                        blinkTime = 500;

                    this.focusTimer.Interval = blinkTime;
                    // Created disabled; StartTimer is what starts it.
                    this.focusTimer.Enabled = false;
                    this.focusTimer.Tick += new EventHandler(this.OnFocusTimerTick);
                }

                return this.focusTimer;
            }
        }
        #endregion //FocusTimer

        #region StyleInfo
        /// <summary>
        /// Returns the resolved ScrollBarStyleInfo instance for the scroll bar
        /// </summary>
        private ScrollBarStyleInfo StyleInfo
        {
            get
            {
                ScrollBarUIElement element = this.GetAncestor(typeof(ScrollBarUIElement)) as ScrollBarUIElement;
                return element.StyleInfo;
            }
        }
        #endregion //StyleInfo

        #endregion //Private Prop

        #region Private Event Handlers

        #region OnFocusTimerTick
        
        /// <summary>
        /// Event handler for the focusTimer tick event
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Switches the drawFocus flag to its opposite value, determining whether or not the element needs
        /// repainting when the element is processed during a paint
        /// </para>
        /// </remarks>
        /// <param name="sender">Sender of the focusTimer element</param>
        /// <param name="e">Tick event arguments</param>
        private void OnFocusTimerTick(object sender, EventArgs e)
        {
            // Scrollbars can be abandoned by their owners, making them subject to disposal.
            // Prevent us from attempting to access a scrollbar that has been disposed or is about
            // to be disposed, as we won't be able to retrieve valid pertinent data, and the objects
            // may have already been released by the garbage collector. If this occurs don't repaint
            // the thumb as it is just extra work (not to mention a potential exception if we try, and
            // the owner is long gone)
            if (this.Disposed == true)
                return;

            Control control = this.Control;

            // A tick that arrives after the control has gone away is ignored, so nothing is
            // invalidated on a dead window.
            if (control == null || control.Disposing || control.IsDisposed == true)
                return;

            this.drawFocus = !this.drawFocus;

            // Only the thumb is invalidated; DrawBackColor reads the flipped flag on the next
            // paint.
            this.Invalidate();
        }
        #endregion //OnFocusTimerTick

        #endregion //Private Event Handlers

        #region Internal Methods

        #region StartTimer
        /// <summary>
        /// Starts the thumb's focus timer
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Starts the timer used to determine whether focus look for the thumb area should be used (so the
        /// thumb blinks like a caret when the scroll bar has focus)
        /// </para>
        /// </remarks>
        internal void StartTimer()
        {
            // A blink time of zero or less means caret blinking is off, so the thumb does not
            // blink either.
            if (NativeWindowMethods.CaretBlinkTime > 0)
                this.FocusTimer.Start();
        }
        #endregion //StartTimer

        #region StopTimer
        /// <summary>
        /// Stops the thumb timer
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Stops the scroll bar thumb's focus timer if one is currently active
        /// </para>
        /// </remarks>
        internal void StopTimer()
        {
            // The focus effects for the scroll bar thumb are accomplished using a timer that runs
            // while the thumb is focused, just like a caret. We'll stop the timer immediately if the
            // parent scroll bar doesn't have focus
            if (this.focusTimer == null)
                return;
            else
                this.FocusTimer.Stop();

            // The timer is disposed, not just stopped, so the next StartTimer builds a new one and
            // reads the current blink time again.
            this.focusTimer.Tick -= new EventHandler(this.OnFocusTimerTick);
            this.focusTimer.Dispose();
            this.focusTimer = null;

            // Clears a focus fill that is still showing, so the thumb is not left drawn hatched
            // after the timer stops.
            if (this.drawFocus == true)
            {
                this.drawFocus = false;
                this.Invalidate();
            }
        }
        #endregion //StopTimer

        #endregion //Internal Methods

        #region UIRole

        /// <summary>
        /// Returns the <see cref="UIRole"/> of the element
        /// </summary>
        /// <remarks>
        /// <para class="note">
        /// <b>Note:</b> An element's <b>UIRole</b> expresses its semantic purpose in the UI, and
        /// it determines the default property values to retrieve from <see cref="Infragistics.Win.AppStyling.StyleManager"/>.
        /// </para>
        /// </remarks>
        /// <seealso cref="Infragistics.Win.AppStyling.UIRole"/>
        public override UIRole UIRole { get { return this.StyleInfo.GetRole(ScrollBarItem.Thumb); } }
        #endregion //UIRole

        #region DrawImage

        /// <summary>
        /// Draws the element's image.
        /// </summary>
        /// <param name="drawParams">Parameters to use when drawing</param>
        protected override void DrawImage(ref UIElementDrawParams drawParams)
        {
            Image image = drawParams.AppearanceData.GetImage(null);

            if (image != null)
            {
				// Registered with the animation manager so that animated grip images keep
				// repainting this element.
				AnimatedImageManager.AnimateImage(image, this);

                // The grip is only drawn if it fits into the area inside the button borders.
                Rectangle rect = this.RectInsideButtonBorders;
                // An image larger than the inner area is not drawn at all; it is never clipped or
                // shrunk.
                if (image.Width <= rect.Width &&
                    image.Height <= rect.Height)
                {
                    // DrawImage maintains the aspect ratio of the image, so we just need to pass a rectangle for it to fit in.
                    drawParams.DrawImage(image, rect, false, null, true);
                }
            }
        }
        #endregion //DrawImage

        #region IsButtonStyleMouseActive

        /// <summary>
        /// Gets a value indicating if the element's operational button style is a mouse-active button style.
        /// </summary>
        protected override bool IsButtonStyleMouseActive
        {
            get
            {
                bool isButtonStyleMouseActive = base.IsButtonStyleMouseActive;

                // The view style list can only keep true as true, so the result is always just the
                // base value.
                if (isButtonStyleMouseActive == true)
                {
                    switch (this.StyleInfo.ViewStyleResolved)
                    {
                        case ScrollBarViewStyle.VisualStudio:
                        case ScrollBarViewStyle.TaskPane:
                        case ScrollBarViewStyle.Office2007:
                        case ScrollBarViewStyle.VisualStudio2012:
                        case ScrollBarViewStyle.VisualStudio2013:
                            isButtonStyleMouseActive = true;
                            break;
                    }
                }
                return isButtonStyleMouseActive;
            }
        }
        #endregion //IsButtonStyleMouseActive

        #region OverlayOrientation

        internal override Orientation OverlayOrientation
        {
            get
            {
                // Always vertical, whatever the orientation of the bar.
                return Orientation.Vertical;
            }
        }

        #endregion //OverlayOrientation
    }
}
