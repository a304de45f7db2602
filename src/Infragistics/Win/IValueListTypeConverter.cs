namespace Infragistics.Win
{
	using System;
	using System.Text;
	using System.ComponentModel;
	using Infragistics.Shared;
	using System.Globalization;

	/// <summary>
	/// A TypeConverter for converting <see cref="IValueList"/> instances to and from other types.
	/// </summary>
	/// <remarks>
	/// <p class="body">The IValueListTypeConverter class inherits from <see cref="System.ComponentModel.TypeConverter"/>
	/// and converts value lists to strings for display.</p>
	/// <seealso cref="IValueListTypeConverter.ConvertTo"/>
	/// </remarks>
	public sealed class IValueListTypeConverter : TypeConverter
	{
		///<summary>
		/// Initializes a new instance of a <see cref="Infragistics.Win.IValueListTypeConverter"/>.
		///</summary>
		public IValueListTypeConverter()
		{
		}

		///<summary>
		/// Returns whether this converter can convert the object to the specified type.
		///</summary>
		///<param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/> object containing information about the source object.</param>
		///<param name="destinationType">A <see cref="System.Type"/> that represents the <see cref="System.Type"/> to convert the value to.</param>
		///<returns>true if this converter can perform the conversion; otherwise, false.</returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// Only string is claimed here, so the property grid shows a value list as text; every
			// other target type falls back to the base converter.
			if ( destinationType == typeof(string) )
				return true;

			return base.CanConvertTo (context, destinationType);
		}

		/// <summary>
		/// Converts the given <see cref="IValueList"/> instance to a string.
		/// </summary>
		/// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/> object containing information about the source object.</param>
		/// <param name="value">The source value to convert.</param>
		/// <param name="culture">The culture to use when performing the conversion.</param>
		/// <param name="destinationType">The type to which the source value should be converted.</param>
		/// <returns>The source value converted to the destination type.</returns>
		/// <seealso cref="IValueListTypeConverter"/>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// The null check comes before the string test, so a null destination type fails with
			// an argument exception instead of falling through to the base class.
			if ( destinationType == null )
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_173"));

			if ( destinationType == typeof(string) )
			{
				// A null value still converts to a display string, which the editor also uses to
				// label its "no value list" entry.
				if ( value == null )
					return SR.GetString("ValueListNull");

				if ( value is ValueList )
					return ((ValueList)value).ToString ( );

				// Use the control's name for controls.
				// 
				if ( value is System.Windows.Forms.Control )
					return ((System.Windows.Forms.Control)value).Name;

				// Any other IValueList is shown through its own ToString.
				return value.ToString ( );
			}
			
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
