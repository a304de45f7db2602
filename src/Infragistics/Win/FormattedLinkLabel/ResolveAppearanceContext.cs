namespace Infragistics.Win.FormattedLinkLabel
{
    using System.Drawing;
    using Infragistics.Win.AppStyling;

    /// <summary>
    /// What is passed up the node tree while a node's appearance is resolved: the properties still
    /// wanted (<see cref="flags"/>), the owner that resolves what the nodes leave open, the base font
    /// relative font sizes are measured against, and the element's UI state.
    /// </summary>
    internal struct ResolveAppearanceContext
    {
        /// <summary>The owner's appearance of the embeddable element itself.</summary>
        internal const int Embeddable = 0;

        /// <summary>A custom appearance area of the owner (e.g. a link's state).</summary>
        internal const int CustomArea = 1;

        public AppearancePropFlags flags;
        public int context;

        private IFormattedLinkLabelOwner owner;
        private Font baseFont;
        private FormattedTextUIStateInfo uiStateInfo;
        private string area;
        private string custom;
        private RoleState state;

        internal ResolveAppearanceContext(FormattedTextUIElement formattedTextElem)
            : this(formattedTextElem.LinkLabelOwner, null)
        {
            this.baseFont = this.owner != null ? this.owner.BaseFont : null;
            this.uiStateInfo = formattedTextElem.UIStateInfo;
        }

        internal ResolveAppearanceContext(IFormattedLinkLabelOwner owner, Font baseFont)
        {
            this.flags = 0;
            this.context = Embeddable;
            this.owner = owner;
            this.baseFont = baseFont;
            this.uiStateInfo = null;
            this.area = null;
            this.custom = null;
            this.state = 0;
        }

        internal IFormattedLinkLabelOwner Owner
        {
            get { return this.owner; }
        }

        internal Font BaseFont
        {
            get { return this.baseFont; }
        }

        internal FormattedTextUIStateInfo UIStateInfo
        {
            get { return this.uiStateInfo; }
        }

        /// <summary>
        /// This context resolving the owner's custom appearance area <paramref name="area"/>.
        /// </summary>
        internal ResolveAppearanceContext ForCustomArea(string area)
        {
            ResolveAppearanceContext areaContext = this;
            areaContext.context = CustomArea;
            areaContext.area = area;
            return areaContext;
        }

        /// <summary>
        /// The custom appearance area (with its custom name and role state) a context other than
        /// <see cref="Embeddable"/> resolves.
        /// </summary>
        internal void GetResolveInfo(out string area, out string custom, out RoleState state)
        {
            area = this.area;
            custom = this.custom;
            state = this.state;
        }
    }
}
