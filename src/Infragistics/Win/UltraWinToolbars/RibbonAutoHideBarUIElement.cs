/*
 * Draws and handles the button that drops the ribbon down when clicked while the ribbon's resolved
 * display mode is AutoHide. The ribbon is looked up through the element's context each time it is
 * needed, and the toolbars manager is reached through it, so most members return a fallback or do
 * nothing when no ribbon is present. InitAppearance resolves appearance in a fixed order: the
 * style role's pressed, hot-tracked and normal states first, then per-button-style defaults, then
 * the base class. It then paints the resolved foreground color into the image by replacing magenta
 * pixels. PositionChildElements runs that resolution and places the image element against the
 * right edge of the button.
 */
namespace Infragistics.Win.UltraWinToolbars
{
    using System;
    using System.ComponentModel;
    using Infragistics.Win;
    using System.Drawing;
    using Infragistics.Win.AppStyling;

    /// <summary>
    /// UIElement for the <see cref="Ribbon"/>'s 
    /// auto hide bar button.
    /// </summary>
    public class RibbonAutoHideBarUIElement : ButtonUIElementBase
    {
        #region Private Members

        /// <summary>
        /// Caches the foreground color,
        /// so we don't have to recalculate it.
        /// </summary>
        private Color cachedImageForeColor = Color.Empty;
        /// <summary>
        /// Child element that shows the recolored bitmap; ImageElement creates it on first use and
        /// reuses it across layout passes, so each pass that has an image adds the same instance.
        /// </summary>
        private ImageUIElement imageElement;

        #endregion //Private Members 

        #region Constructor

        /// <summary>
        /// No ribbon is passed in; the Ribbon property looks it up through GetContext whenever it
        /// is read.
        /// </summary>
        internal RibbonAutoHideBarUIElement( UIElement parent )
            : base( parent )
        {
        }

        #endregion //Constructor

        #region Overridden Methods

        /// <summary>
        /// Raises the click event
        /// </summary>
        /// <returns>True if the click event should be raised. False if it should be ignored.</returns>
        protected override bool ButtonClick()
        {
            // The ribbon is looked up on every click rather than cached, so a button whose context
            // holds no Ribbon reports false.
            Ribbon ribbon = this.Ribbon;

            if ( ribbon != null )
            {
                // Outside AutoHide the click is still reported as handled (true) but nothing drops
                // down; false comes back only when there is no ribbon at all.
                if ( ribbon.DisplayModeResolved == RibbonDisplayMode.AutoHide )
                {
                    ribbon.DropDown( );
                }
                return true;
            }
            return false;
        }

        #region ButtonStyle

        /// <summary>
        /// Returns the UIElementButtonStyle which determines the look-and-feel for the button.
        /// </summary>
        public override UIElementButtonStyle ButtonStyle
        {
            get
            {
                Ribbon ribbon = this.Ribbon;
                // Starts from the ribbon metrics' caption button style, or the base class style
                // when there is no ribbon; only a plain Button result is remapped below.
                UIElementButtonStyle buttonStyle = ribbon == null ? base.ButtonStyle : ribbon.Metrics.FormCaptionButtonStyle;

                // Any other style, such as Office2010Button or Office2013Button, is returned
                // unchanged, and ResolveAppearanceDefaults picks its color set from it.
                if ( buttonStyle == UIElementButtonStyle.Button )
                {
                    if ( ribbon != null )
                    {
                        switch ( ribbon.ToolbarsManager.StyleResolved )
                        {
                            case ToolbarStyle.Office2000:
                            case ToolbarStyle.OfficeXP:
                            case ToolbarStyle.Office2003:
                            case ToolbarStyle.VisualStudio2005:
                                return UIElementButtonStyle.OfficeXPToolbarButton;
                            case ToolbarStyle.Office2007:
                            case ToolbarStyle.Office2010:
                                return UIElementButtonStyle.Office2007RibbonButton;
                            case ToolbarStyle.ScenicRibbon:
                                return UIElementButtonStyle.ScenicRibbonButton;
                        }
                    }
                    // Reached for a null ribbon and for any toolbar style not named in the switch.
                    return UIElementButtonStyle.Office2007RibbonButton;
                }
                else
                    return buttonStyle;
            }
        }
        #endregion // ButtonStyle

