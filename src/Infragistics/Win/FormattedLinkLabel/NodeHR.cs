namespace Infragistics.Win.FormattedLinkLabel
{
    using System.Drawing;

    /// <summary>
    /// Represents a horizontal rule (i.e., an &lt;hr/&gt; element) within the XML contents: it
    /// stands on a line of its own across the layout width (or its style's width) and draws an
    /// etched line. In the editor it takes one caret position.
    /// </summary>
    internal class NodeHR : NodeBase
    {
        public const string XML_ELEMENT_NAME = "hr";

        /// <summary>The height of the rule's line, without margins.</summary>
        internal const int DefaultHeight = 8;

        #region Base overrides

        /// <summary>
        /// Returns the XML element for this node.
        /// </summary>
        public override string XmlElementName { get { return XML_ELEMENT_NAME; } }

        /// <summary>
        /// Ends the current line, adds the rule as the only item of its line, and wraps after it.
        /// </summary>
        protected override void PositionSelf(ref PositionElementsInfo info)
        {
            if (info.LineHasContent)
                info.FinishCurrentLine();

            int width = info.layoutRect.Width > 0 ? info.layoutRect.Width : info.RemainingLineWidth;
            Size size = new Size(width, DefaultHeight);

            StyleInfo style = this.StyleIfAllocated;
            if (null != style)
                size = style.CalcSizeHelper(size, ref info);

            // not kept in the node's cache: the rule is laid out again on every pass
            LineItem item = new LineItem(this, size, null);
            info.AddLineItem(item, false);
            info.FinishCurrentLine();
        }

        /// <summary>
        /// The element that draws the rule.
        /// </summary>
        public override void CreateUIElement(ref PositionElementsInfo info, ItemBase item)
        {
            HRUIElement elem = (HRUIElement)info.ContainerElemInfo.ExtractOldElem(typeof(HRUIElement), this);
            if (elem == null)
                elem = new HRUIElement(info.ContainerElemInfo.ContainerElem);

            elem.Initialize(this);
            elem.Rect = new Rectangle(Point.Empty, item.size);

            if (info.Cache.EditInfo != null)
                elem.CaretRange = new FormattedTextEditInfo.Range(0, this.PrefixCaretPositionCount);

            item.Elem = elem;
        }

        /// <summary>
        /// A rule takes one caret position.
        /// </summary>
        internal override int PrefixCaretPositionCount
        {
            get { return 1; }
        }

        #endregion Base overrides
    }
}
