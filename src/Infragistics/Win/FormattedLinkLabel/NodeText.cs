namespace Infragistics.Win.FormattedLinkLabel
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Text;

    /// <summary>
    /// Represents a run of text within the XML contents. It is laid out as one line item per word
    /// and per run of spaces: the line may wrap after a space, and a word too long for its line
    /// is split where the line ends. In the editor every character takes one caret position.
    /// </summary>
    internal class NodeText : NodeInline
    {
        #region TextLineItem class

        /// <summary>
        /// A word or a run of spaces of a text node: the part of the node's text it shows.
        /// </summary>
        internal class TextLineItem : LineItem
        {
            internal int start;
            internal int length;
            private bool isSpace;
            private bool preventStart;
            private bool preventEnd;
            private int minLineHeight;

            /// <summary>True for the last item of a line that ends its block.</summary>
            internal bool isLastLineItemInBlock;

            internal TextLineItem(NodeText node, int start, int length, Size size, bool isSpace, bool preventStart, bool preventEnd, int minLineHeight)
                : base(node, size, null)
            {
                this.start = start;
                this.length = length;
                this.isSpace = isSpace;
                this.preventStart = preventStart;
                this.preventEnd = preventEnd;
                this.minLineHeight = minLineHeight;
            }

            internal override bool IsSpace
            {
                get { return this.isSpace; }
            }

            /// <summary>
            /// A run of spaces lets the line break before it, unless it may not start a line.
            /// </summary>
            internal override bool BeginsWithSpace
            {
                get { return this.isSpace && !this.preventStart; }
            }

            /// <summary>
            /// A run of spaces lets the line break after it, unless it may not end a line.
            /// </summary>
            internal override bool EndsWithSpace
            {
                get { return this.isSpace && !this.preventEnd; }
            }

            /// <summary>
            /// A word of more than one character can be split when it does not fit a line.
            /// </summary>
            internal override bool ContainsBreakPoint
            {
                get { return !this.isSpace && this.length > 1; }
            }

            internal override int MinLineHeight
            {
                get { return this.minLineHeight; }
            }

            internal string GetText()
            {
                return ((NodeText)this.Node).Text.Substring(this.start, this.length);
            }
        }

        #endregion TextLineItem class

        #region TextLayoutInfo class

        /// <summary>
        /// The vertical metrics of a font as the lines lay out text.
        /// </summary>
        internal static class TextLayoutInfo
        {
            /// <summary>
            /// The line height of <paramref name="font"/> and how it divides at the base line:
            /// <paramref name="ascent"/> above it, <paramref name="descent"/> below it (the font
            /// family's cell descent in proportion to its line spacing; a family that reports no
            /// metrics stands wholly above the base line).
            /// </summary>
            internal static void GetDescentAndHeight(ref PositionElementsInfo info, Font font, out int descent, out int height, out int ascent)
            {
                height = info.Cache.GetFontHeight(font);
                descent = 0;

                try
                {
                    FontFamily family = font.FontFamily;
                    FontStyle style = font.Style;
                    int lineSpacing = family.GetLineSpacing(style);
                    if (lineSpacing > 0)
                        descent = (int)Math.Ceiling(height * family.GetCellDescent(style) / (double)lineSpacing);
                }
                catch (ArgumentException)
                {
                    // the family reports no metrics for this style
                }

                descent = Math.Max(0, Math.Min(descent, height));
                ascent = height - descent;
            }
        }

        #endregion TextLayoutInfo class

        #region Member Variables

        private string text;

        // the font and rendering mode the cached line items were measured with
        private Font measuredFont;
        private TextRenderingMode? measuredRenderingMode;

        #endregion Member Variables

        #region Constructor(s)

        /// <summary>
        /// Initializes an empty <see cref="NodeText"/>.
        /// </summary>
        public NodeText()
            : this(string.Empty)
        {
        }

        /// <summary>
        /// Initializes a <see cref="NodeText"/> holding <paramref name="text"/>.
        /// </summary>
        public NodeText(string text)
        {
            this.text = text != null ? text : string.Empty;
        }

        #endregion Constructor(s)

        #region Properties

        /// <summary>
        /// Gets/sets the text content of this node.
        /// </summary>
        public virtual string Text
        {
            get { return this.text; }
            set
            {
                if (value == null)
                    value = string.Empty;

                if (this.text != value)
                {
                    this.text = value;
                    this.ResetMeasurementCache(TextMeasureCacheCategory.All);
                }
            }
        }

        /// <summary>
        /// The text smoothing mode of the nearest node (this one or an ancestor) whose style sets
        /// one; Default when none does.
        /// </summary>
        internal TextSmoothingMode TextSmoothingMode
        {
            get
            {
                for (NodeBase node = this; node != null; node = node.Parent)
                {
                    if (node.HasStyle && node.Style.IsTextSmoothingModeSet)
                        return node.Style.TextSmoothingMode;
                }

                return TextSmoothingMode.Default;
            }
        }

        #endregion Properties

        #region Editing

        /// <summary>
        /// True when <paramref name="position"/> is the index of a character of the text.
        /// </summary>
        internal bool IsValidPosition(int position)
        {
            return position >= 0 && position < this.Text.Length;
        }

        /// <summary>
        /// True when the character at <paramref name="position"/> is white space.
        /// </summary>
        internal bool IsWhiteSpace(int position)
        {
            return Parser.IsWhiteSpace(this.Text, position);
        }

        /// <summary>
        /// Inserts <paramref name="value"/> at <paramref name="position"/> of the text.
        /// </summary>
        internal void Insert(int position, string value)
        {
            if (string.IsNullOrEmpty(value))
                return;

            string current = this.Text;
            position = Math.Max(0, Math.Min(position, current.Length));
            this.Text = current.Insert(position, value);
        }

        /// <summary>
        /// Splits the node at <paramref name="position"/>: this node keeps the text before it and
        /// a copy of the node inserted after it takes the rest. Returns false (and does nothing)
        /// when the position is at an edge of the text.
        /// </summary>
        internal bool Split(int position)
        {
            string current = this.Text;
            if (position <= 0 || position >= current.Length)
                return false;

            NodeText tail = (NodeText)this.CloneSelf();
            tail.Text = current.Substring(position);
            this.Text = current.Substring(0, position);
            this.InsertSiblingNode(tail);
            return true;
        }

        /// <summary>
        /// Splits the node so the characters <paramref name="start"/> to start +
        /// <paramref name="length"/> stand in a node of their own: this node when start is 0,
        /// else the next sibling.
        /// </summary>
        internal void Split(int start, int length)
        {
            this.Split(start + length);
            this.Split(start);
        }

        #endregion Editing


        #region Measurement cache

        /// <summary>
        /// Drops the cached line items when the text is now measured with another font or
        /// rendering mode than they were.
        /// </summary>
        internal void VerifyNodeTextCache(Font font, TextRenderingMode? renderingMode)
        {
            if (!object.Equals(this.measuredFont, font) || this.measuredRenderingMode != renderingMode)
            {
                if (this.HasLineItemCache)
                    this.ResetMeasurementCacheHelper(TextMeasureCacheCategory.All);

                this.measuredFont = font;
                this.measuredRenderingMode = renderingMode;
            }
        }

        internal override void ResetMeasurementCacheHelper(TextMeasureCacheCategory textMeasureCacheCategories)
        {
            if ((textMeasureCacheCategories & TextMeasureCacheCategory.Widths) != 0)
            {
                this.measuredFont = null;
                this.measuredRenderingMode = null;
            }

            base.ResetMeasurementCacheHelper(textMeasureCacheCategories);
        }

        #endregion Measurement cache

        #region Base overrides

        /// <summary>
        /// Appends the text (entity encoded unless <paramref name="raw"/>).
        /// </summary>
        protected override void GetNodeText(StringBuilder appendStringBuilder, bool raw)
        {
            appendStringBuilder.Append(raw ? this.text : Parser.EscapeText(this.text));
        }

        /// <summary>
        /// Each character takes one caret position.
        /// </summary>
        internal override int PrefixCaretPositionCount
        {
            get { return this.Text.Length; }
        }

        /// <summary>
        /// Removes the characters of the caret positions in <paramref name="range"/>.
        /// </summary>
        internal override void RemovePrefixCaretPositions(FormattedTextEditInfo.Range range)
        {
            string current = this.Text;
            int start = Math.Max(0, Math.Min(range.Start, current.Length));
            int length = Math.Max(0, Math.Min(range.Length, current.Length - start));

            if (length > 0)
                this.Text = current.Remove(start, length);
        }

        /// <summary>
        /// Lays the text out as words and runs of spaces.
        /// </summary>
        protected override void PositionSelf(ref PositionElementsInfo info)
        {
            Font font = info.Cache.GetFont(this, true);

            TextRenderingMode? ctm = info.Cache.EditInfo == null ? null : info.Cache.EditInfo.Owner.GetTextRenderingMode(info.Cache.EditInfo.OwnerContext);

            this.VerifyNodeTextCache(font, ctm);

            if (this.PositionSelfFromCache(ref info))
                return;

            string text = this.Text;
            if (text.Length == 0)
                return;

            int descent, height, ascent;
            TextLayoutInfo.GetDescentAndHeight(ref info, font, out descent, out height, out ascent);

            int index = 0;
            while (index < text.Length)
            {
                bool isSpace = Parser.IsWhiteSpace(text[index]);
                int end = index + 1;
                while (end < text.Length && Parser.IsWhiteSpace(text[end]) == isSpace)
                    end++;

                SizeF size = info.Cache.MeasureText(text, index, end - index, font);
                this.AddLineItem(ref info, index, end - index, size, isSpace, ascent, height, false, false);

                index = end;
            }
        }

        /// <summary>
        /// Adds the item of the characters <paramref name="start"/> to start +
        /// <paramref name="length"/> to the line: as tall as the font, standing on the base line
        /// (lowered or raised for sub- and superscript).
        /// </summary>
        internal LineItem AddLineItem(ref PositionElementsInfo info, int start, int length, SizeF textSize, bool isSpace, int ascent, int height, bool preventStart, bool preventEnd)
        {
            TextLineItem item = this.CreateLineItem(start, length, textSize, isSpace, ascent, height, preventStart, preventEnd);
            info.AddLineItem(item);
            return item;
        }

        private TextLineItem CreateLineItem(int start, int length, SizeF textSize, bool isSpace, int ascent, int height, bool preventStart, bool preventEnd)
        {
            Size size = new Size((int)Math.Ceiling(textSize.Width), height);
            TextLineItem item = new TextLineItem(this, start, length, size, isSpace, preventStart, preventEnd, 0);

            int descent = height - ascent;
            switch (this.VerticalAlignmentResolved)
            {
                case VerticalAlignment.Sub:
                    item.Offset = descent + height / 3;
                    break;
                case VerticalAlignment.Super:
                    item.Offset = descent - height / 2;
                    break;
                default:
                    item.Offset = descent;
                    break;
            }

            return item;
        }

        /// <summary>
        /// A run of spaces at the end of a line is dropped; a word is kept.
        /// </summary>
        public override LineItem TrimTrailingSpaces(ref PositionElementsInfo info, LineItem item)
        {
            if (item.IsSpace)
                return null;

            return item;
        }

        /// <summary>
        /// Splits a word that does not fit its line after the last character that still fits
        /// (at least one character stays, so the line always advances).
        /// </summary>
        public override void SplitFromLastBreakPoint(ref PositionElementsInfo info, LineItem item, out LineItem item1, out LineItem item2)
        {
            item1 = null;
            item2 = null;

            TextLineItem textItem = item as TextLineItem;
            if (textItem == null || textItem.length <= 1)
            {
                item1 = item;
                return;
            }

            // the room left for the item on its line
            int left = info.currLineInfo.LayoutAreaLeft;
            List<LineItem> lineItems = info.currLineInfo.LineItems;
            for (int i = 0; i < lineItems.Count && lineItems[i] != item; i++)
                left += lineItems[i].size.Width;
            int available = info.currLineInfo.LayoutAreaRight - left;

            Font font = info.Cache.GetFont(this, true);
            string text = this.Text;

            int fit = 1;
            while (fit < textItem.length &&
                   info.Cache.MeasureText(text, textItem.start, fit + 1, font).Width <= available)
                fit++;

            if (fit >= textItem.length)
            {
                item1 = item;
                return;
            }

            int descent, height, ascent;
            TextLayoutInfo.GetDescentAndHeight(ref info, font, out descent, out height, out ascent);

            item1 = this.CreateLineItem(textItem.start, fit,
                info.Cache.MeasureText(text, textItem.start, fit, font), false, ascent, height, false, false);
            item1.CanWrapAfterThisItem = true;

            item2 = this.CreateLineItem(textItem.start + fit, textItem.length - fit,
                info.Cache.MeasureText(text, textItem.start + fit, textItem.length - fit, font), false, ascent, height, false, false);
            item2.CanWrapAfterThisItem = item.CanWrapAfterThisItem;
        }

        /// <summary>
        /// The text element of an item: its part of the text, placed at the item's size.
        /// </summary>
        public override void CreateUIElement(ref PositionElementsInfo info, ItemBase itemArg)
        {
            TextLineItem item = itemArg as TextLineItem;
            if (item == null)
                return;

            TextSectionUIElement elem = (TextSectionUIElement)info.ContainerElemInfo.ExtractOldElem(typeof(TextSectionUIElement), this);
            if (elem == null)
                elem = new TextSectionUIElement(info.ContainerElemInfo.ContainerElem);

            IMETextStyle imeTextStyle = this.HasStyle ? this.Style.IMETextStyle : IMETextStyle.None;
            elem.Initialize(this, item.GetText(), imeTextStyle);
            elem.Rect = new Rectangle(Point.Empty, item.size);

            if (info.Cache.EditInfo != null)
                elem.CaretRange = new FormattedTextEditInfo.Range(item.start, item.length);

            item.Elem = elem;
        }

        #endregion Base overrides
    }
}
