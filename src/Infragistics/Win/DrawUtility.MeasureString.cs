using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Infragistics.Shared;

using System.Runtime.InteropServices;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win
{
    /// <summary>
    /// A class of static methods used for drawing.
    /// </summary>
    public partial class DrawUtility
    {
        #region DrawXpCommandButtonRegionBorders

        /// <summary>
        /// Draws button borders as nested region rings. The level is 1 for a default button and 0
        /// otherwise; level + 1 and level + 2 are outer rings. The region geometry is relative to
        /// the rect origin, so the transform is shifted and then restored in finally.
        /// </summary>
        private static void DrawXpCommandButtonRegionBorders( Graphics g, ImageRegion region, Rectangle rect, Rectangle invalidRect,
            bool flatMode, bool mouseDown, bool mouseOver, bool isDefault,
            Color dark, Color medium, Color light,
            Color xpHighlightLight, Color accentDark, Color accentLight, IDrawCache drawCache )
        {
            g.TranslateTransform( rect.X, rect.Y );

            try
            {
                byte level = ( byte )( isDefault ? 1 : 0 );

                if ( flatMode )
                {
                    if ( !mouseDown && !mouseOver )
                    {
                        Brush brush = drawCache.GetBackBrush( dark );

                        g.FillRegion( brush, region.GetBorderRegion( level, true ) );
                        g.FillRegion( brush, region.GetBorderRegion( level, false ) );
                    }
                    else if ( mouseDown )
                    {
                        g.FillRegion( drawCache.GetBackBrush( dark ), region.GetBorderRegion( level, false ) );
                    }
                    else
                    {
                        // On hover the gradient outer ring is filled first and the dark inner ring
                        // after it, so the inner ring stays on top.
                        using ( LinearGradientBrush brush = new LinearGradientBrush( rect, accentLight, accentDark, LinearGradientMode.Vertical ) )
                        {
                            g.FillRegion( brush, region.GetBorderRegion( ( byte )( level + 1 ), true ) );
                            g.FillRegion( brush, region.GetBorderRegion( ( byte )( level + 1 ), false ) );
                        }

                        g.FillRegion( drawCache.GetBackBrush( dark ), region.GetBorderRegion( level, true ) );
                        g.FillRegion( drawCache.GetBackBrush( dark ), region.GetBorderRegion( level, false ) );
                    }
                }
                else
                {
                    if ( !mouseDown && !mouseOver )
                    {
                        g.FillRegion( drawCache.GetBackBrush( medium ), region.GetBorderRegion( ( byte )( level + 2 ), false ) );
                        g.FillRegion( drawCache.GetBackBrush( dark ), region.GetBorderRegion( ( byte )( level + 1 ), false ) );
                        g.FillRegion( drawCache.GetBackBrush( light ), region.GetBorderRegion( level, true ) );
                        g.FillRegion( drawCache.GetBackBrush( xpHighlightLight ), region.GetBorderRegion( level, false ) );
                    }
                    else if ( mouseDown )
                    {
                        g.FillRegion( drawCache.GetBackBrush( xpHighlightLight ), region.GetBorderRegion( level, false ) );
                    }
                    else if ( mouseOver )
                    {
                        // On hover in 3D mode both halves of the two outer rings get the gradient.
                        // The light and highlight inner ring is then painted over them.
                        using ( LinearGradientBrush brush = new LinearGradientBrush( rect, accentLight, accentDark, LinearGradientMode.Vertical ) )
                        {
                            g.FillRegion( brush, region.GetBorderRegion( ( byte )( level + 2 ), false ) );
                            g.FillRegion( brush, region.GetBorderRegion( ( byte )( level + 2 ), true ) );

                            g.FillRegion( brush, region.GetBorderRegion( ( byte )( level + 1 ), false ) );
                            g.FillRegion( brush, region.GetBorderRegion( ( byte )( level + 1 ), true ) );
                        }

                        g.FillRegion( drawCache.GetBackBrush( light ), region.GetBorderRegion( level, true ) );
                        g.FillRegion( drawCache.GetBackBrush( xpHighlightLight ), region.GetBorderRegion( level, false ) );
                    }
                }

            }
            finally
            {
                g.TranslateTransform( -rect.X, -rect.Y );
            }
        }

        #endregion // DrawXpCommandButtonRegionBorders

        #region DrawRegionBorders

        /// <summary>
        /// Fills the top-left and bottom-right halves of a ring at the given level. An empty colour
        /// skips that half. The whole call returns early when the region does not touch the invalid
        /// area.
        /// </summary>
        private static void DrawRegionBorders( Graphics g, Color leftTopColor, Color rightBottomColor, ImageRegion region,
            byte level, Rectangle rect, Rectangle invalidRect, IDrawCache drawCache )
        {
            if ( !region.Region.IsVisible( invalidRect, g ) )
                return;

            g.TranslateTransform( rect.X, rect.Y );

            Brush noDrawCacheBrush = null;

            try
            {
                if ( !leftTopColor.IsEmpty )
                {
                    // Without a draw cache, a new brush is made and must be disposed here. Cached
                    // brushes must not be disposed.
                    g.FillRegion( noDrawCacheBrush = ( ( drawCache == null ) ? new SolidBrush( leftTopColor ) : drawCache.GetBackBrush( leftTopColor ) ),
                        region.GetBorderRegion( level, true ) );
                }

                if ( !rightBottomColor.IsEmpty )
                {
                    // This assignment replaces the brush created for the top-left half, so only
                    // this last one is disposed in finally.
                    g.FillRegion( noDrawCacheBrush = ( ( drawCache == null ) ? new SolidBrush( rightBottomColor ) : drawCache.GetBackBrush( rightBottomColor ) ),
                        region.GetBorderRegion( level, false ) );
                }
            }
            finally
            {
                if ( drawCache == null && noDrawCacheBrush != null )
                    noDrawCacheBrush.Dispose();

                g.TranslateTransform( -rect.X, -rect.Y );
            }
        }

        /// <summary>
        /// Same as the colour overload, but the caller's brush is used for both halves and the
        /// caller keeps ownership of it.
        /// </summary>
        private static void DrawRegionBorders( Graphics g, Brush brush, ImageRegion region,
            byte level, Rectangle rect, Rectangle invalidRect, IDrawCache drawCache )
        {
            if ( !region.Region.IsVisible( invalidRect, g ) )
                return;

            g.TranslateTransform( rect.X, rect.Y );

            try
            {
                g.FillRegion( brush, region.GetBorderRegion( level, true ) );
                g.FillRegion( brush, region.GetBorderRegion( level, false ) );
            }
            finally
            {
                g.TranslateTransform( -rect.X, -rect.Y );
            }
        }

        #endregion // DrawRegionBorders

        #region DrawBordersHelper

        /// <summary>
        /// Draws single-pixel border lines on the requested sides, limited to the invalid area.
        /// Width and height are reduced by 1 so the right and bottom lines fall inside rect, e.g. a
        /// rect at x=10 with width 20 puts its right line at x=29.
        /// </summary>
        private static void DrawBordersHelper( Graphics gr, Border3DSide sides, Pen leftTopPen, Pen rightBottomPen,
            Rectangle rect, Rectangle invalidRect, bool isDashedPen )
        {
            Rectangle r = rect;
            r.Width -= 1;
            r.Height -= 1;

            Rectangle ir = Rectangle.Intersect( r, invalidRect );

            // Each side is drawn only when the invalid area reaches that edge. Right and bottom
            // allow one extra pixel of slack.
            if ( ( sides & Border3DSide.Left ) != 0 && invalidRect.Left <= r.Left )
            {
                if ( isDashedPen )
                {
                    // Draw the dashes based on absolute coords rather than rectangle coords so that
                    // the dashed borders will always line up regardless of whether adjacent controls have
                    // the same size
                    int yAdjust = 0;
                    if ( isDashedPen )
                    {
                        // With a dashed pen, an odd start coordinate is moved by one so dashes
                        // begin on even pixels. That keeps the phase of adjacent borders aligned,
                        // e.g. ir.Y = 7 starts the line at 8.
                        if ( ir.Y % 2 != 0 )
                            yAdjust++;
                    }
                    gr.DrawLine( leftTopPen, r.Left, ir.Top + yAdjust, r.Left, ir.Bottom );
                }
                else
                    gr.DrawLine( leftTopPen, r.Left, r.Bottom, r.Left, r.Top );
            }

            if ( ( sides & Border3DSide.Top ) != 0 && invalidRect.Top <= r.Top )
            {
                // Draw the dashes based on absolute coords rather than rectangle coords so that
                // the dashed borders will always line up regardless of whether adjacent controls have
                // the same size
                int xAdjust = 0;
                if ( isDashedPen && ir.X % 2 != 0 )
                    xAdjust++;
                gr.DrawLine( leftTopPen, ir.Left + xAdjust, r.Top, ir.Right, r.Top );
            }

            if ( ( sides & Border3DSide.Right ) != 0 && invalidRect.Right >= r.Right - 1 )
            {
                // Draw the dashes based on absolute coords rather than rectangle coords so that
                // the dashed borders will always line up regardless of whether adjacent controls have
                // the same size
                int yAdjust = 0;
                if ( isDashedPen && ir.Y % 2 != 0 )
                    yAdjust++;
                gr.DrawLine( rightBottomPen, r.Right, ir.Top + yAdjust, r.Right, ir.Bottom );
            }

            if ( ( sides & Border3DSide.Bottom ) != 0 && invalidRect.Bottom >= r.Bottom - 1 )
            {
                // Draw the dashes based on absolute coords rather than rectangle coords so that
                // the dashed borders will always line up regardless of whether adjacent controls have
                // the same size
                int xAdjust = 0;
                if ( isDashedPen && ir.X % 2 != 0 )
                    xAdjust++;
                gr.DrawLine( rightBottomPen, ir.Left + xAdjust, r.Bottom, ir.Right, r.Bottom );
            }
        }

        #endregion // DrawBordersHelper

        #region DrawBorders

        /// <summary>
        /// Draws borders as indicated by the parameters
        /// </summary>
        /// <param name="graphics">The Graphics instance.</param>
        /// <param name="borderStyle">The border style to draw.</param>
        /// <param name="sides">Specifis the sides to draw. 
        /// Possible enum values: 
        /// Left - left side of the rectangle should be drawn. 
        /// Right - right side of the rectangle should be drawn. 
        /// Top - top side of the rectangle should be drawn. 
        /// Bottom - bottom of the rectangle should be drawn. 
        /// </param>
        /// <param name="appearanceData">The appearance that represents current color etc settings.</param>
        /// <param name="rect">The rectangle to be drawn.</param>
        /// <param name="invalidRect">Invalid Rectangle.</param>
        /// <param name="colorRenderMode">Color rendering mode specifying to draw the colors as they are or convert them to gray scale.</param>
        public static void DrawBorders( Graphics graphics, UIElementBorderStyle borderStyle, Border3DSide sides, ref AppearanceData appearanceData,
            AlphaBlendMode alphaMode, Rectangle rect, Rectangle invalidRect, ColorRenderMode colorRenderMode )
        {
            Color borderColor = appearanceData.BorderColor;
            Color borderColor2 = appearanceData.BorderColor2;
            Color borderColor3DBase = appearanceData.BorderColor3DBase;

            // Alpha blending is applied to borderColor and borderColor3DBase only; borderColor2 is
            // passed through unchanged.
            short alphaLevel = GetAlphaLevel( alphaMode, appearanceData.BorderAlpha, appearanceData.AlphaLevel );
            borderColor = GetAlphaBlendColor( borderColor, alphaLevel );
            borderColor3DBase = GetAlphaBlendColor( borderColor3DBase, alphaLevel );

            // The temporary cache converts colours for colorRenderMode and is disposed with its
            // brushes and pens when the call returns.
            using ( TempDrawCache tempDrawCache = new TempDrawCache( graphics, colorRenderMode ) )
                Infragistics.Win.DrawUtility.DrawBorders( graphics, borderStyle, sides, borderColor, borderColor2, borderColor3DBase, rect, invalidRect, false, tempDrawCache, false );
        }

        #endregion DrawBorders

        /// <summary>
        /// Converts color to gray shades.
        /// </summary>
        /// <param name="color">color to convert from</param>
        /// <returns>converted color</returns>
        public static Color ConvertToGrayScale( Color color )
        {
            // Removing saturation while keeping hue and brightness gives the grey for the same
            // lightness. Alpha is carried over unchanged.
            return Color.FromArgb( color.A, Infragistics.Shared.XPItemColor.ColorFromHLS( color.GetHue(), color.GetBrightness(), 0f ) );
        }

        /// <summary>
        /// Normal mode and any other unlisted mode return the colour unchanged. Monochrome ignores
        /// the input and returns one fixed back or fore colour.
        /// </summary>
        internal static Color AdjustColor( Color color, ColorRenderMode colorRenderMode, bool isBackColor )
        {
            switch ( colorRenderMode )
            {
                case ColorRenderMode.GrayScale:
                    return ConvertToGrayScale( color );
                case ColorRenderMode.Monochrome:
                    return isBackColor ? DrawCache.MonochromeBackColor : DrawCache.MonochromeForeColor;
            }

            return color;
        }

        /// <summary>
        /// All disabled-image drawing is serialised on one shared lock, so only one thread runs
        /// ControlPaint.DrawImageDisabled at a time.
        /// </summary>
        internal static void DrawImageDisabled( Graphics g, Image image, int x, int y, Color background )
        {
            try
            {
                System.Threading.Monitor.Enter( ImageDisabledMonitorLock );
                ControlPaint.DrawImageDisabled( g, image, x, y, background );
            }
            finally
            {
                System.Threading.Monitor.Exit( ImageDisabledMonitorLock );
            }
        }

        /// <summary>
        /// Determines if text should be drawn using GDI Plus or GDI.
        /// </summary>
        /// <seealso cref="DrawUtility.UseGDIPlusTextRendering"/>
        /// <seealso cref="GdiDrawStringFlags.ForceGDIPlusUsage"/>
        /// <seealso cref="GdiDrawStringFlags.ForceGDIUsage"/>
        /// <seealso cref="System.Drawing.StringFormatFlags.DirectionVertical"/>
        /// <seealso cref="GdiDrawStringFlags.DirectionVertical"/>
        public static bool UseGDIPlusTextRendering
        {
            get
            {
                return useGDIPlusTextRendering;
            }
            set
            {
                useGDIPlusTextRendering = value;
            }
        }

        /// <summary>
        /// Returns the size in pixels of the specified string when drawn with the specified font and StringFormat drawn using the specified Graphics.
        /// </summary>
        /// <param name="gr">Drawing surface.</param>
        /// <param name="text">Text to be measured</param>
        /// <param name="font">Font to use when drawing the string</param>        
        public static SizeF MeasureString( Graphics gr, String text,
                                           Font font )
        {
            int numLines = 0;
            int numCharacters;
            // A layout height of 0 gives no height limit here, and int.MaxValue gives no wrapping
            // width.
            return MeasureStringHelper( gr, text, font, new Size( int.MaxValue, 0 ),
                new StringFormat(), out numCharacters, out numLines, false, GdiDrawStringFlags.None );
        }

        /// <summary>
        /// Returns the size in pixels of the specified string when drawn with the specified font and StringFormat drawn using the specified Graphics.
        /// </summary>
        /// <param name="gr">Drawing surface.</param>
        /// <param name="text">Text to be measured</param>
        /// <param name="font">Font to use when drawing the string</param>        
        /// <param name="owner">Optional EmbeddableEditorOwnerBase.  If specified, ownerContext must also be specified</param>
        /// <param name="ownerContext">Optional ownerContext.  If specified, owner must also be specified</param>
        /// <exclude/>
        public static SizeF MeasureString( Graphics gr,
                                           String text,
                                           Font font,
                                           EmbeddableEditorOwnerBase owner,
                                           object ownerContext )
        {
            bool isRightToLeft = false;

            if ( owner != null )
            {
                IUltraControlElement control = owner.GetControl( ownerContext ) as IUltraControlElement;

                if ( control != null &&
                     RightToLeft.Yes == control.MainUIElement.RightToLeft )
                    isRightToLeft = true;
            }

            GdiDrawStringFlags flags = GetGdiDrawStringFlags( owner, ownerContext );

            // Right-to-left is applied only when the owner's control says RightToLeft.Yes. That
            // choice also rules out GDI+, as set in UseGDIPlusHelper.
            if ( !isRightToLeft )
                return MeasureString( gr, text, font, flags );

            StringFormat format = new StringFormat();
            try
            {
                format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;

                return MeasureString( gr, text, font, format, flags );
            }
            finally
            {
                format.Dispose();
            }
        }

        /// <summary>
        /// Returns the size in pixels of the specified string when drawn with the specified font and StringFormat drawn using the specified Graphics.
        /// </summary>
        /// <param name="gr">Drawing surface.</param>
        /// <param name="text">Text to be measured</param>
        /// <param name="font">Font to use when drawing the string</param>
        /// <param name="stringFormat">StringFormat object which contains Alignment, Direction, and Trimming information</param>
        /// <param name="owner">Optional EmbeddableEditorOwnerBase.  If specified, ownerContext must also be specified</param>
        /// <param name="ownerContext">Optional ownerContext.  If specified, owner must also be specified</param>
        /// <exclude/>
        public static SizeF MeasureString( Graphics gr,
                                           String text,
                                           Font font,
                                           StringFormat stringFormat,
                                           EmbeddableEditorOwnerBase owner,
                                           object ownerContext )
        {
            return MeasureString( gr, text, font, stringFormat, GetGdiDrawStringFlags( owner, ownerContext ) );
        }

        /// <summary>
        /// Returns the size in pixels of the specified string when drawn with the specified font and StringFormat drawn using the specified Graphics.
        /// </summary>
        /// <param name="gr">Drawing surface.</param>
        /// <param name="text">Text to be measured</param>
        /// <param name="font">Font to use when drawing the string</param>
        /// <param name="stringFormat">StringFormat object which contains Alignment, Direction, and Trimming information</param>
        /// <param name="drawStringFlags">Flags used to determine if GDI or GDI Plus should be used when measuring the string.</param>        
        public static SizeF MeasureString( Graphics gr,
                                           String text,
                                           Font font,
                                           StringFormat stringFormat,
                                           GdiDrawStringFlags drawStringFlags )
        {
            return MeasureString( gr, text, font, new PointF(), stringFormat, drawStringFlags );
        }

        /// <summary>
        /// Returns the size in pixels of the specified string when drawn with the specified font and StringFormat drawn using the specified Graphics.
        /// </summary>
        /// <param name="gr">Drawing surface.</param>
        /// <param name="text">Text to be measured</param>
        /// <param name="font">Font to use when drawing the string</param>
        /// <param name="width">Maximum width of bounding rectangle</param>
        /// <param name="stringFormat">StringFormat object which contains Alignment, Direction, and Trimming information</param>
        /// <param name="owner">Optional EmbeddableEditorOwnerBase.  If specified, ownerContext must also be specified</param>
        /// <param name="ownerContext">Optional ownerContext.  If specified, owner must also be specified</param>
        /// <exclude/>
        public static SizeF MeasureString( Graphics gr,
                                           String text,
                                                   Font font,
                                                   int width,
                                                   StringFormat stringFormat,
                                           EmbeddableEditorOwnerBase owner,
                                           object ownerContext )
        {
            return MeasureString( gr, text, font, width, stringFormat, GetGdiDrawStringFlags( owner, ownerContext ) );
        }

        /// <summary>
        /// Returns the size in pixels of the specified string when drawn with the specified font and StringFormat drawn using the specified Graphics.
        /// </summary>
        /// <param name="gr">Drawing surface.</param>
        /// <param name="text">Text to be measured</param>
        /// <param name="font">Font to use when drawing the string</param>
        /// <param name="width">Maximum width of bounding rectangle</param>
        /// <param name="owner">Optional EmbeddableEditorOwnerBase.  If specified, ownerContext must also be specified</param>
        /// <param name="ownerContext">Optional ownerContext.  If specified, owner must also be specified</param>
        /// <exclude/>
        public static SizeF MeasureString( Graphics gr,
                                           String text,
                                                   Font font,
                                                   int width,
                                           EmbeddableEditorOwnerBase owner,
                                           object ownerContext )
        {
            return MeasureString( gr, text, font, width, GetGdiDrawStringFlags( owner, ownerContext ) );
        }

        /// <summary>
        /// Returns the size in pixels of the specified string when drawn with the specified font and StringFormat drawn using the specified Graphics.
        /// </summary>
        /// <param name="gr">Drawing surface.</param>
        /// <param name="text">Text to be measured</param>
        /// <param name="font">Font to use when drawing the string</param>
        /// <param name="width">Maximum width of bounding rectangle</param>
        public static SizeF MeasureString( Graphics gr,
                String text,
                Font font,
                int width )
        {
            int numLines = 0;
            int numCharacters;
            return MeasureStringHelper( gr, text, font, new Size( width, 0 ),
                new StringFormat(), out numCharacters, out numLines, false, GdiDrawStringFlags.None );
        }

        /// <summary>
        /// Returns the size in pixels of the specified string when drawn with the specified font and StringFormat drawn using the specified Graphics.
        /// </summary>
        /// <param name="gr">Drawing surface.</param>
        /// <param name="text">Text to be measured</param>
        /// <param name="font">Font to use when drawing the string</param>
        /// <param name="width">Maximum width of bounding rectangle</param>
        /// <param name="stringFormat">StringFormat object which contains Alignment, Direction, and Trimming information</param>
        public static SizeF MeasureString( Graphics gr,
                                           String text,
                                           Font font,
                                           int width,
                                           StringFormat stringFormat )
        {
            int numLines = 0;
            int numCharacters;
            return MeasureStringHelper( gr, text, font, new Size( width, 0 ), stringFormat, out numCharacters, out numLines, false, GdiDrawStringFlags.None );
        }

        /// <summary>
        /// Returns the size in pixels of the specified string when drawn with the specified font and StringFormat drawn using the specified Graphics.
        /// </summary>
        /// <param name="gr">Drawing surface.</param>
        /// <param name="text">Text to be measured</param>
        /// <param name="font">Font to use when drawing the string</param>
        /// <param name="layoutArea">Maximum width and height of bounding rectangle</param>
        public static SizeF MeasureString( Graphics gr,
                        String text,
                        Font font,
                        SizeF layoutArea )
        {
            int numLines = 0;
            int numCharacters;
            // Fractional layout sizes are rounded up, e.g. 100.2 x 20.5 becomes 101 x 21.
            return MeasureStringHelper( gr, text, font, Size.Ceiling( layoutArea ),
                new StringFormat(), out numCharacters, out numLines, false, GdiDrawStringFlags.None );
        }

        /// <summary>
        /// Returns the size in pixels of the specified string when drawn with the specified font and StringFormat drawn using the specified Graphics.
        /// </summary>
        /// <param name="gr">Drawing surface.</param>
        /// <param name="text">Text to be measured</param>
        /// <param name="font">Font to use when drawing the string</param>
        /// <remarks>The point parameter is not used in determining the size of the string.</remarks>
        public static SizeF MeasureString( Graphics gr,
                                           String text,
                                           Font font,
                                           PointF notUsed,
                                                   StringFormat stringFormat )
        {
            int numLines = 0;
            int numCharacters;
            return MeasureStringHelper( gr, text, font, new Size( int.MaxValue, int.MaxValue ),
                                            stringFormat, out numCharacters, out numLines, false, GdiDrawStringFlags.None );
        }
        /// <summary>
        /// Returns the size in pixels of the specified string when drawn with the specified font and StringFormat drawn using the specified Graphics.
        /// </summary>
        /// <param name="gr">Drawing surface.</param>
        /// <param name="text">Text to be measured</param>
        /// <param name="font">Font to use when drawing the string</param>
        /// <param name="layoutArea">Maximum width and height of bounding rectangle</param>
        /// <param name="stringFormat">StringFormat object which contains Alignment, Direction, and Trimming information</param>
        public static SizeF MeasureString( Graphics gr,
                                        String text,
                                        Font font,
                                           SizeF layoutArea,
                                        StringFormat stringFormat )
        {
            int numLines = 0;
            int numCharacters = 0;
            return MeasureStringHelper( gr, text, font, Size.Ceiling( layoutArea ), stringFormat, out numCharacters, out numLines, false, GdiDrawStringFlags.None );
        }
        /// <summary>
        /// Returns the size in pixels of the specified string when drawn with the specified font and StringFormat drawn using the specified Graphics.
        /// </summary>
        /// <param name="gr">Drawing surface.</param>
        /// <param name="text">Text to be measured</param>
        /// <param name="font">Font to use when drawing the string</param>
        /// <param name="layoutArea">Maximum width and height of bounding rectangle</param>
        /// <param name="stringFormat">StringFormat object which contains Alignment, Direction, and Trimming information.</param>
        /// <param name="charactersFitted">Number of characters that can fit within the bounding rectangle.</param>
        /// <param name="linesFilled">Number of lines that can be drawn within the bounding rectangle.</param>        
        public static SizeF MeasureString( Graphics gr,
                        String text,
                        Font font,
                                           SizeF layoutArea,
                                           StringFormat stringFormat,
                                           out int charactersFitted,
                         out int linesFilled )
        {
            return MeasureStringHelper( gr, text, font, Size.Ceiling( layoutArea ),
                stringFormat, out charactersFitted, out linesFilled, true, GdiDrawStringFlags.None );
        }

        /// <summary>
        /// Precedence is ForceGDIPlusUsage, then ForceGDIUsage, then the global
        /// UseGDIPlusTextRendering. Right-to-left then vetoes GDI+, and after that printing or
        /// vertical text forces GDI+ back on.
        /// </summary>
        internal static bool UseGDIPlusHelper( GdiDrawStringFlags drawStringFlags, StringFormat stringFormat )
        {
            bool useGdiPlusTextRendering = false;

            if ( ( GdiDrawStringFlags.ForceGDIPlusUsage & drawStringFlags ) != 0 )
                useGdiPlusTextRendering = true;
            else if ( ( GdiDrawStringFlags.ForceGDIUsage & drawStringFlags ) != 0 )
                useGdiPlusTextRendering = false;
            else
                useGdiPlusTextRendering = DrawUtility.useGDIPlusTextRendering;

            // Right-to-left formats always go to GDI when GDI+ was chosen. If the format is also
            // vertical, or the flags say printing, the check below switches back to GDI+.
            if ( useGdiPlusTextRendering && stringFormat != null && StringFormatFlags.DirectionRightToLeft == ( stringFormat.FormatFlags & StringFormatFlags.DirectionRightToLeft ) )
                useGdiPlusTextRendering = false;

            if ( !useGdiPlusTextRendering )
            {
                // Printing and vertical text always use GDI+, even when ForceGDIUsage is set. This
                // is the only path here that handles those cases.
                bool isPrinting = ( drawStringFlags & GdiDrawStringFlags.IsPrinting ) == GdiDrawStringFlags.IsPrinting;
                // Vertical comes from either the GdiDrawStringFlags bit or the StringFormat flag;
                // a null stringFormat counts as horizontal unless the flag is set.
                bool isVertical = ( ( drawStringFlags & GdiDrawStringFlags.DirectionVertical ) == GdiDrawStringFlags.DirectionVertical ) ? true : ( ( stringFormat != null ) && ( ( stringFormat.FormatFlags & StringFormatFlags.DirectionVertical ) == StringFormatFlags.DirectionVertical ) );
                if ( isPrinting | ( isVertical ) )
                    useGdiPlusTextRendering = true;
            }
            return useGdiPlusTextRendering;
        }

        /// <summary>
        /// Chooses themed, GDI+ or GDI measurement. charactersFitted and linesFilled are only
        /// computed when returnElementsFitted is true; otherwise they stay 0.
        /// </summary>
        private static SizeF MeasureStringHelper( Graphics gr, String text,
            Font font, Size layoutArea, StringFormat stringFormat,
            out int charactersFitted, out int linesFilled, bool returnElementsFitted, GdiDrawStringFlags drawStringFlags )
        {
            charactersFitted = 0;
            linesFilled = 0;
            // The themed path measures with the active window caption theme part and ignores font,
            // layoutArea and stringFormat. If the call does not return S_OK, it falls through to
            // the GDI+/GDI decision below.
            if ( UseThemedTextRendering( drawStringFlags ) )
            {
                int textFlags = 3360;
                VisualStyleRenderer vsr = new VisualStyleRenderer( VisualStyleElement.Window.Caption.Active );
                // The HDC must be released before anything else draws on gr; Graphics calls made
                // while the HDC is held throw.
                IntPtr hdc = gr.GetHdc();
                NativeWindowMethods.RECT bounds = new NativeWindowMethods.RECT( 0, 0, 0, 0 );
                NativeWindowMethods.RECT actualBounds;
                int ret = NativeWindowMethods.GetThemeTextExtentApi( vsr.Handle, hdc, 1, 0, text, -1, textFlags, ref bounds, out actualBounds );
                Utilities.ReleaseGraphicsHdc( gr, hdc );

                if ( ret == NativeWindowMethods.S_OK )
                {
                    // Only the extent rectangle is used; with zero input bounds, actualBounds
                    // carries the text size, e.g. left 0, right 57 gives width 57.
                    return new SizeF( actualBounds.right - actualBounds.left, actualBounds.bottom - actualBounds.top );
                }
            }

            bool useGdiPlusTextRendering = UseGDIPlusHelper( drawStringFlags, stringFormat );

            if ( useGdiPlusTextRendering )
            {
                // GDI+ measurement is capped at MAX_GDIPLUS_TEXT_LENGTH characters, so for longer
                // text the size and charactersFitted describe only that prefix.
                if ( text != null && text.Length > MAX_GDIPLUS_TEXT_LENGTH )
                    text = text.Substring( 0, MAX_GDIPLUS_TEXT_LENGTH );

                if ( returnElementsFitted )
                    return gr.MeasureString( text, font, layoutArea, stringFormat, out charactersFitted, out linesFilled );
                else
                    return gr.MeasureString( text, font, layoutArea, stringFormat );
            }

            // The GDI path uses TextRenderer, so the StringFormat is first turned into
            // TextFormatFlags. Settings with no flag equivalent are lost.
            SizeF sizeF = TextRenderer.MeasureText( gr, text, font, layoutArea,
                DrawUtility.TextFormatFlagsFromStringFormat( stringFormat, drawStringFlags ) );

            // TextRenderer reports no fitted counts, so they are derived here from sizes and
            // font.Height.
            if ( returnElementsFitted )
            {
                int fontheight = font.Height;
                // A layout height of 0, as in width-only callers, makes this test fail for any
                // visible text. In that case the search below is used.
                if ( sizeF.Width <= layoutArea.Width &&
                    sizeF.Height <= layoutArea.Height )
                {
                    charactersFitted = text.Length;
                    // linesFilled is the rounded-up height divided by the line height, e.g. height
                    // 40.2 with font.Height 13 gives 41 / 13 = 3.
                    linesFilled = Size.Ceiling( sizeF ).Height / fontheight;
                }
                else
                {
                    // A single character that does not fit is reported as none fitted. Empty or
                    // null text is not handled here and fails on text.Length.
                    if ( text.Length == 1 )
                    {
                        charactersFitted = 0;
                        linesFilled = 0;
                    }
                    else
                    {
                        // Binary search over prefix lengths for the last prefix whose height fits
                        // while one more character no longer fits. Only height is tested, because
                        // wrapping turns extra width into extra lines.
                        int left = 0;
                        int right = text.Length - 1;
                        int numIterations = 0;

                        // binary search methodology
                        while ( left <= right )
                        {
                            numIterations++;
                            int mid = ( left + right ) / 2;
                            string currString = text.Substring( 0, mid );

                            // This recursive call has no drawStringFlags, so it measures with the
                            // default engine choice and not the caller's flags.
                            sizeF = MeasureString( gr, currString, font, layoutArea, stringFormat );

                            bool condition = false;
                            if ( sizeF.Height <= layoutArea.Height )
                            {
                                currString = text.Substring( 0, mid + 1 );
                                SizeF greaterSize = MeasureString( gr, currString, font, layoutArea, stringFormat );
                                // The boundary is found when the prefix of length mid fits and mid
                                // + 1 does not. If the loop ends without it, charactersFitted
                                // stays 0 and sizeF holds the last prefix measured.
                                if ( greaterSize.Height > layoutArea.Height )
                                {
                                    charactersFitted = mid;
                                    linesFilled = Size.Ceiling( sizeF ).Height / fontheight;
                                    break;
                                }
                            }
                            else
                                condition = true;

                            if ( condition == false )
                                left = mid + 1;
                            else
                                right = mid - 1;
                        }
                    }
                }
            }

            return sizeF;
        }

		/// <exclude/>
        public static SizeF MeasureString( Graphics gr, String text,
            Font font, GdiDrawStringFlags drawStringFlags )
        {
            int numLines = 0;
            int numCharacters;
            return MeasureStringHelper( gr, text, font, new Size( int.MaxValue, 0 ),
                new StringFormat(), out numCharacters, out numLines, false, drawStringFlags );
        }

		/// <exclude/>
        public static SizeF MeasureString( Graphics gr,
                String text, Font font, int width, GdiDrawStringFlags drawStringFlags )
        {
            int numLines = 0;
            int numCharacters;
            return MeasureStringHelper( gr, text, font, new Size( width, 0 ),
                new StringFormat(), out numCharacters, out numLines, false, drawStringFlags );
        }

		/// <exclude/>
        public static SizeF MeasureString( Graphics gr, String text,
                Font font, int width, StringFormat stringFormat, GdiDrawStringFlags drawStringFlags )
        {
            int numLines = 0;
            int numCharacters;
            return MeasureStringHelper( gr, text, font, new Size( width, 0 ),
                stringFormat, out numCharacters, out numLines, false, drawStringFlags );
        }

		/// <exclude/>
        public static SizeF MeasureString( Graphics gr,
                String text, Font font, SizeF layoutArea, GdiDrawStringFlags drawStringFlags )
        {
            int numLines = 0;
            int numCharacters;
            return MeasureStringHelper( gr, text, font, Size.Ceiling( layoutArea ),
                new StringFormat(), out numCharacters, out numLines, false, drawStringFlags );
        }

		/// <exclude/>
        public static SizeF MeasureString( Graphics gr, String text,
            Font font, PointF notUsed, StringFormat stringFormat, GdiDrawStringFlags drawStringFlags )
        {
            int numLines = 0;
            int numCharacters;
            return MeasureStringHelper( gr, text, font, new Size( int.MaxValue, int.MaxValue ),
                                            stringFormat, out numCharacters, out numLines, false, drawStringFlags );
        }

		/// <exclude/>
        public static SizeF MeasureString( Graphics gr,
        String text, Font font, SizeF layoutArea, StringFormat stringFormat, GdiDrawStringFlags drawStringFlags )
        {
            int numLines = 0;
            int numCharacters = 0;
            return MeasureStringHelper( gr, text, font, Size.Ceiling( layoutArea ), stringFormat, out numCharacters, out numLines, false, drawStringFlags );
        }

		/// <exclude/>
        public static SizeF MeasureString( Graphics gr,
                        String text,
                        Font font,
                        SizeF layoutArea,
                        StringFormat stringFormat,
                        out int charactersFitted,
                        out int linesFilled,
                        GdiDrawStringFlags drawStringFlags )
        {
            return MeasureStringHelper( gr, text, font, Size.Ceiling( layoutArea ),
                stringFormat, out charactersFitted, out linesFilled, true, drawStringFlags );
        }

        #region DrawString

        /// <summary>Draws the specified text string at the specified location with the specified System.Drawing.SolidBrush and System.Drawing.Font objects.</summary>
        /// <param name="gr">Drawing surface.</param>
        /// <param name="text">String to draw.</param>
        /// <param name="font">System.Drawing.Font that defines the text format of the string.</param>
        /// <param name="brush">System.Drawing.Brush that determines the color and texture of the drawn text.</param>
        /// <param name="x">x-coordinate of the upper-left corner of the drawn text.</param>
        /// <param name="y">y-coordinate of the upper-left corner of the drawn text.</param>
        public static void DrawString( Graphics gr, String text, Font font, SolidBrush brush, float x, float y )
        {
            // Fractional positions are rounded up to whole pixels, e.g. 3.2 becomes 4. The size of
            // int.MaxValue leaves the text effectively unclipped.
            Point modifiedPoint = Point.Ceiling( new PointF( x, y ) );
            Rectangle bounds = new Rectangle( modifiedPoint, new Size( int.MaxValue, int.MaxValue ) );

            DrawStringHelper( gr, text, font, brush, bounds,
                new StringFormat(), GdiDrawStringFlags.None );
        }

        /// <summary>
        /// Draws the specified text string at the specified location with the specified System.Drawing.SolidBrush and System.Drawing.Font objects.
        /// </summary>
        /// <param name="gr">Drawing surface.</param>
        /// <param name="text">String to draw.</param>
        /// <param name="font">System.Drawing.Font that defines the text format of the string.</param>
        /// <param name="x">x-coordinate of the upper-left corner of the drawn text.</param>
        /// <param name="y">y-coordinate of the upper-left corner of the drawn text.</param>
        /// <param name="color">The color the text will be drawn with.</param>
        public static void DrawString( Graphics gr, String text, Font font, float x, float y, Color color )
        {
            Point modifiedPoint = Point.Ceiling( new PointF( x, y ) );
            Rectangle bounds = new Rectangle( modifiedPoint, new Size( int.MaxValue, int.MaxValue ) );

            SolidBrush brush = new SolidBrush( color );
            try
            {
                DrawStringHelper( gr, text, font, brush, bounds,
                    new StringFormat(), GdiDrawStringFlags.None );
            }
            finally
            {
                brush.Dispose();
            }
        }

        /// <summary>Draws the specified text string at the specified location with the specified System.Drawing.SolidBrush and System.Drawing.Font objects.</summary>
        /// <param name="gr">Drawing surface.</param>
        /// <param name="text">String to draw.</param>
        /// <param name="font">System.Drawing.Font that defines the text format of the string.</param>
        /// <param name="brush">System.Drawing.Brush that determines the color and texture of the drawn text.</param>
        /// <param name="point">System.Drawing.Point structure that specifies the upper-left corner of the drawn text.</param>
        public static void DrawString( Graphics gr, String text, Font font, SolidBrush brush, PointF point )
        {
            Point modifiedPoint = Point.Ceiling( point );
            Rectangle bounds = new Rectangle( modifiedPoint.X, modifiedPoint.Y, int.MaxValue, int.MaxValue );

            DrawStringHelper( gr, text, font, brush, bounds,
                new StringFormat(), GdiDrawStringFlags.None );
        }

        /// <summary>Draws the specified text string at the specified location with the specified System.Drawing.SolidBrush and System.Drawing.Font objects.</summary>
        /// <param name="gr">Drawing surface.</param>
        /// <param name="text">String to draw.</param>
        /// <param name="font">System.Drawing.Font that defines the text format of the string.</param>
        /// <param name="point">System.Drawing.Point structure that specifies the upper-left corner of the drawn text.</param>
        /// <param name="color">The color the text will be drawn with.</param>
        public static void DrawString( Graphics gr, String text, Font font, Point point, Color color )
        {
            Rectangle bounds = new Rectangle( point, new Size( int.MaxValue, int.MaxValue ) );

            SolidBrush brush = new SolidBrush( color );
            try
            {
                DrawStringHelper( gr, text, font, brush, bounds,
                    new StringFormat(), GdiDrawStringFlags.None );
            }
            finally
            {
                brush.Dispose();
            }
        }

        /// <summary>Draws the specified text string in the specified rectangle with the specified System.Drawing.SolidBrush and System.Drawing.Font objects.</summary>
        /// <param name="gr">Drawing surface.</param>
        /// <param name="text">String to draw.</param>
        /// <param name="font">System.Drawing.Font that defines the text format of the string.</param>
        /// <param name="brush">System.Drawing.Brush that determines the color and texture of the drawn text.</param>
        /// <param name="rect">System.Drawing.Rectangle structure that specifies the location of the drawn text.</param>
        /// <remarks>
        /// The string is drawn with all of the GdiDrawStringFlags excluded except the 
        /// LineLimit and TextTruncation or some combination thereof if specified by the UltraControl.
        /// </remarks>
        public static void DrawString( Graphics gr, String text, Font font, SolidBrush brush, RectangleF bounds )
        {
            DrawStringHelper( gr, text, font, brush, Rectangle.Ceiling( bounds ),
                new StringFormat(), GdiDrawStringFlags.None );
        }

        /// <summary>Draws the specified text string in the specified rectangle with the specified System.Drawing.SolidBrush and System.Drawing.Font objects.</summary>
        public static void DrawString( Graphics gr, String text, Font font, RectangleF bounds, Color color )
        {
            SolidBrush brush = new SolidBrush( color );
            try
            {
                DrawStringHelper( gr, text, font, brush, Rectangle.Ceiling( bounds ),
                    new StringFormat(), GdiDrawStringFlags.None );
            }
            finally
            {
                brush.Dispose();
            }
        }

        /// <summary>Draws the specified text string at the specified location with the specified System.Drawing.SolidBrush and System.Drawing.Font objects.</summary>
        /// <param name="gr">Drawing surface.</param>
        /// <param name="text">String to draw.</param>
        /// <param name="font">System.Drawing.Font that defines the text format of the string.</param>
        /// <param name="brush">System.Drawing.Brush that determines the color and texture of the drawn text.</param>
        /// <param name="x">x-coordinate of the upper-left corner of the drawn text.</param>
        /// <param name="y">y-coordinate of the upper-left corner of the drawn text.</param>
        /// <param name="format">System.Drawing.StringFormat that specifies formatting attributes, such as line spacing and alignment, that are applied to the drawn text.</param>
        public static void DrawString( Graphics gr, String text, Font font, SolidBrush brush,
                                       float x, float y, StringFormat stringFormat )
        {
            Point modifiedPoint = Point.Ceiling( new PointF( x, y ) );
            Rectangle bounds = new Rectangle( modifiedPoint, new Size( int.MaxValue, int.MaxValue ) );

            DrawStringHelper( gr, text, font, brush, Rectangle.Ceiling( bounds ),
                stringFormat, GdiDrawStringFlags.None );
        }

        /// <summary>Draws the specified text string at the specified location with the specified System.Drawing.SolidBrush and System.Drawing.Font objects.</summary>
        /// <param name="gr">Drawing surface.</param>
        /// <param name="text">String to draw.</param>
        /// <param name="font">System.Drawing.Font that defines the text format of the string.</param>
        /// <param name="brush">System.Drawing.Brush that determines the color and texture of the drawn text.</param>
        /// <param name="x">x-coordinate of the upper-left corner of the drawn text.</param>
        /// <param name="y">y-coordinate of the upper-left corner of the drawn text.</param>
        /// <param name="format">System.Drawing.StringFormat that specifies formatting attributes, such as line spacing and alignment, that are applied to the drawn text.</param>
        public static void DrawString( Graphics gr, String text, Font font,
                                       float x, float y, Color color, StringFormat stringFormat )
        {
            Point modifiedPoint = Point.Ceiling( new PointF( x, y ) );
            Rectangle bounds = new Rectangle( modifiedPoint, new Size( int.MaxValue, int.MaxValue ) );

            SolidBrush brush = new SolidBrush( color );
            try
            {
                DrawStringHelper( gr, text, font, brush, Rectangle.Ceiling( bounds ),
                    stringFormat, GdiDrawStringFlags.None );
            }
            finally
            {
                brush.Dispose();
            }
        }

        /// <summary>Draws the specified text string at the specified location with the specified System.Drawing.SolidBrush and System.Drawing.Font objects.</summary>
        /// <param name="gr">Drawing surface.</param>
        /// <param name="text">String to draw.</param>
        /// <param name="font">System.Drawing.Font that defines the text format of the string.</param>
        /// <param name="brush">System.Drawing.Brush that determines the color and texture of the drawn text.</param>
        /// <param name="point">System.Drawing.Point structure that specifies the upper-left corner of the drawn text.</param>
        /// <param name="format">System.Drawing.StringFormat that specifies formatting attributes, such as line spacing and alignment, that are applied to the drawn text.</param>
        public static void DrawString( Graphics gr, String text, Font font, SolidBrush brush,
                                       PointF point, StringFormat stringFormat )
        {
            Rectangle bounds = new Rectangle( Point.Ceiling( point ),
                                              new Size( int.MaxValue, int.MaxValue ) );
            DrawStringHelper( gr, text, font, brush, bounds,
                stringFormat, GdiDrawStringFlags.None );
        }

        /// <summary>Draws the specified text string at the specified location with the specified System.Drawing.SolidBrush and System.Drawing.Font objects.</summary>
        /// <param name="gr">Drawing surface.</param>
        /// <param name="text">String to draw.</param>
        /// <param name="font">System.Drawing.Font that defines the text format of the string.</param>
        /// <param name="brush">System.Drawing.Brush that determines the color and texture of the drawn text.</param>
        /// <param name="point">System.Drawing.Point structure that specifies the upper-left corner of the drawn text.</param>
        /// <param name="format">System.Drawing.StringFormat that specifies formatting attributes, such as line spacing and alignment, that are applied to the drawn text.</param>
        public static void DrawString( Graphics gr, String text, Font font,
                                       PointF point, Color color, StringFormat stringFormat )
        {
            Rectangle bounds = new Rectangle( Point.Ceiling( point ),
                                              new Size( int.MaxValue, int.MaxValue ) );

            SolidBrush brush = new SolidBrush( color );
            try
            {
                DrawStringHelper( gr, text, font, brush, bounds,
                    stringFormat, GdiDrawStringFlags.None );
            }
            finally
            {
                brush.Dispose();
            }
        }

        /// <summary>Draws the specified text string in the specified rectangle with the specified System.Drawing.SolidBrush and System.Drawing.Font objects.</summary>
        /// <param name="gr">Drawing surface.</param>
        /// <param name="text">String to draw.</param>
        /// <param name="font">System.Drawing.Font that defines the text format of the string.</param>
        /// <param name="brush">System.Drawing.Brush that determines the color and texture of the drawn text.</param>
        /// <param name="rect">System.Drawing.Rectangle structure that specifies the location of the drawn text.</param>
        /// <param name="format">System.Drawing.StringFormat that specifies formatting attributes, such as line spacing and alignment, that are applied to the drawn text.</param>
        /// <remarks>
        /// The string is drawn with all of the GdiDrawStringFlags excluded except the 
        /// LineLimit and TextTruncation or some combination thereof if specified by the UltraControl.
        /// </remarks>
        public static void DrawString( Graphics gr, String text, Font font, SolidBrush brush,
            RectangleF bounds, StringFormat stringFormat )
        {
            DrawStringHelper( gr, text, font, brush, Rectangle.Ceiling( bounds ), stringFormat, GdiDrawStringFlags.None );
        }

        /// <summary>
        /// Draws tab-separated text with TextRenderer by placing each segment in its own cell,
        /// because TextRenderer takes no custom tab stop widths. tabStops holds successive widths,
        /// not absolute positions.
        /// </summary>
        private static void DrawStringWithTabStops( Graphics gr, string text, Font font, Rectangle bounds, Color color, TextFormatFlags textFormatFlags, float[] tabStops )
        {
            Point drawLocation = new Point( bounds.X, bounds.Y );

            // Split the text at the tab characters.
            char[] charsToSplit = { '\t' };
            // A trailing tab yields a final empty segment, and text without tabs yields one
            // segment.
            string[] splittedStrings = text.Split( charsToSplit );
            // Convert tab point widths from float to int.
            int[] tabArray = new int[tabStops.Length];
            for ( int i = 0; i < tabStops.Length; i++ )
            {
                // Widths are rounded up, e.g. 40.2 becomes 41, so a cell is never narrower than
                // its stop.
                tabArray[i] = (int)System.Math.Ceiling( tabStops[i] );
            }

            int firstStop = 0;
            for ( int j = 0; j < splittedStrings.Length; j++ )
            {
                // Measure with TextRenderer.
                // http://msdn.microsoft.com/en-us/library/system.windows.forms.textrenderer.measuretext( v=vs.110 ).aspx  
                string currentString = splittedStrings[j];
                Size szBounds = TextRenderer.MeasureText( gr, currentString, font );
                bool isHandled = false;

                // If to previous tab has still space to measure this current string,
                // then handle measure and continue on.
                if ( firstStop < tabArray.Length )
                {
                    int tabWidth = 0;
                    // One or more consecutive stops are joined until the cell is wider than the
                    // segment. For example, stops 30,30,30 and a segment 45 wide give a cell of 60
                    // that uses two stops.
                    while ( tabWidth < szBounds.Width )
                    {
                        // If we run out tabs, then handle rest of strings as string end to fill rest of tabpage.
                        if ( firstStop == tabArray.Length )
                        {
                            break;
                        }
                        //Previous tab is not yet passed
                        tabWidth += tabArray[firstStop];
                        firstStop++;
                    }
                    // Draw string to it's place if measured width was smaller than last got tab stop.
                    if ( tabWidth > szBounds.Width )
                    {
                        Rectangle rec = new Rectangle( drawLocation, new Size( tabWidth, bounds.Height ) );
                        TextRenderer.DrawText( gr, currentString, font, rec, color, textFormatFlags );
                        drawLocation.X += tabWidth;
                        isHandled = true;
                    }
                }
                // If for some reason string was not measured & handled above, then
                // handle rest of tabpage with this one string at this line.
                if ( !isHandled )
                {
                    // Take all of the rest of the strings with tab and then
                    // draw string positions end result into one row to last tab stop.
                    StringBuilder sb = new StringBuilder();
                    // Once stops run out or a segment does not fit, this segment and all later
                    // ones are joined again with tabs. A trailing tab is added after the last one
                    // too, and they are drawn in one call with the default tab expansion.
                    for ( int i = j; i < splittedStrings.Length; i++ )
                    {
                        sb.Append( splittedStrings[i] );
                        sb.Append( "\t" );
                    }

                    // http://msdn.microsoft.com/en-us/library/system.windows.forms.textformatflags.aspx
                    // Add expand format to include also tab chars to be rendered as tabs.
                    textFormatFlags |= TextFormatFlags.ExpandTabs;
                    // Create bounds to be measured
                    Rectangle restOfBounds = new Rectangle( drawLocation.X, drawLocation.Y, ( bounds.Right - drawLocation.X ), ( bounds.Bottom - drawLocation.Y ) );
                    // Draw those strings into same line until last tab bound is passed to get rest of tabpage filled
                    TextRenderer.DrawText( gr, sb.ToString(), font, restOfBounds, color, textFormatFlags );

                    return; // Break here
                }
            }
        }

        #endregion // DrawString
    }
}
