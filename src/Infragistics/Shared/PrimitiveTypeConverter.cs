using System;
using System.ComponentModel;
using System.Globalization;
using System.Text;


namespace Infragistics.Shared
{
	/// <summary>
	/// This class allows the PrimitiveType's Value property to be edited using a type editor. This Converter is used by the PrimitiveTypeUITypeEditor.
	/// </summary>
	/// <remarks>
	/// <p class="body">This converter doesn't provide the UI. It works with the PrimitiveTypeUITypeEditor to ensure that the value of the PrimitiveType cannot be incorrectly set.</p>
	/// </remarks>
	public sealed class PrimitiveTypeConverter : TypeConverter
	{
		#region CanConvertFrom
		public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
				return true;

			return base.CanConvertFrom(context, sourceType);
		}
		#endregion // CanConvertFrom

		#region CanConvertTo
		public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string))
				return true;

			return base.CanConvertTo(context, destinationType);
		}
		#endregion // CanConvertTo

		#region ConvertFrom
		public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// If the context or the context instance are null, we can't do any processing, so
			// just return the original value.
			if ( context == null || context.Instance == null || context.PropertyDescriptor == null )
				return value;

			// Get the current value of the PrimitiveType.Value property
			object primitiveTypeValue = context.PropertyDescriptor.GetValue( context.Instance );

			// If the primitive type value is null...
			if ( primitiveTypeValue == null )
			{
				// ...but the new value is null as well, just return the original
				// value without performing any processing.
				if ( value == null )
					return value;

				// ...but the value being set is a string...
				if ( value is string )
				{
					// ...and the new string value is an empty string, return the
					// current value.
					if ( ( (string)value ).Length < 1 )
						return primitiveTypeValue;

					// ...otherwise just return the new value.
					return value;
				}
			}
			else if ( primitiveTypeValue == DBNull.Value )
			{
				// If the primitive type value is DBNull...
				if ( value == null || value == DBNull.Value )
					return value;
				else
					return primitiveTypeValue;
			}
			else
			{
				// ...but the value being set is a string with a length less than 1...
				if ( value is string && ( (string)value ).Length < 1 )
				{
					// The value being set is an empty string. This means the user erased
					// the whole string, so just set the property to its default value.
					return PrimitiveTypeUITypeEditor.GetDefaultValueForType( primitiveTypeValue.GetType() );
				}
			}

			// If we haven't returned yet, try to convert the new value to the PrimitiveType.Value
			// property's type. This will change a string to the equivalent value, or leave the value
			// alone if its already of the correct type. If something goes wrong during the conversion,
			// keep the current value.
			object convertedValue;
			// A failed conversion keeps the current value instead of throwing, so bad text typed
			// in the editor is ignored.
			try
			{
				// When the current value is null and value is not a string, GetType() throws
				// NullReferenceException, which the catch turns into returning null.
				convertedValue = Serialization.Utils.ConvertValue( value, primitiveTypeValue.GetType(), culture );
			}
			catch
			{
				convertedValue = primitiveTypeValue;
			}

			return convertedValue;
		}
		#endregion // ConvertFrom

		#region ConvertTo
		public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				// Null becomes an empty string, so the DBNull literal is shown only for
				// DBNull.Value.
				if (value == null)
					return string.Empty;

				if ( value == null || value == DBNull.Value )
					return Infragistics.Shared.Resources.GetString( "DBNullLiteral" );

				try
				{
					return Serialization.Utils.ConvertValue( value, destinationType, culture );
				}
				catch
				{
					// A value that cannot be formatted is shown as empty text instead of raising
					// an error in the editor.
					return string.Empty;
				}
			}

			// need to call base on failure so exceptions are thrown like they should.
			return base.ConvertTo(context, culture, value, destinationType);
		}
		#endregion // ConvertTo
	}
}
