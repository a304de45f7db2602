/*
 * Stores a color as three bytes and converts it to and from six-digit hexadecimal text and
 * System.Drawing.Color. TryParse reads the text as a hexadecimal int and splits its low 24 bits
 * into red, green and blue; ToString writes the bytes back as uppercase two-digit hex. The Color
 * conversion always produces full opacity, so an incoming Color loses its alpha.
 */
#region Using directives

using System.Collections.Generic;
using System.Globalization;

using Infragistics.Documents.Excel;
using Infragistics.Documents.Core;
using System.Diagnostics.Contracts;
using System.Drawing;

#endregion // Using directives

namespace Infragistics.Documents.OfficeOpenXml.Core
{
    /// <summary>
    /// Represents the hex color type. (RRGGBB)
    /// </summary>
	internal struct ST_HexColorRGB
    {
        #region Member Variables

        internal static readonly ST_HexColorRGB Empty = new ST_HexColorRGB();

        private readonly byte _r;
        private readonly byte _g;
        private readonly byte _b;

        #endregion // Member Variables

        #region Constructor

        public ST_HexColorRGB( Color color )
            : this( color.R, color.G, color.B )
        {
        }

        public ST_HexColorRGB( byte r, byte g, byte b )
        {
            _r = r;
            _g = g;
            _b = b;
        }

        #endregion // Constructor

        #region Equality

        public override bool Equals( object obj )
        {
            {
                var v = obj as ST_HexColorRGB?;
                if ( v == null )
                    return false;

                return this == v.GetValueOrDefault();
            }
        }

        public override int GetHashCode()
        {
            // Packs the components as 0xRRGGBB, so distinct colors get distinct hash codes.
            return ( _r << 16 ) | ( _g << 8 ) | _b;
        }

        #endregion // Equality

        #region Parse/TryParse

        public static ST_HexColorRGB Parse( string value )
        {
            var v = TryParse( value );
            return v.HasValue
                ? v.GetValueOrDefault()
                : throw value.CreateFormatException<ST_HexColorRGB>();
        }

        public static ST_HexColorRGB? TryParse( string value )
        {
            int intValue;
            // NumberStyles.HexNumber accepts upper- or lower-case digits and surrounding
            // whitespace, but no 0x or # prefix.
            if ( !int.TryParse( value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out intValue ) )
                return null;

            // Example: "FF8000" parses to 0xFF8000, giving red 255, green 128 and blue 0. Any bits
            // above the low 24 are masked away.
            var component1 = (byte)( ( intValue & 0xFF0000 ) >> 16 );
            var component2 = (byte)( ( intValue & 0x00FF00 ) >> 8 );
            var component3 = (byte)( intValue & 0x0000FF );

            return new ST_HexColorRGB( component1, component2, component3 );
        }

        #endregion // Parse/TryParse

        #region ToString
        
        public override string ToString( )
        {
            // X2 pads each byte to two uppercase digits, so the example above writes back as
            // "FF8000", and input "ff8000" comes back uppercased.
            return _r.ToString( "X2", CultureInfo.InvariantCulture ) +
                _g.ToString( "X2", CultureInfo.InvariantCulture ) +
                _b.ToString( "X2", CultureInfo.InvariantCulture );
        }

        #endregion // ToString

        #region Operators

        public static bool operator ==( ST_HexColorRGB a, ST_HexColorRGB b )
        {
            return  a._r == b._r &&
                    a._g == b._g &&
                    a._b == b._b;
        }

        public static bool operator !=( ST_HexColorRGB a, ST_HexColorRGB b )
        {
            return !( a == b );
        }

        #endregion // Operators

        #region Conversion

		public static implicit operator Color( ST_HexColorRGB value )
		{
			return value.Color;
		}

		public static implicit operator ST_HexColorRGB( Color value )
        {
			return new ST_HexColorRGB( value.R, value.G, value.B );
		}


		#endregion // Conversion
		#region Color
		/// <summary>
		/// Gets the fully opaque System.Drawing.Color with this instance's RGB composition.
		/// </summary>
		public Color Color
		{
			get
			{
				return Color.FromArgb( 0xFF, _r, _g, _b );
			}
		}

        #endregion Color

        public string ToXLSX()
        {
            return ToString();
        }
    }
}
