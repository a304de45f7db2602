using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Reads an xml part element by element for a <see cref="XmlPartManagerBase"/>. While an element's
	/// callback runs, the Current* members describe that element: its name, its attributes and, for an
	/// element that holds only text, that text.
	/// </summary>
	internal class XmlReadManager
	{
		#region Nested types

		internal sealed class ElementInfo
		{
			public QualifiedNameInfo Name;
			public string StrictName;
			public List<AttributeValue> Attributes;
			public string Value;
			public int Index;
			public int ChildCount;
			public int Depth;
			public int ContextStackCount;
			public bool IsEndPending;
			public bool FastLoadingForDescendants;
			public List<string> RequiredNamespaces;
		}

		#endregion // Nested types

		#region Member Variables

		private readonly XmlPartManagerBase _partManager;
		private readonly XmlReader _reader;
		private readonly List<ElementInfo> _openElements = new List<ElementInfo>();
		private ElementInfo _currentElement;
		private int _rootElementCount;
		private bool _isReaderOnUnreadNode;

		#endregion // Member Variables

		#region Constructor

		public XmlReadManager(XmlPartManagerBase partManager, XmlReader reader)
		{
			_partManager = partManager;
			_reader = reader;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The attributes of the current element, namespace declarations excluded.
		/// </summary>
		public List<AttributeValue> CurrentElementAttributes
		{
			get { return _currentElement != null ? _currentElement.Attributes : new List<AttributeValue>(); }
		}

		/// <summary>
		/// The zero-based position of the current element among the elements of its parent; -1 for the
		/// root element.
		/// </summary>
		public int CurrentElementIndex
		{
			get
			{
				if (_currentElement == null || _openElements.IndexOf(_currentElement) <= 0)
					return -1;

				return _currentElement.Index;
			}
		}

		public QualifiedNameInfo CurrentElementName
		{
			get { return _currentElement != null ? _currentElement.Name : QualifiedNameInfo.Empty; }
		}

		/// <summary>
		/// The text of the current element when it holds only text (an empty string for an empty element);
		/// null when it has child elements.
		/// </summary>
		public string CurrentElementValue
		{
			get { return _currentElement != null ? _currentElement.Value : null; }
		}

		internal ElementInfo CurrentElement
		{
			get { return _currentElement; }
		}

		/// <summary>
		/// The namespace URI of the current element as the file spells it.
		/// </summary>
		public string NamespaceUriRaw
		{
			get { return _currentElement != null ? _currentElement.Name.NamespaceURI : null; }
		}

		internal bool IsInFastLoadingDescendants
		{
			get
			{
				for (int i = _openElements.Count - 2; i >= 0; i--)
				{
					if (_openElements[i].FastLoadingForDescendants)
						return true;
				}

				return false;
			}
		}

		/// <summary>
		/// True when the innermost markup-compatibility branch that encloses the current element is an mc:Choice
		/// (not the Fallback).
		/// </summary>
		public bool IsInAlternateContentChoice
		{
			get
			{
				for (int i = _openElements.Count - 1; i >= 0; i--)
				{
					ElementInfo element = _openElements[i];
					if (element == _currentElement)
						continue;

					if (element.StrictName == NamespaceDefinitions.MarkupCompatibility2006.Choice)
						return true;

					if (element.StrictName == NamespaceDefinitions.MarkupCompatibility2006.Fallback ||
						element.StrictName == NamespaceDefinitions.MarkupCompatibility2006.AlternateContent)
						return false;
				}

				return false;
			}
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// True when an element that encloses the current element has the given strict name.
		/// </summary>
		public bool HasParent(string strictElementName)
		{
			int currentIndex = _openElements.IndexOf(_currentElement);
			for (int i = currentIndex - 1; i >= 0; i--)
			{
				if (_openElements[i].StrictName == strictElementName)
					return true;
			}

			return false;
		}

		/// <summary>
		/// The content of the mc:Choice being read cannot be used: the mc:AlternateContent element counts as having
		/// no branch taken, so its next Choice whose namespaces are known, or else its Fallback, is read too.
		/// </summary>
		public void MarkCurrentAlternateContentChoiceUnsupported()
		{
			XmlPartManagerBase.AlternateContentState state = _partManager.ContextStack.Get<XmlPartManagerBase.AlternateContentState>();
			if (state != null)
				state.IsBranchTaken = false;
		}

		/// <summary>
		/// The descendants of the current element are read without asking the part manager what to do
		/// with elements it has no callback for; they are passed over and their children read.
		/// </summary>
		public void UseFastLoadingForDescendants()
		{
			if (_currentElement != null)
				_currentElement.FastLoadingForDescendants = true;
		}

		/// <summary>
		/// Moves to the next element start or end. Returns false at the end of the part.
		/// </summary>
		internal bool ReadNext(out bool isElementStart)
		{
			isElementStart = false;

			// An element whose end was already seen while reading its text ends now.
			ElementInfo top = _openElements.Count > 0 ? _openElements[_openElements.Count - 1] : null;
			if (top != null && top.IsEndPending)
			{
				_currentElement = top;
				_openElements.RemoveAt(_openElements.Count - 1);
				return true;
			}

			while (true)
			{
				if (_isReaderOnUnreadNode)
					_isReaderOnUnreadNode = false;
				else if (_reader.Read() == false)
					return false;

				switch (_reader.NodeType)
				{
					case XmlNodeType.Element:
						this.ReadElementStart();
						isElementStart = true;
						return true;

					case XmlNodeType.EndElement:
						if (_openElements.Count == 0)
							continue;

						_currentElement = _openElements[_openElements.Count - 1];
						_openElements.RemoveAt(_openElements.Count - 1);
						return true;
				}
			}
		}

		private void ReadElementStart()
		{
			ElementInfo parent = _openElements.Count > 0 ? _openElements[_openElements.Count - 1] : null;

			ElementInfo element = new ElementInfo();
			element.Name = new QualifiedNameInfo(_reader.Prefix, _reader.NamespaceURI, _reader.LocalName);
			element.StrictName = element.Name.GetStrictQualifiedName(_partManager.DocumentManager);
			element.Depth = _reader.Depth;
			element.Attributes = new List<AttributeValue>();
			element.Index = parent != null ? parent.ChildCount++ : _rootElementCount++;
			element.ContextStackCount = _partManager.ContextStack.Count;

			bool isEmpty = _reader.IsEmptyElement;

			if (_reader.MoveToFirstAttribute())
			{
				do
				{
					if (_reader.Prefix == "xmlns" || (_reader.Prefix.Length == 0 && _reader.LocalName == "xmlns"))
						continue;

					element.Attributes.Add(new AttributeValue(_reader.Prefix, _reader.NamespaceURI.Length == 0 ? null : _reader.NamespaceURI, _reader.LocalName, _reader.Value));

					// The markup-compatibility Requires attribute names prefixes; they are resolved here,
					// while the declarations in scope are known.
					if (_reader.LocalName == "Requires" && _reader.NamespaceURI.Length == 0)
					{
						element.RequiredNamespaces = new List<string>();
						foreach (string prefix in _reader.Value.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
							element.RequiredNamespaces.Add(_reader.LookupNamespace(prefix));
					}
				}
				while (_reader.MoveToNextAttribute());

				_reader.MoveToElement();
			}

			_openElements.Add(element);
			_currentElement = element;

			if (isEmpty)
			{
				element.Value = string.Empty;
				element.IsEndPending = true;
				return;
			}

			// The text of an element that holds only text is read now, so the callback can see it.
			StringBuilder text = null;
			while (_reader.Read())
			{
				switch (_reader.NodeType)
				{
					case XmlNodeType.Text:
					case XmlNodeType.CDATA:
					case XmlNodeType.Whitespace:
					case XmlNodeType.SignificantWhitespace:
						if (text == null)
							text = new StringBuilder();
						text.Append(_reader.Value);
						continue;

					case XmlNodeType.EndElement:
						element.Value = text != null ? text.ToString() : string.Empty;
						element.IsEndPending = true;
						return;

					case XmlNodeType.Element:
						element.Value = null;
						_isReaderOnUnreadNode = true;
						return;
				}
			}
		}

		/// <summary>
		/// Passes over the children of the current element (which must have just started); its end is
		/// reported by the next <see cref="ReadNext"/>.
		/// </summary>
		internal void SkipChildren()
		{
			ElementInfo element = _currentElement;
			if (element.IsEndPending)
				return;

			while (true)
			{
				if (_isReaderOnUnreadNode)
					_isReaderOnUnreadNode = false;
				else if (_reader.Read() == false)
					return;

				if (_reader.NodeType == XmlNodeType.EndElement && _reader.Depth == element.Depth)
				{
					element.IsEndPending = true;
					return;
				}
			}
		}

		/// <summary>
		/// Reads the current element (which must have just started) with all its descendants into an
		/// <see cref="UnknownElementCache"/>. Its end is reported by the next <see cref="ReadNext"/>.
		/// </summary>
		internal UnknownElementCache ReadCurrentElementAsCache()
		{
			ElementInfo element = _currentElement;
			UnknownElementCache cache = CreateCache(element);

			if (element.IsEndPending)
				return cache;

			Stack<UnknownElementCache> caches = new Stack<UnknownElementCache>();
			caches.Push(cache);

			bool isStart;
			while (this.ReadNext(out isStart))
			{
				if (isStart)
				{
					UnknownElementCache child = CreateCache(_currentElement);
					caches.Peek().Children.Add(child);
					caches.Push(child);
				}
				else
				{
					caches.Pop();
					if (_currentElement == element)
					{
						// The end of the cached element itself is reported again to the caller.
						_openElements.Add(element);
						element.IsEndPending = true;
						break;
					}
				}
			}

			_currentElement = element;
			return cache;
		}

		private static UnknownElementCache CreateCache(ElementInfo element)
		{
			UnknownElementCache cache = new UnknownElementCache(element.Name, element.Value);
			foreach (AttributeValue attribute in element.Attributes)
				cache.Attributes.Add(attribute);

			return cache;
		}

		/// <summary>
		/// The XML text of a cached element and its descendants.
		/// </summary>
		internal static string ToXml(UnknownElementCache cache)
		{
			StringBuilder sb = new StringBuilder();
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.OmitXmlDeclaration = true;
			settings.ConformanceLevel = ConformanceLevel.Fragment;

			using (XmlWriter writer = XmlWriter.Create(sb, settings))
				WriteCache(writer, cache);

			return sb.ToString();
		}

		private static void WriteCache(XmlWriter writer, UnknownElementCache cache)
		{
			QualifiedNameInfo name = cache.ElementName;
			writer.WriteStartElement(name.Prefix, name.LocalName, name.NamespaceURI ?? string.Empty);

			if (cache.HasAttributes)
			{
				foreach (AttributeValue attribute in cache.Attributes)
				{
					QualifiedNameInfo attributeName = attribute.AttributeName;
					writer.WriteAttributeString(attributeName.Prefix, attributeName.LocalName, attributeName.NamespaceURI, attribute.Value);
				}
			}

			if (cache.HasChildren)
			{
				foreach (UnknownElementCache child in cache.Children)
					WriteCache(writer, child);
			}
			else if (string.IsNullOrEmpty(cache.Value) == false)
			{
				writer.WriteString(cache.Value);
			}

			writer.WriteEndElement();
		}

		#endregion // Methods
	}
}
