/*
 * Draws and drives the button that opens the navigation bar's previous-locations dropdown, taking
 * its data from the owning UltraNavigationBar. The State property turns the element's mouse button
 * state, the editor's dropdown state and the cursor position into Pressed and HotTracked flags.
 * That value then feeds appearance resolution, image layout, border insets, border drawing and the
 * accessibility flags. A button state change dirties the child elements so the image is laid out
 * again. Clicks and the accessible default action both reach the bar's
 * OnPreviousLocationsDropDownButtonClick, and most members fall back to defaults or base behavior
 * when no bar is attached.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc.UltraWinNavigationBar;
using Infragistics.Win.Misc;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// UI Element that represents the previous locations dropdown button. 
    /// </summary>
    public class PreviousLocationsDropDownButtonUIElement : NavigationBarButtonUIElementBase, UltraWinNavigationBar.IAccessibleEntity
    {
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parentElement">Parent element.</param>
		public PreviousLocationsDropDownButtonUIElement( UltraNavigationBarUIElement parentElement ) : base( parentElement )
		{
		}
		#endregion // Constructor 

        #region Private Properties

        /// <summary>
        /// Retrieves the state for this button element.
        /// </summary>
        public NavigationBarButtonUIState State
        {
            // The flags are computed on every read and never cached, so each caller sees the
            // current mouse position and dropdown state.
            get
            {
                UltraNavigationBar navigationBar = this.NavigationBar;

                if (navigationBar == null)
                    return NavigationBarButtonUIState.Normal;

                UIElementButtonState buttonState = this.ButtonState;

                // Starts at Normal and ORs flags in, so the button can be Pressed and HotTracked
                // at the same time.
                NavigationBarButtonUIState state = NavigationBarButtonUIState.Normal;

                // Pressed holds while the mouse is down over the button, and also while the bar's
                // editor reports its dropdown as open, so the button stays pushed in while the
                // list shows even after the mouse is released.
                if ((UIElementButtonState.MouseDownAndOver == (UIElementButtonState.MouseDownAndOver & buttonState)) ||
                    (true == navigationBar.EditorOwner.IsDroppedDown))
                    state |= NavigationBarButtonUIState.Pressed;

                Rectangle rect = this.Rect;
                // Control.MousePosition is in screen coordinates, so it is mapped into the bar's
                // client space before it is compared with Rect.
                Point cursorPos = navigationBar.PointToClient(System.Windows.Forms.Control.MousePosition);
                // Hot tracking is decided by cursor position alone, not by the element's button
                // state flags.
                if (rect.Contains(cursorPos))
                    state |= NavigationBarButtonUIState.HotTracked;

                return state;
            }
        }

        #endregion Private Properties 

        #region Base Class Overrides

		internal override UltraNavigationBarApplicationStylingRole RoleId 
        {
            get
            {
                // Selects which application styling role's settings apply to this button.
                return UltraNavigationBarApplicationStylingRole.NavigationBarPreviousLocationsDropDownButton;
            }
        }

		/// <summary>
		/// Invoked when the button state of this element changes.
		/// </summary>

        protected override void OnButtonStateChange() 
		{
			// Pressed and hot-tracked states change the image appearance and offset, so the child
			// elements are marked dirty to be positioned again.
			this.DirtyChildElements(true);
		}

        internal override void PositionChildElements(UIElementsCollection oldElements, Rectangle rectInsideBorders)
        {
            // The bar is used without a null check, so this method requires the element to be
            // attached to a bar.
            UltraNavigationBar control = NavigationBar;
            NavigationBarAppearanceManager appearanceManager = control.AppearanceManager;

            // Image element
            //
            Image image = null;
            ColorMap[] colorMaps = null;
            // Starts as the full inner area. A built-in image name replaces it with that image's
            // fixed size, and otherwise a custom image caps it.
            Size imageSize = rectInsideBorders.Size;

            NavigationBarButtonUIState state = State;
            ControlUIState controlState = control.State;

            ImageName imageName;
            // The appearance manager sets imageName. Any value other than Undefined means a
            // built-in glyph, recolored through color maps built from the resolved ForeColor.
            AppearanceData data = appearanceManager.GetPreviousLocationsDropDownButtonForegroundAppearanceData(state, controlState, out imageName);
            image = data.GetImage(null);

            if (imageName != ImageName.Undefined)
            {
                colorMaps = NavigationBarImageManager.GetColorMaps(imageName, data.ForeColor);
                imageSize = NavigationBarImageManager.GetImageSize(imageName);
            }
            else if (null != image)
            {
                // change the position if the image is too big
                imageSize.Width = System.Math.Min(imageSize.Width, image.Width);
                // Example: an inner area of 16x20 with a 24x12 image gives 16x12, so the image
                // never exceeds the button's inner area or its own size.
                imageSize.Height = System.Math.Min(imageSize.Height, image.Height);
            }

            // add the image
            if (null != image)
            {
                // An image element from the previous layout is reused and reinitialized when
                // present, instead of a new one being built on each pass.
                NavigationBarImageUIElement imageEl = UIElement.ExtractExistingElement(oldElements, typeof(NavigationBarImageUIElement), true) as NavigationBarImageUIElement;
                if (null == imageEl)
                    imageEl = new NavigationBarImageUIElement(this, image, imageSize);
                else
                    imageEl.Initialize(image, imageSize);

                if (null != colorMaps)
                    imageEl.ColorMaps = colorMaps;

                // position the element within the rectInsideBorders
                Rectangle rect = rectInsideBorders;
                rect.Size = imageSize;
                // The sized rectangle is centered horizontally and vertically within the element's
                // full Rect.
                NavigationBarUtilities.Draw.AdjustRect(ref rect, Rect, HAlign.Center, VAlign.Middle);

                // handle the PressedButtonOffset
                if ((NavigationBarButtonUIState.Pressed & State) == NavigationBarButtonUIState.Pressed)
                {
                    // When pressed, the image moves one pixel right and down; for example, a rect
                    // at (4,3) becomes (5,4), giving the pushed-in look.
                    rect.X += 1;
                    rect.Y += 1;
                }

                imageEl.Rect = rect;

                this.ChildElements.Add(imageEl);
            }
        }

		/// <summary>
		/// Invoked when the appearance of this element should be initialized.
		/// </summary>
		/// <param name="appearance">Appearance</param>
		/// <param name="requestedProps">Requested properties</param>
  
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
            UltraNavigationBar navigationBar = this.NavigationBar;

            // Without a bar, nothing is resolved and the appearance stays as it was passed in.
            ControlUIState controlState = (null != navigationBar) ? navigationBar.State : ControlUIState.Normal;
            NavigationBarAppearanceManager appearanceManager = (null != navigationBar) ? navigationBar.AppearanceManager : null;

            if (null != appearanceManager)
                appearanceManager.ResolvePreviousLocationsDropDownButtonAppearance(ref appearance, ref requestedProps, this.State, controlState, true);
        }

        /// <summary>
        /// Invoked when the element is clicked.
        /// </summary>
        protected internal override void OnClick()
        {
            // Base click handling runs for every mouse button; only a left click is then forwarded
            // to the bar.
            base.OnClick();

            // raise the event on left clicks
            //
            if (MouseButtons.Left == this.LastMouseButtonDown)
            {
                UltraNavigationBar navigationBar = this.NavigationBar;

                if (null != navigationBar)
                    navigationBar.OnPreviousLocationsDropDownButtonClick();
            }
        }

		internal override void DisplayToolTip()
		{
			UltraNavigationBar navigationBar = this.NavigationBar;

			// The tooltip is shown at the cursor position, shifted by the shared tooltip offset.
			if (null != navigationBar)
				navigationBar.DisplayPreviousLocationsDropDownButtonToolTip( NavigationBarUtilities.CursorLocationWithToolTipOffset );
		}
        #endregion // Base Class Overrides

        #region Border Overrides
        /// <summary>
        /// The border style that is applied to this element.
        /// </summary>		
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                // Always solid; the actual colors and layering come from DrawBorders.
                return UIElementBorderStyle.Solid;
            }
        }

        /// <summary>
        /// Gets the rectangle inside of borders
        /// </summary>
        public override Rectangle RectInsideBorders
        {
            get
            {
                UltraNavigationBar nav = this.NavigationBar;
                if (null == nav)
                    return base.RectInsideBorders;

                NavigationBarButtonUIState state = this.State;

                bool pressed = (state & NavigationBarButtonUIState.Pressed) == NavigationBarButtonUIState.Pressed;

                // The border insets differ while pressed, so the content area shifts together with
                // the pressed state.
                Margins offset = nav.Metrics.GetPreviousLocationsDropDownButtonBorders(pressed);

                Rectangle rect = this.Rect;
                rect.X += offset.Left;
                // Example: with offset.Left 1 and offset.Width 2, a Rect at X 10 with width 20
                // yields X 11 and width 18. The vertical axis follows the same rule using Top and
                // Height.
                rect.Width -= offset.Width;
                rect.Y += offset.Top;
                rect.Height -= offset.Height;

                return rect;
            }
        }
        #endregion // Border Overrides

        #region DrawBorders Overrides

        /// <summary>
        /// Draws the borders
        /// </summary>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            UltraNavigationBar nav = this.NavigationBar;
            if (nav == null)
            {
                // Without a bar, the base element draws its own borders.
                base.DrawBorders(ref drawParams);
                return;
            }

            AppearanceData appearance = drawParams.AppearanceData;
            Graphics graphics = drawParams.Graphics;

            Color borderColor = appearance.BorderColor;
            Color borderColor2 = appearance.BorderColor2;

            // When both border colors are Transparent, no border is drawn at all.
            if (borderColor == Color.Transparent && borderColor2 == Color.Transparent)
                return;

            NavigationBarButtonUIState state = this.State;

            bool pressed = (state & NavigationBarButtonUIState.Pressed) == NavigationBarButtonUIState.Pressed;
            bool hotTracked = (state & NavigationBarButtonUIState.HotTracked) == NavigationBarButtonUIState.HotTracked;

            Color innerBorderColor, borderColorMiddle;

            // The middle border color is Color.Empty unless pressed; when pressed, it is derived
            // from BorderColor2.
            if (!pressed)
                borderColorMiddle = Color.Empty;
            else
            {
                borderColorMiddle = VistaColorScheme._LocationButton.GetPressedBorderColorMiddle(borderColor2);
            }

            // The inner color also comes from BorderColor2: the hot-track variant when not
            // pressed, the pressed variant when pressed. The hotTracked flag is passed to the
            // helper separately.
            if (!pressed)
                innerBorderColor = VistaColorScheme._LocationButton.GetHotTrackBorderColorInner(borderColor2);
            else
            {
                innerBorderColor = VistaColorScheme._LocationButton.GetPressedBorderColorInner(borderColor2);
            }

            // The bar decides whether an inner right border is drawn for this button.
            bool showInnerRight = nav.PreviousLocationsDropDownButtonHasInnerRightBorder;

            NavigationBarUtilities.Draw.DrawButtonBordersHelper(graphics, this.Rect, borderColor, borderColorMiddle, innerBorderColor,
                pressed, hotTracked, false, showInnerRight);
        }
        #endregion // DrawBorders Overrides 

        #region IAccessibleEntity
        /// <summary>
        /// Both report false, since this element has no expanded or collapsed state of its own.
        /// </summary>
        bool IAccessibleEntity.Collapsed { get { return false; } }
        bool IAccessibleEntity.Expanded { get { return false; } }
        bool IAccessibleEntity.Focused { 
            get { 
                UltraNavigationBar nav = this.NavigationBar;
                // True only when the bar's accessibility object reports this element's
                // accessibility instance as focused; false when no bar is attached.
                return nav != null && nav.NavigationBarAccessibilityObject.GetFocused() == this.AccessibilityInstance; 
            } 
        }
        /// <summary>
        /// Both flags read State, so accessibility clients see the same Pressed and HotTracked
        /// values used for drawing.
        /// </summary>
        bool IAccessibleEntity.HotTracked { get { return (this.State & NavigationBarButtonUIState.HotTracked) == NavigationBarButtonUIState.HotTracked; } }
        bool IAccessibleEntity.Pressed { get { return (this.State & NavigationBarButtonUIState.Pressed) == NavigationBarButtonUIState.Pressed; } }
        bool IAccessibleEntity.Visible 
        { 
            get
            {
                UltraNavigationBar nav = this.NavigationBar;

                // Visibility follows the bar's PreviousLocationsDropDownButtonVisible setting and
                // is false when no bar is attached.
                return nav != null && nav.PreviousLocationsDropDownButtonVisible;
            }
        }

        System.Windows.Forms.AccessibleRole IAccessibleEntity.AccessibleRole { get { return AccessibleRole.ButtonDropDown; } }
        string IAccessibleEntity.DisplayName { get { return Infragistics.Shared.SR.GetString("PreviousLocationsDropDownButtonUIElementAccessibleObject_DisplayName"); } }
        /// <summary>
        /// The accessible Name reuses DisplayName, so both report the same localized string.
        /// </summary>
        string IAccessibleEntity.Name { get { return ((IAccessibleEntity)this).DisplayName; } }
        string IAccessibleEntity.Description { get { return Infragistics.Shared.SR.GetString("PreviousLocationsDropDownButtonUIElementAccessibleObject_Description"); } }
        string IAccessibleEntity.DefaultAction { get { return Infragistics.Shared.SR.GetString("NavigationBarButtonElementAccessibleObject_DefaultAction"); } }

        /// <summary>
        /// The default action runs the base click handling and raises the button click on the bar,
        /// whatever the last mouse button was.
        /// </summary>
        void IAccessibleEntity.DoDefaultAction() { base.OnClick(); UltraNavigationBar nav = this.NavigationBar; if (null != nav) nav.OnPreviousLocationsDropDownButtonClick(); } 
        #endregion
    }
}
