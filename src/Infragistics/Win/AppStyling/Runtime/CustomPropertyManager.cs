using System;
using System.Collections.Generic;
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Holds the values of the custom properties of a component role or shared object settings
	/// object, one for each of its property definitions, with the color category of each.
	/// </summary>
	public class CustomPropertyManager
	{
		#region Private Members

		private CustomPropertyOwnerSettingsBase owner;
		private List<AppStyleProperty> properties = new List<AppStyleProperty>();
		private Dictionary<string, object> values = new Dictionary<string, object>();
		private Dictionary<string, ColorCategory> colorCategories = new Dictionary<string, ColorCategory>();

		#endregion //Private Members

		#region Constructor

		internal CustomPropertyManager(CustomPropertyOwnerSettingsBase owner)
		{
			this.owner = owner;
		}

		#endregion //Constructor

		#region Events

		/// <summary>
		/// Raised when the value or the color category of a property changes.
		/// </summary>
		public event CustomPropertyChangedEventHandler PropertyChanged;

		#endregion //Events

		#region Properties

		/// <summary>
		/// The settings object the properties belong to.
		/// </summary>
		public CustomPropertyOwnerSettingsBase Owner { get { return this.owner; } }

		/// <summary>
		/// The number of properties defined.
		/// </summary>
		public int PropertyCount { get { return this.properties.Count; } }

		/// <summary>
		/// Returns or sets the value of the named property.
		/// </summary>
		public object this[string propertyName]
		{
			get
			{
				AppStyleProperty property = this.GetProperty(propertyName);
				object value;

				if (this.values.TryGetValue(property.PropertyName, out value))
					return value;

				return property.ConverterResolved.GetResetValue(property);
			}
			set
			{
				AppStyleProperty property = this.GetProperty(propertyName);

				if (object.Equals(value, this[propertyName]))
					return;

				this.values[property.PropertyName] = value;
				this.OnPropertyChanged(property.PropertyName);
			}
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Defines the properties, each with the value a reset gives it.
		/// </summary>
		internal void Initialize(AppStyleProperty[] definitions)
		{
			this.properties.Clear();
			this.values.Clear();
			this.colorCategories.Clear();

			if (definitions != null)
				this.properties.AddRange(definitions);
		}

		/// <summary>
		/// Returns the names of the properties defined.
		/// </summary>
		public string[] GetPropertyNames()
		{
			string[] names = new string[this.properties.Count];

			for (int i = 0; i < names.Length; i++)
				names[i] = this.properties[i].PropertyName;

			return names;
		}

		/// <summary>
		/// Returns the value of the named property as the text a style library holds.
		/// </summary>
		public string GetValueAsString(string propertyName)
		{
			AppStyleProperty property = this.GetProperty(propertyName);

			return property.ConverterResolved.ConvertToString(property, this[propertyName]);
		}

		/// <summary>
		/// Returns the color category of the named property, or null when it has none.
		/// </summary>
		public ColorCategory GetColorCategory(string propertyName)
		{
			ColorCategory category;

			this.colorCategories.TryGetValue(this.GetProperty(propertyName).PropertyName, out category);

			return category;
		}

		/// <summary>
		/// Sets the color category of the named property; null removes it.
		/// </summary>
		public void SetColorCategory(string propertyName, ColorCategory category)
		{
			string name = this.GetProperty(propertyName).PropertyName;

			if (category == this.GetColorCategory(name))
				return;

			if (category == null)
				this.colorCategories.Remove(name);
			else
				this.colorCategories[name] = category;

			this.OnPropertyChanged(name);
		}

		/// <summary>
		/// Returns the values and color categories to those a reset gives.
		/// </summary>
		public void Reset()
		{
			string[] names = new List<string>(this.values.Keys).ToArray();

			this.values.Clear();
			this.colorCategories.Clear();

			foreach (string name in names)
				this.OnPropertyChanged(name);
		}

		/// <summary>
		/// Returns true if any property needs to be written.
		/// </summary>
		public bool ShouldSerialize()
		{
			foreach (AppStyleProperty property in this.properties)
			{
				if (this.ShouldSerialize(property.PropertyName))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Returns true if the named property's value differs from the one a reset gives.
		/// </summary>
		public bool ShouldSerialize(string propertyName)
		{
			AppStyleProperty property = this.GetProperty(propertyName);

			return this.values.ContainsKey(property.PropertyName) &&
				property.ConverterResolved.ShouldSerialize(property, this.values[property.PropertyName]);
		}

		private AppStyleProperty GetProperty(string propertyName)
		{
			foreach (AppStyleProperty property in this.properties)
			{
				if (string.Equals(property.PropertyName, propertyName, StringComparison.InvariantCultureIgnoreCase))
					return property;
			}

			throw new ArgumentException(propertyName, "propertyName");
		}

		private void OnPropertyChanged(string propertyName)
		{
			CustomPropertyChangedEventHandler handler = this.PropertyChanged;

			if (handler != null)
				handler(this, new CustomPropertyChangedEventArgs(propertyName));
		}

		#endregion //Methods
	}
}
