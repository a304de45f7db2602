namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>
    /// Represents underlined text (i.e., a &lt;u&gt; element) within the XML contents.
    /// </summary>
    internal class NodeUnderline : NodeInline
    {
        public const string XML_ELEMENT_NAME = "u";

        #region Base overrides

        /// <summary>
        /// Sets the FontUnderline property while it is still wanted, and clears its flag so outer nodes do
        /// not override it.
        /// </summary>
        protected override void ResolveSelfAppearance(ref AppearanceData appData, ref ResolveAppearanceContext info)
        {
            if ((long)AppearancePropFlags.FontUnderline == ((long)AppearancePropFlags.FontUnderline & (long)info.flags))
            {
                appData.FontData.Underline = DefaultableBoolean.True;
                info.flags ^= AppearancePropFlags.FontUnderline;
            }

            base.ResolveSelfAppearance(ref appData, ref info);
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
        /// The span style that draws the same as this node.
        /// </summary>
        protected override StyleInfo GetNodeSpanEquivalent()
        {
            StyleInfo nodeStyle = new StyleInfo();

            nodeStyle.SetAttribute("text-decoration", "underline");

            return nodeStyle;
        }

        #endregion Base overrides
    }
}
