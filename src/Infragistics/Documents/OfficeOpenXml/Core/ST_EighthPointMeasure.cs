#region Using directives

using System;
using System.Collections.Generic;

using Infragistics.Documents.Excel;
using Infragistics.Documents.Core;
using System.Diagnostics.Contracts;

#endregion // Using directives

namespace Infragistics.Documents.OfficeOpenXml.Core
{
    /// <summary>
    /// Defines a value which is specified in eighths of a point.
    /// </summary>
    internal struct ST_EighthPointMeasure
	{
		#region Member Variables

		/// <summary>
		/// Holds a raw count of eighths of a point, so 12 means 1.5 points; no conversion to points
		/// happens in this type.
		/// </summary>
		private readonly ST_UnsignedDecimalNumber _value; 

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the ST_EighthPointMeasure structure.
        /// </summary>
        /// <param name="value">System ST_UnsignedDecimalNumber value to be assigned to this instance</param>
		public ST_EighthPointMeasure( ST_UnsignedDecimalNumber value ) { _value = value; }
		
		#endregion // Constructor

		#region Equality

		/// <summary>
		/// Null and boxed values of other types are unequal.
		/// </summary>
		public override bool Equals( object obj )
        {
			{
				ST_EighthPointMeasure? v = obj as ST_EighthPointMeasure?;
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

        public override string ToString()
        {
			// Writes the raw eighths count, not points.
			return _value.ToString(); 
        }
        #endregion // ToString

        #region Shared

		/// <summary>
		/// Parse a string and return a new ST_EighthPointMeasure instance.
		/// </summary>
		/// <param name="value">A string representing an instance of ST_EighthPointMeasure.</param>
		/// <returns>A new ST_EighthPointMeasure instance.</returns>
		/// <exception cref="System.FormatException">Throws FormatException when conforming string instance is not specified.</exception>
		public static ST_EighthPointMeasure Parse( string value )
		{
			// Throws a format exception when the text is not an unsigned decimal number.
			ST_EighthPointMeasure? v = TryParse( value );
			return v  != null
				? v.GetValueOrDefault()
				: throw value.CreateFormatException<ST_EighthPointMeasure>();
		}

		/// <summary>
		/// Parse a string and try to create a new ST_EighthPointMeasure instance.
		/// </summary>
		/// <param name="value">A string representing an instance of ST_EighthPointMeasure.</param>
		public static ST_EighthPointMeasure? TryParse( string value )
		{
			{
				var v = ST_UnsignedDecimalNumber.TryParse( value );
				if ( v != null )
					return (ST_EighthPointMeasure)( v.GetValueOrDefault() );
			}

			return null;
		}
        #endregion // Shared

        #region Operators

        public static bool operator ==( ST_EighthPointMeasure a, ST_EighthPointMeasure b )
        {
			// Compares the raw counts as unsigned numbers.
			return (ulong)a._value == (ulong)b._value;
		}

        public static bool operator !=( ST_EighthPointMeasure a, ST_EighthPointMeasure b )
        {
			return !( a == b );
		}

        #endregion // Operators

        #region Conversion

        public static implicit operator ST_EighthPointMeasure( ST_UnsignedDecimalNumber value )
        {
            return new ST_EighthPointMeasure( value );
		}

        public static implicit operator ST_UnsignedDecimalNumber( ST_EighthPointMeasure value )
        {
            return value._value;
        }

        /// <summary>
        /// Gives the raw eighths count, so 16 means 2 points.
        /// </summary>
        public static implicit operator ulong( ST_EighthPointMeasure value )
        {
			return (ulong)value._value;
		}

        #endregion // Conversion
    }
}
