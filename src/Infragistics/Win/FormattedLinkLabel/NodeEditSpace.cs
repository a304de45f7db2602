namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>
    /// Represents spaces typed while editing (the &amp;edsp; entity): they draw as plain spaces,
    /// but unlike &amp;nbsp; the line may not start or end with them, so they stay with the content
    /// beside them.
    /// </summary>
    internal class NodeEditSpace : NodeNBSP
    {
        /// <summary>
        /// Initializes a <see cref="NodeEditSpace"/> instance of one space.
        /// </summary>
        public NodeEditSpace()
            : base()
        {
        }

        /// <summary>
        /// Initializes a <see cref="NodeEditSpace"/> instance of <paramref name="spaceCount"/> spaces.
        /// </summary>
        public NodeEditSpace(int spaceCount)
            : base()
        {
            this.SpaceCount = spaceCount;
        }

        /// <summary>
        /// The edit space entity (&amp;edsp;).
        /// </summary>
        protected override string EntityReference { get { return Parser.EDSP; } }
    }
}
