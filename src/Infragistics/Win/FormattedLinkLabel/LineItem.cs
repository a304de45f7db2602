namespace Infragistics.Win.FormattedLinkLabel
{
    using System.Drawing;

    /// <summary>
    /// An item placed in a line: its vertical offset from the line reference given by
    /// <see cref="OffsetType"/>, where its element was put the last time (so a replay from the
    /// node's cache can move it), and whether the line may wrap after it. A plain item (an image,
    /// the filler of a span's minimum width) holds no text; text items say more in
    /// <see cref="NodeText.TextLineItem"/>.
    /// </summary>
    internal class LineItem : ItemBase
    {
        /// <summary>
        /// The line reference an item's <see cref="Offset"/> is measured from.
        /// </summary>
        internal enum LineItemOffsetType
        {
            TopBaseLine,
            Top,
            Center,
            Bottom,
            BottomBaseLine,
        }

        private int offset;
        private LineItemOffsetType offsetType;
        private bool canWrapAfterThisItem;
        private Point originalElemLocation;

        internal LineItem(NodeBase node, Size size, UIElement elem)
            : base(node, size, elem)
        {
            this.offsetType = node != null ? node.DefaultLineItemOffsetType : LineItemOffsetType.BottomBaseLine;
        }

        internal int Offset
        {
            get { return this.offset; }
            set { this.offset = value; }
        }

        internal LineItemOffsetType OffsetType
        {
            get { return this.offsetType; }
            set { this.offsetType = value; }
        }

        /// <summary>
        /// True once the line may be broken after this item (set when a space or a break point
        /// follows it).
        /// </summary>
        internal bool CanWrapAfterThisItem
        {
            get { return this.canWrapAfterThisItem; }
            set { this.canWrapAfterThisItem = value; }
        }

        internal Point OriginalElemLocation
        {
            get { return this.originalElemLocation; }
            set { this.originalElemLocation = value; }
        }

        /// <summary>True when the item is made only of spaces.</summary>
        internal virtual bool IsSpace
        {
            get { return false; }
        }

        internal virtual bool BeginsWithSpace
        {
            get { return false; }
        }

        internal virtual bool EndsWithSpace
        {
            get { return false; }
        }

        /// <summary>
        /// True when the item can be split within itself (a word too long for the line).
        /// </summary>
        internal virtual bool ContainsBreakPoint
        {
            get { return false; }
        }

        /// <summary>The least height of a line holding this item.</summary>
        internal virtual int MinLineHeight
        {
            get { return 0; }
        }
    }
}
