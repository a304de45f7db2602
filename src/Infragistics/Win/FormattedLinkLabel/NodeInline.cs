namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>
    /// Abstract class encapsulating most base functionality of inline (i.e., non-formatting) nodes.
    /// </summary>
    /// <remarks>
    /// <p class="body">
    /// Inline nodes generally represent <i>phrase</i>-level elements (e.g. NodeText, NodeBold, NodeNBSP, NodeEditSpace), 
    /// whereas <i>block</i>-level elements (e.g. NodeParagraph) are the other type derived from NodeBase.
    /// </p>
    /// </remarks>
    /// <seealso cref="FormattedTextConverter.Source"/>
    /// <seealso cref="FormattedTextSource"/>
    /// <seealso cref="NodeImage"/>
    /// <seealso cref="NodeNBSP"/>
    internal abstract class NodeInline : NodeBase
    {
    }
}
