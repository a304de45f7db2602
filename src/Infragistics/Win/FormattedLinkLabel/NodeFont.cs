namespace Infragistics.Win.FormattedLinkLabel
{
    using System;
    using System.Drawing;
    using System.Globalization;

    /// <summary>
    /// Represents a &lt;font&gt; element within the XML contents: its face, color and size
    /// attributes are kept as the font-family, color and font-size of the node's style. Also the
    /// color conversions of the markup (#RRGGBB, #AARRGGBB, #RGB or a color name).
    /// </summary>
    internal class NodeFont : NodeInline
    {
        public const string XML_ELEMENT_NAME = "font";

        internal const string ATTRIBUTE_FACE = "face";
        internal const string ATTRIBUTE_COLOR = "color";
        internal const string ATTRIBUTE_SIZE = "size";

        #region Base overrides

        /// <summary>
        /// Reads the face, color and size attributes into the style; others go to the base.
        /// </summary>
        public override bool ReadAttribute(ref AttributeNameValue nv)
        {
            switch (nv.NameLower)
            {
                case ATTRIBUTE_FACE:
                    this.Style.SetAttribute(StyleInfo.ATTRIBUTE_FONT_FAMILY, nv.Value);
                    return true;
                case ATTRIBUTE_COLOR:
                    this.Style.SetAttribute(StyleInfo.ATTRIBUTE_COLOR, nv.Value);
                    return true;
                case ATTRIBUTE_SIZE:
                    this.Style.SetAttribute(StyleInfo.ATTRIBUTE_FONT_SIZE, nv.Value);
                    return true;
            }

            return base.ReadAttribute(ref nv);
        }

        /// <summary>
        /// Returns the XML element for this node.
        /// </summary>
        public override string XmlElementName { get { return XML_ELEMENT_NAME; } }

        /// <summary>
        /// The node only formats its content.
        /// </summary>
        public override bool IsFormattingNode { get { return true; } }

        /// <summary>
        /// The span style that draws the same as this node: a copy of its style.
        /// </summary>
        protected override StyleInfo GetNodeSpanEquivalent()
        {
            return this.HasStyle ? this.Style.Clone() : new StyleInfo();
        }

        #endregion Base overrides

        #region Colors

        /// <summary>
        /// The markup form of <paramref name="color"/>: its name for a named color, else
        /// #RRGGBB (#AARRGGBB when it is not opaque); an empty color gives an empty string.
        /// </summary>
        internal static string ConvertToString(Color color)
        {
            if (color.IsEmpty)
                return string.Empty;

            if (color.IsNamedColor)
                return color.Name;

            if (color.A != 255)
                return string.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2}{3:X2}", color.A, color.R, color.G, color.B);

            return string.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
        }

        /// <summary>
        /// Reads a markup color (#RGB, #RRGGBB, #AARRGGBB or a color name). Returns false, with
        /// <paramref name="color"/> empty, when the value is none of these.
        /// </summary>
        internal static bool ParseColor(string value, out Color color)
        {
            color = Color.Empty;

            if (value == null)
                return false;

            value = value.Trim();
            if (value.Length == 0)
                return false;

            if (value[0] == '#')
            {
                string hex = value.Substring(1);
                uint argb;
                if (!uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out argb))
                    return false;

                switch (hex.Length)
                {
                    case 3:
                        {
                            int r = (int)((argb >> 8) & 0xF), g = (int)((argb >> 4) & 0xF), b = (int)(argb & 0xF);
                            color = Color.FromArgb(r * 17, g * 17, b * 17);
                            return true;
                        }
                    case 6:
                        color = Color.FromArgb(255, (int)((argb >> 16) & 0xFF), (int)((argb >> 8) & 0xFF), (int)(argb & 0xFF));
                        return true;
                    case 8:
                        color = Color.FromArgb((int)argb);
                        return true;
                }

                return false;
            }

            Color named = Color.FromName(value);
            if (named.IsKnownColor)
            {
                color = named;
                return true;
            }

            return false;
        }

        #endregion Colors
    }
}
