namespace Infragistics.Win.FormattedLinkLabel
{
    using System.Text;

    /// <summary>
    /// Abstract class of the block-level nodes (the root and paragraphs): a block holds lines of
    /// inline content, may have a default padding, and may turn text wrapping on or off for its
    /// content (the wrap attribute).
    /// </summary>
    internal abstract class NodeBlock : NodeBase
    {
        internal const string ATTRIBUTE_WRAP = "wrap";

        private DefaultableBoolean wrapText = DefaultableBoolean.Default;

        /// <summary>
        /// Gets/sets whether the block's text wraps (Default: as the enclosing block or the owner).
        /// </summary>
        public DefaultableBoolean WrapText
        {
            get { return this.wrapText; }
            set { this.wrapText = value; }
        }

        /// <summary>
        /// The padding of a block that sets none of its own; null for none.
        /// </summary>
        public virtual StyleInfo.MarginsInfo DefaultPadding
        {
            get { return null; }
        }

        #region Base overrides

        /// <summary>
        /// Positions the block's content, then ends its last line: a block's lines end with it.
        /// </summary>
        protected override void PositionChildNodes(ref PositionElementsInfo info)
        {
            base.PositionChildNodes(ref info);

            info.FinishCurrentLine();
        }

        /// <summary>
        /// A block takes one caret position of its own, at its end (where the caret stands in an
        /// empty block, and what deleting merges the next block into this one).
        /// </summary>
        internal override int PostfixCaretPositionCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Removing the block's end position joins the next block to it: that block's content
        /// moves into this one and the emptied block goes.
        /// </summary>
        internal override void RemovePostfixCaretPositions(FormattedTextEditInfo.Range range)
        {
            NodeBlock next = this.NextSiblingNode as NodeBlock;
            if (next == null)
                return;

            NodeBase.MoveChildren(this, next);
            next.Remove();
        }

        public override DefaultableBoolean WrapTextResolved
        {
            get
            {
                if (this.wrapText != DefaultableBoolean.Default)
                    return this.wrapText;

                return base.WrapTextResolved;
            }
        }

        public override bool ReadAttribute(ref AttributeNameValue nv)
        {
            if (ATTRIBUTE_WRAP == nv.NameLower)
            {
                this.wrapText = StyleInfo.ParseTrueFalse(ref nv);
                return true;
            }

            return base.ReadAttribute(ref nv);
        }

        public override void GetAttributes(StringBuilder appendStringBuilder)
        {
            if (this.wrapText != DefaultableBoolean.Default)
                Parser.AppendAttribute(appendStringBuilder, ATTRIBUTE_WRAP,
                    this.wrapText == DefaultableBoolean.True ? StyleInfo.VALUE_TRUE : StyleInfo.VALUE_FALSE);

            base.GetAttributes(appendStringBuilder);
        }

        #endregion Base overrides
    }
}
