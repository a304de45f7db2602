using System;
using System.ComponentModel;

namespace Infragistics.Win.AppStyling.Definitions
{
	/// <summary>
	/// A custom property a component or shared object takes from the style: its name, type,
	/// default value, constraint and description, and the converter that reads and writes it in
	/// a style library (the default converter when none is given).
	/// </summary>
	public class AppStyleProperty
	{
		private string propertyName;
		private Type propertyType;
		private AppStylePropertyConverter converter;
		private AttributeCollection attributes;
		private object defaultValue;
		private ValueConstraint constraint;
		private string description;

		/// <summary>Creates a property.</summary>
		public AppStyleProperty(string propertyName, Type propertyType, AppStylePropertyConverter converter)
			: this(propertyName, propertyType, converter, null)
		{
		}

		/// <summary>Creates a property with the attributes of the member it stands for.</summary>
		public AppStyleProperty(string propertyName, Type propertyType, AppStylePropertyConverter converter, AttributeCollection attributes)
		{
			if (string.IsNullOrEmpty(propertyName))
				throw new ArgumentNullException("propertyName");
			if (propertyType == null)
				throw new ArgumentNullException("propertyType");
			this.propertyName = propertyName;
			this.propertyType = propertyType;
			this.converter = converter;
			this.attributes = attributes ?? AttributeCollection.Empty;
		}

		/// <summary>The name of the property.</summary>
		public string PropertyName { get { return this.propertyName; } }
		/// <summary>The type of the property.</summary>
		public Type PropertyType { get { return this.propertyType; } }
		/// <summary>The converter given, or null.</summary>
		public AppStylePropertyConverter Converter { get { return this.converter; } }
		/// <summary>The converter given, else the default one.</summary>
		public AppStylePropertyConverter ConverterResolved { get { return this.converter ?? Converters.Default; } }
		/// <summary>The attributes of the member the property stands for.</summary>
		public AttributeCollection Attributes { get { return this.attributes; } }
		/// <summary>The value the property has when the style does not set it.</summary>
		public object DefaultValue { get { return this.defaultValue; } set { this.defaultValue = value; } }
		/// <summary>The restrictions a value must meet, or null.</summary>
		public ValueConstraint Constraint { get { return this.constraint; } set { this.constraint = value; } }
		/// <summary>A description of the property.</summary>
		public string Description { get { return this.description; } set { this.description = value; } }
	}
}
