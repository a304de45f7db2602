/*
 * Draws the border of a button-like element onto a Graphics for a given button style and state
 * flags. The style is first normalized, default buttons without a region get a one-pixel
 * window-frame border, and mouse flags are derived from the state bits. A switch over the style
 * then fills up to four pens: an outer pair and an optional inner pair. Some styles return without
 * drawing, and the Windows XP command button style draws everything itself. The chosen pens are
 * then traced either along a region outline through DrawRegionBorders or around a rectangle
 * through DrawBordersHelper. Pens and a brush created with new are disposed in a finally block,
 * which also frames default buttons that have a region, even after an early return.
 */
#region Using directives
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Infragistics.Shared;

#endregion Using directives
namespace Infragistics.Win
{
    #region DrawUtility
    /// <summary>
    /// Provides a standardized interface for drawing common objects and patterns.
    /// </summary>
    public partial class DrawUtility
    {
        #region DrawButtonBorders

        /// <summary>
        /// Three colors feed different styles: borderColor3DBase drives the derived light and dark
        /// pens of the 3D-like styles, borderColor drives the solid and hot-tracked styles, and
        /// borderColor2 is the second color of the Vista, Scenic, Office 2010 and Office 2013
        /// styles. Pens come from drawCache.GetPen are not disposed here, while pens from CreatePen
        /// or new are held in disposeMePen and released in the finally block.
        /// </summary>
        internal static void DrawButtonBorders(
            Graphics gr,
            UIElementButtonStyle buttonStyle,
            UIElementButtonState buttonState,
            Border3DSide sides,
            Color borderColor3DBase,
            Color borderColor,
            Rectangle rect,
            Rectangle invalidRect,
            bool flatMode,
            ImageRegion buttonRegion,
            bool isDefault,
            IDrawCache drawCache,
            bool isPrint,
            Color borderColor2)

