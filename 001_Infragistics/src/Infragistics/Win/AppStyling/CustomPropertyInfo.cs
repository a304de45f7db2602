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

			if (source.HasCustomProperties)
				this.properties = new StyleUtilities.StyleHashtable<string, string>(source.properties, null);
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
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}
	}
}
