using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Enumeration additional options with which to draw text using GDI.
	/// </summary>
	[Flags]
	public enum GdiDrawStringFlags 
	{
		/// <summary>
		/// No flags/optionsare specified.
		/// </summary>
		None = 0,

		/// <summary>
		/// Use GDI+ to render text
		/// </summary>
		GDIPlus = 1,

		/// <summary>
		/// Use GDI to render text
		/// </summary>
		GDI = 2,		

		/// <summary>
		/// The output is for printed media.
		/// </summary>
		IsPrinting = 8,

		/// <summary>
		/// This flag indicates that no padding should be applied around edges of supplied drawing area.
		/// Used when specifying the <see cref="TextRenderingMode.GDI"/> flag since those operations do NOT 
		/// inherently include any padding around the edges of the drawing surface.
		/// </summary>
		NoPadding = 16,

		/// <summary>
		/// Use XP Themes to render the text
		/// </summary>
		Themed = 32,

		/// <summary>
		/// Specifies whether the themed text rendering should use the DTT_GLOWSIZE to draw the text with a glow
		/// </summary>
		ThemedWithGlow = 64,

		ForceGDIPlusUsage = 128,

		ForceGDIUsage = 256,

		DirectionVertical = 512,

		RTL = 1024,
	}

	/// <summary>
	/// DrawUtility Class
	/// </summary>
	public partial class DrawUtility
	{
		
		#region Private Methods

		/// <summary>
		/// This function draws string with available options.
		/// </summary>
		/// <param name="gr">The Graphics object in which to draw the bitmap</param>
		/// <param name="text">String that needs to be drawn on the screen.</param>
		/// <param name="font">The font of the text being drawn.</param>
		/// <param name="brush">The solid brush whose color is used for the text.</param>
		/// <param name="bounds">The bounding rectangle of the text being drawn.</param>
		/// <param name="stringFormat">The StringFormat object used for the alignment of the text.</param>
		/// <param name="drawStringFlags">Additional flags on how the render should be performed</param>
		private static void DrawStringHelper(
			Graphics gr, 
			string text, 
			Font font, 
			SolidBrush brush, 
			Rectangle bounds, 
			StringFormat stringFormat, 
			GdiDrawStringFlags drawStringFlags
							)
		{
			// Check whether the text needs to be rendered using the themed text rendering. If so, draw it
			// with the visual style of the active window caption.
			//
			if (UseThemedTextRendering(drawStringFlags))
			{
				System.Windows.Forms.VisualStyles.VisualStyleRenderer vsr = new System.Windows.Forms.VisualStyles.VisualStyleRenderer(System.Windows.Forms.VisualStyles.VisualStyleElement.Window.Caption.Active);

				// A zero handle means no theme data could be opened for the caption element. In
				// that case the themed branch is skipped and the text is drawn by one of the other
				// paths.
				if (vsr.Handle != IntPtr.Zero)
				{
					// The transform is captured before GetHdc, because the native call draws in
					// device coordinates and ignores the Graphics transform. The bounds are mapped
					// through it further down.
					GraphicsTransform gt = GraphicsTransform.CacheGraphicsTransform(gr);
					IntPtr hdc = gr.GetHdc();

					try
					{
						XPThemes.NativeWindowMethods.TextFlags halign, valign;

						switch (stringFormat.Alignment)
						{
							case StringAlignment.Near:		 halign = XPThemes.NativeWindowMethods.TextFlags.DT_LEFT;	 break;
							case StringAlignment.Center:
							default:                         halign = XPThemes.NativeWindowMethods.TextFlags.DT_CENTER;	 break;
							case StringAlignment.Far:		 halign = XPThemes.NativeWindowMethods.TextFlags.DT_RIGHT;	 break;
						}

						switch (stringFormat.LineAlignment)
						{
							case StringAlignment.Near:		 valign = XPThemes.NativeWindowMethods.TextFlags.DT_LEFT;	 break;
							case StringAlignment.Center:
							default:                         valign = XPThemes.NativeWindowMethods.TextFlags.DT_VCENTER;	 break;
							case StringAlignment.Far:		 valign = XPThemes.NativeWindowMethods.TextFlags.DT_BOTTOM;	 break; 
						}

						XPThemes.NativeWindowMethods.TextFlags trim = GetThemedTextTrimmingFlag(stringFormat);

						// Specify the flags that need to passed into the DrawThemedText API call.
						uint dwTextFlags = (uint)( XPThemes.NativeWindowMethods.TextFlags.DT_SINGLELINE 
							| trim
							| XPThemes.NativeWindowMethods.TextFlags.DT_NOCLIP
							| halign									// The text is aligned horizontally
							| valign									// and vertically in the clipping rectangle
							| XPThemes.NativeWindowMethods.TextFlags.DT_NOPREFIX	// The text does not contain the prefix characters
						);

						// Construct the dwFlags and the DTTOPTS structure to be passed into the DrawThemedTextEx API call.
						NativeWindowMethods.DTT_FLAGS dwFlags = NativeWindowMethods.DTT_FLAGS.DTT_TEXTCOLOR |		// specify that we want ot have a different text color
							NativeWindowMethods.DTT_FLAGS.DTT_GLOWSIZE | NativeWindowMethods.DTT_FLAGS.DTT_COMPOSITED; // specify that we want to have a glow

						NativeWindowMethods.DTTOPTS pOptions = new NativeWindowMethods.DTTOPTS(
							Marshal.SizeOf(typeof(NativeWindowMethods.DTTOPTS)),
							(int)dwFlags,
							(UInt32)System.Drawing.ColorTranslator.ToWin32(brush.Color),	// The text color
							0,
							0, 0,
							NativeWindowMethods.POINT.FromPoint(Point.Empty), 0, 0, 0, 0,
							true,
							(drawStringFlags & GdiDrawStringFlags.ThemedWithGlow) == 0 ? 0 : 7, // The text glow size
							0,																// We don't have a text callback structure
							IntPtr.Zero);

						Rectangle boundsTransformed = bounds;
						gt.TransformRectangle(ref boundsTransformed);

						NativeWindowMethods.RECT bounds2 = NativeWindowMethods.RECT.FromRectangle(boundsTransformed);

						int r = NativeWindowMethods.DrawThemeTextExApi(vsr.Handle, 
																	   hdc,
																	   1,  // int iPartId, // We pass the 1 value (Caption part) to match the possible value specific to the theme being used
																	   0,  // int iStateId, // We pass the 0 value (WindowActive state) to match the possible value specific to the theme being used
																	   text, 
																	   -1,
																	   dwTextFlags, 
																	   ref bounds2,
																	   ref pOptions);

						// DrawThemeTextEx returns zero (S_OK) when it succeeds, and then nothing
						// more is drawn. Any other result falls through to the GDI+ or GDI path
						// below, so the text is still drawn once.
						if (r == 0)
							return;
					}
					finally
					{
						// The HDC is released and the cached transform disposed even if the native
						// call throws. A Graphics whose HDC is still held cannot be drawn on
						// again.
						Utilities.ReleaseGraphicsHdc(gr, hdc);
						gt.Dispose();
					}
				}
			}

			// Depending on whether we have an infinite bounding Rectangle, call Graphics.DrawString using 
			// different overloads.
			//
			if( UseGDIPlusHelper(drawStringFlags, stringFormat) ) 
			{
				// The rectangle overload is used unless both sides are int.MaxValue. The public
				// point-based overloads set both sides to int.MaxValue, so they reach the point
				// overload and GDI+ lays the text out from the location alone.
				if (bounds.Width < int.MaxValue || bounds.Height < int.MaxValue)
				{
					gr.DrawString(text, font, brush, bounds, stringFormat);

					return;
				}

				gr.DrawString(text, font, brush, bounds.Location, stringFormat);

				return;
			}

			// Otherwise draw the text with GDI.
			//
			TextFormatFlags textFormatFlags = DrawUtility.TextFormatFlagsFromStringFormat(stringFormat, drawStringFlags);

			// The GDI path accepts a null StringFormat. TextFormatFlagsFromStringFormat then
			// supplies NoPrefix and WordBreak, and no tab stops are read.
			if (stringFormat != null)
			{
                float tabStopOffset;
				float[] tabStops = stringFormat.GetTabStops(out tabStopOffset);

				// Tab stops switch to DrawStringWithTabStops only when there is at least one of
				// them. A format with no tab stops goes to TextRenderer.DrawText.
				if (tabStops != null && tabStops.Length > 0)
				{
					// In StringFormat, tab stops start from leftmost bound, but in DrawStringWithTabStops()
					// they start from leftmost margin, so we need to increase the first tab stop.
					//
					tabStops[0] += tabStopOffset;
					DrawUtility.DrawStringWithTabStops(gr, text, font, bounds, brush.Color, textFormatFlags, tabStops);

					return;
				}
			}

			// As on the GDI+ path, text of the point overloads (both sides int.MaxValue) is laid out from its location alone: a
			// layout rectangle that large draws nothing under Mono's libgdiplus.
			if (bounds.Width == int.MaxValue && bounds.Height == int.MaxValue)
				TextRenderer.DrawText(gr, text, font, bounds.Location, brush.Color, textFormatFlags);
			else
				TextRenderer.DrawText(gr, text, font, bounds, brush.Color, textFormatFlags);
		}

		#endregion Private Methods		

		#region DrawString

		/// <summary>
		/// Draws the specific string at given position with given font and solid brush. Uses overload of Graphics.DrawString that 
		/// doesn't take in string format.
		/// </summary>
		/// <param name="gr">The graphics object</param>
		/// <param name="text">The string that needs to be drawn</param>
		/// <param name="font">The font to be used while drawing the string</param>
		/// <param name="brush">The solid brush that is used to draw the string</param>
		/// <param name="x">The x co-ordinate from where the string should begin</param>
		/// <param name="y">The y co-ordinate from where the string should begin</param>
		/// <param name="drawStringFlags">Additional flags on how the render should be performed</param>
		public static void DrawString( Graphics gr, string text, Font font, SolidBrush brush, 
														float x, float y, GdiDrawStringFlags drawStringFlags )
		{
            // Point.Ceiling rounds a fractional start up. For example, (10.2, 5.7) becomes (11,
            // 6), so text never starts left of or above the requested point.
            Point p = Point.Ceiling(new PointF(x, y)); 
			Rectangle stringRect = new Rectangle(p, new Size(int.MaxValue, int.MaxValue));
			DrawUtility.DrawStringHelper(gr, text, font, brush, stringRect, new StringFormat(), drawStringFlags);
		}

		/// <summary>
		/// Draws the specific string at given position with given font and solid brush. Uses overload of Graphics.DrawString that 
		/// doesn't take in string format.
		/// </summary>
		/// <param name="gr">The graphics object</param>
		/// <param name="text">The string that needs to be drawn</param>
		/// <param name="font">The font to be used while drawing the string</param>
		/// <param name="x">The x co-ordinate from where the string should begin</param>
		/// <param name="y">The y co-ordinate from where the string should begin</param>
		/// <param name="color">The color of the string</param>
		/// <param name="drawStringFlags">Additional flags on how the render should be performed</param>
		public static void DrawString( Graphics gr, string text, Font font, float x, float y,
																		Color color, GdiDrawStringFlags drawStringFlags )
		{
            Point p = Point.Ceiling(new PointF(x, y));
			
			// We need to use infinate boundaries to ensure that the text will fit evenif it overflows the boundary.
			// This will guarantee that the text will fit within the rect so that GDI will not clip the bounds.
			//
			Rectangle stringRect = new Rectangle(p, new Size(int.MaxValue, int.MaxValue));
			// This brush is created here and is always disposed in the finally block. Overloads
			// that take a SolidBrush leave disposing it to the caller.
			SolidBrush brush = new SolidBrush(color);
			
			try
			{
				DrawUtility.DrawStringHelper(gr, text, font, brush, stringRect, new StringFormat(), drawStringFlags);
			}
			finally
			{
				if (brush != null)
					brush.Dispose();
			}
		}

		/// <summary>
		/// Draws the specific string at given position with given font and solid brush. Uses overload of Graphics.DrawString that 
		/// doesn't take in string format.
		/// </summary>
		/// <param name="gr">The graphics object</param>
		/// <param name="text">The string that needs to be drawn</param>
		/// <param name="font">The font to be used while drawing the string</param>
		/// <param name="brush">The solid brush that is used to draw the string</param>
		/// <param name="point">The x,y co-ordinate from where the string should begin</param>
		/// <param name="drawStringFlags">Additional flags on how the render should be performed</param>
        public static void DrawString(Graphics gr, string text, Font font, SolidBrush brush, 
																	PointF point, GdiDrawStringFlags drawStringFlags)
		{
			// We need to use infinate boundaries to ensure that the text will fit evenif it overflows the boundary.
			// This will guarantee that the text will fit within the rect so that GDI will not clip the bounds.
			//
			Point ceilPoint = Point.Ceiling(point);
            Rectangle stringRect = new Rectangle(ceilPoint.X, ceilPoint.Y, int.MaxValue, int.MaxValue);
			DrawUtility.DrawStringHelper(gr, text, font, brush, stringRect, new StringFormat(), drawStringFlags);
		}

		/// <summary>
		/// Draws the specific string at given position with given font and solid brush. Uses overload of Graphics.DrawString that 
		/// doesn't take in string format.
		/// </summary>
		/// <param name="gr">The graphics object</param>
		/// <param name="text">The string that needs to be drawn</param>
		/// <param name="font">The font to be used while drawing the string</param>
		/// <param name="point">The x,y co-ordinate from where the string should begin</param>
		/// <param name="color">The color of the string</param>
		/// <param name="drawStringFlags">Additional flags on how the render should be performed</param>
        public static void DrawString(Graphics gr, string text, Font font, 
												Point point, Color color, GdiDrawStringFlags drawStringFlags)
		{
			Rectangle stringRect = new Rectangle(point, new Size(int.MaxValue, int.MaxValue));
			SolidBrush brush = 	new SolidBrush(color);

			try
			{
				DrawUtility.DrawStringHelper(gr, text, font, brush, stringRect, new StringFormat(), drawStringFlags);
			}
			finally
			{
				if (brush != null)
					brush.Dispose();
			}
		}

		/// <summary>
		/// Draws the specific string in a rectangle with given font and solid brush. Uses overload of Graphics.DrawString that 
		/// doesn't take in string format.
		/// </summary>
		/// <param name="gr">The graphics object</param>
		/// <param name="text">The string that needs to be drawn</param>
		/// <param name="font">The font to be used while drawing the string</param>
		/// <param name="brush">The solid brush that is used to draw the string</param>
		/// <param name="bounds">A bounding rectangle for the text</param>
		/// <param name="drawStringFlags">Additional flags on how the render should be performed</param>
		public static void DrawString( Graphics gr, string text, Font font, SolidBrush brush, 
																RectangleF bounds, GdiDrawStringFlags drawStringFlags )
		{
			DrawUtility.DrawStringHelper(gr, text, font, brush, Rectangle.Ceiling(bounds), new StringFormat(), drawStringFlags);
		}

		/// <summary>
		/// Draws the specific string in a rectangle with given font and solid brush. Uses overload of Graphics.DrawString that 
		/// doesn't take in string format.
		/// </summary>
		/// <param name="gr">The graphics object</param>
		/// <param name="text">The string that needs to be drawn</param>
		/// <param name="font">The font to be used while drawing the string</param>
		/// <param name="bounds">A bounding rectangle for the text</param>
		/// <param name="color">The color of the string</param>
		/// <param name="drawStringFlags">Additional flags on how the render should be performed</param>
        public static void DrawString(Graphics gr, string text, Font font, RectangleF bounds,
															Color color, GdiDrawStringFlags drawStringFlags)
		{
			SolidBrush brush = new SolidBrush(color);
			try
			{
				DrawUtility.DrawStringHelper(gr, text, font, brush, Rectangle.Ceiling(bounds), new StringFormat(), drawStringFlags);
			}
			finally
			{
				if (brush != null)
					brush.Dispose();
			}
		}

		/// <summary>
		/// Draws the specified string at a given coordinate, using the given solid brush and string format.
		/// Uses overload of Graphics.DrawString that also takes in string format.
		/// </summary>
		/// <param name="gr">The Graphics object in which to draw the bitmap</param>
		/// <param name="text">String that needs to be drawn</param>
		/// <param name="font">The font of the text being drawn</param>
		/// <param name="brush">The solid brush that is used to draw the string.</param>
		/// <param name="x">The x co-ordinate of where the string should be drawn</param>
		/// <param name="y">The y co-ordinate of where the string should be drawn</param>
		/// <param name="stringFormat">The string format object to use when drawing the string.</param>
		/// <param name="drawStringFlags">Additional flags on how the render should be performed</param>
		/// <seealso cref="Graphics.MeasureString(String, Font, PointF, StringFormat)"/>
		/// <seealso cref="Graphics.MeasureString(String, Font, SizeF, StringFormat)"/>
		/// <seealso cref="Graphics.MeasureString(String, Font)"/>
		public static void DrawString( Graphics gr, string text, Font font, SolidBrush brush, 
																	float x, float y,
														StringFormat stringFormat, GdiDrawStringFlags drawStringFlags )
		{
			// We need to use infinate boundaries to ensure that the text will fit evenif it overflows the boundary.
			// This will guarantee that the text will fit within the rect so that GDI will not clip the bounds.
			//
			Rectangle stringRect = new Rectangle(Point.Ceiling(new PointF(x, y)), new Size(int.MaxValue, int.MaxValue));
			// stringRect is already integral, so Rectangle.Ceiling leaves it unchanged.
			DrawUtility.DrawStringHelper(gr, text, font, brush, Rectangle.Ceiling(stringRect), stringFormat, drawStringFlags);
		}

		/// <summary>
		/// Draws the specified string at a given coordinate, using the given color and string format. 
		/// Uses overload of Graphics.DrawString that also takes in string format.
		/// </summary>
		/// <param name="gr">The Graphics object in which to draw the bitmap</param>
		/// <param name="text">String that needs to be drawn</param>
		/// <param name="font">The font of the text being drawn</param>
		/// <param name="x">The x co-ordinate of where the string should be drawn</param>
		/// <param name="y">The y co-ordinate of where the string should be drawn</param>
		/// <param name="color">The color of the string.</param>
		/// <param name="stringFormat">The string format object to use when drawing the string.</param>
		/// <param name="drawStringFlags">Additional flags on how the render should be performed</param>
		/// <seealso cref="Graphics.MeasureString(String, Font, PointF, StringFormat)"/>
		/// <seealso cref="Graphics.MeasureString(String, Font, SizeF, StringFormat)"/>
		/// <seealso cref="Graphics.MeasureString(String, Font)"/>
		public static void DrawString( Graphics gr, string text, Font font, float x, float y,
										Color color, StringFormat stringFormat, 
										GdiDrawStringFlags drawStringFlags )
		{
			// We need to use infinate boundaries to ensure that the text will fit evenif it overflows the boundary.
			// This will guarantee that the text will fit within the rect so that GDI will not clip the bounds.
			//
			Rectangle stringRect = new Rectangle(Point.Ceiling(new PointF(x, y)), new Size(int.MaxValue, int.MaxValue));
			SolidBrush brush = new SolidBrush(color);
			
			try
			{
				DrawUtility.DrawStringHelper(gr, text, font, brush, Rectangle.Ceiling(stringRect), stringFormat, drawStringFlags);
			}
			finally
			{
				if (brush != null)
					brush.Dispose();
			}
		}

		/// <summary>
		/// Draws the specific string at given point with given font and solid brush. Uses overload of Graphics.DrawString that also 
		/// takes in string format.
		/// </summary>
		/// <param name="gr">The Graphics object in which to draw the bitmap</param>
		/// <param name="text">String that needs to be drawn.</param>
		/// <param name="font">The font of the text being drawn.</param>
		/// <param name="brush">The solid brush that is used to draw the string.</param>
		/// <param name="point">The point from where the string should begin drawing.</param>
		/// <param name="stringFormat">The string format object.</param>
		/// <param name="drawStringFlags">Additional flags on how the render should be performed</param>
        public static void DrawString(Graphics gr, string text, Font font, SolidBrush brush, 
										PointF point, StringFormat stringFormat, GdiDrawStringFlags drawStringFlags)
		{
			// We need to use infinate boundaries to ensure that the text will fit evenif it overflows the boundary.
			// This will guarantee that the text will fit within the rect so that GDI will not clip the bounds.
			//
			Rectangle stringRect = new Rectangle(Point.Ceiling(point), new Size(int.MaxValue, int.MaxValue) );
			DrawUtility.DrawStringHelper(gr, text, font, brush, stringRect, stringFormat, drawStringFlags);
		}

		/// <summary>
		/// Draws the specific string at given point with given font and solid brush. Uses overload 
		/// of Graphics.DrawString that also takes in string format.
		/// </summary>
		/// <param name="gr">The Graphics object in which to draw the bitmap</param>
		/// <param name="text">String that needs to be drawn.</param>
		/// <param name="font">The font of the text being drawn.</param>
		/// <param name="point">The point from where the string should begin drawing.</param>
		/// <param name="color">The color of the string.</param>
		/// <param name="stringFormat">The string format object.</param>
		/// <param name="drawStringFlags">Additional flags on how the render should be performed</param>
        public static void DrawString(Graphics gr, string text, Font font, PointF point,
											Color color, StringFormat stringFormat, GdiDrawStringFlags drawStringFlags )
		{
			Rectangle stringRect = new Rectangle(Point.Ceiling(point), new Size(int.MaxValue, int.MaxValue));
			SolidBrush brush = 
				new SolidBrush(color );
			try
			{
			DrawUtility.DrawStringHelper(gr, text, font, brush, stringRect, stringFormat, drawStringFlags);
			}
			finally
			{
				if (brush != null)
					brush.Dispose();
			}
		
		}

		/// <summary>
		/// Draws the specific string in a rectangle with given font and solid brush. Uses overload of 
		/// Graphics.DrawString that also takes in string format.
		/// </summary>
		/// <param name="gr">The graphics object</param>
		/// <param name="text">The string that needs to be drawn</param>
		/// <param name="font">The font to be used while drawing the string</param>
		/// <param name="brush">The solid brush that is used to draw the string</param>
		/// <param name="bounds">A bounding rectangle for the text</param>
		/// <param name="stringFormat">The StringFormat object used for the alignment of the text.</param>
		/// <param name="drawStringFlags">Additional flags on how the render should be performed</param>
        public static void DrawString(Graphics gr, string text, Font font, SolidBrush brush, RectangleF bounds,
													StringFormat stringFormat, GdiDrawStringFlags drawStringFlags)
		{
			DrawUtility.DrawStringHelper(gr, text, font, brush, Rectangle.Ceiling(bounds), stringFormat, drawStringFlags);
			
		}

		/// <summary>
		/// Draws the specific string in a rectangle with given font and color. Uses overload of 
		/// Graphics.DrawString that also takes in string format.
		/// </summary>
		/// <param name="gr">The graphics object</param>
		/// <param name="text">The string that needs to be drawn</param>
		/// <param name="font">The font to be used while drawing the string</param>
		/// <param name="color">The color of the string</param>
		/// <param name="bounds">A bounding rectangle for the text</param>
		/// <param name="stringFormat">The StringFormat object used for the alignment of the text.</param>
		/// <param name="drawStringFlags">Additional flags on how the render should be performed</param>
        public static void DrawString(Graphics gr, string text, Font font, Color color, RectangleF bounds,
													StringFormat stringFormat, GdiDrawStringFlags drawStringFlags)
		{
			SolidBrush brush = new SolidBrush(color);
			try
			{
			DrawUtility.DrawStringHelper(gr, text, font, brush, Rectangle.Ceiling(bounds), stringFormat, drawStringFlags);
			}
			finally
			{
				if (brush != null)
					brush.Dispose();
			}
		}

		#region Internal/Private DrawString related methods

		/// <summary>
		/// Returns format flags based on settings of specified StringFormat object.
		/// </summary>
		/// <param name="stringFormat">The string format to convert.</param>
		/// <returns>The matching text format flags.</returns>
		internal static TextFormatFlags TextFormatFlagsFromStringFormat(StringFormat stringFormat)
		{
			return TextFormatFlagsFromStringFormat(stringFormat, GdiDrawStringFlags.None);
		}

		/// <summary>
		/// Returns format flags based on settings of specified StringFormat object.
		/// </summary>
		/// <param name="stringFormat">The string format to convert.</param>
		/// <param name="drawStringFlags">Additional flags on how the render should be performed</param>
		/// <returns>The matching text format flags.</returns>
		internal static TextFormatFlags TextFormatFlagsFromStringFormat(StringFormat stringFormat, GdiDrawStringFlags drawStringFlags)
		{
			TextFormatFlags flags = TextFormatFlags.Default;

			// The clip and translate transform are kept so that GDI output lines up with GDI+
			// output on the same Graphics. A scale or rotation is not carried over by these flags.
			flags |= TextFormatFlags.PreserveGraphicsClipping;
			flags |= TextFormatFlags.PreserveGraphicsTranslateTransform;

			if (stringFormat != null)
			{
				StringFormatFlags sfFlags = stringFormat.FormatFlags;
				bool isDirectionRightToLeft = (sfFlags & StringFormatFlags.DirectionRightToLeft) == StringFormatFlags.DirectionRightToLeft;

				switch( stringFormat.Alignment )
				{
					// Near and Far swap under DirectionRightToLeft, so Near still means the
					// reading start. RightToLeft is also added below.
					case StringAlignment.Near:   

						// Flip the left and right alignments for right-to-left text.
						flags |= isDirectionRightToLeft
							? TextFormatFlags.Right
							: TextFormatFlags.Left; 

						break;

					case StringAlignment.Center: 
						flags |= TextFormatFlags.HorizontalCenter; 
						break;

					case StringAlignment.Far:    

						// Flip the left and right alignments for right-to-left text.
						flags |= isDirectionRightToLeft
							? TextFormatFlags.Left
							: TextFormatFlags.Right; 

						break;
				}

				switch( stringFormat.LineAlignment )
				{
					case StringAlignment.Near:   flags |= TextFormatFlags.Top; break;
					case StringAlignment.Center: flags |= TextFormatFlags.VerticalCenter; break;
					case StringAlignment.Far:    flags |= TextFormatFlags.Bottom; break;
				}

				if (isDirectionRightToLeft)
					flags |= TextFormatFlags.RightToLeft;

				// LineLimit maps to TextBoxControl, so that only whole lines are shown, matching
				// GDI+.
				if( (sfFlags & StringFormatFlags.LineLimit) == StringFormatFlags.LineLimit )
					flags |= TextFormatFlags.TextBoxControl;

				if( (sfFlags & StringFormatFlags.NoClip) == StringFormatFlags.NoClip )
					flags |= TextFormatFlags.NoClipping;

				// GDI+ wraps by default unless NoWrap is set, so WordBreak is added whenever
				// NoWrap is absent.
				if( (sfFlags & StringFormatFlags.NoWrap) == 0 )
					flags |= TextFormatFlags.WordBreak;

				switch( stringFormat.Trimming )
				{
					case StringTrimming.EllipsisCharacter: 
						flags |= TextFormatFlags.EndEllipsis; break;
					case StringTrimming.EllipsisWord:
						flags |= TextFormatFlags.WordEllipsis; break;
					case StringTrimming.EllipsisPath:    
						flags |= TextFormatFlags.PathEllipsis; break;
				}

				// GDI treats & as a prefix by default, which matches HotkeyPrefix.Show, so only
				// None and Hide need a flag.
				switch( stringFormat.HotkeyPrefix )
				{
					case System.Drawing.Text.HotkeyPrefix.None:	  flags |= TextFormatFlags.NoPrefix;   break;
					case System.Drawing.Text.HotkeyPrefix.Hide:	  flags |= TextFormatFlags.HidePrefix; break;

					// "Show" is default.
					case System.Drawing.Text.HotkeyPrefix.Show:
					default:                                      break;
				}
			}
			else
			{
				// A null format is treated like a default StringFormat, which wraps, but & is
				// drawn literally.
				flags |= TextFormatFlags.NoPrefix | TextFormatFlags.WordBreak;
			}

			// NoPadding is the only GdiDrawStringFlags bit that affects the result here. Render
			// mode, printing and themed bits are ignored.
			if ((drawStringFlags & GdiDrawStringFlags.NoPadding) == GdiDrawStringFlags.NoPadding)
			{
				flags |= TextFormatFlags.NoPadding;
			}
			return flags;
		}

		/// <summary>
		/// A null owner or a non-Ultra control ends up in the UIElement overload with null, which
		/// returns None.
		/// </summary>
		internal static GdiDrawStringFlags GetGdiDrawStringFlags( IValueListOwner owner )
		{
			return DrawUtility.GetGdiDrawStringFlags( owner != null ? owner.Control : null );
		}
		internal static GdiDrawStringFlags GetGdiDrawStringFlags( Control ctrl )
		{
			IUltraControlElement ultraCtrl = ctrl as IUltraControlElement;

			return GetGdiDrawStringFlags( ultraCtrl != null ? ultraCtrl.MainUIElement : null );
		}

		/// <summary>
		/// Returns a <see cref="GdiDrawStringFlags"/> value set to use with a given <see cref="UltraControlBase"/>
		/// </summary>
		/// <param name="ultraControl">The control being drawn.</param>
		/// <returns>The flags to draw text with.</returns>
		public static GdiDrawStringFlags GetGdiDrawStringFlags( UltraControlBase ultraControl )
		{
			return GetGdiDrawStringFlags( (Control)ultraControl );
		}

		/// <summary>
		/// Returns a <see cref="GdiDrawStringFlags"/> value set to use with a <see cref="UltraComponentBase"/>
		/// </summary>
		/// <param name="ultraComponent">The component being drawn.</param>
		/// <returns>The flags to draw text with.</returns>
		public static GdiDrawStringFlags GetGdiDrawStringFlags( UltraComponentBase ultraComponent )
		{
			// Components have no printing state, so IsPrinting is never set from this overload.
			bool isPrint = false; // no such property/notion on a component (yet)...
			// Only control-manager components carry a TextRenderingMode; other components use
			// Default.
			TextRenderingMode textRenderingMode = ultraComponent is UltraComponentControlManagerBase ? ((UltraComponentControlManagerBase)ultraComponent).TextRenderingMode : TextRenderingMode.Default;

			return GetGdiDrawStringFlags( isPrint, textRenderingMode );
		}

		/// <summary>
		/// Returns a <see cref="GdiDrawStringFlags"/> value set to use with a given editor element
		/// </summary>
		/// <param name="editorElem">The editor element being drawn.</param>
		/// <returns>The flags to draw text with.</returns>
		public static GdiDrawStringFlags GetGdiDrawStringFlags( EmbeddableUIElementBase editorElem )
		{
			// A null element passes a null owner, which gives Default mode with no printing flags.
			EmbeddableEditorOwnerBase owner = editorElem != null ? editorElem.Owner : null;
			object ownerContext = editorElem != null ? editorElem.OwnerContext : null;

			return GetGdiDrawStringFlags( owner, ownerContext );
		}

		/// <summary>
		/// Returns a <see cref="GdiDrawStringFlags"/> value set to use with a given editor element owner and context
		/// </summary>
		/// <param name="owner">The editor owner.</param>
		/// <param name="ownerContext">The owner context.</param>
		/// <returns>The flags to draw text with.</returns>
		public static GdiDrawStringFlags GetGdiDrawStringFlags( EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			bool isPrint = false;
			TextRenderingMode textRenderingMode = TextRenderingMode.Default;

			if( owner != null )
			{
				isPrint = owner.IsPrinting(ownerContext);
				textRenderingMode = owner.GetTextRenderingMode(ownerContext);
			}

			return GetGdiDrawStringFlags( isPrint, textRenderingMode );
		}

		/// <summary>
		/// Returns a <see cref="GdiDrawStringFlags"/> value set to use with a given <see cref="UIElement"/>
		/// </summary>
		/// <param name="elem">The element being drawn.</param>
		/// <returns>The flags to draw text with.</returns>
		public static GdiDrawStringFlags GetGdiDrawStringFlags( UIElement elem )
		{
			// first try to see if the element in question is in fact an editor element...
			EmbeddableUIElementBase editorElem = elem != null ? (EmbeddableUIElementBase)elem.GetAncestor(typeof(EmbeddableUIElementBase)) : null;
			if( editorElem != null )
				return GetGdiDrawStringFlags( editorElem );
            
			// otherwise use mainElem...
            ControlUIElementBase mainElem = elem != null ? elem.ControlElement : null;

            if( mainElem == null )
                return GdiDrawStringFlags.None;

			return GetGdiDrawStringFlags( mainElem.IsPrint, mainElem.TextRenderingMode );
		}

		internal static GdiDrawStringFlags GetGdiDrawStringFlags( bool isPrint, TextRenderingMode textRenderingMode )
		{
			// initialize flags with values appropriate for supplied arguments...
			GdiDrawStringFlags flags = GdiDrawStringFlags.None;

			if( isPrint )
				flags |= GdiDrawStringFlags.IsPrinting;

			// Default maps to neither GDIPlus nor GDI, so the helpers decide from the remaining
			// flags.
			if( TextRenderingMode.GDIPlus == textRenderingMode )
				flags |= GdiDrawStringFlags.GDIPlus;

			else if( TextRenderingMode.GDI == textRenderingMode )
				flags |= GdiDrawStringFlags.GDI;
	
			return flags;			
		}

		#endregion

		#endregion	//DrawString

		#region DrawImage

		private static void DrawImage( Graphics g, 
										Image image,
										Rectangle destRect,
										ImageAttributes imgAttributes,
										ImageBackgroundStretchMargins margins )
		{
			// A null image draws nothing.
			if( image == null )
				return;

			int leftMargin = margins.Left;
			int topMargin = margins.Top;
			// The right and bottom margins are widened by one pixel, so a Right margin of 4 keeps
			// 5 columns. Zero stays zero, so an unset margin never takes a pixel.
			int rightMargin = margins.Right != 0 ? margins.Right + 1 : 0;
			int bottomMargin = margins.Bottom != 0 ? margins.Bottom + 1 : 0;

			// if our sum margins > our image.dim then there weren't enough pixels to bound the editable area
			// since we don't support 4 region stretch, we proportionally reduce the size of the 4 fixed margins
			Size imgSize = image.Size;

			// Example: Left 3, Right 4 (5 after widening) on a 6-pixel-wide image gives a total of
			// 8, which is at least 6. pct = 3/8 = 0.375, so left = (int)2.25 = 2 and right = 6 - 2
			// - 1 = 3. That leaves one middle column to stretch.
			int totalXMargins = leftMargin + rightMargin;
			if( totalXMargins >= imgSize.Width )
			{
				double pct = (double)leftMargin / totalXMargins;
				leftMargin = (int)( imgSize.Width * pct );
				rightMargin = imgSize.Width - leftMargin - 1;
			}

			int totalYMargins = topMargin + bottomMargin;
			if( totalYMargins >= imgSize.Height )
			{
				double pct = (double)topMargin / totalYMargins;
				topMargin = (int)( imgSize.Height * pct );
				bottomMargin = imgSize.Height - topMargin - 1;
			}

			// similarly, if destRect is < the total margins, proportionally reduce the size
			// of the margins to fit the providied destRect
			if( leftMargin + rightMargin > destRect.Width )
			{
				leftMargin = destRect.Width / 2;
				rightMargin = destRect.Width - leftMargin;
			}
			
			if( topMargin + bottomMargin > destRect.Height )
			{
				topMargin = destRect.Height / 2;
				bottomMargin = destRect.Height - topMargin;
			}

			// the sizes of the middle portions of the image and of the destination
			int imageMiddleXWidth = imgSize.Width - ( leftMargin + rightMargin );
			int imageMiddleYHeight = imgSize.Height - ( topMargin + bottomMargin );

			int destMiddleXWidth = destRect.Width - ( leftMargin + rightMargin );
			int destMiddleYHeight = destRect.Height - ( topMargin + bottomMargin );

			Rectangle portionToRender = Rectangle.Empty;
			Rectangle destRenderRect = Rectangle.Empty;

			// The pieces are visited in order: the top row left to right, then the middle row,
			// then the bottom row. Cases 1, 2, 4, 5, 7 and 8 take their X from the previous
			// piece's Right, and cases 6 to 8 take their Y from the piece before them. Reordering
			// the cases or skipping one would misplace the pieces that follow.
			for( int i = 0; i < 9; i++ )
			{
				switch( i )
				{
					case 0:
						portionToRender =
							new Rectangle(		0,
												0,
												leftMargin,
												topMargin );

						destRenderRect =
							new Rectangle( destRect.X,
											destRect.Y,
											leftMargin,
											topMargin );
						break;
					
					case 1:
						portionToRender =
							new Rectangle(		leftMargin,
												0,
												imageMiddleXWidth,
												topMargin );

						destRenderRect =
							new Rectangle( destRenderRect.Right,
											destRect.Y,
											destMiddleXWidth,
											topMargin );
						break;

					case 2:
						portionToRender =
							new Rectangle(		portionToRender.Right,
												0,
												rightMargin,
												topMargin );

						destRenderRect =
							new Rectangle( destRenderRect.Right,
											destRect.Y,
											rightMargin,
											topMargin );
						break; 
					
					case 3:
						portionToRender =
							new Rectangle(		0,
												topMargin,
												leftMargin,
												imageMiddleYHeight );

						destRenderRect =
							new Rectangle( destRect.X,
											destRect.Y + topMargin,
											leftMargin,
											destMiddleYHeight );
						break; 
					
					case 4:
						portionToRender =
							new Rectangle(		leftMargin,
												topMargin,
												imageMiddleXWidth,
												imageMiddleYHeight );

						destRenderRect =
							new Rectangle( destRenderRect.Right,
											destRect.Y + topMargin,
											destMiddleXWidth,
											destMiddleYHeight );
						break;
					
					case 5:
						portionToRender =
							new Rectangle(		portionToRender.Right,
												topMargin,
												rightMargin,
												imageMiddleYHeight );

						destRenderRect =
							new Rectangle( destRenderRect.Right,
											destRect.Y + topMargin,
											rightMargin,
											destMiddleYHeight );
						break;

					// portionToRender and destRenderRect still hold piece 5 here, so their Bottom
					// is the top edge of the bottom row in both the image and the destination.
					case 6:
						portionToRender =
							new Rectangle(		0,
												portionToRender.Bottom,
												leftMargin,
												bottomMargin );

						destRenderRect =
							new Rectangle( destRect.X,
											destRenderRect.Bottom,
											leftMargin,
											bottomMargin );
						break; 
					
					case 7:
						portionToRender =
							new Rectangle(		leftMargin,
												portionToRender.Top,
												imageMiddleXWidth,
												bottomMargin );

						destRenderRect =
							new Rectangle( destRenderRect.Right,
											destRenderRect.Top,
											destMiddleXWidth,
											bottomMargin );
						break; 
					
					case 8:
						portionToRender =
							new Rectangle(		portionToRender.Right,
												portionToRender.Top,
												rightMargin,
												bottomMargin );

						destRenderRect =
							new Rectangle( destRenderRect.Right,
											destRenderRect.Top,
											rightMargin,
											bottomMargin );
						break;
				}

				// Any of the nine pieces can have zero or negative size once the margins are
				// clamped, for example a middle width of 6 - (2 + 3) = 1 or less, or a zero
				// margin. Those pieces are skipped rather than passed to DrawImage.
				if( portionToRender.Width <= 0 || portionToRender.Height <= 0 ||
					destRenderRect.Width <= 0 || destRenderRect.Height <= 0 )
				{
					continue;
				}
				
				g.DrawImage( image,
							destRenderRect,
							portionToRender.X,
							portionToRender.Y,
							portionToRender.Width,
							portionToRender.Height,
							GraphicsUnit.Pixel,
							imgAttributes );
			}
		}

		#endregion

		#region DrawRounded1Border

		/// <summary>
		/// Draws Rounded border on button-type ui elements.
		/// </summary>
		/// <param name="gr">The graphics object</param>
		/// <param name="sides">Border sides to draw</param>
		/// <param name="pen">The pen used to draw the border</param>
		/// <param name="rect">Button rectangle</param>
		/// <param name="invalidRect">Rectangle of clipping region or invalid region.</param>
		/// <param name="roundedCorners">Which corners need to be rounded.</param>
		/// <param name="insetCorners">Whether to inset the corners (used for adding shadows)</param>
		public static void DrawRounded1Border( Graphics gr, Border3DSide sides,
												Pen pen,
												Rectangle rect, Rectangle invalidRect,
                                                Corners roundedCorners,
                                                bool insetCorners)
		{
			Rectangle rectCorner = rect;

			// Shrink the rectangle by one pixel so that it lies inside the invalid rect.
			rectCorner.Width--;
			rectCorner.Height--;

			bool drawLeft   = invalidRect.Left <= rectCorner.Left &&
				( (sides & Border3DSide.Left) != 0 );

			bool drawTop    = invalidRect.Top <= rectCorner.Top &&
				( (sides & Border3DSide.Top) != 0 );

			// Right and bottom are drawn when the invalid area reaches to within one pixel of that
			// edge.
			bool drawRight  = invalidRect.Right >= rectCorner.Right - 1 &&
				( (sides & Border3DSide.Right) != 0 );

			bool drawBottom = invalidRect.Bottom >= rectCorner.Bottom - 1 &&
				( (sides & Border3DSide.Bottom) != 0 );

			// Each rounded corner cuts one pixel off both lines that meet there. That leaves a
			// diagonal gap instead of a square corner.
			int iTopLeft = ((roundedCorners & Corners.TopLeft)     != 0) ? 1 : 0;
			int iTopRight = ((roundedCorners & Corners.TopRight)   != 0) ? 1 : 0;
			int iBotLeft= ((roundedCorners & Corners.BottomLeft)  != 0) ? 1 : 0;
			int iBotRight= ((roundedCorners & Corners.BottomRight) != 0) ? 1 : 0;
			// With insetCorners, the vertical lines stop one more pixel short at rounded corners.
			// The inset block below fills that gap with a short horizontal step.
			int extraOffset = insetCorners ? 1 : 0;
		
			// draw left bottom->top.
			if ( drawLeft )
			{				
				gr.DrawLine( pen, rectCorner.Left,   rectCorner.Bottom - iBotLeft - extraOffset, rectCorner.Left,    rectCorner.Top + iTopLeft + extraOffset );				
			}
		
			// draw top left->right.
			if ( drawTop )
			{				
				gr.DrawLine( pen, rectCorner.Left + iTopLeft, rectCorner.Top, rectCorner.Right - iTopRight, rectCorner.Top );

			}

			// draw right top->bottom.
			if ( drawRight )
			{				
				gr.DrawLine( pen, rectCorner.Right , rectCorner.Top + iTopRight + extraOffset, rectCorner.Right, rectCorner.Bottom - iBotRight - extraOffset );
			}

			// draw bottom left->right.
			if ( drawBottom )
			{				
				gr.DrawLine( pen, rectCorner.Left + iBotLeft, rectCorner.Bottom, rectCorner.Right - iBotRight, rectCorner.Bottom );
			}

			// Inset corners (optional)
			if (insetCorners)
			{
				// A corner step is drawn when either adjoining side is being drawn, so a partly
				// invalidated border still gets its corner.
				if ((roundedCorners & Corners.TopLeft) != 0 && (drawLeft || drawTop))
				{
					gr.DrawLine(pen, rectCorner.Left, rectCorner.Top + 1, rectCorner.Left + 1, rectCorner.Top + 1);
				}
				if ((roundedCorners & Corners.TopRight) != 0 &&  (drawRight || drawTop))
				{
					gr.DrawLine(pen, rectCorner.Right, rectCorner.Top + 1, rectCorner.Right - 1, rectCorner.Top + 1);
				}
								if( (roundedCorners & Corners.BottomRight) != 0 && (drawRight || drawBottom ) )
				{
					gr.DrawLine( pen, rectCorner.Right, rectCorner.Bottom - 1, rectCorner.Right - 1, rectCorner.Bottom - 1 );
				}
				if ((roundedCorners & Corners.BottomLeft) != 0 && (drawLeft || drawBottom))
				{
					gr.DrawLine(pen, rectCorner.Left, rectCorner.Bottom - 1, rectCorner.Left + 1, rectCorner.Bottom - 1);
				}
			}
		}

		#endregion

		#region Draw small etched border (for EmbeddableUIElementBase)

		private static void DrawRoundedSmallEtchedBorder( Graphics gr,
														  Border3DSide sides,
														  Color upperColor,
														  Color lowerColor,
														  Rectangle rect, Rectangle invalidRect )
		{
			Rectangle shadowRect = rect;
			
			// make room for the dark emboss and shadow on the bottom and right, respectively
			shadowRect.Width -= 1;
			shadowRect.Height -= 1;
			
			// move the light emboss down and to the right
			shadowRect.Offset( 1, 1 );

			// The light emboss is semi-transparent white (alpha 121 of 255), so it lightens
			// whatever lies under it.
			using( Pen shadowPen = new Pen(Color.FromArgb(121, 255, 255, 255)) )
			{
				// draw the light emboss
				DrawUtility.DrawRounded1Border( gr, sides, shadowPen, shadowRect, invalidRect, Corners.All, true );
			}

			// The offset is restored so that the gradient outline is drawn at the original
			// position, one pixel up and to the left of the emboss. It is drawn second so that it
			// lies over the emboss where the two overlap.
			shadowRect.Offset( -1, -1 );

			// The gradient rect is inflated by one pixel so that the top and bottom lines get the
			// end colours and do not fall on the wrap point.
			using( LinearGradientBrush backgroundBrush = new LinearGradientBrush( Rectangle.Inflate( shadowRect, 1, 1 ), upperColor, lowerColor, LinearGradientMode.Vertical ) )
			using ( Pen backgroundPen = new Pen( backgroundBrush ) )
			{
				// draw the background outline with a gradient
				DrawUtility.DrawRounded1Border( gr, sides, backgroundPen, shadowRect, invalidRect, Corners.All, true );
			}
		}

		
		#endregion
	}

	
}
