/*
 * Draws small glyphs, scaled for DPI, for Infragistics button elements, and builds two standalone
 * bitmaps. Each Draw method reads the element, colors and Graphics from a UIElementDrawParams and
 * derives a glyph size from the element's inner drawing rectangle. It builds rectangles or
 * polygons at the origin, shifts them to a centered location, then fills and outlines them. The
 * tab and spin methods return false without painting when the element has the wrong type or the
 * space is under a fixed minimum. GetSpinButtonArrowPoints supplies the arrow polygons, which
 * DrawSpinButton rotates or flips to match the button's direction.
 */
namespace Infragistics.Win
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Holds no fields, so every method works only from its arguments and the draw params, and
    /// calls need no particular order.
    /// </summary>
    internal static class ScaledImageDrawingHelper
    {
        /// <summary>
        /// Paints a plus sign from two bars crossing in a square whose side is a multiple of 3,
        /// each bar a third of that side thick. Returns false without painting if the element is
        /// not a ButtonUIElementBase or the square would be under 9 pixels.
        /// </summary>
        internal static bool DrawNewTabButton( ref UIElementDrawParams drawParams, bool themed, Color? fillColor = null )
        {
            ButtonUIElementBase button = drawParams.Element as ButtonUIElementBase;
            if ( button == null )
                return false;

            UIElementButtonStyle buttonStyle = button.ButtonStyle;
            bool enabled = drawParams.Element.Enabled;
            // A color passed in by the caller is used as is; otherwise the fore color for the
            // element's enabled state is taken, and SystemColors.ControlText if that color is
            // empty.
            if ( !fillColor.HasValue )
            {
                fillColor = drawParams.AppearanceData.GetForeColor( enabled );
                if ( fillColor.Value.IsEmpty )
                    fillColor = SystemColors.ControlText;
            }

            Rectangle drawRect = button.DrawingRectInsideBorders;
            Control ctl = drawParams.Element.Control;

            const int MIN_PADDING = 4;
            // The padding is twice the minimum, scaled for the control's DPI, and is taken off the
            // width to leave a margin on both sides.
            int padding = DpiUtilities.ConvertToScaledDpi( ctl, MIN_PADDING * 2 );

            const int MIN_WIDTH = 9;

            // Example: an inner width of 24 with a scaled padding of 8 gives 16, which the loop
            // below reduces to 15.
            int width = drawRect.Width - padding;
            while ( width % 3 != 0 ) // Ensure the width can be split into 3 equal sections
                width--;
            // Checked after the reduction, so any width that reaches drawing is at least 9 and
            // divisible by 3.
            if ( width < MIN_WIDTH )
                return false;

            // Width and height must be equal, so use the width as the calculated size, 
            // and adjust the actual draw size as needed.
            int size = width;

            UIElementButtonState buttonState = button.ButtonState;

            Point locThemed = drawRect.Location; // Do not adjust draw location to account for button offset, because the offset was already taken into account by Infragistics.
            // Themed buttons get no extra shift; unthemed ones take the shift DrawCache reports
            // for the current state, style and button type.
            Size imageOffset = themed ? Size.Empty : DrawCache.GetButtonImageOffset( buttonState, buttonStyle, button.ButtonType );
            locThemed.Offset( imageOffset.Height, imageOffset.Width );

            // Centers the square; with an inner width of 24 and a size of 15, X moves right by 4
            // (9 divided by 2 in integer arithmetic).
            if ( size < drawRect.Width )
                locThemed.X += ( drawRect.Width - size ) / 2;

            if ( size < drawRect.Height )
                locThemed.Y += ( drawRect.Height - size ) / 2;

            float THIRD_WIDTH_PERCENT = 1 / 3.0f;
            // For a size of 15 each third is 5 pixels.
            int horizontalRectWidth = (int)Math.Round( ( size * THIRD_WIDTH_PERCENT ) );
            // horizontalRect is the tall middle column at x = 5 and verticalRect is the wide
            // middle row at y = 5; both subtract 1 from their sizes, so with size 15 the fills
            // paint a 4 by 14 column and a 14 by 4 row that cross at the center.
            Rectangle horizontalRect = new Rectangle( horizontalRectWidth, 0, horizontalRectWidth - 1, size - 1 );
            Rectangle verticalRect = new Rectangle( 0, horizontalRectWidth, width - 1, horizontalRectWidth - 1 );

            // Shapes are built at the origin and only then moved to the centered location.
            horizontalRect.Offset( locThemed );
            verticalRect.Offset( locThemed );

            Graphics g = drawParams.Graphics;
            // The brush from CreateSolidBrush is disposed after both fills.
            using ( Brush brushTabButton = drawParams.CreateSolidBrush( fillColor.Value ) )
            {
                g.FillRectangle( brushTabButton, horizontalRect );
                g.FillRectangle( brushTabButton, verticalRect );
            }
            
            return true;
        }

        /// <summary>
        /// Paints a grab handle of small square dots, each with a light copy offset down and right
        /// beneath it, anchored at the side or corner of the element's inner rectangle that
        /// grabHandleLocation names. grabRect returns the area covered by dots and shadows, in the
        /// same coordinates as that rectangle.
        /// </summary>
        internal static void DrawDropDownGrabHandle( ref UIElementDrawParams drawParams, GrabHandleLocation grabHandleLocation, Color darkDotColor, Color lightDotColor, out Rectangle grabRect )
        {
            Control control = drawParams.Element.Control;

            const int MIN_SIZE = 2;
            // dotSize is 2 scaled for DPI but never below 2, and the shadow sits half a dot away;
            // Math.Round rounds halves to even, so both a 3 pixel dot and a 5 pixel dot get an
            // offset of 2.
            int dotSize = DpiUtilities.ConvertToScaledDpi( control, 2 );
            dotSize = Math.Max( dotSize, MIN_SIZE );
            int shadowOffset = (int)Math.Round( ( dotSize / 2.0f ) );

            // This padding is the extra gap between dots in the row and column layouts and the
            // margin kept from the element's edges.
            int padding = DpiUtilities.ConvertToScaledDpi( control, 1 );

            Rectangle baseDownShadowRect = new Rectangle( 0, 0, dotSize, dotSize );
            Rectangle baseForegroundRect = new Rectangle( shadowOffset, shadowOffset, dotSize, dotSize );
            List<Rectangle> foregroundRects = new List<Rectangle>();

            Rectangle rect = drawParams.Element.DrawingRectInsideBorders;

            // Each case lays out the dot rectangles with the first at the origin; their position
            // within the element is applied later.
            switch ( grabHandleLocation )
            {
                case GrabHandleLocation.Bottom:
                case GrabHandleLocation.Top:
                    {
                        // Four dots in a row, each step two dots plus padding; with dotSize 2 and
                        // padding 1 they start at x = 0, 5, 10 and 15.
                        int foregroundRectWidth = ( dotSize * 2 ) + padding;

                        Rectangle firstForegroundRect = baseDownShadowRect;
                        foregroundRects.Add( firstForegroundRect );
                        while ( foregroundRects.Count < 4 )
                        {
                            Rectangle previousRect = foregroundRects[foregroundRects.Count - 1];
                            previousRect.Offset( foregroundRectWidth, 0 );
                            foregroundRects.Add( previousRect );
                        }
                        break;
                    }
                case GrabHandleLocation.BottomLeft:
                    {
                        // The corner cases place three dots in an L shape with a step of two dots
                        // and no padding.
                        int foregroundRectWidth = ( dotSize * 2 );

                        Rectangle firstForegroundRect = baseDownShadowRect;
                        Rectangle secondForegroundRect = firstForegroundRect;
                        secondForegroundRect.Offset( 0, foregroundRectWidth );
                        Rectangle thirdForegroundRect = secondForegroundRect;
                        thirdForegroundRect.Offset( foregroundRectWidth, 0 );
                        foregroundRects.Add( firstForegroundRect );
                        foregroundRects.Add( secondForegroundRect );
                        foregroundRects.Add( thirdForegroundRect );
                        break;
                    }
                case GrabHandleLocation.BottomRight:
                    {
                        int foregroundRectWidth = ( dotSize * 2 );

                        Rectangle firstForegroundRect = baseDownShadowRect;
                        Rectangle secondForegroundRect = firstForegroundRect;
                        secondForegroundRect.Offset( 0, foregroundRectWidth );
                        Rectangle thirdForegroundRect = secondForegroundRect;
                        secondForegroundRect.Offset( -foregroundRectWidth, 0 );
                        foregroundRects.Add( firstForegroundRect );
                        foregroundRects.Add( secondForegroundRect );
                        foregroundRects.Add( thirdForegroundRect );
                        break;
                    }
                case GrabHandleLocation.Left:
                case GrabHandleLocation.Right:
                    {
                        // Two dots stacked vertically, using the same step as the row layout.
                        int foregroundRectHeight = ( dotSize * 2 ) + padding;

                        Rectangle firstForegroundRect = baseDownShadowRect;
                        Rectangle secondForegroundRect = firstForegroundRect;
                        secondForegroundRect.Offset( 0, foregroundRectHeight );
                        foregroundRects.Add( firstForegroundRect );
                        foregroundRects.Add( secondForegroundRect );
                        break;
                    }
                case GrabHandleLocation.TopLeft:
                    {
                        int foregroundRectWidth = ( dotSize * 2 );

                        Rectangle firstForegroundRect = baseDownShadowRect;
                        Rectangle secondForegroundRect = firstForegroundRect;
                        secondForegroundRect.Offset( foregroundRectWidth, 0 );
                        Rectangle thirdForegroundRect = firstForegroundRect;
                        thirdForegroundRect.Offset( 0, foregroundRectWidth );
                        foregroundRects.Add( firstForegroundRect );
                        foregroundRects.Add( secondForegroundRect );
                        foregroundRects.Add( thirdForegroundRect );

                        break;
                    }
                case GrabHandleLocation.TopRight:
                    {
                        int foregroundRectWidth = ( dotSize * 2 );

                        Rectangle firstForegroundRect = baseDownShadowRect;
                        Rectangle secondForegroundRect = firstForegroundRect;
                        secondForegroundRect.Offset( foregroundRectWidth, 0 );
                        Rectangle thirdForegroundRect = secondForegroundRect;
                        thirdForegroundRect.Offset( 0, foregroundRectWidth );
                        foregroundRects.Add( firstForegroundRect );
                        foregroundRects.Add( secondForegroundRect );
                        foregroundRects.Add( thirdForegroundRect );
                        break;
                    }
            }

            Graphics g = drawParams.Graphics;

            // Each shadow is a copy of its dot moved by shadowOffset both right and down.
            List<Rectangle> downShadowRects = new List<Rectangle>();
            foreach ( Rectangle origFillRect in foregroundRects )
            {
                Rectangle newShadowRect = origFillRect;
                newShadowRect.Offset( shadowOffset, shadowOffset );
                downShadowRects.Add( newShadowRect );
            }

            Point baseShadowOffset = Point.Empty;
            Size shadowContentSize = new Size( 0, 0 );
            // The content size is the furthest right and bottom edge of the shadows, measured from
            // the origin; since shadows lie down and right of their dots, it also covers the dots.
            // For the row layout with dotSize 2 and padding 1 it is 18 by 3.
            foreach ( Rectangle downShadowRect in downShadowRects )
            {
                shadowContentSize.Width = Math.Max( shadowContentSize.Width, downShadowRect.Right );
                shadowContentSize.Height = Math.Max( shadowContentSize.Height, downShadowRect.Bottom );
            }

            int midX;
            int midY;

            // Turns the content size into a top-left position inside the element: centered along
            // an edge or kept padding away from edges; any other location value leaves
            // Point.Empty, the element's top-left.
            switch ( grabHandleLocation )
            {
                case GrabHandleLocation.Bottom:
                    // Example: an inner rectangle 40 wide and 10 high with content 18 by 3 and
                    // padding 1 gives (11, 6).
                    baseShadowOffset = new Point( ( rect.Width - shadowContentSize.Width ) / 2, rect.Height - ( shadowContentSize.Height + padding ) );
                    break;
                case GrabHandleLocation.BottomLeft:
                    baseShadowOffset = new Point( padding, rect.Height - ( shadowContentSize.Height + padding ) );
                    break;
                case GrabHandleLocation.BottomRight:
                    baseShadowOffset = new Point( rect.Width - ( shadowContentSize.Width + padding ), rect.Height - ( shadowContentSize.Height + padding ) );
                    break;
                case GrabHandleLocation.Left:
                    // The spare height is halved and the odd pixel goes to the top offset, so 7
                    // spare pixels give an offset of 4.
                    midX = rect.Height - shadowContentSize.Height;
                    midY = ( midX / 2 ) + ( midX % 2 );
                    baseShadowOffset = new Point( padding, midY );
                    break;
                case GrabHandleLocation.Right:
                    midX = rect.Height - shadowContentSize.Height;
                    midY = ( midX / 2 ) + ( midX % 2 );
                    baseShadowOffset = new Point( rect.Width - ( shadowContentSize.Width + padding ), midY );
                    break;
                case GrabHandleLocation.Top:
                    baseShadowOffset = new Point( ( rect.Width - shadowContentSize.Width ) / 2, padding );
                    break;
                case GrabHandleLocation.TopLeft:
                    baseShadowOffset = new Point( padding, padding );
                    break;
                case GrabHandleLocation.TopRight:
                    baseShadowOffset = new Point( rect.Width - ( shadowContentSize.Width + padding ), padding );
                    break;
                default:
                    break;
            }

            // Adding the element's location puts all rectangles and grabRect in the coordinates of
            // the drawing rectangle.
            Point renderOffset = baseShadowOffset;
            renderOffset.Offset( rect.Location );

            // Rectangle is a struct, so each one is copied, offset and written back into its list.
            for ( int i = 0; i < foregroundRects.Count; i++ )
            {
                Rectangle fillRect = foregroundRects[i];
                fillRect.Offset( renderOffset );
                foregroundRects[i] = fillRect;
            }
            for ( int i = 0; i < downShadowRects.Count; i++ )
            {
                Rectangle shadowRect = downShadowRects[i];
                shadowRect.Offset( renderOffset );
                downShadowRects[i] = shadowRect;
            }

            grabRect = new Rectangle( renderOffset, shadowContentSize );

            // Light shadows are filled first and dark dots over them, so only the down-right part
            // of each shadow stays visible.
            using ( Brush darkGrabHandleBrush = new SolidBrush( darkDotColor ) )
            using ( Brush lightGrabHandleBrush = new SolidBrush( lightDotColor ) )
            {
                foreach ( Rectangle rectDownShadow in downShadowRects )
                    g.FillRectangle( lightGrabHandleBrush, rectDownShadow );

                foreach ( Rectangle rectFill in foregroundRects )
                    g.FillRectangle( darkGrabHandleBrush, rectFill );
            }
        }
        
        /// <summary>
        /// Builds a new bitmap of imageSize holding a gray square outline with two solid
        /// right-pointing triangles side by side inside it. The square's side is the image height,
        /// and the square is centered horizontally. The caller receives the bitmap; the Graphics
        /// used to draw it is disposed here.
        /// </summary>
        internal static Image CreateOverflowIndicatorImage( Size imageSize )
        {
            Color lightOutlineColor = Color.FromArgb( 128, 128, 128 );
            Color darkPartialFillColor = Color.FromArgb( 109, 23, 93 );

            Bitmap bmp = new Bitmap( imageSize.Width, imageSize.Height );
            using ( Graphics g = Graphics.FromImage( bmp ) )
            {
                float paddingW = 1 / 15f; // equal to about 6.66% of the entire image
                // paddingX is the gap between the two triangles and the square's left shift;
                // Math.Min keeps it at most 1, and it is 0 when a fifteenth of the width rounds to
                // 0.
                int paddingX = (int)Math.Round( imageSize.Width * paddingW );
                paddingX = Math.Min( paddingX, 1 );

                int squareSize = imageSize.Height; 
                int squareWidth = squareSize;

                Rectangle borderRect = new Rectangle( paddingX, 0, squareWidth - 1, squareSize - 1 );

                // Centers the square horizontally; a 20 by 16 image moves it right by 2.
                borderRect.Offset( ( imageSize.Width - squareSize ) / 2, 0 );

                float arrowEndWidthW = 1 / 5f; // equal to about 20% of the entire image height
                float arrowHeightH = 6 / 13f; // equal to about 46.15% of the entire image height
                // Example: a 16 by 16 image gives triangles 3 wide (16 / 5 = 3.2) and 7 high (16 *
                // 6 / 13 ≈ 7.38).
                int arrowEndWidth = (int)Math.Round( imageSize.Width * arrowEndWidthW );
                int arrowHeight = (int)Math.Round( imageSize.Height * arrowHeightH );

                int middle = arrowHeight / 2;

                // An odd height has one middle row for the tip; an even height gets a flat
                // two-pixel tip on rows middle and middle + 1, so the triangle stays symmetric.
                // Height 6 gives tip rows 2 and 3 between rows 0 and 5; height 7 gives a single
                // tip at row 3.
                bool insertExtraMiddlePoint = ( arrowHeight % 2 ) == 0;
                if ( insertExtraMiddlePoint )
                    middle--;

                List<Point> arrowPoints = new List<Point>();
                arrowPoints.Add( new Point( 0, 0 ) );
                arrowPoints.Add( new Point( arrowEndWidth - 1, middle ) );
                if ( insertExtraMiddlePoint )
                    arrowPoints.Add( new Point( arrowEndWidth - 1, middle + 1 ) );
                arrowPoints.Add( new Point( 0, arrowHeight - 1 ) );

                List<Point> arrowPoints2 = new List<Point>();
                // The second triangle repeats the first, shifted right by its width plus paddingX.
                foreach ( Point s in arrowPoints )
                    arrowPoints2.Add( new Point( s.X + arrowEndWidth + paddingX, s.Y ) );

                Point[] pol = arrowPoints.ToArray();
                Point[] pol2 = arrowPoints2.ToArray();

                int foreGroundWidth = ( arrowEndWidth * 2 ) + paddingX;

                // Centers the pair of triangles within the square; when the tip is two rows, ty
                // moves down one more row.
                int tx = borderRect.X + ( ( squareSize - foreGroundWidth ) / 2 );
                int ty = borderRect.Y + ( ( squareWidth - arrowHeight ) / 2 );

                if ( insertExtraMiddlePoint )
                    ty++;

                Point offset = new Point( tx, ty );

                ScaledDrawingUtils.OffsetPoints( pol, ref offset );
                ScaledDrawingUtils.OffsetPoints( pol2, ref offset );

                using ( Pen pen = new Pen( lightOutlineColor ) )
                    g.DrawRectangle( pen, borderRect );

                using ( Pen pen = new Pen( darkPartialFillColor ) )
                using ( Brush brush = new SolidBrush( darkPartialFillColor ) )
                {
                    // Each triangle is outlined and filled in the same color, so its edge pixels
                    // are painted as well as its interior.
                    g.DrawPolygon( pen, pol );
                    g.DrawPolygon( pen, pol2 );
                    g.FillPolygon( brush, pol );
                    g.FillPolygon( brush, pol2 );
                }
            }

            return bmp;
        }
        /// <summary>
        /// Builds a new bitmap, 16 by 16 scaled for the control's DPI, showing a black letter T
        /// drawn over a gray T that sits up and to the left. The drawing is then trimmed and
        /// centered again. The returned bitmap belongs to the caller.
        /// </summary>
        internal static Bitmap GetTrueTypeFontImage( Control control )
        {
            Color textColor = Color.FromArgb( 128, 128, 128 );
            Color darkColor = Color.Black;
            Color lightColor = Color.White;
            Size imageSize = new Size( 16, 16 );
            float fontSize = 8;
            string fontName = "Times New Roman";

            imageSize = DpiUtilities.ConvertToScaledDpi( control, imageSize );
            float scaledFontSize = DpiUtilities.ConvertToScaledDpi( control, fontSize );

            float borderW = 0.125F;
            // At 16 pixels the gray T starts at (2, 2) and the black T at (5, 5), both rounded
            // from fractions of the width.
            int borderOffset = (int)Math.Round( imageSize.Width * borderW );
            Point locDarkA = new Point( borderOffset, borderOffset );

            float fillW = 0.3125F;
            int fillOffset = (int)Math.Round( imageSize.Width * fillW );
            Point locLightA = new Point( fillOffset, fillOffset );

            Bitmap bitmap = new Bitmap( imageSize.Width, imageSize.Height );
            using ( Graphics g = Graphics.FromImage( bitmap ) )
            {
                // Clearing to transparent leaves only the two glyphs opaque.
                g.Clear( Color.Transparent );
                using ( Font f = new Font( fontName, scaledFontSize ) )
                using ( StringFormat stringFormat = (StringFormat)StringFormat.GenericTypographic.Clone() )
                {
                    stringFormat.Alignment = StringAlignment.Near;
                    stringFormat.LineAlignment = StringAlignment.Near;
                    stringFormat.FormatFlags = StringFormatFlags.FitBlackBox;

                    using ( Brush darkBrush = new SolidBrush( textColor ) )
                        g.DrawString( "T", f, darkBrush, locDarkA, stringFormat );

                    using ( Brush lightBrush = new SolidBrush( darkColor ) )
                        g.DrawString( "T", f, lightBrush, locLightA, stringFormat );
                }
            }

            // TrimImage is given a color with zero alpha; the bitmap is then cleared again and its
            // result is drawn back into it.
            Bitmap trimmedImage = ScaledDrawingUtils.TrimImage( bitmap, Color.FromArgb( 0, 0, 0, 0 ) );

            using ( Graphics g = Graphics.FromImage( bitmap ) )
            {
                g.Clear( Color.Transparent );

                // The offset is half the difference between the full and trimmed sizes, which
                // places the glyphs in the middle of the bitmap.
                Point locCenter = new Point( ( bitmap.Height - trimmedImage.Height ) / 2, ( bitmap.Width - trimmedImage.Width ) / 2 );
                g.DrawImage( trimmedImage, locCenter );
            }

            return bitmap;
        }

        /// <summary>
        /// Paints a tab list glyph: a filled bar across the top and, one gap below it, a
        /// downward-pointing triangle, both within a square of odd side. Returns false without
        /// painting if the element is not a ButtonUIElementBase or the side would be under 7.
        /// outlineColor falls back to the appearance fore color and then SystemColors.ControlText;
        /// fillColor falls back to outlineColor.
        /// </summary>
        internal static bool DrawTabListButton( ref UIElementDrawParams drawParams, bool themed, Color? outlineColor = null, Color? fillColor = null )
        {
            ButtonUIElementBase button = drawParams.Element as ButtonUIElementBase;
            if ( button == null )
                return false;

            UIElementButtonStyle buttonStyle = button.ButtonStyle;
            bool enabled = drawParams.Element.Enabled;
            if ( !outlineColor.HasValue )
            {
                outlineColor = drawParams.AppearanceData.GetForeColor( enabled );
                if ( outlineColor.Value.IsEmpty )
                    outlineColor = SystemColors.ControlText;
            }
            if ( !fillColor.HasValue )
            {
                fillColor = outlineColor;
            }

            Rectangle rect = button.DrawingRectInsideBorders;
            Control ctl = drawParams.Element.Control;

            const int MIN_PADDING = 5;
            int padding = DpiUtilities.ConvertToScaledDpi( ctl, MIN_PADDING * 2 );

            const int MIN_WIDTH = 7;

            // An odd side gives the triangle a single center column for its tip. Example: an inner
            // width of 20 with a scaled padding of 10 gives 10, which becomes 9.
            int width = rect.Width - padding;
            if ( width % 2 == 0 ) // Ensure the width is always odd
                width--;

            if ( width < MIN_WIDTH )
                return false;

            // Width and height must be equal, so use the width as the calculated size, 
            // and adjust the actual draw size as needed.
            int size = width;

            UIElementButtonState buttonState = button.ButtonState;

            Point locThemed = rect.Location; // Do not adjust draw location to account for button offset, because the offset was already taken into account by Infragistics.
            Size imageOffset = themed ? Size.Empty : DrawCache.GetButtonImageOffset( buttonState, buttonStyle, button.ButtonType );
            locThemed.Offset( imageOffset.Height, imageOffset.Width );

            if ( size < rect.Width )
                locThemed.X += ( rect.Width - size ) / 2;

            if ( size < rect.Height )
                locThemed.Y += ( rect.Height - size ) / 2;

            float borderH = 2 / 7f; // exactly 2 px on a 7 px square
            // For size 9 the bar is 3 rows (9 * 2 / 7 ≈ 2.57) and the gap is 1 row (9 / 7 ≈ 1.29).
            int tabTransectionRectHeight = (int)Math.Round( ( size * borderH ) );

            float gapH = 1 / 7f; // about 1px on a 7 px square
            int gap = (int)Math.Round( ( size * gapH ) );

            // With size 9 the bar covers columns 0 to 8 and rows 0 to 2; the triangle's base lies
            // on row Bottom + gap + 1 = 4 and its tip at (4, 8).
            Rectangle tabTransectionRect = new Rectangle( 0, 0, width - 1, tabTransectionRectHeight - 1 );

            int width1 = width - 1;
            int height1 = size - 1;

            int center = width / 2;

            int py = tabTransectionRect.Bottom + gap + 1;

            Point[] polygonPoints = new Point[]
            {
                new Point( 0, py ),
                new Point( width1, py ),
                new Point( center, height1 ),
            };

            tabTransectionRect.Offset( locThemed );
            ScaledDrawingUtils.OffsetPoints( polygonPoints, ref locThemed );

            Graphics g = drawParams.Graphics;
            // The pen from GetPen is not wrapped in a using block, unlike the brush from
            // CreateSolidBrush; shapes are outlined first and then filled.
            Pen pen = drawParams.GetPen( DrawCache.PenType.Solid, outlineColor.Value );
            g.DrawRectangle( pen, tabTransectionRect );
            g.DrawPolygon( pen, polygonPoints );

            using ( Brush brushTabButton = drawParams.CreateSolidBrush( fillColor.Value ) )
            {
                g.FillRectangle( brushTabButton, tabTransectionRect );
                g.FillPolygon( brushTabButton, polygonPoints );
            }

            return true;
        }

        /// <summary>
        /// Paints an X from two crossing bands shaped as parallelograms, one running from top-left
        /// to bottom-right and one from bottom-left to top-right, each a third of the width thick.
        /// Returns false without painting if the element is not a ButtonUIElementBase or the width
        /// after padding is under 9. fillColor serves for both outline and fill.
        /// </summary>
        internal static bool DrawTabCloseButton( ref UIElementDrawParams drawParams, bool themed, Color? fillColor = null )
        {
            ButtonUIElementBase button = drawParams.Element as ButtonUIElementBase;
            if ( button == null )
                return false;

            UIElementButtonStyle buttonStyle = button.ButtonStyle;
            bool enabled = drawParams.Element.Enabled;
            if ( !fillColor.HasValue )
            {
                fillColor = drawParams.AppearanceData.GetForeColor( enabled );
                if ( fillColor.Value.IsEmpty )
                    fillColor = SystemColors.ControlText;
            }

            Rectangle rect = button.DrawingRectInsideBorders;
            Control ctl = drawParams.Element.Control;

            const int MIN_PADDING = 3;
            int padding = DpiUtilities.ConvertToScaledDpi( ctl, MIN_PADDING * 2 );

            const int MIN_WIDTH = 9;

            int width = rect.Width - padding;
            // The minimum is checked before rounding down to a multiple of 3, which removes at
            // most 2, so widths 9 to 11 all become 9 and the width stays at least 9.
            if ( width < MIN_WIDTH )
                return false;
            while ( width % 3 != 0 ) // Ensure the width can be split into 3 equal sections
                width--;

            float widthSlashRatio = 1 + ( 2 / 7f );
            // The height is the width divided by 9/7, then made even. Example: an inner 20 by 20
            // with a scaled padding of 6 gives width 14, reduced to 12; the height is 12 / 1.2857
            // ≈ 9.33, rounded to 9 and then made 8.
            int slashWidth = (int)Math.Round( width / widthSlashRatio );
            while ( slashWidth % 2 != 0 ) // ensure the slash width is always even
                slashWidth--;

            int size = slashWidth;

            UIElementButtonState buttonState = button.ButtonState;

            Point locThemed = rect.Location; // Do not adjust draw location to account for button offset, because the offset was already taken into account by Infragistics.
            Size imageOffset = themed ? Size.Empty : DrawCache.GetButtonImageOffset( buttonState, buttonStyle, button.ButtonType );
            locThemed.Offset( imageOffset.Height, imageOffset.Width );

            // Centering uses the width horizontally and the height vertically; in the 20 by 20
            // example X moves by 4 and Y by 6.
            if ( width < rect.Width )
                locThemed.X += ( rect.Width - width ) / 2;

            if ( size < rect.Height )
                locThemed.Y = locThemed.Y + ( rect.Height - size ) / 2;

            int x1 = 0;
            int y1 = 0;
            int x2 = width - 1;
            // y2 is size rather than size - 1, so the bands reach down to row size.
            int y2 = size;

            float triangleWidthRatio = 1 / 3f;
            float triangleWidth = triangleWidthRatio * width;
            // With width 12 each band is 4 wide: the first has top corners at columns 0 and 3 and
            // bottom corners at 11 and 8, and the second mirrors it.
            int slashLineWidth = (int)Math.Round( triangleWidth );
            int x1End = x1 + ( slashLineWidth - 1 );
            int x2Start = x2 - ( slashLineWidth - 1 );
            Point[] xPartBackShapePoints = new Point[]
            {
                new Point( x1, y1 ),
                new Point( x1End, y1 ),
                new Point( x2, y2 ),
                new Point( x2Start, y2 ),
            };

            Point[] xPartForeShapePoints = new Point[]
            {
                new Point( x1, y2 ),
                new Point( x2Start, y1 ),
                new Point( x2, y1 ),
                new Point( x1End, y2 ),
            };

            ScaledDrawingUtils.OffsetPoints( xPartBackShapePoints, ref locThemed );
            ScaledDrawingUtils.OffsetPoints( xPartForeShapePoints, ref locThemed );

            Graphics g = drawParams.Graphics;
            Pen pen = drawParams.GetPen( DrawCache.PenType.Solid, fillColor.Value );
            g.DrawPolygon( pen, xPartBackShapePoints );
            g.DrawPolygon( pen, xPartForeShapePoints );

            using ( Brush brushTabButton = drawParams.CreateSolidBrush( fillColor.Value ) )
            {
                g.FillPolygon( brushTabButton, xPartBackShapePoints );
                g.FillPolygon( brushTabButton, xPartForeShapePoints );
            }

            return true;
        }

        /// <summary>
        /// Paints the arrow glyph of a SpinScrollButtonUIElement in a square of odd side, chosen by
        /// SpinButtonType and Direction. Loop draws an arrow with a bar just past its tip, Spin one
        /// centered arrow and Dual two arrows side by side. Numeric or any other type draws nothing
        /// but still returns true. Returns false without painting for any other element type or a
        /// side under 9; colors default as in DrawTabListButton.
        /// </summary>
        internal static bool DrawSpinButton( ref UIElementDrawParams drawParams, bool themed, int padding = 0, Color? outlineColor = null, Color? fillColor = null )
        {
            SpinScrollButtonUIElement button = drawParams.Element as SpinScrollButtonUIElement;
            if ( button == null )
                return false;

            UIElementButtonStyle buttonStyle = button.ButtonStyle;
            bool enabled = drawParams.Element.Enabled;
            if ( !outlineColor.HasValue )
            {
                outlineColor = drawParams.AppearanceData.GetForeColor( enabled );
                if ( outlineColor.Value.IsEmpty )
                    outlineColor = SystemColors.ControlText;
            }
            if ( !fillColor.HasValue )
            {
                fillColor = outlineColor;
            }

            Rectangle rect = button.DrawingRectInsideBorders;

            // padding comes off the shorter side and one more pixel is removed. Example: a 20 by
            // 18 inner rectangle with padding 0 gives 17, already odd, centered by moving X by 1
            // and Y by 0.
            int realSize = Math.Min( rect.Width, rect.Height ) - padding;
            realSize--;

            const int MIN_SIZE = 9;

            if ( realSize < MIN_SIZE )
                 return false;

            if ( realSize % 2 == 0 ) // Ensure the size is always odd
                realSize--;

            // Width and height must be equal, so use one as the calculated size, 
            // and adjust the actual draw size as needed.
            Size size = new Size( realSize, realSize );

            int width = size.Width;
            int height = size.Height;

            UIElementButtonState buttonState = button.ButtonState;

            Point locThemed = rect.Location; // Do not adjust draw location to account for button offset, because the offset was already taken into account by Infragistics.
            Size imageOffset = themed ? Size.Empty : DrawCache.GetButtonImageOffset( buttonState, buttonStyle, button.ButtonType );
            locThemed.Offset( imageOffset.Height, imageOffset.Width );

            if ( size.Width < rect.Width )
                locThemed.X += ( rect.Width - width ) / 2;

            if ( size.Height < rect.Height )
                locThemed.Y += ( rect.Height - height ) / 2;

            const float lineSizeWRatio = 1 / 11f;
            const float lineSizeHRatio = 1 / 11f;

            float lineSizeWF = lineSizeWRatio * width;
            float lineSizeHF = lineSizeHRatio * height;

            int lineSizeW = (int)Math.Round( lineSizeWF );
            int lineSizeH = (int)Math.Round( lineSizeHF );

            lineSizeW = Math.Max( lineSizeW, 1 );
            lineSizeH = Math.Max( lineSizeH, 1 );

            int x2 = width - 1;
            int y2 = height - 1;

            Graphics g = drawParams.Graphics;

            SpinButtonTypes spinButtonType = button.SpinButtonType;
            ScrollButton direction = button.Direction;

            // In right-to-left layout, left and right are swapped so horizontal arrows mirror; up
            // and down are kept.
            if ( drawParams.RightToLeft )
            {
                switch ( direction )
                {
                    case ScrollButton.Left:
                        direction = ScrollButton.Right;
                        break;
                    case ScrollButton.Right:
                        direction = ScrollButton.Left;
                        break;
                    default:
                        break;
                }
            }

            Pen pen = drawParams.GetPen( DrawCache.PenType.Solid, outlineColor.Value );
            using ( Brush brushTabButton = drawParams.CreateSolidBrush( fillColor.Value ) )
            {
                switch ( spinButtonType )
                {
                    case SpinButtonTypes.Loop:
                        {
                            // Polygons are built for one orientation: ScrollButton.Left leaves
                            // them unchanged, Right flips them, and Up and Down rotate them within
                            // the square.
                            Point[] pol1 = GetSpinButtonArrowPoints( height, width, SpinButtonArrowPosition.CenterRight, themed );

                            int py1_1 = pol1[0].Y;
                            // The bar is lineSizeW wide, fills the columns just left of the
                            // arrow's center point pol1[1], and spans from the first point's row
                            // to the third's; a 17 square gives lineSizeW 2.
                            int px1_2 = pol1[1].X - lineSizeW;
                            int py1_3 = pol1[2].Y;

                            Point p1 = new Point( px1_2, py1_1 );
                            Point p2 = new Point( px1_2, py1_3 );
                            Point p3 = new Point( px1_2 + ( lineSizeW - 1 ), py1_1 );
                            Point p4 = new Point( px1_2 + ( lineSizeW - 1 ), py1_3 );
                            Point[] pol2 = new Point[] { p1, p2, p4, p3 };

                            // Both polygons turn within the same square at the origin so they keep
                            // their relative positions; only afterwards are they moved to
                            // locThemed.
                            Rectangle rBox = new Rectangle( Point.Empty, size );

                            switch ( direction )
                            {
                                case ScrollButton.Up:
                                    ScaledDrawingUtils.RotatePoints90DegreesRight( rBox, ref pol1 );
                                    ScaledDrawingUtils.RotatePoints90DegreesRight( rBox, ref pol2 );
                                    break;
                                case ScrollButton.Down:
                                    ScaledDrawingUtils.RotatePoints90DegreesLeft( rBox, ref pol1 );
                                    ScaledDrawingUtils.RotatePoints90DegreesLeft( rBox, ref pol2 );
                                    break;
                                case ScrollButton.Left:
                                    break;
                                case ScrollButton.Right:
                                    ScaledDrawingUtils.FlipPointsHorizontally( rBox, ref pol1 );
                                    ScaledDrawingUtils.FlipPointsHorizontally( rBox, ref pol2 );
                                    break;
                            }

                            ScaledDrawingUtils.OffsetPoints( pol1, ref locThemed );
                            ScaledDrawingUtils.OffsetPoints( pol2, ref locThemed );

                            // Here each shape is filled first and then outlined with the pen.
                            g.FillPolygon( brushTabButton, pol1 );
                            g.DrawPolygon( pen, pol1 );

                            g.FillPolygon( brushTabButton, pol2 );
                            g.DrawPolygon( pen, pol2 );

                            break;
                        }
                    case SpinButtonTypes.Spin:
                        {
                            Point[] pol1 = GetSpinButtonArrowPoints( height, width, SpinButtonArrowPosition.CenterLeft, themed );

                            Rectangle rBoxA = new Rectangle( Point.Empty, size );

                            switch ( direction )
                            {
                                case ScrollButton.Up:
                                    ScaledDrawingUtils.RotatePoints90DegreesRight( rBoxA, ref pol1 );
                                    break;
                                case ScrollButton.Down:
                                    ScaledDrawingUtils.RotatePoints90DegreesLeft( rBoxA, ref pol1 );
                                    break;
                                case ScrollButton.Left:
                                    break;
                                case ScrollButton.Right:
                                    ScaledDrawingUtils.FlipPointsHorizontally( rBoxA, ref pol1 );
                                    break;
                            }

                            ScaledDrawingUtils.OffsetPoints( pol1, ref locThemed );

                            g.FillPolygon( brushTabButton, pol1 );
                            g.DrawPolygon( pen, pol1 );
                            break;
                        }
                    case SpinButtonTypes.Numeric:
                    default:
                        break;
                    case SpinButtonTypes.Dual:
                        {
                            Point[] pol1 = GetSpinButtonArrowPoints( height, width, SpinButtonArrowPosition.Left, themed );

                            if ( spinButtonType == SpinButtonTypes.Dual )
                            {
                                Rectangle rBoxA = new Rectangle( Point.Empty, size );

                                switch ( direction )
                                {
                                    case ScrollButton.Up:
                                        ScaledDrawingUtils.RotatePoints90DegreesRight( rBoxA, ref pol1 );
                                        break;
                                    case ScrollButton.Down:
                                        ScaledDrawingUtils.RotatePoints90DegreesLeft( rBoxA, ref pol1 );
                                        break;
                                    case ScrollButton.Left:
                                        break;
                                    case ScrollButton.Right:
                                        ScaledDrawingUtils.FlipPointsHorizontally( rBoxA, ref pol1 );
                                        break;
                                }

                                ScaledDrawingUtils.OffsetPoints( pol1, ref locThemed );

                                g.FillPolygon( brushTabButton, pol1 );
                                g.DrawPolygon( pen, pol1 );
                            }

                            // The second arrow is built fresh at the Right position, so the
                            // transform and offset above are not applied to it twice.
                            pol1 = GetSpinButtonArrowPoints( height, width, SpinButtonArrowPosition.Right, themed );

                            {
                                Rectangle rBoxA = new Rectangle( Point.Empty, size );

                                switch ( direction )
                                {
                                    case ScrollButton.Up:
                                        ScaledDrawingUtils.RotatePoints90DegreesRight( rBoxA, ref pol1 );
                                        break;
                                    case ScrollButton.Down:
                                        ScaledDrawingUtils.RotatePoints90DegreesLeft( rBoxA, ref pol1 );
                                        break;
                                    case ScrollButton.Left:
                                        break;
                                    case ScrollButton.Right:
                                        ScaledDrawingUtils.FlipPointsHorizontally( rBoxA, ref pol1 );
                                        break;
                                }

                                ScaledDrawingUtils.OffsetPoints( pol1, ref locThemed );

                                g.FillPolygon( brushTabButton, pol1 );
                                g.DrawPolygon( pen, pol1 );
                            }

                            break;
                        }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the points of one arrow inside a width by height box at the origin: three points
        /// forming a triangle when unthemed, or six forming a chevron when themed. The line size is
        /// an eleventh of the side, at least 1, and is kept as a margin above and below the arrow
        /// area.
        /// </summary>
        private static Point[] GetSpinButtonArrowPoints( int height, int width, SpinButtonArrowPosition spinButtonArrowPosition, bool themed )
        {
            const float lineSizeWRatio = 1 / 11f;
            const float lineSizeHRatio = 1 / 11f;

            float lineSizeWF = lineSizeWRatio * width;
            float lineSizeHF = lineSizeHRatio * height;

            int lineSizeW = (int)Math.Round( lineSizeWF );
            int lineSizeH = (int)Math.Round( lineSizeHF );

            lineSizeW = Math.Max( lineSizeW, 1 );
            lineSizeH = Math.Max( lineSizeH, 1 );

            // Themed arrows take two thirds of the arrow area for txtHeight, unthemed ones five
            // ninths. Example: a 17 square gives lineSizeH 2 (17 / 11 ≈ 1.55), an arrow area of
            // 13, and txtHeight 9 themed or 7 unthemed.
            float arrowHeightRatio = 2 / 3f;
            if ( !themed )
            {
                arrowHeightRatio = 5 / 9f;
            }

            int arrowAreaHeight = height - ( lineSizeH * 2 );
            int txtHeight = (int)Math.Round( arrowAreaHeight * arrowHeightRatio, 0 );

            int px;
            // txtHeight sets the horizontal placement: for width 17 and txtHeight 9, Left puts px
            // at 0, CenterLeft at 4, CenterRight at 5 and Right at 7.
            switch ( spinButtonArrowPosition )
            {
                case SpinButtonArrowPosition.Left:
                    px = 0;
                    break;
                case SpinButtonArrowPosition.CenterLeft:
                    px = ( width - txtHeight ) / 2;
                    break;
                case SpinButtonArrowPosition.CenterRight:
                    px = ( width - txtHeight ) / 2;
                    px += 1;
                    break;
                case SpinButtonArrowPosition.Right:
                    px = width - txtHeight - 1;
                    break;
                default:
                    px = ( width - txtHeight ) / 2;
                    break;
            }

            // The arrow spans rows py1 to py2 - 1, which is 2 to 14 for a 17 square, and its
            // center point lies on row height / 2 = 8.
            int py1 = lineSizeH;
            int py2 = py1 + arrowAreaHeight;
            int cy = height / 2;

            Point ptCenter = new Point( px, cy );

            // x1 is read off the line through the center point and the point one column right and
            // one row up, at row py1; p1 and p3 share that column.
            float xf = ScaledDrawingUtils.CalculateLineXFromY( ptCenter, new Point( ptCenter.X + 1, ptCenter.Y - 1 ), py1 );
            int x1 = (int)xf;

            Point p1 = new Point( x1, py1 );
            Point p2 = ptCenter;
            int x2 = x1;
            Point p3 = new Point( x2, py2 - 1 );

            if ( !themed )
            {
                return new Point[]
                {
                    p1,
                    p2,
                    p3
                };
            }

            // The themed chevron adds an inner edge: p4 and p5 sit one line size in from p1 and
            // p3, and p6 lies two line sizes right of the center point. The order p1, p2, p3, p5,
            // p6, p4 walks the outer edge and then back along the inner one.
            int xgs = lineSizeW;
            int ygs = lineSizeH;

            Point p6 = new Point( ptCenter.X + ( xgs * 2 ), ptCenter.Y );
            Point p4 = new Point( p1.X + xgs, p1.Y + ygs );
            Point p5 = new Point( p3.X + xgs, p3.Y - ygs );

            return new Point[]
            {
                p1,
                p2,
                p3,
                p5,
                p6,
                p4
            };
        }

        /// <summary>
        /// Horizontal placement of an arrow in GetSpinButtonArrowPoints; Left and Right serve the
        /// Dual layout, CenterLeft serves Spin and CenterRight serves Loop.
        /// </summary>
        private enum SpinButtonArrowPosition
        {
            Left,
            CenterLeft,
            CenterRight,
            Right,
        }
    }
}
