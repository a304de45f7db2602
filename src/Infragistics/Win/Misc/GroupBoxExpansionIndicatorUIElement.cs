/*
 * Draws the expand/collapse button in a group box header and turns clicks on it into the header's
 * click action. Drawing depends on the resolved view style of the owning UltraExpandableGroupBox,
 * read from the hosting control; that style picks the button style, theme, focus cue and back
 * color. When the control is not an UltraExpandableGroupBox, each member takes a fixed fallback. A
 * click needs a left mouse down here, which sets the header's ReceivedMouseDown flag, followed by
 * a mouse up that checks and clears that flag. The only child is one nested image element, and its
 * own theming rule depends on the view style and on whether the image is custom.
 */
using System;
using System.Drawing;

using Infragistics.Shared;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// Expansion indicator element in the <see cref="UltraGroupBox"/> header.
    /// </summary>
    public class GroupBoxExpansionIndicatorUIElement : ButtonUIElementBase
    {
		/// <summary>
		/// Cached child; ImageElem recreates it when it is null or has been disposed, so the cache
		/// never hands out a disposed element.
		/// </summary>
		private ImageUIElement imageElement = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="GroupBoxExpansionIndicatorUIElement"/> class
        /// </summary>
        /// <param name="parent">Parent element.</param>
        public GroupBoxExpansionIndicatorUIElement(UIElement parent) : base(parent)
        {
        }

        #region ButtonStyle

        /// <summary>
        /// Gets button style of this element.
        /// </summary>
        public override UIElementButtonStyle ButtonStyle
        {
            get
            {
                UltraExpandableGroupBox group = this.ExpandableGroupBox;

                // A custom indicator image always gets a borderless button whatever the view
                // style, as does a missing expandable group box.
                if (group != null && !group.ExpansionIndicatorImageIsCustom)
                {
                    if (group.ViewStyleResolved == GroupBoxViewStyle.VisualStudio2005)
                    {
                        // In VisualStudio2005 style the border only appears while the cursor is
                        // over the button, which gives a hot-tracked look without a pressed state.
                        if (this.IsMouseOver)
                            return UIElementButtonStyle.PopupSoft;
                        else
                            return UIElementButtonStyle.Borderless;
                    }
                    else
                        return base.ButtonStyle;
                }
                else
                    return UIElementButtonStyle.Borderless;
            }
        }

        #endregion // ButtonStyle

        #region Region

        /// <summary>
        /// Gets or sets the region representing the UIElement
        /// </summary>
        public override Region Region
        {
            get 
            { 
                UltraExpandableGroupBox group = this.ExpandableGroupBox;

                if (group == null)
                    return base.Region;

                // The returned region widens the element along the header's direction only; e.g. a
                // Rect of (10,5,16,16) in a horizontal header with a gap of 2 would become
                // (8,5,20,16).
                Rectangle region = this.Rect;

                if (group.HeaderIsHorizontal)
                    region.Inflate(GroupBoxUtil.GapBetweenBorderAndExpansionIndicator, 0);
                else
                    region.Inflate(0, GroupBoxUtil.GapBetweenBorderAndExpansionIndicator);

                return new Region(region);
            }
        }

        #endregion //Region

        #region UIRole

		/// <summary>
		/// Gets the UI role of this element.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get { return StyleUtils.GetRole( this.ExpandableGroupBox, StyleUtils.Role.UltraGroupBoxExpansionIndicator ); }
		}

		#endregion //UIRole

        #region DrawFocus

        /// <summary>
        /// Draws the focus.
        /// </summary>
        /// <param name="drawParams">Draw parameters.</param>
        protected override void DrawFocus(ref UIElementDrawParams drawParams)
        {
            // With no expandable group box the switch value is the enum's zero value.
            switch (this.ExpandableGroupBox == null ? 0 : this.ExpandableGroupBox.ViewStyleResolved)
            {
                case GroupBoxViewStyle.Office2003:
                case GroupBoxViewStyle.VisualStudio2005:
                case GroupBoxViewStyle.Office2007:
                    base.DrawFocus(ref drawParams);
                    break;
                default:
                    // Non-themed styles draw a plain focus rectangle 3 pixels inside the borders
                    // on every side, e.g. a 20x20 inner area gives a 14x14 rectangle.
                    drawParams.DrawFocusRectangle(Rectangle.Inflate(this.RectInsideBorders, -3, -3));
                    break;
            }
        }

        #endregion // DrawFocus

        #region DrawTheme

        /// <summary>
        /// Draws a themed background.
        /// </summary>
        protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {
			UltraExpandableGroupBox ultraGroupBox = this.ExpandableGroupBox;

			// With no expandable group box, and for any view style not listed below, the method
			// returns true without drawing anything.
			if ( null == ultraGroupBox )
				return true;

			// A custom image returns false so the theme never replaces it.
			if ( ultraGroupBox.ExpansionIndicatorImageIsCustom )
				return false;

            GroupBoxViewStyle viewStyle = ultraGroupBox.ViewStyleResolved;

            switch (viewStyle)
            {
                case GroupBoxViewStyle.VisualStudio2005:
                case GroupBoxViewStyle.Office2007:
                    return base.DrawTheme(ref drawParams);
                case GroupBoxViewStyle.Office2000:
                case GroupBoxViewStyle.Office2003:
					{
						// The glyph shows the action a click will take: collapse while expanded,
						// expand while collapsed.
						ThemedExplorer.ExplorerButtonType buttonType = ultraGroupBox.Expanded ?
							ThemedExplorer.ExplorerButtonType.NormalGroupCollapse :
							ThemedExplorer.ExplorerButtonType.NormalGroupExpand;

						// The state is always Normal, so the explorer glyph has no hot or pressed
						// look.
						ThemedExplorer.ExplorerButtonState buttonState = ThemedExplorer.ExplorerButtonState.Normal;

						return XPThemes.Explorer.DrawButton(buttonType,
							buttonState,
							ref drawParams,
							this.Rect, this.ClipRect);
					}
                // XP returns false here; the nested image element also declines theming for XP.
                case GroupBoxViewStyle.XP:
                    return false;
                default:
                    return true;
            }
        }

        #endregion // DrawTheme

        #region InitAppearance

        /// <summary>
        /// Initializes the appearance of the expansion indicator
        /// </summary>
        /// <param name="appearance">appearance structure to fill</param>
        /// <param name="requestedProps">requested properties to resolve</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            UltraExpandableGroupBox group = this.ExpandableGroupBox;

            if (group == null)
                return;

			// Always apply the role if there is one.
			//
			AppStyling.ResolutionOrderInfo resOrder = StyleUtils.GetResolutionOrder( group );
			// Role states are resolved most specific first: Pressed when the mouse is down and
			// over, otherwise HotTracked when merely over, and Normal last so it supplies whatever
			// the earlier states left unresolved.
			AppStyling.UIRole role = this.UIRole;
			if ( ( resOrder.UseStyleBefore || resOrder.UseStyleAfter ) && null != role )
			{
				bool isPressed = this.IsMouseDownAndOver;

				if ( isPressed )
					role.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Pressed );

				if ( this.IsMouseOver && !isPressed )
					role.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.HotTracked );

				// even if hottracked, always resolve the normal props
				//
				role.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Normal );
			}

            // Image alpha and image background are taken out of the request, so neither the role
            // above nor the base call resolves them.
            requestedProps &= ~AppearancePropFlags.ImageAlpha;
            requestedProps &= ~AppearancePropFlags.ImageBackground;

            // The fallback only runs when back color is still requested and the role did not set
            // it.
            if ((requestedProps & AppearancePropFlags.BackColor) != 0 &&
                appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) == false)
            {
                switch (group.ViewStyleResolved)
                {
                    case GroupBoxViewStyle.Office2000:
                    case GroupBoxViewStyle.XP:
                        // Office2000 and XP take the first non-empty color in this chain: header
                        // appearance, then control appearance, then the control's BackColor.
                        appearance.BackColor = group.HasHeaderAppearance ? group.HeaderAppearance.BackColor : Color.Empty;
                        if (appearance.BackColor.IsEmpty)
                        {
                            appearance.BackColor = group.HasAppearance ? group.Appearance.BackColor : Color.Empty;
                            if (appearance.BackColor.IsEmpty)
                                appearance.BackColor = group.BackColor; 
                        }
                        break;
                    default:
                        // Every other style keeps the button background transparent so the header
                        // shows through.
                        appearance.BackColor = Color.Transparent;
                        break;
                }

                // Clearing the flag stops the base call from overwriting the back color chosen
                // here.
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            base.InitAppearance(ref appearance, ref requestedProps);
        }

        #endregion // InitAppearance

		#region OnMouseDown

		/// <summary>
		/// Called when a mouse down message has been received.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		/// <param name="adjustableArea">Whether this element should operate on the whole element.</param>
		/// <param name="captureMouseForElement">The element that should capture the mouse.</param>
		protected internal override bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			// Only the left button arms the click; other buttons go straight to the base handler.
			if ( e.Button == MouseButtons.Left )
			{
				// Capture the mouse when we get mouse down to be the ExpandIndicator element.
				captureMouseForElement = this;

				// The flag set on the header is what OnMouseUp requires, so a press that started
				// elsewhere cannot trigger the click action.
				GroupBoxHeaderUIElement headerElement = this.HeaderElem;
				if ( null != headerElement )
					headerElement.ReceivedMouseDown = true;

				UltraExpandableGroupBox group = this.ExpandableGroupBox;

				if ( group != null )
					group.Focus();
			}

			return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}

		#endregion OnMouseDown

		#region OnMouseUp

		/// <summary>
		/// Called when the left mouse button is released
		/// </summary>
		protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			GroupBoxHeaderUIElement header = this.HeaderElem;
		
			UltraExpandableGroupBox group = this.ExpandableGroupBox;
			if (header != null && group != null)
			{
				Point mousePoint = new Point(e.X, e.Y);
	
				// With ToggleExpansion the whole header counts as the release area; otherwise the
				// release must land on this indicator. Both rectangles and the mouse point are
				// compared in the same control coordinates.
				Rectangle headerRect = group.HeaderClickActionResolved == GroupBoxHeaderClickAction.ToggleExpansion ? header.Rect : this.Rect;

				bool doClickAction = header.ReceivedMouseDown && headerRect.Contains( mousePoint )
					&& ( e.Button == MouseButtons.Left );

				// The flag is cleared before acting, whether or not the action runs, so a later
				// mouse up needs a fresh mouse down.
				header.ReceivedMouseDown = false;

				if ( doClickAction )
				{
					header.DoHeaderClickAction();
				}
			}

			return base.OnMouseUp(e);
		}

		#endregion // OnMouseUp

		#region PositionChildElements

		/// <summary>
        /// Positions child elements.
        /// </summary>
        protected override void PositionChildElements()
        {
            // The only child is the image element, sized to the area inside the button borders.
            this.ChildElements.Clear();

            // Always position the image element.
            //
            this.ImageElem.Rect = this.RectInsideButtonBorders;
            this.ChildElements.Add(this.ImageElem);
        }

        #endregion // PositionChildElements

        #region DrawsFocusRect

		/// <summary>
		/// Gets a value that indicates whether focus is drawn as part of the element's Draw
		/// operation.
		/// </summary>
		protected override bool DrawsFocusRect
		{
			get
			{	
				UltraExpandableGroupBox group = this.ExpandableGroupBox;
				// Focus is drawn only when an expandable group box exists and its ShowFocus is
				// true.
				if (group != null && group.ShowFocus)
					return true;
				return false;

			}
		}

        #endregion // DrawsFocusRect

        #region ExpandableGroupBox

        internal UltraExpandableGroupBox ExpandableGroupBox
        {
            get
            {
                // Null when the hosting control is any other type; most members test for that and
                // fall back.
                return this.Control as UltraExpandableGroupBox;
            }
        }

        #endregion // ExpandableGroupBox

        #region HeaderElem

        internal GroupBoxHeaderUIElement HeaderElem
        {
            get
            {
                // Null when the parent is not a header element; both mouse handlers check for it.
                return this.Parent as GroupBoxHeaderUIElement;
            }
        }

        #endregion // HeaderElem

        #region IsMouseOver

        private bool IsMouseOver
        {
            get
            {
                // Reads the live cursor position instead of event data, converting screen
                // coordinates to client coordinates so they can be compared with Rect.
                Point mousePosition = System.Windows.Forms.Control.MousePosition;
                System.Windows.Forms.Control control = this.Control;

                // Without a window handle the conversion is skipped and the cursor counts as
                // outside.
                if (control == null || !control.IsHandleCreated)
                    return false;

                return this.Rect.Contains(control.PointToClient(mousePosition));
            }
        }

        #endregion // IsMouseOver

        #region ImageElem

        internal ImageUIElement ImageElem
        {
            get
            {
                if (this.imageElement == null || this.imageElement.Disposed)
                {
					this.imageElement = new ExpansionImageUIElement( this, null );
                }

                return this.imageElement;
            }
        }

		private class ExpansionImageUIElement : ImageUIElement
		{
			#region Constructor

			public ExpansionImageUIElement( UIElement parent, Image image )
				: base( parent, image )
			{ }

			#endregion Constructor

			#region Base Class Overrides

			#region DrawTheme

			/// <summary>
			/// Themed drawing of the image happens only with an expandable group box whose style is
			/// not XP, Office2000 or VisualStudio2005, and only when the image is not custom.
			/// </summary>
			protected override bool DrawTheme( ref UIElementDrawParams drawParams )
			{
				UltraExpandableGroupBox ultraExpandableGroupBox = this.Control as UltraExpandableGroupBox;

				if ( null != ultraExpandableGroupBox
					&& ultraExpandableGroupBox.ViewStyleResolved != GroupBoxViewStyle.XP
					&& ultraExpandableGroupBox.ViewStyleResolved != GroupBoxViewStyle.Office2000 
					&& ultraExpandableGroupBox.ViewStyleResolved != GroupBoxViewStyle.VisualStudio2005 )
				{
					return !ultraExpandableGroupBox.ExpansionIndicatorImageIsCustom;
				}
				else
				{
					return false;
				}
			}

			#endregion // DrawTheme

			#endregion // Base Class Overrides
		}
        #endregion // ImageElem
    }
}
