using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Infragistics.Shared.Serialization
{
	/// <summary>
	/// Helpers the serializable objects use to write their properties into a SerializationInfo,
	/// read them back and convert values between types.
	/// </summary>
	public sealed class Utils
	{
		private Utils()
		{
		}

		#region Serialize / Deserialize

		/// <summary>
		/// Adds a property value; a Type or a Cursor is stored through its wrapper.
		/// </summary>
		public static void SerializeProperty(SerializationInfo info, string name, object value)
		{
			info.AddValue(name, Wrap(value));
		}

		/// <summary>
		/// Adds a property whose declared type is object, keeping the value's own type.
		/// </summary>
		public static void SerializeObjectProperty(SerializationInfo info, string name, object value)
		{
			info.AddValue(name, Wrap(value), typeof(object));
		}

		/// <summary>
		/// Reads a property value as <paramref name="type"/>; a value that cannot be converted
		/// gives <paramref name="defaultValue"/>.
		/// </summary>
		public static object DeserializeProperty(SerializationEntry entry, Type type, object defaultValue)
		{
			bool foundIt;
			return DeserializeProperty(entry, type, defaultValue, out foundIt);
		}

		/// <summary>
		/// Reads a property value as <typeparamref name="T"/>; a value that cannot be converted
		/// gives <paramref name="defaultValue"/>.
		/// </summary>
		public static T DeserializeProperty<T>(SerializationEntry entry, T defaultValue)
		{
			object value = DeserializeProperty(entry, typeof(T), defaultValue);
			return value is T ? (T)value : defaultValue;
		}

		/// <summary>
		/// Reads a property value into <paramref name="value"/>, which keeps its value when the
		/// stored one cannot be converted.
		/// </summary>
		public static void DeserializeProperty<T>(SerializationEntry entry, ref T value)
		{
			value = DeserializeProperty<T>(entry, value);
		}

		/// <summary>
		/// Reads a property value as <paramref name="type"/>; <paramref name="foundIt"/> says whether
		/// the value could be read, else <paramref name="defaultValue"/> is returned.
		/// </summary>
		public static object DeserializeProperty(SerializationEntry entry, Type type, object defaultValue, out bool foundIt)
		{
			foundIt = false;

			try
			{
				object value = ConvertValue(entry.Value, type, CultureInfo.InvariantCulture);

				if (value == null && type.IsValueType)
					return defaultValue;

				foundIt = true;
				return value;
			}
			catch (Exception)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Reads a property stored with <see cref="SerializeObjectProperty"/>.
		/// </summary>
		public static object DeserializeObjectProperty(SerializationEntry entry)
		{
			return entry.Value;
		}

		private static object Wrap(object value)
		{
			if (value is Type)
				return new TypeWrapper((Type)value);

			if (value is Cursor)
				return new CursorWrapper((Cursor)value);

			return value;
		}

		/// <summary>
		/// True when the value is null or its type can be serialized.
		/// </summary>
		public static bool IsSafelySerializable(object value)
		{
			if (value == null)
				return true;

			Type type = value.GetType();

			return type.IsSerializable || typeof(ISerializable).IsAssignableFrom(type) || value is Type || value is Cursor;
		}

		/// <summary>
		/// True when the type is serializable and not marked InfragisticsSerializable(false).
		/// </summary>
		public static bool IsSafelyInfragisticsSerializable(Type type)
		{
			if (type == null)
				return false;

			InfragisticsSerializable attribute = (InfragisticsSerializable)Attribute.GetCustomAttribute(type, typeof(InfragisticsSerializable), true);

			if (attribute != null)
				return attribute.Serializable;

			return type.IsSerializable || typeof(ISerializable).IsAssignableFrom(type);
		}

		#endregion Serialize / Deserialize

		#region Conversion

		/// <summary>
		/// Converts a value to the type, using the invariant culture.
		/// </summary>
		public static object ConvertValue(object value, Type destinationType)
		{
			return ConvertValue(value, destinationType, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Converts a value to the type, using the current culture when <paramref name="useCurrentCulture"/>
		/// is true and the invariant culture otherwise.
		/// </summary>
		public static object ConvertValue(object value, Type destinationType, bool useCurrentCulture)
		{
			return ConvertValue(value, destinationType, useCurrentCulture ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Converts a value to the type with the culture. Null and DBNull stay as they are; a value
		/// that cannot be converted throws.
		/// </summary>
		public static object ConvertValue(object value, Type destinationType, CultureInfo culture)
		{
			if (value == null || value is DBNull || destinationType == null)
				return value;

			if (destinationType.IsInstanceOfType(value))
				return value;

			Type underlyingType = Nullable.GetUnderlyingType(destinationType);

			if (underlyingType != null)
				destinationType = underlyingType;

			if (destinationType.IsEnum)
			{
				if (value is string)
					return Enum.Parse(destinationType, (string)value, true);

				return Enum.ToObject(destinationType, Convert.ChangeType(value, Enum.GetUnderlyingType(destinationType), culture));
			}

			if (destinationType == typeof(string))
			{
				TypeConverter sourceConverter = TypeDescriptor.GetConverter(value.GetType());

				if (sourceConverter != null && sourceConverter.CanConvertTo(typeof(string)))
					return sourceConverter.ConvertTo(null, culture, value, typeof(string));

				return Convert.ToString(value, culture);
			}

			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(destinationType) && !(value is string))
				return Convert.ChangeType(value, destinationType, culture);

			TypeConverter converter = TypeDescriptor.GetConverter(destinationType);

			if (converter != null && converter.CanConvertFrom(value.GetType()))
				return converter.ConvertFrom(null, culture, value);

			TypeConverter valueConverter = TypeDescriptor.GetConverter(value.GetType());

			if (valueConverter != null && valueConverter.CanConvertTo(destinationType))
				return valueConverter.ConvertTo(null, culture, value, destinationType);

			return Convert.ChangeType(value, destinationType, culture);
		}

		/// <summary>
		/// A value as text: for display in the current culture, else in the invariant culture; null gives
		/// an empty string.
		/// </summary>
		public static string ConvertToString(object value, bool forDisplay)
		{
			return ConvertToString(value, null, forDisplay ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Formats a value with the format and provider; null gives an empty string.
		/// </summary>
		public static string ConvertToString(object value, string format, IFormatProvider provider)
		{
			if (value == null || value is DBNull)
				return string.Empty;

			if (format != null && format.Length > 0 && value is IFormattable)
				return ((IFormattable)value).ToString(format, provider);

			return Convert.ToString(value, provider);
		}

		/// <summary>
		/// Converts a value (an enum, a number or a name) to the enum type of
		/// <paramref name="defaultValue"/>; a value that is not a member gives the default.
		/// </summary>
		public static Enum ConvertEnum(object value, Enum defaultValue)
		{
			Type enumType = defaultValue.GetType();

			try
			{
				object result = ConvertValue(value, enumType, CultureInfo.InvariantCulture);

				if (result != null && Enum.IsDefined(enumType, result))
					return (Enum)result;
			}
			catch (Exception)
			{
			}

			return defaultValue;
		}

		#endregion Conversion
	}
}
