using System;
using System.ComponentModel;
using System.Globalization;

namespace Infragistics.Win
{
	/// <summary>
	/// Converts a format provider property to and from text: a culture by its name, none as "(none)".
	/// </summary>
	public class FormatProviderTypeConverter : TypeConverter
	{
		internal const string NoneText = "(none)";

		/// <summary>
		/// Text converts to a culture.
		/// </summary>
		public override bool CanConvertFrom( ITypeDescriptorContext context, Type sourceType )
		{
			return sourceType == typeof( string ) || base.CanConvertFrom( context, sourceType );
		}

		/// <summary>
		/// The culture of the name, or null for an empty text or "(none)".
		/// </summary>
		public override object ConvertFrom( ITypeDescriptorContext context, CultureInfo culture, object value )
		{
			string text = value as string;
			if ( null == text )
				return base.ConvertFrom( context, culture, value );

			text = text.Trim( );
			if ( text.Length == 0 || text == NoneText )
				return null;

			return CultureInfo.GetCultureInfo( text );
		}

		/// <summary>
		/// The name of the culture, "(none)" for null, or the text of another provider.
		/// </summary>
		public override object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType )
		{
			if ( destinationType == typeof( string ) )
			{
				if ( null == value )
					return NoneText;

				CultureInfo valueCulture = value as CultureInfo;
				return null != valueCulture ? valueCulture.Name : value.ToString( );
			}

			return base.ConvertTo( context, culture, value, destinationType );
		}
	}
}
