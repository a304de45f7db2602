namespace Infragistics.Win.FormattedLinkLabel
{
    using System.Drawing;

    /// <summary>
    /// A floating block while the lines flow around it: the block, the side it floats to (from its
    /// node's style) and the rectangle it was placed in.
    /// </summary>
    internal class FloatingObjectInfo
    {
        private BlockItem item;
        internal Rectangle rect;

        /// <summary>
        /// Orders floats by the bottom of their rectangles, from the top of the layout down.
        /// </summary>
        internal class FloatingObjectBottomComparer : System.Collections.Generic.IComparer<FloatingObjectInfo>
        {
            public int Compare(FloatingObjectInfo x, FloatingObjectInfo y)
            {
                return x.rect.Bottom.CompareTo(y.rect.Bottom);
            }
        }

        internal FloatingObjectInfo(BlockItem item)
        {
            this.item = item;
            this.rect = new Rectangle(Point.Empty, item.size);
        }

        internal BlockItem Item
        {
            get { return this.item; }
        }

        internal FloatType FloatTyle
        {
            get
            {
                NodeBase node = this.item.Node;
                return node != null && node.HasStyle ? node.Style.FloatType : FloatType.Default;
            }
        }

        /// <summary>
        /// Moves the float and its element sideways by <paramref name="deltaX"/>.
        /// </summary>
        internal void OffsetHorizontally(int deltaX)
        {
            this.rect.Offset(deltaX, 0);
            if (this.item.Elem != null)
                this.item.Elem.Offset(deltaX, 0, true);
        }
    }
}
