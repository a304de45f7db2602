using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// A utility class that provides a set of helper functions for rendering.
	/// </summary>
	public partial class DrawUtility
	{
		#region Methods

		#region Public Methods

		#region ReduceLayoutHeightForWidth
		/// <summary>
		/// Derives the height available to text rotated by an angle from the width it must fit in.
		/// Example: original width 100, size.Width 40, |cos| 0.6 and |sin| 0.8 give (100 - 24) /
		/// 0.8 = 95.
		/// </summary>
		private static void ReduceLayoutHeightForWidth(SizeF originalLayoutArea, ref SizeF layoutArea, SizeF size, double absSinValue, double absCosValue)
		{
			// The horizontal extent taken up by the text's own width once rotated.
			double divisor = (double)size.Width * absCosValue;
			double originalLayoutWidth = (double)originalLayoutArea.Width - divisor;

			// Calculate the new layoutArea.Height.
			//
			double layoutArea_Height = originalLayoutWidth / absSinValue;

			// Do NOT enlarge the layout area based on the above calculation.
			//
			if (layoutArea.Height > 0f && Math.Floor(layoutArea_Height) >= Math.Floor((double)layoutArea.Height))
				layoutArea_Height = layoutArea.Height - 1f;

			layoutArea.Height = (float)layoutArea_Height;
		}
		#endregion // ReduceLayoutHeightForWidth

		/// <summary>
        /// Increments the reference form counter.
		/// </summary>
        /// <remarks>
        /// <para class="body">All calls to this method must be matched with a call to the <see cref="DecrementReferenceFormCounter"/> method when cleaning up.</para>
        /// </remarks>
        /// <seealso cref="DecrementReferenceFormCounter"/>
		internal static void IncrementReferenceFormCounter()
		{
			referenceFormCounter++;
		}

		/// <summary>
        /// Decrements the reference form counter.
		/// </summary>
		/// <remarks>
        /// <para class="body">Call this method when cleaning up to decrement the reference form counter that was incremented by a matching call to the <see cref="IncrementReferenceFormCounter"/> method.</para>
		/// </remarks>
		internal static void DecrementReferenceFormCounter()
		{
			referenceFormCounter--;

			// When the last matching Decrement brings the count to zero or below, the shared
			// reference form is released and the fallback image is disposed. Both are cleared so
			// that later use starts from a fresh state.
			if ( referenceFormCounter <= 0 )
			{
				if (imageForGraphicsFallback != null)
					imageForGraphicsFallback.Dispose();
				
				s_referenceForm = null;

				imageForGraphicsFallback = null;
			}
		}

		/// <summary>
		/// Draws a custom glow over a UI element.
		/// </summary>
        /// <param name="control">The control on which to paint.</param>
        /// <param name="graphics">The graphics on which to paint.</param>
        /// <param name="orientation">The orientation.</param>
        /// <param name="percentage">The percentage.</param>
        /// <param name="bright">if set to <c>true</c> [bright].</param>
        /// <param name="alpha">The alpha.</param>
        /// <param name="rect">The rectangle.</param>
        /// <param name="invalidRect">The invalid rectangle.</param>
		public static void DrawGlassOverlay(Control control,
			System.Drawing.Graphics graphics,
			GlowOrientation orientation,
			GlassPercentage percentage,			
			bool bright,
			short alpha,
			Rectangle rect,
			Rectangle invalidRect)
		{
			// An empty target or an empty invalid area means there is nothing to paint.
			if (rect.Width <= 0 || rect.Height <= 0 || invalidRect.Width <= 0 || invalidRect.Height <= 0)
				return;

			AppearanceData appearance = new AppearanceData();

			// The glow fades from white to transparent. The frost gradient style picked below sets
			// its direction and strength.
			appearance.BackColor = Color.White;
			appearance.BackColor2 = Color.Transparent;

			appearance.BackColorAlpha = Alpha.UseAlphaLevel;
			// Alpha outside 0 to 255 falls back to 150 rather than being clamped.
			appearance.AlphaLevel = (alpha <= 255 && alpha >= 0) ? alpha : (short)150;

			// An orientation or percentage not listed leaves BackGradientStyle at its default, so
			// no frost glow style is applied.
			switch (orientation)
			{
				case GlowOrientation.Bottom:
					switch (percentage)
					{
						case GlassPercentage.Glass20:
							appearance.BackGradientStyle = bright ? GradientStyle.BottomFrostGlowAlpha20Bright : GradientStyle.BottomFrostGlowAlpha20;
							break;
						case GlassPercentage.Glass37:
							appearance.BackGradientStyle = bright ? GradientStyle.BottomFrostGlowAlpha37Bright : GradientStyle.BottomFrostGlowAlpha37;
							break;
						case GlassPercentage.Glass50:
							appearance.BackGradientStyle = bright ? GradientStyle.BottomFrostGlowAlpha50Bright : GradientStyle.BottomFrostGlowAlpha50;
							break;
					}
					break;
				case GlowOrientation.Left:
					switch (percentage)
					{
						case GlassPercentage.Glass20:
							appearance.BackGradientStyle = bright ? GradientStyle.LeftFrostGlowAlpha20Bright : GradientStyle.LeftFrostGlowAlpha20;
							break;
						case GlassPercentage.Glass37:
							appearance.BackGradientStyle = bright ? GradientStyle.LeftFrostGlowAlpha37Bright : GradientStyle.LeftFrostGlowAlpha37;
							break;
						case GlassPercentage.Glass50:
							appearance.BackGradientStyle = bright ? GradientStyle.LeftFrostGlowAlpha50Bright : GradientStyle.LeftFrostGlowAlpha50;
							break;
					}
					break;
				case GlowOrientation.Top:
					switch (percentage)
					{
						case GlassPercentage.Glass20:
							appearance.BackGradientStyle = bright ? GradientStyle.TopFrostGlowAlpha20Bright : GradientStyle.TopFrostGlowAlpha20;
							break;
						case GlassPercentage.Glass37:
							appearance.BackGradientStyle = bright ? GradientStyle.TopFrostGlowAlpha37Bright : GradientStyle.TopFrostGlowAlpha37;
							break;
						case GlassPercentage.Glass50:
							appearance.BackGradientStyle = bright ? GradientStyle.TopFrostGlowAlpha50Bright : GradientStyle.TopFrostGlowAlpha50;
							break;
					}
					break;
				case GlowOrientation.Right:
					switch (percentage)
					{
						case GlassPercentage.Glass20:
							appearance.BackGradientStyle = bright ? GradientStyle.RightFrostGlowAlpha20Bright : GradientStyle.RightFrostGlowAlpha20;
							break;
						case GlassPercentage.Glass37:
							appearance.BackGradientStyle = bright ? GradientStyle.RightFrostGlowAlpha37Bright : GradientStyle.RightFrostGlowAlpha37;
							break;
						case GlassPercentage.Glass50:
							appearance.BackGradientStyle = bright ? GradientStyle.RightFrostGlowAlpha50Bright : GradientStyle.RightFrostGlowAlpha50;
							break;
					}
					break;
			}

			DrawUtility.DrawBackColor(control, graphics, ref appearance, rect, invalidRect, true, AlphaBlendMode.Optimized, false);		
		}

		/// <summary>
		/// Combines an image that has no alpha channel (must be 24bpp) with a supplied alpha map.
		/// </summary>
		/// <param name="image">The image that has no alpha channel (must be 24bpp)</param>
		/// <param name="alphaMap">The alpha map that will be used to create the 32bpp image.</param>
		/// <returns>Returns a 32bpp version of the supplied image which will combined with the alpha map.</returns>
		public static Bitmap CombineImageWithAlphaMap(Bitmap image, Bitmap alphaMap)
		{
			// The caller owns the returned bitmap and must dispose it.
			Bitmap bitmap = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);

			BitmapData sourceData = null;
			BitmapData alphaMapData = null;
			BitmapData resultData = null;

			try
			{
				//Get the original image's data
				sourceData = image.LockBits(new Rectangle(Point.Empty, image.Size), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);

				//Get the alpha bitmap's data
				alphaMapData = alphaMap.LockBits(new Rectangle(Point.Empty, alphaMap.Size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);

				//copy bits out
				byte[] sourceBits = new byte[sourceData.Height * sourceData.Stride];
				// The result buffer starts as a copy of the alpha map. It is sized from the map,
				// so the map is expected to be at least as large as the image.
				byte[] resultBits = new byte[alphaMapData.Height * alphaMapData.Stride];
				Marshal.Copy(sourceData.Scan0, sourceBits, 0, sourceBits.Length);
				Marshal.Copy(alphaMapData.Scan0, resultBits, 0, resultBits.Length);

				for (int y = 0; y < sourceData.Height; y++)
				{
					int sourceBitsPosition = y * sourceData.Stride;
					int destinBitsPosition = y * alphaMapData.Stride;

					// Each 24bpp source pixel is 3 bytes (B, G, R) and each 32bpp pixel is 4 bytes
					// (B, G, R, A). Only the three colour bytes are copied, so the alpha byte of
					// each pixel stays as it was in the alpha map. Example: at x = 2 the source
					// offset is 6 and the destination offset is 8. The loop walks the destination
					// stride, so any row padding in either buffer is covered too.
					for (int resultX = 0, x = 0; resultX < alphaMapData.Stride; resultX += 4, x += 3)
					{
						Buffer.BlockCopy(
							sourceBits, sourceBitsPosition + x,
							resultBits, destinBitsPosition + resultX,
							3);
					}
				}

				// The result is locked using the alpha map's size, which must match the new
				// bitmap, because that bitmap was created at the image's size.
				resultData = bitmap.LockBits(new Rectangle(Point.Empty, alphaMap.Size), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
				Marshal.Copy(resultBits, 0, resultData.Scan0, resultBits.Length);
			}
			catch (System.Security.SecurityException)
			{
				// could not lock bits, fallback to slower method
				for (int x = 0; x < image.Width; x++)
				{
					for (int y = 0; y < image.Height; y++)
					{
						Color maskPixel = alphaMap.GetPixel(x, y);
						Color pixel = image.GetPixel(x, y);

						bitmap.SetPixel(x, y, Color.FromArgb(maskPixel.A, pixel));
					}
				}
			}
			finally
			{
				// Only locks that succeeded are released. A failure part way through leaves the
				// later BitmapData values null.
				if (sourceData != null)
					image.UnlockBits(sourceData);

				if (alphaMapData != null)
					alphaMap.UnlockBits(alphaMapData);

				if (resultData != null)
					bitmap.UnlockBits(resultData);
			}

			return bitmap;
		}

		#region DrawButtonBorder

		/// <summary>
		/// Draws the Office 2010 button borders.
		/// </summary>
        /// <param name="drawParams">The draw params.</param>
		/// <param name="buttonState">State of the button.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
		public static void DrawOffice2010ButtonBorders(ref UIElementDrawParams drawParams, UIElementButtonState buttonState, bool enabled)
		{
			DrawOffice2010ButtonBorders(ref drawParams, buttonState, enabled, Corners.All);
		}

		/// <summary>
		/// Draws the Office 2010 button borders.
		/// </summary>
        /// <param name="drawParams">The draw params.</param>
		/// <param name="buttonState">State of the button.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
		/// <param name="corners">Indicates which corners are rounded</param>
		public static void DrawOffice2010ButtonBorders(ref UIElementDrawParams drawParams, UIElementButtonState buttonState, bool enabled, Corners corners)
		{
			// The state priority is: mouse down first, then checked (with or without hover), then
			// hover alone. With none of these the border is transparent.
			bool checkedState = (buttonState & UIElementButtonState.StateButtonDown) == UIElementButtonState.StateButtonDown;
			bool mouseDown = (buttonState & UIElementButtonState.MouseDown) == UIElementButtonState.MouseDown;
			bool mouseOver = (buttonState & UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver;

			Color borderColor = Color.Empty;
			Color borderColorInner = Color.Empty;

			if (mouseDown)
			{
				borderColor = Office2010ColorTable.Colors.ButtonPressedBorderColor;
				borderColorInner = Office2010ColorTable.Colors.ButtonPressedBorderInner;
			}
			else if (checkedState)
			{
				if (mouseOver)
				{
					borderColor = Office2010ColorTable.Colors.ButtonHighlightCheckedBorderColor;
					borderColorInner = Office2010ColorTable.Colors.ButtonHighlightCheckedBorderInner;
				}
				else
				{
					// When checked but not hovered, the inner colour stays Empty unless the
					// appearance supplies BorderColor2.
					borderColor = Office2010ColorTable.Colors.ButtonCheckedBorderColor;
				}
			}
			else if (mouseOver)
			{
				borderColor = Office2010ColorTable.Colors.ButtonHighlightBorderColor;
				borderColorInner = Office2010ColorTable.Colors.ButtonHighlightBorderInner;
			}
			else
			{
				borderColor = Color.Transparent;
				borderColorInner = Color.Transparent;
			}

			// Explicit appearance border colours override the state colours, including the
			// transparent idle state.
			if (!drawParams.AppearanceData.BorderColor.IsEmpty)
				borderColor = drawParams.AppearanceData.BorderColor;

			if (!drawParams.AppearanceData.BorderColor2.IsEmpty)
				borderColorInner = drawParams.AppearanceData.BorderColor2;
			
			DrawOffice2010ButtonBorders(ref drawParams, 
										corners,
										borderColor, 
										borderColorInner);
		}

		/// <summary>
		/// Draws the Office 2010 button borders.
		/// </summary>
		/// <param name="drawParams">The draw params.</param>
		/// <param name="corners">Indicates which corners are rounded</param>
		/// <param name="borderColor">The border color.</param>
		/// <param name="borderColorInner">The border color inner.</param>
		public static void DrawOffice2010ButtonBorders(ref UIElementDrawParams drawParams, Corners corners, Color borderColor, Color borderColorInner)
		{
			Pen borderPen = null;
			Pen borderPenInner = null;

			try
			{
				borderPen = new Pen(borderColor);
				borderPenInner = new Pen(borderColorInner);
				
				DrawUtility.DrawOffice2010ButtonBorders(drawParams.Graphics, drawParams.ElementDrawingRect, drawParams.InvalidRect,
					corners, borderPen, borderPenInner);
			}
			finally
			{
				if (borderPen != null)
					borderPen.Dispose();

				if (borderPenInner != null)
					borderPenInner.Dispose();
			}
		}

		/// <summary>
		/// Draws the Office 2010 button borders.
		/// </summary>
		/// <param name="g">The graphics object on which to paint the border.</param>
		/// <param name="rect">The rectangle in which to draw the border.</param>
		/// <param name="invalidRect">The invalid rectangle.</param>
        /// <param name="corners">Indicates which corners are rounded</param>
		/// <param name="borderColor">The color of the outer border.</param>
		/// <param name="borderColorInner">The color of the inner border.</param>
		public static void DrawOffice2010ButtonBorders(System.Drawing.Graphics g, Rectangle rect, Rectangle invalidRect, Corners corners, System.Drawing.Color borderColor, System.Drawing.Color borderColorInner)
		{
			// When both borders are fully transparent, no pens are created and nothing is drawn.
			if (borderColor == Color.Transparent && borderColorInner == Color.Transparent)
				return;

			Pen penInner = null;
			Pen pen = null;

			try
			{
				pen = new Pen(borderColor);
				penInner = new Pen(borderColorInner);

				DrawUtility.DrawOffice2010ButtonBorders(g, rect, invalidRect, corners, pen, penInner);
			}
			finally
			{
				if (pen != null)
					pen.Dispose();

				if (penInner != null)
					penInner.Dispose();
			}
		}

		/// <summary>
		/// Draws the Office 2010 button borders.
		/// </summary>
		/// <param name="g">The graphics object on which to paint the border.</param>
		/// <param name="rect">The rectangle in which to draw the border.</param>
		/// <param name="invalidRect">The invalid rectangle.</param>
        /// <param name="roundedCorners">Indicates which corners are rounded</param>
		/// <param name="outerPen">The pen to use to draw the outer border</param>
		/// <param name="innerPen">The pen to use to draw the inner border</param>
		public static void DrawOffice2010ButtonBorders(System.Drawing.Graphics g, Rectangle rect, Rectangle invalidRect, Corners roundedCorners, Pen outerPen, Pen innerPen)
		{
			DrawRounded1Border(g, Border3DSide.All, outerPen, rect, invalidRect, roundedCorners, true);

			// The inner border is inset one pixel on every side, so the two one-pixel outlines sit
			// next to each other. Example: a rect of (0,0,20,10) gives an inner rect of
			// (1,1,18,8).
			Rectangle innerRect = new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 2);
			DrawRounded1Border(g, Border3DSide.All, innerPen, innerRect, invalidRect, roundedCorners, true);
		}

		/// <summary>
		/// Draws the Office 2013 button borders.
		/// </summary>
        /// <param name="drawParams">The draw params.</param>
		/// <param name="buttonState">State of the button.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
		public static void DrawOffice2013ButtonBorders(ref UIElementDrawParams drawParams, UIElementButtonState buttonState, bool enabled)
		{
			DrawOffice2013ButtonBorders(ref drawParams, buttonState, enabled, Corners.All);
		}

		/// <summary>
		/// Draws the Office 2013 button borders.
		/// </summary>
        /// <param name="drawParams">The draw params.</param>
		/// <param name="buttonState">State of the button.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
		/// <param name="corners">Indicates which corners are rounded</param>
		public static void DrawOffice2013ButtonBorders(ref UIElementDrawParams drawParams, UIElementButtonState buttonState, bool enabled, Corners corners)
		{
			// The state priority matches the Office 2010 version. Only the colour table is
			// different.
			bool checkedState = (buttonState & UIElementButtonState.StateButtonDown) == UIElementButtonState.StateButtonDown;
			bool mouseDown = (buttonState & UIElementButtonState.MouseDown) == UIElementButtonState.MouseDown;
			bool mouseOver = (buttonState & UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver;

			Color borderColor = Color.Empty;
			Color borderColorInner = Color.Empty;

			if (mouseDown)
			{
				borderColor = Office2013ColorTable.Colors.ButtonPressedBorderColor;
				borderColorInner = Office2013ColorTable.Colors.ButtonPressedBorderInner;
			}
			else if (checkedState)
			{
				if (mouseOver)
				{
					borderColor = Office2013ColorTable.Colors.ButtonHighlightCheckedBorderColor;
					borderColorInner = Office2013ColorTable.Colors.ButtonHighlightCheckedBorderInner;
				}
				else
				{
					borderColor = Office2013ColorTable.Colors.ButtonCheckedBorderColor;
				}
			}
			else if (mouseOver)
			{
				borderColor = Office2013ColorTable.Colors.ButtonHighlightBorderColor;
				borderColorInner = Office2013ColorTable.Colors.ButtonHighlightBorderInner;
			}
			else
			{
				borderColor = Color.Transparent;
				borderColorInner = Color.Transparent;
			}

			if (!drawParams.AppearanceData.BorderColor.IsEmpty)
				borderColor = drawParams.AppearanceData.BorderColor;

			if (!drawParams.AppearanceData.BorderColor2.IsEmpty)
				borderColorInner = drawParams.AppearanceData.BorderColor2;
			
			DrawOffice2013ButtonBorders(ref drawParams, 
										corners,
										borderColor, 
										borderColorInner);
		}

		/// <summary>
		/// Draws the Office 2013 button borders.
		/// </summary>
		/// <param name="drawParams">The draw params.</param>
		/// <param name="corners">Indicates which corners are rounded</param>
		/// <param name="borderColor">The border color.</param>
		/// <param name="borderColorInner">The border color inner.</param>
		public static void DrawOffice2013ButtonBorders(ref UIElementDrawParams drawParams, Corners corners, Color borderColor, Color borderColorInner)
		{
			Pen borderPen = null;
			Pen borderPenInner = null;

			try
			{
				borderPen = new Pen(borderColor);
				borderPenInner = new Pen(borderColorInner);
				
				DrawUtility.DrawOffice2013ButtonBorders(drawParams.Graphics, drawParams.ElementDrawingRect, drawParams.InvalidRect,
					corners, borderPen, borderPenInner);
			}
			finally
			{
				if (borderPen != null)
					borderPen.Dispose();

				if (borderPenInner != null)
					borderPenInner.Dispose();
			}
		}

		/// <summary>
		/// Draws the Office 2013 button borders.
		/// </summary>
		/// <param name="g">The graphics object on which to paint the border.</param>
		/// <param name="rect">The rectangle in which to draw the border.</param>
		/// <param name="invalidRect">The invalid rectangle.</param>
        /// <param name="corners">Indicates which corners are rounded</param>
		/// <param name="borderColor">The color of the outer border.</param>
		/// <param name="borderColorInner">The color of the inner border.</param>
		public static void DrawOffice2013ButtonBorders(System.Drawing.Graphics g, Rectangle rect, Rectangle invalidRect, Corners corners, System.Drawing.Color borderColor, System.Drawing.Color borderColorInner)
		{
			// When both borders are fully transparent, no pens are created and nothing is drawn.
			if (borderColor == Color.Transparent && borderColorInner == Color.Transparent)
				return;

			Pen penInner = null;
			Pen pen = null;

			try
			{
				pen = new Pen(borderColor);
				penInner = new Pen(borderColorInner);

				DrawUtility.DrawOffice2013ButtonBorders(g, rect, invalidRect, corners, pen, penInner);
			}
			finally
			{
				if (pen != null)
					pen.Dispose();

				if (penInner != null)
					penInner.Dispose();
			}
		}

		/// <summary>
		/// Draws the Office 2013 button borders.
		/// </summary>
		/// <param name="g">The graphics object on which to paint the border.</param>
		/// <param name="rect">The rectangle in which to draw the border.</param>
		/// <param name="invalidRect">The invalid rectangle.</param>
        /// <param name="roundedCorners">Indicates which corners are rounded</param>
		/// <param name="outerPen">The pen to use to draw the outer border</param>
		/// <param name="innerPen">The pen to use to draw the inner border</param>
		public static void DrawOffice2013ButtonBorders(System.Drawing.Graphics g, Rectangle rect, Rectangle invalidRect, Corners roundedCorners, Pen outerPen, Pen innerPen)
		{
			DrawRounded1Border(g, Border3DSide.All, outerPen, rect, invalidRect, roundedCorners, true);

			// The inner border is inset one pixel on every side, so it sits directly inside the
			// outer one.
			Rectangle innerRect = new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 2);
			DrawRounded1Border(g, Border3DSide.All, innerPen, innerRect, invalidRect, roundedCorners, true);
		}
		#endregion // DrawButtonBorder 

		/// <summary>
		/// Converts the trimming of the supplied string format to the matching themed text flag.
		/// </summary>
        /// <param name="stringFormat">The string format.</param>
		internal static XPThemes.NativeWindowMethods.TextFlags GetThemedTextTrimmingFlag( StringFormat stringFormat )
		{
			switch ( stringFormat.Trimming )
			{
				// Trimming modes without an ellipsis, and any unknown mode, map to DT_LEFT. This
				// adds no ellipsis behaviour.
				default:
				case StringTrimming.None:
				case StringTrimming.Character:
				case StringTrimming.Word:
					return XPThemes.NativeWindowMethods.TextFlags.DT_LEFT;
				case StringTrimming.EllipsisCharacter:
					return XPThemes.NativeWindowMethods.TextFlags.DT_END_ELLIPSIS;
				case StringTrimming.EllipsisWord:
					return XPThemes.NativeWindowMethods.TextFlags.DT_WORD_ELLIPSIS;
				case StringTrimming.EllipsisPath:
					return XPThemes.NativeWindowMethods.TextFlags.DT_PATH_ELLIPSIS;
			}
		}

		/// <summary>
		/// Converts pixels to inches
		/// </summary>
        /// <param name="pixels">Number of pixels.</param>
        /// <param name="horizontal">if set to <c>true</c> [horizontal].</param>
        /// <returns>The pixels measured in inches.</returns>
		public static float PixelsToInches(int pixels, bool horizontal)
		{
			// The horizontal screen DPI is used for both directions. Example: at 96 DPI, 192
			// pixels become 2 inches.
			float dpi = DrawUtility.ScreenDpi.Width;
			return pixels/dpi;
		}

		/// <summary>
		/// Converts inches to pixels
		/// </summary>
        /// <param name="inches">Number of inches.</param>
        /// <param name="horizontal">if set to <c>true</c> [horizontal].</param>
        /// <returns>The inches measured in pixels.</returns>
		public static int InchesToPixels(float inches, bool horizontal)
		{
			float dpi = DrawUtility.ScreenDpi.Width;
			// The cast truncates toward zero. Example: at 96 DPI, 0.99 inches gives 95.04, which
			// becomes 95 pixels.
			return (int)(inches*dpi);
		}

		#endregion // Public Methods

		#region Private Static Methods

	    #region DrawBackColor

		private static void GetColorsForDrawBackColor( AppearanceData appearanceData, bool enabled, AlphaBlendMode alphaBlendMode, out Color color1, out Color color2, out GradientStyle gradientStyle, out bool checkForSameColors )
		{
			color1 = appearanceData.GetBackColor( enabled );
			color2 = appearanceData.GetBackColor2( enabled );

			// The alpha level is cast to a byte, so it is expected to be between 0 and 255.
			short alpha = GetAlphaLevel( alphaBlendMode, appearanceData.BackColorAlpha, appearanceData.AlphaLevel );
			color1 = GetAlphaBlendColor( color1, (byte)alpha ); 
			color2 = GetAlphaBlendColor( color2, (byte)alpha );
            
			gradientStyle = appearanceData.BackGradientStyle;

			// The System*Font styles skip the same-colour check, so they still count as gradients
			// when both colours are equal.
			switch ( gradientStyle )
			{
				case GradientStyle.SystemDialogFont:
				case GradientStyle.SystemMenuFont:
				case GradientStyle.SystemIconFont:
				case GradientStyle.SystemMessageBoxFont:
					checkForSameColors = false;
					break;
				default:
					checkForSameColors = true;
					break;
			}
		}

		#region DrawBackColor (Helpers)

		private static bool IsGradientDrawing( GradientStyle gradientStyle, Color color1, Color color2, bool checkForSameColors )
		{
			switch ( gradientStyle )
			{
				case GradientStyle.Default:
				case GradientStyle.None:
					break;
				default:
					// A gradient needs a second colour. An empty color2 always falls back to solid
					// drawing.
					if ( ( !checkForSameColors || color1 != color2 ) && !( color2.IsEmpty ) )
						return true;
					break;
			}

			return false;
		}

		private static bool IsHatchDrawing( BackHatchStyle backHatchStyle, Color color1, Color color2, bool checkForSameColors )
		{
			switch ( backHatchStyle )
			{
				case BackHatchStyle.Default:
				case BackHatchStyle.None:
					break;
				default:
					// Equal colours never produce a hatch. The checkForSameColors flag is not
					// consulted here.
					if ( ( color1 != color2 ) && !( color2.IsEmpty ) )
						return true;
					break;
			}

			return false;
		}

		private static Brush GetSolidBrush( Graphics graphics, IDrawCache drawCache, Color color )
		{
			Brush backBrush = null;

			// A brush from the draw cache belongs to the cache. A newly created brush belongs to
			// the caller, who must dispose it.
			if ( drawCache != null )
				backBrush = drawCache.GetBackBrush( color );
			else if ( color == Color.Transparent )
				backBrush = new SolidBrush( Color.Transparent );
			else
				backBrush = new SolidBrush( DrawCache.GetNearestColor( graphics, Utilities.GetNonSystemColor( color ) ) );

			return backBrush;
		}

		private static HatchBrush GetHatchBrush( Graphics graphics, ref AppearanceData appearanceData, IDrawCache drawCache, Color color1, Color color2 )
		{
			HatchBrush hatchBrush = null;
			HatchStyle hatchStyle = AppearanceData.ConvertToHatchStyle( appearanceData.BackHatchStyle );

			Color hatchColor1;
			// Transparent hatch colours skip nearest-colour mapping so that the transparency is
			// kept.
			if ( color1 == Color.Transparent )
				hatchColor1 = Color.Transparent;
			else if ( drawCache != null )
				hatchColor1 = drawCache.GetNearestBackColor( color1 );
			else
				hatchColor1 = DrawCache.GetNearestColor( graphics, Utilities.GetNonSystemColor( color1 ) );

			Color hatchColor2;
			if ( color2 == Color.Transparent )
				hatchColor2 = Color.Transparent;
			else if ( drawCache != null )
				hatchColor2 = drawCache.GetNearestBackColor( color2 );
			else
				hatchColor2 = DrawCache.GetNearestColor( graphics, Utilities.GetNonSystemColor( color2 ) );

			// As with solid brushes, a cached hatch brush belongs to the cache, and a new one must
			// be disposed by the caller.
			if ( drawCache != null )
				hatchBrush = drawCache.GetHatchBrush( hatchStyle, hatchColor1, hatchColor2 );
			else
				hatchBrush = new HatchBrush( hatchStyle, hatchColor1, hatchColor2 );

			return hatchBrush;
		}

		private static Point GetRenderingOrigin( Control control, GradientAlignment gradientAlignment, Rectangle rect, Point originalRenderingOrigin )
		{
			Point result = originalRenderingOrigin;

			// Without a control, the original rendering origin is returned unchanged.
			if ( null != control )
			{
				// Use a default value which is appropriate for the current situation.
				ImageBackgroundOrigin origin = GetOrigin( gradientAlignment, ImageBackgroundOrigin.Client );

				Rectangle imageBackgroundRect = GetImageBackgroundRect( control, rect, origin );
				result = imageBackgroundRect.Location;
				// The background rect's location is shifted by the original origin, not replaced
				// by it.
				result.Offset( originalRenderingOrigin );
			}

			return result;
		}

		private static void GetImageBackgroundRect( Control control, GradientAlignment gradientAlignment, ref Rectangle rect )
		{
			if ( null != control )
			{
				ImageBackgroundOrigin origin = GetOrigin( gradientAlignment, ImageBackgroundOrigin.Relative );
				rect = GetImageBackgroundRect( control, rect, origin );
			}
		}

		private static ImageBackgroundOrigin GetOrigin( GradientAlignment gradientAlignment, ImageBackgroundOrigin defaultOrigin )
		{
			switch ( gradientAlignment )
			{
				case GradientAlignment.Form:
					return ImageBackgroundOrigin.Form;
				case GradientAlignment.Container:
					return ImageBackgroundOrigin.Container;
				case GradientAlignment.Client:
					return ImageBackgroundOrigin.Client;
				default:
					return defaultOrigin;
			}
		}

		private static void ResolveGradientColors( Graphics graphics, IDrawCache drawCache, ref Color color1, ref Color color2 )
		{
			// With a cache, even Transparent is passed to the cache. Without one, Transparent is
			// kept as it is.
			if ( drawCache != null )
			{
				color1 = drawCache.GetNearestBackColor( color1 );
				color2 = drawCache.GetNearestBackColor( color2 );
			}
			else
			{
				if ( color1 != Color.Transparent )
					color1 = DrawCache.GetNearestColor( graphics, Utilities.GetNonSystemColor( color1 ) );

				if ( color2 != Color.Transparent )
					color2 = DrawCache.GetNearestColor( graphics, Utilities.GetNonSystemColor( color2 ) );
			}
		}

		#endregion // DrawBackColor (Helpers)

	    #endregion // DrawBackColor

		#endregion // Private Static Methods
    
		#endregion Methods
	}
}
