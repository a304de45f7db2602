using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;



namespace Infragistics.Shared
{
	/// <summary>
	///  A custom type descriptor adapter that supports localization of properties.
	/// </summary>
	public abstract class LocalizedCustomTypeDescriptorAdapter : CustomTypeDescriptorAdapter
	{

		/// <summary>
		///  Initializes a new instance of the LocalizedCustomTypeDescriptorAdapter class.
		/// </summary>
		/// <param name="component"></param>
        protected LocalizedCustomTypeDescriptorAdapter(object component) : base(component)
        {

        }

		/// <summary>
		/// Gets (if it exists) the display name of the DisplayNameAttribute from an of array attributes.
		/// </summary>
		/// <param name="propertyDescriptor"></param>
		/// <param name="attributes"></param>
		/// <returns>The display name if a DisplayNameAttribute exists in the Attribute array or returns null.</returns>
		protected override string GetCustomDisplayName(PropertyDescriptor propertyDescriptor, Attribute[] attributes)
		{
			DisplayNameAttribute displayNameAttribute = null;

			// The first DisplayNameAttribute found wins. Later ones are ignored.
			foreach (Attribute attribute in attributes)
			{
				displayNameAttribute = attribute as DisplayNameAttribute;
				if (displayNameAttribute != null)
				{
					break;
				}
			}
		
			if (displayNameAttribute == null)
			{
				return null; // use default
			}
			else
			{
				return displayNameAttribute.DisplayName;
			}

		}


		/// <summary>
		/// Gets the custom attributes for a property descriptor. Adding the LocalizedEnumConverter if the property descriptor is an enumeration.
		/// </summary>
		/// <param name="prop"></param>
		/// <returns></returns>
		protected override Attribute[] GetPropertyAttributes(PropertyDescriptor prop)
		{
			Attribute[] base_attribs = base.GetPropertyAttributes(prop);
			List<Attribute> new_attribs = new List<Attribute>(base_attribs);
			// Adding the converter attribute here is what makes
			// SurrogatePropertyDescriptor.Converter choose the localized converter for enum
			// properties.
			if(prop.PropertyType.IsEnum)
			{
				TypeConverterAttribute typeConverterAttrib = new TypeConverterAttribute(typeof(LocalizedEnumConverter));
				new_attribs.Add(typeConverterAttrib);
			}

			return new_attribs.ToArray();
		}

		 /// <summary>
		 /// An EnumConverter that gets its localized description from the DisplayName attribute
		/// </summary>
		public class LocalizedEnumConverter : EnumConverter
		{

			private Dictionary<Enum, string> enumToString;
			private Dictionary<string, Enum> stringToEnum;

			/// <summary>
			/// Constructs the LocalizedEnumConverter class.
			/// </summary>
			/// <param name="type"></param>
			public LocalizedEnumConverter(Type type) : base(type)
			{
				Array enumValues = Enum.GetValues(type);

				// Only members with a non-empty DisplayName are mapped. Other members fall back to
				// the base EnumConverter text. If two members share a display name, the later one
				// overwrites the earlier in StringToEnum.
				foreach (Enum value in enumValues)
				{
					string str = this.GetLocalizedStringFromResource(value);
					if(!string.IsNullOrEmpty(str))
					{
						EnumToString[ value ] = str;
						StringToEnum[ str ] = value;
					}
				}
			}

			private string GetLocalizedStringFromResource(Enum enumValue)
			{
				Type type = enumValue.GetType();

				System.Reflection.MemberInfo[] memInfo = type.GetMember(enumValue.ToString());
				// Inherited attributes are not searched. Only the first DisplayNameAttribute on
				// the member is used.
				object[] attribArray = memInfo[0].GetCustomAttributes(typeof(DisplayNameAttribute), false);
				DisplayNameAttribute displayName = (attribArray.Length == 0) ? null : attribArray[0] as DisplayNameAttribute;

				if (displayName == null)
				{
					return null;
				}
				else
				{
					return displayName.DisplayName;
				}
			}

			/// <summary>
			/// Converts the string the Enum.
			/// </summary>
			/// <param name="context"></param>
			/// <param name="culture"></param>
			/// <param name="value"></param>
			/// <returns></returns>
			public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
			{
				if (value is string)
				{
					Enum result;
					// The lookup is exact and case-sensitive, and the text is not trimmed.
					// Anything not found is handled by the base converter, which parses member
					// names.
					bool success = StringToEnum.TryGetValue((string)value, out result);
					if (success)
					{
						return result;
					}
				}
				return (Enum)base.ConvertFrom(context, culture, value);
			}

			/// <summary>
			/// Converts the enum to a string.
			/// </summary>
			/// <param name="context"></param>
			/// <param name="culture"></param>
			/// <param name="value"></param>
			/// <param name="destinationType"></param>
			/// <returns></returns>
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				if (value is Enum && destinationType == typeof(string))
				{
					string result;
					// Values with no localized name, or combinations of flags, fall through to the
					// base conversion.
					bool success = EnumToString.TryGetValue((Enum)value, out result);
					if (success)
					{
						return result;
					}
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}

			private Dictionary<Enum, string> EnumToString
			{
				get
				{
					// Created on first use, so a converter with no localized members still gets
					// empty dictionaries.
					if (enumToString == null)
					{
						enumToString = new Dictionary<Enum, string>();
					}
					return enumToString;
				}
			}
			private Dictionary<string, Enum> StringToEnum
			{
				get
				{
					if (stringToEnum == null)
					{
						stringToEnum = new Dictionary<string, Enum>();
					}
					return stringToEnum;
				}
			}
		}
	}
}
