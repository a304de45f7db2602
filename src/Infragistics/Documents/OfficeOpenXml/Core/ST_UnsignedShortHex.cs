using System.Globalization;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// NOTE: Generated code and should not be manually modified.

	// a:doc/@ct = ST_UnsignedShortHex
	// 
	// definition:
	// 
	//   <xsd:simpleType name="ST_UnsignedShortHex">
	//     <xsd:restriction base="xsd:hexBinary">
	//       <xsd:length value="2"/>
	//     </xsd:restriction>
	//   </xsd:simpleType>

	internal partial struct ST_UnsignedShortHex
	{
		/// <summary>
		/// Represents an empty value.
		/// </summary>
		internal static readonly ST_UnsignedShortHex Empty = default(ST_UnsignedShortHex);

		/// <summary>
		/// The Empty value is the default instance and holds 0.
		/// </summary>
		private readonly ushort _value;

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="ST_UnsignedShortHex"/> value.
		/// </summary>
		public ST_UnsignedShortHex(ushort value)
		{
			this._value = value;
		}
		#endregion // Constructor

		#region Methods

		#region Parse

		/// <summary>
		/// Parses a string value and returns an <see cref="ushort"/> instance.
		/// </summary>
		/// <param name="value">The string value to parse.</param>
		public static ushort ParseUShort(string value)
		{
			// Hex text is read without a "0x" prefix; a value above FFFF overflows and throws.
			return ushort.Parse(value, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo);
		}

		/// <summary>
		/// Parses a string value and returns an <see cref="ST_UnsignedShortHex"/> instance.
		/// </summary>
		/// <param name="value">The string value to parse.</param>
		public static ST_UnsignedShortHex Parse(string value)
		{
			return new ST_UnsignedShortHex(ParseUShort(value));
		}
		#endregion // Parse

		#region ToString

		/// <summary>
		/// Returns the string value for this item.
		/// </summary>
		/// <returns>The string value for this item.</returns>
		public override string ToString()
		{
			// "X4" pads to four upper-case digits, so 10 is written as "000A", matching the
			// two-byte length of the schema type.
			return this._value.ToString("X4", CultureInfo.InvariantCulture);
		}

		#endregion // ToString

		#region ToInt
		/// <summary>
		/// Converts this item to a ushort.
		/// </summary>
		/// <returns>The ushort value of the item.</returns>
		public ushort ToUnsignedShort()
		{
			return this._value;
		}
		#endregion // ToInt

		#endregion // Methods
	}
}
