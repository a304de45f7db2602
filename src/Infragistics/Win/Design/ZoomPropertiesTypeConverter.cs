using System;
using System.ComponentModel;
using Infragistics.Win;
using Infragistics.Win.Misc;
using System.Globalization;

namespace Infragistics.Win.Design
{
	/// <summary>
	/// A TypeConverter class that provides String conversion for <see cref="ZoomProperties"/> instances. 
	/// </summary>
	public class ZoomPropertiesTypeConverter: System.ComponentModel.ExpandableObjectConverter
	{
		#region CanConvertTo
		/// <summary>
		/// Returns whether this converter can convert an object of the given type to the type of this converter, using the specified context.
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
		/// <param name="destinationType">A Type that represents the type you want to convert to</param>
		/// <returns>true if the converter can convert the provided object to the specified type. Otherwise, false.</returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
		{
			if ( destinationType == typeof( System.String ) )
				return true;
			
			return base.CanConvertTo(context, destinationType);
		}
		#endregion //CanConvertTo

		#region ConvertTo
		/// <summary>
		/// Converts the given value object to the specified type, using the specified context and culture information.
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
		/// <param name="culture">A CultureInfo. If null is passed, the current culture is assumed.</param>
		/// <param name="value">The Object to convert.</param>
		/// <param name="destinationType">The Type to convert the value parameter to.</param>
		/// <returns>An Object that represents the converted value. </returns>
		public override object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType ) 
		{			
			// Only string conversion of a ZoomProperties is handled here; any other value or
			// target type goes to the base converter.
			ZoomProperties zoomProperties = destinationType == typeof( System.String ) ? value as ZoomProperties : null;

			if ( zoomProperties == null )
				return base.ConvertTo(context, culture, value, destinationType);

			// The display text is the runtime type name, so derived zoom property classes show
			// their own name in the property grid.
			return zoomProperties.GetType().Name;
		}
		#endregion //ConvertTo
	
		#region CanConvertFrom
		/// <summary>
		/// Returns whether this converter can convert an object of the given type to the type of this converter, using the specified context.
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
		/// <param name="sourceType">A Type that represents the type you want to convert from.</param>
		/// <returns>true if the converter can convert the provided object to the specified type. Otherwise, false.</returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) 
		{
			if ( sourceType == typeof( System.String ) )
				return true;
			
			return base.CanConvertFrom(context, sourceType);
		}
		#endregion //CanConvertFrom

		#region ConvertFrom
		/// <summary>
		/// Converts the given object to the type of this converter, using the specified context and culture information.
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
		/// <param name="culture">A CultureInfo. If null is passed, the current culture is assumed.</param>
		/// <param name="value">The Object to convert.</param>
		/// <returns>An Object that represents the converted value.</returns>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) 
		{			
			string str = value as string;

			// An empty string converts to null, clearing the value; non-empty strings fall through
			// to the base converter, which does not parse them into ZoomProperties.
			if ( str != null && str.Length == 0 )
				return null;

			return base.ConvertFrom( context, culture, value );
		}
		#endregion //ConvertFrom
	}
}
