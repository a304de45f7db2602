/*
 * Wraps a long that is parsed from and printed as invariant-culture XML text, and converts
 * implicitly to and from long in both directions.
 */
using System;
using System.Globalization;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// ECMA-376 ST_PositiveCoordinate: a non-negative length in English Metric Units.
	/// </summary>
	internal struct ST_PositiveCoordinate
	{
		private readonly long _value;

		public ST_PositiveCoordinate(long value)
		{
			_value = value;
		}

		public long GetEmus()
		{
			return _value;
		}

		public double GetTwips()
		{
			return Infragistics.Documents.Core.Utilities.EMUToTwips(_value);
		}

		public static ST_PositiveCoordinate Parse(string value)
		{
			// NumberStyles.Integer allows surrounding whitespace, so " 914400 " parses to 914400;
			// other text throws FormatException, and values outside the long range throw
			// OverflowException.
			return new ST_PositiveCoordinate(Int64.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture));
		}

		public override string ToString()
		{
			return _value.ToString(CultureInfo.InvariantCulture);
		}

		public static implicit operator long(ST_PositiveCoordinate value)
		{
			return value._value;
		}

		public static implicit operator ST_PositiveCoordinate(long value)
		{
			return new ST_PositiveCoordinate(value);
		}
	}
}
