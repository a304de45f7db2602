using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinScrollBar
{
    /// <summary>
    /// Min/Max button element for ScrollBar
    /// </summary>
    public class MinMaxButtonUIElement : ButtonUIElementBase
    {
        #region Private Vars

        /// <summary>
        /// Set at construction and can be changed later through Reset. The appearance item, role
        /// and arrow are all derived from it on every call.
        /// </summary>
        private ScrollButton		direction;

        #endregion Private Vars

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">Parent UIElement.</param>
        /// <param name="direction">The scroll button direction.</param>
        public MinMaxButtonUIElement( ScrollBarUIElement parent, ScrollButton direction ) : base(parent)
        {
            this.direction = direction;
        }

        #endregion Constructor

        #region Reset

        /// <summary>
        /// Used to reset button element's direction. (This is needed for RightToLeft scroll bars 
        /// which switch direction while the scroll bar element is maintained.) 
        /// </summary>
        /// <param name="direction">The new direction</param>
        protected internal void Reset( ScrollButton direction )
        {
            // Only the direction changes. ScrollBarItem, UIRole and the drawn arrow all read it
            // afresh, so nothing else needs resetting.
            this.direction = direction;
        }

        #endregion // Reset

        #region Properties

        #region Public Properties

        /// <summary>
        /// Returns the scroll button direction.
        /// </summary>
        public ScrollButton Direction
        {
            get { return this.direction; }
        }

        /// <summary>
        /// Returns the resolved ButtonStyle of the scroll bar.
        /// </summary>
        public override UIElementButtonStyle ButtonStyle
        {
            get
            {
                // Uses the resolved style of the ancestor scroll bar. The base button style is
                // used only when that element has no style info.
                ScrollBarStyleInfo styleInfo = this.StyleInfo;

                if ( styleInfo != null )
                    return styleInfo.ButtonStyleResolved;

                return base.ButtonStyle;
            }
        }

        #endregion Public Properties

        #region Private Properties

        private ScrollBarInfo ScrollInfo
        {
            get
            {
                // Requires a ScrollBarUIElement ancestor. Without one, the cast yields null and
                // reading ScrollInfo throws.
                return ((ScrollBarUIElement)this.GetAncestor(typeof(ScrollBarUIElement))).ScrollInfo;
            }
        }

        private ScrollBarLook ScrollLook
        {
            get
            {
                return ((ScrollBarUIElement)this.GetAncestor(typeof(ScrollBarUIElement))).ScrollLook;
            }
        }

        private ScrollBarItem ScrollBarItem
        {
            get
            {
				// Maps the direction to the MinMax item used for appearance and role lookup. Any
				// value other than Left, Right or Down falls through to MinMaxUp.
				switch( this.Direction )
				{
					case ScrollButton.Left:
						return ScrollBarItem.MinMaxLeft;
					case ScrollButton.Right:
						return ScrollBarItem.MinMaxRight;
					case ScrollButton.Down:
						return ScrollBarItem.MinMaxDown;
					case ScrollButton.Up:
					default:
						return ScrollBarItem.MinMaxUp;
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

        #endregion Private Properties

        #endregion Properties

        #region Methods

			#region DrawForeground
		/// <summary>
        /// Draws the element's foreground
        /// </summary>
        /// <param name="drawParams">A structure containing information used to draw the element.</param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			// When the appearance supplies an image, no arrow glyph is drawn, so the image from
			// DrawImage is the only content.
			if ( drawParams.AppearanceData.Image is Image ) 
				return;

			Rectangle elementRect = this.Rect;
			// Unlike the other helpers this is null-tolerant. With no scroll bar ancestor or look,
			// the view style is Default and the standard arrow is drawn.
			ScrollBarLook look = (this.GetAncestor( typeof(ScrollBarUIElement) ) as ScrollBarUIElement)?.ScrollLook;
			ScrollBarViewStyle viewStyle = look?.ViewStyle ?? ScrollBarViewStyle.Default;

			// The Windows8 arrow gets an empty size and no button state. The other arrow is sized
			// to the whole element and follows ButtonState, ButtonStyle and ButtonType.
			if (viewStyle == ScrollBarViewStyle.Windows8)
				drawParams.DrawWindows8ArrowIndicator(this.direction, elementRect, Size.Empty, false, true);
			else
				drawParams.DrawArrowIndicator(this.direction, elementRect, elementRect.Size, this.ButtonState, this.ButtonStyle, this.ButtonType, true, true);
		}
			#endregion //DrawForeground

        #region InitAppearance

        /// <summary>
        /// Initializes the appearance for the button.
        /// </summary>
        /// <param name="appearance">The AppearanceData to be initialized with the appearance attributes of this element</param>
        /// <param name="requestedProps">Flags identifying just those individual properties of the appearance object that need to be resolved</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
			ScrollBarItem item = this.ScrollBarItem;
			// The scroll bar's per-item appearance is resolved before the base element's, using
			// the current button state so pressed and hot looks can differ.
			this.StyleInfo.ResolveAppearance(item, this.ButtonState, ref appearance, ref requestedProps);

            base.InitAppearance(ref appearance, ref requestedProps);
        }

        #endregion InitAppearance

        #region OnClick

        /// <summary>
        /// Override of base OnClick method that fires the click event.
        /// </summary>
        protected internal override void OnClick()
        {
			// Fires only when the left button went down on this element. A click from another
			// button, or a press that began elsewhere, raises nothing.
			if ( this.leftButtonDown )
            {
                FireClickEvent();
			}
        }

        #endregion OnClick

        #region DrawTheme

        /// <summary>
        /// Overriden. Draws the element based on the current XP theme.
        /// </summary>
        /// <param name="drawParams">Params contains all of the information necessary to draw the themed element.</param>
        protected override bool DrawTheme( ref UIElementDrawParams drawParams )
        {
			ScrollBarInfo scrollInfo = this.ScrollInfo;

			// False tells the caller that the theme did not draw this element.
			if ( null == scrollInfo )
				return false;

            // The min/max button is drawn with the theme's thumb part in the scroll bar's
            // orientation, not the arrow-button part. The image and arrow go on top only when that
            // succeeded.
            bool retVal = XPThemes.ScrollBar.DrawScrollThumb(scrollInfo.Orientation, ref drawParams, this.Rect, drawParams.InvalidRect, this.ButtonState, false);

            if ( retVal )
            {
                this.DrawImage( ref drawParams );
                this.DrawForeground( ref drawParams );
            }

            return retVal;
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

            // Only the listed styles take the base default appearance. All other styles skip it,
            // and only the back color fallback below applies.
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
				// Applies only when back color was requested and nothing earlier set it. Clearing
				// the flag marks it as resolved, so later stages leave it alone.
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
			// With SetFocusOnClick off, the base focus step is skipped entirely.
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
				// The role comes from the style info, keyed by the MinMax item for the current
				// direction.
				return this.StyleInfo.GetRole(item);
			}
		} 
		#endregion //UIRole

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

		#endregion Methods
    }
}
