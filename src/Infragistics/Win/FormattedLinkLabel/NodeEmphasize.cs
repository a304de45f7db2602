namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>
    /// Represents emphasized text (i.e., an &lt;em&gt; element) within the XML contents; it draws
    /// as italic text.
    /// </summary>
    internal class NodeEmphasize : NodeItalics
    {
        /// <summary>
        /// The name "em" hides NodeItalics' constant, so this node is written as &lt;em&gt; while
        /// drawing the same as italics.
        /// </summary>
        public new const string XML_ELEMENT_NAME = "em";

        #region Base overrides

        /// <summary>
        /// Returns the XML element for this node.
        /// </summary>
        public override string XmlElementName { get { return XML_ELEMENT_NAME; } }

        #endregion Base overrides
    }
}
