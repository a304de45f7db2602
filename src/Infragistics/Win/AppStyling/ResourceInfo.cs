using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Infragistics.Win.AppStyling.Runtime;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// A named set of appearance values of a style library that roles' states take values from:
	/// <c>&lt;resource name="..." category="..." backColor="..." .../&gt;</c> under
	/// <c>&lt;resources&gt;</c>. Read without validation, the values stay text until the resource is
	/// first asked for (<see cref="EnsureParsed"/>).
	/// </summary>
	internal class ResourceInfo : AppearanceInfo
	{
		private StyleLibraryInfo owner;
		private List<KeyValuePair<string, string>> unparsedAttributes;

		internal ResourceInfo(StyleLibraryInfo owner)
		{
			this.owner = owner;
		}

		internal StyleLibraryInfo Owner
		{
			get { return this.owner; }
		}

		/// <summary>
		/// Reads the resource element the reader is on and leaves the reader on the node after it.
		/// The element's name goes to <see cref="StyleParseInfo.ResourceName"/>.
		/// </summary>
		internal static ResourceInfo Create(XmlReader reader, StyleParseInfo info)
		{
			XmlElement element = (XmlElement)new XmlDocument().ReadNode(reader);
			ResourceInfo resource = new ResourceInfo(info.Library);

			info.ResourceName = null;

			foreach (XmlAttribute attribute in element.Attributes)
			{
				if (attribute.LocalName == StyleUtilities.NameTag)
				{
					info.ResourceName = attribute.Value;
				}
				else if (info.LoadOption == StyleLoadOption.None && attribute.LocalName != StyleUtilities.CategoryTag)
				{
					if (null == resource.unparsedAttributes)
						resource.unparsedAttributes = new List<KeyValuePair<string, string>>();

					resource.unparsedAttributes.Add(new KeyValuePair<string, string>(attribute.LocalName, attribute.Value));
				}
				else
				{
					resource.LoadAttribute(attribute.LocalName, attribute.Value, info);
				}
			}

			return resource;
		}

		/// <summary>Parses the values still held as text (a load without validation drops bad ones).</summary>
		internal void EnsureParsed(string name)
		{
			if (null == this.unparsedAttributes)
				return;

			List<KeyValuePair<string, string>> attributes = this.unparsedAttributes;
			this.unparsedAttributes = null;

			StyleParseInfo info = new StyleParseInfo(StyleLoadOption.None, this.owner);
			info.ResourceName = name;

			foreach (KeyValuePair<string, string> attribute in attributes)
				this.LoadAttribute(attribute.Key, attribute.Value, info);
		}

		/// <summary>Writes the resource element under its name.</summary>
		internal void Save(StyleSaveInfo info, string name)
		{
			XmlWriter writer = info.Writer;

			writer.WriteStartElement(StyleUtilities.ResourceTag);
			writer.WriteAttributeString(StyleUtilities.NameTag, name);

			this.SaveAttributes(info);

			if (null != this.unparsedAttributes)
			{
				foreach (KeyValuePair<string, string> attribute in this.unparsedAttributes)
					writer.WriteAttributeString(attribute.Key, attribute.Value);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Puts the resource's element (under its name in the library) on the clipboard, in the
		/// format <see cref="StyleLibraryInfo.PasteResource"/> reads.
		/// </summary>
		internal void CopyToClipboard()
		{
			string name = null != this.owner ? this.owner.GetResourceName(this) : string.Empty;

			using (StringWriter text = new StringWriter(StyleUtilities.CultureInfo))
			{
				XmlTextWriter writer = new XmlTextWriter(text);
				this.Save(new StyleSaveInfo(writer, false, StyleLibraryCategories.Resources, false), name);
				writer.Flush();

				DataObject data = new DataObject();
				data.SetData(DataFormats.GetFormat(StyleUtilities.ClipboardFormat_Resource).Name, text.ToString());
				Clipboard.SetDataObject(data, true);
			}
		}

		/// <summary>A copy owned by the given library.</summary>
		internal ResourceInfo Clone(StyleLibraryInfo library)
		{
			ResourceInfo clone = new ResourceInfo(library);

			// Values still held as text are copied as text; the clone parses them on its own
			// first use.
			clone.InitializeFrom((AppearanceInfo)this, this.AppearanceFlags);

			if (null != this.unparsedAttributes)
				clone.unparsedAttributes = new List<KeyValuePair<string, string>>(this.unparsedAttributes);

			return clone;
		}

		/// <summary>Copies the given properties (and the color category) of another resource.</summary>
		internal void InitializeFrom(ResourceInfo source, AppearancePropFlags properties)
		{
			source.EnsureParsed(null);
			base.InitializeFrom(source, properties);
		}
	}
}
