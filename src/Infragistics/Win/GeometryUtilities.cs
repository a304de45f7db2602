using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	internal static partial class GeometryUtilities
	{
		#region Rotation


		/// <summary>
		/// Calculates a Point on an ellipse
		/// </summary>
		/// <param name="rect"></param>
		/// <param name="angleInRadians"></param>
		/// <returns></returns>
		internal static PointF GetPointOnEllipse( RectangleF rect, double angleInRadians )
		{
			// RectangleF.IsEmpty is true for a zero or negative width or height, so the location
			// comes back unchanged and heightFromCenter is never zero in the slope ratio below.
			if ( rect.IsEmpty )
				return rect.Location;

			float widthFromCenter = rect.Width / 2;
			float heightFromCenter = rect.Height / 2;
			double cosValue = Math.Cos( angleInRadians );
			double sinValue = Math.Sin( angleInRadians );
			// The result is where a ray from the centre at this angle meets the ellipse. Screen y
			// grows downward, so positive angles turn clockwise. Near 90 or 270 degrees the slope
			// becomes very large, x tends to 0 and the point tends to the top or bottom edge.
			double slope = sinValue / cosValue;

			// apply aspect ratio as cos(x)/sin(x) on a unit circle actually forms an ellipse
			double slopeRatio = slope * widthFromCenter / heightFromCenter;

			// Scaled so that (xOffset / half width)^2 + (yOffset / half height)^2 equals 1.
			// Example: rect 0,0,100,50 at 45 degrees gives slopeRatio 2, x about 0.447 and a point
			// of about (72.4, 47.4).
			double x = 1.0 / Math.Sqrt( 1 + ( slopeRatio * slopeRatio ) );

			// the center of the rectangle is the center of the circle
			PointF centerOfRect = new PointF( rect.Left + widthFromCenter, rect.Top + heightFromCenter );

			// micro-optimization - calculate the x & y offsetts to add by multiplying by elements that will in the end
			// boil down to being 1 or -1
			double xOffset = widthFromCenter * x * Math.Sign( cosValue );
			// Sign(cos) times the sign of slopeRatio equals the sign of sin, so the point lands in
			// the correct quadrant.
			double yOffset = heightFromCenter * x * slopeRatio * Math.Sign( cosValue );
			return PointF.Add( centerOfRect, new SizeF( ( float )xOffset, ( float )yOffset ) );
		}

		/// <summary>
		/// Converts degrees to radians
		/// </summary>
		/// <param name="degrees"></param>
		/// <returns></returns>
		internal static double RadiansFromDegrees( float degrees )
		{
			return degrees * GeometryUtilities.RADIANS_PER_DEGREE;
		}

		#endregion Rotation

		#region Misc

		/// <summary>
		/// Trims the parts of the image that have the specified back color. Returns null when
		/// the image contains nothing but the back color.
		/// </summary>
		/// <param name="originalImage"></param>
		/// <param name="backColor"></param>
		internal static Bitmap TrimImage( Bitmap originalImage, Color backColor )
		{
			int width = originalImage.Width;
			int height = originalImage.Height;
			int left = width - 1;
			int right = 0;
			int top = height - 1;
			int bottom = 0;
			bool hasContent = false;

			// left and top start at the far edge and right and bottom start at 0, so the first
			// content pixel found sets all four bounds.
			for ( int x = 0; x < width; x++ )
			{
				for ( int y = 0; y < height; y++ )
				{
					Color pixelColor = originalImage.GetPixel( x, y );
					if ( !Infragistics.Win.UltraImageEditor.ColorSelector.IsSameColor( backColor, pixelColor ) )
					{
						left = Math.Min( left, x );
						right = Math.Max( right, x );
						top = Math.Min( top, y );
						bottom = Math.Max( bottom, y );
						hasContent = true;
					}
				}
			}

			// Null is returned when every pixel matched backColor.
			if ( !hasContent )
				return null;

			// The bounds are inclusive pixel indices. Content in columns 2 through 5 gives a width
			// of 4.
			int trimmedWidth = right - left + 1;
			int trimmedHeight = bottom - top + 1;
			Rectangle sourceRect = new Rectangle( left, top, trimmedWidth, trimmedHeight );
			Rectangle destRect = new Rectangle( 0, 0, trimmedWidth, trimmedHeight );

			// When nothing can be trimmed, the same Bitmap instance is returned rather than a
			// copy. Callers must not dispose the original if they keep the result.
			if ( originalImage.Size != destRect.Size )
			{
				Bitmap trimmedImage = new Bitmap( trimmedWidth, trimmedHeight );
				using ( Graphics graphics = Graphics.FromImage( trimmedImage ) )
				{
					graphics.DrawImage( originalImage, destRect, sourceRect, GraphicsUnit.Pixel );
				}

				return trimmedImage;
			}

			return originalImage;
		}


		/// <summary>
		/// Calculates the font size that should be used to specify the correct height in pixels.
		/// </summary>
		/// <param name="fontHeightInPixels">the desired height</param>
		/// <returns></returns>
		internal static float GetFontSizeInPointsToFitHeightInPixels( int fontHeightInPixels )
		{
			float currentSystemDPI = DpiUtilities.GetSystemDpi();

			// First we need to convert the desired height in pixels to a point size at the current system
			// dpi.
			// Since there are 72 points per 1 inch, we can use the following equation.
			float fontSizeInPoints = fontHeightInPixels * ( 72f / currentSystemDPI );

			// At 96 DPI, 16 pixels gives 12 points. At 120 DPI, 16 pixels gives 9.6 points.
			return fontSizeInPoints;
		}
		#endregion Misc
	}
}
