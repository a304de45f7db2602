using System;

namespace Infragistics.Win.AppStyling.Definitions
{
	/// <summary>
	/// Reads and writes the value of a custom style property in a style library, checks it, and
	/// gives the value a reset returns to.
	/// </summary>
	public abstract class AppStylePropertyConverter
	{
		/// <summary>Creates a converter.</summary>
		protected AppStylePropertyConverter()
		{
		}

		/// <summary>The text a value is written as.</summary>
		public abstract string ConvertToString(AppStyleProperty property, object value);

		/// <summary>The value a text is read as.</summary>
		public abstract object ConvertFromString(AppStyleProperty property, string value);

		/// <summary>The value a reset gives the property: its default value.</summary>
		public virtual object GetResetValue(AppStyleProperty property)
		{
			return property != null ? property.DefaultValue : null;
		}

		/// <summary>True if the value differs from the one a reset gives, so it is written.</summary>
		public virtual bool ShouldSerialize(AppStyleProperty property, object value)
		{
			return !object.Equals(value, this.GetResetValue(property));
		}

		/// <summary>True if the value can be taken (the converter may replace it); else the message says why.</summary>
		public virtual bool Validate(AppStyleProperty property, ref object value, ref string errorMessage)
		{
			return true;
		}
	}
}
