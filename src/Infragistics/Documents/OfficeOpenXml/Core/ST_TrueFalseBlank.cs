using System;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// NOTE: Generated code and should not be manually modified.

	// a:doc/@ct = ST_TrueFalseBlank
	// 
	// definition:
	// 
	//   <xsd:simpleType name="ST_TrueFalseBlank">
	//     <xsd:restriction base="xsd:boolean"/>
	//   </xsd:simpleType>

	internal partial struct ST_TrueFalseBlank
	{
		public static readonly ST_TrueFalseBlank False = new ST_TrueFalseBlank(false);
		public static readonly ST_TrueFalseBlank True = new ST_TrueFalseBlank(true);

		/// <summary>
		/// A default instance holds false and so writes "False".
		/// </summary>
		private readonly bool _value;

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="ST_TrueFalseBlank"/> value.
		/// </summary>
		public ST_TrueFalseBlank(bool value)
		{
			this._value = value;
		}
		#endregion // Constructor

		#region Methods

		#region Parse
		/// <summary>
		/// Parses a string value and returns the boolean value it represents.
		/// </summary>
		/// <param name="value">The string value to parse.</param>
		/// <returns>A bool value.</returns>
		public static bool ParseBool(string value)
		{
			// We can't just call bool.Parse() since it does not understand
			// XSD notation.
			if (String.IsNullOrEmpty(value)
				||
				value == "t" ||
				value == "True" ||
				value == "true" ||
				value == "1")
				return true;

			// Only the spellings "f", "False", "false" and "0" mean false; other text throws a
			// format exception.
			if (value == "f" ||
				value == "False" ||
				value == "false" ||
				value == "0")
				return false;

            throw Utilities.CreateFormatException<ST_TrueFalseBlank>(value);
        }

		#endregion // Parse

		#region ToString
		/// <summary>
		/// Returns the string value for this item.
		/// </summary>
		/// <returns>The string value for this item.</returns>
		public override string ToString()
		{
			// For this datatype, true resolves to a blank string.
			return this._value ? string.Empty : "False";
		}

		/// <summary>
		/// Returns the string representation of the specified ST_TrueFalseBlank
		/// </summary>
		/// <param name="value">ST_TrueFalseBlank instance</param>
		/// <returns>A string representation of the boolean value in XSD notation.</returns>
		public static string ToString(ST_TrueFalseBlank value)
		{
			return value.ToString();
		}

		/// <summary>
		/// Returns the string representation of the specified bool
		/// </summary>
		/// <param name="value">bool instance</param>
		/// <returns>A string representation of the boolean value in XSD notation.</returns>
		public static string ToString(bool value)
		{
			// The shared True and False instances are used so a bool is written in the same form
			// as a stored value, with true as an empty string.
			return (value ? True : False).ToString();
		}
		#endregion // ToString

		#endregion // Methods
	}
}
