/*
 * Converts a DefaultableInteger to and from a string or an int. Strings are trimmed and parsed
 * with the given culture, or the current culture when none is passed, and ints are wrapped as they
 * are. A default value is written as an empty string, and any other type goes to the base
 * converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Infragistics.Win.Design
{
	/// <summary>
	/// Converts a <see cref="DefaultableInteger"/> to and from text: an empty text is the unset
	/// (default) value, any other text the number it reads as.
	/// </summary>
	public class DefaultableIntegerTypeConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || sourceType == typeof(int) || base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(string) || destinationType == typeof(int) || base.CanConvertTo(context, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
			{
				// Surrounding spaces, as in " 12 ", are dropped before parsing.
				string text = ((string)value).Trim();
				return DefaultableInteger.Parse(text, culture ?? CultureInfo.CurrentCulture);
			}
			if (value is int)
				return new DefaultableInteger((int)value);
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (value is DefaultableInteger)
			{
				DefaultableInteger integer = (DefaultableInteger)value;
				if (destinationType == typeof(string))
					return integer.IsDefault ? string.Empty : integer.Value.ToString(culture ?? CultureInfo.CurrentCulture);
				// Value is returned whatever IsDefault is, so converting to int loses the unset
				// state.
				if (destinationType == typeof(int))
					return integer.Value;
			}
			// Any value that is not a DefaultableInteger, or any other target type, goes to the
			// base converter.
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
