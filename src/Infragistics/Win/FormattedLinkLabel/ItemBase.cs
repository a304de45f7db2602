namespace Infragistics.Win.FormattedLinkLabel
{
    using System.Drawing;

    /// <summary>
    /// One piece of a layout pass: the node it was made for, its size, and the element created for
    /// it (null until the node creates one, or while only measuring).
    /// </summary>
    internal abstract class ItemBase
    {
        private NodeBase node;
        internal Size size;
        private UIElement elem;

        protected ItemBase(NodeBase node, Size size, UIElement elem)
        {
            this.node = node;
            this.size = size;
            this.elem = elem;
        }

        internal NodeBase Node
        {
            get { return this.node; }
        }

        internal UIElement Elem
        {
            get { return this.elem; }
            set { this.elem = value; }
        }
    }
}
