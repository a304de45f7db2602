namespace Infragistics.Win.UltraWinScrollBar
{
	using System;
	using System.Windows.Forms;
	using Infragistics.Win;

    using Infragistics.Win.AppStyling;


	/// <summary>
	/// Summary description for ScrollTrackSubAreaUIElement.
	/// </summary>
	public class ScrollTrackSubAreaUIElement : ScrollButtonUIElement
	{
		#region Private Vars

		/// <summary>
		/// Direction of the page scroll when this area is clicked: Up or Left for the area before
		/// the thumb, Down or Right for the area after it.
		/// </summary>
		private ScrollButton direction;
		private bool leftTop = true;

		#endregion // Private Vars

		#region Constructor

		/// <summary>
		/// Initializes the UI element
		/// </summary>
		/// <param name="parent">The parent of the element</param>
		/// <param name="direction">Indicates which direction the arrow on the element points</param>
		/// <param name="topLeftTrack">Indicates whether it's a top/left track element or a bottom/right one</param>
		public ScrollTrackSubAreaUIElement( UIElement parent, ScrollButton direction, bool topLeftTrack ) : base( parent, direction, 50, 200 )
		{
			this.direction = direction;
			this.leftTop = topLeftTrack;
		}

		#endregion //Constructor

        #region Base Class Overrides

        #region InitAppearance

		/// <summary>
		/// Set the appearance for the element
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
            // The base appearance is never called, so everything comes from the style info for
            // this direction's sub-track item.
            this.StyleInfo.ResolveAppearance(this.ScrollBarItem, this.ButtonState, ref appearance, ref requestedProps);
		}
        #endregion //InitAppearance

        #region ButtonStyle

        /// <summary>
        /// Returns the button style property value
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Setting this element to Borderless ensures that the UIElementButtonStyle.ButtonStyleResolved and
        /// ButtonStyleUseDefault properties will always be set to the appropriate values.
        /// </para>
        /// </remarks>
        public override UIElementButtonStyle ButtonStyle
        {
            get
            {
                return UIElementButtonStyle.Borderless;
            }
        }
        #endregion //ButtonStyle

        #region OnMouse*
        /// <summary>
        /// Called when the mouse is released over the element
        /// </summary>
        /// <param name="e">The event arguments</param>
        /// <returns>A boolean indicating whether other elements should process the message</returns>
		protected internal override bool OnMouseUp( MouseEventArgs e )
		{
			// A release with no press recorded on this element is handed straight to the base, so
			// no EndScroll is sent.
			if ( (this.ButtonState & UIElementButtonState.MouseDown) != UIElementButtonState.MouseDown )
				return base.OnMouseUp (e);

			// The base runs first so the auto-repeat stops before the scroll is closed.
			bool ret = base.OnMouseUp (e);

			ScrollBarInfo scrollInfo = this.ScrollInfo;
			if ( scrollInfo != null )
				scrollInfo.EndScroll();

			return ret;
		}

        /// <summary>
        /// Called when mouse messages are being aborted.
        /// </summary>
		protected internal override void OnCaptureAborted()
		{
			// Lost capture with no press recorded needs only the base handling.
			if ( (this.ButtonState & UIElementButtonState.MouseDown) != UIElementButtonState.MouseDown )
			{
				base.OnCaptureAborted ();
				return;
			}

			base.OnCaptureAborted();

			ScrollBarInfo scrollInfo = this.ScrollInfo;
			if ( scrollInfo != null )
				scrollInfo.EndScroll();

			//Reset the control and set the mouse down flag to false so that
			//the element is not left in the 'pressed' state
			this.ResetButtonState();
			// Without this, the next mouse-up would be taken as the end of an earlier press.
			this.leftButtonDown = false;
		}

        /// <summary>
        /// Called when the element is clicked
        /// </summary>
		protected internal override void OnClick()
		{
			// Only do this if the left mouse button is clicked on the track sub area
			// element
			if ( this.leftButtonDown )
			{
				// Only a left-button click pages the bar; other buttons get just the base click
				// handling.
				base.OnClick ();

				// Call the ScrollInfo class and instruct it to scroll the
				// large change
				ScrollBarInfo scrollInfo = this.ScrollInfo;
				if ( scrollInfo != null )
					scrollInfo.LargeIncrement( this.direction );
				
			}
			else
				base.OnClick ();

		}

        #endregion // OnMouse

        #region DrawForeground

        /// <summary>
        /// Nothing is drawn here.
        /// </summary>
        /// <param name="drawParams"></param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			// No icon required here.
		}
        #endregion //DrawForeground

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

            // The second argument tells the theme whether this area lies after the thumb, so the
            // upper and lower areas can be drawn differently.
            return XPThemes.ScrollBar.DrawScrollTrack(
                scrollInfo.Orientation,
                !this.UpperTrack,
                ref drawParams,
                this.Rect,
                drawParams.InvalidRect,
                this.ButtonState);
        }
        #endregion DrawTheme

        #region DrawBackColor

        /// <summary>
        /// Draws the back color
        /// </summary>
        /// <param name="drawParams"></param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			base.DrawBackColor(ref drawParams);
		}
        #endregion //DrawBackColor

        #region IsButtonStyleMouseActive

        // Returning true is necessary to display the mouse-active borders.
        protected override bool IsButtonStyleMouseActive
        {
            get
            {
                return true;
            }
        } 

        #endregion //IsButtonStyleMouseActive

        #region OnControlFocus
        /// <summary>
        /// Allow the scroll bar to control when we set focus to the control
        /// </summary>
        /// <param name="controlElement">The control element</param>
        protected override void OnControlFocus(ref ControlUIElementBase controlElement)
        {
            // When the scrollbar is set not to take focus on click, clicking the track leaves
            // focus where it was.
            if (this.ScrollInfo.SetFocusOnClick == false)
                return;

            base.OnControlFocus(ref controlElement);
        }
        #endregion // OnControlFocus

        #endregion //Base Class Overrides

        #region Properties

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
        public override UIRole UIRole
        {
            get
            {
                return this.StyleInfo.GetRole(this.ScrollBarItem);
            }
        }

            #endregion //UIRole

        #region Direction

        /// <summary>
        /// Returns which direction the arrow on the element is pointing towards
        /// </summary>
        public ScrollButton Direction
		{
			get
			{
				return this.direction;
			}
		}
		#endregion //Direction

        #region UpperTrack

        /// <summary>
        /// Boolean indicating whether it's a top/left track element or a bottom/right one
        /// </summary>
        public bool UpperTrack 
        {
            get
            {
                return this.leftTop;
            }
        }
        #endregion //UpperTrack

        #region ScrollInfo

        /// <summary>
        /// Gets the ScrollBarInfo object for the ScrollBarUIElement the element belongs to
        /// </summary>
        private ScrollBarInfo ScrollInfo
		{
			get
			{
				ScrollBarUIElement element = this.GetAncestor (typeof(ScrollBarUIElement)) as ScrollBarUIElement;
				return element.ScrollInfo;
			}
		}

		#endregion //ScrollInfo

        #region DrawsImageBackground

        /// <summary>
        /// Returns true.
        /// </summary>
        protected override bool DrawsImageBackground { get { return true; } }

        #endregion // DrawsImageBackground

        #region ScrollBarItem

        /// <summary>
        /// Returns the logical ScrollBarItem that corresponds to the track scrollbar button.
        /// </summary>
        private ScrollBarItem ScrollBarItem
        {
            get
            {
                // Any direction other than Down, Right or Left maps to the up sub-track item.
                switch(this.Direction)
                {
                    case ScrollButton.Down: return Win.UltraWinScrollBar.ScrollBarItem.SubTrackDown;
                    case ScrollButton.Right: return Win.UltraWinScrollBar.ScrollBarItem.SubTrackRight;
                    case ScrollButton.Left: return Win.UltraWinScrollBar.ScrollBarItem.SubTrackLeft;
                    case ScrollButton.Up:
                    default:
                        return Win.UltraWinScrollBar.ScrollBarItem.SubTrackUp;
                }
            }
        }

        #endregion // ScrollBarItem

        #region StyleInfo
        /// <summary>
        /// Returns the resolved ScrollBarStyleInfo instance for the scroll bar
        /// </summary>
        private ScrollBarStyleInfo StyleInfo
        {
            get
            {
                return ((ScrollBarUIElement)this.GetAncestor(typeof(ScrollBarUIElement))).StyleInfo;
            }
        }
        #endregion //StyleInfo

        #endregion //Properties

        #region Methods
            #region Internal

                #region Reset
        /// <summary>
        /// Resets the state of the element
        /// </summary>
        /// <remarks>
        /// <para class="note">
        /// <b>Note: </b>Used when a scrollbracket is reused for another scrollbar, to set its direction and whether it is a left or right track sub-element
        /// </para>
        /// </remarks>
        /// <param name="direction">The new arrow direction for the element</param>
        /// <param name="topLeftTrack">The <c>UpperTrack</c> value</param>
        internal void Reset(ScrollButton direction, bool topLeftTrack)
        {
            // Called when an existing element is reused, so its direction and side follow the
            // current orientation without building a new one.
            this.direction = direction;
            this.leftTop = topLeftTrack;
        }
                #endregion //Reset

            #endregion Internal
        #endregion //Methods
    }
}
