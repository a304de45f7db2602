namespace Infragistics.Win.FormattedLinkLabel
{
    using System.Windows.Forms;

    /// <summary>
    /// Represents a paragraph node (i.e., a &lt;p&gt;xyz&lt;/p&gt; element) within the XML contents.
    /// </summary>
    /// <seealso cref="NodeRoot"/>
    /// <seealso cref="FormattedTextConverter.Source"/>
    /// <seealso cref="FormattedTextSource"/>
    internal class NodeParagraph : NodeBlock
    {
        public const string XML_ELEMENT_NAME = "p";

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

        /// <summary>
        /// Gets the formatting associated with the end of the paragraph (e.g. a new line).
        /// </summary>
        /// <value>The new line (the Parser.NEW_LINE property.</value>
		protected override string FormattingPostfix { get { return Parser.NEW_LINE; } }

        /// <summary>
        /// Gets the formatting associated with the beginning of the paragraph (e.g. a new line).
        /// </summary>
        /// <value>The new line (the Parser.NEW_LINE property.</value>
		protected override string FormattingPrefix { get { return Parser.NEW_LINE; } }
        #endregion Xml 

		#region Text Measurement
        /// <summary>
        /// Positions child nodes in the layout stack tracked by the caller.
        /// </summary>
        /// <param name="info">Structure used to track state during positioning.</param>
        protected override void PositionChildNodes(ref PositionElementsInfo info)
        {
            // A line break is forced only when the paragraph does not open the layout at its very
            // top, so the first paragraph has no blank space above it.
            if (info.currLineInfo.Top > info.layoutRect.Top ||
                info.LineHasContent)
            {
                info.FinishCurrentLine();

                // include space after paragraph unless owner of formatted content (e.g. a Label)
                // suppressed it
                //
                if (info.Cache.Owner.ShouldIncludeSpaceAfterParagraph)
                    // add empty line to pad between paragraphs
                    //
                    info.InsertEmptyLine();
            }

            // now the base class can do the children.
            //
            base.PositionChildNodes(ref info);
        }
		#endregion Text Measurement
		#endregion Base overrides
    }
}