        #region GetNonClientHitTestCode

        /// <summary>
        /// This is used by the native window message MouseMessage to identify
        /// the area of the window that the mouse is over.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public override int GetNonClientHitTestCode( Point point )
        {
            // Every point maps to the client-area code no matter where it falls inside the button,
            // so the window never treats the button as caption or border.
            return NativeWindowMethods.HTCLIENT;
        }

        #endregion // GetNonClientHitTestCode

        #region InitAppearance

        /// <summary>
        /// This method is called to initialize the appearance of the element
        /// </summary>
        /// <param name="appearanceData">The data filled out and returned by the method</param>
        /// <param name="requestedProps">The properties requested to be resolved</param>
        protected override void InitAppearance( ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps )
        {
            // Initalize 
            this.ResolveAppearance( ref appearanceData, ref requestedProps );

            // Call base class
            base.InitAppearance( ref appearanceData, ref requestedProps );

            // omit default check here in case default changes in the styling
            if ( appearanceData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
            {
                // if the foreground color of the image changes, we have to redraw it,
                // based on what the new color will be. We don't want to draw it for
                // every paint, so we cache the old value.
                Color imageColor = appearanceData.ForeColor;

                // The cache starts as Color.Empty, so the first resolved foreground color recolors
                // the bitmap and a repeat of the same color skips the work. Example: Black on the
                // first paint recolors, Black again does nothing, and a switch to White recolors
                // once more.
                if ( !imageColor.Equals( this.cachedImageForeColor ) )
                {
                    // The cache is updated before recoloring, so the next call with this color is
                    // skipped whatever the steps below produce.
                    this.cachedImageForeColor = appearanceData.ForeColor;

                    // We need to share the bitmap with the appearanceData object so the UI Style framework doesn't recycle it.
                    Bitmap bitmap = appearanceData.GetImage( null ) as Bitmap;
                    // Magenta pixels are the placeholder painted in the foreground color;
                    // ReplaceColor takes the bitmap by ref, so the variable afterwards holds
                    // whatever bitmap it produced.
                    DrawUtility.ReplaceColor( ref bitmap, Color.Magenta, this.cachedImageForeColor );
                    appearanceData.Image = bitmap;
                    // The same bitmap goes to both the appearance and the image element, so the
                    // element draws the recolored image without waiting for another resolution
                    // pass.
                    this.ImageElement.Image = bitmap;
                }
            }
        }

        #endregion // InitAppearance

        #region PositionChildElements

        /// <summary>
        /// Override position child elements so we 
        /// can add the image element.
        /// </summary>
        protected override void PositionChildElements( )
        {
            // Clear out the current children
            UIElementsCollection elementCollection = this.ChildElements;
            // Nulling the collection reference discards the previous children, so this pass starts
            // with none and the image element is re-added below only when an image resolves.
            this.childElementsCollection = null;

			// Initialize the appearance
			AppearanceData appearanceData = new AppearanceData( );
			// Image is requested together with ForeColor so InitAppearance can recolor the bitmap
			// before GetImage reads it. The alignment flags get the Center and Middle defaults
			// when no role sets them.
			AppearancePropFlags flags = AppearancePropFlags.ForeColor
										| AppearancePropFlags.ImageHAlign
										| AppearancePropFlags.ImageVAlign
										| AppearancePropFlags.Image;

			// Besides filling appearanceData, this call may assign the recolored bitmap to
			// ImageElement, which creates that element on first use.
			this.InitAppearance( ref appearanceData, ref flags );

			Image icon = appearanceData.GetImage( null );

			// Only position the image element if there is an image.
			if ( icon != null )
			{
				// Position the image element over the button.
				Size imageSize = this.Ribbon.Metrics.GetCaptionButtonSize( SystemButtonId.RibbonDisplayOptions );
				Rectangle rect = this.RectInsideBorders;
                // The image is pinned to the right edge, as wide as the display-options caption
                // button and as tall as the inner rectangle. Example: an inner rect at X 10, Y 2,
                // 40 by 20 with a 16 pixel button width gives Right 50, so the image rect is X 34,
                // Y 2, 16 by 20.
                this.ImageElement.Rect = new Rectangle( rect.Right - imageSize.Width, rect.Top, imageSize.Width, rect.Height );
				// The field can be used directly because reading ImageElement on the line above
				// has already created it.
				this.ChildElements.Add( this.imageElement );
			}

            // Call base class
            base.PositionChildElements( );
        }

        #endregion // PositionChildElements

        #region UIRole

        /// <summary>
        /// Returns the current UI Role of the element.
        /// </summary>
        public override UIRole UIRole
        {
            get
            {
                UltraToolbarsManager manager = this.ToolbarsManager;

                // No toolbars manager means no role, so ResolveAppearance skips the style step and
                // relies on the defaults alone.
                return manager == null ? null : StyleUtils.GetRole( manager, StyleUtils.Role.ToolbarItemButton );
            }
        }

        #endregion UIRole

        #region WantsMouseHoverNotification

        /// <summary>
        /// When true this element will receive mouse hover messages and will have the MouseHover method called
        /// </summary>
        protected override bool WantsMouseHoverNotification
        {
            get
            {
                // Hover messages stop while the button is pressed, when no toolbars manager can be
                // reached, and while the manager is customizing.
                if ( this.IsPressed )
                    return false;

                if ( this.ToolbarsManager == null || this.ToolbarsManager.Customizing )
                    return false;

                return true;
            }
        }

        #endregion WantsMouseHoverNotification

        #endregion //Overridden Methods

        #region Properties

        #region ImageElement

        private ImageUIElement ImageElement
        {
            get
            {
                // Created with this element as parent and no image; InitAppearance supplies the
                // bitmap later.
                if ( this.imageElement == null )
                    this.imageElement = new ImageUIElement( this, null );

                return this.imageElement;
            }
        }

        #endregion //ImageElement

        #region Ribbon

        internal Ribbon Ribbon
        {
            get
            {
                // The as-cast turns any non-Ribbon context into null, so every caller of this
                // property has to cope with a null ribbon.
                Ribbon ribbon = this.GetContext( typeof( Ribbon ) ) as Ribbon;
                if ( ribbon != null )
                    return ribbon;
                else
                    return null;
            }
        }

        #endregion Ribbon

        #region ToolbarsManager

        internal UltraToolbarsManager ToolbarsManager
        {
            get
            {
                Ribbon ribbon = this.Ribbon;

                // A missing ribbon yields a null manager, which UIRole and
                // WantsMouseHoverNotification both check for.
                return ribbon == null ? null : ribbon.ToolbarsManager;
            }
        }

        #endregion //ToolbarsManager

        #endregion // Properties

        #region Private Methods

        private void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            Ribbon ribbon = this.Ribbon;
            // The resolution order comes from the toolbars manager and decides whether the app
            // style role is consulted at all.
            ResolutionOrderInfo resInfo = StyleUtils.GetResolutionOrder( this.ToolbarsManager );

            UIRole roleOverall = this.UIRole;

			bool isHotTracked = this.IsHotTracked;
			// Pressed here comes from IsMouseDown, not IsPressed, so the look follows the mouse
			// button being held; WantsMouseHoverNotification uses IsPressed instead.
			bool isPressed = this.IsMouseDown;

			// The role is applied whether the order says before or after, and it always runs ahead
			// of the defaults, so defaults that check HasPropertyBeenSet leave role-set values
			// alone.
			if ( ( resInfo.UseStyleBefore || resInfo.UseStyleAfter ) && roleOverall != null )
			{
				// The role is asked for pressed, then hot-tracked, then Normal. This order decides
				// which state supplies a property when more than one state could set it.
				if ( isPressed )
					roleOverall.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Pressed );

				if ( isHotTracked )
					roleOverall.ResolveAppearance( ref appearance, ref requestedProps, RoleState.HotTracked );

				roleOverall.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );
			}

