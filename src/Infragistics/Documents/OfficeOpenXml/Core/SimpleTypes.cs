/*
 * Wrappers for Office Open XML simple types that turn attribute text into typed values and back,
 * using the invariant culture so output does not depend on the machine's locale. Several structs
 * take a range in their constructors, and the implicit conversions into them call those
 * constructors, so a converted value passes the same check as a constructed one. Most Parse
 * methods call TryParse and turn a null result into a format exception from CoreUtilities.
 * Percentage types take an ST_ConformanceClass that decides between percent-sign text and integer
 * thousandths. Union types keep two nullable fields, and each constructor sets one of them.
 */
using System;
using System.Globalization;
using System.Linq;
using CoreUtilities = Infragistics.Documents.Core.Utilities;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
    /// <summary>
    /// Line width kept as an unqualified 32-bit coordinate. The constructor checks the coordinate
    /// against MinValue and MaxValue before storing it.
    /// </summary>
    internal struct ST_LineWidth
    {
        public const long MinValue = 0L;
        public const long MaxValue = 20116800L;

        private readonly ST_Coordinate32Unqualified _value;

        public ST_LineWidth(ST_Coordinate32Unqualified value)
        {
            // The check runs before the assignment, so the implicit conversion from
            // ST_Coordinate32Unqualified goes through it as well.
            CoreUtilities.VerifyValueInRange<ST_LineWidth>((int)value, "value", MinValue, MaxValue);
            _value = value;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ST_LineWidth))
                return false;
            // Casting after the type test delegates to operator ==, so Equals and == give the same
            // answer.
            return this == (ST_LineWidth)obj;
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        public override string ToString()
        {
            return _value.ToString();
        }

        public static ST_LineWidth Parse(string value)
        {
            ST_LineWidth? result = TryParse(value);
            if (result.HasValue)
                return result.Value;
            throw CoreUtilities.CreateFormatException<ST_LineWidth>(value);
        }

        /// <summary>
        /// Parses the text as a coordinate first. Text the coordinate parser rejects gives null,
        /// while a coordinate it accepts still goes through the range check in the constructor.
        /// </summary>
        public static ST_LineWidth? TryParse(string value)
        {
            ST_Coordinate32Unqualified? coordinate = ST_Coordinate32Unqualified.TryParse(value);
            if (!coordinate.HasValue)
                return null;
            return new ST_LineWidth(coordinate.Value);
        }

        public static bool operator ==(ST_LineWidth a, ST_LineWidth b)
        {
            // Compares the integer forms of the coordinates, which GetHashCode and the int
            // conversion also use.
            return (int)a._value == (int)b._value;
        }

        public static bool operator !=(ST_LineWidth a, ST_LineWidth b)
        {
            return !(a == b);
        }

        public static implicit operator ST_LineWidth(ST_Coordinate32Unqualified value)
        {
            return new ST_LineWidth(value);
        }

        public static implicit operator ST_Coordinate32Unqualified(ST_LineWidth value)
        {
            return value._value;
        }

        public static implicit operator int(ST_LineWidth value)
        {
            return (int)value._value;
        }
    }

    /// <summary>
    /// Holds a 32-bit integer that is read and written as hexadecimal text. Empty is the default
    /// value, 0, and it prints as "00000000".
    /// </summary>
    internal struct ST_LongHexNumber
    {
        internal static readonly ST_LongHexNumber Empty;

        private readonly int _value;

        public ST_LongHexNumber(int value)
        {
            _value = value;
        }

        public static ST_LongHexNumber Parse(string value)
        {
            // HexNumber parses into the int bit pattern, so "FFFFFFFF" gives -1, and ToString
            // turns -1 back into "FFFFFFFF". A "0x" prefix is not accepted, and more than eight
            // significant digits overflow.
            return int.Parse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }

        public override string ToString()
        {
            // Always writes eight uppercase digits with zero padding, so 255 becomes "000000FF".
            return _value.ToString("X8", CultureInfo.InvariantCulture);
        }

        public static implicit operator ST_LongHexNumber(int value)
        {
            return new ST_LongHexNumber(value);
        }
    }

    /// <summary>
    /// Either a decimal-number-or-percent (_value1) or a universal measure (_value2). The two
    /// constructors each set one field and clear the other. A default instance has both fields
    /// null: it prints as an empty string, hashes to 0 and gives a null double value.
    /// </summary>
    internal struct ST_MeasurementOrPercent
    {
        private readonly ST_DecimalNumberOrPercent? _value1;
        private readonly ST_UniversalMeasure? _value2;

        public ST_MeasurementOrPercent(ST_DecimalNumberOrPercent value)
        {
            _value1 = value;
            _value2 = null;
        }

        public ST_MeasurementOrPercent(ST_UniversalMeasure value)
        {
            _value1 = null;
            _value2 = value;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ST_MeasurementOrPercent))
                return false;
            return this == (ST_MeasurementOrPercent)obj;
        }

        public override int GetHashCode()
        {
            if (_value1.HasValue)
                return _value1.Value.GetHashCode();
            if (_value2.HasValue)
                return _value2.Value.GetHashCode() << 1;
            return 0;
        }

        public override string ToString()
        {
            return ToString(ST_ConformanceClass.transitional);
        }

        /// <summary>
        /// Only the number branch depends on conformance. A measure is written the same way in both
        /// classes.
        /// </summary>
        public string ToString(ST_ConformanceClass conformance)
        {
            if (_value1.HasValue)
                return _value1.Value.ToString(conformance);
            if (_value2.HasValue)
                return _value2.Value.ToString();
            return string.Empty;
        }

        /// <summary>
        /// The number branch sets isDecimal itself. The measure branch and the empty case always
        /// report true.
        /// </summary>
        public double? GetDoubleValue(out bool isDecimal)
        {
            if (_value1.HasValue)
                return _value1.Value.GetDoubleValue(out isDecimal);

            isDecimal = true;
            if (_value2.HasValue)
                return _value2.Value.GetDoubleValue();
            return null;
        }

        /// <summary>
        /// The decimal-or-percent parser runs first, so text that both parsers accept becomes the
        /// number branch. When both parsers reject the text, a format exception is thrown and the
        /// method never returns null.
        /// </summary>
        public static ST_MeasurementOrPercent Parse(string value, ST_ConformanceClass conformance)
        {
            ST_DecimalNumberOrPercent? numberOrPercent = ST_DecimalNumberOrPercent.TryParse(value, conformance);
            if (numberOrPercent.HasValue)
                return numberOrPercent.Value;

            ST_UniversalMeasure? measure = ST_UniversalMeasure.TryParse(value);
            if (measure.HasValue)
                return measure.Value;

            throw CoreUtilities.CreateFormatException<ST_MeasurementOrPercent>(value);
        }

        public static bool operator ==(ST_MeasurementOrPercent a, ST_MeasurementOrPercent b)
        {
            // Lifted nullable comparison: two nulls are equal, and a null against a value is
            // unequal, so two instances in different branches never compare equal.
            if (a._value1 != b._value1)
                return false;

            if (!a._value2.HasValue)
                return !b._value2.HasValue;
            if (!b._value2.HasValue)
                return false;
            // Measures are compared with ST_UniversalMeasure.AreEqual, not with ==.
            return ST_UniversalMeasure.AreEqual(a._value2.Value, b._value2.Value);
        }

        public static bool operator !=(ST_MeasurementOrPercent a, ST_MeasurementOrPercent b)
        {
            return !(a == b);
        }

        public static implicit operator ST_MeasurementOrPercent(ST_DecimalNumberOrPercent value)
        {
            return new ST_MeasurementOrPercent(value);
        }

        public static implicit operator ST_MeasurementOrPercent(ST_UniversalMeasure value)
        {
            return new ST_MeasurementOrPercent(value);
        }

        public bool IsUniversalMeasure
        {
            get { return _value2.HasValue; }
        }
    }

    /// <summary>
    /// On/off flag written as "1" or "0". True and False are shared instances, and FromBool returns
    /// one of them.
    /// </summary>
    internal struct ST_OnOff
    {
        internal static readonly ST_OnOff False = new ST_OnOff(false);
        internal static readonly ST_OnOff True = new ST_OnOff(true);

        private readonly bool _value;

        public ST_OnOff(bool value)
        {
            _value = value;
        }

        /// <summary>
        /// Accepts "1" and "0" first. Any other text goes to bool.Parse, which accepts "true" and
        /// "false" in any case, ignores surrounding white space, throws FormatException for other
        /// text and throws ArgumentNullException for null.
        /// </summary>
        public static bool ParseBool(string value)
        {
            if (value == "1")
                return true;
            if (value == "0")
                return false;
            return bool.Parse(value);
        }

        public override string ToString()
        {
            return ToString(_value);
        }

        public static string ToString(bool value)
        {
            // Always writes the digit form, even when the parsed text was "true" or "false".
            return value ? "1" : "0";
        }

        public static ST_OnOff FromBool(bool value)
        {
            return value ? True : False;
        }

        public bool ToBool()
        {
            return _value;
        }
    }

    /// <summary>
    /// Byte sequence written as consecutive two-digit hex pairs. It is a class, and it keeps the
    /// array it is given instead of copying it.
    /// </summary>
    internal class ST_Panose
    {
        private readonly byte[] _value;

        public ST_Panose(byte[] value)
        {
            _value = value;
        }

        public override string ToString()
        {
            // Each byte becomes two uppercase hex digits, so { 0x02, 0x0B } prints as "020B".
            return string.Concat(_value.Select(b => b.ToString("X2", CultureInfo.InvariantCulture)).ToArray());
        }

        public static ST_Panose Parse(string value)
        {
            // The byte count is half the text length, rounded down, so with an odd length the last
            // character is never read.
            byte[] bytes = new byte[value.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                char high = value[i * 2];
                char low = value[i * 2 + 1];
                // The first character of each pair is shifted into the high nibble. For "0B", '0'
                // gives 0x00 and 'B' gives 0x0B, and the OR of the two is 0x0B.
                bytes[i] = (byte)(CoreUtilities.GetHexValue(high) << 4 | CoreUtilities.GetHexValue(low));
            }
            return new ST_Panose(bytes);
        }
    }

    /// <summary>
    /// Percentage kept as a double in percent units, where 25 means twenty-five percent. Strict
    /// text carries a '%' suffix, and transitional text is an integer count of thousandths of a
    /// percent.
    /// </summary>
    internal struct ST_Percentage
    {
        private readonly double _value;

        public ST_Percentage(double value)
        {
            _value = value;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ST_Percentage))
                return false;
            return this == (ST_Percentage)obj;
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        public override string ToString()
        {
            return ToString(ST_ConformanceClass.transitional);
        }

        public string ToString(ST_ConformanceClass conformance)
        {
            // Strict output keeps the full double and appends '%', so 50.5 is written as "50.5%".
            if (conformance == ST_ConformanceClass.strict)
                return _value.ToString(CultureInfo.InvariantCulture) + "%";

            // Transitional output scales by 1000, rounds with
            // CoreUtilities.MidpointRoundingAwayFromZero and casts to int, so 50.5 is written as
            // "50500".
            int thousandths = (int)CoreUtilities.MidpointRoundingAwayFromZero(_value * 1000d);
            return thousandths.ToString(CultureInfo.InvariantCulture);
        }

        public static ST_Percentage Parse(string value, ST_ConformanceClass conformance)
        {
            ST_Percentage? result = TryParse(value, conformance);
            if (result.HasValue)
                return result.Value;
            throw CoreUtilities.CreateFormatException<ST_Percentage>(value);
        }

        public static ST_Percentage? TryParse(string value, ST_ConformanceClass conformance)
        {
            // Null or empty text returns null here, before the last character is indexed.
            if (string.IsNullOrEmpty(value))
                return null;

            switch (conformance)
            {
                case ST_ConformanceClass.transitional:
                case ST_ConformanceClass.strict:
                    // Both conformance classes accept both forms. A trailing '%' selects the
                    // percent form, so "25%" and "25000" both give 25.
                    if (value[value.Length - 1] == '%')
                    {
                        double percent;
                        // The part before the '%' is parsed as a float that may contain thousands
                        // separators, so "1,250.5%" gives 1250.5.
                        if (!double.TryParse(value.Substring(0, value.Length - 1), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out percent))
                            return null;
                        return new ST_Percentage(percent);
                    }

                    int thousandths;
                    // Without a '%', only a plain integer is accepted, so "2.5" returns null.
                    if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out thousandths))
                        return null;
                    return new ST_Percentage(thousandths / 1000d);

                default:
                    // Conformance values other than the two listed return null, which Parse turns
                    // into a format exception.
                    return null;
            }
        }

        public static bool operator ==(ST_Percentage a, ST_Percentage b)
        {
            // Exact double comparison, with no tolerance. A value read from "33333" (33.333)
            // differs from one computed as 100/3.
            return a._value == b._value;
        }

        public static bool operator !=(ST_Percentage a, ST_Percentage b)
        {
            return !(a == b);
        }

        public static implicit operator ST_Percentage(double value)
        {
            return new ST_Percentage(value);
        }

        public static implicit operator double(ST_Percentage value)
        {
            return value._value;
        }

        /// <summary>
        /// Converts percent units to a fraction: 25 gives 0.25. FromFraction reverses it: 0.25
        /// gives 25.
        /// </summary>
        public static double ToFraction(ST_Percentage value)
        {
            return value._value / 100d;
        }

        public static ST_Percentage FromFraction(double fraction)
        {
            return new ST_Percentage(fraction * 100d);
        }
    }

    /// <summary>
    /// Point measure kept as an unsigned decimal number. Equality and the ulong conversion both use
    /// the number's ulong form.
    /// </summary>
    internal struct ST_PointMeasure
    {
        private readonly ST_UnsignedDecimalNumber _value;

        public ST_PointMeasure(ST_UnsignedDecimalNumber value)
        {
            _value = value;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ST_PointMeasure))
                return false;
            return this == (ST_PointMeasure)obj;
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        public override string ToString()
        {
            return _value.ToString();
        }

        public static ST_PointMeasure Parse(string value)
        {
            ST_PointMeasure? result = TryParse(value);
            if (result.HasValue)
                return result.Value;
            throw CoreUtilities.CreateFormatException<ST_PointMeasure>(value);
        }

        /// <summary>
        /// Parsing is delegated to ST_UnsignedDecimalNumber. Text it rejects gives null, and Parse
        /// turns that null into a format exception.
        /// </summary>
        public static ST_PointMeasure? TryParse(string value)
        {
            ST_UnsignedDecimalNumber? number = ST_UnsignedDecimalNumber.TryParse(value);
            if (number.HasValue)
                return new ST_PointMeasure(number.Value);
            return null;
        }

        public static bool operator ==(ST_PointMeasure a, ST_PointMeasure b)
        {
            return (ulong)a._value == (ulong)b._value;
        }

        public static bool operator !=(ST_PointMeasure a, ST_PointMeasure b)
        {
            return !(a == b);
        }

        public static implicit operator ST_PointMeasure(ST_UnsignedDecimalNumber value)
        {
            return new ST_PointMeasure(value);
        }

        public static implicit operator ST_UnsignedDecimalNumber(ST_PointMeasure value)
        {
            return value._value;
        }

        public static implicit operator ulong(ST_PointMeasure value)
        {
            return (ulong)value._value;
        }
    }

    /// <summary>
    /// Angle wrapper whose constructor checks the ST_Angle's degree value against 0 and 21600000
    /// before storing it. FromDegrees, TryParse and the implicit conversion all go through this
    /// constructor.
    /// </summary>
    internal struct ST_PositiveFixedAngle
    {
        private readonly ST_Angle _value;

        public ST_PositiveFixedAngle(ST_Angle value)
        {
            CoreUtilities.VerifyValueInRange<ST_PositiveFixedAngle>(value.ToDegrees(), "value", 0d, 21600000d);
            _value = value;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ST_PositiveFixedAngle))
                return false;
            return this == (ST_PositiveFixedAngle)obj;
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        public override string ToString()
        {
            return _value.ToString();
        }

        public static ST_PositiveFixedAngle FromDegrees(float degrees)
        {
            return new ST_PositiveFixedAngle(ST_Angle.FromDegrees(degrees));
        }

        public float ToDegrees()
        {
            return _value.ToDegrees();
        }

        public static ST_PositiveFixedAngle Parse(string value)
        {
            ST_PositiveFixedAngle? result = TryParse(value);
            if (result.HasValue)
                return result.Value;
            throw CoreUtilities.CreateFormatException<ST_PositiveFixedAngle>(value);
        }

        /// <summary>
        /// Unparseable text gives null, but an angle that parses and then fails the range check is
        /// handed to the constructor's check instead of giving null.
        /// </summary>
        public static ST_PositiveFixedAngle? TryParse(string value)
        {
            ST_Angle? angle = ST_Angle.TryParse(value);
            if (!angle.HasValue)
                return null;
            return new ST_PositiveFixedAngle(angle.Value);
        }

        public static bool operator ==(ST_PositiveFixedAngle a, ST_PositiveFixedAngle b)
        {
            // Equality uses ST_Angle.AreEqual instead of comparing raw fields.
            return ST_Angle.AreEqual(a._value, b._value);
        }

        public static bool operator !=(ST_PositiveFixedAngle a, ST_PositiveFixedAngle b)
        {
            return !(a == b);
        }

        public static implicit operator ST_PositiveFixedAngle(ST_Angle value)
        {
            return new ST_PositiveFixedAngle(value);
        }

        public static implicit operator ST_Angle(ST_PositiveFixedAngle value)
        {
            return value._value;
        }
    }

    /// <summary>
    /// Percentage restricted to 0 through 100 percent units. The constructor checks the double form
    /// of the wrapped ST_Percentage, and the implicit conversion from ST_Percentage calls that
    /// constructor.
    /// </summary>
    internal struct ST_PositiveFixedPercentage
    {
        private readonly ST_Percentage _value;

        public ST_PositiveFixedPercentage(ST_Percentage value)
        {
            CoreUtilities.VerifyValueInRange<ST_PositiveFixedPercentage>((double)value, "value", 0d, 100d);
            _value = value;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ST_PositiveFixedPercentage))
                return false;
            return this == (ST_PositiveFixedPercentage)obj;
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        public override string ToString()
        {
            return ToString(ST_ConformanceClass.transitional);
        }

        public string ToString(ST_ConformanceClass conformance)
        {
            return _value.ToString(conformance);
        }

        public static ST_PositiveFixedPercentage Parse(string value, ST_ConformanceClass conformance)
        {
            ST_PositiveFixedPercentage? result = TryParse(value, conformance);
            if (result.HasValue)
                return result.Value;
            throw CoreUtilities.CreateFormatException<ST_PositiveFixedPercentage>(value);
        }

        /// <summary>
        /// Uses ST_Percentage's conformance rules, so transitional "50000" and "50%" both give 50.
        /// "150%" parses and is then passed to the range check.
        /// </summary>
        public static ST_PositiveFixedPercentage? TryParse(string value, ST_ConformanceClass conformance)
        {
            ST_Percentage? percentage = ST_Percentage.TryParse(value, conformance);
            if (!percentage.HasValue)
                return null;
            return new ST_PositiveFixedPercentage(percentage.Value);
        }

        public static bool operator ==(ST_PositiveFixedPercentage a, ST_PositiveFixedPercentage b)
        {
            return a._value == b._value;
        }

        public static bool operator !=(ST_PositiveFixedPercentage a, ST_PositiveFixedPercentage b)
        {
            return !(a == b);
        }

        public static implicit operator ST_PositiveFixedPercentage(ST_Percentage value)
        {
            return new ST_PositiveFixedPercentage(value);
        }

        public static implicit operator ST_Percentage(ST_PositiveFixedPercentage value)
        {
            return value._value;
        }

        public static implicit operator double(ST_PositiveFixedPercentage value)
        {
            return (double)value._value;
        }

        /// <summary>
        /// Takes a fraction from 0 through 1 and returns percent units, so 0.25 gives 25. Values
        /// outside that interval throw ArgumentOutOfRangeException.
        /// </summary>
        public static double ToPercent(double value)
        {
            if (value < 0d || value > 1d)
                throw new ArgumentOutOfRangeException("value");
            return value * 100d;
        }

        /// <summary>
        /// Multiplies by 1000 and truncates toward zero, with no rounding or range check, so 25.5
        /// gives 25500 and 12.3456 gives 12345.
        /// </summary>
        public static int ToThousandthsPercent(double value)
        {
            return (int)(value * 1000d);
        }
    }

    /// <summary>
    /// Percentage with no upper limit. The constructor checks only that the value is at least 0,
    /// using double.MaxValue as the top of the range.
    /// </summary>
    internal struct ST_PositivePercentage
    {
        private readonly ST_Percentage _value;

        public ST_PositivePercentage(ST_Percentage value)
        {
            CoreUtilities.VerifyValueInRange<ST_PositivePercentage>((double)value, "value", 0d, double.MaxValue);
            _value = value;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ST_PositivePercentage))
                return false;
            return this == (ST_PositivePercentage)obj;
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        public override string ToString()
        {
            return ToString(ST_ConformanceClass.transitional);
        }

        public string ToString(ST_ConformanceClass conformance)
        {
            return _value.ToString(conformance);
        }

        public static ST_PositivePercentage Parse(string value, ST_ConformanceClass conformance)
        {
            ST_PositivePercentage? result = TryParse(value, conformance);
            if (result.HasValue)
                return result.Value;
            throw CoreUtilities.CreateFormatException<ST_PositivePercentage>(value);
        }

        public static ST_PositivePercentage? TryParse(string value, ST_ConformanceClass conformance)
        {
            ST_Percentage? percentage = ST_Percentage.TryParse(value, conformance);
            if (!percentage.HasValue)
                return null;
            return new ST_PositivePercentage(percentage.Value);
        }

        public static bool operator ==(ST_PositivePercentage a, ST_PositivePercentage b)
        {
            return a._value == b._value;
        }

        public static bool operator !=(ST_PositivePercentage a, ST_PositivePercentage b)
        {
            return !(a == b);
        }

        public static implicit operator ST_PositivePercentage(ST_Percentage value)
        {
            return new ST_PositivePercentage(value);
        }

        public static implicit operator ST_Percentage(ST_PositivePercentage value)
        {
            return value._value;
        }

        public static implicit operator double(ST_PositivePercentage value)
        {
            return (double)value._value;
        }
    }

    /// <summary>
    /// Number paired with a unit type. Formatting, parsing and conversion to twips all go through
    /// the static helpers on ST_UniversalMeasure. The struct does not override equality.
    /// </summary>
    internal struct ST_PositiveUniversalMeasure
    {
        private readonly ST_UniversalMeasure_UnitType _unitType;
        private readonly double _value;

        public ST_PositiveUniversalMeasure(double value, ST_UniversalMeasure_UnitType unitType)
        {
            _value = value;
            _unitType = unitType;
        }

        public override string ToString()
        {
            return ST_UniversalMeasure.ToStringHelper(_value, _unitType);
        }

        public double GetTwips()
        {
            return ST_UniversalMeasure.GetTwipsHelper(_value, _unitType);
        }

        public static ST_PositiveUniversalMeasure Parse(string value)
        {
            ST_PositiveUniversalMeasure? result = TryParse(value);
            if (result.HasValue)
                return result.Value;
            throw CoreUtilities.CreateFormatException<ST_PositiveUniversalMeasure>(value);
        }

        public static ST_PositiveUniversalMeasure? TryParse(string value)
        {
            double number;
            ST_UniversalMeasure_UnitType unitType;
            // TryParseHelper provides both the number and its unit. If it fails, the result is
            // null and neither output value is used.
            if (!ST_UniversalMeasure.TryParseHelper(value, out number, out unitType))
                return null;
            return new ST_PositiveUniversalMeasure(number, unitType);
        }
    }

    /// <summary>
    /// Signed size that is either a whole number of half-points (_value1) or a universal measure
    /// (_value2). A default instance holds neither: it prints as an empty string and gives 0 twips.
    /// </summary>
    internal struct ST_SignedHpsMeasure
    {
        private readonly int? _value1;
        private readonly ST_UniversalMeasure? _value2;

        public ST_SignedHpsMeasure(double points)
        {
            // Points are doubled and truncated toward zero, so 10.75 points is stored as 21
            // half-points and -10.75 as -21.
            _value1 = (int)(points * 2d);
            _value2 = null;
        }

        public ST_SignedHpsMeasure(ST_UniversalMeasure value)
        {
            _value1 = null;
            _value2 = value;
        }

        public override string ToString()
        {
            // The half-point branch writes the stored integer, which is half-points and not
            // points, so 10.5 points prints as "21".
            if (_value1.HasValue)
                return _value1.Value.ToString(CultureInfo.InvariantCulture);
            if (_value2.HasValue)
                return _value2.Value.ToString();
            return string.Empty;
        }

        public double GetTwips()
        {
            // One half-point is ten twips, so 21 half-points gives 210.
            if (_value1.HasValue)
                return _value1.Value * 10;
            if (_value2.HasValue)
                return _value2.Value.GetTwips();
            return 0d;
        }

        public static ST_SignedHpsMeasure Parse(string value)
        {
            int halfPoints;
            // A plain integer is read as half-points. It is halved here and doubled again in the
            // constructor, so "21" round-trips to 21. Only text that is not an integer is tried as
            // a universal measure.
            if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out halfPoints))
                return new ST_SignedHpsMeasure(halfPoints / 2d);

            ST_UniversalMeasure? measure = ST_UniversalMeasure.TryParse(value);
            if (measure.HasValue)
                return new ST_SignedHpsMeasure(measure.Value);

            throw CoreUtilities.CreateFormatException<ST_SignedHpsMeasure>(value);
        }
    }

    /// <summary>
    /// Signed distance that is either a whole number of twips (_value1) or a universal measure
    /// (_value2). A default instance prints as an empty string and gives 0 twips.
    /// </summary>
    internal struct ST_SignedTwipsMeasure
    {
        private readonly int? _value1;
        private readonly ST_UniversalMeasure? _value2;

        /// <summary>
        /// The double is cast to int, which truncates toward zero, so 12.9 becomes 12 and -12.9
        /// becomes -12.
        /// </summary>
        public ST_SignedTwipsMeasure(double twips)
            : this((int)twips)
        {
        }

        public ST_SignedTwipsMeasure(int value)
        {
            _value1 = value;
            _value2 = null;
        }

        public ST_SignedTwipsMeasure(ST_UniversalMeasure value)
        {
            _value1 = null;
            _value2 = value;
        }

        public override string ToString()
        {
            if (_value1.HasValue)
                return _value1.Value.ToString(CultureInfo.InvariantCulture);
            if (_value2.HasValue)
                return _value2.Value.ToString();
            return string.Empty;
        }

        public double GetTwips()
        {
            if (_value1.HasValue)
                return _value1.Value;
            if (_value2.HasValue)
                return _value2.Value.GetTwips();
            return 0d;
        }

        public static ST_SignedTwipsMeasure Parse(string value)
        {
            int twips;
            // Integer text is tried first and taken as twips. A universal measure is parsed only
            // when the integer parse fails, and a format exception is thrown when both fail.
            if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out twips))
                return new ST_SignedTwipsMeasure(twips);

            ST_UniversalMeasure? measure = ST_UniversalMeasure.TryParse(value);
            if (measure.HasValue)
                return new ST_SignedTwipsMeasure(measure.Value);

            throw CoreUtilities.CreateFormatException<ST_SignedTwipsMeasure>(value);
        }
    }

    /// <summary>
    /// Font size kept as an integer, which the constructor checks against 100 through 400000. Parse
    /// and the implicit conversion from int both reach that check.
    /// </summary>
    internal struct ST_TextFontSize
    {
        private readonly int _value;

        public ST_TextFontSize(int value)
        {
            CoreUtilities.VerifyValueInRange<ST_TextFontSize>(value, "value", 100d, 400000d);
            _value = value;
        }

        public static ST_TextFontSize Parse(string value)
        {
            // int.Parse throws its own FormatException or OverflowException for bad text. The
            // implicit conversion then runs the constructor's range check on the result.
            return int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Only text that is not an integer gives null. An integer outside the range, such as "50",
        /// still goes to the constructor.
        /// </summary>
        public static ST_TextFontSize? TryParse(string value)
        {
            int size;
            if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out size))
                return new ST_TextFontSize(size);
            return null;
        }

        public override string ToString()
        {
            return _value.ToString(CultureInfo.InvariantCulture);
        }

        public static implicit operator int(ST_TextFontSize value)
        {
            return value._value;
        }

        public static implicit operator ST_TextFontSize(int value)
        {
            return new ST_TextFontSize(value);
        }
    }

    /// <summary>
    /// Indent kept as a signed integer, which the constructor checks against ±51206400. Parse,
    /// TryParse and the implicit conversion from int all go through the constructor, in the same
    /// way as ST_TextFontSize.
    /// </summary>
    internal struct ST_TextIndent
    {
        private readonly int _value;

        public ST_TextIndent(int value)
        {
            CoreUtilities.VerifyValueInRange<ST_TextIndent>(value, "value", -51206400d, 51206400d);
            _value = value;
        }

        public static ST_TextIndent Parse(string value)
        {
            return int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        public static ST_TextIndent? TryParse(string value)
        {
            int indent;
            if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out indent))
                return new ST_TextIndent(indent);
            return null;
        }

        public override string ToString()
        {
            return _value.ToString(CultureInfo.InvariantCulture);
        }

        public static implicit operator int(ST_TextIndent value)
        {
            return value._value;
        }

        public static implicit operator ST_TextIndent(int value)
        {
            return new ST_TextIndent(value);
        }
    }
}
