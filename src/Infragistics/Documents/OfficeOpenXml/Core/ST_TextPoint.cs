using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// NOTE: Generated code and should not be manually modified.

	// a:doc/@ct = ST_TextPoint
	// 
	// definition:
	// 
	//   <xsd:simpleType name="ST_TextPoint">
	//     <xsd:union memberTypes="ST_TextPointUnqualified ST_UniversalMeasure"/>
	//   </xsd:simpleType>

	internal partial struct ST_TextPoint
	{
		#region Member Variables

		/// <summary>
		/// At most one of the two fields holds a value; each constructor sets one and clears the
		/// other.
		/// </summary>
		private readonly ST_TextPointUnqualified? _value1;
		private readonly ST_UniversalMeasure? _value2;
		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="ST_TextPoint"/> value from a <see cref="ST_TextPointUnqualified"/> value.
		/// </summary>
		public ST_TextPoint(ST_TextPointUnqualified value)
		{
			this._value1 = value;
			this._value2 = null;
		}

		/// <summary>
		/// Initializes a new <see cref="ST_TextPoint"/> value from a <see cref="ST_UniversalMeasure"/> value.
		/// </summary>
		public ST_TextPoint(ST_UniversalMeasure value)
		{
			this._value1 = null;
			this._value2 = value;
		}
		#endregion // Constructor

		/// <summary>
		/// A whole number of hundredths of a point as a text point value.
		/// </summary>
		public static implicit operator ST_TextPoint(int value)
		{
			return new ST_TextPoint((ST_TextPointUnqualified)value);
		}

		#region Methods

		#region ToString
		/// <summary>
		/// Returns the string value for this item.
		/// </summary>
		/// <returns>The string value for this item.</returns>
		public override string ToString()
		{
			// The unqualified number is checked first; a default instance with neither field set
			// writes an empty string.
			if (this._value1.HasValue)
				return this._value1.Value.ToString();

			if (this._value2.HasValue)
				return this._value2.Value.ToString();

			return string.Empty;
		}
		#endregion // ToString

		#region Parse
		/// <summary>
		/// Parses a string value and returns an <see cref="ST_TextPoint"/> instance.
		/// </summary>
		/// <param name="value">The string value to parse.</param>
		public static ST_TextPoint Parse(string value)
		{
			// The plain integer form is tried first, so a string such as "12" becomes an
			// unqualified value and only text that fails as an int is tried as a universal
			// measure.
			ST_TextPointUnqualified? x0 = ST_TextPointUnqualified.TryParse(value);
			if (x0 != null)
				return new ST_TextPoint(x0.Value);

			ST_UniversalMeasure? x1 = ST_UniversalMeasure.TryParse(value);
			if (x1 != null)
				return new ST_TextPoint(x1.Value);

			// Text that matches neither member type raises a format exception instead of returning
			// a default value.
			throw Utilities.CreateFormatException<ST_TextPoint>(value);
		}
		#endregion // Parse

		#endregion // Methods
	}
}
