using System;
using System.Globalization;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// NOTE: Generated code and should not be manually modified.

	// a:doc/@ct = ST_UcharHexNumber
	// 
	// definition:
	// 
	//   <xsd:simpleType name="ST_UcharHexNumber">
	//     <xsd:restriction base="xsd:hexBinary">
	//       <xsd:length value="1"/>
	//     </xsd:restriction>
	//   </xsd:simpleType>

	internal partial struct ST_UcharHexNumber
	{
		/// <summary>
		/// Represents an empty value.
		/// </summary>
		internal static readonly ST_UcharHexNumber Empty = default(ST_UcharHexNumber);

		/// <summary>
		/// The Empty value is the default instance, which holds 0 and writes "00".
		/// </summary>
		private readonly byte _value;

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="ST_UcharHexNumber"/> value.
		/// </summary>
		public ST_UcharHexNumber(byte value)
		{
			this._value = value;
		}
		#endregion // Constructor

		#region Methods

		#region Parse
		/// <summary>
		/// Parses a string value and returns an <see cref="ST_UcharHexNumber"/> instance.
		/// </summary>
		/// <param name="value">The string value to parse.</param>
		/// <returns>An ST_UcharHexNumber value.</returns>
		public static ST_UcharHexNumber Parse(string value)
		{
			// HexNumber accepts hex digits without a leading "0x" and with surrounding white
			// space, and values above FF overflow and throw.
			return (ST_UcharHexNumber)byte.Parse(value, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo);
		}
		#endregion // Parse

		#region ToString
		/// <summary>
		/// Returns the string value for this item.
		/// </summary>
		/// <returns>The string value for this item.</returns>
		public override string ToString()
		{
			// "X2" always writes two upper-case digits, so 10 becomes "0A", matching the one-byte
			// length of the schema type.
			return this._value.ToString("X2", CultureInfo.InvariantCulture);
		}
		#endregion // ToString

		#endregion // Methods

		#region Conversion Operators

		#region From Other Simple Type Conversions

		/// <summary>
		/// Performs an implicit conversion From byte to <see cref="ST_UcharHexNumber"/> .
		/// </summary>
		public static implicit operator ST_UcharHexNumber(byte value)
		{
			return new ST_UcharHexNumber(value);
		}


		#endregion // From Other Simple Type Conversions

		#region To Other Simple Type Conversions

		/// <summary>
		/// Performs an implicit conversion from ST_UcharHexNumber to byte
		/// </summary>
		public static implicit operator byte(ST_UcharHexNumber value)
		{
			return value._value;
		}

		#endregion // To Other Simple Type Conversions

		#endregion // Conversion Operators
	}
}
