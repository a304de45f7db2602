using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace VALSALOR.PlmJobManager.JobServer
{

	public class EnumDisplaytextConverter : EnumConverter
	{
	
		private Type enumType_lp;
	
		public EnumDisplaytextConverter(Type type) : base(type)
		{
			enumType_lp = type;
		}
	
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return destType == typeof(string);
		}
	
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			// Beschreibung des Enum-Members ermitteln, sonst den Wert als Text liefern
			string memberName = Enum.GetName(enumType_lp, value);
			if (memberName == null)
			{
				return value.ToString();
			}
			FieldInfo fi = enumType_lp.GetField(memberName);
			// Enum.GetName gives null for a value with no named member, such as a combined flag
			// value, and the value text is then returned.
			DescriptionAttribute currDescription = (DescriptionAttribute)(Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute)));
			if (currDescription != null)
			{
				return currDescription.Description;
			}
			return value.ToString();
		}
	
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return srcType == typeof(string);
		}
	
		/// <summary>
		/// Without a matching description, the fallback Enum.Parse accepts a member name or number
		/// text and throws ArgumentException otherwise.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// Anhand der Beschreibung die richtige Enum-Member raussuchen
			foreach (FieldInfo fi in enumType_lp.GetFields())
			{
				DescriptionAttribute currDescription = (DescriptionAttribute)(Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute)));
				if (currDescription != null)
				{
					// Case-insensitive text compare; if two members share a description, the first
					// field found wins.
					if (Operators.CompareString((string) value, currDescription.Description, true) == 0)
					{
						return Enum.Parse(enumType_lp, fi.Name);
					}
				}
			}
	
			// keine Beschreibung gefunden -> dann schaun wir mal ob der uebergebene Wert als solcher verwendbar ist...
			return Enum.Parse(enumType_lp, (string) value);
		}
	}
}
