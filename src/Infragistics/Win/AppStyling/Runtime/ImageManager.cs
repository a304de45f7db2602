using System;
using System.Drawing;
using Infragistics.Shared;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Recolours the images of a style library for the library generator.
	/// </summary>
	internal static class ImageManager
	{
		/// <summary>
		/// Returns a copy of the image in which every pixel keeps its brightness and alpha and takes the
		/// specified hue and saturation; null when there is no image.
		/// </summary>
		internal static Bitmap CreateAdjustedBitmap( Image image, int hue, float saturation )
		{
			if ( image == null )
				return null;

			Bitmap bitmap = new Bitmap( image );

			for ( int y = 0; y < bitmap.Height; y++ )
			{
				for ( int x = 0; x < bitmap.Width; x++ )
				{
					Color pixel = bitmap.GetPixel( x, y );
					Color color = XPItemColor.ColorFromHLS( hue, pixel.GetBrightness(), saturation );
					bitmap.SetPixel( x, y, Color.FromArgb( pixel.A, color ) );
				}
			}

			return bitmap;
		}
	}
}
