using System.Drawing;
using Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords;

namespace Infragistics.Documents.Core
{
	internal static partial class Utilities
	{
		/// <summary>
		/// Reads an Office Art colour ([MS-ODRAW] OfficeArtCOLORREF) with its opacity (a 16.16 fixed-point fraction,
		/// opaque when absent): red, green and blue in the low three bytes, and in the high byte the flags that say the
		/// colour is instead an index of the palette (fPaletteIndex, 0x01: red and green hold the index), of the
		/// colour scheme (fSchemeIndex, 0x08: red holds it) or of the system colours (fSysIndex, 0x10: red holds it).
		/// Exactly one of the results has a value, none without a colour.
		/// </summary>
		public static void DecodeEscherColor( uint? color, uint? opacity, out Color? value, out byte? paletteIndex, out EscherSysIndex? sysIndex, out short? schemeIndex )
		{
			value = null;
			paletteIndex = null;
			sysIndex = null;
			schemeIndex = null;

			if ( color.HasValue == false )
				return;

			uint colorRef = color.Value;
			byte red = (byte)colorRef;
			byte flags = (byte)( colorRef >> 24 );

			if ( ( flags & 0x10 ) != 0 )
			{
				sysIndex = (EscherSysIndex)red;
			}
			else if ( ( flags & 0x08 ) != 0 )
			{
				schemeIndex = red;
			}
			else if ( ( flags & 0x01 ) != 0 )
			{
				paletteIndex = red;
			}
			else
			{
				int alpha = 255;
				if ( opacity.HasValue )
					alpha = (int)System.Math.Max( 0, System.Math.Min( 255, ( (long)opacity.Value * 255 + 0x8000 ) / 0x10000 ) );

				value = Color.FromArgb( alpha, red, (byte)( colorRef >> 8 ), (byte)( colorRef >> 16 ) );
			}
		}
	}
}
