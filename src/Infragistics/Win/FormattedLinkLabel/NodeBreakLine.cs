namespace Infragistics.Win.FormattedLinkLabel
{
    using System.Drawing;

    /// <summary>
    /// Represents a line break (i.e., a &lt;br/&gt; element) within the XML contents: it ends the
    /// current line with an item as tall as its font (so an empty line keeps a height) and starts
    /// a new one. In the editor it takes one caret position.
    /// </summary>
    internal class NodeBreakLine : NodeInline
    {
        public const string XML_ELEMENT_NAME = "br";

        #region Base overrides

        /// <summary>
        /// Returns the XML element for this node.
        /// </summary>
        public override string XmlElementName { get { return XML_ELEMENT_NAME; } }

        /// <summary>
        /// The line break is written as a new line in the plain text.
        /// </summary>
        protected override void GetNodeText(System.Text.StringBuilder appendStringBuilder, bool raw)
        {
            if (raw)
                appendStringBuilder.Append(Parser.NEW_LINE);
        }

        /// <summary>
        /// Adds the break's item to the current line, lets the line break after it and wraps the
        /// line. The wrap is recorded in the node's cache as a null item, so a replay from the
        /// cache wraps too.
        /// </summary>
        protected override void PositionSelf(ref PositionElementsInfo info)
        {
            if (this.PositionSelfFromCache(ref info))
                return;

            // as tall as the text of its font, standing on the base line as the text does
            int descent, height, ascent;
            NodeText.TextLayoutInfo.GetDescentAndHeight(ref info, info.Cache.GetFont(this, true), out descent, out height, out ascent);
            LineItem item = new LineItem(this, new Size(0, height), null);
            item.Offset = descent;
            info.AddLineItem(item);
            info.AddLineBreakPoint();

            info.WrapLine(info.WrapTextEnabled);
            this.CachedLineItems.Add(null);
        }

        /// <summary>
        /// The element of the break, which lets the caret stand on either side of it.
        /// </summary>
        public override void CreateUIElement(ref PositionElementsInfo info, ItemBase item)
        {
            BRUIElement elem = (BRUIElement)info.ContainerElemInfo.ExtractOldElem(typeof(BRUIElement), this);
            if (elem == null)
                elem = new BRUIElement(info.ContainerElemInfo.ContainerElem);

            elem.Initialize(this);
            elem.Rect = new Rectangle(Point.Empty, item.size);

            if (info.Cache.EditInfo != null)
                elem.CaretRange = new FormattedTextEditInfo.Range(0, this.PrefixCaretPositionCount);

            item.Elem = elem;
        }

        /// <summary>
        /// A line break takes one caret position.
        /// </summary>
        internal override int PrefixCaretPositionCount
        {
            get { return 1; }
        }

        #endregion Base overrides
    }
}
