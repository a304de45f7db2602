using System;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// NOTE: Generated code and should not be manually modified.

	// a:doc/@ct = ST_TrueFalse
	// 
	// definition:
	// 
	//   <xsd:simpleType name="ST_TrueFalse">
	//     <xsd:restriction base="xsd:boolean"/>
	//   </xsd:simpleType>

	internal partial struct ST_TrueFalse
	{
		internal static readonly ST_TrueFalse False = new ST_TrueFalse(false);
		internal static readonly ST_TrueFalse True = new ST_TrueFalse(true);

		/// <summary>
		/// A default instance holds false.
		/// </summary>
		private readonly bool _value;

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="ST_TrueFalse"/> value.
		/// </summary>
		public ST_TrueFalse(bool value)
		{
			this._value = value;
		}
		#endregion // Constructor

		#region Methods

		#region Parse
		/// <summary>
		/// Parses a string value and returns an <see cref="ST_TrueFalse"/> instance.
		/// </summary>
		/// <param name="value">The string value to parse.</param>
		/// <returns>An ST_TrueFalse value.</returns>
		public static ST_TrueFalse Parse(string value)
		{
			// bool.Parse() does not understand the short forms "t" and "f",
			// so those are handled first.
			if (value == "t")
				return True;
			// Comparisons are exact and case-sensitive; anything other than "t" or "f" falls
			// through to ST_OnOff.ParseBool, which takes "1", "0", and "true" or "false" in any
			// case, and throws on other text.
			if (value == "f")
				return False;

			return ST_OnOff.ParseBool(value);
		}
		#endregion // Parse

		#region ToString

		/// <summary>
		/// Returns the string value for this item.
		/// </summary>
		/// <returns>The string value for this item.</returns>
		public override string ToString()
		{
			// Values are always written in the short form, so a parsed "true" is written back as
			// "t".
			return this._value ? "t" : "f";
		}

		/// <summary>
		/// Returns the string representation of the specified ST_TrueFalse
		/// </summary>
		/// <param name="value">ST_TrueFalse instance</param>
		/// <returns>A string representation of the boolean value in XSD notation.</returns>
		public static string ToString(ST_TrueFalse value)
		{
			return value.ToString();
		}
		#endregion // ToString

		#endregion // Methods

		#region Conversion Operators

		#region To Other Simple Type Conversions

		/// <summary>
		/// Performs an implicit conversion from ST_TrueFalse to bool
		/// </summary>
		public static implicit operator bool(ST_TrueFalse value)
		{
			return value._value;
		}

		#endregion // To Other Simple Type Conversions

		#region From Other Simple Type Conversions

		/// <summary>
		/// Performs an implicit conversion From bool to <see cref="ST_TrueFalse"/> .
		/// </summary>
		public static implicit operator ST_TrueFalse(bool value)
		{
			return new ST_TrueFalse(value);
		}


		#endregion // From Other Simple Type Conversions

		#endregion // Conversion Operators
	}
}
