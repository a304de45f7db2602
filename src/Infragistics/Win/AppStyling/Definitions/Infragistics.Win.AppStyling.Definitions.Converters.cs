/*
 * Converts app-style property values to and from strings, picks reset values, decides whether a
 * value should be serialized, and validates values. DefaultConverter handles each operation by
 * testing the value, or the property's declared type, against a fixed series of known types before
 * falling back to the TypeDescriptor converter. OpaqueColorConverter rejects partly transparent
 * colors and then runs the default validation. Both converters are created once in the static
 * constructor and shared through static properties.
 */
using System;
using System.Text;
using Infragistics.Shared;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
namespace Infragistics.Win.AppStyling.Definitions
{
	internal class Converters
	{
		#region DefaultConverter

		internal class DefaultConverter : AppStylePropertyConverter
		{
			#region ConvertToString

			public override string ConvertToString(AppStyleProperty property, object value)
			{
				if (null == value)
					return null;

				if (value is string)
					return (string)value;

				// A NamedColor is written as the name of its Original color, not as the wrapper.
				if (value is NamedColor)
					return ((NamedColor)value).Original.Name;

				if (value is System.Drawing.Color)
				{
					// Custom color names are written as the bare name. Other colors go through
					// ColorConverter.
					if (NamedColor.IsCustomColor(((System.Drawing.Color)value).Name))
						return ((System.Drawing.Color)value).Name;

					return StyleUtilities.ConvertToString(new System.Drawing.ColorConverter(), value);
				}

				if (value is Cursor)
					return StyleUtilities.CursorToXmlString((Cursor)value);

				// Icons and images are written through StyleUtilities.ValueToSerializedByteArray
				// rather than through a type converter.
				if (value is System.Drawing.Icon)
					return StyleUtilities.ValueToSerializedByteArray(value);

				if (value is System.Drawing.Image)
					return StyleUtilities.ValueToSerializedByteArray(value);

				if (value is ImageBackgroundStretchMargins)
					return StyleUtilities.ConvertToString(new ImageBackgroundStretchMargins.ImageBackgroundStretchMarginsConverter(), value);

				if (value is GlyphInfoBase)
					return StyleUtilities.ConvertGlyphInfoToString((GlyphInfoBase)value);

				// This is the fallback for any other type. Conversion exceptions are swallowed, so
				// a value that cannot be converted yields null instead of throwing.
				TypeConverter sourceConverter = TypeDescriptor.GetConverter(value);
				if (null != sourceConverter && sourceConverter.CanConvertTo(null, typeof(System.String)))
				{
					try
					{
						return StyleUtilities.ConvertToString(sourceConverter, value);
					}
					catch
					{
					}
				}

				return null;
			}

			#endregion ConvertToString

			#region ConvertFromString

			public override object ConvertFromString(AppStyleProperty property, string value)
			{
				// Parsing depends on the property's declared type, not on the text itself. A null
				// property means no type is known, so the method returns null.
				Type type = null != property ? property.PropertyType : null;

				if (null != type)
				{
					if (type == typeof(System.String))
						return value;

					if (type == typeof(System.Drawing.Color))
						return StyleUtilities.ParseColor(value);

					if (type == typeof(System.Drawing.Icon))
						return StyleUtilities.ParseIcon(value);

					if (type == typeof(System.Drawing.Image))
						return StyleUtilities.ParseImage(value);

					if (typeof(Enum).IsAssignableFrom(type))
						return StyleUtilities.ParseEnum(type, value);

					if (type == typeof(System.Windows.Forms.Cursor))
						return StyleUtilities.ParseCursor(value);

					if (type == typeof(float))
						return StyleUtilities.ParseFloat(value);

					if (type == typeof(short))
						return StyleUtilities.ParseShort(value);

					// Integers are parsed with the style culture, and this call is not inside the
					// try block. A malformed string therefore throws here, while the fallback
					// below returns null.
					if (type == typeof(int))
						return int.Parse(value, System.Globalization.NumberStyles.Integer, StyleUtilities.CultureInfo);

					if (type == typeof(ImageBackgroundStretchMargins))
						return StyleUtilities.ParseStretchMargins(value);

					if (type == typeof(GlyphInfoBase))
						return StyleUtilities.ParseGlyphInfo(value);

					// Types not listed above use their TypeDescriptor converter if it accepts
					// strings. Any failure ends in the null return.
					TypeConverter typeConverter = TypeDescriptor.GetConverter(type);
					if (null != typeConverter && typeConverter.CanConvertFrom(null, typeof(System.String)))
					{
						try
						{
							return StyleUtilities.ConvertFromString(typeConverter, value);
						}
						catch
						{
						}
					}
				}

				return null;
			}

			#endregion ConvertFromString

			#region GetResetValue

