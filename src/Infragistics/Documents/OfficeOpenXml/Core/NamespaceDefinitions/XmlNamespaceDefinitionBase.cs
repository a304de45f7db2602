using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	/// <summary>
	/// Describes an xml namespace of the Office Open XML formats: the prefix it is written with and its
	/// URI, which may differ between the strict and the transitional conformance class. Element and
	/// attribute names in the code use the strict URI. The static members read and write the simple
	/// values of elements and attributes, in the invariant forms of XML Schema.
	/// </summary>
	internal abstract class XmlNamespaceDefinitionBase
	{
		#region PreserveSpaceMode

		/// <summary>
		/// Whether a written text element gets xml:space="preserve".
		/// </summary>
		public enum PreserveSpaceMode
		{
			/// <summary>The attribute is written when the text starts or ends with white space.</summary>
			PreserveWhenNeeded,
			/// <summary>The attribute is never written.</summary>
			None,
		}

		#endregion // PreserveSpaceMode

		protected XmlNamespaceDefinitionBase()
		{
		}

		public abstract string NamespacePrefix { get; }

		public abstract string GetNamespaceUri(ST_ConformanceClass conformance);

		/// <summary>
		/// The URI used in the strict conformance class, which element names in the code are built from.
		/// </summary>
		public string StrictNamespaceUri
		{
			get { return this.GetNamespaceUri(ST_ConformanceClass.strict); }
		}

		public override string ToString()
		{
			return this.NamespacePrefix + ": " + this.StrictNamespaceUri;
		}

		#region Enumerated attribute values

		/// <summary>
		/// The enumeration member an attribute value names; members whose value is a C# keyword or
		/// starts with a digit carry a leading underscore. A value that names no member gives
		/// <paramref name="defaultValue"/>.
		/// </summary>
		public static T ParseAttributeEnumValue<T>(string value, T defaultValue) where T : struct
		{
			if (string.IsNullOrEmpty(value) || IsInteger(value))
				return defaultValue;

			T result;
			if (Enum.TryParse(value, false, out result) || Enum.TryParse("_" + value, false, out result))
				return result;

			if (Enum.TryParse(value, true, out result) || Enum.TryParse("_" + value, true, out result))
				return result;

			return defaultValue;
		}

		/// <summary>
		/// The attribute value of an enumeration member: its name without a leading underscore.
		/// </summary>
		public static string GetEnumAttributeString<T>(T value) where T : struct
		{
			string name = value.ToString();
			return name.StartsWith("_", StringComparison.Ordinal) ? name.Substring(1) : name;
		}

		/// <summary>
		/// The attribute value of an optional enumeration value; null when there is none.
		/// </summary>
		public static string GetEnumAttributeString<T>(T? value) where T : struct
		{
			return value.HasValue ? GetEnumAttributeString(value.Value) : null;
		}

		/// <summary>
		/// The attribute value of an enumeration value; a value that is no member of the enumeration is
		/// written as <paramref name="fallbackValue"/>.
		/// </summary>
		public static string GetEnumAttributeString<T>(T value, T fallbackValue) where T : struct
		{
			return GetEnumAttributeString(Enum.IsDefined(typeof(T), value) ? value : fallbackValue);
		}

		private static bool IsInteger(string value)
		{
			int start = value[0] == '-' || value[0] == '+' ? 1 : 0;
			if (start == value.Length)
				return false;

			for (int i = start; i < value.Length; i++)
			{
				if (char.IsDigit(value[i]) == false)
					return false;
			}

			return true;
		}

		/// <summary>
		/// The items of a white-space separated list (an XML Schema list type).
		/// </summary>
		public static List<T> ParseList<T>(string value, Func<string, T> parseItem)
		{
			List<T> items = new List<T>();
			if (value == null)
				return items;

			foreach (string item in value.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
				items.Add(parseItem(item));

			return items;
		}

		#endregion // Enumerated attribute values

		#region Escaped strings

		/// <summary>
		/// Escapes a string as an ECMA-376 ST_Xstring: a character XML cannot hold is written as _xHHHH_
		/// (its UTF-16 code in hexadecimal), and an underscore that starts such a sequence in the text
		/// itself is written as _x005F_.
		/// </summary>
		protected static string EscapeVString(string value)
		{
			if (string.IsNullOrEmpty(value))
				return value;

			System.Text.StringBuilder sb = null;
			for (int i = 0; i < value.Length; i++)
			{
				char c = value[i];
				string replacement = null;

				if (c == '_' && IsEscapeSequence(value, i))
					replacement = "_x005F_";
				else if (IsValidXmlChar(value, i) == false)
					replacement = "_x" + ((int)c).ToString("X4", CultureInfo.InvariantCulture) + "_";

				if (replacement != null && sb == null)
					sb = new System.Text.StringBuilder(value, 0, i, value.Length + 16);

				if (sb != null)
				{
					if (replacement != null)
						sb.Append(replacement);
					else
						sb.Append(c);
				}
			}

			return sb != null ? sb.ToString() : value;
		}

		/// <summary>
		/// Reverses <see cref="EscapeVString"/>. When <paramref name="strict"/> is true a sequence that
		/// starts like an escape but is not one throws; otherwise it is kept as text.
		/// </summary>
		protected static string UnescapeVString(string value, bool strict)
		{
			if (string.IsNullOrEmpty(value) || value.IndexOf("_x", StringComparison.Ordinal) < 0)
				return value;

			System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
			int i = 0;
			while (i < value.Length)
			{
				if (value[i] == '_' && IsEscapeSequence(value, i))
				{
					sb.Append((char)int.Parse(value.Substring(i + 2, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
					i += 7;
					continue;
				}

				if (strict && value[i] == '_' && i + 1 < value.Length && value[i + 1] == 'x')
					throw new FormatException(string.Format(CultureInfo.InvariantCulture, "Invalid escape sequence at position {0} of '{1}'.", i, value));

				sb.Append(value[i]);
				i++;
			}

			return sb.ToString();
		}

		private static bool IsEscapeSequence(string value, int index)
		{
			if (index + 7 > value.Length || value[index + 1] != 'x' || value[index + 6] != '_')
				return false;

			for (int i = index + 2; i < index + 6; i++)
			{
				if (Uri.IsHexDigit(value[i]) == false)
					return false;
			}

			return true;
		}

		private static bool IsValidXmlChar(string value, int index)
		{
			char c = value[index];

			if (char.IsHighSurrogate(c))
				return index + 1 < value.Length && char.IsLowSurrogate(value[index + 1]);

			if (char.IsLowSurrogate(c))
				return index > 0 && char.IsHighSurrogate(value[index - 1]);

			return XmlConvert.IsXmlChar(c);
		}

		#endregion // Escaped strings

		#region Text elements

		/// <summary>
		/// The text of the current element.
		/// </summary>
		public static void ReadXmlStringElement(XmlPartManagerBase partManager, string strictElementName, out string value, PreserveSpaceMode preserveSpaceMode = PreserveSpaceMode.PreserveWhenNeeded)
		{
			value = partManager.XmlReadManager.CurrentElementValue ?? string.Empty;
		}

		/// <summary>
		/// Starts the element and writes its text; the caller ends the element. An extra attribute is
		/// written when given.
		/// </summary>
		public static void WriteXmlStringElement(XmlPartManagerBase partManager, string strictElementName, string defaultPrefix, string value, AttributeValue? attribute = null, PreserveSpaceMode preserveSpaceMode = PreserveSpaceMode.PreserveWhenNeeded)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(strictElementName, defaultPrefix);

			if (attribute.HasValue)
			{
				QualifiedNameInfo name = attribute.Value.AttributeName;
				writeManager.WriteAttribute(name.Prefix, name.LocalName, name.NamespaceURI, attribute.Value.Value);
			}

			if (value == null)
				return;

			if (preserveSpaceMode == PreserveSpaceMode.PreserveWhenNeeded && value.Length > 0 &&
				(char.IsWhiteSpace(value[0]) || char.IsWhiteSpace(value[value.Length - 1])))
			{
				writeManager.WriteAttribute("xml", "space", "http://www.w3.org/XML/1998/namespace", "preserve");
			}

			writeManager.WriteValue(value);
		}

		#endregion // Text elements

		#region Number elements

		private static string ReadValue(XmlPartManagerBase partManager)
		{
			return (partManager.XmlReadManager.CurrentElementValue ?? string.Empty).Trim();
		}

		private static void WriteValue(XmlPartManagerBase partManager, string strictElementName, string defaultPrefix, string value)
		{
			partManager.XmlWriteManager.WriteStartElement(strictElementName, defaultPrefix);
			partManager.XmlWriteManager.WriteValue(value);
		}

		public static void ReadXmlByteElement(XmlPartManagerBase partManager, string strictElementName, out sbyte value)
		{
			value = XmlConvert.ToSByte(ReadValue(partManager));
		}

		public static void WriteXmlByteElement(XmlPartManagerBase partManager, string strictElementName, string defaultPrefix, sbyte value)
		{
			WriteValue(partManager, strictElementName, defaultPrefix, XmlConvert.ToString(value));
		}

		public static void ReadXmlShortElement(XmlPartManagerBase partManager, string strictElementName, out short value)
		{
			value = XmlConvert.ToInt16(ReadValue(partManager));
		}

		public static void WriteXmlShortElement(XmlPartManagerBase partManager, string strictElementName, string defaultPrefix, short value)
		{
			WriteValue(partManager, strictElementName, defaultPrefix, XmlConvert.ToString(value));
		}

		public static void ReadXmlIntElement(XmlPartManagerBase partManager, string strictElementName, out int value)
		{
			value = XmlConvert.ToInt32(ReadValue(partManager));
		}

		public static void WriteXmlIntElement(XmlPartManagerBase partManager, string strictElementName, string defaultPrefix, int value)
		{
			WriteValue(partManager, strictElementName, defaultPrefix, XmlConvert.ToString(value));
		}

		public static void ReadXmlLongElement(XmlPartManagerBase partManager, string strictElementName, out long value)
		{
			value = XmlConvert.ToInt64(ReadValue(partManager));
		}

		public static void WriteXmlLongElement(XmlPartManagerBase partManager, string strictElementName, string defaultPrefix, long value)
		{
			WriteValue(partManager, strictElementName, defaultPrefix, XmlConvert.ToString(value));
		}

		public static void ReadXmlUnsignedByteElement(XmlPartManagerBase partManager, string strictElementName, out byte value)
		{
			value = XmlConvert.ToByte(ReadValue(partManager));
		}

		public static void WriteXmlUnsignedByteElement(XmlPartManagerBase partManager, string strictElementName, string defaultPrefix, byte value)
		{
			WriteValue(partManager, strictElementName, defaultPrefix, XmlConvert.ToString(value));
		}

		public static void ReadXmlUnsignedShortElement(XmlPartManagerBase partManager, string strictElementName, out ushort value)
		{
			value = XmlConvert.ToUInt16(ReadValue(partManager));
		}

		public static void WriteXmlUnsignedShortElement(XmlPartManagerBase partManager, string strictElementName, string defaultPrefix, ushort value)
		{
			WriteValue(partManager, strictElementName, defaultPrefix, XmlConvert.ToString(value));
		}

		public static void ReadXmlUnsignedIntElement(XmlPartManagerBase partManager, string strictElementName, out uint value)
		{
			value = XmlConvert.ToUInt32(ReadValue(partManager));
		}

		public static void WriteXmlUnsignedIntElement(XmlPartManagerBase partManager, string strictElementName, string defaultPrefix, uint value)
		{
			WriteValue(partManager, strictElementName, defaultPrefix, XmlConvert.ToString(value));
		}

		public static void ReadXmlUnsignedLongElement(XmlPartManagerBase partManager, string strictElementName, out ulong value)
		{
			value = XmlConvert.ToUInt64(ReadValue(partManager));
		}

		public static void WriteXmlUnsignedLongElement(XmlPartManagerBase partManager, string strictElementName, string defaultPrefix, ulong value)
		{
			WriteValue(partManager, strictElementName, defaultPrefix, XmlConvert.ToString(value));
		}

		public static void ReadXmlFloatElement(XmlPartManagerBase partManager, string strictElementName, out float value)
		{
			value = XmlConvert.ToSingle(ReadValue(partManager));
		}

		public static void WriteXmlFloatElement(XmlPartManagerBase partManager, string strictElementName, string defaultPrefix, float value)
		{
			WriteValue(partManager, strictElementName, defaultPrefix, XmlConvert.ToString(value));
		}

		public static void ReadXmlDoubleElement(XmlPartManagerBase partManager, string strictElementName, out double value)
		{
			value = XmlConvert.ToDouble(ReadValue(partManager));
		}

		public static void WriteXmlDoubleElement(XmlPartManagerBase partManager, string strictElementName, string defaultPrefix, double value)
		{
			WriteValue(partManager, strictElementName, defaultPrefix, XmlConvert.ToString(value));
		}

		public static void ReadXmlDecimalElement(XmlPartManagerBase partManager, string strictElementName, out decimal value)
		{
			value = XmlConvert.ToDecimal(ReadValue(partManager));
		}

		public static void WriteXmlDecimalElement(XmlPartManagerBase partManager, string strictElementName, string defaultPrefix, decimal value)
		{
			WriteValue(partManager, strictElementName, defaultPrefix, XmlConvert.ToString(value));
		}

		#endregion // Number elements
	}
}
