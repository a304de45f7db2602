/*
 * Holds an attribute value that is either a plain decimal number or a percentage. Both forms live
 * in one ST_Percentage, with a flag that records which form was read. TryParse tries the integer
 * reading first and falls back to ST_Percentage with the caller's conformance class. ToString and
 * GetDoubleValue use the flag to choose how to present the stored value.
 */
#region Using directives

using System.Collections.Generic;

using Infragistics.Documents.Excel;
using System.Diagnostics.Contracts;

#endregion // Using directives

namespace Infragistics.Documents.OfficeOpenXml.Core
{
    /// <summary>
    /// Providing type safety and some utility function for an attribute typed as one of ST_Percentage or ST_DecimalNumber.
    /// </summary>
    internal struct ST_DecimalNumberOrPercent
    {
        #region Member Variables

        /// <summary>
        /// True when the value came from the integer form; ToString then writes the plain double
        /// instead of the percentage form.
        /// </summary>
        private readonly bool _isDecimal;

        private readonly ST_Percentage _value;

        #endregion // Member Variables

        #region Constructor

        public ST_DecimalNumberOrPercent( ST_Percentage value, bool isDecimal = false )
        {
            _isDecimal = isDecimal;
            _value = value;
        }

        #endregion // Constructor

        #region Equality

        /// <summary>
        /// Equality and the hash code look only at the stored percentage and ignore the flag, so a
        /// decimal and a percentage with the same stored value compare equal.
        /// </summary>
        public override bool Equals( object obj )
        {
            {
                ST_DecimalNumberOrPercent? v = obj as ST_DecimalNumberOrPercent?;
                if ( v == null )
                    return false;

                return this == v.GetValueOrDefault();
            }
        }

        public override int GetHashCode()
        {
			return _value.GetHashCode();
		}

        #endregion // Equality

        #region ToString

        public override string ToString( )
        {
            // The parameterless overload formats with the transitional conformance class.
            return ToString( ST_ConformanceClass.transitional );
        }

		public string ToString( ST_ConformanceClass conformance )
		{
			if ( this._isDecimal )
				return ( ( (double)this._value ).ToString() );
			else
				return ( this._value.ToString( conformance ) );
		}

        public double GetDoubleValue( out bool isDecimal )
        {
            isDecimal = _isDecimal;
            return (double)_value;
        }
        #endregion // ToString

        #region Shared

        public static ST_DecimalNumberOrPercent? TryParse( string value, ST_ConformanceClass conformance )
        {
            {
                // A string that int parsing accepts, such as "50", is wrapped as new
                // ST_Percentage(50) with the decimal flag set; any other string goes to
                // ST_Percentage.TryParse.
                var v = ST_DecimalNumber.TryParse( value );
                if ( v.HasValue )
                    return new ST_DecimalNumberOrPercent( new ST_Percentage( (int)v.GetValueOrDefault() ), true );
                    
            }

            {
                var v = ST_Percentage.TryParse( value, conformance );
                if ( v.HasValue )
                    return new ST_DecimalNumberOrPercent( v.GetValueOrDefault(), false );
            }

            return null;
        }
        #endregion // Shared

        #region Operators

        public static bool operator ==( ST_DecimalNumberOrPercent a, ST_DecimalNumberOrPercent b )
        {
			return a._value == b._value;
		}

        public static bool operator !=( ST_DecimalNumberOrPercent a, ST_DecimalNumberOrPercent b )
        {
            return !( a == b );
        }

        #endregion // Operators
    }
}
