namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>
    /// An element of a tag the markup does not know: it is kept in the tree so its content is
    /// laid out and drawn as if the tag were not there, and it is not written back out.
    /// </summary>
    internal class NodeUnknown : NodeInline
    {
        /// <summary>
        /// No element is written for an unknown tag, only its content.
        /// </summary>
        public override string XmlElementName { get { return null; } }

        /// <summary>
        /// The node only holds its content.
        /// </summary>
        public override bool IsFormattingNode { get { return true; } }
    }
}
