/*
 * Lets designer code serialization recreate a ScrollBarLook by calling its public parameterless
 * constructor. It does this by advertising and producing an InstanceDescriptor. Every other
 * conversion is left to the expandable-object converter, so the look still expands into its
 * properties in a property grid.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
namespace Infragistics.Win.UltraWinScrollBar
{
	public sealed class ScrollBarLookTypeConverter : ExpandableObjectConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(InstanceDescriptor))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == null)
			{
				throw new ArgumentNullException(Shared.SR.GetString("LE_ArgumentNullException_173"));
			}
			if (destinationType == typeof(InstanceDescriptor) && value is ScrollBarLook)
			{
				// GetConstructor with an empty type array finds only a public parameterless
				// constructor. If the runtime type has none, the result is null and conversion
				// falls through to the base converter.
				ConstructorInfo constructor = value.GetType().GetConstructor(new Type[0]);
				if (constructor != null)
				{
					// Passing false marks the descriptor as incomplete, so the serializer also
					// writes the object's property values after constructing it.
					return new InstanceDescriptor(constructor, new object[0], false);
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
