using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Infragistics.Win
{
	#region DrawUtility

	/// <summary>
	/// Utility class containing helper routines for drawing items on the screen.
	/// </summary>
	public partial class DrawUtility
	{
		#region DrawBorderShadow
		/// <summary>
		/// Used to draw a shadow having the specified color.
		/// </summary>
		/// <param name="g">The drawing surface.</param>
		/// <param name="invalidRect">The invalid rect that should be clipped to when drawing.</param>
		/// <param name="imgRect">The rectangle that represents the bounds of the image being shadowed.</param>
		/// <param name="shadowColor">Color to be used when drawing the border shadow.</param>
		/// <param name="startAlpha">Alpha level of the beginning color used to draw the shadow.</param>
		/// <param name="endAlpha">Alpha level of the ending color used to draw the shadow.</param>
		/// <param name="shadowDepth">The depth of the shadow to be drawn.</param>
		public static void DrawBorderShadow(Graphics g, Rectangle invalidRect, Rectangle imgRect, Color shadowColor, byte startAlpha, byte endAlpha, byte shadowDepth)
		{
			// A shadow needs room for two corner pieces of shadowDepth each. With depth 3 the
			// limit is 7, so a 6x6 image gets no shadow. A 6x20 image still gets one, because the
			// method returns only when both sides are short.
			int constraint = shadowDepth * 2 + 1;
			if ((imgRect.Width < constraint) && (imgRect.Height < constraint))
			{
				return;
			}
			
			// A depth of zero draws nothing, since every piece below is sized by the depth.
			if (shadowDepth > 0)
			{
				Region oldClip = null;
				// The shadow reaches shadowDepth past the right and bottom edges. Clipping to
				// invalidRect is added only when the shadow would spill past it, and the previous
				// clip is put back at the end.
				if (imgRect.Right + shadowDepth > invalidRect.Right || imgRect.Bottom + shadowDepth > invalidRect.Bottom)
				{
					oldClip = g.Clip;
					g.IntersectClip(invalidRect);
				}

				// The shadow keeps the RGB of shadowColor; only the alpha comes from startAlpha
				// and endAlpha.
				Color startColor = Color.FromArgb(startAlpha, shadowColor.R, shadowColor.G, shadowColor.B);
				Color endColor = Color.FromArgb(endAlpha, shadowColor.R, shadowColor.G, shadowColor.B);

				if (2 * shadowDepth >= imgRect.Width && 2 * shadowDepth >= imgRect.Height)
				{
					using (GraphicsPath path = new GraphicsPath())
					{
						path.AddEllipse(0, 0, imgRect.Width, imgRect.Height);
						PathGradientBrush brush = new PathGradientBrush(path);
						brush.CenterPoint = new Point(imgRect.Width / 2, imgRect.Height / 2);
						brush.CenterColor = startColor;
						brush.SurroundColors = new Color[] { endColor };

						GraphicsState state = g.Save();
						g.TranslateTransform(shadowDepth + imgRect.Left, shadowDepth + imgRect.Top);
						g.FillRectangle(brush, 0, 0, imgRect.Width, imgRect.Height);
						g.Restore(state);
						brush.Dispose();
					}
				}
				else
				{
					// Set when a side is too short for a straight strip. That branch draws its own
					// rounded ends, so the separate corner pieces are then skipped.
					bool shadowDrawed = false;
					// draw right
					if (2 * shadowDepth < imgRect.Width
						&& 2 * shadowDepth < imgRect.Height)
					{
						// The strip starts one pixel inside the right edge and 2 * shadowDepth
						// below the top, leaving room for the top-right corner piece. For imgRect
						// (0,0,100,50) and depth 4 it is x 99, y 8, width 5, height 42.
						RectangleF gradR = new Rectangle(imgRect.Right - 1, imgRect.Top + 2 * shadowDepth,
														shadowDepth + 1, imgRect.Height - 2 * shadowDepth);
						LinearGradientBrush brush = new LinearGradientBrush(gradR,
							startColor, endColor, LinearGradientMode.Horizontal);
						g.FillRectangle(brush, gradR);
						brush.Dispose();
					}
					else if (2 * shadowDepth >= imgRect.Width)
					{
						shadowDrawed = true;
						// How far twice the depth exceeds the width: width 6 and depth 4 give 2.
						// The straight part is shortened by it, and the caps move in by half of
						// it.
						int additHeight = 2 * shadowDepth - imgRect.Width;
						RectangleF gradR = new RectangleF(imgRect.Right + shadowDepth - imgRect.Width / 2 - 0.5f, imgRect.Top + imgRect.Width / 2 + shadowDepth + additHeight / 2,
														imgRect.Width / 2 + 0.5f, imgRect.Height - imgRect.Width - additHeight);
						LinearGradientBrush brush = new LinearGradientBrush(gradR,
							startColor, endColor, LinearGradientMode.Horizontal);
						g.FillRectangle(brush, gradR);
						RectangleF gradR1 = gradR;
						brush.Dispose();
						// The same strip moved left by half the width with the colours swapped, so
						// the shade fades out to both sides from the middle.
						gradR1.Offset(-imgRect.Width / 2, 0);
						brush = new LinearGradientBrush(gradR1,
							endColor, startColor, LinearGradientMode.Horizontal);
						g.FillRectangle(brush, gradR1);
						brush.Dispose();
						Rectangle rct = new Rectangle(-imgRect.Width / 2 + 1, -imgRect.Width / 2 + 1,
													imgRect.Width + 1, imgRect.Width + 1 + additHeight / 2);
						Rectangle rct1 = new Rectangle(-imgRect.Width / 2 + 1, 0,
													imgRect.Width + 1, imgRect.Width / 2 + 1 + additHeight / 2);
						using (GraphicsPath path = new GraphicsPath())
						{
							path.AddEllipse(rct);
							PathGradientBrush rightBrush = new PathGradientBrush(path);
							rightBrush.CenterPoint = new Point(-1, -1);
							rightBrush.CenterColor = startColor;
							rightBrush.SurroundColors = new Color[] { endColor };

							GraphicsState state = g.Save();
							g.TranslateTransform(imgRect.Right + shadowDepth - imgRect.Width / 2, imgRect.Bottom + shadowDepth - imgRect.Width / 2 - additHeight / 2);
							g.FillRectangle(rightBrush, rct1);
							// Moves to the other end of the straight part and turns 180 degrees,
							// so the same half-ellipse brush draws the mirrored cap.
							g.TranslateTransform(0, -(imgRect.Height - imgRect.Width) + additHeight);
							g.RotateTransform(180);
							g.FillRectangle(rightBrush, rct1);
							g.Restore(state);
							rightBrush.Dispose();
						}
					}


					// draw bottom
					if (2 * shadowDepth < imgRect.Height
						&& 2 * shadowDepth < imgRect.Width)
					{
						RectangleF gradB = new Rectangle(imgRect.Left + 2 * shadowDepth, imgRect.Bottom - 1,
														imgRect.Width - 2 * shadowDepth, shadowDepth + 1);
						LinearGradientBrush brush = new LinearGradientBrush(gradB,
							startColor, endColor, LinearGradientMode.Vertical);
						g.FillRectangle(brush, gradB);
						brush.Dispose();
					}
					else if (2 * shadowDepth >= imgRect.Height)
					{
						shadowDrawed = true;
						// As for the right side with the axes swapped: height 6 and depth 4 give
						// 2.
						int additWidth = 2 * shadowDepth - imgRect.Height;
						RectangleF gradB = new RectangleF(imgRect.Left + imgRect.Height / 2 + shadowDepth + additWidth / 2, imgRect.Bottom + shadowDepth - imgRect.Height / 2 - 0.5f,
														imgRect.Width - imgRect.Height - additWidth, imgRect.Height / 2 + 0.5f);
						LinearGradientBrush brush = new LinearGradientBrush(gradB,
							startColor, endColor, LinearGradientMode.Vertical);
						g.FillRectangle(brush, gradB);
						RectangleF gradB1 = gradB;
						brush.Dispose();
						gradB1.Offset(0, -imgRect.Height / 2);
						brush = new LinearGradientBrush(gradB1,
							endColor, startColor, LinearGradientMode.Vertical);
						g.FillRectangle(brush, gradB1);
						brush.Dispose();
						Rectangle rct = new Rectangle(-imgRect.Height / 2 + 1, -imgRect.Height / 2 + 1,
													imgRect.Height + 1 + additWidth / 2, imgRect.Height + 1);
						Rectangle rct1 = new Rectangle(0, -imgRect.Height / 2 + 1,
													imgRect.Height / 2 + 1 + additWidth / 2, imgRect.Height + 1);

						using (GraphicsPath path = new GraphicsPath())
						{
							path.AddEllipse(rct);
							PathGradientBrush bottomBrush = new PathGradientBrush(path);
							bottomBrush.CenterPoint = new Point(-1, -1);
							bottomBrush.CenterColor = startColor;
							bottomBrush.SurroundColors = new Color[] { endColor };

							GraphicsState state = g.Save();

							g.TranslateTransform(imgRect.Right + shadowDepth - imgRect.Height / 2 - additWidth / 2, imgRect.Bottom + shadowDepth - imgRect.Height / 2);
							g.FillRectangle(bottomBrush, rct1);
							g.TranslateTransform(-(imgRect.Width - imgRect.Height) + additWidth, 0);
							g.RotateTransform(180);
							g.FillRectangle(bottomBrush, rct1);
							g.Restore(state);
							bottomBrush.Dispose();
						}
					}

					// draw the corners
					if (!shadowDrawed)
					{
						// A circle of radius about shadowDepth around the origin, of which rct1 is
						// one quarter. The brush centre near the origin makes the alpha fall from
						// startAlpha to endAlpha outward.
						RectangleF rct = new RectangleF(-(shadowDepth + 0.5f), -(shadowDepth + 0.5f),
													2 * shadowDepth + 0.5f, 2 * shadowDepth + 0.5f);
						Rectangle rct1 = new Rectangle(0, 0, shadowDepth, shadowDepth);
						using (GraphicsPath path = new GraphicsPath())
						{
							path.AddEllipse(rct);
							PathGradientBrush tmpBrush = new PathGradientBrush(path);
							tmpBrush.CenterPoint = new Point(-1, -1);
							tmpBrush.CenterColor = startColor;
							tmpBrush.SurroundColors = new Color[] { endColor };

							GraphicsState state = g.Save();
							g.TranslateTransform(imgRect.Right, imgRect.Bottom);
							g.FillRectangle(tmpBrush, rct1);
							// Moves the origin to 2 * shadowDepth below the top and turns the
							// quarter upward, filling the gap above where the right strip starts.
							g.TranslateTransform(0, -(imgRect.Height - 2 * shadowDepth));
							g.RotateTransform(-90);
							g.FillRectangle(tmpBrush, rct1);
							g.Restore(state);

							state = g.Save();
							// Turning 90 degrees puts the quarter left of this point, filling the
							// gap before the bottom strip, which starts at Left + 2 * shadowDepth.
							g.TranslateTransform(imgRect.Left + 2 * shadowDepth, imgRect.Bottom);
							g.RotateTransform(90);
							g.FillRectangle(tmpBrush, rct1);
							g.Restore(state);
							tmpBrush.Dispose();
						}
					}
				}

				// The region got from g.Clip is owned here, so it is disposed once put back.
				if (oldClip != null)
				{
					g.Clip = oldClip;
					oldClip.Dispose();
				}
			}

		}
		#endregion //DrawBorderShadow

		#region CreateDisabledImage
		/// <summary>
		/// Returns a new bitmap - a copy of the original with the effect of a 'disabled' image.
		/// </summary>
		/// <remarks><p class="body">This makes the image gray because it is a monochromatic display.</p></remarks>
		/// <param name="original">The original image for making a disabled image.</param>
		/// <param name="backColor">specifies the color to replace transparent pixels (can be Transparent Value).</param>
		/// <returns>A new image with the effect of being disabled.</returns>
		public static Image CreateDisabledImage(Image original, Color backColor)
		{
			return CreateDisabledImage(original, backColor, null);
		}

		/// <summary>
		/// Returns a new bitmap - a copy of the original with the effect of a 'disabled' image.
		/// </summary>
		/// <remarks><p class="body">This makes the image gray because it is a monochromatic display.</p></remarks>
		/// <param name="original">The original image for making a disabled image.</param>
		/// <param name="backColor">specifies the color to replace transparent pixels (can be Transparent Value).</param>
		/// <param name="imgAttributes">Specifies additional options for image (such as hueing, tinting, gamma correcting and color removing).</param>
		/// <returns>A new image with the effect of being disabled.</returns>
		public static Image CreateDisabledImage(Image original, Color backColor, System.Drawing.Imaging.ImageAttributes imgAttributes)
		{
			// A null original gives null; the caller disposes the returned bitmap.
			if (original == null)
				return null;

			Bitmap img = new Bitmap(original.Width, original.Height);
			Graphics g = Graphics.FromImage(img);
			Color useColor = (!backColor.IsEmpty) ?
				backColor : Color.Transparent;

			if (imgAttributes != null)
			{
				// The attributes are applied to a temporary copy, which the disabled effect is
				// drawn from and which is then disposed.
				System.Drawing.Image gray = DrawUtility.CopyImage(original, imgAttributes);
				DrawUtility.DrawImageDisabled(g, gray, 0, 0, useColor);
				gray.Dispose();
			}
			else
				DrawUtility.DrawImageDisabled(g, original, 0, 0, useColor);

			g.Dispose();
			return img;
		}
		#endregion //CreateDisabledImage

		#region CopyImage
		/// <summary>
		/// Returns a new bitmap - a copy of the original image.
		/// </summary>
		/// <param name="original">The original image to create a copy from.</param>
		/// <param name="imgAttributes">Specifies additional options for image (such as hueing, tinting, gamma correcting and color removing).</param>
		/// <returns>A copy of the original image.</returns>
		public static Image CopyImage(Image original, System.Drawing.Imaging.ImageAttributes imgAttributes)
		{
			// original must not be null, since its Size is read here.
			return CopyImage(original, imgAttributes, original.Size);
		}

		/// <summary>
		/// Returns a new bitmap - a copy of the original image.
		/// </summary>
		/// <param name="original">The original image to create a copy from.</param>
		/// <param name="imgAttributes">Specifies additional options for image (such as hueing, tinting, gamma correcting and color removing).</param>
		/// <param name="destinationSize">Specifies the size for additional image creation.</param>
		/// <returns>A copy of the original image.</returns>
		public static Image CopyImage(Image original, System.Drawing.Imaging.ImageAttributes imgAttributes, Size destinationSize)
		{
			Size origImgSize = original.Size;
			Bitmap gray = new Bitmap(destinationSize.Width, destinationSize.Height);
			Graphics gg = Graphics.FromImage(gray);

			gg.DrawImage(original, new Rectangle(Point.Empty, destinationSize),
				0, 0, origImgSize.Width, origImgSize.Height,
				GraphicsUnit.Pixel, imgAttributes);

			gg.Dispose();
			return gray;
		}

		#endregion //CopyImage

		#region CreateShadowImage
		/// <summary>
		/// Returns a new bitmap - a copy of the original drawn over a 'disabled' copy offset by two pixels.
		/// </summary>
		/// <param name="original">The original image for making a shadowed image.</param>
		/// <param name="backColor">specifies the color to replace transparent pixels (can be Transparent Value).</param>
		/// <param name="imgAttributes">Specifies additional options for image (such as hueing, tinting, gamma correcting and color removing).</param>
		/// <returns>A new image with a shadow.</returns>
		public static Image CreateShadowImage(Image original, Color backColor, System.Drawing.Imaging.ImageAttributes imgAttributes)
		{
			if (original == null)
				return null;

			// The canvas grows by 2 pixels each way so the disabled copy drawn at (2,2) fits: a
			// 16x16 image gives 18x18.
			Size origImgSize = original.Size;
			Size shadowSize = origImgSize;
			origImgSize.Width += 2;
			origImgSize.Height += 2;

			Bitmap shadow = new Bitmap(origImgSize.Width, origImgSize.Height);
			Graphics gg = Graphics.FromImage(shadow);
			// An empty backColor becomes Transparent. The disabled copy is drawn before the
			// original, so the original covers it and leaves a two-pixel shadow at the right and
			// bottom.
			Color useColor = (!backColor.IsEmpty) ?
				backColor : Color.Transparent;

			// create the disabled shadow
			//
			if ((imgAttributes != null))
			{
				System.Drawing.Image tmp = DrawUtility.CopyImage(original, imgAttributes);
				DrawUtility.DrawImageDisabled(gg, tmp, 2, 2, useColor);
				if (tmp != null)
					tmp.Dispose();
			}
			else
				DrawUtility.DrawImageDisabled(gg, original, 2, 2, useColor);

			// draw the original image over the disabled one
			//
			gg.DrawImage(original, new Rectangle(Point.Empty, shadowSize),
				0, 0, shadowSize.Width, shadowSize.Height, GraphicsUnit.Pixel, imgAttributes);

			gg.Dispose();
			return shadow;
		}
		#endregion //CreateShadowImage

		#region CreateScaledImage
		/// <summary>
		/// Returns a new bitmap scaled to fit within the destination size.
		/// </summary>
		/// <param name="original">The original image to scale.</param>
		/// <param name="destinationSize">Destination size in pixels</param>
		/// <param name="srcRect">Source rectangle in pixels.</param>
		/// <returns>A new scaled image.</returns>
		public static Image CreateScaledImage(Image original, Size destinationSize, Rectangle srcRect)
		{
			// A null image, a non-positive size or a srcRect outside the image gives null.
			if (original == null)
				return null;

			if ((destinationSize.Width <= 0) || (destinationSize.Height <= 0))
				return null;

			// srcRect is cut to the image bounds: a 32x32 image with srcRect (16,16,32,32) uses
			// (16,16,16,16).
			Rectangle appSrcRect = new Rectangle(Point.Empty, original.Size);
			appSrcRect.Intersect(srcRect);

			// if the intersected rect is empty
			if ((appSrcRect.Width == 0) || (appSrcRect.Height == 0))
				return null;

			// create the new bitmap
			//
			Image newImage = new Bitmap(destinationSize.Width, destinationSize.Height);
			Rectangle destRectangle = new Rectangle(Point.Empty, destinationSize);
			Graphics gg = Graphics.FromImage(newImage);

			// draw the original image on it
			//
			gg.DrawImage(original, destRectangle, appSrcRect.X, appSrcRect.Y,
				appSrcRect.Width, appSrcRect.Height, GraphicsUnit.Pixel);

			gg.Dispose();

			return newImage;
		}
		#endregion //CreateScaledImage

		#region GetAlphaLevel
		/// <summary>
		/// Opaque and Transparent win over any mode. Otherwise alphaLevel is used only when mode is
		/// neither DontAlphaBlend nor Standard and the level is above zero. A level of 128 stays
		/// 128, while 0 or a negative level gives 255.
		/// </summary>
		public static short GetAlphaLevel(AlphaBlendMode mode, Alpha alpha, short alphaLevel)
		{
            switch (alpha)
            {
                case Alpha.UseAlphaLevel:
                case Alpha.Default:
                    break;

                case Alpha.Opaque:
                    return 255;

                case Alpha.Transparent:
                    return 0;
            }

            if (mode == AlphaBlendMode.DontAlphaBlend)
				return 255;

			if (mode == AlphaBlendMode.Standard)
				return 255;

			if (alphaLevel > 0)
				return alphaLevel;

			return 255;
		}
		#endregion //GetAlphaLevel

		#region DrawImage
		private static void DrawImage(Graphics g, System.Drawing.Image image, Rectangle destRect, Rectangle srcRect,
			short alphaLevel, ImageAttributes imgAttributes, bool tile, ColorRenderMode colorRenderMode)
		{
			DrawUtility.DrawImage(g, image, destRect, srcRect, alphaLevel, imgAttributes, tile, colorRenderMode, null);
		}

		/// <summary>
		/// Draws srcRect of image into destRect, tiled or stretched, with an alpha level and colour
		/// mode. A negative alpha draws nothing, and values above 255 are clamped. A caller's
		/// ImageAttributes is changed in place and keeps the colour matrix and wrap mode set here.
		/// </summary>
		private static void DrawImage(Graphics g, System.Drawing.Image image, Rectangle destRect, Rectangle srcRect,
			short alphaLevel, ImageAttributes imgAttributes, bool tile, ColorRenderMode colorRenderMode, ImageBackgroundStretchMargins margins)
		{
			if (image == null)
				return;

			// If the alpha is negative, just exit
			//
			if (alphaLevel < 0)
				return;

			if (alphaLevel > 255)
				alphaLevel = 255;

			// Make sure that there is an intersection between the
			// source rect and the bitmap rectangle
			//
			Rectangle rcTest = new Rectangle(new Point(0, 0), image.Size);
			if (!srcRect.IntersectsWith(rcTest))
				return;

			// Set the source rect to only include valid coordinates
			//
			srcRect.Intersect(rcTest);

			// True only when ImageAttributes was created here, so only that one is disposed at the
			// end.
			bool testNull = false;

			// If there is an alpha or a different color render mode is used,
			// create an image attributes
			//
			if (alphaLevel < 255 || colorRenderMode != ColorRenderMode.FullColor)
			{
				// if the image attributes is null, create one
				//
				if (imgAttributes == null)
				{
					imgAttributes = new ImageAttributes();

					// Track if the image attributes is null
					testNull = true;
				}

				ColorMatrix cm = new ColorMatrix();
				cm.Matrix00 = 1; cm.Matrix11 = 1; cm.Matrix22 = 1;
				// Identity colour matrix with the alpha scaled: a level of 128 gives 0.502.
				cm.Matrix33 = alphaLevel / (float)255; cm.Matrix44 = 1;

				if (colorRenderMode != ColorRenderMode.FullColor)
				{
					// Each output channel becomes half the sum of R, G and B. Pure red gives 0.5
					// grey, and white gives 1.5, clamped to 1. For Monochrome the threshold then
					// pushes every channel to 0 or 1.
					cm.Matrix00 = .5f; cm.Matrix01 = .5f; cm.Matrix02 = .5f;
					cm.Matrix10 = .5f; cm.Matrix11 = .5f; cm.Matrix12 = .5f;
					cm.Matrix20 = .5f; cm.Matrix21 = .5f; cm.Matrix22 = .5f;

					if (colorRenderMode == ColorRenderMode.Monochrome)
						imgAttributes.SetThreshold(.5f);
				}

				imgAttributes.SetColorMatrix(cm);
			}

			if (tile)
			{
				if (!testNull)
				{
					if (imgAttributes == null)
					{
						imgAttributes = new ImageAttributes();
						testNull = true;
					}
				}

				imgAttributes.SetWrapMode(WrapMode.Tile);

				Rectangle destSrc = srcRect;

				TextureBrush tb = new TextureBrush(image, destSrc, imgAttributes);
				// Moves the texture origin to destRect's corner, so tiling starts there rather
				// than at the surface origin.
				tb.TranslateTransform(destRect.Left, destRect.Top);
				g.FillRectangle(tb, destRect);
				tb.Dispose();
            }
            else
            {
                // When stretching larger in either direction, TileFlipXY makes edge pixels sample
                // mirrored image content instead of the empty area outside the image.
                if ((destRect.Width > srcRect.Width) || (destRect.Height > srcRect.Height))
                {

                    if (imgAttributes == null)
                    {
                        imgAttributes = new ImageAttributes();
                        testNull = true;
                    }
                    imgAttributes.SetWrapMode(WrapMode.TileFlipXY);
                }

				// srcRect is not passed to this overload; the margins decide how the whole image
				// fills destRect.
				if (margins != null && !margins.IsEmpty)
				{
					DrawUtility.DrawImage(g, image, destRect, imgAttributes, margins);					
				}
				// Metafiles are not drawn with source and destination rectangles;
				// they are drawn into the destination bounds instead.
				//
				else if (!(image is System.Drawing.Imaging.Metafile))
				{
					g.DrawImage(image, destRect,
					srcRect.X, srcRect.Y, srcRect.Width, srcRect.Height, GraphicsUnit.Pixel, imgAttributes);
				}
				else
				{
					//lets just draw it and let GDI deal with it
					g.DrawImage(image, destRect);
				}
			}

			if (testNull)
				if (imgAttributes != null)
					imgAttributes.Dispose();
		}
		#endregion //DrawImage

		#region AlphaBlendImageAPI
		private static bool AlphaBlendImageAPI(Graphics g, System.Drawing.Image image, Rectangle destRect, Rectangle srcRect, int alphaLevel)
		{
			// The unmanaged-code assertion lets the native blend run for callers without that
			// permission. Any exception, security failures included, gives false, so the caller
			// can draw another way.
			try
			{
				SecurityPermission sp = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
				sp.Assert();
				return UnsafeAlphaBlendImage(g, image, destRect, srcRect, alphaLevel);
			}
			catch
			{
			}
			return false;
		}
		#endregion // AlphaBlendImageAPI

		#region UnsafeAlphaBlendImage
		private static bool UnsafeAlphaBlendImage(Graphics gDest, System.Drawing.Image image, Rectangle destRect, Rectangle srcRect, int alphaLevel)
		{
			// The level is shifted into bits 16 to 23, so 128 gives 0x800000. Zero is replaced by
			// 0xFF0000, the value for 255.
			int sourceConstantAlpha = alphaLevel << 16;
			sourceConstantAlpha = (alphaLevel == 0) ? 0xFF0000 : sourceConstantAlpha;

			Graphics gSource = null;

			IntPtr hdcImage = IntPtr.Zero;
			IntPtr hdcDest = IntPtr.Zero;

			try
			{
				try
				{
					// Any failure here, such as a pixel format Graphics.FromImage rejects, gives
					// false rather than an exception.
					gSource = Graphics.FromImage(image);
					hdcImage = gSource.GetHdc();
					hdcDest = gDest.GetHdc();

					Point[] pts = new Point[]{ destRect.Location };
					// The device context works in device coordinates. Only the location is
					// converted; width and height are passed as given.
					gDest.TransformPoints( CoordinateSpace.Device, CoordinateSpace.World, pts );

					NativeWindowMethods.AlphaBlend(hdcDest,
						pts[0].X, pts[0].Y, destRect.Width, destRect.Height,
						hdcImage,
						srcRect.X, srcRect.Y, srcRect.Width, srcRect.Height, sourceConstantAlpha);

					return true;
				}
				catch
				{
					return false;
				}
			}
			finally
			{
				// Both device contexts are released whether or not the blend worked, because a
				// Graphics cannot draw while its HDC is held.
				if (hdcDest != IntPtr.Zero)
					Utilities.ReleaseGraphicsHdc(gDest, hdcDest);
				if (gSource != null)
				{
					if (hdcImage != IntPtr.Zero)
						Utilities.ReleaseGraphicsHdc(gSource, hdcImage);

					gSource.Dispose();
				}
			}
		}
		#endregion UnsafeAlphaBlendImage

		#region GetImageBackgroundRect
		/// <summary>
		/// Gives the area a background image is laid over, in the control's client coordinates.
		/// Form maps the form's client area here so backgrounds line up across controls. With no
		/// form it falls back to Container, and on any exception to Client. A null control returns
		/// relativeRect.
		/// </summary>
		internal static Rectangle GetImageBackgroundRect(Control control, Rectangle relativeRect, ImageBackgroundOrigin origin)
		{
			if (control == null)
				return relativeRect;

			switch (origin)
			{
				case ImageBackgroundOrigin.Relative:
					return relativeRect;
				case ImageBackgroundOrigin.Form:
					try
					{
						System.Security.Permissions.UIPermission uiPermission = new System.Security.Permissions.UIPermission(System.Security.Permissions.UIPermissionWindow.AllWindows);

						// The permission is asserted only where Utilities.CanAssert allows, and
						// reverted right after FindForm.
						if (Utilities.CanAssert)
							uiPermission.Assert();

						Form form = control.FindForm();
						System.Security.CodeAccessPermission.RevertAssert();

						if (form == null)
							return GetImageBackgroundRect(control, relativeRect, ImageBackgroundOrigin.Container);
						else
						{
							Rectangle formRect = form.RectangleToScreen(form.ClientRectangle);
							return control.RectangleToClient(formRect);
						}
					}
					catch
					{
						return GetImageBackgroundRect(control, relativeRect, ImageBackgroundOrigin.Client);
					}
				case ImageBackgroundOrigin.Container:
					try
					{
						// A null parent makes the next line throw, and the catch then uses the
						// control's own client area.
						Control parent = Utilities.GetParent(control);
						Rectangle parentRect = parent.RectangleToScreen(parent.ClientRectangle);
						return control.RectangleToClient(parentRect);
					}
					catch
					{
						return GetImageBackgroundRect(control, relativeRect, ImageBackgroundOrigin.Client);
					}
				case ImageBackgroundOrigin.Client:
				default:
					return control.ClientRectangle;
			}
		}
		#endregion //GetImageBackgroundRect

		#region DarkDark
		/// <summary>
		/// Gets a <see cref="Color"/> that is light similar to but darker than the specified Color.
		/// </summary>
		/// <param name="baseColor">The base <see cref="Color"/> to use to create the return value.</param>
		/// <returns>Darker version of colorBaseColor when called from a ColorTable object.</returns>
		public static Color DarkDark(Color baseColor)
		{
			// ControlPaint's result may carry another alpha. The base alpha is put back, so a
			// colour at alpha 128 stays at 128.
			Color darkDark = ControlPaint.DarkDark(baseColor);
			return baseColor.A != darkDark.A
				? Color.FromArgb(baseColor.A, darkDark)
				: darkDark;
		}
		#endregion //DarkDark

		#region Dark
		/// <summary>
		/// Gets the color that is dark similar to but lighter than the specified <see cref="Color">Color</see>
		/// </summary>
		/// <param name="baseColor">The base <see cref="Color"/> to use to create the return value.</param>
		/// <returns>Darker version of colorBaseColor when called from a ColorTable object.</returns>
		public static Color Dark(Color baseColor)
		{
			// As in DarkDark, the alpha of baseColor is kept.
			Color dark = ControlPaint.Dark(baseColor);
			return baseColor.A != dark.A
				? Color.FromArgb(baseColor.A, dark)
				: dark;
		}
		#endregion //Dark

		#region LightLight
		/// <summary>
		/// Gets the color that is light similar to but lighter than the specified <see cref="Color"/>.
		/// </summary>
		/// <param name="baseColor">The base <see cref="Color"/> to use to create the return value.</param>
		/// <returns>Lighter version of colorBaseColor when called from a ColorTable object.</returns>
		public static Color LightLight(Color baseColor)
		{
			// As in DarkDark, the alpha of baseColor is kept.
			Color lightLight = ControlPaint.LightLight(baseColor);
			return baseColor.A != lightLight.A
				? Color.FromArgb(baseColor.A, lightLight)
				: lightLight;
		}
		#endregion //LightLight

		#region Light
		/// <summary>
		/// Gets the color that is light similar to but darker than the specified <see cref="Color"/>.
		/// </summary>
		/// <param name="baseColor">The base <see cref="Color"/> to use to create the return value.</param>
		/// <returns>Darker version of colorBaseColor when called from a ColorTable object.</returns>
		public static Color Light(Color baseColor)
		{
			// As in DarkDark, the alpha of baseColor is kept.
			Color light = ControlPaint.Light(baseColor);
			return baseColor.A != light.A
				? Color.FromArgb(baseColor.A, light)
				: light;
		}
		#endregion //Light

		#region GetRoundedRectPath
		/// <summary>
		/// Used to create rounded corners for the specific rectangle.
		/// </summary>
		/// <param name="rect">The rectangle from which the path should be created.</param>
		/// <param name="radius">The radius to use while creating corners.</param>
		/// <returns>The path created.</returns>
		public static GraphicsPath GetRoundedRectPath(Rectangle rect, int radius)
		{
			return DrawUtility.GetRoundedRectPath(rect, radius, Corners.All);
		}

		/// <summary>
		/// Used to create rounded corners for the specific rectangle.
		/// </summary>
		/// <param name="rect">The rectangle from which the path should be created.</param>
		/// <param name="radius">The radius to use while creating corners.</param>
		/// <param name="corners">The corners that should be rounded.</param>
		/// <returns>The path created.</returns>
		public static GraphicsPath GetRoundedRectPath(Rectangle rect, int radius, Corners corners)
		{
			if (radius < 0)
				radius = 0;

			int halfWidth = rect.Width / 2;
			int halfHeight = rect.Height / 2;
			int min = Math.Min(halfWidth, halfHeight);
			int tempRadius = radius;

			if (radius > min)
				tempRadius = min;

			GraphicsPath path = new GraphicsPath();

			// if radius is zero or no corners are passed to be rounded
			//
			if (tempRadius == 0 || corners == Corners.None)
			{
				path.AddRectangle(rect);
				return path;
			}

			// else if rounded corners are to be created
			//
			int diameter = tempRadius * 2;

			bool roundBR;
			bool roundBL;
			bool roundTR;
			bool roundTL;
			int tlRadius;
			int trRadius;
			int blRadius;
			int brRadius;

			// if all corners are passed to be rounded, there is no need to check
			// in the logic below. assume here that all are to be rounded.
			if (corners == Corners.All)
			{
				roundBR = roundBL = roundTR = roundTL = true;
				tlRadius = trRadius = blRadius = brRadius = tempRadius;
			}
			else // else check if they are to be rounded
			{
				roundTL = (corners & Corners.TopLeft) == Corners.TopLeft;
				roundTR = (corners & Corners.TopRight) == Corners.TopRight;
				roundBL = (corners & Corners.BottomLeft) == Corners.BottomLeft;
				roundBR = (corners & Corners.BottomRight) == Corners.BottomRight;
				tlRadius = roundTL ? tempRadius : 0;
				trRadius = roundTR ? tempRadius : 0;
				blRadius = roundBL ? tempRadius : 0;
				brRadius = roundBR ? tempRadius : 0;
			}


			// top
			path.AddLine(rect.Left + tlRadius + 1, rect.Top, rect.Right - trRadius - 1, rect.Top);

			// Adjust top-right corner
			if (roundTR)
				path.AddArc(rect.Right - diameter - 1, rect.Top, diameter, diameter, 270.0f, 90.0f);

			// right
			path.AddLine(rect.Right - 1, rect.Top + trRadius - 1, rect.Right - 1, rect.Bottom - brRadius);

			// Adjust bottom-right corner
			if (roundBR)
				path.AddArc(rect.Right - diameter - 1, rect.Bottom - diameter - 1, diameter, diameter, 0, 90);

			// bottom
			path.AddLine(rect.Right - brRadius - 1, rect.Bottom - 1, rect.Left + blRadius + 1, rect.Bottom - 1);

			// Adjust bottom-left
			if (roundBL)
				path.AddArc(rect.Left, rect.Bottom - diameter - 1, diameter, diameter, 90, 90);

			// left
			path.AddLine(rect.Left, rect.Top + tlRadius - 1, rect.Left, rect.Bottom - blRadius);

			// Adjust top-left corner
			if (roundTL)
				path.AddArc(rect.Left, rect.Top, diameter, diameter, 180, 90);

			return path;
		}

		#endregion //GetRoundedRectPath

		#region FrameRegion
		internal static void FrameRegion(Graphics g, Region region, Brush brush)
		{
			DrawUtility.FrameRegion(g, region, brush, -1);
		}
		/// <summary>
		/// Only a copy is adjusted; region itself is not changed.
		/// </summary>
		internal static void FrameRegion(Graphics g, Region region, Brush brush, int adjustment)
		{
			using (Region framingRegion = region.Clone())
			{
				DrawUtility.AdjustRegion(framingRegion, adjustment);
				// With the default -1 the copy is one pixel smaller. The part of region outside it
				// is a one-pixel band along the inside of the edge, and that band is filled.
				framingRegion.Complement(region);
				g.FillRegion(brush, framingRegion);
			}
		}
		#endregion //FrameRegion

		#region AdjustRegion
		internal static void AdjustRegion(Region region, int adjustment)
		{
			DrawUtility.AdjustRegion(region, adjustment, true, true, true, true);
		}

		/// <summary>
		/// Grows or shrinks region in place on the chosen sides. A negative adjustment shrinks by
		/// intersecting shifted copies, and a positive one grows by uniting them. With all sides,
		/// (0,0,10,10) and -1 gives (1,1,8,8), and +2 gives (-2,-2,14,14). A null region throws;
		/// zero or no sides leaves it unchanged.
		/// </summary>
		internal static void AdjustRegion(Region region, int adjustment, bool adjustLeft, bool adjustTop, bool adjustRight, bool adjustBottom)
		{
			if (region == null)
				throw new ArgumentNullException("region", "A valid 'Region' must be specified.");

			if (adjustment == 0)
				return;

			bool adjustAny = adjustLeft | adjustRight | adjustTop | adjustBottom;

			if (!adjustAny)
				return;

			// The sign is flipped so a positive delta moves a copy inward from the left and top,
			// and andClip picks intersection for shrinking.
			adjustment = adjustment * -1;
			int deltaLeft = !adjustLeft ? 0 : adjustment;
			int deltaTop = !adjustTop ? 0 : adjustment;
			int deltaBottom = !adjustBottom ? 0 : adjustment;
			int deltaRight = !adjustRight ? 0 : adjustment;
			bool andClip = adjustment > 0;

			using (Region tempRegion = region.Clone())
			{
				if (adjustLeft | adjustTop)
				{
					tempRegion.Translate(deltaLeft, deltaTop);

					if (andClip)
						region.Intersect(tempRegion);
					else
						region.Union(tempRegion);

					// Each shift is undone before the next, so every diagonal starts from the
					// original position.
					tempRegion.Translate(-deltaLeft, -deltaTop);
				}

				if (adjustRight | adjustTop)
				{
					tempRegion.Translate(-deltaRight, deltaTop);

					if (andClip)
						region.Intersect(tempRegion);
					else
						region.Union(tempRegion);

					tempRegion.Translate(deltaRight, -deltaTop);
				}

				if (adjustRight | adjustBottom)
				{
					tempRegion.Translate(-deltaRight, -deltaBottom);

					if (andClip)
						region.Intersect(tempRegion);
					else
						region.Union(tempRegion);

					tempRegion.Translate(deltaRight, deltaBottom);
				}

				if (adjustLeft | adjustBottom)
				{
					tempRegion.Translate(deltaLeft, -deltaBottom);

					if (andClip)
						region.Intersect(tempRegion);
					else
						region.Union(tempRegion);

					tempRegion.Translate(-deltaLeft, deltaBottom);
				}
			}
		}
		#endregion //AdjustRegion

		#region MakeOpaque
		internal static Color MakeOpaque(Color color)
		{
			// Color.Empty is returned as is rather than turning into opaque black.
			if (color.A == 255 || color.IsEmpty)
				return color;

			return Color.FromArgb(255, color.R, color.G, color.B);
		}
		#endregion //MakeOpaque

		#region DrawBorders
		internal static void DrawBorders(
			Graphics gr,
			UIElementBorderStyle style,
			Border3DSide sides,
			Color borderColor,
			Color borderColor2,
			Color borderColor3DBase,
			Rectangle rect,
			Rectangle invalidRect,
			bool flatMode,
			IDrawCache drawCache,
			bool isPrint )
		{
			DrawUtility.DrawBorders(gr, style, sides, Corners.All,
				borderColor, borderColor2, borderColor3DBase,
				rect, invalidRect, flatMode, drawCache, isPrint);
		}
		#endregion //DrawBorders
    }

	#endregion //DrawUtility
}
