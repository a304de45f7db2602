using System;
using System.Globalization;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// NOTE: Generated code and should not be manually modified.

	// a:doc/@ct = ST_TextMargin
	// 
	// definition:
	// 
	//   <xsd:simpleType name="ST_TextMargin">
	//     <xsd:restriction base="xsd:int">
	//       <xsd:minInclusive value="0"/>
	//       <xsd:maxInclusive value="51206400"/>
	//     </xsd:restriction>
	//   </xsd:simpleType>

	internal partial struct ST_TextMargin
	{
		/// <summary>
		/// The default value of 0 is the lower bound of the allowed range.
		/// </summary>
		private readonly int _value;

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="ST_TextMargin"/> value.
		/// </summary>
		public ST_TextMargin(int value)
		{
			// Values outside 0 through 51206400 are rejected here, so every path that builds an
			// ST_TextMargin, including the implicit conversion from int, throws for a negative
			// margin.
			Utilities.VerifyValueInRange<ST_TextMargin>(value, "value", 0, 51206400);
			this._value = value;
		}
		#endregion // Constructor

		#region Methods

		#region Parse
		/// <summary>
		/// Parses a string value and returns an <see cref="ST_TextMargin"/> instance.
		/// </summary>
		/// <param name="value">The string value to parse.</param>
		/// <returns>An ST_TextMargin value.</returns>
		public static ST_TextMargin Parse(string value)
		{
			// Certain versions of .Net allow leading and trailing white space in integer strings,
			// while others throw an exception. To ensure consistency across versions, include the
			// AllowLeadingWhite and AllowTrailingWhite styles.
			return (ST_TextMargin)int.Parse(value, NumberStyles.Integer, NumberFormatInfo.InvariantInfo);
		}

		/// <summary>
		/// Parses a string value and attempts to returns an <see cref="ST_TextMargin"/> instance.
		/// </summary>
		/// <param name="value">The string value to parse.</param>
        /// <returns>An ST_TextMargin value.</returns>
		public static ST_TextMargin? TryParse(string value)
		{
			int result;
			// A string such as "-5" parses as an int, then fails the range check through the cast
			// and throws, so a null result only means the text was not an integer.
			if (int.TryParse(value, NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out result))
				return (ST_TextMargin)result;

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
			// Invariant formatting writes plain digits with no group separators, for example
			// 914400 rather than a culture-specific form.
			return this._value.ToString(CultureInfo.InvariantCulture);
		}
		#endregion // ToString

		#endregion // Methods

		#region Conversion Operators

		#region To Other Simple Type Conversions

		/// <summary>
		/// Performs an implicit conversion from ST_TextMargin to int
		/// </summary>
		public static implicit operator int(ST_TextMargin value)
		{
			return value._value;
		}

		#endregion // To Other Simple Type Conversions

		#region From Other Simple Type Conversions

		/// <summary>
		/// Performs an implicit conversion From int to <see cref="ST_TextMargin"/> .
		/// </summary>
		public static implicit operator ST_TextMargin(int value)
		{
			return new ST_TextMargin(value);
		}


		#endregion // From Other Simple Type Conversions

		#endregion // Conversion Operators
	}
}
