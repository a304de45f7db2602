namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>
    /// Represents struck out text (i.e., a &lt;s&gt; element) within the XML contents.
    /// </summary>
    internal class NodeStrikeout : NodeInline
    {
        public const string XML_ELEMENT_NAME = "s";

        #region Base overrides

        /// <summary>
        /// Sets the FontStrikeout property while it is still wanted, and clears its flag so outer nodes do
        /// not override it.
        /// </summary>
        protected override void ResolveSelfAppearance(ref AppearanceData appData, ref ResolveAppearanceContext info)
        {
            if ((long)AppearancePropFlags.FontStrikeout == ((long)AppearancePropFlags.FontStrikeout & (long)info.flags))
            {
                appData.FontData.Strikeout = DefaultableBoolean.True;
                info.flags ^= AppearancePropFlags.FontStrikeout;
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

            nodeStyle.SetAttribute("text-decoration", "line-through");

            return nodeStyle;
        }

        #endregion Base overrides
    }
}
