namespace Infragistics.Win.FormattedLinkLabel
{
    using System;
    using System.Text;
    using System.Drawing;

    using Infragistics.Win;

    /// <summary>
    /// Represents one or more spaces within text.
    /// </summary>
    /// <seealso cref="FormattedTextConverter.Source"/>
    /// <seealso cref="FormattedTextSource"/>
    /// <seealso cref="NodeImage"/>
    /// <seealso cref="NodeInline"/>
    /// <seealso cref="NodeText"/>
    /// <seealso cref="SpaceCount"/>
    internal class NodeNBSP : NodeText
    {
        #region Member Variables

        private int spaceCount;

        #endregion Member Variables

        #region Constructor(s)

        /// <summary>
        /// Initializes a <see cref="NodeNBSP"/> instance.
        /// </summary>
        public NodeNBSP()
            : base()
        {
            this.SpaceCount = 1;
            //           ^
            //           |
            // This invokes the property setter, which will set both the
            // this.spaceCount and this.text member variables.
        }

        #endregion // Constructor(s)

        #region Public Properties

        /// <summary>
        /// Gets/sets the text content of this node.
        /// </summary>
        public override string Text
        {
            set
            {
                base.Text = value;

                // A null text is counted as zero spaces.
                int count = value != null ? value.Length : 0;

                // SpaceCount is set only when the length differs. Its setter assigns Text again,
                // and this check stops that from recursing.
                if (count != this.spaceCount)
                    this.SpaceCount = count;
            }

            get { return base.Text; }
        }

        /// <summary>
        /// Gets the number of spaces (ala the entity reference &amp;nbsp;) represented by this node when formatted as a string via <see cref="NodeBase.GetNodeText"/>.
        /// </summary>
        public int SpaceCount
        {
            set
            {
                if (this.spaceCount != value)
                {
                    // Negative counts throw, but only after the equality check, so a value equal
                    // to the current count never reaches this test.
                    if (value < 0)
                        throw new ArgumentOutOfRangeException();

                    this.spaceCount = value;

                    // Zero spaces give empty text. The early return skips building a string.
                    if (value <= 0)
                    {
                        this.Text = string.Empty;
                        return;
                    }

                    // update the string with new space count
                    //
                    StringBuilder sb = new StringBuilder(value);
                    // Text always has exactly SpaceCount ordinary spaces; for example a count of 3
                    // gives "   ". Only GetNodeText turns them into entities.
                    for (int i = 0, count = this.SpaceCount; i < count; ++i)
                        sb.Append(" ");

                    this.Text = sb.ToString();
                }
            }
            get
            {
                return this.spaceCount;
            }
        }

        /// <summary>
        /// Returns the character terminating the gdi+ string draw.
        /// </summary>
        protected internal override char GdiPlusDrawStringTerminator { get { return (char)0x200B; } }
        #endregion Public Properties

        #region Protected Properties

        /// <summary>
        /// Gets the entity reference (without any preceding ampersand and a trailing ';') that represents the space (&amp;nbsp;).
        /// </summary>
        /// <remarks>
        /// Subclasses should override this property to declare their entity reference; the NodeNBSP (the most common space node)
        /// represents a non-breaking space (e.g. &amp;nbsp;).
        /// </remarks>
        protected virtual String EntityReference { get { return "nbsp"; } }

        #endregion Protected Properties


        #region Base overrides

        /// <summary>
        /// Appends the text associated with this node and any of its descendants to the specified StringBuilder.
        /// </summary>
        /// <param name="appendStringBuilder">StringBuilder to append to.</param>
        /// <param name="raw">True to suppress any entity encoding; use false if the text/characters are to be written out in human-readable XML format.</param>
        /// <remarks>
        /// <para class="body">This is used to handle the &amp;nbsp; entity derived nodes.</para>
        /// </remarks>
        protected override void GetNodeText(System.Text.StringBuilder appendStringBuilder, bool raw)
        {
            // Raw output gives the plain spaces. Otherwise each space becomes one entity, so a
            // count of 2 gives "&nbsp;&nbsp;".
            if (raw)
            {
                appendStringBuilder.Append(this.Text);
                return;
            }

            String entityReference = this.EntityReference;

            for (int i = 0, count = this.SpaceCount; i < count; ++i)
            {
                appendStringBuilder.Append('&');
                appendStringBuilder.Append(entityReference);
                appendStringBuilder.Append(';');
            }
        }

        internal override void RemovePrefixCaretPositions(FormattedTextEditInfo.Range range)
        {
            base.RemovePrefixCaretPositions(range);

            // Removing caret positions changes Text through the base class. spaceCount is written
            // directly to match the new length without rebuilding the text.
            this.spaceCount = this.Text.Length;
        }

        /// <summary>
        /// Positions this node (and its children/siblings) into the layout stack managed by the specified positioning info structure.
        /// </summary>
        /// <param name="info">Structure used to track state during positioning.</param>
        protected override void PositionSelf(ref PositionElementsInfo info)
        {
            Font font = info.Cache.GetFont(this, true);

            TextRenderingMode? ctm = info.Cache.EditInfo == null ? null : info.Cache.EditInfo.Owner.GetTextRenderingMode(info.Cache.EditInfo.OwnerContext);

            // The text cache is checked against the current font and rendering mode before any
            // cached position is reused.
            this.VerifyNodeTextCache(font, ctm);

            if (this.PositionSelfFromCache(ref info))
                return;

            int spaces = this.SpaceCount;

            // A node with no spaces adds no line item and takes no room.
            if (spaces <= 0)
                return;

            String text = this.Text;

            SizeF textSize = info.Cache.MeasureText(text, 0, text.Length, font);

            int descent, height, editSpace;
            NodeText.TextLayoutInfo.GetDescentAndHeight(ref info, font, out descent, out height, out editSpace);

            // NodeEditSpace items must not start or end a line, so they stay attached to the
            // content next to them.
            bool preventStart = this is NodeEditSpace;
            bool preventEnd = this is NodeEditSpace;

            LineItem addedItem = this.AddLineItem(ref info, 0, text.Length, textSize, false, editSpace, height, preventStart, preventEnd);
        }

        #endregion Base overrides
    }
}
