#region Using directives

using System;
using System.Collections.Generic;

using Infragistics.Documents.Excel;
using Infragistics.Documents.Core;
using System.IO.Packaging;
using System.Diagnostics.Contracts;

#endregion // Using directives

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Represents the restriction on ST_Percentage.
	/// Signed percentage constrained to the range -100000 and 100000 inclusive.
	/// </summary>    
	/// <remarks>
	/// This is immutable. There is no property which allow it being modified.
	/// The Parse and TryParse static methods will return a new immutalbe and wrapped instance.
	/// </remarks>
	internal struct ST_FixedPercentage
	{
		#region Member Variables

		/// <summary>
		/// The allowed range is checked once here so every instance stays within it.
		/// </summary>
		private readonly ST_Percentage _value; 

        #endregion // Member Variables

        #region Constructor
		/// <summary>
		/// Initializes a new instance of the ST_FixedPercentage structure.
		/// </summary>
		/// <param name="value">System ST_Percentage value to be assigned to this instance</param>
		public ST_FixedPercentage( ST_Percentage value )
		{
			#region Preconditions
			// Checks the percentage as a double in the range -100 to 100 inclusive; a value
			// outside throws instead of being clamped.
			Infragistics.Documents.Core.Utilities.VerifyValueInRange<ST_FixedPercentage>( (double)value, nameof( value ), -100d, 100d );
			#endregion // Preconditions
            
			_value = value;
		}
        #endregion // Constructor

        #region Equality

        public override bool Equals( object obj )
        {
            {
                ST_FixedPercentage? v = obj as ST_FixedPercentage?;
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
			// With no argument the Strict form is written, unlike ST_DecimalNumberOrPercent which
			// defaults to Transitional.
			return ToString( ST_ConformanceClass.strict );
		}

		public string ToString( ST_ConformanceClass conformance )
		{
			return _value.ToString( conformance );
		}
		#endregion // ToString

		#region Shared
		/// <summary>
		/// Parse a string and return a new ST_FixedPercentage instance.
		/// </summary>
		/// <param name="value">A string representing an instance of ST_FixedPercentage.</param>
		/// <returns>A new ST_FixedPercentage instance.</returns>
		/// <exception cref="System.FormatException">Throws FormatException when conforming string instance is not specified.</exception>
		public static ST_FixedPercentage Parse( string value, ST_ConformanceClass conformance )
		{
			// Throws a format exception when the text is not a percentage in the given conformance
			// form; a parsed value outside the range throws from the constructor.
			ST_FixedPercentage? v = TryParse( value, conformance );
			return v  != null
				? v.GetValueOrDefault()
				: throw value.CreateFormatException<ST_FixedPercentage>();
		}

		/// <summary>
		/// Parse a string and try to create a new ST_FixedPercentage instance.
		/// </summary>
		/// <param name="value">A string representing an instance of ST_FixedPercentage.</param>
		public static ST_FixedPercentage? TryParse( string value, ST_ConformanceClass conformance )
		{
			{
				var v = ST_Percentage.TryParse( value, conformance );
				// Only badly formed text gives null; a well formed percentage outside ±100 throws
				// through the conversion below.
				if ( v == null )
					return null;

				return (ST_FixedPercentage)( v.GetValueOrDefault() );
			}
		}
        #endregion // Shared

        #region Operators

        public static bool operator ==( ST_FixedPercentage a, ST_FixedPercentage b )
        {
            return a._value == b._value;
        }

        public static bool operator !=( ST_FixedPercentage a, ST_FixedPercentage b )
        {
            return !( a == b );
        }

        #endregion // Operators

        #region Conversion
        /// <summary>
        /// This implicit conversion can throw, because it runs the range check.
        /// </summary>
        public static implicit operator ST_FixedPercentage( ST_Percentage value )
        {
            return new ST_FixedPercentage( value );
        }

        public static implicit operator ST_Percentage( ST_FixedPercentage value )
        {
            return value._value;
        }

        /// <summary>
        /// Gives the same double that the range check uses, so the result lies between -100 and
        /// 100.
        /// </summary>
        public static implicit operator double( ST_FixedPercentage value )
        {
            return (double)value._value;
        }
        #endregion // Conversion
    }
}
