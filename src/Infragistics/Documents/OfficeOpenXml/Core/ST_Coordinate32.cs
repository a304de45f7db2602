/*
 * Represents a 32-bit coordinate that is either a bare integer (ST_Coordinate32Unqualified) or a
 * universal measure. TryParse tries the integer reading before the measure, and Parse turns a null
 * result into a format exception. ToString and GetEmus act on whichever field is set. Implicit
 * conversions from int, the unqualified type and the measure let callers assign plain values
 * directly.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
    using Infragistics.Documents.Core;

    internal struct ST_Coordinate32
    {
        #region Member Variables

        /// <summary>
        /// At most one of these is non-null after construction; a default instance has both null.
        /// </summary>
        private ST_Coordinate32Unqualified? _value1;
        private ST_UniversalMeasure? _value2;

        #endregion // Member Variables

        #region Constructors

        public ST_Coordinate32( ST_Coordinate32Unqualified value )
        {
            _value1 = value;
            _value2 = null;
        }

        public ST_Coordinate32( ST_UniversalMeasure value )
        {
            _value1 = null;
            _value2 = value;
        }

        #endregion // Constructors

        #region Shared

        public static ST_Coordinate32 Parse( string value )
        {
            var v = TryParse( value );
            return v.HasValue
                ? v.GetValueOrDefault()
                : throw value.CreateFormatException<ST_Coordinate32>();
        }

        /// <summary>
        /// Order matters: a plain integer string such as "914400" is taken as unqualified, so the
        /// measure parser only sees strings that int parsing with NumberStyles.Integer rejects,
        /// which still allows surrounding whitespace and a leading sign.
        /// </summary>
        public static ST_Coordinate32? TryParse( string value )
        {
            {
                var v = ST_Coordinate32Unqualified.TryParse( value );
                if ( v.HasValue )
                    return (ST_Coordinate32)( v.GetValueOrDefault() );
            }

            {
                var v = ST_UniversalMeasure.TryParse( value );
                if ( v.HasValue )
                    return (ST_Coordinate32)( v.GetValueOrDefault() );
            }

            return null;
        }

        #endregion // Shared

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

        #region Conversion

        public static implicit operator ST_Coordinate32( int value )
        {
            return new ST_Coordinate32( (ST_Coordinate32Unqualified)value );
        }

        public static implicit operator ST_Coordinate32( ST_Coordinate32Unqualified value )
        {
            return new ST_Coordinate32( value );
        }

        /// <summary>
        /// Nullable.Value throws InvalidOperationException when the instance holds a measure or is
        /// default.
        /// </summary>
        public static explicit operator ST_Coordinate32Unqualified( ST_Coordinate32 value )
        {
            return value._value1.Value;
        }

        public static implicit operator ST_Coordinate32( ST_UniversalMeasure value )
        {
            return new ST_Coordinate32( value );
        }

        #endregion // Conversion
        
        /// <summary>
        /// An unqualified value is returned unchanged as EMUs, so "-12700" gives -12700. A measure
        /// converts through its own GetEmus, and a default instance gives 0.
        /// </summary>
        public long GetEmus( )
        {
            if ( _value1 != null )
                return _value1.GetValueOrDefault().Value;

            if ( _value2 != null )
                return _value2.GetValueOrDefault().GetEmus();
            
            return 0;
        }
    }

    /// <summary>
    /// Wraps an int that is read and written with the invariant culture, so its text form does not
    /// depend on the current culture.
    /// </summary>
    internal struct ST_Coordinate32Unqualified
    {
        #region Member Variables

        private readonly int _value;

        #endregion // Member Variables

        #region Constructor

        public ST_Coordinate32Unqualified( int value ) { _value = value; }
        
        #endregion // Constructor

        #region Properties
        public int Value
        {
            get
            {
                return _value;
            }
        }
        #endregion // Properties

        #region Shared

        /// <summary>
        /// Unlike TryParse, this throws the int.Parse exceptions on malformed, out-of-range or null
        /// input.
        /// </summary>
        public static ST_Coordinate32Unqualified Parse( string value )
        {
            return (ST_Coordinate32Unqualified)
                int.Parse( value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture );
        }

        public static ST_Coordinate32Unqualified? TryParse( string value )
        {
            int v;
            return int.TryParse( value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out v )
                ? (ST_Coordinate32Unqualified)v
                : null;
        }

        #endregion // Shared

        #region ToString

        public override string ToString()
        {
            return _value.ToString( System.Globalization.CultureInfo.InvariantCulture );
        }
        #endregion // ToString

        #region Conversion

        public static implicit operator int( ST_Coordinate32Unqualified value )
        {
            return value._value;
        }

        public static implicit operator ST_Coordinate32Unqualified( int value )
        {
            return new ST_Coordinate32Unqualified( value );
        }

        #endregion // Conversion
    }
}
