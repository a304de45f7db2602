using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinScrollBar
{
    /// <summary>
    /// The scroll arrow element class
    /// </summary>
    public class ScrollArrowUIElement : ScrollButtonUIElement
    {
        #region Private Vars

        /// <summary>
        /// Fixed at construction. There is no Reset on this element, unlike the min/max button.
        /// </summary>
        private ScrollButton		scrollButton;
		
        #endregion Private Vars
        
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public ScrollArrowUIElement ( ScrollBarUIElement parent, ScrollButton scrollButtonType ) : base ( parent, scrollButtonType, 50, 200 )
        {
            this.scrollButton = scrollButtonType;
        }

        #endregion Constructor

        #region Properties

			#region Public Properties
		/// <summary>
		/// Returns the scroll button direction.
		/// </summary>
		public ScrollButton Direction
		{
			get { return this.scrollButton; }
		}

		/// <summary>
		/// Returns the resolved ButtonStyle of the scroll bar.
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				ScrollBarStyleInfo styleInfo = this.StyleInfo;

				if ( styleInfo != null )
					return styleInfo.ButtonStyleResolved;

				// The same fallback is used here as in the style resolution below.
				return ScrollBarInfo.GetButtonStyleResolved(ScrollInfo, this.GetComponentRole(), null, default(ScrollBarViewStyle));
			}
		}

		/// <summary>
		/// Gets a boolean indicating whether this element will draw its image 
		/// within its border area.
		/// </summary>
		protected override bool DrawsImageBackground
		{
			// The image is drawn within the border area as well as inside it.
			get { return true; }
		}
			#endregion // Public Properties
			#region Private/Internal Properties

		private ScrollBarInfo ScrollInfo
		{
			get
			{
				return ((ScrollBarUIElement)GetAncestor(typeof(ScrollBarUIElement))).ScrollInfo;
			}
		}

		private ScrollBarItem ScrollBarItem
		{
			get
			{
				switch( this.Direction )
				{
					case ScrollButton.Left:
						return ScrollBarItem.ArrowLeft;
					case ScrollButton.Right:
						return ScrollBarItem.ArrowRight;
					case ScrollButton.Down:
						return ScrollBarItem.ArrowDown;
					case ScrollButton.Up:
					default:
						return ScrollBarItem.ArrowUp;
				}
			}
		}

		// Helper property to get the style info of the ancestor scroll bar element
		private ScrollBarStyleInfo StyleInfo
		{
			get
			{
				return ((ScrollBarUIElement)this.GetAncestor(typeof(ScrollBarUIElement))).StyleInfo;
			}
		}
        #endregion // Private/Internal Properties

        #endregion Properties

        #region Methods

        #region InitAppearance

        /// <summary>
        /// Initializes the appearance for the scroll arrow.
        /// </summary>
        /// <param name="appearance">The AppearanceData to be initialized with the appearance attributes of this element</param>
        /// <param name="requestedProps">Flags identifying just those individual properties of the appearance object that need to be resolved</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
			ScrollBarItem item = this.ScrollBarItem;
			this.StyleInfo.ResolveAppearance(item, this.ButtonState, ref appearance, ref requestedProps);

            base.InitAppearance(ref appearance, ref requestedProps);
        }

        #endregion InitAppearance

        #region OnMouseUp

        /// <summary>
        /// OnMouseUpLeft method.
        /// </summary>
        /// <param name="e">The mouse event arguments.</param>
        /// <returns>The result of the base implementation.</returns>
        protected internal override bool OnMouseUp(MouseEventArgs e)
        {
			// A release without a prior press on this arrow gets only the base handling. EndScroll
			// runs only when a press on this arrow ends.
			if ( (this.ButtonState & UIElementButtonState.MouseDown) != UIElementButtonState.MouseDown )
				return base.OnMouseUp(e);

			// store whether the button was pressed
			bool retVal = base.OnMouseUp (e);

			// End the scroll operation
			//
			ScrollBarInfo info = this.ScrollInfo;

			// A missing ScrollBarInfo skips EndScroll, but the base result is still returned.
			if ( info != null )
				info.EndScroll();

			return retVal;
        }

        #endregion OnMouseUp
        
        #region OnCaptureAborted

        /// <summary>
        /// OnCaptureAborted method.
        /// </summary>
        protected internal override void OnCaptureAborted()
        {
			// As in OnMouseUp, EndScroll and the state reset apply only when the arrow was
			// pressed.
			if ( (this.ButtonState & UIElementButtonState.MouseDown) != UIElementButtonState.MouseDown )
			{
				base.OnCaptureAborted();
				return;
			}

			base.OnCaptureAborted();

			// End the scroll operation
			//
			ScrollBarInfo info = this.ScrollInfo;

			if ( info != null )
				info.EndScroll();

			// Clearing the button state and leftButtonDown after the abort keeps a later mouse up
			// or click from being treated as the end of this press.
			this.ResetButtonState();
			leftButtonDown = false;
        }

        #endregion OnCaptureAborted
			
		#region DrawImage
		/// <summary>
        /// Draws the element image.
        /// </summary>
        /// <param name="drawParams">A structure containing information used to draw the element.</param>
		protected override void DrawImage(ref UIElementDrawParams drawParams)
		{
			this.DrawScrollArrowImageHelper(ref drawParams);
		}
		#endregion //DrawImage

			#region DrawForeground
		/// <summary>
        /// Draws the element's foreground
        /// </summary>
        /// <param name="drawParams">A structure containing information used to draw the element.</param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			// An appearance image suppresses the base arrow foreground, as on the min/max button.
			if ( drawParams.AppearanceData.Image is Image ) 
				return;

			base.DrawForeground(ref drawParams);
		} 
			#endregion //DrawForeground

        #region DrawTheme

        /// <summary>
        /// Overriden. Draws the element based on the current XP theme.
        /// </summary>
        /// <param name="drawParams">Params contains all of the information necessary to draw the themed element.</param>
        protected override bool DrawTheme( ref UIElementDrawParams drawParams )
        {
			ScrollButton button = this.Direction;

			// swap left and right for rightToLeft
			if ( drawParams.RightToLeft )
			{
				// Only the themed part is mirrored. Direction itself keeps its value, and Up and
				// Down are unaffected.
				switch ( button )
				{
					case ScrollButton.Left:
						button = ScrollButton.Right;
						break;
					case ScrollButton.Right:
						button = ScrollButton.Left;
						break;
				}
			}

			// Returns the theme's result directly, so false means the theme did not draw this
			// arrow.
			return XPThemes.ScrollBar.DrawScrollButton( button, ref drawParams, this.Rect, drawParams.InvalidRect, this.ButtonState );
		}

        #endregion DrawTheme

        #region InitializeDefaultAppearance

        /// <summary>
        /// Initializes the AppearanceData structure with the default appearance of the border element based on its style.
        /// </summary>
        /// <param name="appearanceData">The AppearanceData to be initialized with the appearance of the border element based on its border style.</param>
        /// <param name="requestedProps">Flags indicating which properties of the appearance are being requested. It can be used to enhance performace in that the painter doesn't have to stuff properties in the AppearanceData that are not being requested through the flags.</param>
        protected override void InitializeDefaultAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
        {
			UIElementButtonStyle buttonStyle = this.ButtonStyle;

			// Same rule as the min/max button: only the listed styles receive the base default
			// appearance.
			switch (buttonStyle)
            {
				case (UIElementButtonStyle)15:
				case (UIElementButtonStyle)16:
				case (UIElementButtonStyle)17:
				case (UIElementButtonStyle)18:
				case (UIElementButtonStyle)19:
				case (UIElementButtonStyle)20:
				case (UIElementButtonStyle)22:
				case (UIElementButtonStyle)24:
				case (UIElementButtonStyle)26:
				{
					base.InitializeDefaultAppearance( ref appearanceData, ref requestedProps );
					break;
				}
			}
            
            
            // if it hasn't already been set then set the backcolor to the control color
            //
			if ( (requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor &&
				!appearanceData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				{
				// Applies only when back color was requested and still unset. Clearing the flag
				// keeps later stages from overriding it.
				appearanceData.BackColor = SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BackColor;

			}
		}

        #endregion InitializeDefaultAppearance

		#region OnControlFocus

        /// <summary>
        /// Called when the control gets the focus.
        /// </summary>
        protected override void OnControlFocus( ref ControlUIElementBase controlElement )
        {
			// With SetFocusOnClick off, the base focus step is skipped.
			if (!this.ScrollInfo.SetFocusOnClick)
				return;

            base.OnControlFocus (ref controlElement);
        }

		#endregion // OnControlFocus

		#region UIRole

		/// <summary>
		/// Get the <see cref="UIRole"/> for this element's control.
		/// </summary>
		public override UIRole UIRole
		{
			get
			{
				ScrollBarItem item = this.ScrollBarItem;
				// The role is keyed by the Arrow item for the current direction, distinct from the
				// MinMax items.
				return this.StyleInfo.GetRole(item);
			}
		} 
		#endregion //UIRole

		#region IsButtonStyleMouseActive
		/// <summary>
		/// Indicates if the current button style supports mouse activity states.
		/// </summary>
		protected override bool IsButtonStyleMouseActive
		{
			get
			{
				bool mouseActive = base.IsButtonStyleMouseActive;

				// This can only turn false into true, for the listed view styles. A true from the
				// base is never overridden.
				if (!mouseActive) 
				{
					switch(this.StyleInfo.ViewStyleResolved)
					{
						case (ScrollBarViewStyle)2:
						case (ScrollBarViewStyle)3:
						case (ScrollBarViewStyle)4:
						case (ScrollBarViewStyle)5:
						case (ScrollBarViewStyle)6:
						case (ScrollBarViewStyle)7:
						case (ScrollBarViewStyle)8:
							mouseActive = true;
							break;
					}
				}

				return mouseActive;
			}
		}
		#endregion //IsButtonStyleMouseActive

		#region OverlayOrientation

		internal override Orientation OverlayOrientation
		{
			get
			{
				// Always vertical, whatever Direction is.
				return Orientation.Vertical;
			}
		}
		#endregion //OverlayOrientation

			#region DrawBackColor
		/// <summary>
		/// Invoked to draw the backcolor of the element.
		/// </summary>
		/// <param name="drawParams">Provides information about the element being drawn.</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// The base back color is drawn first. For ScenicRibbon the track shadow is then drawn
			// over it, inside the borders.
			base.DrawBackColor(ref drawParams);

			if (this.StyleInfo.ViewStyleResolved == ScrollBarViewStyle.ScenicRibbon)
				ScrollTrackUIElement.DrawScenicRibbonScrollbarTrackShadow(ref drawParams, this.StyleInfo, this.RectInsideBorders);
		}
			#endregion //DrawBackColor

        #endregion Methods
    }
}
