using System;
using System.Globalization;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// NOTE: Generated code and should not be manually modified.

	// a:doc/@ct = ST_UnsignedDecimalNumber
	// 
	// definition:
	// 
	//   <xsd:simpleType name="ST_UnsignedDecimalNumber">
	//     <xsd:restriction base="xsd:unsignedLong"/>
	//   </xsd:simpleType>

	internal partial struct ST_UnsignedDecimalNumber
	{
		/// <summary>
		/// Represents an empty value.
		/// </summary>
		internal static readonly ST_UnsignedDecimalNumber Empty = default(ST_UnsignedDecimalNumber);

		/// <summary>
		/// The Empty value is the default instance and holds 0.
		/// </summary>
		private readonly ulong _value;

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="ST_UnsignedDecimalNumber"/> value.
		/// </summary>
		public ST_UnsignedDecimalNumber(ulong value)
		{
			this._value = value;
		}
		#endregion // Constructor

		#region Methods

		#region Parse

		/// <summary>
		/// Parses a string value and attempts to returns an <see cref="ST_UnsignedDecimalNumber"/> instance.
		/// </summary>
		/// <param name="value">The string value to parse.</param>
		/// <returns>An ST_UnsignedDecimalNumber value.</returns>
		public static ST_UnsignedDecimalNumber? TryParse(string value)
		{
			ulong result;
			// Negative or non-numeric text, or a number above ulong.MaxValue, yields null rather
			// than an exception.
			if (ulong.TryParse(value, NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out result))
				return (ST_UnsignedDecimalNumber)result;

			return null;
		}
		#endregion // Parse

		#region ToString
		/// <summary>
		/// Returns the string value for this item.
		/// </summary>
		/// <returns>The string value for this item.</returns>
		public override string ToString()
		{
			// Invariant formatting writes plain digits with no group separators.
			return this._value.ToString(CultureInfo.InvariantCulture);
		}
		#endregion // ToString

		#endregion // Methods

		#region Conversion Operators

		#region To Other Simple Type Conversions

		/// <summary>
		/// Performs an implicit conversion from ST_UnsignedDecimalNumber to ulong
		/// </summary>
		public static implicit operator ulong(ST_UnsignedDecimalNumber value)
		{
			return value._value;
		}

		#endregion // To Other Simple Type Conversions

		#region From Other Simple Type Conversions

		/// <summary>
		/// Performs an implicit conversion From ulong to <see cref="ST_UnsignedDecimalNumber"/> .
		/// </summary>
		public static implicit operator ST_UnsignedDecimalNumber(ulong value)
		{
			return new ST_UnsignedDecimalNumber(value);
		}


		#endregion // From Other Simple Type Conversions

		#endregion // Conversion Operators
	}
}
