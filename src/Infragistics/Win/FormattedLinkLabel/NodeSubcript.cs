namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>
    /// Represents subscript text (i.e., a &lt;sub&gt; element) within the XML contents: its content
    /// is lowered from the base line unless a style of its own says otherwise.
    /// </summary>
    internal class NodeSubcript : NodeInline
    {
        public const string XML_ELEMENT_NAME = "sub";

        #region Base overrides

        /// <summary>
        /// The node's own vertical alignment when its style sets one, else Sub.
        /// </summary>
        public override VerticalAlignment VerticalAlignmentResolved
        {
            get
            {
                if (this.HasStyle && this.Style.VerticalAlignment != VerticalAlignment.Default)
                    return this.Style.VerticalAlignment;

                return VerticalAlignment.Sub;
            }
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

            nodeStyle.SetAttribute("vertical-align", "sub");

            return nodeStyle;
        }

        #endregion Base overrides
    }
}
