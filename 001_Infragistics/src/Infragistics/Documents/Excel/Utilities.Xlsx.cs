using System;
using System.Drawing;
using System.Globalization;

namespace Infragistics.Documents.Excel
{
	// Written from their callers (the .xlsx part managers - cells, comments, panes, selections, external links -, the
	// load and save managers, the BIFF8 window records, the shape anchors): the A1 address of one cell, the rectangle
	// of bounds read from a file, distances in twips as EMUs, and the copy of one cell format value.
	internal static partial class Utilities
	{
		#region ParseA1CellAddress

		/// <summary>
		/// Reads an A1 address of one cell (column letters then the row number, each optionally after a '$'). False,
		/// with both indexes -1, when the text is no such address or names a cell outside the format's sheets.
		/// </summary>
		internal static bool ParseA1CellAddress( string address, WorkbookFormat format, CultureInfo culture, out short columnIndex, out int rowIndex )
		{
			columnIndex = -1;
			rowIndex = -1;

			if ( string.IsNullOrEmpty( address ) )
				return false;

			int position = 0;
			int length = address.Length;

			if ( address[ position ] == '$' )
				position++;

			int column = 0;
			int columnStart = position;
			int maxColumnCount = Workbook.GetMaxColumnCount( format );
			for ( ; position < length; position++ )
			{
				char letter = address[ position ];
				if ( 'a' <= letter && letter <= 'z' )
					letter = (char)( letter - 'a' + 'A' );

				if ( letter < 'A' || 'Z' < letter )
					break;

				column = ( column * 26 ) + ( letter - 'A' + 1 );
				if ( column > maxColumnCount )
					return false;
			}

			if ( position == columnStart )
				return false;

			if ( position < length && address[ position ] == '$' )
				position++;

			int row = 0;
			int rowStart = position;
			int maxRowCount = Workbook.GetMaxRowCount( format );
			for ( ; position < length; position++ )
			{
				char digit = address[ position ];
				if ( digit < '0' || '9' < digit )
					return false;

				row = ( row * 10 ) + ( digit - '0' );
				if ( row > maxRowCount )
					return false;
			}

			if ( position == rowStart || row == 0 )
				return false;

			columnIndex = (short)( column - 1 );
			rowIndex = row - 1;
			return true;
		}

		#endregion // ParseA1CellAddress

		#region CreateRectangle

		/// <summary>
		/// The rectangle of bounds given by their left, top, width and height.
		/// </summary>
		internal static Rectangle CreateRectangle( int x, int y, int width, int height )
		{
			return new Rectangle( x, y, width, height );
		}

		#endregion // CreateRectangle

		#region TwipsToEMU

		/// <summary>
		/// A distance in twips as English Metric Units (the DrawingML coordinates).
		/// </summary>
		internal static long TwipsToEMU( double twips )
		{
			return Infragistics.Documents.Core.Utilities.TwipsToEMU( twips );
		}

		#endregion // TwipsToEMU

		#region CopyCellFormatValue

		/// <summary>
		/// Sets one value of the target format to the source format's value.
		/// </summary>
		internal static void CopyCellFormatValue( WorksheetCellFormatData source, WorksheetCellFormatData target, CellFormatValue value )
		{
			target.SetValue( value, source.GetValue( value ) );
		}

		/// <summary>
		/// Sets one value of the target format (a proxy: a table area's or a style's format) to the source format's value.
		/// </summary>
		internal static void CopyCellFormatValue( WorksheetCellFormatData source, WorksheetCellFormatProxy target, CellFormatValue value )
		{
			target.SetValue( value, source.GetValue( value ) );
		}

		#endregion // CopyCellFormatValue

		#region Booleans

		/// <summary>
		/// The defaultable boolean of a value read from a file.
		/// </summary>
		internal static ExcelDefaultableBoolean ToDefaultableBoolean( bool value )
		{
			return value ? ExcelDefaultableBoolean.True : ExcelDefaultableBoolean.False;
		}

		/// <summary>
		/// The boolean of a defaultable boolean; null for Default (the attribute is left out).
		/// </summary>
		internal static bool? ToBoolean( ExcelDefaultableBoolean value )
		{
			switch ( value )
			{
				case ExcelDefaultableBoolean.True:
					return true;

				case ExcelDefaultableBoolean.False:
					return false;

				default:
					return null;
			}
		}

		#endregion // Booleans

		#region EnsureMagnificationIsValid

		/// <summary>
		/// Brings a zoom read from a file into the range a worksheet's display options take (10 to 400 percent).
		/// </summary>
		internal static void EnsureMagnificationIsValid( ref int magnification )
		{
			magnification = Math.Max( 10, Math.Min( 400, magnification ) );
		}

		#endregion // EnsureMagnificationIsValid

		#region RoundUpToMultiple

		/// <summary>
		/// The smallest multiple of <paramref name="multiple"/> that is not below <paramref name="value"/>.
		/// </summary>
		internal static int RoundUpToMultiple( int value, int multiple )
		{
			int remainder = value % multiple;
			return remainder == 0 ? value : value + multiple - remainder;
		}

		#endregion // RoundUpToMultiple

		#region HLS

		// Hue, luminance and saturation on the scale of 0 to 240 the DrawingML colour transforms (hueMod, lumMod, satOff,
		// ...) are computed on; a hue of 240 is a hue of 0.
		private const int HLSMax = 240;
		private const int RGBMax = 255;