        {
            // no border so just exit
            //
            if ( sides == 0 )
                return;

            // Default is mapped to Button before adjustment, so the switch below never sees
            // Default.
            if (buttonStyle == UIElementButtonStyle.Default)
                buttonStyle = UIElementButtonStyle.Button;

            // Printing is treated like flat mode when choosing the effective style, and the
            // adjusted value replaces buttonStyle for the rest of the method.
            buttonStyle = AdjustedButtonStyle(buttonStyle, flatMode || isPrint);

            // Always draw a border for default buttons.
            //
			if ( isDefault && ( buttonRegion == null || buttonRegion.Region == null ) )
			{
                // This frame draws all four sides whatever the caller passed in sides. The
                // rectangle then shrinks by one pixel per side, for example 0,0,75,23 becomes
                // 1,1,73,21, so the style border lands inside it.
                DrawBordersHelper( gr, Border3DSide.All, SystemPens.WindowFrame, SystemPens.WindowFrame, rect, invalidRect, false );

                // shrink the rectangle so we don't overwrite the default button border
                //
                rect.Inflate( -1, -1 );
			}

            // outer top-left, outer bottom-right, inner top-left and inner bottom-right pens
            Pen lightLightPen = null;
            // When only the outer pair is set, the inner pair stays null, and the drawing step
            // then skips the inner border entirely.
            Pen darkDarkPen = null;
            // lightPen and darkPen are always assigned together in every case below, so the later
            // code checks only lightPen before using darkPen.Color.
            Pen lightPen = null;
            Pen darkPen = null;

            // Only the pen stored here is disposed by this method. Several cases put the same pen
            // into both outer slots, so a single reference is enough.
            Pen disposeMePen = null;

			// Set only by the Office2007RibbonButton case, where the region path draws with the
			// brush itself rather than with pen colors.
			LinearGradientBrush linearBrush = null;

            // make local copies of the states
            bool isDown = ( buttonState & UIElementButtonState.StateButtonDown ) == UIElementButtonState.StateButtonDown;
            // Indeterminate is treated exactly like a pushed state button for the shared flags
            // below.
            bool isIndeterminate = ( buttonState & UIElementButtonState.Indeterminate ) == UIElementButtonState.Indeterminate;
            // Inactive clears the mouse bits in buttonState itself, so every later read of
            // buttonState, including the per-case recomputations, sees no mouse state.
            bool isInactive = ( buttonState & UIElementButtonState.Inactive ) == UIElementButtonState.Inactive;

            // An inactive button never shows the mouse states.
            // 
            if ( isInactive )
                buttonState &= ~( UIElementButtonState.MouseDown | UIElementButtonState.MouseOver );

            // Read after the inactive bits are cleared, so an inactive button reports false here
            // unless isDown or isIndeterminate forces both flags on next.
            bool isMouseDown = ( buttonState & UIElementButtonState.MouseDown ) == UIElementButtonState.MouseDown;
            bool isMouseOver = ( buttonState & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver;

            // turn these on because the button should look pressed
            if ( isDown || isIndeterminate )
                isMouseDown = isMouseOver = true;

            // Because the cleanup sits in finally, the pen and brush disposal and the default
            // region frame still happen when a case returns early without drawing.
            try
            {
                // System.Drawing.Color equality also compares known-color identity, so a plain
                // ARGB color with the same value as the control color does not select the Control
                // pen types.
                bool isColorControl = ( borderColor3DBase == SystemColors.Control );

                #region Border Code

                // Each case either fills the pen variables and breaks to the shared drawing code,
                // or returns to draw nothing further.
                switch ( buttonStyle )
                {
                    #region ButtonStyle.Button, .Popup, .PopupBorderless & .Button3DOldStyle

                    case UIElementButtonStyle.Button:
                    case UIElementButtonStyle.Popup:
                    case UIElementButtonStyle.PopupBorderless:
                    case UIElementButtonStyle.Button3DOldStyle:

                        // Pressed needs both flags. A held button with the cursor moved off it
                        // shows the unpressed look.
                        if ( isMouseDown && isMouseOver )
                        {
                            // Button3DOldStyle inverts its raised look: the dark-dark pen goes
                            // top-left and the light-light pen bottom-right, with the inner pair
                            // swapped the same way.
                            if ( buttonStyle == Infragistics.Win.UIElementButtonStyle.Button3DOldStyle )
                            {
                                lightLightPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.DarkDark, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlDarkDark, borderColor3DBase );
                                darkDarkPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.LightLight, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlLightLight, borderColor3DBase );
                                lightPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.Dark, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlDark, borderColor3DBase );
                                darkPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.Light, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlLight, borderColor3DBase );
                            }
                            else
                            {
                                // The other pressed styles get one dark line around the button.
                                // The inner pair stays null, so only a single-pixel border is
                                // drawn.
                                Pen pressedPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.Dark, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlDark, borderColor3DBase );

                                darkDarkPen = pressedPen;
                                lightLightPen = pressedPen;
                            }
                        }
                        else
                        {
                            // Button and Button3DOldStyle are always raised, while the popup
                            // styles are raised only while hot.
                            bool isRaised = ( buttonStyle == Infragistics.Win.UIElementButtonStyle.Button ) ||
                                ( buttonStyle == Infragistics.Win.UIElementButtonStyle.Button3DOldStyle );

                            // A raised border uses all four pens: light-light outer and light
                            // inner on the top-left, dark-dark outer and dark inner on the
                            // bottom-right.
                            if ( isRaised || isMouseOver || isMouseDown )
                            {
                                lightLightPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.LightLight, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlLightLight, borderColor3DBase );
                                darkDarkPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.DarkDark, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlDarkDark, borderColor3DBase );
                                lightPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.Light, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlLight, borderColor3DBase );
                                darkPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.Dark, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlDark, borderColor3DBase );
                            }
                            else if ( buttonStyle == Infragistics.Win.UIElementButtonStyle.Popup )
                            {
                                // An idle Popup keeps a flat dark outline, so the button edge
                                // stays visible without the 3D look.
                                Pen popupPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.Dark, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlDark, borderColor3DBase );

                                darkDarkPen = popupPen;
                                lightLightPen = popupPen;
                            }
                            else
                            {
                                // An idle PopupBorderless draws no border.
                                return;
                            }
                        }

                        break;

                    #endregion ButtonStyle.Button, .Popup, .PopupBorderless & .Button3DOldStyle

                    #region ButtonStyle.ButtonSoft, .PopupSoft & .PopupSoftBorderless

                    case UIElementButtonStyle.ButtonSoft:
                    case UIElementButtonStyle.PopupSoft:
                    case UIElementButtonStyle.PopupSoftBorderless:

                        // The soft styles use only the outer pair, giving a one-pixel edge. When
                        // pressed, dark goes top-left and light-light bottom-right.
                        if ( isMouseDown && isMouseOver )
                        {
                            lightLightPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.Dark, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlDark, borderColor3DBase );
                            darkDarkPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.LightLight, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlLightLight, borderColor3DBase );
                        }
                        else if ( ( buttonStyle == Infragistics.Win.UIElementButtonStyle.ButtonSoft ) || isMouseOver || isMouseDown )
                        {
                            // ButtonSoft is always raised. The soft popups look raised only while
                            // the mouse is over or down.
                            lightLightPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.LightLight, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlLightLight, borderColor3DBase );
                            darkDarkPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.Dark, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlDark, borderColor3DBase );
                        }
                        else if ( buttonStyle == Infragistics.Win.UIElementButtonStyle.PopupSoft )
                        {
                            // An idle PopupSoft gets a single flat dark outline.
                            Pen popupPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.Dark, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlDark, borderColor3DBase );

                            darkDarkPen = popupPen;
                            lightLightPen = popupPen;
                        }
                        else
                        {
                            // An idle PopupSoftBorderless draws nothing.
                            return;
                        }

                        break;

                    #endregion ButtonStyle.ButtonSoft, .PopupSoft & .PopupSoftBorderless

                    #region ButtonStyle.Flat & .FlatBorderless

                    case UIElementButtonStyle.Flat:
                    case UIElementButtonStyle.FlatBorderless:

                        // Flat always draws its outline, while FlatBorderless shows it only while
                        // hot.
                        if ( buttonStyle == UIElementButtonStyle.Flat || isMouseDown || isMouseOver )
                        {
                            // These pens use borderColor rather than borderColor3DBase, so no
                            // light or dark variants are derived.
                            Pen solidPen = drawCache.GetPen( DrawCache.PenType.Solid, borderColor );
                            darkDarkPen = solidPen;
                            lightLightPen = solidPen;
                        }
                        else
                        {
                            return;
                        }

                        break;

                    #endregion ButtonStyle.Flat & .FlatBorderless

                    #region ButtonStyle.Borderless

                    case UIElementButtonStyle.Borderless:
                        // Borderless never draws a border for any state.
                        return;

                    #endregion ButtonStyle.Borderless

                    #region ButtonStyle.Button3D

                    case UIElementButtonStyle.Button3D:

                        // A pressed Button3D collapses to a single dark outline with no inner
                        // pair.
                        if ( isMouseDown && isMouseOver )
                        {
                            Pen pressedPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.Dark, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlDark, borderColor3DBase );

                            darkDarkPen = pressedPen;
                            lightLightPen = pressedPen;
                        }
                        else
                        {
                            // Unlike Button, Button3D puts Light on the outer top-left and
                            // LightLight on the inner top-left. The bottom-right uses DarkDark
                            // outside and Dark inside.
                            lightLightPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.Light, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlLight, borderColor3DBase );
                            darkDarkPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.DarkDark, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlDarkDark, borderColor3DBase );
                            lightPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.LightLight, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlLightLight, borderColor3DBase );
                            darkPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.Dark, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlDark, borderColor3DBase );
                        }

                        break;

                    #endregion ButtonStyle.Button3D

                    #region ButtonStyle.ButtonSoftExtended

                    case UIElementButtonStyle.ButtonSoftExtended:

                        // Both flags true, which includes isDown and isIndeterminate, gives the
                        // inverted four-pen sunken look.
                        if ( isMouseDown && isMouseOver )
                        {
                            lightLightPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.DarkDark, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlDarkDark, borderColor3DBase );
                            darkDarkPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.LightLight, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlLightLight, borderColor3DBase );
                            lightPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.Dark, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlDark, borderColor3DBase );
                            darkPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.Light, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlLight, borderColor3DBase );
                        }
                        else if ( isMouseOver ^ isMouseDown )
                        {
                            // Reached when exactly one of the two mouse flags is set, for example
                            // hover without a press, and this gives the full raised four-pen look.
                            lightLightPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.LightLight, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlLightLight, borderColor3DBase );
                            darkDarkPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.DarkDark, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlDarkDark, borderColor3DBase );
                            lightPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.Light, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlLight, borderColor3DBase );
                            darkPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.Dark, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlDark, borderColor3DBase );
                        }
                        else
                        {
                            // When the button is idle, only a light top-left and dark bottom-right
                            // outer line are drawn.
                            lightLightPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.LightLight, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlLightLight, borderColor3DBase );
                            darkDarkPen = ( !isColorControl ) ? drawCache.GetPen( DrawCache.PenType.Dark, borderColor3DBase ) : drawCache.GetPen( DrawCache.PenType.ControlDark, borderColor3DBase );
                        }

                        break;

                    #endregion ButtonStyle.ButtonSoftExtended

                    #region ButtonStyle.OfficeXPToolbarButton

                    case UIElementButtonStyle.OfficeXPToolbarButton:

                        if ( isMouseDown || isMouseOver )
                        {
                            // An empty borderColor falls back to the XP highlight border color.
                            // The pen is created here, so it is recorded for disposal.
                            Pen highlightPen = drawCache.CreatePen( !borderColor.IsEmpty ? borderColor : XPItemColor.HighlightBorder );
                            disposeMePen = highlightPen;
                            darkDarkPen = highlightPen;
                            lightLightPen = highlightPen;
                        }
                        else
                        {
                            return;
                        }

                        break;

                    #endregion ButtonStyle.OfficeXPToolbarButton

                    #region UIElementButtonStyle.WindowsXPCommandButton

                    // Derives every color in HLS space, draws the rectangle or region border
                    // itself, and returns, so it never reaches the shared drawing step.
                    case UIElementButtonStyle.WindowsXPCommandButton:
                        {
                            // Brightness and saturation of the base color are scaled down. For
                            // example, a base brightness of 0.5 gives 0.448 for the dark border
                            // and 0.4835 for the inner shadow.
                            Color borderColorDark = XPItemColor.ColorFromHLS( borderColor3DBase.GetHue(), borderColor3DBase.GetBrightness() * 0.896f, borderColor3DBase.GetSaturation() * 0.554f );
                            Color innerShadowColor = XPItemColor.ColorFromHLS( borderColor3DBase.GetHue(), borderColor3DBase.GetBrightness() * 0.967f, borderColor3DBase.GetSaturation() * 0.807f );
                            Color highlightColor = SystemColors.ControlLightLight;

                            Color colorHighlight = SystemColors.Highlight;
                            // Hue and saturation of the highlight color are scaled down while
                            // brightness is divided by 0.67. A highlight brightness of 0.5 becomes
                            // about 0.746, giving a lighter, weaker tint.
                            Color shadowColor = XPItemColor.ColorFromHLS(
                                colorHighlight.GetHue() * 0.87f,
                                colorHighlight.GetBrightness() / 0.67f,
                                colorHighlight.GetSaturation() * 0.167f );

                            // Uses the theme's button accent when visual styles are active,
                            // otherwise a fixed fallback color.
                            Color accentColor = ( !XPThemes.IsThemeActive ) ? Color.FromArgb( 248, 178, 48 ) : XPThemes.Button.ButtonAccentColor;
                            // The dark accent lowers brightness to 77.6 percent. The light accent
                            // below raises brightness and saturation by the same factor of 1.323.
                            Color accentDarkColor = XPItemColor.ColorFromHLS( accentColor.GetHue(), accentColor.GetBrightness() * 0.776f, accentColor.GetSaturation() * 1.071f );
                            Color accentLightColor = XPItemColor.ColorFromHLS( accentColor.GetHue(), accentColor.GetBrightness() * 1.323f, accentColor.GetSaturation() * 1.323f );

                            // Every color except shadowColor is passed through the cache's
                            // nearest-fore-color lookup before it is used for drawing.
                            borderColorDark = drawCache.GetNearestForeColor( borderColorDark );
                            innerShadowColor = drawCache.GetNearestForeColor( innerShadowColor );
                            highlightColor = drawCache.GetNearestForeColor( highlightColor );
                            accentColor = drawCache.GetNearestForeColor( accentColor );
                            accentDarkColor = drawCache.GetNearestForeColor( accentDarkColor );
                            accentLightColor = drawCache.GetNearestForeColor( accentLightColor );

                            // A button with a region delegates its whole border to the region
                            // routine and skips the rectangular passes and accent lines below.
                            if ( buttonRegion != null && buttonRegion.Region != null )
                            {
                                DrawXpCommandButtonRegionBorders( gr, buttonRegion, rect, invalidRect, flatMode, isMouseDown, isMouseOver, isDefault,
                                    borderColorDark, innerShadowColor, highlightColor, shadowColor, accentDarkColor, accentLightColor, drawCache );
                                return;
                            }

                            // XP borders are drawn as nested borders, one side pair at a time
                            Pen borderPen = null;
                            // Four passes, each starting again from the full rect: the outer
                            // top-left highlight, the outer bottom-right shadow, a dark line one
                            // pixel inside on the bottom-right, and an inner shadow two pixels
                            // inside on the bottom-right.
                            Rectangle borderRect;
                            // Flat mode runs only the first two passes, and a press drops passes
                            // 1, 3 and 4. Hover drops passes 3 and 4 because the accent lines take
                            // their place.
                            for ( int borderNum = 1; borderNum <= 4; borderNum++ )
                            {
                                borderRect = rect;

                                if ( borderNum == 1 )
                                {
                                    // If the button is being pressed, the outer highlight will not show
                                    if ( isMouseDown )
                                        continue;

                                    // For flat buttons we just keep the original button border
                                    if ( !flatMode )
                                        borderPen = drawCache.GetPen( DrawCache.PenType.Solid, highlightColor );
                                    else
                                        borderPen = drawCache.GetPen( DrawCache.PenType.Solid, borderColorDark );

                                    // The caller's sides value is overwritten here, so this style
                                    // always draws its own side pairs, whatever was requested.
                                    sides = Border3DSide.Left | Border3DSide.Top;
                                }
                                else if ( borderNum == 2 )
                                {
                                    // For flat buttons we just keep the original button border
                                    if ( !flatMode )
                                        borderPen = drawCache.GetPen( DrawCache.PenType.Solid, shadowColor );
                                    else
                                        borderPen = drawCache.GetPen( DrawCache.PenType.Solid, borderColorDark );

                                    // In flat mode both outer passes use borderColorDark, so the
                                    // flat button gets a uniform single outline.
                                    sides = Border3DSide.Right | Border3DSide.Bottom;
                                }
                                else if ( !flatMode && borderNum == 3 )
                                {
                                    if ( isMouseDown )
                                        continue;

                                    borderRect.Inflate( -1, -1 );

                                    if ( isMouseOver )
                                        continue;

                                    borderPen = drawCache.GetPen( DrawCache.PenType.Solid, borderColorDark );
                                    sides = Border3DSide.Right | Border3DSide.Bottom;
                                }
                                else
                                {
                                    // This branch also catches pass 3 in flat mode, so flat
                                    // buttons and pressed buttons never draw the two-pixel-inset
                                    // shadow.
                                    if ( flatMode || borderNum != 4 || isMouseDown )
                                        continue;

                                    borderRect.Inflate( -2, -2 );

                                    if ( isMouseOver )
                                        continue;

                                    borderPen = drawCache.GetPen( DrawCache.PenType.Solid, innerShadowColor );
                                    sides = Border3DSide.Right | Border3DSide.Bottom;
                                }

                                // Both pen arguments are the same, because each pass draws one
                                // color on the side pair chosen above.
                                DrawBordersHelper( gr, sides, borderPen, borderPen, borderRect, invalidRect, false );
                            }

                            // Special drawing needs to be performed when highlighted
                            if ( isMouseOver && !isMouseDown )
                            {
                                // Inset by one pixel so the accent lines sit just inside the outer
                                // border drawn by passes 1 and 2.
                                Rectangle highlightRect = rect;
                                highlightRect.Inflate( -1, -1 );

                                // Start by drawing two lines near the bottom and two near the top
                                borderPen = drawCache.GetPen( DrawCache.PenType.Solid, accentDarkColor );
                                // For rect 0,0,75,23 the inset rect is 1,1,73,21, so this dark
                                // accent runs from x 1 to 73 at y 21. Non-flat mode adds a second
                                // line at y 20.
                                Point start = new Point( highlightRect.Left, highlightRect.Bottom - 1 );
                                Point end = new Point( highlightRect.Right - 1, highlightRect.Bottom - 1 );
                                gr.DrawLine( borderPen, start, end );

                                if ( !flatMode )
                                {
                                    start = new Point( highlightRect.Left, highlightRect.Bottom - 2 );
                                    end = new Point( highlightRect.Right - 1, highlightRect.Bottom - 2 );
                                    gr.DrawLine( borderPen, start, end );
                                }

                                // The light accent goes along the top of the inset rect, at y 1 in
                                // the 0,0,75,23 example, with a second line at y 2 when not flat.
                                borderPen = drawCache.GetPen( DrawCache.PenType.Solid, accentLightColor );
                                start = new Point( highlightRect.Left, highlightRect.Top );
                                end = new Point( highlightRect.Right - 1, highlightRect.Top );
                                gr.DrawLine( borderPen, start, end );

                                if ( !flatMode )
                                {
                                    start = new Point( highlightRect.Left, highlightRect.Top + 1 );
                                    end = new Point( highlightRect.Right - 1, highlightRect.Top + 1 );
                                    gr.DrawLine( borderPen, start, end );
                                }

                                // Fade the sides from the light to the dark accent color
                                using ( Brush outerCornerLightBrush = new LinearGradientBrush( rect, accentLightColor, accentDarkColor, LinearGradientMode.Vertical ) )
                                {
                                    if ( !flatMode )
                                    {
                                        // The gradient brush spans the whole rect, so these side
                                        // strips fade in step with the top and bottom accents. For
                                        // 0,0,75,23 the two-pixel strips start at x 1 and x 72, at
                                        // y 2, with height 19.
                                        Rectangle cornerRect = new Rectangle( rect.Left + 1, rect.Top + 2, 2, rect.Height - 4 );
                                        Rectangle cornerRect2 = new Rectangle( rect.Right - 3, rect.Top + 2, 2, rect.Height - 4 );

                                        gr.FillRectangle( outerCornerLightBrush, cornerRect );
                                        gr.FillRectangle( outerCornerLightBrush, cornerRect2 );
                                    }
                                    else
                                    {
                                        // Flat mode uses one-pixel strips just inside the outline,
                                        // at x 1 and Right - 2, covering all but the top and
                                        // bottom rows.
                                        Rectangle cornerRect = new Rectangle( rect.Left + 1, rect.Top + 1, 1, rect.Height - 2 );
                                        Rectangle cornerRect2 = new Rectangle( rect.Right - 2, rect.Top + 1, 1, rect.Height - 2 );

                                        gr.FillRectangle( outerCornerLightBrush, cornerRect );
                                        gr.FillRectangle( outerCornerLightBrush, cornerRect2 );
                                    }
                                }
                            }
                        }
                        // This return skips the shared drawing step. The finally block still runs,
                        // so a default button with a region still gets its frame.
                        return;

                    #endregion UIElementButtonStyle.WindowsXPCommandButton

                    #region UIElementButtonStyle.VisualStudio2005Button & .Office2003ToolbarButton

                    case UIElementButtonStyle.VisualStudio2005Button:
                    case UIElementButtonStyle.Office2003ToolbarButton:

                        // These toolbar styles show a border only while hot, drawn in borderColor
                        // with a pen created for this call.
                        if ( isMouseDown || isMouseOver )
                        {
                            Pen hotPen = drawCache.CreatePen( borderColor );
                            disposeMePen = hotPen;
                            darkDarkPen = hotPen;
                            lightLightPen = hotPen;
                        }
                        else
                        {
                            return;
                        }

                        break;

                    #endregion UIElementButtonStyle.VisualStudio2005Button & .Office2003ToolbarButton

                    #region ButtonStyle.Office2007RibbonButton

                    case UIElementButtonStyle.Office2007RibbonButton:
                        {
                            // Recomputed straight from the state bits, so the forcing applied for
                            // isDown and isIndeterminate does not carry over into this case.
                            isMouseDown = ( buttonState & UIElementButtonState.MouseDown ) == UIElementButtonState.MouseDown;
                            isMouseOver = ( buttonState & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver;

                            // Don't paint any borders if the border color is fully transparent.
                            // 
                            if ( borderColor == Color.Transparent && borderColor2 == Color.Transparent && borderColor3DBase == Color.Transparent )
                                return;

                            Color outerBorderColor = borderColor;
                            Color innerBorderColor = borderColor2;
                            Color middleBorderColor = borderColor3DBase;

                            // borderColor3DBase becomes the inner pair, a solid line one pixel
                            // inside the gradient outline.
                            Pen middlePen = drawCache.GetPen( DrawCache.PenType.Solid, middleBorderColor );
                            darkPen = middlePen;
                            lightPen = middlePen;

                            // The outer border fades vertically from borderColor at the top to
                            // borderColor2 at the bottom. The region path uses this brush
                            // directly, and the rectangular path uses the pen built from it.
                            linearBrush = new LinearGradientBrush(
                                rect,
                                outerBorderColor,
                                innerBorderColor,
                                LinearGradientMode.Vertical );

                            // A pen built on the brush is recorded for disposal. The brush itself
                            // is disposed separately in finally.
                            Pen gradientPen = new Pen( linearBrush );
                            darkDarkPen = gradientPen;
                            lightLightPen = gradientPen;
                            disposeMePen = gradientPen;
                        }
                        break;

                    #endregion ButtonStyle.Office2007RibbonButton

                    #region .Office2007ScrollbarButton

                    case UIElementButtonStyle.Office2007ScrollbarButton:
                        {
                            // Don't do anything for now if the button is disabled
                            if ( isInactive )
                                return;

                            // Mouse flags are recomputed from the state bits, so only a real mouse
                            // press gives the pressed colors.
                            isMouseDown = ( buttonState & UIElementButtonState.MouseDown ) == UIElementButtonState.MouseDown;
                            isMouseOver = ( buttonState & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver;

                            // An idle button keeps a transparent inner pair. Its outer pair shows
                            // borderColor, or Color.Empty, which has zero alpha, when none was
                            // given.
                            Color border = Color.Transparent;
                            Color innerBorder = borderColor;

                            if ( isMouseDown )
                            {
                                // A pressed button takes its inner line from the Office 2007 table
                                // and, when borderColor is empty, its outer line too.
                                border = Office2007ColorTable.Colors.ButtonPressedBorderInner;

                                if ( innerBorder.IsEmpty )
                                    innerBorder = Office2007ColorTable.Colors.ScrollBarButtonPressedBorderColor;
                            }
                            else if ( isMouseOver )
                            {
                                // The hover inner line is the table color with its alpha set to
                                // 150, so it is partly transparent.
                                border = Color.FromArgb( 150, Office2007ColorTable.Colors.ButtonHighlightBorderInner );

                                if ( innerBorder.IsEmpty )
                                    innerBorder = Office2007ColorTable.Colors.ScrollBarButtonHighlightBorderColor;
                            }

                            Pen middlePen = drawCache.GetPen( DrawCache.PenType.Solid, border );

                            darkPen = middlePen;
                            lightPen = middlePen;

                            // The outer pen is created for this call, so it is recorded for
                            // disposal. The inner pen above comes from the cache.
                            Pen pen = new Pen( innerBorder );

                            darkDarkPen = pen;
                            lightLightPen = pen;
                            disposeMePen = pen;
                        }
                        break;

                    #endregion .Office2007ScrollbarButton

                    #region Buttons drawn from the border colors

                    case UIElementButtonStyle.WindowsVistaButton:
                    case UIElementButtonStyle.WindowsVistaToolbarButton:
                        {
                            // Mouse flags are recomputed, but the colors in this case do not
                            // depend on them.
                            isMouseDown = ( buttonState & UIElementButtonState.MouseDown ) == UIElementButtonState.MouseDown;
                            isMouseOver = ( buttonState & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver;

                            // Returns only when both colors have zero alpha. One visible color is
                            // enough to draw both pairs.
                            if ( borderColor.A == 0 && borderColor2.A == 0 )
                                return;

                            // borderColor forms the outer pair from the cache. borderColor2 forms
                            // the inner pair through a pen created for this call.
                            Pen middlePen = drawCache.GetPen( DrawCache.PenType.Solid, borderColor );

                            darkDarkPen = middlePen;
                            lightLightPen = middlePen;

                            var ppen = new Pen( borderColor2 );

                            darkPen = ppen;
                            lightPen = ppen;
                            disposeMePen = ppen;
                        }
                        break;

                    case UIElementButtonStyle.ScenicRibbonButton:
                        {
                            // Same pattern as the Vista case: both colors are used as given,
                            // whatever the mouse state.
                            isMouseDown = ( buttonState & UIElementButtonState.MouseDown ) == UIElementButtonState.MouseDown;
                            isMouseOver = ( buttonState & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver;

                            // Both colors fully transparent means nothing is drawn except a
                            // default-button region frame in finally.
                            if ( borderColor.A == 0 && borderColor2.A == 0 )
                                return;

                            Pen middlePen = drawCache.GetPen( DrawCache.PenType.Solid, borderColor );

                            darkDarkPen = middlePen;
                            lightLightPen = middlePen;

                            var ppen = new Pen( borderColor2 );

                            darkPen = ppen;
                            lightPen = ppen;
                            disposeMePen = ppen;
                        }
                        break;

                    case UIElementButtonStyle.Office2010Button:
                        {
                            // Same pattern as the Vista case, for the Office 2010 button.
                            isMouseDown = ( buttonState & UIElementButtonState.MouseDown ) == UIElementButtonState.MouseDown;
                            isMouseOver = ( buttonState & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver;

                            // The border is skipped only when both alpha channels are zero.
                            if ( borderColor.A == 0 && borderColor2.A == 0 )
                                return;

                            Pen middlePen = drawCache.GetPen( DrawCache.PenType.Solid, borderColor );

                            darkDarkPen = middlePen;
                            lightLightPen = middlePen;

                            var ppen = new Pen( borderColor2 );

                            darkPen = ppen;
                            lightPen = ppen;
                            disposeMePen = ppen;
                        }
                        break;

                    case UIElementButtonStyle.Office2013Button:
                        {
                            // Same pattern as the Vista case, for the Office 2013 button.
                            isMouseDown = ( buttonState & UIElementButtonState.MouseDown ) == UIElementButtonState.MouseDown;
                            isMouseOver = ( buttonState & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver;

                            // The border is skipped only when both alpha channels are zero.
                            if ( borderColor.A == 0 && borderColor2.A == 0 )
                                return;

                            Pen middlePen = drawCache.GetPen( DrawCache.PenType.Solid, borderColor );

                            darkDarkPen = middlePen;
                            lightLightPen = middlePen;

                            var ppen = new Pen( borderColor2 );

                            darkPen = ppen;
                            lightPen = ppen;
                            disposeMePen = ppen;
                        }
                        break;

                    #endregion // Buttons drawn from the border colors

                    #region .ScenicRibbonScrollbarButton

                    case UIElementButtonStyle.ScenicRibbonScrollbarButton:
                        {
                            // Don't do anything for now if the button is disabled
                            if ( isInactive )
                                return;

                            // Mouse flags are recomputed from the state bits, so indeterminate or
                            // down alone do not give the pressed colors here.
                            isMouseDown = ( buttonState & UIElementButtonState.MouseDown ) == UIElementButtonState.MouseDown;
                            isMouseOver = ( buttonState & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver;

                            // Same scheme as the Office 2007 scrollbar case, using the Scenic
                            // ribbon color table.
                            Color border = Color.Transparent;
                            Color innerBorder = borderColor;

                            if ( isMouseDown )
                            {
                                border = ScenicRibbonColorTable.Colors.ScrollbarButtonPressedInnerBorderColor;

                                if ( innerBorder.IsEmpty )
                                    innerBorder = ScenicRibbonColorTable.Colors.ScrollbarButtonPressedBorderColor;
                            }
                            else if ( isMouseOver )
                            {
                                border = ScenicRibbonColorTable.Colors.ScrollbarButtonHotTrackedInnerBorderColor;

                                if ( innerBorder.IsEmpty )
                                    innerBorder = ScenicRibbonColorTable.Colors.ScrollbarButtonHotTrackedBorderColor;
                            }

                            // The variable is reused. This first pen comes from the cache for the
                            // inner pair, and only the second pen, created below, goes to
                            // disposeMePen.
                            var pen = drawCache.GetPen( DrawCache.PenType.Solid, border );

                            darkPen = pen;
                            lightPen = pen;

                            pen = new Pen( innerBorder );

                            darkDarkPen = pen;
                            lightLightPen = pen;
                            disposeMePen = pen;
                        }
                        break;

                    #endregion //.ScenicRibbonScrollbarButton

                    #region .Office2010ScrollbarButton

                    case UIElementButtonStyle.Office2010ScrollbarButton:
                        {
                            // Don't do anything for now if the button is disabled
                            if ( isInactive )
                                return;

                            // Mouse flags are recomputed from the state bits, as in the other
                            // scrollbar cases.
                            isMouseDown = ( buttonState & UIElementButtonState.MouseDown ) == UIElementButtonState.MouseDown;
                            isMouseOver = ( buttonState & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver;

                            // Same scheme, using the Office 2010 table. An idle button's inner
                            // pair is transparent.
                            Color border = Color.Transparent;
                            Color innerBorder = borderColor;

                            if ( isMouseDown )
                            {
                                border = Office2010ColorTable.Colors.ScrollbarButtonPressedInnerBorderColor;

                                if ( innerBorder.IsEmpty )
                                    innerBorder = Office2010ColorTable.Colors.ScrollbarButtonPressedBorderColor;
                            }
                            else if ( isMouseOver )
                            {
                                border = Office2010ColorTable.Colors.ScrollbarButtonHotTrackedInnerBorderColor;

                                if ( innerBorder.IsEmpty )
                                    innerBorder = Office2010ColorTable.Colors.ScrollbarButtonHotTrackedBorderColor;
                            }

                            // This cached pen is not disposed. The new pen assigned next is the
                            // one that is disposed.
                            var pen = drawCache.GetPen( DrawCache.PenType.Solid, border );

                            darkPen = pen;
                            lightPen = pen;

                            pen = new Pen( innerBorder );

                            darkDarkPen = pen;
                            lightLightPen = pen;
                            disposeMePen = pen;
                        }
                        break;

                    #endregion //.Office2010ScrollbarButton

                    #region .Office2013ScrollbarButton

                    case UIElementButtonStyle.Office2013ScrollbarButton:
                        {
                            // Don't do anything for now if the button is disabled
                            if ( isInactive )
                                return;

                            // Mouse flags are recomputed from the state bits, as in the other
                            // scrollbar cases.
                            isMouseDown = ( buttonState & UIElementButtonState.MouseDown ) == UIElementButtonState.MouseDown;
                            isMouseOver = ( buttonState & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver;

                            // Same scheme, using the Office 2013 table. An empty borderColor falls
                            // back to the table only when pressed or hot.
                            Color border = Color.Transparent;
                            Color innerBorder = borderColor;

                            if ( isMouseDown )
                            {
                                border = Office2013ColorTable.Colors.ScrollbarButtonPressedInnerBorderColor;

                                if ( innerBorder.IsEmpty )
                                    innerBorder = Office2013ColorTable.Colors.ScrollbarButtonPressedBorderColor;
                            }
                            else if ( isMouseOver )
                            {
                                border = Office2013ColorTable.Colors.ScrollbarButtonHotTrackedInnerBorderColor;

                                if ( innerBorder.IsEmpty )
                                    innerBorder = Office2013ColorTable.Colors.ScrollbarButtonHotTrackedBorderColor;
                            }

                            // This cached pen is not disposed. The new pen assigned next is the
                            // one that is disposed.
                            var pen = drawCache.GetPen( DrawCache.PenType.Solid, border );

                            darkPen = pen;
                            lightPen = pen;

                            pen = new Pen( innerBorder );

                            darkDarkPen = pen;
                            lightLightPen = pen;
                            disposeMePen = pen;
                        }
                        break;

                    #endregion // .Office2013ScrollbarButton

                    #region .VisualStudio2013Button

                    // This style draws a solid borderColor outline in every state, including idle
                    // and inactive.
                    case UIElementButtonStyle.VisualStudio2013Button:
                        {
                            Pen solidPen = drawCache.GetPen( DrawCache.PenType.Solid, borderColor );
                            darkDarkPen = solidPen;
                            lightLightPen = solidPen;
                        }
                        break;

                    #endregion // .VisualStudio2013Button
                }

                #endregion Border Code

                // draw the borders
                if ( buttonRegion != null && buttonRegion.Region != null )
                {
                    // Region drawing uses only the pens' colors. The byte argument of the inner
                    // pair is one above the outer pair's, and both go up by one for default
                    // buttons, leaving 0 for the frame drawn in finally.
                    if ( lightPen != null )
                        DrawRegionBorders( gr, lightPen.Color, darkPen.Color,
                            buttonRegion, isDefault ? (byte)2 : (byte)1, rect, invalidRect, drawCache );

					// The ribbon style passes its gradient brush so the region outline keeps the
					// vertical fade. Every other style passes its two outer pen colors.
					if ( buttonStyle != Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton )
						DrawRegionBorders( gr, lightLightPen.Color, darkDarkPen.Color, buttonRegion, 
							isDefault ? (byte )1 : (byte )0, rect, invalidRect, drawCache );
					else
						DrawRegionBorders( gr, linearBrush, buttonRegion, isDefault ? (byte )1 : (byte)0, rect, invalidRect, drawCache );
                }
                else
                {
                    // deflate the rect when drawing the inner border, so that it 
                    // doesn't overwrite the outer border
                    //
                    if( lightPen != null )
                    {
                        // Inset by one pixel, for example 1,1,73,21 becomes 2,2,71,19, so the
                        // inner pair sits inside the outer line.
                        Rectangle borderRect = rect;

                        borderRect.Inflate( -1, -1 );
                        // Drawn before the outer pair, and it uses the caller's sides, because the
                        // XP style that overwrites sides has already returned.
                        DrawBordersHelper( gr, sides, lightPen, darkPen, borderRect, invalidRect, false );
                    }

                    // Every case that breaks has set both outer pens, so this call always has pens
                    // to draw with.
                    DrawBordersHelper( gr, sides, lightLightPen, darkDarkPen, rect, invalidRect, false );
                }
            }
            finally
            {
                // Non-null only for styles that created a pen with CreatePen or new. Cached pens
                // never reach this variable.
                if ( disposeMePen != null )
                    disposeMePen.Dispose();

                // Only the Office 2007 ribbon case creates this brush, and it is disposed after
                // the pen built on it.
                if ( linearBrush != null )
                    linearBrush.Dispose();

                // Always draw a border for default buttons.
                //
                if ( buttonRegion != null && buttonRegion.Region != null && isDefault )
                {
                    // The frame is drawn last, at byte argument 0, so it covers the outermost ring
                    // after the style borders. It runs even when the style drew nothing.
                    Color clr = drawCache.GetNearestForeColor( SystemColors.WindowFrame );
                    DrawRegionBorders( gr, clr, clr, buttonRegion, 0, rect, invalidRect, drawCache );
                }
            }
        }


        #endregion DrawButtonBorders
    }
    #endregion DrawUtility
}
