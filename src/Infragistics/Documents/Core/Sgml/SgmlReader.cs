using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace Infragistics.Documents.Core.Sgml
{
	/// <summary>
	/// Reads markup that is SGML-like rather than well-formed XML (the legacy VML drawings of Office
	/// documents) as XML: HTML elements without content (br, hr, ...) are closed at once, other elements
	/// left open are closed where an enclosing element ends or at the end of the input, end tags that close nothing are dropped, attribute values without quotes or without a
	/// value get them, and HTML character entities and stray ampersands are written as XML can read them.
	/// The repaired markup is then read by an ordinary <see cref="XmlReader"/>.
	/// </summary>
	internal class SgmlReader : XmlReader
	{
		#region Member Variables

		private XmlReader _reader;
		private XmlNameTable _nameTable = new NameTable();

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// The markup to read.
		/// </summary>
		public TextReader InputStream { get; set; }

		private XmlReader Reader
		{
			get
			{
				if (_reader == null)
				{
					string markup = this.InputStream != null ? this.InputStream.ReadToEnd() : string.Empty;

					XmlReaderSettings settings = new XmlReaderSettings();
					settings.ConformanceLevel = ConformanceLevel.Fragment;
					settings.DtdProcessing = DtdProcessing.Ignore;
					settings.IgnoreComments = true;
					settings.IgnoreProcessingInstructions = true;
					settings.NameTable = _nameTable;

					_reader = XmlReader.Create(new StringReader(Repair(markup)), settings);
				}

				return _reader;
			}
		}

		#endregion // Properties

		#region Repair

		private static readonly Dictionary<string, int> HtmlEntities = new Dictionary<string, int>(StringComparer.Ordinal)
		{
			{ "nbsp", 160 }, { "copy", 169 }, { "reg", 174 }, { "trade", 8482 }, { "hellip", 8230 },
			{ "mdash", 8212 }, { "ndash", 8211 }, { "lsquo", 8216 }, { "rsquo", 8217 }, { "ldquo", 8220 },
			{ "rdquo", 8221 }, { "bull", 8226 }, { "euro", 8364 }, { "deg", 176 }, { "middot", 183 },
		};

		// HTML elements that never have content or an end tag.
		private static readonly HashSet<string> VoidElements = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
		{
			"area", "base", "br", "col", "hr", "img", "input", "link", "meta", "param", "wbr",
		};

		/// <summary>
		/// Rewrites the markup as well-formed XML.
		/// </summary>
		internal static string Repair(string markup)
		{
			StringBuilder output = new StringBuilder(markup.Length + 64);
			Stack<string> open = new Stack<string>();
			int i = 0;

			while (i < markup.Length)
			{
				char c = markup[i];

				if (c == '<')
				{
					if (string.CompareOrdinal(markup, i, "<!--", 0, 4) == 0)
					{
						i = CopyThrough(markup, i, "-->", output);
						continue;
					}

					if (string.CompareOrdinal(markup, i, "<![CDATA[", 0, 9) == 0)
					{
						i = CopyThrough(markup, i, "]]>", output);
						continue;
					}

					if (i + 1 < markup.Length && (markup[i + 1] == '?' || markup[i + 1] == '!'))
					{
						// Declarations and processing instructions carry nothing the reader needs.
						int end = markup.IndexOf('>', i);
						i = end < 0 ? markup.Length : end + 1;
						continue;
					}

					if (i + 1 < markup.Length && markup[i + 1] == '/')
					{
						int end = markup.IndexOf('>', i);
						if (end < 0)
							end = markup.Length - 1;

						string name = markup.Substring(i + 2, end - i - 2).Trim();
						if (open.Contains(name))
						{
							while (open.Count > 0)
							{
								string top = open.Pop();
								output.Append("</").Append(top).Append('>');
								if (top == name)
									break;
							}
						}

						i = end + 1;
						continue;
					}

					if (i + 1 < markup.Length && IsNameStart(markup[i + 1]))
					{
						i = RepairStartTag(markup, i, output, open);
						continue;
					}

					output.Append("&lt;");
					i++;
					continue;
				}

				if (c == '&')
				{
					i = RepairEntity(markup, i, output);
					continue;
				}

				if (c == '>')
					output.Append("&gt;");
				else if (XmlConvert.IsXmlChar(c) || char.IsSurrogate(c) || c == '\t' || c == '\r' || c == '\n')
					output.Append(c);

				i++;
			}

			while (open.Count > 0)
				output.Append("</").Append(open.Pop()).Append('>');

			return output.ToString();
		}

		private static int CopyThrough(string markup, int start, string terminator, StringBuilder output)
		{
			int end = markup.IndexOf(terminator, start, StringComparison.Ordinal);
			end = end < 0 ? markup.Length : end + terminator.Length;
			output.Append(markup, start, end - start);
			return end;
		}

		private static bool IsNameStart(char c)
		{
			return char.IsLetter(c) || c == '_' || c == ':';
		}

		private static bool IsNameChar(char c)
		{
			return char.IsLetterOrDigit(c) || c == '_' || c == ':' || c == '-' || c == '.';
		}

		private static int RepairStartTag(string markup, int start, StringBuilder output, Stack<string> open)
		{
			int i = start + 1;
			int nameStart = i;
			while (i < markup.Length && IsNameChar(markup[i]))
				i++;

			string name = markup.Substring(nameStart, i - nameStart);
			output.Append('<').Append(name);

			HashSet<string> attributeNames = new HashSet<string>(StringComparer.Ordinal);
			bool selfClosing = false;

			while (i < markup.Length)
			{
				char c = markup[i];
				if (char.IsWhiteSpace(c))
				{
					i++;
					continue;
				}

				if (c == '>')
				{
					i++;
					break;
				}

				if (c == '/' && i + 1 < markup.Length && markup[i + 1] == '>')
				{
					selfClosing = true;
					i += 2;
					break;
				}

				if (IsNameStart(c) == false)
				{
					i++;
					continue;
				}

				int attributeStart = i;
				while (i < markup.Length && IsNameChar(markup[i]))
					i++;

				string attributeName = markup.Substring(attributeStart, i - attributeStart);
				string value = attributeName;

				int j = i;
				while (j < markup.Length && char.IsWhiteSpace(markup[j]))
					j++;

				if (j < markup.Length && markup[j] == '=')
				{
					j++;
					while (j < markup.Length && char.IsWhiteSpace(markup[j]))
						j++;

					if (j < markup.Length && (markup[j] == '"' || markup[j] == '\''))
					{
						char quote = markup[j];
						int end = markup.IndexOf(quote, j + 1);
						if (end < 0)
							end = markup.Length;

						value = markup.Substring(j + 1, end - j - 1);
						i = Math.Min(end + 1, markup.Length);
					}
					else
					{
						int end = j;
						while (end < markup.Length && char.IsWhiteSpace(markup[end]) == false && markup[end] != '>' &&
							(markup[end] != '/' || end + 1 >= markup.Length || markup[end + 1] != '>'))
							end++;

						value = markup.Substring(j, end - j);
						i = end;
					}
				}

				// A repeated attribute keeps its first value, as XML allows only one.
				if (attributeNames.Add(attributeName))
				{
					output.Append(' ').Append(attributeName).Append("=\"");
					AppendAttributeValue(value, output);
					output.Append('"');
				}
			}

			if (selfClosing || VoidElements.Contains(name))
			{
				output.Append("/>");
			}
			else
			{
				output.Append('>');
				open.Push(name);
			}

			return i;
		}

		private static void AppendAttributeValue(string value, StringBuilder output)
		{
			for (int i = 0; i < value.Length; i++)
			{
				char c = value[i];
				switch (c)
				{
					case '<':
						output.Append("&lt;");
						break;
					case '"':
						output.Append("&quot;");
						break;
					case '&':
						i = RepairEntity(value, i, output) - 1;
						break;
					default:
						if (XmlConvert.IsXmlChar(c) || char.IsSurrogate(c))
							output.Append(c);
						break;
				}
			}
		}

		/// <summary>
		/// Copies an XML entity or character reference, replaces a known HTML entity by its character
		/// reference, and escapes any other ampersand.
		/// </summary>
		private static int RepairEntity(string markup, int start, StringBuilder output)
		{
			int end = markup.IndexOf(';', start);
			if (end > start + 1 && end - start <= 10)
			{
				string entity = markup.Substring(start + 1, end - start - 1);
				bool isReference = entity[0] == '#' ? entity.Length > 1 : true;
				for (int k = entity[0] == '#' ? 1 : 0; k < entity.Length && isReference; k++)
					isReference = char.IsLetterOrDigit(entity[k]);

				if (isReference)
				{
					int code;
					if (entity[0] == '#' || entity == "amp" || entity == "lt" || entity == "gt" || entity == "quot" || entity == "apos")
						output.Append('&').Append(entity).Append(';');
					else if (HtmlEntities.TryGetValue(entity, out code))
						output.Append("&#").Append(code).Append(';');
					else
						output.Append("&amp;").Append(entity).Append(';');

					return end + 1;
				}
			}

			output.Append("&amp;");
			return start + 1;
		}

		#endregion // Repair

		#region XmlReader

		public override int AttributeCount { get { return this.Reader.AttributeCount; } }
		public override string BaseURI { get { return this.Reader.BaseURI; } }
		public override int Depth { get { return this.Reader.Depth; } }
		public override bool EOF { get { return this.Reader.EOF; } }
		public override bool IsEmptyElement { get { return this.Reader.IsEmptyElement; } }
		public override string LocalName { get { return this.Reader.LocalName; } }
		public override string NamespaceURI { get { return this.Reader.NamespaceURI; } }
		public override XmlNameTable NameTable { get { return _nameTable; } }
		public override XmlNodeType NodeType { get { return this.Reader.NodeType; } }
		public override string Prefix { get { return this.Reader.Prefix; } }
		public override ReadState ReadState { get { return _reader == null ? ReadState.Initial : _reader.ReadState; } }
		public override string Value { get { return this.Reader.Value; } }

		public override string GetAttribute(int i) { return this.Reader.GetAttribute(i); }
		public override string GetAttribute(string name) { return this.Reader.GetAttribute(name); }
		public override string GetAttribute(string name, string namespaceURI) { return this.Reader.GetAttribute(name, namespaceURI); }
		public override string LookupNamespace(string prefix) { return this.Reader.LookupNamespace(prefix); }
		public override bool MoveToAttribute(string name) { return this.Reader.MoveToAttribute(name); }
		public override bool MoveToAttribute(string name, string ns) { return this.Reader.MoveToAttribute(name, ns); }
		public override void MoveToAttribute(int i) { this.Reader.MoveToAttribute(i); }
		public override bool MoveToElement() { return this.Reader.MoveToElement(); }
		public override bool MoveToFirstAttribute() { return this.Reader.MoveToFirstAttribute(); }
		public override bool MoveToNextAttribute() { return this.Reader.MoveToNextAttribute(); }
		public override bool Read() { return this.Reader.Read(); }
		public override bool ReadAttributeValue() { return this.Reader.ReadAttributeValue(); }
		public override void ResolveEntity() { this.Reader.ResolveEntity(); }

		protected override void Dispose(bool disposing)
		{
			if (disposing && _reader != null)
				((IDisposable)_reader).Dispose();

			base.Dispose(disposing);
		}

		#endregion // XmlReader
	}
}
