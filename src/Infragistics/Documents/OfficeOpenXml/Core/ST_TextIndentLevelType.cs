using System;
using System.Globalization;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// NOTE: Generated code and should not be manually modified.

	// a:doc/@ct = ST_TextIndentLevelType
	// 
	// definition:
	// 
	//   <xsd:simpleType name="ST_TextIndentLevelType">
	//     <xsd:restriction base="xsd:unsignedInt">
	//       <xsd:maxInclusive value="8"/>
	//     </xsd:restriction>
	//   </xsd:simpleType>

	internal partial struct ST_TextIndentLevelType
	{
		/// <summary>
		/// A default instance holds 0, which is inside the allowed range, so an unconstructed value
		/// is still valid.
		/// </summary>
		private readonly int _value;

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="ST_TextIndentLevelType"/> value.
		/// </summary>
		public ST_TextIndentLevelType(int value)
		{
			// The constructor rejects values outside 0 through 8, so Parse, TryParse and the
			// implicit conversion from int all throw for an out-of-range number such as 9 rather
			// than storing it.
			Utilities.VerifyValueInRange<ST_TextIndentLevelType>(value, "value", 0, 8);
			this._value = value;
		}
		#endregion // Constructor

		#region Methods

		#region Parse
		/// <summary>
		/// Parses a string value and returns an <see cref="ST_TextIndentLevelType"/> instance.
		/// </summary>
		/// <param name="value">The string value to parse.</param>
		/// <returns>An ST_TextIndentLevelType value.</returns>
		public static ST_TextIndentLevelType Parse(string value)
		{
			// Certain versions of .Net allow leading and trailing white space in integer strings,
			// while others throw an exception. To ensure consistency across versions, include the
			// AllowLeadingWhite and AllowTrailingWhite styles.
			return (ST_TextIndentLevelType)int.Parse(value, NumberStyles.Integer, NumberFormatInfo.InvariantInfo);
		}

		/// <summary>
		/// Parses a string value and attempts to returns an <see cref="ST_TextIndentLevelType"/> instance.
		/// </summary>
		/// <param name="value">The string value to parse.</param>
        /// <returns>An ST_TextIndentLevelType value.</returns>
		public static ST_TextIndentLevelType? TryParse(string value)
		{
			int result;
			// TryParse only guards the string format; a well-formed number outside 0 through 8
			// still reaches the range check through the cast and throws instead of returning null.
			if (int.TryParse(value, NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out result))
				return (ST_TextIndentLevelType)result;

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
			// Invariant culture keeps the written digits the same on every machine, so a value
			// written here parses back with the invariant Parse above.
			return this._value.ToString(CultureInfo.InvariantCulture);
		}
		#endregion // ToString

		#endregion // Methods

		#region Conversion Operators

		#region To Other Simple Type Conversions

		/// <summary>
		/// Performs an implicit conversion from ST_TextIndentLevelType to int
		/// </summary>
		public static implicit operator int(ST_TextIndentLevelType value)
		{
			return value._value;
		}

		#endregion // To Other Simple Type Conversions

		#region From Other Simple Type Conversions

		/// <summary>
		/// Performs an implicit conversion From int to <see cref="ST_TextIndentLevelType"/> .
		/// </summary>
		public static implicit operator ST_TextIndentLevelType(int value)
		{
			return new ST_TextIndentLevelType(value);
		}


		#endregion // From Other Simple Type Conversions

		#endregion // Conversion Operators
	}
}
