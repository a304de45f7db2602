using System;
using System.Globalization;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// NOTE: Generated code and should not be manually modified.

	// a:doc/@ct = ST_TextPointUnqualified
	// 
	// definition:
	// 
	//   <xsd:simpleType name="ST_TextPointUnqualified">
	//     <xsd:restriction base="xsd:int">
	//       <xsd:minInclusive value="-400000"/>
	//       <xsd:maxInclusive value="400000"/>
	//     </xsd:restriction>
	//   </xsd:simpleType>

	internal partial struct ST_TextPointUnqualified
	{
		/// <summary>
		/// The default value of 0 lies inside the allowed range.
		/// </summary>
		private readonly int _value;

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="ST_TextPointUnqualified"/> value.
		/// </summary>
		public ST_TextPointUnqualified(int value)
		{
			// Values outside -400000 through 400000 throw here, and this is also reached from
			// Parse, TryParse and the implicit conversion from int.
			Utilities.VerifyValueInRange<ST_TextPointUnqualified>(value, "value", -400000, 400000);
			this._value = value;
		}
		#endregion // Constructor

		#region Methods

		#region Parse
		/// <summary>
		/// Parses a string value and returns an <see cref="ST_TextPointUnqualified"/> instance.
		/// </summary>
		/// <param name="value">The string value to parse.</param>
		/// <returns>An ST_TextPointUnqualified value.</returns>
		public static ST_TextPointUnqualified Parse(string value)
		{
			// Certain versions of .Net allow leading and trailing white space in integer strings,
			// while others throw an exception. To ensure consistency across versions, include the
			// AllowLeadingWhite and AllowTrailingWhite styles.
			return (ST_TextPointUnqualified)int.Parse(value, NumberStyles.Integer, NumberFormatInfo.InvariantInfo);
		}

		/// <summary>
		/// Parses a string value and attempts to returns an <see cref="ST_TextPointUnqualified"/> instance.
		/// </summary>
		/// <param name="value">The string value to parse.</param>
        /// <returns>An ST_TextPointUnqualified value.</returns>
		public static ST_TextPointUnqualified? TryParse(string value)
		{
			int result;
			// TryParse returns null only for text that is not an int; an integer out of range
			// still throws from the constructor through the cast.
			if (int.TryParse(value, NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out result))
				return (ST_TextPointUnqualified)result;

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
			// Invariant culture keeps a negative value written with a plain leading minus sign,
			// such as -1200.
			return this._value.ToString(CultureInfo.InvariantCulture);
		}
		#endregion // ToString

		#endregion // Methods

		#region Conversion Operators

		#region To Other Simple Type Conversions

		/// <summary>
		/// Performs an implicit conversion from ST_TextPointUnqualified to int
		/// </summary>
		public static implicit operator int(ST_TextPointUnqualified value)
		{
			return value._value;
		}

		#endregion // To Other Simple Type Conversions

		#region From Other Simple Type Conversions

		/// <summary>
		/// Performs an implicit conversion From int to <see cref="ST_TextPointUnqualified"/> .
		/// </summary>
		public static implicit operator ST_TextPointUnqualified(int value)
		{
			return new ST_TextPointUnqualified(value);
		}


		#endregion // From Other Simple Type Conversions

		#endregion // Conversion Operators
	}
}
