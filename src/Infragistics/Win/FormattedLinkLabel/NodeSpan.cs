namespace Infragistics.Win.FormattedLinkLabel
{
	using System;
	using System.Drawing;
    using System.Diagnostics;

    /// <summary>
    /// Represents a fragment of XML content that is wrapped by an explicit &lt;span&gt; (and corresponding &lt;/span&gt;) XML element.
    /// </summary>
    [DebuggerDisplay("{GetType().Name,nq}: {Style}")]
    internal class NodeSpan : NodeInline
	{
        public const string XML_ELEMENT_NAME = "span";

        #region Constructor(s)

        /// <summary>
        /// Initializes a <see cref="NodeSpan"/> instance.
        /// </summary>
        internal NodeSpan()
            : this(null)
        {
        }

        internal NodeSpan(StyleInfo style)
            : base()
        {
            this.Style = style;
        }

        #endregion Constructor(s)

        #region Base overrides

        /// <summary>
        /// Returns the XML element for this node.
        /// </summary>
        /// <remarks>
        /// Subclasses should override this method and return the corresponding XML element.
        /// For example, the image node will return &lt;img&gt;.
        /// </remarks>
        /// <seealso cref="FormattedTextConverter.WriteXml"/>
        public override string XmlElementName { get { return XML_ELEMENT_NAME; } }

        /// <summary>
        /// Determines whether this section-level node doesn't necessarily demand a section (e.g. it might represent formatting nodes, but only if the node has
        /// cascaded formatting information).
        /// </summary>
        /// <remarks>
        /// Subclasses should override this method and return false if the node is capable of optimizing out the section (e.g. does not require a
        /// Section element).
        /// </remarks>
        public override bool IsFormattingNode { get { return true; } }

        /// <summary>
        /// Creates the UIElement for an item based on this node used in drawing
        /// </summary>
        /// <param name="info">Context information used to position lines and create UIElements based on the node.</param>
        /// <param name="itemArg">The item just positioned for this node.</param>
        public override void CreateUIElement(ref PositionElementsInfo info, ItemBase itemArg)
        {
            LineItem item = (LineItem)itemArg;

            SectionUIElement targetSecElem = info.ContainerElemInfo.CreateSectionElement(this);
            targetSecElem.Rect = new Rectangle(Point.Empty, item.size);

            item.Elem = targetSecElem;
        }

        /// <summary>
        /// Positions child nodes in the layout stack tracked by the caller.
        /// </summary>
        /// <param name="info">Structure used to track state during positioning.</param>
        protected override void PositionChildNodes(ref PositionElementsInfo info)
        {
            StyleInfo style = this.StyleIfAllocated;

            info.ClearFloatingObjectsHelper(style);

            // Without a min-width, children are positioned normally and no filler item is added.
            if (null == style || null == style.MinWidthNonAlloc)
            {
                // since we just need to position the children, we can just do that.
                // we don't need the minimum width processing below.
                base.PositionChildNodes(ref info);
                return;
            }

            // get the minimum
            StyleInfo.DimensionInfo minWidth = this.Style.MinWidthNonAlloc;

            // remember the top of the current line
            int oldTop = info.currLineInfo.Top;

            // get the width just before we perform the positioning of the nodes within the span
            int oldWidth = info.currLineInfo.Right;

            // just perform the position of the span's children
            base.PositionChildNodes(ref info);

            // if we haven't had to do another line and the floating is not at least as wide as the 
            // minimum specified, we need to create a dummy item of that width
            if (oldTop == info.currLineInfo.Top &&
                oldWidth < info.currLineInfo.Right &&
                info.currLineInfo.Right - oldWidth < minWidth.Value)
            {
                LineItem lastItem = info.currLineInfo.LastItem;

                // create an item of the required width
                Size size = new Size(minWidth.Value - (info.currLineInfo.Right - oldWidth), 0);
                LineItem item = new LineItem(this, size, null);

                // associate its offset based on the last item in the line
                if (null != lastItem)
                {
                    item.Offset = lastItem.Offset;
                    item.OffsetType = lastItem.OffsetType;
                    item.size.Height = lastItem.size.Height;
                }

                info.AddLineItem(item);
            }
        }

        
        /// <summary>
        /// Returns a candidate style simulating the display of this node (specifically beautification attributes).
        /// </summary>
        /// <remarks>
        /// Subclasses should override this method and return the appropriate style information.
        /// </remarks>
        protected override StyleInfo GetNodeSpanEquivalent()
        {
            // A clone is returned, so later changes to the equivalent do not affect this span's
            // style.
            return this.Style.Clone(); 
        }

        
        /// <summary>
        /// Returns the best candidate to support the representation of a section-level node that can't specifically model the formatting of the
        /// specified node.
        /// </summary>
        /// <param name="attributesToClear">Array of style attributes that will be cleared when the node equivalent is returned from this method.</param>
        public override NodeBase GetEquivalentNodeAfterClearingAttributes(string[] attributesToClear)
        {
            StyleInfo nodeStyle = this.StyleIfAllocated;

            // The attributes are removed from this span's own style, not from a copy.
            if (nodeStyle != null)
                nodeStyle.RemoveAttributes(attributesToClear);

            // A span left with no style returns null, meaning it no longer needs to be
            // represented. Otherwise the span itself is returned.
            if (null == nodeStyle || nodeStyle.IsEmpty)
                return null;

            // the node still has style attributes left.
            return this;
        }

        #endregion Base overrides
    }
}
