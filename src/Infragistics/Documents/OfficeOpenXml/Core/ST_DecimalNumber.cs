#region Using directives

using System;

using Infragistics.Documents.Excel;
using System.Diagnostics.Contracts;

#endregion // Using directives

namespace Infragistics.Documents.OfficeOpenXml.Core
{
    /// <summary>
    /// Represents a signed integral type shared by almost all major, integral DrawingML types. 
    /// </summary>
    internal struct ST_DecimalNumber
    {
        #region Member Variables

        /// <summary>
        /// Equal to a number of zero, since the default struct holds 0.
        /// </summary>
        internal static readonly ST_DecimalNumber Empty = new ST_DecimalNumber();

        private readonly int _value; 

        #endregion // Member Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ST_DecimalNumber structure.
        /// </summary>
        /// <param name="value">System Int32 value to be assigned to this instance</param>
        public ST_DecimalNumber( int value ) { _value = value; }
    
        #endregion // Constructor

        #region Shared

        /// <summary>
        /// Parse a string and return a new ST_DecimalNumber instance.
        /// </summary>
        /// <param name="value">A string representing a Int32 value.</param>
        /// <returns>A new ST_DecimalNumber instance.</returns>
        public static ST_DecimalNumber Parse( string value )
        {
            // Without a NumberStyles argument this uses the Integer style; throws on null, on
            // overflow and on non-integer text.
            return (ST_DecimalNumber)int.Parse( value, System.Globalization.CultureInfo.InvariantCulture );
        }

        /// <summary>
        /// Parse a string and try to create a new ST_DecimalNumber instance.
        /// </summary>
        /// <param name="value">A string representing a Int32 value.</param>
        /// <returns>A new ST_DecimalNumber instance if the parsing is successful. Otherwise null.</returns>
        public static ST_DecimalNumber? TryParse( string value )
        {
            int v;
            // Returns null instead of throwing for null, empty, overflowing or non-integer text.
            return int.TryParse( value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out v )                 
                ? (ST_DecimalNumber)v
                : null;
        }

        #endregion // Shared

        #region ToString

        /// <summary>
        /// Returns a string representation of the ST_DecimalNumber.
        /// </summary>
        /// <returns>A string representation of the ST_DecimalNumber</returns>
        public override string ToString()
        {
            // Invariant culture keeps the minus sign and digits the same as in the XML on every
            // machine.
            return _value.ToString( System.Globalization.CultureInfo.InvariantCulture );
        }
        #endregion // ToString

        #region Conversion

        public static implicit operator int( ST_DecimalNumber value )
        {
            return value._value;
        }

        public static implicit operator ST_DecimalNumber( int value )
        {
            return new ST_DecimalNumber( value );
        }

        #endregion // Conversion
    }
}
