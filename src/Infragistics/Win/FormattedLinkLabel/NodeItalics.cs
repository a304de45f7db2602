namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>
    /// Represents italic text (i.e., a &lt;i&gt; element) within the XML contents.
    /// </summary>
    /// <seealso cref="FormattedTextConverter.Source"/>
    /// <seealso cref="FormattedTextSource"/>
    /// <seealso cref="NodeBold"/>
    /// <seealso cref="NodeNBSP"/>
    internal class NodeItalics : NodeInline
    {
        public const string XML_ELEMENT_NAME = "i";

        #region Base overrides

        /// <summary>
        /// Called by <see cref="ResolveAppearance(ref AppearanceData,ref ResolveAppearanceContext)" /> to allow subclasses to set their specific properties
        /// into the appData parameter.
        /// </summary>
        /// <param name="appData">The AppearanceData that is modified to make the node that impelements this interface look a specific way.</param>
        /// <param name="info">Structure passed in by the caller that specifies metrics of the resolution.</param>
        protected override void ResolveSelfAppearance(ref AppearanceData appData, ref ResolveAppearanceContext info)
        {
            // Italic is applied only while the italic flag is still pending. Clearing the flag
            // with XOR marks it resolved, so outer nodes do not override it.
            if ((long)AppearancePropFlags.FontItalic == ((long)AppearancePropFlags.FontItalic & (long)info.flags))
            {
                appData.FontData.Italic = DefaultableBoolean.True;
                info.flags ^= AppearancePropFlags.FontItalic;
            }

            base.ResolveSelfAppearance(ref appData, ref info);
        }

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
        /// Determines whether this section-level node doesn't necessarily demand a section (e.g. it might represent formatting nodes, but only if the node has
        /// cascaded formatting information).
        /// </summary>
        /// <remarks>
        /// Subclasses should override this method and return false if the node is capable of optimizing out the section (e.g. does not require a
        /// Section element).
        /// </remarks>
        public override bool IsFormattingNode { get { return true; } }


        /// <summary>
        /// Returns a candidate style simulating the display of this node (specifically beautification attributes).
        /// </summary>
        /// <remarks>
        /// Subclasses should override this method and return the appropriate style information.
        /// </remarks>
        protected override StyleInfo GetNodeSpanEquivalent()
        {
            // The span equivalent of an <i> element is font-style: italic. A span with this style
            // draws the same as this node.
            StyleInfo nodeStyle = new StyleInfo();

            nodeStyle.SetAttribute("font-style", "italic");

            return nodeStyle;
        }

        #endregion Base overrides
    }
}
