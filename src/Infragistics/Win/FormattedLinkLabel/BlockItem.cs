namespace Infragistics.Win.FormattedLinkLabel
{
    using System.Drawing;

    /// <summary>
    /// A node laid out apart from the flow of the lines as one block (a floating node): its size
    /// and the element holding what was created for it.
    /// </summary>
    internal class BlockItem : ItemBase
    {
        internal BlockItem(NodeBase node, Size size, UIElement elem)
            : base(node, size, elem)
        {
        }
    }
}
