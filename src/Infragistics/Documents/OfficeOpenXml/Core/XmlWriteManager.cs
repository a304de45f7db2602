/*
 * Wraps an XmlWriter to write one XML part, translating names given in strict form into the
 * namespaces of the document's conformance class. Callers pass names as "namespace/localName".
 * ParseQualifiedName splits such a name, maps the namespace when the document is not strict, and
 * finds a prefix already declared on the writer. Prefixes declared as ignorable are queued.
 * VerifyIgnorableAttribute then writes them as one Ignorable attribute, and the element and
 * content methods call it first so the attribute lands on the still-open start tag. Stored unknown
 * elements are replayed recursively, and the part manager may write any of them itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Manages writing an xml part.
	/// </summary>
	internal class XmlWriteManager
	{
		#region Member Variables

		private readonly OfficeDocumentManager _documentManager;
		/// <summary>
		/// Holds the prefixes queued as ignorable on the currently open start tag, waiting to be
		/// joined into one Ignorable attribute.
		/// </summary>
		private readonly List<string> _ignorablePrefixes;
		private readonly XmlPartManagerBase _partManager;
		private readonly XmlWriter _writer;
		#endregion // Member Variables

		#region Constructor
		/// <summary>
		/// The document manager comes from the part manager and supplies the conformance class used
		/// by every name and namespace translation.
		/// </summary>
		public XmlWriteManager(XmlPartManagerBase partManager, XmlWriter writer)
		{
			this._ignorablePrefixes = new List<string>();
			this._documentManager = partManager.DocumentManager;
			this._partManager = partManager;
			this._writer = writer;
		}
		#endregion // Constructor

		#region Methods

		/// <summary>
		/// Returns the prefix in scope on the writer for the namespace's current-conformance URI,
		/// or null when it is not declared. WriteAlternateContentElement relies on that null case.
		/// </summary>
		public string LookupPrefix(XmlNamespaceDefinitionBase namespaceDefinition)
		{
			return this._writer.LookupPrefix(namespaceDefinition.GetNamespaceUri(this._documentManager.Conformance));
		}

		/// <summary>
		/// Splits at the last '/': "a/b/c" gives namespace "a/b" and local name "c". A name with no
		/// slash is unqualified, with an empty namespace and an empty prefix.
		/// </summary>
		private void ParseQualifiedName(string strictQualifiedName, out string prefix, out string localName, out string namespaceName)
		{
			int slashIndex = strictQualifiedName.LastIndexOf('/');
			if (slashIndex < 0)
			{
				localName = strictQualifiedName;
				namespaceName = "";
				prefix = string.Empty;
				return;
			}

			localName = strictQualifiedName.Substring(slashIndex + 1);
			namespaceName = strictQualifiedName.Substring(0, slashIndex);


			// In non-strict documents a recognised strict namespace is replaced by its
			// current-conformance URI; an unrecognised namespace is kept as given.
			if (_documentManager.Conformance != ST_ConformanceClass.strict)
			{
				XmlNamespaceDefinitionBase namespaceDefinition = _documentManager.GetNamespaceDefinition(namespaceName);

				if (namespaceDefinition != null)
					namespaceName = namespaceDefinition.GetNamespaceUri(this._documentManager.Conformance);
			}
			// The prefix only comes from declarations already in scope, so the namespace must have
			// been declared on this or an open ancestor element, or the prefix stays null.
			prefix = _writer.LookupPrefix(namespaceName);

			// If no prefix is found, also check for a match when the namespace name ends with a "/",
			// because some namespaces are declared with a trailing '/'.
			if (String.IsNullOrEmpty(prefix))
			{
				string namespaceNameWithSlash = namespaceName + "/";
				prefix = _writer.LookupPrefix(namespaceNameWithSlash);

				// namespaceName switches to the slash form only when that form matched, so the
				// written name uses the exact declared URI.
				if (!String.IsNullOrEmpty(prefix))
					namespaceName = namespaceNameWithSlash;
			}
		}

		/// <summary>
		/// Writes the queued prefixes onto the open start tag; for example, queued "p1" and "p2"
		/// become "p1 p2". This must run before anything closes the start tag, because attributes
		/// cannot be added after that. It returns at once when nothing is queued.
		/// </summary>
		private void VerifyIgnorableAttribute()
		{
			if (this._ignorablePrefixes.Count == 0)
				return;

			// The false argument keeps this declaration from being queued, and the two-string
			// WriteAttribute overload used next does not call back into this method.
			WriteNamespaceDeclaration(MarkupCompatibility2006.Instance, false);
			WriteAttribute("http://schemas.openxmlformats.org/markup-compatibility/2006/Ignorable", string.Join(" ", this._ignorablePrefixes));
			// Clearing the queue makes each queued prefix appear on exactly one element.
			this._ignorablePrefixes.Clear();
		}
		#endregion // Methods

		#region Raw XML

		#region WriteAlternateContentElement

		/// <summary>
		/// Writes the alternate content element
		/// </summary>
		public void WriteAlternateContentElement(IEnumerable<AlternateContentChoice> choices, Action fallbackContent = null, bool closeElement = true)
		{
			if (choices != null)
			{
				// A set collects the namespaces that any choice needs but that are not yet in
				// scope, so each is declared once even when several choices require it.
				var requiredNamespaces = new HashSet<XmlNamespaceDefinitionBase>();

				foreach (AlternateContentChoice choice in choices)
				{
					foreach (var requiredNamespace in choice.RequiredNamespaces.Where(n => this.LookupPrefix(n) == null))
						requiredNamespaces.Add(requiredNamespace);
				}

				MarkupCompatibility2006.WriteAlternateContentElement(this._partManager);

				// These declarations go between the AlternateContent start tag and its first
				// child, so they land on that element.
				foreach (var requiredNamespace in requiredNamespaces)
					this.WriteNamespaceDeclaration(requiredNamespace, false);

				foreach (AlternateContentChoice choice in choices)
				{
					MarkupCompatibility2006.WriteChoiceElement(this._partManager, choice.RequiredNamespaces);

					// Each choice writes its own content between its Choice start tag and the end
					// element written next.
					choice.ChoiceContent();

					this.WriteEndElement();
				}
			}

			if (fallbackContent != null)
			{
				MarkupCompatibility2006.WriteFallbackElement(this._partManager);
				fallbackContent();

				this.WriteEndElement();
			}

			// Passing false leaves the AlternateContent element open so the caller can add more
			// content before ending it.
			if (closeElement)
				this.WriteEndElement();
		}
		#endregion // WriteAlternateContentElement

		#region WriteAttribute

		public void WriteAttribute(string strictAttributeName, string value)
		{
			// A null value writes nothing, so callers can pass optional values directly.
			if (value == null)
				return;

			string prefix, localName, namespaceUri;
			ParseQualifiedName(strictAttributeName, out prefix, out localName, out namespaceUri);

			WriteAttribute(prefix, localName, namespaceUri, value);
		}

		public void WriteAttribute(string prefix, string localName, string namespaceUri, string value)
		{
			_writer.WriteAttributeString(prefix, localName, namespaceUri, value);
		}

		/// <summary>
		/// Writes an attribute with no namespace and no name translation.
		/// </summary>
		public void WriteAttributeLocal(string localName, string value)
		{
			_writer.WriteAttributeString(localName, value);
		}
		#endregion // WriteAttribute

		#region WriteEndElement
		/// <summary>
		/// Flushing before the end tag means an element with no content still receives its pending
		/// Ignorable attribute.
		/// </summary>
		public void WriteEndElement()
		{
			this.VerifyIgnorableAttribute();
			_writer.WriteEndElement();
		}
		#endregion // WriteEndElement

		#region WriteStartElement

		public void WriteStartElement(string strictAttributeName)
		{
			this.WriteStartElement(strictAttributeName, null);
		}

		public void WriteStartElement(string strictElementName, string defaultPrefix)
		{
			string prefix, localName, namespaceUri;
			ParseQualifiedName(strictElementName, out prefix, out localName, out namespaceUri);

			// When no in-scope prefix matches, defaultPrefix is used; if that is also null, prefix
			// handling is left to the XmlWriter.
			this.WriteStartElement(prefix ?? defaultPrefix, localName, namespaceUri);
		}

		public void WriteStartElement(string prefix, string localName, string namespaceUri)
		{
			this.VerifyIgnorableAttribute();
			_writer.WriteStartElement(prefix, localName, namespaceUri);
		}

		/// <summary>
		/// Writes a plain local name with no namespace translation and no flush of queued prefixes.
		/// </summary>
		public void WriteStartElementLocal(string localName)
		{
			_writer.WriteStartElement(localName);
		}
		#endregion // WriteStartElement

		#region WriteNamespaceDeclaration

		/// <summary>
		/// With isIgnorable true, the prefix is also queued and later listed in the Ignorable
		/// attribute on this same start tag.
		/// </summary>
		public void WriteNamespaceDeclaration(XmlNamespaceDefinitionBase namespaceDefinition, bool isIgnorable = false)
		{
			this.WriteNamespaceDeclaration(namespaceDefinition.NamespacePrefix, namespaceDefinition.GetNamespaceUri(this._documentManager.Conformance), isIgnorable);
		}

		private void WriteNamespaceDeclaration(string namespacePrefix, string strictNamespaceUri, bool isIgnorable = false)
		{
			string transitionalNamespaceUri = strictNamespaceUri;

			// In non-strict documents a recognised URI is mapped to its current-conformance form;
			// any other URI is written as given.
			if (this._documentManager.Conformance != ST_ConformanceClass.strict)
			{
				XmlNamespaceDefinitionBase namespaceDefinition = _documentManager.GetNamespaceDefinition(strictNamespaceUri);
				if (namespaceDefinition != null)
					transitionalNamespaceUri = namespaceDefinition.GetNamespaceUri(this._documentManager.Conformance);
			}

			// Writing in the reserved xmlns namespace makes the XmlWriter treat this attribute as
			// a declaration, so later LookupPrefix calls find it.
			_writer.WriteAttributeString("xmlns", namespacePrefix, "http://www.w3.org/2000/xmlns/", transitionalNamespaceUri);

			if (isIgnorable)
				this._ignorablePrefixes.Add(namespacePrefix);
		}
		#endregion // WriteNamespaceDeclaration

		#region WriteRawXml
		/// <summary>
		/// Raw xml inserted into the file.  It won't do any formatting or verification
		/// </summary>
		public void WriteRawXml(string xml)
		{
			// Raw output closes the open start tag, so queued prefixes must be written first.
			this.VerifyIgnorableAttribute();

			_writer.WriteRaw(xml);
		}
		#endregion // WriteRawXml

		#region WriteUnknownStructure
		public void WriteUnknownStructure(UnknownStructure unknownStructure)
		{
			this.VerifyIgnorableAttribute();

			// The ancestor stack starts empty for the root element.
			Stack<UnknownElementCache> ancestorStack = new Stack<UnknownElementCache>();

			this.WriteUnknownElement(unknownStructure.RootElement, ancestorStack);
		}

		private void WriteUnknownElement(UnknownElementCache elementData, Stack<UnknownElementCache> ancestorStack)
		{
			// The part manager decides first. NothingWritten means the stored name, attributes and
			// value are written here. ElementStartWritten means the manager wrote the start, so
			// only the children and the end are written here. ElementAndDescendantsWritten means
			// nothing more is written.
			var returnCode = this._partManager.TryOverwriteRoundTripData(elementData, ancestorStack);

			switch (returnCode)
			{
				case OverwriteRoundTripDataResult.NothingWritten:
					{
						QualifiedNameInfo elementName = elementData.ElementName;
						// Stored names are converted from their recorded conformance to the
						// document's current one before they are written.
						QualifiedNameInfo currentElementName = elementName.ToCurrentConformance(this._documentManager);
						this.WriteStartElement(currentElementName.Prefix, currentElementName.LocalName, currentElementName.NamespaceURI);

						if (elementData.HasAttributes)
						{
							foreach (AttributeValue attribute in elementData.Attributes)
							{
								 elementName = attribute.AttributeName;
								QualifiedNameInfo currentAttributeName = elementName.ToCurrentConformance(this._documentManager);
								this.WriteAttribute(currentAttributeName.Prefix, currentAttributeName.LocalName, currentAttributeName.NamespaceURI, attribute.Value);
							}
						}

						if (elementData.Value != null)
						{
							this.WriteValue(elementData.Value);
						}
					}
					break;
				case OverwriteRoundTripDataResult.ElementStartWritten:
					break;
				case OverwriteRoundTripDataResult.ElementAndDescendantsWritten:
					{
						// The whole element, including its end, has already been written.
						return;
					}
			}

			if (elementData.HasChildren)
			{
				// The stack holds the chain of ancestors of the child being written, so the part
				// manager can decide by context. Pushing and popping around the loop keeps the
				// stack balanced.
				ancestorStack.Push(elementData);

				foreach (UnknownElementCache childData in elementData.Children)
					this.WriteUnknownElement(childData, ancestorStack);

				ancestorStack.Pop();
			}

			// This end element is reached for both NothingWritten and ElementStartWritten.
			this.WriteEndElement();
		}
		#endregion // WriteUnknownStructure

		#region WriteValue
		public void WriteValue(string value)
		{
			// Text content closes the start tag, so queued prefixes are flushed first; the
			// XmlWriter escapes the text itself.
			this.VerifyIgnorableAttribute();

			_writer.WriteString(value);
		}
		#endregion // WriteValue

		#region WriteXmlDeclaration

		public void WriteXmlDeclaration(string version, string encoding, string standalone)
		{
			this.VerifyIgnorableAttribute();

			// Builds the declaration text by hand, adding encoding and standalone only when
			// non-empty. For example, "1.0", "UTF-8" and "" give version="1.0" encoding="UTF-8".
			// Both strings must be non-null because their Length is read.
			var formattedString = new StringBuilder("version=\"" + version + "\"");

			if (encoding.Length > 0)
			{
				formattedString.Append(" encoding=\"");
				formattedString.Append(encoding);
				formattedString.Append("\"");
			}

			if (standalone.Length > 0)
			{
				formattedString.Append(" standalone=\"");
				formattedString.Append(standalone);
				formattedString.Append("\"");
			}

			string formattedStr = formattedString.ToString();
			// The name "xml" makes the writer emit this as the XML declaration, which belongs at
			// the start of the document.
			_writer.WriteProcessingInstruction("xml", formattedStr);
		}
		#endregion // WriteXmlDeclaration

		#endregion // Raw XML
	}
}
