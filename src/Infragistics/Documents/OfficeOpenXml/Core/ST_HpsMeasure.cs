/*
 * Represents a size attribute given either as a positive universal measure with units or as a bare
 * unsigned number. TryParse tries the measure first and then the bare number. GetTwips converts
 * whichever form is set into twips, and a default instance yields an empty string and zero twips.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
    using Infragistics.Documents.Core;

    internal struct ST_HpsMeasure
    {
        #region Member Variables

        private ST_PositiveUniversalMeasure? _value1;
        private ST_UnsignedDecimalNumber? _value2;

        #endregion // Member Variables

        #region Constructors

        /// <summary>
        /// Wraps the given number as a measure in points, so output and twip conversion take the
        /// measure branch.
        /// </summary>
        public ST_HpsMeasure( double points )
            : this( new ST_PositiveUniversalMeasure( points, ST_UniversalMeasure_UnitType.points ) )
        {
        }

        public ST_HpsMeasure( ST_PositiveUniversalMeasure value )
        {
            _value1 = value;
            _value2 = null;
        }

        public ST_HpsMeasure( ST_UnsignedDecimalNumber value )
        {
            _value1 = null;
            _value2 = value;
        }

        #endregion // Constructors

        #region ToString

        public override string ToString()
        {
            if ( _value1 != null ) return _value1.GetValueOrDefault().ToString();
            if ( _value2 != null ) return _value2.GetValueOrDefault().ToString();
            return string.Empty;
        }

        #endregion // ToString

        #region Twips

        /// <summary>
        /// A measure converts through its own GetTwips. A bare number is multiplied by 10, so 24
        /// gives 240.
        /// </summary>
        public double GetTwips()
        {
            if ( _value1 != null )
                return _value1.GetValueOrDefault().GetTwips();

            if ( _value2 != null )
                return (ulong)_value2.GetValueOrDefault() * 10ul;

            return default;
        }
        #endregion // Twips

        #region Shared

        public static ST_HpsMeasure Parse( string value )
        {
            var v = TryParse( value );
            return v.HasValue
                ? v.GetValueOrDefault()
                : throw value.CreateFormatException<ST_HpsMeasure>();
        }

        public static ST_HpsMeasure? TryParse( string value )
        {
            {
                // Strings the measure parser rejects fall through to the unsigned number reading.
                // If both reject the string, the result is null and Parse throws a format
                // exception.
                var v = ST_PositiveUniversalMeasure.TryParse( value );
                if ( v.HasValue )
                    return (ST_HpsMeasure)( v.GetValueOrDefault() );
            }

            {
                var v = ST_UnsignedDecimalNumber.TryParse( value );
                if ( v.HasValue )
                    return (ST_HpsMeasure)( v.GetValueOrDefault() );
            }

            return null;
        }

        #endregion // Shared
        
        #region Conversion Operators

        public static implicit operator ST_HpsMeasure( ST_PositiveUniversalMeasure value )
        {
            return new ST_HpsMeasure( value );
        }

        public static implicit operator ST_HpsMeasure( ST_UnsignedDecimalNumber value )
        {
            return new ST_HpsMeasure( value );
        }

        #endregion // Conversion Operators
	}
}
