using System;
using System.Xml;
using Infragistics.Win.AppStyling.Runtime;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// The state of one write of a style library: the xml writer, whether elements without
	/// content are written, the categories to write and whether the last-modified date of the
	/// annotation is set to now.
	/// </summary>
	internal class StyleSaveInfo
	{
		private XmlWriter writer;
		private bool saveEmptyElements;
		private StyleLibraryCategories options;
		private bool updateLastModifiedDate;

		internal StyleSaveInfo(XmlWriter writer, bool saveEmptyElements, StyleLibraryCategories options, bool updateLastModifiedDate)
		{
			this.writer = writer;
			this.saveEmptyElements = saveEmptyElements;
			this.options = options;
			this.updateLastModifiedDate = updateLastModifiedDate;
		}

		internal XmlWriter Writer
		{
			get { return this.writer; }
		}

		/// <summary>True when an element without attributes or children is written all the same.</summary>
		internal bool SaveEmptyElements
		{
			get { return this.saveEmptyElements; }
		}

		internal bool UpdateLastModifiedDate
		{
			get { return this.updateLastModifiedDate; }
		}

		/// <summary>True when the category is among those written.</summary>
		internal bool ShouldSave(StyleLibraryCategories category)
		{
			return (this.options & category) != 0;
		}

		/// <summary>Writes the attribute of a value that is set (non-null), in its xml form.</summary>
		internal void WriteAttribute(string name, object value)
		{
			string text = StyleUtilities.ValueToXmlString(value);

			if (null != text)
				this.writer.WriteAttributeString(name, text);
		}
	}
}
