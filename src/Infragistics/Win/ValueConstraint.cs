using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Infragistics.Win
{
	/// <summary>
	/// The restrictions a value must meet (the facets of an XML schema simple type): a list of
	/// allowed values, a fixed value, inclusive and exclusive bounds, a least and greatest length,
	/// a pattern, the number of digits, and whether a null is allowed. <see cref="Validate(object, Type, ValueConstraintFlags, IFormatProvider, string, out string)"/>
	/// checks a value against the restrictions set.
	/// </summary>
	public class ValueConstraint
	{
		#region GetPercentSymbol

		/// <summary>
		/// The percent symbol of the provider's number format (the current culture's when it gives none).
		/// </summary>
		internal static string GetPercentSymbol(IFormatProvider provider)
		{
			NumberFormatInfo numberFormat = null != provider ? provider.GetFormat(typeof(NumberFormatInfo)) as NumberFormatInfo : null;

			return (numberFormat ?? NumberFormatInfo.CurrentInfo).PercentSymbol;
		}

		#endregion // GetPercentSymbol

		#region Private members

		private IValueList enumeration;
		private object fixedValue;
		private object maxExclusive;
		private object maxInclusive;
		private object minExclusive;
		private object minInclusive;
		private int maxLength = -1;
		private int minLength = -1;
		private string regexPattern;
		private int totalDigits = -1;
		private int fractionDigits = -1;
		private DefaultableBoolean nullable = DefaultableBoolean.Default;
		private ValidateAsType validateAsType = ValidateAsType.Unknown;

		#endregion //Private members

		/// <summary>Creates a constraint that restricts nothing.</summary>
		public ValueConstraint()
		{
		}

		#region Restrictions

		/// <summary>The allowed values (their data values), or null for any.</summary>
		public IValueList Enumeration { get { return this.enumeration; } set { this.enumeration = value; } }
		/// <summary>True if a list of allowed values is set.</summary>
		public bool HasEnumeration { get { return this.enumeration != null; } }

		/// <summary>The only allowed value, or null.</summary>
		public object FixedValue { get { return this.fixedValue; } set { this.fixedValue = value; } }
		/// <summary>True if a fixed value is set.</summary>
		public bool HasFixedValue { get { return this.fixedValue != null; } }

		/// <summary>The value all values must be below, or null.</summary>
		public object MaxExclusive { get { return this.maxExclusive; } set { this.maxExclusive = value; } }
		/// <summary>True if MaxExclusive is set.</summary>
		public bool HasMaxExclusive { get { return this.maxExclusive != null; } }

		/// <summary>The greatest allowed value, or null.</summary>
		public object MaxInclusive { get { return this.maxInclusive; } set { this.maxInclusive = value; } }
		/// <summary>True if MaxInclusive is set.</summary>
		public bool HasMaxInclusive { get { return this.maxInclusive != null; } }

		/// <summary>The value all values must be above, or null.</summary>
		public object MinExclusive { get { return this.minExclusive; } set { this.minExclusive = value; } }
		/// <summary>True if MinExclusive is set.</summary>
		public bool HasMinExclusive { get { return this.minExclusive != null; } }

		/// <summary>The least allowed value, or null.</summary>
		public object MinInclusive { get { return this.minInclusive; } set { this.minInclusive = value; } }
		/// <summary>True if MinInclusive is set.</summary>
		public bool HasMinInclusive { get { return this.minInclusive != null; } }

		/// <summary>The greatest length of the value's text, -1 for none.</summary>
		public int MaxLength { get { return this.maxLength; } set { this.maxLength = value; } }
		/// <summary>True if MaxLength is set.</summary>
		public bool HasMaxLength { get { return this.maxLength >= 0; } }

		/// <summary>The least length of the value's text, -1 for none.</summary>
		public int MinLength { get { return this.minLength; } set { this.minLength = value; } }
		/// <summary>True if MinLength is set.</summary>
		public bool HasMinLength { get { return this.minLength >= 0; } }

		/// <summary>The pattern the whole text of the value must match, or null.</summary>
		public string RegexPattern { get { return this.regexPattern; } set { this.regexPattern = value; } }
		/// <summary>True if a pattern is set.</summary>
		public bool HasRegexPattern { get { return !string.IsNullOrEmpty(this.regexPattern); } }

		/// <summary>The greatest number of digits of a number, -1 for none.</summary>
		public int TotalDigits { get { return this.totalDigits; } set { this.totalDigits = value; } }
		/// <summary>True if TotalDigits is set.</summary>
		public bool HasTotalDigits { get { return this.totalDigits >= 0; } }

		/// <summary>The greatest number of digits after the decimal point, -1 for none.</summary>
		public int FractionDigits { get { return this.fractionDigits; } set { this.fractionDigits = value; } }
		/// <summary>True if FractionDigits is set.</summary>
		public bool HasFractionDigits { get { return this.fractionDigits >= 0; } }

		/// <summary>True if any constraint is set (a null refused counts as one).</summary>
		public bool HasAnyConstraints
		{
			get
			{
				return this.HasEnumeration || this.HasFixedValue || this.HasMaxExclusive || this.HasMaxInclusive || this.HasMinExclusive
					|| this.HasMinInclusive || this.HasMaxLength || this.HasMinLength || this.HasRegexPattern || this.HasTotalDigits
					|| this.HasFractionDigits || this.nullable == DefaultableBoolean.False;
			}
		}

		/// <summary>False to refuse a null (or DBNull or empty) value.</summary>
		public DefaultableBoolean Nullable { get { return this.nullable; } set { this.nullable = value; } }

		/// <summary>The type the value is checked as.</summary>
		public ValidateAsType ValidateAsType { get { return this.validateAsType; } set { this.validateAsType = value; } }

		#endregion //Restrictions

		#region Merge

		/// <summary>
		/// Takes over the restrictions the other constraint sets and this one does not.
		/// </summary>
		public void Merge(ValueConstraint source)
		{
			this.Merge(source, ValueConstraintFlags.All);
		}

		/// <summary>
		/// Takes over the restrictions of the flags that the other constraint sets and this one does not.
		/// </summary>
		public void Merge(ValueConstraint source, ValueConstraintFlags flags)
		{
			if (source == null)
				return;
			if ((flags & ValueConstraintFlags.Enumeration) != 0 && !this.HasEnumeration) this.enumeration = source.enumeration;
			if ((flags & ValueConstraintFlags.FixedValue) != 0 && !this.HasFixedValue) this.fixedValue = source.fixedValue;
			if ((flags & ValueConstraintFlags.MaxExclusive) != 0 && !this.HasMaxExclusive) this.maxExclusive = source.maxExclusive;
			if ((flags & ValueConstraintFlags.MaxInclusive) != 0 && !this.HasMaxInclusive) this.maxInclusive = source.maxInclusive;
			if ((flags & ValueConstraintFlags.MinExclusive) != 0 && !this.HasMinExclusive) this.minExclusive = source.minExclusive;
			if ((flags & ValueConstraintFlags.MinInclusive) != 0 && !this.HasMinInclusive) this.minInclusive = source.minInclusive;
			if ((flags & ValueConstraintFlags.MaxLength) != 0 && !this.HasMaxLength) this.maxLength = source.maxLength;
			if ((flags & ValueConstraintFlags.MinLength) != 0 && !this.HasMinLength) this.minLength = source.minLength;
			if ((flags & ValueConstraintFlags.RegexPattern) != 0 && !this.HasRegexPattern) this.regexPattern = source.regexPattern;
			if ((flags & ValueConstraintFlags.TotalDigits) != 0 && !this.HasTotalDigits) this.totalDigits = source.totalDigits;
			if ((flags & ValueConstraintFlags.FractionDigits) != 0 && !this.HasFractionDigits) this.fractionDigits = source.fractionDigits;
			if ((flags & ValueConstraintFlags.Nullable) != 0 && this.nullable == DefaultableBoolean.Default) this.nullable = source.nullable;
			if (this.validateAsType == ValidateAsType.Unknown) this.validateAsType = source.validateAsType;
		}

		#endregion //Merge

		#region InitializeFrom

		/// <summary>
		/// Takes over every restriction of the other constraint (a null one leaves none). The enumeration, a value
		/// list that belongs to the other constraint's owner, is taken over only with <paramref name="copyEnumeration"/>.
		/// </summary>
		internal void InitializeFrom(ValueConstraint source, bool copyEnumeration)
		{
			if (source == null)
				source = new ValueConstraint();
			if (copyEnumeration)
				this.enumeration = source.enumeration;
			this.fixedValue = source.fixedValue;
			this.maxExclusive = source.maxExclusive;
			this.maxInclusive = source.maxInclusive;
			this.minExclusive = source.minExclusive;
			this.minInclusive = source.minInclusive;
			this.maxLength = source.maxLength;
			this.minLength = source.minLength;
			this.regexPattern = source.regexPattern;
			this.totalDigits = source.totalDigits;
			this.fractionDigits = source.fractionDigits;
			this.nullable = source.nullable;
			this.validateAsType = source.validateAsType;
		}

		#endregion //InitializeFrom

		#region Validate

		/// <summary>
		/// True if the value meets the restrictions the flags name; else the message says which one
		/// it breaks.
		/// </summary>
		public bool Validate(object value, Type dataType, ValueConstraintFlags flags, IFormatProvider formatProvider, string format, out string errorMessage)
		{
			errorMessage = null;
			bool isNull = value == null || value is DBNull || (value is string && ((string)value).Length == 0);
			if (isNull)
			{
				if ((flags & ValueConstraintFlags.Nullable) != 0 && this.nullable == DefaultableBoolean.False)
				{
					errorMessage = Infragistics.Shared.SR.GetString("ValueConstraint_Nullable");
					return false;
				}
				return true;
			}

			Type type = dataType ?? this.GetTypeFromValidateAsType() ?? value.GetType();
			object typedValue = ValueToDataValue(value, type, formatProvider, format);
			if (typedValue == null)
			{
				errorMessage = Infragistics.Shared.SR.GetString("ValueConstraint_DataType");
				return false;
			}

			if ((flags & ValueConstraintFlags.FixedValue) != 0 && this.HasFixedValue
				&& Compare(typedValue, this.fixedValue, type, formatProvider, format) != 0)
			{
				errorMessage = Infragistics.Shared.SR.GetString("ValueConstraint_FixedValue");
				return false;
			}

			if ((flags & ValueConstraintFlags.Enumeration) != 0 && this.HasEnumeration)
			{
				bool found = false;
				for (int i = 0; i < this.enumeration.ItemCount && !found; i++)
					found = Compare(typedValue, this.enumeration.GetValue(i), type, formatProvider, format) == 0;
				if (!found)
				{
					errorMessage = Infragistics.Shared.SR.GetString("ValueConstraint_Enumeration");
					return false;
				}
			}

			if ((flags & ValueConstraintFlags.MinInclusive) != 0 && this.HasMinInclusive && Compare(typedValue, this.minInclusive, type, formatProvider, format) < 0)
			{
				errorMessage = Infragistics.Shared.SR.GetString("ValueConstraint_MinInclusive");
				return false;
			}
			if ((flags & ValueConstraintFlags.MinExclusive) != 0 && this.HasMinExclusive && Compare(typedValue, this.minExclusive, type, formatProvider, format) <= 0)
			{
				errorMessage = Infragistics.Shared.SR.GetString("ValueConstraint_MinExclusive");
				return false;
			}
			if ((flags & ValueConstraintFlags.MaxInclusive) != 0 && this.HasMaxInclusive && Compare(typedValue, this.maxInclusive, type, formatProvider, format) > 0)
			{
				errorMessage = Infragistics.Shared.SR.GetString("ValueConstraint_MaxInclusive");
				return false;
			}
			if ((flags & ValueConstraintFlags.MaxExclusive) != 0 && this.HasMaxExclusive && Compare(typedValue, this.maxExclusive, type, formatProvider, format) >= 0)
			{
				errorMessage = Infragistics.Shared.SR.GetString("ValueConstraint_MaxExclusive");
				return false;
			}

			string text = Convert.ToString(value, formatProvider ?? CultureInfo.CurrentCulture);
			if ((flags & ValueConstraintFlags.MinLength) != 0 && this.HasMinLength && text.Length < this.minLength)
			{
				errorMessage = Infragistics.Shared.SR.GetString("ValueConstraint_MinLength");
				return false;
			}
			if ((flags & ValueConstraintFlags.MaxLength) != 0 && this.HasMaxLength && text.Length > this.maxLength)
			{
				errorMessage = Infragistics.Shared.SR.GetString("ValueConstraint_MaxLength");
				return false;
			}
			if ((flags & ValueConstraintFlags.RegexPattern) != 0 && this.HasRegexPattern
				&& !Regex.IsMatch(text, "^(?:" + this.regexPattern + ")$"))
			{
				errorMessage = Infragistics.Shared.SR.GetString("ValueConstraint_RegexPattern");
				return false;
			}

			if ((flags & (ValueConstraintFlags.TotalDigits | ValueConstraintFlags.FractionDigits)) != 0 && (this.HasTotalDigits || this.HasFractionDigits) && IsNumeric(typedValue))
			{
				decimal number;
				try
				{
					number = Math.Abs(Convert.ToDecimal(typedValue, CultureInfo.InvariantCulture));
				}
				catch (OverflowException)
				{
					errorMessage = Infragistics.Shared.SR.GetString("ValueConstraint_TotalDigits");
					return false;
				}
				string digits = number.ToString(CultureInfo.InvariantCulture);
				int point = digits.IndexOf('.');
				string integral = point < 0 ? digits : digits.Substring(0, point);
				string fraction = point < 0 ? string.Empty : digits.Substring(point + 1).TrimEnd('0');
				integral = integral.TrimStart('0');
				if ((flags & ValueConstraintFlags.FractionDigits) != 0 && this.HasFractionDigits && fraction.Length > this.fractionDigits)
				{
					errorMessage = Infragistics.Shared.SR.GetString("ValueConstraint_FractionDigits");
					return false;
				}
				if ((flags & ValueConstraintFlags.TotalDigits) != 0 && this.HasTotalDigits && integral.Length + fraction.Length > this.totalDigits)
				{
					errorMessage = Infragistics.Shared.SR.GetString("ValueConstraint_TotalDigits");
					return false;
				}
			}

			return true;
		}

		private Type GetTypeFromValidateAsType()
		{
			switch (this.validateAsType)
			{
				case ValidateAsType.Text: return typeof(string);
				case ValidateAsType.Boolean: return typeof(bool);
				case ValidateAsType.Integer: return typeof(long);
				case ValidateAsType.Decimal: return typeof(decimal);
				case ValidateAsType.Double: return typeof(double);
				case ValidateAsType.DateTime: return typeof(DateTime);
				case ValidateAsType.TimeSpan: return typeof(TimeSpan);
			}
			return null;
		}

		private static bool IsNumeric(object value)
		{
			return value is decimal || value is double || value is float || value is long || value is int || value is short
				|| value is sbyte || value is ulong || value is uint || value is ushort || value is byte;
		}

		private static int Compare(object value, object bound, Type type, IFormatProvider formatProvider, string format)
		{
			object typedBound = ValueToDataValue(bound, type, formatProvider, format);
			if (typedBound == null)
				typedBound = bound;
			if (IsNumeric(value) && IsNumeric(typedBound))
				return Convert.ToDecimal(value, CultureInfo.InvariantCulture).CompareTo(Convert.ToDecimal(typedBound, CultureInfo.InvariantCulture));
			IComparable comparable = value as IComparable;
			if (comparable != null && typedBound != null && typedBound.GetType() == value.GetType())
				return comparable.CompareTo(typedBound);
			return string.Compare(Convert.ToString(value, CultureInfo.InvariantCulture), Convert.ToString(typedBound, CultureInfo.InvariantCulture), StringComparison.Ordinal);
		}

		#endregion //Validate

		#region Static helpers

		/// <summary>
		/// The value as the type: the value itself when it is one, else converted (text parsed with
		/// the format provider, and with the format for dates); null when it cannot be converted.
		/// </summary>
		public static object ValueToDataValue(object value, Type type, IFormatProvider formatProvider, string format)
		{
			if (value == null || value is DBNull || type == null)
				return value;
			Type underlying = System.Nullable.GetUnderlyingType(type) ?? type;
			if (underlying.IsInstanceOfType(value))
				return value;
			IFormatProvider provider = formatProvider ?? CultureInfo.CurrentCulture;
			try
			{
				if (underlying == typeof(string))
				{
					IFormattable formattable = value as IFormattable;
					return formattable != null && !string.IsNullOrEmpty(format) ? formattable.ToString(format, provider) : Convert.ToString(value, provider);
				}
				string text = value as string;
				if (text != null)
				{
					text = text.Trim();
					if (underlying == typeof(DateTime))
						return string.IsNullOrEmpty(format) ? DateTime.Parse(text, provider) : DateTime.ParseExact(text, format, provider);
					if (underlying == typeof(TimeSpan))
						return TimeSpan.Parse(text, provider);
					if (underlying == typeof(Guid))
						return new Guid(text);
					if (underlying.IsEnum)
						return Enum.Parse(underlying, text, true);
					if (underlying == typeof(bool))
						return bool.Parse(text);
				}
				if (underlying.IsEnum)
					return Enum.ToObject(underlying, value);
				return Convert.ChangeType(value, underlying, provider);
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>The type a value of the data type is checked as.</summary>
		public static ValidateAsType GetValidateAsTypeFromType(Type type)
		{
			if (type == null)
				return ValidateAsType.Unknown;
			type = System.Nullable.GetUnderlyingType(type) ?? type;
			if (type == typeof(string) || type == typeof(char))
				return ValidateAsType.Text;
			if (type == typeof(bool))
				return ValidateAsType.Boolean;
			if (type == typeof(decimal))
				return ValidateAsType.Decimal;
			if (type == typeof(double) || type == typeof(float))
				return ValidateAsType.Double;
			if (type == typeof(DateTime))
				return ValidateAsType.DateTime;
			if (type == typeof(TimeSpan))
				return ValidateAsType.TimeSpan;
			if (type == typeof(long) || type == typeof(int) || type == typeof(short) || type == typeof(sbyte)
				|| type == typeof(ulong) || type == typeof(uint) || type == typeof(ushort) || type == typeof(byte))
				return ValidateAsType.Integer;
			return ValidateAsType.Unknown;
		}

		#endregion //Static helpers
	}

	/// <summary>The type a constrained value is checked as.</summary>
	public enum ValidateAsType
	{
		Unknown,
		Text,
		Boolean,
		Integer,
		Decimal,
		Double,
		DateTime,
		TimeSpan
	}

	/// <summary>The restrictions of a <see cref="ValueConstraint"/> a validation checks.</summary>
	[Flags]
	public enum ValueConstraintFlags
	{
		None = 0,
		Enumeration = 0x0001,
		FixedValue = 0x0002,
		MaxExclusive = 0x0004,
		MaxInclusive = 0x0008,
		MinExclusive = 0x0010,
		MinInclusive = 0x0020,
		MaxLength = 0x0040,
		MinLength = 0x0080,
		RegexPattern = 0x0100,
		TotalDigits = 0x0200,
		FractionDigits = 0x0400,
		Nullable = 0x0800,
		All = 0x0FFF
	}
}
