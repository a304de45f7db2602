/*
 * Turns formatted markup text into a tree of nodes under a NodeRoot, and offers string helpers for
 * the code that reads and writes that markup. The static Parse creates a one-use Parser, which
 * drives an XmlTextReader through the text as a fragment. Each element becomes a node from
 * CreateNode, entity references become text or space nodes, and text runs become text nodes. A
 * running current_node follows start and end tags, so the nesting of the markup becomes the
 * nesting of the tree. The remaining static methods handle entity escaping, whitespace tests,
 * attribute and style appending, splitting, trimming and lenient number and enum parsing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Xml;

using Infragistics.Win;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Resources;

namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>
    /// Used to parse formatted text into a tree of nodes.
    /// </summary>
    /// <remarks>
    /// <p class="note"><b>Note:</b> This member or type is not intended to be called directly from your code.</p>
    /// </remarks>
    internal class Parser
    {
        internal const string VALUE_POSTFIX_POINT = "pt"; // units
        internal const string VALUE_POSTFIX_PIXEL = "px";
        internal const string VALUE_POSTFIX_PERCENT = "%";

        internal const string SPACE = " ";
        internal const char DOUBLE_QUOTE = '"';

        /// <summary>
        /// The tree built by the instance Parse; it is replaced by a new empty NodeRoot at the
        /// start of each parse, so an empty document still yields a root.
        /// </summary>
        NodeRoot root;
        string document;
        /// <summary>
        /// Reader shared between Parse and CreateNode; CreateNode reads the name and attributes of
        /// whatever element the reader is on, so it is only called while Parse sits on an Element
        /// node.
        /// </summary>
        XmlTextReader rr;

        internal const string NBSP = "nbsp";
        internal const string EDSP = "edsp";

        /// <summary>
        /// Private so that parsing goes through the static Parse, which uses each instance for a
        /// single document.
        /// </summary>
        private Parser(string document)
        {
            this.document = document;
        }

        internal static System.Globalization.CultureInfo CultureInfo
        {
            get
            {
                // Always the invariant culture, used by ToLower below so lower-casing does not
                // change with the user's locale.
                return System.Globalization.CultureInfo.InvariantCulture;
            }
        }

        internal static string NEW_LINE
        {
            get
            {
                return Environment.NewLine;
            }
        }

        #region Parsing

        // PUBLIC AND INTERNAL METHODS -----------------------------------------
        internal static NodeRoot Parse(string document)
        {
            // A fresh instance per call keeps root and the reader from being shared between
            // documents.
            Parser parser = new Parser(document);
            parser.Parse();

            return parser.root;
        }

        /// <summary>
        /// Collapses each run of whitespace to a single ' ' and turns any other whitespace char
        /// into ' '; for "a\t\tb" the first tab becomes ' ', the second is skipped, giving "a b".
        /// </summary>
        private static string NormalizeString(string str)
        {
            // The builder is made only when a change is needed, so input that is already normal
            // (such as "a b") is returned as the same string.
            System.Text.StringBuilder sb = null;
            bool wasWhite = false;

            for (int i = 0; i < str.Length; ++i)
            {
                char ch = str[i];
                bool isWhite = IsWhiteSpace(ch);
                if (isWhite)
                {
                    if (wasWhite || (' ' != ch))
                    {
                        // On the first change the builder is seeded with the i characters already
                        // passed, which are known to need no change.
                        if (null == sb)
                            sb = new System.Text.StringBuilder(str, 0, i, str.Length - 1);
                        // Skipping here leaves wasWhite true, so every later whitespace char in
                        // the same run is dropped as well.
                        if (wasWhite)
                            continue;
                        ch = ' ';
                    }
                }

                wasWhite = isWhite;

                if (null != sb)
                    sb.Append(ch);
            }

            if (null != sb)
                return sb.ToString();

            return str;
        }

        /// <summary>
        /// Text nodes are always appended to the end of the parent's children, so text keeps its
        /// document order.
        /// </summary>
        private static void AddTextNode(NodeBase parentNode, string text, bool normalize)
        {
            if (normalize)
                text = NormalizeString(text);

            parentNode.AddChildNode(new NodeText(text));
        }

        /// <summary>
        /// Maps an entity name to its text by scanning the even slots of Entities; a name not in
        /// the table gives null.
        /// </summary>
        internal static string FromEntityRef(string val)
        {
            for (int i = 0; i < Entities.Length; i += 2)
            {
                if (val == Entities[i])
                    return Entities[1 + i];
            }

            return null;
        }
        /// <summary>
        /// Reverse lookup over the odd slots; the first entry whose text matches wins, so table
        /// order decides between names that share a value.
        /// </summary>
        internal static string ToEntityRef(string val)
        {
            for (int i = 1; i < Entities.Length; i += 2)
            {
                if (val == Entities[i])
                {
                    return Entities[i - 1];
                }
            }
            return null;
        }

        /// <summary>
        /// Escapes with nbsp and edsp skipped, so their characters stay as they are in the text.
        /// </summary>
        internal static string EscapeText(string text)
        {
            return EscapeText(text, true);
        }

        internal static string EscapeText(string text, bool skipNBSP)
        {
            // "amp" comes first in the table, so an existing '&' is escaped before the other
            // entities add their own '&', and "<" becomes "&lt;" rather than "&amp;lt;".
            for (int i = 1; i < Entities.Length; i += 2)
            {
                // NBSP_INDEX and EBSP_INDEX are positions of entity names, hence the comparison
                // with i - 1 rather than i.
                if (!skipNBSP || (i - 1 != NBSP_INDEX && i - 1 != EBSP_INDEX)) // maintain whitespace in text boxes
                    text = text.Replace(Entities[i], "&" + Entities[i - 1] + ";");
            }
            return text;
        }

        /// <summary>
        /// Undoes EscapeText by walking the same table in the same order and replacing each
        /// "&amp;name;" with its text.
        /// </summary>
        internal static string UnescapeText(string text, bool skipNBSP)
        {
            for (int i = 1; i < Entities.Length; i += 2)
            {
                if (!skipNBSP || (i - 1 != NBSP_INDEX && i - 1 != EBSP_INDEX))
                    text = text.Replace("&" + Entities[i - 1] + ";", Entities[i]);
            }
            return text;
        }

        /// <summary>
        /// Positions of "nbsp" and "edsp" in Entities; if entries move, these must move with them
        /// or the skip logic will exclude the wrong entities.
        /// </summary>
        static int NBSP_INDEX = 2;
        static int EBSP_INDEX = 4;
        //DO NOT MODIFY THE Order of the following table entires without making the appropriate changes to EscapeText/UnescapeText above
        internal static readonly string[] Entities = 
			{
				"amp", "&",
				"nbsp", " ",
                "edsp", " ",
				"lt",  "<",
				"gt",  ">",
				"quot", "\"" 
			};

        /// <summary>
        /// Parses the xml fragment held in the document text.
        /// </summary>
        private void Parse()
        {
            this.root = new NodeRoot();

            if (this.document == null || this.document.Length == 0)
            {
                return;
            }

            document = CleanInvalidXmlChars(document);

            // Reading as an Element fragment lets the text hold several top-level elements and
            // bare text without one enclosing root tag.
            rr = new XmlTextReader(document, XmlNodeType.Element, null);

            rr.Normalization = true;
            // All whitespace is reported, so the spaces between tags reach the Whitespace case and
            // become text nodes (collapsed by NormalizeString).
            rr.WhitespaceHandling = WhitespaceHandling.All;

            NodeBase current_node = this.root;

            // current_node always points at the innermost open element, starting at root.
            while (rr.Read())
            {
                XmlNodeType node_type = rr.NodeType;

                switch (node_type)
                {
                    case XmlNodeType.Element:
                        NodeBase new_node = CreateNode();
                        current_node.AddChildNode(new_node);
                        // Only elements with content become current; a self-closing tag such as
                        // <br/> gets no EndElement, so descending into it would misplace every
                        // later node.
                        if (!rr.IsEmptyElement)
                        {
                            current_node = new_node;
                        }
                        continue;

                    case XmlNodeType.EntityReference:
                        string entRef = rr.Name;
                        string val = Parser.FromEntityRef(entRef);

                        // Names not in Entities give null and are dropped without adding a node.
                        if (val == null || val.Length <= 0) // maintain whitespace in text boxes
                            continue;

                        // Consecutive &nbsp; references grow one node instead of adding a new one,
                        // so "&nbsp;&nbsp;&nbsp;" gives a single node with SpaceCount 3.
                        if (Parser.NBSP == entRef)
                        {
                            if (current_node.LastChildNode is NodeNBSP)
                            {
                                NodeNBSP nbsp = (NodeNBSP)current_node.LastChildNode;
                                nbsp.SpaceCount++;
                            }
                            else
                            {
                                NodeNBSP nbsp = new NodeNBSP();
                                nbsp.SpaceCount = 1;
                                current_node.AddChildNode(nbsp);
                            }
                        }
                        else if (Parser.EDSP == entRef)
                        {
                            // Same merging as above for edsp, counted in a NodeEditSpace.
                            if (current_node.LastChildNode is NodeEditSpace)
                            {
                                NodeEditSpace ebsp = (NodeEditSpace)current_node.LastChildNode;
                                ebsp.SpaceCount++;
                            }
                            else
                            {
                                NodeEditSpace ebsp = new NodeEditSpace();
                                ebsp.SpaceCount = 1;
                                current_node.AddChildNode(ebsp);
                            }
                        }
                        else
                        {
                            // Other known entities, such as lt or amp, become plain text that is
                            // not normalized, so their characters are kept exactly.
                            AddTextNode(current_node, val, false);                            
                        }
                        continue;

                    case XmlNodeType.Text:
                    case XmlNodeType.CDATA:
                    case XmlNodeType.Whitespace:
                    case XmlNodeType.SignificantWhitespace:
                        // Text and whitespace nodes are whitespace-collapsed; CDATA content is
                        // added verbatim.
                        AddTextNode(current_node, rr.Value, !(XmlNodeType.CDATA == node_type));
                        continue;

                    case XmlNodeType.EndElement:
                        // A stray end tag with no open element would leave current_node null, so
                        // it falls back to root.
                        current_node = current_node.Parent;
                        if (current_node == null)
                            current_node = this.root;
                        break;
                }
            }
        }

        private NodeBase CreateNode()
        {
            // Tag names match without regard to case, so <B> and <b> both give a NodeBold.
            string tag = rr.Name.ToLower();

            NodeBase new_node;

            switch (tag)
            {
                case "a":
                    new_node = new NodeAnchor();
                    break;
                case "b":
                    new_node = new NodeBold();
                    break;
                case "br":
                    new_node = new NodeBreakLine();
                    break;
                case "em":
                    new_node = new NodeEmphasize();
                    break;
                case "font":
                    new_node = new NodeFont();
                    break;
                case "hr":
                    new_node = new NodeHR();
                    break;
                case "img":
                    new_node = new NodeImage();
                    break;
                case "i":
                    new_node = new NodeItalics();
                    break;
                case "p":
                    new_node = new NodeParagraph();
                    break;
                case null:
                    new_node = new NodeRoot();
                    break;
                case "span":
                    new_node = new NodeSpan();
                    break;
                case "strong":
                    new_node = new NodeStrong();
                    break;
                case "u":
                    new_node = new NodeUnderline();
                    break;
                case "s":
                    new_node = new NodeStrikeout();
                    break;
                case "sub":
                    new_node = new NodeSubcript();
                    break;
                case "sup":
                    new_node = new NodeSuperscript();
                    break;
                default:
                    // Any tag not listed here still gets a node (NodeUnknown), so its children are
                    // kept in the tree.
                    new_node = new NodeUnknown();
                    break;
            }

            if (rr.HasAttributes)
            {
                new_node.ReadAttributes(rr);
                // ReadAttributes may leave the reader on an attribute; moving back to the element
                // is needed so that Parse's IsEmptyElement check afterwards applies to the element
                // itself.
                rr.MoveToElement();
            }

            return new_node;
        }

        private static string CleanInvalidXmlChars(string text)
        {
            // Removes every 0x1F control character before the text reaches the XML reader.
            string re = @"[\x1f]";
            string cleanString = Regex.Replace(text, re, string.Empty);
            return cleanString;
        }
        #endregion
        #region Added from Utils.cs

        #region These methods were added from the Utils

        internal static bool IsWhiteSpace(string text)
        {
            return IsWhiteSpace(text, 0, text.Length);
        }

        /// <summary>
        /// Checks the chars from index through index + length - 1; a zero-length range returns
        /// true, so an empty string counts as whitespace.
        /// </summary>
        internal static bool IsWhiteSpace(string text, int index, int length)
        {
            int endIndex = index + length - 1;
            for (int x = index; x <= endIndex; x++)
                if (!IsWhiteSpace(text, x))
                    return false;

            return true;
        }

        /// <summary>
        /// Null or empty text counts as not ending with a space, unlike IsWhiteSpace(string).
        /// </summary>
        internal static bool EndsWithSpace(string text)
        {
            if (text != null && text.Length > 0)
                return IsWhiteSpace(text, text.Length - 1);
            return false;
        }

        internal static bool BeginsWithSpace(string text)
        {
            if (text != null && text.Length > 0)
                return IsWhiteSpace(text, 0);
            return false;
        }

        internal static bool IsWhiteSpace(string text, int index)
        {
            return IsWhiteSpace(text[index]);
        }

        internal static bool IsWhiteSpace(char c)
        {
            return char.IsWhiteSpace(c);
        }

        internal static string EscapeAttributeValue(string attributeValue)
        {
            // Returns its argument unchanged, so AppendAttribute writes the value exactly as given
            // between the quotes.
            return attributeValue;
        }

        internal static string EscapeAttributeName(string attributeName)
        {
            return attributeName;
        }

        internal static void AppendAttribute(StringBuilder sb, string attributeName, string attributeValue)
        {
            AppendAttribute(false, sb, attributeName, attributeValue);
        }

        internal static void AppendAttribute(bool allowEmptyValue, StringBuilder sb, string attributeName, string attributeValue)
        {
            AppendAttribute(allowEmptyValue, sb, attributeName, attributeValue, true);
        }

        internal static void AppendAttribute(StringBuilder sb, string attributeName, string attributeValue, bool prependSpace)
        {
            AppendAttribute(false, sb, attributeName, attributeValue, prependSpace);
        }

        /// <summary>
        /// Writes [space]name="value"; nothing is written when the name is null or empty, or when
        /// the value is null or empty and allowEmptyValue is false.
        /// </summary>
        internal static void AppendAttribute(bool allowEmptyValue, StringBuilder sb, string attributeName, string attributeValue, bool prependSpace)
        {
            if (((attributeValue == null || attributeValue.Length == 0) && !allowEmptyValue) ||
                attributeName == null || attributeName.Length == 0)
                return;

            if (prependSpace)
                sb.Append(' ');

            sb.Append(EscapeAttributeName(attributeName));
            sb.Append('=');

            sb.Append('"');
            sb.Append(EscapeAttributeValue(attributeValue));
            sb.Append('"');
        }

        /// <summary>
        /// Adds "name:value;" only when both parts are non-empty, putting a space after an earlier
        /// ';', so "color:red;" plus a font-size entry becomes "color:red; font-size:10pt;".
        /// </summary>
        internal static void AppendStyleAttribute(StringBuilder sb, string name, string value)
        {
            if (name != null && name.Length > 0 &&
                value != null && value.Length > 0)
            {
                int sbLength = sb.Length;
                if (sbLength > 0 && ';' == sb[sbLength - 1])
                    sb.Append(' ');

                sb.Append(name)
                    .Append(':')
                    .Append(value);

                sb.Append(';');
            }
        }

        internal static void AppendStyleAttribute(StringBuilder sb, string name, Color color)
        {
            // The color is turned into text by NodeFont.ConvertToString and then goes through the
            // same empty check as any other value.
            string colorString = NodeFont.ConvertToString(color);
            AppendStyleAttribute(sb, name, colorString);
        }

        internal static bool StringEquals(string aa, string bb)
        {
            return StringEquals(aa, bb, false);
        }

        internal static bool StringEquals(string aa, string bb, bool caseInsensitive)
        {
            // Compares under the current culture, with case ignored only when asked;
            // string.Compare treats two nulls as equal.
            return 0 == string.Compare(aa, bb, caseInsensitive, System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Returns the same instance when no cut is needed, avoiding a copy.
        /// </summary>
        internal static string Substring(string str, int startIndex)
        {
            if (0 == startIndex)
                return str;

            return str.Substring(startIndex);
        }

        internal static string Substring(string str, int startIndex, int length)
        {
            if (0 == startIndex && length == str.Length)
                return str;

            return str.Substring(startIndex, length);
        }

        /// <summary>
        /// Clamps instead of throwing: a negative start becomes 0 and an overlong length is cut
        /// back, so ("hello", 3, 10) gives "lo", while a start past the end or a length of zero or
        /// less gives "".
        /// </summary>
        internal static string SafeSubstring(string str, int startIndex, int length)
        {
            if (startIndex < 0)
                startIndex = 0;

            if (startIndex >= str.Length)
                return string.Empty;

            if (length <= 0)
                return string.Empty;

            if (startIndex + length - 1 >= str.Length)
                length = str.Length - startIndex;

            if (length <= 0)
                return string.Empty;

            return Substring(str, startIndex, length);
        }

        internal static string TrimQuotes(string str)
        {
            if (str.Length >= 2)
            {
                char first = str[0];
                char last = str[str.Length - 1];

                // Strips only a matching pair of the same quote kind; "'a\"" is returned
                // unchanged.
                if ('\'' == first && '\'' == last ||
                    '"' == first && '"' == last)
                {
                    str = str.Substring(1, str.Length - 2);
                }
            }

            return str;
        }

        internal static int ParseInt(string str)
        {
            // Invariant number format, so "1,000" parses as 1000 whatever the user's locale; bad
            // input throws.
            return int.Parse(str, NumberStyles.Number, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Lenient form: null, empty or unparsable text gives defVal instead of an exception.
        /// </summary>
        internal static int ParseInt(string str, int defVal)
        {
            try
            {
                if (str != null && str.Length > 0)
                {
                    int result = ParseInt(str);
                    return result;
                }
            }
            catch
            {
            }

            return defVal;
        }

        internal static float ParseFloat(string str)
        {
            return float.Parse(str, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Enum names are matched without regard to case; null, empty or unknown names give defVal.
        /// </summary>
        internal static object ParseEnumHelper(Type enumType, string val, object defVal)
        {
            try
            {
                if (val != null && val.Length > 0)
                {
                    object result = Enum.Parse(enumType, val, true);
                    return result;
                }
            }
            catch
            {
            }

            return defVal;
        }

        /// <summary>
        /// Splits on splitBy but keeps each delimiter as its own element, so "a;b" with ";" gives
        /// ["a", ";", "b"] and ";;" gives [";", ";"]; text without the delimiter returns null, not
        /// a one-element array.
        /// </summary>
        internal static string[] SplitString(string text, string splitBy)
        {
            List<string> list = null;

            int startIndex = 0;
            int foundIndex;
            while (-1 != (foundIndex = text.IndexOf(splitBy, startIndex)))
            {
                if (null == list)
                    list = new List<string>();

                if (startIndex < foundIndex)
                    list.Add(text.Substring(startIndex, foundIndex - startIndex));

                list.Add(splitBy);

                startIndex = foundIndex + splitBy.Length;
            }

            if (null != list)
            {
                if (startIndex < text.Length)
                    list.Add(text.Substring(startIndex, text.Length - startIndex));
            }

            if (null != list && 0 < list.Count)
                return list.ToArray();

            return null;
        }

        /// <summary>
        /// Returns only the words between whitespace runs, so "  ab cd " gives ["ab", "cd"];
        /// all-whitespace or empty text gives null.
        /// </summary>
        internal static string[] SplitString(string str)
        {
            if (str == null || str.Length <= 0)
                return null;

            List<string> list = new List<string>(4);

            int startIndex = 0;
            // Starting in whitespace mode when the first char is whitespace keeps leading spaces
            // from producing an empty first word.
            bool inWhiteSpace = IsWhiteSpace(str, 0);
            for (int x = 0; x < str.Length; x++)
            {
                if (IsWhiteSpace(str, x))
                {
                    if (!inWhiteSpace)
                    {
                        list.Add(str.Substring(startIndex, x - startIndex));
                        startIndex = x;
                        inWhiteSpace = true;
                    }
                }
                else
                {
                    if (inWhiteSpace)
                    {
                        startIndex = x;
                        inWhiteSpace = false;
                    }
                }
            }

            // A final word with no trailing whitespace is only added here, after the loop.
            if (!inWhiteSpace)
                list.Add(str.Substring(startIndex, str.Length - startIndex));

            if (list.Count <= 0)
                return null;

            return list.ToArray();
        }

        /// <summary>
        /// Returns the text without leading and trailing whitespace and hands back what was cut
        /// off; for "  ab " left is "  ", right is " " and the result is "ab". A side with nothing
        /// trimmed gets null.
        /// </summary>
        internal static string TrimStringHelper(string text, out string leftTrimmedOffPortion, out string rightTrimmedOffPortion)
        {
            string startString = null;
            rightTrimmedOffPortion = null;
            leftTrimmedOffPortion = startString;

            int startIndex = 0;
            int endIndex = text.Length - 1;

            while (startIndex < text.Length && IsWhiteSpace(text, startIndex))
                startIndex++;

            // All-whitespace text: the whole string goes to the left portion and the result is
            // null.
            if (startIndex == text.Length)
            {
                leftTrimmedOffPortion = text;
                return null;
            }

            while (endIndex > startIndex && IsWhiteSpace(text, endIndex))
            {
                endIndex--;
            }

            bool foundWhiteSpace = false;

            if (startIndex > 0)
            {
                leftTrimmedOffPortion = text.Substring(0, startIndex);
                foundWhiteSpace = true;
            }

            if (1 + endIndex < text.Length)
            {
                rightTrimmedOffPortion = text.Substring(1 + endIndex);
                foundWhiteSpace = true;
            }

            // When nothing was trimmed, the original instance is returned rather than a copy.
            if (!foundWhiteSpace)
                return text;

            string trimmedString = text.Substring(startIndex, 1 + endIndex - startIndex);

            return trimmedString;
        }

        internal static bool ContainsSpaces(string text)
        {
            for (int x = 0; x < text.Length; x++)
            {
                if (IsWhiteSpace(text, x))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// True once two whitespace chars stand next to each other; single spaces between words do
        /// not count.
        /// </summary>
        internal static bool ContainsMultipleConsecutiveSpaces(string text)
        {
            bool inSpaceRun = false;

            for (int x = 0; x < text.Length; x++)
            {
                if (IsWhiteSpace(text, x))
                {
                    if (inSpaceRun)
                        return true;
                    else
                        inSpaceRun = true;
                }
                else
                {
                    inSpaceRun = false;
                }
            }

            return false;

        }

        internal static string[] SplitAtMultipleConsecutiveSpaces(string text)
        {
            List<string> list;

            SplitAtMultipleConsecutiveSpaces(text, out list);

            if (list == null)
                return null;

            return list.ToArray();

        }

        /// <summary>
        /// Splits only at runs of two or more whitespace chars, keeping each run as its own element
        /// and leaving single spaces inside the text, so "a  b c" gives ["a", "  ", "b c"]; list
        /// stays null when there is no such run.
        /// </summary>
        internal static void SplitAtMultipleConsecutiveSpaces(string text, out List<string> list)
        {
            int startIndex = 0; // startIndex - where the next match can start
                                // x - current position

            int firstSpacePos = -1; // marks where the last space run started

            list = null;

            for (int x = 0; x < text.Length; x++)
            {
                if (IsWhiteSpace(text, x))
                {
                    if (firstSpacePos < 0)
                        firstSpacePos = x;
                }
                else
                {
                    // A run is only looked at when a non-whitespace char ends it, so a run at the
                    // very end of the text is not split off and stays in the final piece.
                    if (firstSpacePos >= 0)
                    {
                        int lengthOfSpaceRun = x - firstSpacePos;
                        if (lengthOfSpaceRun > 1)
                        {
                            if (null == list)
                                list = new List<string>();

                            if (startIndex < firstSpacePos)
                                list.Add(text.Substring(startIndex, firstSpacePos - startIndex));

                            list.Add(text.Substring(firstSpacePos, lengthOfSpaceRun));

                            startIndex = x;
                            firstSpacePos = -1;
                        }
                        else
                        {
                            firstSpacePos = -1;
                        }
                    }
                }
            }

            // The rest of the text after the last split, trailing whitespace included, becomes the
            // final element.
            if (null != list)
                list.Add(text.Substring(startIndex));

            return;
        }

        internal static string ToString(Enum val)
        {
            return val.ToString();
        }

        internal static string EncodeImage(Image img)
        {
            return Infragistics.Win.AppStyling.StyleUtilities.ValueToXmlString(img);
        }

        internal static System.Drawing.Image DecodeImage(string data)
        {
            // The 'as' cast gives null when the parsed value is not an Image.
            return Infragistics.Win.AppStyling.StyleUtilities.ParseImage(data) as Image;
        }

        internal static bool AreColorsSame(Color c1, Color c2)
        {
            return c1 == c2;
        }

        internal static bool IsNullOrEmpty(string str)
        {
            if (str != null)
                return str.Length == 0;
            return true;
        }

        /// <summary>
        /// A null side counts as empty, so the result is never null: (null, null) gives "".
        /// </summary>
        internal static string Join(string s1, string s2)
        {
            if (s1 != null && s2 != null)
                return s1 + s2;
            if (s1 == null)
            {
                if (s2 == null)
                    return string.Empty;

                return s2;
            }

            return s1;
        }

        /// <summary>
        /// Null objects, and objects whose ToString returns null, both give "".
        /// </summary>
        internal static string ToString(object o)
        {
            string str = o == null ? null : o.ToString();

            if (str == null)
                return string.Empty;

            return str;
        }

        internal static string ToLower(string str)
        {
            // Lower-cases with the invariant culture from the CultureInfo property, unlike the
            // current-culture ToLower that CreateNode uses on tag names.
            return str.ToLower(CultureInfo);
        }

        /// <summary>
        /// Returns a new array; the input array is left unchanged.
        /// </summary>
        internal static string[] ToLower(string[] arr)
        {
            string[] array = new string[arr.Length];

            for (int i = 0; i < arr.Length; i++)
                array[i] = ToLower(arr[i]);

            return array;
        }

        #endregion
        #endregion
    }
}
