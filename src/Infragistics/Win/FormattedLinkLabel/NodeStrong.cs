namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>
    /// Represents bold text (i.e., a &lt;strong&gt; element) within the XML contents.
    /// </summary>
    /// <seealso cref="FormattedTextConverter.Source"/>
    /// <seealso cref="FormattedTextSource"/>
    /// <seealso cref="NodeBold"/>
    /// <seealso cref="NodeItalics"/>
    /// <seealso cref="NodeNBSP"/>
    internal class NodeStrong : NodeBold
	{
        /// <summary>
        /// The name "strong" hides NodeBold's constant, so this node is written as &lt;strong&gt;
        /// while drawing the same as bold.
        /// </summary>
        public new const string XML_ELEMENT_NAME = "strong";

        #region Base overrides

        #region Xml

        /// <summary>
        /// Returns the XML element for this node.
        /// </summary>
        /// <remarks>
        /// Subclasses should override this method and return the corresponding XML element.
        /// For example, the image node will return &lt;img&gt;.
        /// </remarks>
        /// <seealso cref="FormattedTextConverter.WriteXml"/>
        public override string XmlElementName { get { return XML_ELEMENT_NAME; } }
        #endregion // Xml

        #endregion Base overrides
    }
}
