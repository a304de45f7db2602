using System;
using System.Globalization;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// NOTE: Generated code and should not be manually modified.

	// a:doc/@ct = ST_UnsignedIntHex
	// 
	// definition:
	// 
	//   <xsd:simpleType name="ST_UnsignedIntHex">
	//     <xsd:restriction base="xsd:hexBinary">
	//       <xsd:length value="4"/>
	//     </xsd:restriction>
	//   </xsd:simpleType>

	internal partial struct ST_UnsignedIntHex
	{
		/// <summary>
		/// Represents an empty value.
		/// </summary>
		internal static readonly ST_UnsignedIntHex Empty = default(ST_UnsignedIntHex);

		/// <summary>
		/// The Empty value is the default instance and holds 0.
		/// </summary>
		private readonly uint _value;

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="ST_UnsignedIntHex"/> value.
		/// </summary>
		public ST_UnsignedIntHex(uint value)
		{
			this._value = value;
		}
		#endregion // Constructor

		#region Methods

		#region Parse
		/// <summary>
		/// Parses a string value and returns an <see cref="ST_UnsignedIntHex"/> instance.
		/// </summary>
		/// <param name="value">The string value to parse.</param>
		/// <returns>An ST_UnsignedIntHex value.</returns>
		public static ST_UnsignedIntHex Parse(string value)
		{
			// Hex text is read without a "0x" prefix; more than eight significant digits overflow
			// a uint and throw.
			return (ST_UnsignedIntHex)uint.Parse(value, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo);
		}
		#endregion // Parse

		#region ToString
		/// <summary>
		/// Returns the string value for this item.
		/// </summary>
		/// <returns>The string value for this item.</returns>
		public override string ToString()
		{
			// "X8" pads to eight upper-case digits, so 255 is written as "000000FF", matching the
			// four-byte length of the schema type.
			return this._value.ToString("X8", CultureInfo.InvariantCulture);
		}
		#endregion // ToString

		#endregion // Methods

		#region Conversion Operators

		#region From Other Simple Type Conversions

		/// <summary>
		/// Performs an implicit conversion From uint to <see cref="ST_UnsignedIntHex"/> .
		/// </summary>
		public static implicit operator ST_UnsignedIntHex(uint value)
		{
			return new ST_UnsignedIntHex(value);
		}


		#endregion // From Other Simple Type Conversions

		#region To Other Simple Type Conversions

		/// <summary>
		/// Performs an implicit conversion from ST_UnsignedIntHex to uint
		/// </summary>
		public static implicit operator uint(ST_UnsignedIntHex value)
		{
			return value._value;
		}

		#endregion // To Other Simple Type Conversions

		#endregion // Conversion Operators
	}
}
