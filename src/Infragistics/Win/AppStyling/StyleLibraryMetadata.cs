using System;
using System.Globalization;
using System.Xml;
using Infragistics.Win.AppStyling.Runtime;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// What a style library says about itself, from its <c>annotation</c> element: author,
	/// description, copyright, permitted usage, version and the date it was last modified
	/// (<c>&lt;annotation&gt;&lt;author&gt;...&lt;/author&gt;...&lt;lastModified&gt;...&lt;/lastModified&gt;&lt;/annotation&gt;</c>).
	/// </summary>
	internal class StyleLibraryMetadata
	{
		private string author;
		private string description;
		private string copyright;
		private string permittedUsage;
		private string version;
		private DateTime lastModified = DateTime.MinValue;

		internal StyleLibraryMetadata()
		{
		}

		internal string Author
		{
			get { return this.author; }
			set { this.author = value; }
		}

		internal string Description
		{
			get { return this.description; }
			set { this.description = value; }
		}

		internal string Copyright
		{
			get { return this.copyright; }
			set { this.copyright = value; }
		}

		internal string PermittedUsage
		{
			get { return this.permittedUsage; }
			set { this.permittedUsage = value; }
		}

		internal string Version
		{
			get { return this.version; }
			set { this.version = value; }
		}

		/// <summary>When the library was last saved with the date updated (MinValue when never).</summary>
		internal DateTime LastModified
		{
			get { return this.lastModified; }
		}

		/// <summary>The last-modified date in local time (MinValue when never).</summary>
		internal DateTime LastModifiedLocal
		{
			get { return this.lastModified == DateTime.MinValue ? DateTime.MinValue : this.lastModified.ToLocalTime(); }
		}

		/// <summary>
		/// True when the write carries the annotation: it describes the whole library, so a write
		/// of the resources alone leaves it out.
		/// </summary>
		internal static bool ShouldSave(StyleSaveInfo info)
		{
			return info.ShouldSave(StyleLibraryCategories.StyleSets);
		}

		/// <summary>Reads the child elements of the annotation element the reader is on.</summary>
		internal void Load(XmlReader reader, StyleParseInfo info)
		{
			if (reader.IsEmptyElement)
				return;

			int depth = reader.Depth;

			// Leaves the reader on the annotation's end element.
			reader.Read();

			while (!reader.EOF && !(reader.NodeType == XmlNodeType.EndElement && reader.Depth == depth))
			{
				if (reader.NodeType != XmlNodeType.Element)
				{
					reader.Read();
					continue;
				}

				switch (reader.LocalName)
				{
					case StyleUtilities.AuthorTag:
						this.author = reader.ReadElementContentAsString();
						break;
					case StyleUtilities.DescriptionTag:
						this.description = reader.ReadElementContentAsString();
						break;
					case StyleUtilities.CopyrightTag:
						this.copyright = reader.ReadElementContentAsString();
						break;
					case StyleUtilities.PermittedUsageTag:
						this.permittedUsage = reader.ReadElementContentAsString();
						break;
					case StyleUtilities.VersionTag:
						this.version = reader.ReadElementContentAsString();
						break;
					case StyleUtilities.LastModifiedTag:
						{
							string text = reader.ReadElementContentAsString();
							DateTime date;

							if (DateTime.TryParse(text, StyleUtilities.CultureInfo, DateTimeStyles.RoundtripKind, out date))
								this.lastModified = date;
							else if (info.CanThrowExceptions)
								throw new FormatException(text);

							break;
						}
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>Writes the child elements of the annotation element.</summary>
		internal void Save(StyleSaveInfo info)
		{
			if (info.UpdateLastModifiedDate)
				this.lastModified = DateTime.Now;

			WriteElement(info, StyleUtilities.AuthorTag, this.author);
			WriteElement(info, StyleUtilities.DescriptionTag, this.description);
			WriteElement(info, StyleUtilities.CopyrightTag, this.copyright);
			WriteElement(info, StyleUtilities.PermittedUsageTag, this.permittedUsage);
			WriteElement(info, StyleUtilities.VersionTag, this.version);

			if (this.lastModified != DateTime.MinValue)
				WriteElement(info, StyleUtilities.LastModifiedTag, this.lastModified.ToString("o", StyleUtilities.CultureInfo));
		}

		private static void WriteElement(StyleSaveInfo info, string name, string value)
		{
			if (!string.IsNullOrEmpty(value) || info.SaveEmptyElements)
				info.Writer.WriteElementString(name, value ?? string.Empty);
		}
	}
}