		/// <summary>
		/// The hue, luminance and saturation of a color, each from 0 to 240.
		/// </summary>
		internal static void ConvertRGBToHLS( Color color, out int hue, out int luminance, out int saturation )
		{
			int max = Math.Max( color.R, Math.Max( color.G, color.B ) );
			int min = Math.Min( color.R, Math.Min( color.G, color.B ) );

			luminance = ( ( ( max + min ) * HLSMax ) + RGBMax ) / ( 2 * RGBMax );

			if ( max == min )
			{
				// A gray has no hue or saturation.
				hue = 0;
				saturation = 0;
				return;
			}

			int delta = max - min;
			if ( luminance <= HLSMax / 2 )
				saturation = ( ( delta * HLSMax ) + ( ( max + min ) / 2 ) ) / ( max + min );
			else
				saturation = ( ( delta * HLSMax ) + ( ( ( 2 * RGBMax ) - max - min ) / 2 ) ) / ( ( 2 * RGBMax ) - max - min );

			double redDelta = ( ( ( max - color.R ) * ( HLSMax / 6.0 ) ) + ( delta / 2.0 ) ) / delta;
			double greenDelta = ( ( ( max - color.G ) * ( HLSMax / 6.0 ) ) + ( delta / 2.0 ) ) / delta;
			double blueDelta = ( ( ( max - color.B ) * ( HLSMax / 6.0 ) ) + ( delta / 2.0 ) ) / delta;

			double h;
			if ( color.R == max )
				h = blueDelta - greenDelta;
			else if ( color.G == max )
				h = ( HLSMax / 3.0 ) + redDelta - blueDelta;
			else
				h = ( ( 2 * HLSMax ) / 3.0 ) + greenDelta - redDelta;

			if ( h < 0 )
				h += HLSMax;

			if ( h > HLSMax )
				h -= HLSMax;

			hue = (int)Math.Round( h ) % HLSMax;
		}

		/// <summary>
		/// The color of a hue, luminance and saturation, each from 0 to 240.
		/// </summary>
		internal static Color ConvertHLSToRGB( int hue, int luminance, int saturation )
		{
			if ( saturation == 0 )
			{
				int gray = ( luminance * RGBMax ) / HLSMax;
				return Color.FromArgb( gray, gray, gray );
			}

			double magic2;
			if ( luminance <= HLSMax / 2 )
				magic2 = ( luminance * ( HLSMax + saturation ) + ( HLSMax / 2.0 ) ) / HLSMax;
			else
				magic2 = luminance + saturation - ( ( ( luminance * saturation ) + ( HLSMax / 2.0 ) ) / HLSMax );

			double magic1 = ( 2 * luminance ) - magic2;

			int red = ToRGBComponent( HueToRGB( magic1, magic2, hue + ( HLSMax / 3.0 ) ) );
			int green = ToRGBComponent( HueToRGB( magic1, magic2, hue ) );
			int blue = ToRGBComponent( HueToRGB( magic1, magic2, hue - ( HLSMax / 3.0 ) ) );
			return Color.FromArgb( red, green, blue );
		}

		private static double HueToRGB( double n1, double n2, double hue )
		{
			if ( hue < 0 )
				hue += HLSMax;

			if ( hue > HLSMax )
				hue -= HLSMax;

			if ( hue < HLSMax / 6.0 )
				return n1 + ( ( ( n2 - n1 ) * hue + ( HLSMax / 12.0 ) ) / ( HLSMax / 6.0 ) );

			if ( hue < HLSMax / 2.0 )
				return n2;

			if ( hue < ( HLSMax * 2 ) / 3.0 )
				return n1 + ( ( ( n2 - n1 ) * ( ( ( HLSMax * 2 ) / 3.0 ) - hue ) + ( HLSMax / 12.0 ) ) / ( HLSMax / 6.0 ) );

			return n1;
		}

		private static int ToRGBComponent( double value )
		{
			return Math.Max( 0, Math.Min( RGBMax, (int)( ( value * RGBMax + ( HLSMax / 2.0 ) ) / HLSMax ) ) );
		}

		/// <summary>
		/// The color lightened toward white (ECMA-376 Part 1, 18.8.19: L * (1 - tint) + tint on the luminance, tint from
		/// 0 to 1); the alpha is kept.
		/// </summary>
		internal static Color ApplyTint( Color color, double tint )
		{
			int hue, luminance, saturation;
			Utilities.ConvertRGBToHLS( color, out hue, out luminance, out saturation );

			double newLuminance = ( luminance * ( 1 - tint ) ) + ( HLSMax * tint );
			luminance = (int)Math.Max( 0, Math.Min( HLSMax, MathUtilities.MidpointRoundingAwayFromZero( newLuminance ) ) );

			return Color.FromArgb( color.A, Utilities.ConvertHLSToRGB( hue, luminance, saturation ) );
		}

		/// <summary>
		/// The color darkened toward black (ECMA-376 Part 1, 20.1.2.3.31 shade: the part of the color kept, from 0 to 1);
		/// the alpha is kept.
		/// </summary>
		internal static Color ApplyShade( Color color, double shade )
		{
			return Color.FromArgb( color.A,
				(int)Math.Max( 0, Math.Min( RGBMax, MathUtilities.MidpointRoundingAwayFromZero( color.R * shade ) ) ),
				(int)Math.Max( 0, Math.Min( RGBMax, MathUtilities.MidpointRoundingAwayFromZero( color.G * shade ) ) ),
				(int)Math.Max( 0, Math.Min( RGBMax, MathUtilities.MidpointRoundingAwayFromZero( color.B * shade ) ) ) );
		}

		#endregion // HLS
	}
}
