using System;
using System.Xml;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// The custom properties a style set gives a shared object (an object several components use
	/// alike, such as an editor, the scroll bars or the tool tips), from a
	/// <c>&lt;sharedObject name="..."&gt;&lt;properties&gt;...&lt;/properties&gt;&lt;/sharedObject&gt;</c> element.
	/// </summary>
	internal class SharedObjectStyleInfo : CustomPropertyInfo
	{
		internal static readonly SharedObjectStyleInfo Empty = new SharedObjectStyleInfo(null);

		private string objectName;

		internal SharedObjectStyleInfo()
		{
		}

		internal SharedObjectStyleInfo(string objectName)
		{
			this.objectName = objectName;
		}

		/// <summary>The name of the shared object the properties are for.</summary>
		internal string ObjectName
		{
			get { return this.objectName; }
		}

		/// <summary>A copy of the properties.</summary>
		internal SharedObjectStyleInfo Clone()
		{
			SharedObjectStyleInfo clone = new SharedObjectStyleInfo(this.objectName);
			clone.InitializeFrom(this);
			return clone;
		}

		/// <summary>Reads a sharedObject element.</summary>
		internal static SharedObjectStyleInfo Create(XmlElement element, StyleParseInfo info)
		{
			SharedObjectStyleInfo sharedObject = new SharedObjectStyleInfo(element.GetAttribute(StyleUtilities.NameTag));

			foreach (XmlNode node in element.ChildNodes)
			{
				if (node is XmlElement && node.LocalName == StyleUtilities.PropertiesTag)
					sharedObject.LoadProperties((XmlElement)node, info);
			}

			return sharedObject;
		}

		/// <summary>Writes the sharedObject element.</summary>
		internal void Save(StyleSaveInfo info)
		{
			if (!this.HasCustomProperties && !info.SaveEmptyElements)
				return;

			info.Writer.WriteStartElement(StyleUtilities.SharedObjectTag);
			info.Writer.WriteAttributeString(StyleUtilities.NameTag, this.objectName);
			this.SaveProperties(info);
			info.Writer.WriteEndElement();
		}
	}
}
