using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;

namespace Infragistics.Win
{
	/// <summary>
	/// Shows the list of a value list property as text: "(Collection)" for a list with items, and
	/// "(None)" for none.
	/// </summary>
	public class ValueListTypeConverter : CollectionConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				ICollection collection = value as ICollection;
				if (collection == null || collection.Count == 0)
					return "(None)";
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
