using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// NOTE: Generated code and should not be manually modified.

	// a:doc/@ct = ST_TwipsMeasure
	// 
	// definition:
	// 
	//   <xsd:simpleType name="ST_TwipsMeasure">
	//     <xsd:union memberTypes="ST_PositiveUniversalMeasure ST_UnsignedDecimalNumber"/>
	//   </xsd:simpleType>

	internal partial struct ST_TwipsMeasure
	{
		#region Member Variables

		/// <summary>
		/// At most one of the two fields holds a value; each constructor sets one and clears the
		/// other.
		/// </summary>
		private readonly ST_UnsignedDecimalNumber? _value1;
		private readonly ST_PositiveUniversalMeasure? _value2;
		#endregion // Member Variables

		#region Constructor
		/// <summary>
		/// Initializes a new <see cref="ST_TwipsMeasure"/> value.
		/// </summary>
		/// <param name="value">An integer measured in twentieths of a point </param>
		public ST_TwipsMeasure(double value)
			: this((ST_UnsignedDecimalNumber)Utilities.MidpointRoundingAwayFromZero(value))
		{
		}

		/// <summary>
		/// Initializes a new <see cref="ST_TwipsMeasure"/> value from a <see cref="ST_UnsignedDecimalNumber"/> value.
		/// </summary>
		public ST_TwipsMeasure(ST_UnsignedDecimalNumber value)
		{
			this._value1 = value;
			this._value2 = null;
		}

		/// <summary>
		/// Initializes a new <see cref="ST_TwipsMeasure"/> value from a <see cref="ST_PositiveUniversalMeasure"/> value.
		/// </summary>
		public ST_TwipsMeasure(ST_PositiveUniversalMeasure value)
		{
			this._value1 = null;
			this._value2 = value;
		}
		#endregion // Constructor

		#region Methods

		#region ToString
		/// <summary>
		/// Returns the string value for this item.
		/// </summary>
		/// <returns>The string value for this item.</returns>
		public override string ToString()
		{
			// A default instance with neither field set writes an empty string.
			if (this._value1.HasValue)
				return this._value1.Value.ToString();

			if (this._value2.HasValue)
				return this._value2.Value.ToString();

			return string.Empty;
		}
		#endregion // ToString

		#region GetTwips
		/// <summary>
		/// Gets the twips value of the specified instance.
		/// </summary>
		/// <returns>Twips value</returns>
		public double GetTwips()
		{
			// A plain number is already in twips and is returned as it is through an int cast.
			if (this._value1.HasValue)
				return (int)(ulong)this._value1.Value;

			if (this._value2.HasValue)
				return this._value2.Value.GetTwips();

			// A default instance with neither field set reports zero twips.
			return 0;
		}
		#endregion // GetTwips

		#region Parse
		/// <summary>
		/// Parses a string value and returns an <see cref="ST_TwipsMeasure"/> instance.
		/// </summary>
		/// <param name="value">The string value to parse.</param>
		public static ST_TwipsMeasure Parse(string value)
		{
			// The plain unsigned number is tried first, so a string such as "1440" is read as
			// twips and only text with a unit falls through to the universal measure.
			ST_UnsignedDecimalNumber? x0 = ST_UnsignedDecimalNumber.TryParse(value);
			if (x0 != null)
				return new ST_TwipsMeasure(x0.Value);

			ST_PositiveUniversalMeasure? x1 = ST_PositiveUniversalMeasure.TryParse(value);
			if (x1 != null)
				return new ST_TwipsMeasure(x1.Value);

			// Text that is neither an unsigned number nor a positive universal measure raises a
			// format exception.
			throw Utilities.CreateFormatException<ST_TwipsMeasure>(value);
		}
		#endregion // Parse

		#endregion // Methods
	}
}