			public override object GetResetValue(AppStyleProperty property)
			{
				Type type = null != property ? property.PropertyType : null;

				// An explicit default always wins. An ICloneable default is cloned, so callers
				// receive a separate instance rather than the stored default itself.
				if (null != property && property.DefaultValue != null)
				{
					return property.DefaultValue is System.ICloneable ? ((ICloneable)property.DefaultValue).Clone() : property.DefaultValue;
				}

				if (type == typeof(System.String))
					return null;

				if (type == typeof(System.Drawing.Color))
					return System.Drawing.Color.Empty;

				if (type == typeof(System.Drawing.Icon))
				{
					return null;
				}

				if (type == typeof(System.Drawing.Image))
					return null;

				if (type == typeof(System.Windows.Forms.Cursor))
					return System.Windows.Forms.Cursors.Default;

				if (type == typeof(ImageBackgroundStretchMargins))
					return ImageBackgroundStretchMargins.Empty;

				// Enums and primitives reset to null rather than to zero.
				if (typeof(Enum).IsAssignableFrom(type) || type.IsPrimitive)
					return null;

				if (type == typeof(System.Drawing.Font))
					return null;

				if (type == typeof(DefaultableInteger))
					return DefaultableInteger.Default;

				if (type == typeof(GlyphInfoBase))
					return null;

				return null;
			}

			#endregion GetResetValue

			#region ShouldSerialize

			public override bool ShouldSerialize(AppStyleProperty property, object value)
			{
				// A null value is never serialized.
				if (null != value)
				{
					// When the property has a default, only the comparison with that default
					// decides. The type checks below are skipped.
					if (null != property && property.DefaultValue != null)
					{
						return false == StyleUtilities.Equals(property.DefaultValue, value);
					}

					if (value is string)
						return true;

					if (value is System.Drawing.Color)
						return false == System.Drawing.Color.Empty.Equals(value);

					if (value is System.Windows.Forms.Cursor)
						return false == System.Windows.Forms.Cursors.Default.Equals(value);

					if (value is ImageBackgroundStretchMargins)
						return false == ImageBackgroundStretchMargins.Empty.Equals(value);

					if (value is System.Drawing.Icon)
						return true;

					if (value is System.Drawing.Image)
						return true;

					if (value is System.Drawing.Font)
						return true;

					if (value is System.Drawing.Size)
						return true;

					// A DefaultableInteger is written only when it is not in its default state.
					if (value is DefaultableInteger)
						return false == ((DefaultableInteger)value).IsDefault;

					// Any non-null enum or primitive is serialized, including zero values. Types
					// not matched anywhere fall through to false.
					Type type = value.GetType();
					if (typeof(Enum).IsAssignableFrom(type) || type.IsPrimitive)
						return true;
				}

				return false;
			}
			#endregion ShouldSerialize

			#region Validate

			public override bool Validate(AppStyleProperty property, ref object value, ref string errorMessage)
			{
				errorMessage = null;

				// The constraint checks the value with all flags and the style culture. On failure
				// it supplies errorMessage.
				if (property.Constraint != null)
				{
					bool goodValue = property.Constraint.Validate(value, property.PropertyType, ValueConstraintFlags.All, StyleUtilities.CultureInfo, null, out errorMessage);

					if (false == goodValue)
						return false;
				}

				// After the value passes, null is replaced by the reset value, so a null Color
				// property becomes Color.Empty.
				if (value == null)
					value = this.GetResetValue(property);

				return true;
			}

			#endregion Validate
		}

		#endregion DefaultConverter

		#region OpaqueColor

		internal class OpaqueColorConverter : DefaultConverter
		{
			#region Validate

			public override bool Validate(AppStyleProperty property, ref object value, ref string errorMessage)
			{
				if (value is System.Drawing.Color)
				{
					System.Drawing.Color color = (System.Drawing.Color)value;

					// For example, a color with A = 0x80 is rejected. Color.Empty has A = 0 but is
					// allowed, because it stands for no color. A color with A = 0xFF goes on to
					// the base checks.
					if (color.A < 0xFF && false == color.IsEmpty)
					{
						errorMessage = Shared.SR.GetString("TransparentColorsNotSupported");
						return false;
					}
				}

				return base.Validate(property, ref value, ref errorMessage);
			}
			#endregion Validate
		}

		#endregion OpaqueColor

		/// <summary>
		/// These are single shared instances. The converter classes hold no fields, so sharing them
		/// carries no per-property state.
		/// </summary>
		private readonly static AppStylePropertyConverter defaultConverter;
		private readonly static AppStylePropertyConverter opaqueColorConverter;

		static Converters()
		{
			defaultConverter = new DefaultConverter();
			opaqueColorConverter = new OpaqueColorConverter();
		}

		/// <summary>
		/// Gets the converter 
		/// </summary>
		public static AppStylePropertyConverter Default { get { return defaultConverter; } }

		/// <summary>
		/// Use this converter for color properties that must be fully opaque.
		/// </summary>
		internal static AppStylePropertyConverter OpaqueColors { get { return opaqueColorConverter; } }
	}
}
