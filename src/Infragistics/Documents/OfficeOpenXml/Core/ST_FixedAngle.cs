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
	/// Providing type safety and implicit conversion between string and the type.
	/// </summary>
	/// <remarks>
	/// This is immutable. There is no property which allow it being modified.
	/// The Parse and TryParse static methods will return a new immutalbe and wrapped instance.
	/// </remarks>
	internal struct ST_FixedAngle
	{
		#region Constants

		/// <summary>
		/// These bounds are not used by the constructor, which checks its own range.
		/// </summary>
		public const int MinValue = -5400000;
		public const int MaxValue = 5400000;

		#endregion // Constants

		#region Member Variables
 
		private readonly ST_Angle _value; 

		#endregion // Member Variables

		#region Constructor
		public ST_FixedAngle( ST_Angle value )
		{
			#region Preconditions
			// The check is run on ToDegrees, but its bounds are written as 60000 times 90, so any
			// degree value within ±5400000 passes.
			Infragistics.Documents.Core.Utilities.VerifyValueInRange<ST_FixedAngle>( value.ToDegrees(), nameof( value ), -90 * 60000, 90 * 60000 );
			#endregion // Preconditions
            
			// The angle is kept unchanged; the check does not clamp it.
			_value = value;
		}
		#endregion // Constructor

		#region Equality

		public override bool Equals( object obj )
		{
			{
				ST_FixedAngle? v = obj as ST_FixedAngle?;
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
			return _value.ToString();
		}
		#endregion // ToString

		#region Shared

		public static ST_FixedAngle FromDegrees( float degrees )
		{
			// Goes through the implicit conversion, so the same range check in the constructor
			// runs here.
			return (ST_FixedAngle)ST_Angle.FromDegrees( degrees );
		}

		/// <summary>
		/// Parse a string and return a new ST_FixedAngle instance.
		/// </summary>
		/// <param name="value">A string representing an instance of ST_FixedAngle.</param>
		/// <returns>A new ST_FixedAngle instance.</returns>
		/// <exception cref="System.FormatException">Throws FormatException when conforming string instance is not specified.</exception>
		public static ST_FixedAngle Parse( string value )
		{
			ST_FixedAngle? v = TryParse( value );
			return v  != null
				? v.GetValueOrDefault()
				: throw value.CreateFormatException<ST_FixedAngle>();
		}

		public float ToDegrees()
		{
			return _value.ToDegrees();
		}

		/// <summary>
		/// Parse a string and try to create a new ST_FixedAngle instance.
		/// </summary>
		/// <param name="value">A string representing an instance of ST_FixedAngle.</param>
		public static ST_FixedAngle? TryParse( string value )
		{
			{
				var v = ST_Angle.TryParse( value );
				// Text that is not an angle gives null; an angle outside the range reaches the
				// constructor and throws instead of giving null.
				if ( v == null )
					return null;

				return (ST_FixedAngle)( v.GetValueOrDefault() );
			}
		}
		#endregion // Shared

		#region Operators

		public static bool operator ==( ST_FixedAngle a, ST_FixedAngle b )
		{
			// Equality follows ST_Angle.AreEqual, not a field comparison, so GetHashCode must stay
			// consistent with that rule.
			return ST_Angle.AreEqual( a._value, b._value );
		}

		public static bool operator !=( ST_FixedAngle a, ST_FixedAngle b )
		{
			return !( a == b );
		}

		#endregion // Operators

		#region Conversion
		/// <summary>
		/// This implicit conversion can throw, because it runs the constructor's range check.
		/// </summary>
		public static implicit operator ST_FixedAngle( ST_Angle value )
		{
			return new ST_FixedAngle( value );
		}

		public static implicit operator ST_Angle( ST_FixedAngle value )
		{
			return value._value;
		}
		#endregion // Conversion
	}
}