            // Runs even when there is no role or styling is off, so every requested property the
            // defaults cover still gets a value.
            this.ResolveAppearanceDefaults( ref appearance, ref requestedProps, isPressed, isHotTracked );
        }

        private void ResolveAppearanceDefaults( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isPressed, bool isHotTracked )
        {
            // Unlike the alignment defaults, the image is not guarded by HasPropertyBeenSet, so a
            // non-null RibbonAutoHideBitmap replaces any image set earlier.
            if ( ( requestedProps & AppearancePropFlags.Image ) == AppearancePropFlags.Image )
            {
                UltraToolbarsManager manager = this.ToolbarsManager;
                Ribbon ribbon = this.Ribbon;
                Image image = null;
                // The bitmap is read only when a ribbon exists; if it stays null, the Image flag
                // remains requested for the base class.
                if ( ribbon != null )
                    image = manager.RibbonAutoHideBitmap;

                if ( image != null )
                {
                    appearance.Image = image;
                    // XOR clears the flag here only because the enclosing test proved the bit was
                    // set. Every XOR below relies on the same guard, and one moved outside its
                    // test would turn the flag back on.
                    requestedProps ^= AppearancePropFlags.Image;
                }
            }

            // Horizontal image alignment default is Center
            if ( ( requestedProps & AppearancePropFlags.ImageHAlign ) != 0 )
            {
                // Center is used only when the role left the alignment unset; the &= ~ form clears
                // the flag whatever its prior state.
                if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) )
                {
                    appearance.ImageHAlign = Infragistics.Win.HAlign.Center;
                    requestedProps &= ~AppearancePropFlags.ImageHAlign;
                }
            }

            // Vertical image alignment default is Middle
            if ( ( requestedProps & AppearancePropFlags.ImageVAlign ) != 0 )
            {
                // Middle is used only when the role left the vertical alignment unset, with the
                // same flag clearing as the horizontal case.
                if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) )
                {
                    appearance.ImageVAlign = Infragistics.Win.VAlign.Middle;
                    requestedProps &= ~AppearancePropFlags.ImageVAlign;
                }
            }

            // The button style picks one of three color sets, and each named case ends with
            // return. The block after the switch therefore runs only for other styles, such as
            // OfficeXPToolbarButton or ScenicRibbonButton.
            UIElementButtonStyle buttonStyle = this.ButtonStyle;
            switch ( buttonStyle )
            {
                // Pressed and hot-tracked states draw a two-color glass gradient from the Office
                // 2007 caption button colors, dark in BackColor and light in BackColor2. In the
                // normal state every color default is transparent and there is no gradient.
                case UIElementButtonStyle.Office2007RibbonButton:
                    #region Office2007 Style Ribbon Button
                    {
                        // Set the back color to what framework uses
                        if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
                        {
                            if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
                            {
                                if ( isPressed )
                                    appearance.BackColor = Office2007ColorTable.Colors.RibbonCaptionButtonPressedGradientDark;
                                else if ( isHotTracked )
                                    appearance.BackColor = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedGradientDark;
                                else
                                    appearance.BackColor = Color.Transparent;

                                requestedProps ^= AppearancePropFlags.BackColor;
                            }
                        }

                        // Set the back color2 to what framework uses
                        if ( ( requestedProps & AppearancePropFlags.BackColor2 ) != 0 )
                        {
                            if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
                            {
                                if ( isPressed )
                                    appearance.BackColor2 = Office2007ColorTable.Colors.RibbonCaptionButtonPressedGradientLight;
                                else if ( isHotTracked )
                                    appearance.BackColor2 = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedGradientLight;
                                else
                                    appearance.BackColor2 = Color.Transparent;

                                requestedProps ^= AppearancePropFlags.BackColor2;
                            }
                        }

                        // Set the back gradient style to what framework uses
                        if ( ( requestedProps & AppearancePropFlags.BackGradientStyle ) != 0 )
                        {
                            if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
                            {
                                if ( isPressed || isHotTracked )
                                    appearance.BackGradientStyle = Infragistics.Win.GradientStyle.GlassTop50Bright;
                                else
                                    appearance.BackGradientStyle = Infragistics.Win.GradientStyle.None;

                                requestedProps ^= AppearancePropFlags.BackGradientStyle;
                            }
                        }

                        // Set the border color to what framework uses
                        if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 )
                        {
                            if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
                            {
                                if ( isPressed )
                                    appearance.BorderColor = Office2007ColorTable.Colors.RibbonCaptionButtonPressedBorderColor;
                                else if ( isHotTracked )
                                    appearance.BorderColor = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedBorderColor;
                                else
                                    appearance.BorderColor = Color.Transparent;

                                requestedProps ^= AppearancePropFlags.BorderColor;
                            }
                        }

                        // Set the border color2 to what framework uses
                        if ( ( requestedProps & AppearancePropFlags.BorderColor2 ) != 0 )
                        {
                            if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor2 ) )
                            {
                                if ( isPressed )
                                    appearance.BorderColor2 = Office2007ColorTable.Colors.RibbonCaptionButtonPressedBorderColor2;
                                else if ( isHotTracked )
                                    appearance.BorderColor2 = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedBorderColor2;
                                else
                                    appearance.BorderColor2 = Color.Transparent;

                                requestedProps ^= AppearancePropFlags.BorderColor2;
                            }
                        }

                        // Set the border color3dbase to what framework uses
                        if ( ( requestedProps & AppearancePropFlags.BorderColor3DBase ) != 0 )
                        {
                            if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase ) )
                            {
                                if ( isPressed )
                                    appearance.BorderColor3DBase = Office2007ColorTable.Colors.RibbonCaptionButtonPressedBorderInner;
                                else if ( isHotTracked )
                                    appearance.BorderColor3DBase = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedBorderInner;
                                else
                                    appearance.BorderColor3DBase = Color.Transparent;

                                requestedProps ^= AppearancePropFlags.BorderColor3DBase;
                            }
                        }

                        // Set the alpha level to transparent
                        if ( ( requestedProps & AppearancePropFlags.ThemedElementAlpha ) != 0 )
                        {
                            // Themed alpha is forced to transparent whenever it is requested, with
                            // no HasPropertyBeenSet check, so a role value cannot keep it.
                            appearance.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
                            requestedProps ^= AppearancePropFlags.ThemedElementAlpha;
                        }

                        return;
                    }
                #endregion // Office2007 Style Ribbon Button
                // The Office 2010 set reverses the Office 2007 order, with the light gradient
                // color in BackColor and the dark one in BackColor2. Pressed uses a circular
                // gradient and hot-tracked a vertical one, BorderColor2 is transparent in every
                // state, and BorderColor3DBase is not set.
                case UIElementButtonStyle.Office2010Button:
                    #region Office2010 Style Ribbon Button
                    {
                        // Set the back color to what framework uses
                        if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
                        {
                            if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
                            {
                                if ( isPressed )
                                    appearance.BackColor = Office2010ColorTable.Colors.RibbonCaptionButtonPressedGradientLight;
                                else if ( isHotTracked )
                                    appearance.BackColor = Office2010ColorTable.Colors.RibbonCaptionButtonHotTrackedGradientLight;
                                else
                                    appearance.BackColor = Color.Transparent;

                                requestedProps ^= AppearancePropFlags.BackColor;
                            }
                        }

                        // Set the back color2 to what framework uses
                        if ( ( requestedProps & AppearancePropFlags.BackColor2 ) != 0 )
                        {
                            if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
                            {
                                if ( isPressed )
                                    appearance.BackColor2 = Office2010ColorTable.Colors.RibbonCaptionButtonPressedGradientDark;
                                else if ( isHotTracked )
                                    appearance.BackColor2 = Office2010ColorTable.Colors.RibbonCaptionButtonHotTrackedGradientDark;
                                else
                                    appearance.BackColor2 = Color.Transparent;

                                requestedProps ^= AppearancePropFlags.BackColor2;
                            }
                        }

                        // Set the back gradient style to what framework uses
                        if ( ( requestedProps & AppearancePropFlags.BackGradientStyle ) != 0 )
                        {
                            if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
                            {
                                if ( isPressed )
                                    appearance.BackGradientStyle = Infragistics.Win.GradientStyle.Circular;
                                else if ( isHotTracked )
                                    appearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
                                else
                                    appearance.BackGradientStyle = Infragistics.Win.GradientStyle.None;

                                requestedProps ^= AppearancePropFlags.BackGradientStyle;
                            }
                        }

                        // Set the border color to what framework uses
                        if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 )
                        {
                            if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
                            {
                                if ( isPressed )
                                    appearance.BorderColor = Office2010ColorTable.Colors.RibbonCaptionButtonPressedBorderColor;
                                else if ( isHotTracked )
                                    appearance.BorderColor = Office2010ColorTable.Colors.RibbonCaptionButtonHotTrackedBorderColor;
                                else
                                    appearance.BorderColor = Color.Transparent;

                                requestedProps ^= AppearancePropFlags.BorderColor;
                            }
                        }

                        // Set the border color2 to what framework uses
                        if ( ( requestedProps & AppearancePropFlags.BorderColor2 ) != 0 )
                        {
                            if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor2 ) )
                            {
                                appearance.BorderColor2 = Color.Transparent;
                                requestedProps ^= AppearancePropFlags.BorderColor2;
                            }
                        }

                        // Set the alpha level to transparent
                        if ( ( requestedProps & AppearancePropFlags.ThemedElementAlpha ) != 0 )
                        {
                            appearance.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
                            requestedProps ^= AppearancePropFlags.ThemedElementAlpha;
                        }

                        return;
                    }
                #endregion // Office2010 Style Ribbon Button
                // The Office 2013 set is flat: no gradient, a transparent border, and a back color
                // only when pressed or hot-tracked. BackColor2, BorderColor2 and BorderColor3DBase
                // are left to the base class.
                case UIElementButtonStyle.Office2013Button:
                    #region Office2013 Style Ribbon Button
                    {
                        // Set the back color to what framework uses
                        if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
                        {
                            if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
                            {
                                if ( isPressed )
                                    appearance.BackColor = Office2013ColorTable.Colors.RibbonCaptionButtonPressedGradientLight;
                                else if ( isHotTracked )
                                    appearance.BackColor = Office2013ColorTable.Colors.RibbonCaptionButtonHotTrackedGradientLight;
                                else
                                    appearance.BackColor = Color.Transparent;

                                requestedProps ^= AppearancePropFlags.BackColor;
                            }
                        }

                        // Set the back gradient style to what framework uses
                        if ( ( requestedProps & AppearancePropFlags.BackGradientStyle ) != 0 )
                        {
                            if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
                            {
                                appearance.BackGradientStyle = Infragistics.Win.GradientStyle.None;
                                requestedProps ^= AppearancePropFlags.BackGradientStyle;
                            }
                        }

                        // Set the border color to what framework uses
                        if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 )
                        {
                            if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
                            {
                                appearance.BorderColor = Color.Transparent;
                                requestedProps ^= AppearancePropFlags.BorderColor;
                            }
                        }

                        // Set the foreground color to what framework uses
                        if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 )
                        {
                            if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
                            {
                                // This is the only style that supplies a default ForeColor, and
                                // InitAppearance paints that color over the magenta pixels. An
                                // inactive caption outranks hover, so a hot-tracked button on an
                                // inactive form still gets the inactive color.
                                if ( !this.Ribbon.DrawCaptionAsActive )
                                    appearance.ForeColor = Office2013ColorTable.Colors.RibbonCaptionAreaInactiveForeColor;
                                else if ( isPressed || isHotTracked )
                                    appearance.ForeColor = Office2013ColorTable.Colors.SelectedTabForeColor;
                                else
                                    appearance.ForeColor = Office2013ColorTable.Colors.RibbonCaptionAreaActiveForeColor;


                                requestedProps ^= AppearancePropFlags.ForeColor;
                            }
                        }

                        // Set the alpha level to transparent
                        if ( ( requestedProps & AppearancePropFlags.ThemedElementAlpha ) != 0 )
                        {
                            appearance.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
                            requestedProps ^= AppearancePropFlags.ThemedElementAlpha;
                        }

                        return;
                    }
                #endregion // Office2013 Style Ribbon Button
                // Unnamed styles break out to the shared fallback below instead of returning.
                default:
                    break;
            }

            // Set the back color to what framework uses
            if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
            {
                // The fallback repeats the Office2007RibbonButton case value for value, so a
                // change to one set of colors needs the same change in the other.
                if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
                {
                    if ( isPressed )
                        appearance.BackColor = Office2007ColorTable.Colors.RibbonCaptionButtonPressedGradientDark;
                    else if ( isHotTracked )
                        appearance.BackColor = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedGradientDark;
                    else
                        appearance.BackColor = Color.Transparent;

                    requestedProps ^= AppearancePropFlags.BackColor;
                }
            }

            // Set the back color2 to what framework uses
            if ( ( requestedProps & AppearancePropFlags.BackColor2 ) != 0 )
            {
                if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
                {
                    if ( isPressed )
                        appearance.BackColor2 = Office2007ColorTable.Colors.RibbonCaptionButtonPressedGradientLight;
                    else if ( isHotTracked )
                        appearance.BackColor2 = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedGradientLight;
                    else
                        appearance.BackColor2 = Color.Transparent;

                    requestedProps ^= AppearancePropFlags.BackColor2;
                }
            }

            // Set the back gradient style to what framework uses
            if ( ( requestedProps & AppearancePropFlags.BackGradientStyle ) != 0 )
            {
                if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
                {
                    if ( isPressed || isHotTracked )
                        appearance.BackGradientStyle = Infragistics.Win.GradientStyle.GlassTop50Bright;
                    else
                        appearance.BackGradientStyle = Infragistics.Win.GradientStyle.None;

                    requestedProps ^= AppearancePropFlags.BackGradientStyle;
                }
            }

            // Set the border color to what framework uses
            if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 )
            {
                if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
                {
                    if ( isPressed )
                        appearance.BorderColor = Office2007ColorTable.Colors.RibbonCaptionButtonPressedBorderColor;
                    else if ( isHotTracked )
                        appearance.BorderColor = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedBorderColor;
                    else
                        appearance.BorderColor = Color.Transparent;

                    requestedProps ^= AppearancePropFlags.BorderColor;
                }
            }

            // Set the border color2 to what framework uses
            if ( ( requestedProps & AppearancePropFlags.BorderColor2 ) != 0 )
            {
                if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor2 ) )
                {
                    if ( isPressed )
                        appearance.BorderColor2 = Office2007ColorTable.Colors.RibbonCaptionButtonPressedBorderColor2;
                    else if ( isHotTracked )
                        appearance.BorderColor2 = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedBorderColor2;
                    else
                        appearance.BorderColor2 = Color.Transparent;

                    requestedProps ^= AppearancePropFlags.BorderColor2;
                }
            }

            // Set the border color3dbase to what framework uses
            if ( ( requestedProps & AppearancePropFlags.BorderColor3DBase ) != 0 )
            {
                if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase ) )
                {
                    if ( isPressed )
                        appearance.BorderColor3DBase = Office2007ColorTable.Colors.RibbonCaptionButtonPressedBorderInner;
                    else if ( isHotTracked )
                        appearance.BorderColor3DBase = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedBorderInner;
                    else
                        appearance.BorderColor3DBase = Color.Transparent;

                    requestedProps ^= AppearancePropFlags.BorderColor3DBase;
                }
            }

            // Set the alpha level to transparent
            if ( ( requestedProps & AppearancePropFlags.ThemedElementAlpha ) != 0 )
            {
                // As in the named cases, themed alpha is made transparent without checking whether
                // a role already set it.
                appearance.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
                requestedProps ^= AppearancePropFlags.ThemedElementAlpha;
            }
        }

        #endregion //Private Methods
    }
}
