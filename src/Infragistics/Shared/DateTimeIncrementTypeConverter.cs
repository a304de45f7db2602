using System;
using System.Globalization;
using System.ComponentModel;

namespace Infragistics.Shared
{	
	/// <summary>
	/// Used for serializing DateTimeIncrement structure.
	/// </summary>
	public sealed class DateTimeIncrementTypeConverter : ExpandableObjectConverter
	{
		/// <summary>
		/// Returns whether this converter can convert the object to the specified type, using the specified context.
		/// </summary>
		/// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext" /> that provides a format context.</param>
		/// <param name="destinationType">A <see cref="System.Type" /> that represents the type you want to convert to.</param>
		/// <returns>
		/// true if this converter can perform the conversion; otherwise, false. 
		/// </returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
		{
			// Only string output is added here; every other destination type falls through to the
			// expandable-object base behaviour.
			if (destinationType == typeof(string))
				return true;
			return base.CanConvertTo(context, destinationType);     
		}

		/// <summary>
		/// Converts the given object to another type.
		/// </summary>
		/// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext" /> that provides a format context.</param>
		/// <param name="culture">An optional <see cref="System.Globalization.CultureInfo" />. If this parameter is null, 
		/// the value of the current culture is assumed.</param>
		/// <param name="value">The object to convert.</param>
		/// <param name="destinationType">The type to convert the <paramref name="value" /> parameter to. Must not be null.</param>
		/// <exception cref="System.ArgumentNullException">The <paramref name="destinationType" /> parameter is null.</exception>
		/// <returns>
		/// The converted <paramref name="value"/>.
		/// </returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
			object value, Type destinationType)
		{
			// Only a DateTimeIncrement value goes to text here. Any other value, or any other
			// destination type, goes to the base converter.
			if (typeof(string) == destinationType && value is DateTimeIncrement)
			{
				// A null culture means the current culture, so the separator follows the user's
				// regional settings.
				if ( culture == null )
					culture = CultureInfo.CurrentCulture;

				// Only the first character of the list separator is used. For example, a separator
				// of ";" renders seven parts as "1; 2; 3; 4; 5; 6; 7".
				string listSeparator = culture.TextInfo.ListSeparator;

				DateTimeIncrement dtInc = (DateTimeIncrement)value;
				
				// The fields are written in the order Years, Months, Days, Hours, Minutes,
				// Seconds, Milliseconds. DateTimeIncrement.Parse in ConvertFrom reads the same
				// text back, so this order must not change.
				return string.Format("{1}{0} {2}{0} {3}{0} {4}{0} {5}{0} {6}{0} {7}"
					, listSeparator[0]							// 0
					, dtInc.Years								// 1
					, dtInc.Months								// 2
					, dtInc.Days								// 3
					, dtInc.Hours								// 4
					, dtInc.Minutes								// 5
					, dtInc.Seconds								// 6
					, dtInc.Milliseconds);						// 7
			}	
			return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <summary>
		/// Returns whether this converter can convert an object of the given type to the type of this converter, using the specified context.
		/// </summary>
		/// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext" /> that provides a format context. </param>
		/// <param name="sourceType">A <see cref="System.Type" /> that represents the type you want to convert from.</param>
		/// <returns>true if this object can perform the conversion; otherwise, false. </returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) 
		{
			// Accepting strings lets the property grid take typed text, which is then handed to
			// DateTimeIncrement.Parse.
			if (typeof(string) == sourceType)
				return true;
			return base.CanConvertFrom(context, sourceType);        
		}

		/// <summary>
		/// Converts the given value object to the type of this converter.
		/// </summary>
		/// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext" /> that provides a format context.</param>
		/// <param name="culture">The <see cref="System.Globalization.CultureInfo" /> to use as the current culture.</param>
		/// <param name="value">The <see cref="System.Object" /> to convert.</param>
		/// <returns>
		/// An <see cref="System.Object" /> that represents the converted value.
		/// </returns>               
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) 
		{
			// Parsing is left to DateTimeIncrement.Parse, so any format errors surface from there
			// and not from this converter.
			if (value is string)
			{
				// The text may use the list separator of the passed culture, while Parse splits
				// on the current culture's separator, so the separator is swapped first.
				string text = (string)value;
				if ( culture != null && culture.TextInfo.ListSeparator.Length > 0 && CultureInfo.CurrentCulture.TextInfo.ListSeparator.Length > 0 )
					text = text.Replace(culture.TextInfo.ListSeparator[0], CultureInfo.CurrentCulture.TextInfo.ListSeparator[0]);
				return DateTimeIncrement.Parse(text);
			}
			else	
				return base.ConvertFrom(context, culture, value);
		}
		
		/// <summary>
		/// Returns whether this object supports properties, using the specified context.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext" /> that provides a format context.</param>
		/// <returns>
		/// True
		/// </returns>
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			// Always true, so the grid shows an expand box whose children come from GetProperties.
			return true;
		}

		/// <summary>
		/// Gets a collection of properties for the type of array specified by the value parameter, using the specified context and attributes.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext" /> that provides a format context.</param>
		/// <param name="value">An <see cref="object" /> that specifies the type of array for which to get properties.</param>
		/// <param name="attributes">An <see cref="System.Attribute" /> array that describes the properties.</param>
		/// <returns>
		/// A <see cref="PropertyDescriptorCollection" /> with the properties that are exposed for this data type, 
		/// or Null if there are no properties.
		/// </returns>
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			PropertyDescriptorCollection props = null;

			// A value that is not a DateTimeIncrement gives a null collection, which means no
			// child properties are shown.
			DateTimeIncrement increment = value as DateTimeIncrement;

			if (increment != null)
			{
				PropertyDescriptorCollection all = TypeDescriptor.GetProperties(increment);
				// The array has room for exactly the seven names matched below. If another
				// property with one of these names were added, the index would run past the end.
				System.ComponentModel.PropertyDescriptor[] fields = new PropertyDescriptor[7];
				int	i = 0;
				// Only the seven time-part properties are kept. Any other public property of the
				// structure stays hidden from the grid.
				foreach (PropertyDescriptor prop in all)
				{	
					switch (prop.Name)
					{
						case "Years":
						case "Months":
						case "Days":
						case "Hours":
						case "Minutes":
						case "Seconds":
						case "Milliseconds":
							fields[i] = prop;
							i++;	
							break;
					}
				}

				// Sorting by this name list keeps the structure's field order, Years down to
				// Milliseconds, instead of alphabetical order.
				props = new PropertyDescriptorCollection(fields).Sort(new string[]
					{ "Years"
					, "Months"
					, "Days"
					, "Hours"
					, "Minutes"
					, "Seconds"
					, "Milliseconds"}); // we want to return the list sorted the way it is in the structure, not alphabetically
			}
			
			return props;
		}
	}	
}
