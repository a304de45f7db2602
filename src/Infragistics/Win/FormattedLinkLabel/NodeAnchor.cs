namespace Infragistics.Win.FormattedLinkLabel
{
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using Infragistics.Win.AppStyling;

    /// <summary>
    /// Represents a link (i.e., an &lt;a href="..."&gt; element) within the XML contents. Its
    /// content takes the owner's link appearance (visited or hot tracked as the link is), a click
    /// on it is passed to the owner, and moving the mouse over it or off it redraws it.
    /// </summary>
    internal class NodeAnchor : NodeInline
    {
        public const string XML_ELEMENT_NAME = "a";

        internal const string ATTRIBUTE_HREF = "href";

        /// <summary>The custom appearance areas of a link's states.</summary>
        internal const string AREA_LINK = "Link";
        internal const string AREA_VISITED_LINK = "VisitedLink";
        internal const string AREA_HOT_TRACK_LINK = "HotTrackLink";

        private string href;

        #region Properties

        /// <summary>
        /// Gets/sets the address the link points to.
        /// </summary>
        public string HRef
        {
            get { return this.href; }
            set { this.href = value; }
        }

        #endregion Properties

        #region Base overrides

        public override bool ReadAttribute(ref AttributeNameValue nv)
        {
            if (ATTRIBUTE_HREF == nv.NameLower)
            {
                this.href = Parser.UnescapeText(nv.Value, true);
                return true;
            }

            return base.ReadAttribute(ref nv);
        }

        public override void GetAttributes(StringBuilder appendStringBuilder)
        {
            if (this.href != null)
                Parser.AppendAttribute(true, appendStringBuilder, ATTRIBUTE_HREF, Parser.EscapeText(this.href, true));

            base.GetAttributes(appendStringBuilder);
        }

        /// <summary>
        /// Returns the XML element for this node.
        /// </summary>
        public override string XmlElementName { get { return XML_ELEMENT_NAME; } }

        /// <summary>
        /// The link's own style first, then the owner's appearance of the link's state (hot
        /// tracked over visited over plain link).
        /// </summary>
        protected override void ResolveSelfAppearance(ref AppearanceData appData, ref ResolveAppearanceContext info)
        {
            base.ResolveSelfAppearance(ref appData, ref info);

            IFormattedLinkLabelOwner owner = info.Owner;
            if (owner == null || !owner.AreLinksSupported)
                return;

            string area = AREA_LINK;
            if (info.UIStateInfo != null && info.UIStateInfo.IsNodeHotTracked(this) && info.UIStateInfo.AreLinksUIActive(true))
                area = AREA_HOT_TRACK_LINK;
            else if (owner.IsLinkVisited(this))
                area = AREA_VISITED_LINK;

            ResolveAppearanceContext linkContext = info.ForCustomArea(area);
            owner.ResolveAppearance(ref appData, ref linkContext);
            info.flags = linkContext.flags;
        }

        /// <summary>
        /// A link is redrawn when the mouse enters or leaves it (hot tracking) or is pressed on it.
        /// </summary>
        public override bool ShouldInvalidate(FormattedTextUIStateInfo info, UIElementInputType inputType)
        {
            if (info.AreLinksUIActive(true))
                return true;

            return base.ShouldInvalidate(info, inputType);
        }

        public override bool HasMouseActionAt(FormattedTextUIStateInfo info, UIElement elem, MouseEventArgs eventArgs)
        {
            if (info.AreLinksUIActive(true))
                return true;

            return base.HasMouseActionAt(info, elem, eventArgs);
        }

        /// <summary>
        /// A click on the link is passed to the owner, which raises the link clicked event.
        /// </summary>
        public override void OnClick(FormattedTextUIStateInfo info, UIElement elem, Point mousePos, MouseButtons mouseButton)
        {
            if (info.AreLinksUIActive(true))
            {
                info.Owner.OnLinkClicked(this, mouseButton);
                info.InvalidateDescendants(this);
                return;
            }

            base.OnClick(info, elem, mousePos, mouseButton);
        }

        #endregion Base overrides
    }
}
