#region Using directives

using System;
using System.Globalization;

using Infragistics.Documents.Excel;
using System.Diagnostics.Contracts;

#endregion // Using directives

namespace Infragistics.Documents.OfficeOpenXml.Core
{
    /// <summary>
    /// This simple type defines a unique identification value for all DrawingML objects that is unique within a single part.
    /// </summary>
    internal struct ST_DrawingElementId
    {
        #region Member Variables

        /// <summary>
        /// Unsigned, so negative ids cannot be held; any value from 0 to 4294967295 is accepted.
        /// </summary>
        private readonly uint _value;

        #endregion // Member Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ST_DrawingElementId structure.
        /// </summary>
        /// <param name="value">System UInt32 value to be assigned to this instance</param>
        public ST_DrawingElementId( uint value ) { _value = value; }

        #endregion // Constructor

        #region Shared

        /// <summary>
        /// Parse a string and return a new ST_DrawingElementId instance.
        /// </summary>
        /// <param name="value">A string representing a UInt32 value.</param>
        /// <returns>A new ST_DrawingElementId instance.</returns>
        public static ST_DrawingElementId Parse( string value )
        {
            // Throws on null, a negative number, a value above UInt32.MaxValue or non-integer
            // text.
            return (ST_DrawingElementId)uint.Parse( value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture );
        }

        /// <summary>
        /// Parse a string and try to create a new ST_DrawingElementId instance.
        /// </summary>
        /// <param name="value">A string representing a UInt32 value.</param>
        /// <returns>A new ST_DrawingElementId instance if the parsing is successful. Otherwise null.</returns>
        public static ST_DrawingElementId? TryParse( string value )
        {
            uint v;
            // A leading minus sign fails here except for "-0", so negative ids give null instead
            // of wrapping.
            return uint.TryParse( value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out v )
                ? (ST_DrawingElementId)v
                : null;
        }
        #endregion // Shared

        #region ToString

        /// <summary>
        /// Returns a string representation of the ST_DrawingElementId.
        /// </summary>
        /// <returns>A string representation of the ST_DrawingElementId</returns>
        public override string ToString()
        {
            // Invariant culture gives plain digits with no grouping on every machine.
            return _value.ToString( System.Globalization.CultureInfo.InvariantCulture );
        }

        #endregion // ToString

        #region Conversion

        public static implicit operator uint( ST_DrawingElementId value )
        {
            return value._value;
        }

        public static implicit operator ST_DrawingElementId( uint value )
        {
            return new ST_DrawingElementId( value );
        }

        #endregion // Conversion
    }
}
