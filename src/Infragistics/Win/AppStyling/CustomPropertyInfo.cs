using System;
using System.Collections.Generic;
using System.Xml;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// The custom properties a style set gives a component or a shared object, by name, as the
	/// text the library holds (<c>&lt;properties&gt;&lt;property name="..." value="..."/&gt;&lt;/properties&gt;</c>);
	/// the style manager converts a value with the converter of the registered property when it
	/// is asked for.
	/// </summary>
	internal class CustomPropertyInfo
	{
		private StyleUtilities.StyleHashtable<string, string> properties;
		private StyleUtilities.StyleHashtable<string, string> colorCategories;

		internal CustomPropertyInfo()
		{
		}

		/// <summary>True when any custom property is set.</summary>
		internal bool HasCustomProperties
		{
			get { return null != this.properties && this.properties.Count > 0; }
		}

		/// <summary>True when the named property is set.</summary>
		internal bool HasPropertyValue(string propertyName)
		{
			return null != propertyName && null != this.properties && this.properties.ContainsKey(propertyName);
		}

		/// <summary>Returns the text of the named property, if it is set.</summary>
		internal bool TryGetProperty(string propertyName, out string value)
		{
			if (null != propertyName && null != this.properties)
				return this.properties.TryGetValue(propertyName, out value);

			value = null;
			return false;
		}

		/// <summary>Sets the text of a property; null clears it.</summary>
		internal void SetProperty(string propertyName, string value)
		{
			if (null == value)
			{
				if (null != this.properties)
					this.properties.Remove(propertyName);

				return;
			}

			if (null == this.properties)
				this.properties = StyleUtilities.CreateHashtable<string, string>();

			this.properties[propertyName] = value;
		}

		/// <summary>Clears a property (and its color category).</summary>
		internal void RemoveProperty(string propertyName)
		{
			this.SetProperty(propertyName, null);
			this.SetColorCategory(propertyName, null);
		}

		/// <summary>The color category of a property's value, or null.</summary>
		internal string GetColorCategory(string propertyName)
		{
			string category = null;

			if (null != propertyName && null != this.colorCategories)
				this.colorCategories.TryGetValue(propertyName, out category);

			return category;
		}

		/// <summary>Sets the color category of a property's value; null or empty clears it.</summary>
		internal void SetColorCategory(string propertyName, string category)
		{
			if (string.IsNullOrEmpty(category))
			{
				if (null != this.colorCategories)
					this.colorCategories.Remove(propertyName);

				return;
			}

			if (null == this.colorCategories)
				this.colorCategories = StyleUtilities.CreateHashtable<string, string>();

			this.colorCategories[propertyName] = category;
		}

		/// <summary>Renames (or, to null, drops) a color category in the properties' categories.</summary>
		internal void OnColorCategoryChanged(string oldName, string newName)
		{
			if (null == this.colorCategories)
				return;

			foreach (string propertyName in new List<string>(this.colorCategories.Keys))
			{
				if (this.colorCategories[propertyName] == oldName)
					this.SetColorCategory(propertyName, newName);
			}
		}

		/// <summary>True when any custom property is set.</summary>
		internal virtual bool ShouldSerialize()
		{
			return this.HasCustomProperties;
		}

		/// <summary>Takes the properties of the other info that are not set here.</summary>
		internal void Merge(CustomPropertyInfo other)
		{
			if (null == other || !other.HasCustomProperties)
				return;

			foreach (KeyValuePair<string, string> pair in other.properties)
			{
				if (!this.HasPropertyValue(pair.Key))
					this.SetProperty(pair.Key, pair.Value);
			}
		}

		/// <summary>Copies the properties of another info into this one.</summary>
		protected void InitializeFrom(CustomPropertyInfo source)
		{
			this.properties = null;

			this.colorCategories = null;

			if (source.HasCustomProperties)
				this.properties = new StyleUtilities.StyleHashtable<string, string>(source.properties, null);

			if (null != source.colorCategories && source.colorCategories.Count > 0)
				this.colorCategories = new StyleUtilities.StyleHashtable<string, string>(source.colorCategories, null);
		}

		/// <summary>Reads the property elements under a properties element.</summary>
		internal void LoadProperties(XmlElement propertiesElement, StyleParseInfo info)
		{
			foreach (XmlNode node in propertiesElement.ChildNodes)
			{
				XmlElement property = node as XmlElement;

				if (null == property || property.LocalName != StyleUtilities.PropertyTag)
					continue;

				string name = property.GetAttribute(StyleUtilities.NameTag);

				if (name.Length == 0)
					continue;

				string value = property.HasAttribute(StyleUtilities.ValueTag) ? property.GetAttribute(StyleUtilities.ValueTag) : property.InnerText;

				this.SetProperty(name, value);
				this.SetColorCategory(name, property.GetAttribute(StyleUtilities.CategoryTag));
			}
		}

		/// <summary>Writes the properties element (when any property is set), sorted by name.</summary>
		internal void SaveProperties(StyleSaveInfo info)
		{
			if (!this.HasCustomProperties)
				return;

			XmlWriter writer = info.Writer;
			List<string> names = new List<string>(this.properties.Keys);
			names.Sort(System.StringComparer.Ordinal);

			writer.WriteStartElement(StyleUtilities.PropertiesTag);

			foreach (string name in names)
			{
				writer.WriteStartElement(StyleUtilities.PropertyTag);
				writer.WriteAttributeString(StyleUtilities.NameTag, name);
				writer.WriteAttributeString(StyleUtilities.ValueTag, this.properties[name]);

				string category = this.GetColorCategory(name);
				if (null != category)
					writer.WriteAttributeString(StyleUtilities.CategoryTag, category);

				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}
	}
}
