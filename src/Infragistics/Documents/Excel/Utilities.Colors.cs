using System;
using System.Drawing;

namespace Infragistics.Documents.Excel
{
	// The color helpers of the object model and the serialization. The object model stores System.Drawing colors, so
	// a color's stored and native forms are the same.
	internal static partial class Utilities
	{
		/// <summary>
		/// The color of a 32-bit ARGB value (the rgb attribute of a color element).
		/// </summary>
		internal static Color ColorFromArgb( int argb )
		{
			return Color.FromArgb( argb );
		}

		/// <summary>
		/// The 32-bit ARGB value of a color.
		/// </summary>
		internal static int ColorToArgb( Color color )
		{
			return color.ToArgb();
		}

		/// <summary>
		/// Whether the color is a system color (it has no fixed value; the files name it by index).
		/// </summary>
		internal static bool ColorIsSystem( Color color )
		{
			return color.IsSystemColor;
		}

		/// <summary>
		/// The color as HTML writes it (#RRGGBB), as the VML attributes take it.
		/// </summary>
		internal static string ColorToHtml( Color color )
		{
			return "#" + color.R.ToString( "X2" ) + color.G.ToString( "X2" ) + color.B.ToString( "X2" );
		}

		internal static Color ToNative( Color color )
		{
			return color;
		}

		internal static Color ToStorage( this Color color )
		{
			return color;
		}

		// The hue, luminance and saturation scale of the spreadsheet applications' color dialogs and the DrawingML
		// transforms: each from 0 to 240 (HLSMAX), the RGB channels from 0 to 255; a gray has the undefined hue 160.
		private const int HLSMAX = 240;
		private const int RGBMAX = 255;
		private const int UNDEFINED_HUE = HLSMAX * 2 / 3;

		/// <summary>
		/// The hue, luminance and saturation (0 to 240) of a color.
		/// </summary>
		internal static void ConvertRGBToHLS( Color color, out int hue, out int lum, out int sat )
		{
			int r = color.R;
			int g = color.G;
			int b = color.B;
			int max = Math.Max( Math.Max( r, g ), b );
			int min = Math.Min( Math.Min( r, g ), b );

			lum = ( ( ( max + min ) * HLSMAX ) + RGBMAX ) / ( 2 * RGBMAX );

			if ( max == min )
			{
				sat = 0;
				hue = UNDEFINED_HUE;
				return;
			}

			if ( lum <= HLSMAX / 2 )
				sat = ( ( ( max - min ) * HLSMAX ) + ( ( max + min ) / 2 ) ) / ( max + min );
			else
				sat = ( ( ( max - min ) * HLSMAX ) + ( ( 2 * RGBMAX - max - min ) / 2 ) ) / ( 2 * RGBMAX - max - min );

			int rdelta = ( ( ( max - r ) * ( HLSMAX / 6 ) ) + ( ( max - min ) / 2 ) ) / ( max - min );
			int gdelta = ( ( ( max - g ) * ( HLSMAX / 6 ) ) + ( ( max - min ) / 2 ) ) / ( max - min );
			int bdelta = ( ( ( max - b ) * ( HLSMAX / 6 ) ) + ( ( max - min ) / 2 ) ) / ( max - min );

			if ( r == max )
				hue = bdelta - gdelta;
			else if ( g == max )
				hue = ( HLSMAX / 3 ) + rdelta - bdelta;
			else
				hue = ( ( 2 * HLSMAX ) / 3 ) + gdelta - rdelta;

			if ( hue < 0 )
				hue += HLSMAX;
			if ( hue > HLSMAX )
				hue -= HLSMAX;
		}

		/// <summary>
		/// The opaque color of a hue, luminance and saturation (0 to 240).
		/// </summary>
		internal static Color ConvertHLSToRGB( int hue, int lum, int sat )
		{
			int r, g, b;

			if ( sat == 0 )
			{
				r = g = b = ( lum * RGBMAX ) / HLSMAX;
			}
			else
			{
				int magic2 = lum <= HLSMAX / 2
					? ( lum * ( HLSMAX + sat ) + ( HLSMAX / 2 ) ) / HLSMAX
					: lum + sat - ( ( lum * sat ) + ( HLSMAX / 2 ) ) / HLSMAX;
				int magic1 = 2 * lum - magic2;

				r = ( Utilities.HueToRGB( magic1, magic2, hue + ( HLSMAX / 3 ) ) * RGBMAX + ( HLSMAX / 2 ) ) / HLSMAX;
				g = ( Utilities.HueToRGB( magic1, magic2, hue ) * RGBMAX + ( HLSMAX / 2 ) ) / HLSMAX;
				b = ( Utilities.HueToRGB( magic1, magic2, hue - ( HLSMAX / 3 ) ) * RGBMAX + ( HLSMAX / 2 ) ) / HLSMAX;
			}

			return Color.FromArgb( 255,
				Math.Max( 0, Math.Min( RGBMAX, r ) ),
				Math.Max( 0, Math.Min( RGBMAX, g ) ),
				Math.Max( 0, Math.Min( RGBMAX, b ) ) );
		}

		private static int HueToRGB( int n1, int n2, int hue )
		{
			if ( hue < 0 )
				hue += HLSMAX;
			if ( hue > HLSMAX )
				hue -= HLSMAX;

			if ( hue < HLSMAX / 6 )
				return n1 + ( ( ( n2 - n1 ) * hue + ( HLSMAX / 12 ) ) / ( HLSMAX / 6 ) );
			if ( hue < HLSMAX / 2 )
				return n2;
			if ( hue < ( HLSMAX * 2 ) / 3 )
				return n1 + ( ( ( n2 - n1 ) * ( ( ( HLSMAX * 2 ) / 3 ) - hue ) + ( HLSMAX / 12 ) ) / ( HLSMAX / 6 ) );

			return n1;
		}

		/// <summary>
		/// The color lightened (tint above 0) or darkened (below 0) in its luminance as a cell color's tint does
		/// (ECMA-376 Part 1, 18.8.19); a DrawingML tint of n percent is the tint 1 - n/100.
		/// </summary>
		internal static Color ApplyTint( Color color, double tint )
		{
			return WorkbookColorInfo.ApplyTint( color, tint );
		}

		/// <summary>
		/// The color mixed with black, the part of the color kept given from 0 to 1 (DrawingML shade, 20.1.2.3.31).
		/// </summary>
		internal static Color ApplyShade( Color color, double shade )
		{
			return WorkbookColorInfo.ApplyShade( color, shade );
		}

		/// <summary>
		/// The color as the RGB color it shows in the workbook (theme, transform and tint applied), as a copy that keeps
		/// its source's look takes it; null and the automatic color stay.
		/// </summary>
		internal static WorkbookColorInfo ToResolved( WorkbookColorInfo colorInfo, Workbook workbook )
		{
			if ( colorInfo == null || colorInfo.IsAutomatic )
				return colorInfo;

			return new WorkbookColorInfo( colorInfo.GetResolvedColorInternal( workbook, true, false ) );
		}
	}
}
