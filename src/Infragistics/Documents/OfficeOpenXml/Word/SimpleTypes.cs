/*
 * Value types for three WordprocessingML simple types: a text scale, the percentage it holds, and
 * a wrap distance. ST_TextScale wraps an ST_TextScalePercent and hands it all formatting and
 * parsing, while implicit conversions let short, ST_TextScalePercent and ST_TextScale be used in
 * place of one another. A percentage's text depends on the conformance class: transitional
 * documents use a bare integer, and any other class needs a trailing percent sign. All numbers are
 * formatted and parsed with the invariant culture.
 */
using System.Globalization;

using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.OfficeOpenXml.Word
{
	#region [Struct: ST_TextScale]

	internal struct ST_TextScale
	{
		private readonly ST_TextScalePercent _value;

		public ST_TextScale(ST_TextScalePercent value)
		{
			_value = value;
		}

		public override bool Equals(object obj)
		{
			// The as-cast gives null for null or for an object of another type, so Equals returns
			// false there and compares boxed scales by value.
			ST_TextScale? other = obj as ST_TextScale?;
			if (!other.HasValue)
				return false;

			return this == other.Value;
		}

		public override int GetHashCode()
		{
			return _value.GetHashCode();
		}

		public override string ToString()
		{
			// Formats with default(ST_ConformanceClass), so a percent sign is added unless that
			// default value is transitional.
			return ToString(default(ST_ConformanceClass));
		}

		public string ToString(ST_ConformanceClass conformance)
		{
			return _value.ToString(conformance);
		}

		public static ST_TextScale Parse(string value, ST_ConformanceClass conformance)
		{
			ST_TextScale? result = TryParse(value, conformance);
			if (result.HasValue)
				return result.Value;

			// Parse throws the format exception built by the utility whenever TryParse yields
			// null.
			throw Infragistics.Documents.Core.Utilities.CreateFormatException<ST_TextScale>(value);
		}

		public static ST_TextScale? TryParse(string value, ST_ConformanceClass conformance)
		{
			ST_TextScalePercent? percent = ST_TextScalePercent.TryParse(value, conformance);
			if (!percent.HasValue)
				return null;

			return new ST_TextScale(percent.Value);
		}

		public static bool operator ==(ST_TextScale a, ST_TextScale b)
		{
			return a._value == b._value;
		}

		public static bool operator !=(ST_TextScale a, ST_TextScale b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Lets a plain number stand for a scale; for example, 150 becomes a scale holding 150.
		/// </summary>
		public static implicit operator ST_TextScale(short value)
		{
			return new ST_TextScale(new ST_TextScalePercent(value));
		}

		public static implicit operator ST_TextScale(ST_TextScalePercent value)
		{
			return new ST_TextScale(value);
		}

		public static implicit operator short(ST_TextScale value)
		{
			return value._value;
		}

		public static implicit operator ST_TextScalePercent(ST_TextScale value)
		{
			return value._value;
		}
	}

	#endregion [Struct: ST_TextScale]

	#region [Struct: ST_TextScalePercent]

	internal struct ST_TextScalePercent
	{
		private readonly short _value;

		public ST_TextScalePercent(short value)
		{
			_value = value;
		}

		public override bool Equals(object obj)
		{
			ST_TextScalePercent? other = obj as ST_TextScalePercent?;
			if (!other.HasValue)
				return false;

			return this == other.Value;
		}

		public override int GetHashCode()
		{
			return _value.GetHashCode();
		}

		public override string ToString()
		{
			return ToString(default(ST_ConformanceClass));
		}

		/// <summary>
		/// Transitional documents write the bare number, all others append a percent sign.
		/// </summary>
		public string ToString(ST_ConformanceClass conformance)
		{
			// For example, 150 becomes "150" for transitional and "150%" for strict.
			if (conformance == ST_ConformanceClass.transitional)
				return _value.ToString(CultureInfo.InvariantCulture);

			return _value.ToString(CultureInfo.InvariantCulture) + "%";
		}

		public static ST_TextScalePercent? TryParse(string value, ST_ConformanceClass conformance)
		{
			short result;

			if (conformance == ST_ConformanceClass.transitional)
			{
				// Transitional input must be a whole integer; "150" gives 150, while "150%" fails
				// and returns null.
				if (short.TryParse(value.Substring(0, value.Length), NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
					return new ST_TextScalePercent(result);

				return null;
			}

			// Any other conformance class requires a trailing percent sign: "150%" is accepted,
			// but "150" and the empty string give null.
			if (string.IsNullOrEmpty(value) || value[value.Length - 1] != '%')
				return null;

			// Parses the text before the percent sign as a short; a value out of range such as
			// "40000%" returns null, while "-5%" gives -5.
			if (!short.TryParse(value.Substring(0, value.Length - 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
				return null;

			return new ST_TextScalePercent(result);
		}

		public static bool operator ==(ST_TextScalePercent a, ST_TextScalePercent b)
		{
			return a._value == b._value;
		}

		public static bool operator !=(ST_TextScalePercent a, ST_TextScalePercent b)
		{
			return !(a == b);
		}

		public static implicit operator ST_TextScalePercent(short value)
		{
			return new ST_TextScalePercent(value);
		}

		public static implicit operator short(ST_TextScalePercent value)
		{
			return value._value;
		}
	}

	#endregion [Struct: ST_TextScalePercent]

	#region [Struct: ST_WrapDistance]

	internal struct ST_WrapDistance
	{
		/// <summary>
		/// Held as an unsigned integer, so negative text never parses.
		/// </summary>
		private readonly uint _value;

		public ST_WrapDistance(uint value)
		{
			_value = value;
		}

		public static ST_WrapDistance Parse(string value)
		{
			// Unlike TryParse, this throws when the text is not a valid unsigned integer, for
			// example "-1".
			return new ST_WrapDistance(uint.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture));
		}

		public static ST_WrapDistance? TryParse(string value)
		{
			uint result;
			// Returns null on failure instead of throwing; for example, "12" gives 12 and "abc"
			// gives null.
			if (uint.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
				return new ST_WrapDistance(result);

			return null;
		}

		public override string ToString()
		{
			return _value.ToString(CultureInfo.InvariantCulture);
		}

		public static implicit operator uint(ST_WrapDistance value)
		{
			return value._value;
		}

		public static implicit operator ST_WrapDistance(uint value)
		{
			return new ST_WrapDistance(value);
		}
	}

	#endregion [Struct: ST_WrapDistance]
}
