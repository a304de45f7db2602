/*
 * Represents a color attribute that is either an explicit RRGGBB value or the keyword auto.
 * TryParse checks for the keyword first and then the hex form, and returns null when neither
 * matches; Parse turns that null into a format exception. Equality, hashing and ToString all
 * branch on which nullable field is set, and IsAuto and IsRGB expose that choice to callers.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
    using Infragistics.Documents.Core;

    internal struct ST_HexColor
    {
        #region Member Variables

        /// <summary>
        /// The constructors set one of these fields. A default instance leaves both null: it
        /// reports neither IsAuto nor IsRGB, prints an empty string and hashes to 0.
        /// </summary>
        private readonly ST_HexColorRGB? _value1;
        private readonly ST_HexColorAuto? _value2;

        #endregion // Member Variables

        #region Constructors

        public ST_HexColor( ST_HexColorRGB value )
        {
            _value1 = value;
            _value2 = null;
        }

        public ST_HexColor( ST_HexColorAuto value )
        {
            _value1 = null;
            _value2 = value;
        }

        #endregion // Constructors

        #region Equality

        public override bool Equals( object obj )
        {
            {
                ST_HexColor? v = obj as ST_HexColor?;
                if ( v == null )
                    return false;

                return this == v.GetValueOrDefault();
            }
        }

        public override int GetHashCode()
        {
            // Uses the hash of whichever form is set; an RGB value hashes to its packed 0xRRGGBB
            // integer.
            return ( _value1 != null )
                ? _value1.GetValueOrDefault().GetHashCode()
                : ( _value2 != null )
                    ? _value2.GetValueOrDefault().GetHashCode()
                    : 0;
        }

        #endregion // Equality

        #region Parse/TryParse

        public static ST_HexColor Parse( string value )
        {
            var v = TryParse( value );
            return v.HasValue
                ? v.GetValueOrDefault()
                : throw value.CreateFormatException<ST_HexColor>();
        }

        public static ST_HexColor? TryParse( string value )
        {
            {
                // The exact, case-sensitive keyword "auto" is matched first; any other string goes
                // to the hex parser.
                var v = ST_HexColorAuto.TryParse( value );
                if ( v != null )
                    return (ST_HexColor)( v.GetValueOrDefault() );
            }

            {
                var v = ST_HexColorRGB.TryParse( value );
                if ( v != null )
                    return (ST_HexColor)( v.GetValueOrDefault() );
            }

            return null;
        }

        #endregion // Parse/TryParse

        #region ToString

        public override string ToString()
        {
            if ( _value1 != null )
                return _value1.GetValueOrDefault().ToString();

            if ( _value2 != null )
                return _value2.GetValueOrDefault().ToString();

            return string.Empty;
        }

        #endregion // ToString

        #region Operators

        public static bool operator ==( ST_HexColor a, ST_HexColor b )
        {
            // Lifted nullable comparison treats two nulls as equal. So an RGB color equals only
            // another RGB color with the same components, and any two auto values are equal.
            return a._value1 == b._value1 && a._value2 == b._value2;
        }

        public static bool operator !=( ST_HexColor a, ST_HexColor b )
        {
            return !( a == b );
        } 

        #endregion // Operators

        #region Conversion

        public static implicit operator ST_HexColor( ST_HexColorRGB value )
        {
            return new ST_HexColor( value );
        }

        public static explicit operator ST_HexColorRGB( ST_HexColor value )
        {
            // Throws InvalidOperationException when the color is auto or default; test IsRGB
            // before casting.
            return value._value1.Value;
        }

        public static implicit operator ST_HexColor( ST_HexColorAuto value )
        {
            return new ST_HexColor( value );
        }

        #endregion // Conversion

        /// <summary>
        /// Gets a value that determines if this color is represented by an auto value.
        /// </summary>
        public bool IsAuto
        {
            get
            {
                return _value2 != null;
            }
        }

        /// <summary>
        /// Gets a value that determines if this color is represented by an RGB value.
        /// </summary>
        public bool IsRGB
        {
            get
            {
                return _value1 != null;
            }
        }
    }
}
