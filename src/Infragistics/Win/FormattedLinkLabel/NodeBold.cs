namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>
    /// Represents bold text (i.e., a &lt;b&gt; element) within the XML contents.
    /// </summary>
    internal class NodeBold : NodeInline
    {
        public const string XML_ELEMENT_NAME = "b";

        #region Base overrides

        /// <summary>
        /// Sets the FontBold property while it is still wanted, and clears its flag so outer nodes do
        /// not override it.
        /// </summary>
        protected override void ResolveSelfAppearance(ref AppearanceData appData, ref ResolveAppearanceContext info)
        {
            if ((long)AppearancePropFlags.FontBold == ((long)AppearancePropFlags.FontBold & (long)info.flags))
            {
                appData.FontData.Bold = DefaultableBoolean.True;
                info.flags ^= AppearancePropFlags.FontBold;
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

            nodeStyle.SetAttribute("font-weight", "bold");

            return nodeStyle;
        }

        #endregion Base overrides
    }
}
