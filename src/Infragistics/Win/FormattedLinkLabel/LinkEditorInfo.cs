namespace Infragistics.Win.FormattedLinkLabel
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The owner of the formatted text shown by a <see cref="FormattedLinkEditor"/> element: it
    /// answers for the editor and the editor's owner (the value read from the owner, appearance,
    /// font, enabled state, wrapping, links).
    /// </summary>
    internal class LinkEditorInfo : ParsedFormattedTextValue.LinkLabelOwnerAdapter
    {
        #region Member Variables

        private FormattedLinkEditor editor;
        private EmbeddableEditorOwnerBase owner;
        private object ownerContext;

        // the owner's value the cached parsed value was read from
        private bool hasCachedValue;
        private object cachedOwnerValue;
        private ParsedFormattedTextValue cachedValue;

        #endregion Member Variables

        #region Constructor

        internal LinkEditorInfo(FormattedLinkEditor editor, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            this.Initialize(editor, owner, ownerContext);
        }

        #endregion Constructor

        #region Properties

        internal FormattedLinkEditor Editor
        {
            get { return this.editor; }
        }

        internal EmbeddableEditorOwnerBase Owner
        {
            get { return this.owner; }
        }

        internal object OwnerContext
        {
            get { return this.ownerContext; }
        }

        /// <summary>
        /// The owner's value as formatted text (read again when the owner's value changed).
        /// </summary>
        internal ParsedFormattedTextValue Value
        {
            get
            {
                this.SyncOwnerInfo(false);
                return this.cachedValue;
            }
        }

        /// <summary>
        /// True when the control of the owner has the input focus.
        /// </summary>
        internal bool IsFocused
        {
            get
            {
                Control control = this.owner != null ? this.owner.GetControl(this.ownerContext) : null;
                return control != null && control.ContainsFocus;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Points the info at another editor, owner or context; the cached value is read again
        /// when one of them changed.
        /// </summary>
        internal void Initialize(FormattedLinkEditor editor, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            if (this.editor != editor || this.owner != owner || this.ownerContext != ownerContext)
                this.ResetCachedValue();

            this.editor = editor;
            this.owner = owner;
            this.ownerContext = ownerContext;
        }

        /// <summary>
        /// Reads the owner's value again when it changed (or always when
        /// <paramref name="forceRegetValueFromOwner"/>). Returns true when the value was read.
        /// </summary>
        internal bool SyncOwnerInfo(bool forceRegetValueFromOwner)
        {
            if (this.owner == null || this.editor == null)
                return false;

            object ownerValue = this.owner.GetValue(this.ownerContext);

            if (!forceRegetValueFromOwner && this.hasCachedValue && object.Equals(ownerValue, this.cachedOwnerValue))
                return false;

            this.cachedOwnerValue = ownerValue;
            this.cachedValue = this.editor.ParseValue(ownerValue);
            this.hasCachedValue = true;
            return true;
        }

        /// <summary>
        /// Drops the cached value, so the next read takes the owner's value again.
        /// </summary>
        internal void ResetCachedValue()
        {
            this.hasCachedValue = false;
            this.cachedOwnerValue = null;
            this.cachedValue = null;
        }

        /// <summary>
        /// Resolves the owner's appearance of the element.
        /// </summary>
        internal void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags flags)
        {
            if (this.owner != null)
                this.owner.ResolveAppearance(this.ownerContext, ref appData, ref flags, EmbeddableEditorArea.Default, false, null);
        }

        /// <summary>
        /// What follows a click on a link once its handlers had their say: the link is added to
        /// <paramref name="visitedLinks"/> and opened (an address relative to the owner's base
        /// address is resolved against it), unless the handlers turned either off.
        /// </summary>
        internal static void ProcessLinkClickedEvent(LinkClickedEventArgs e, IVisitedLinksManager visitedLinks, IFormattedLinkLabelOwner owner)
        {
            if (e == null || string.IsNullOrEmpty(e.LinkRef))
                return;

            if (e.AddToVisitedLinks && visitedLinks != null)
                visitedLinks.AddToVisitedList(e.LinkRef, e.LinkText, e.Context);

            if (e.OpenLink)
            {
                Exception error;
                Uri uri = FormattedTextUtils.CreateURI(owner != null ? owner.BaseURL : null, e.LinkRef, out error);
                if (uri != null)
                {
                    try
                    {
                        Process.Start(uri.ToString());
                    }
                    catch (Exception)
                    {
                        // a link nothing can open stays unopened
                    }
                }
            }
        }

        #endregion Methods

        #region IFormattedLinkLabelOwner

        /// <summary>
        /// The element's appearance comes from the owner; a link state's appearance from the
        /// owner's custom area of that state.
        /// </summary>
        public override void ResolveAppearance(ref AppearanceData appData, ref ResolveAppearanceContext info)
        {
            if (this.owner == null)
                return;

            if (ResolveAppearanceContext.Embeddable == info.context)
            {
                this.ResolveAppearance(ref appData, ref info.flags);
                return;
            }

            string area, custom;
            Infragistics.Win.AppStyling.RoleState state;
            info.GetResolveInfo(out area, out custom, out state);

            if (string.IsNullOrEmpty(area))
                return;

            // The editor's UnderlineLinks decides a link's underline before the link appearances do.
            UnderlineLink underlineLinks = this.editor != null ? this.editor.UnderlineLinks : UnderlineLink.Default;
            bool isLink = area == NodeAnchor.AREA_LINK || area == NodeAnchor.AREA_VISITED_LINK || area == NodeAnchor.AREA_HOT_TRACK_LINK;
            if (isLink && underlineLinks != UnderlineLink.Default && 0 != (info.flags & AppearancePropFlags.FontUnderline))
            {
                bool underline = underlineLinks == UnderlineLink.Always ||
                    (underlineLinks == UnderlineLink.WhenHovered && area == NodeAnchor.AREA_HOT_TRACK_LINK);
                appData.FontData.Underline = underline ? DefaultableBoolean.True : DefaultableBoolean.False;
                info.flags &= ~AppearancePropFlags.FontUnderline;
            }

            this.owner.ResolveAppearance(this.ownerContext, ref appData, ref info.flags, EmbeddableEditorArea.Default, false, area);
        }

        /// <summary>
        /// The editor raises its link clicked event; then the link is processed (visited, opened)
        /// as the handlers left it.
        /// </summary>
        public override void OnLinkClicked(NodeAnchor node, MouseButtons mouseButtons)
        {
            LinkClickedEventArgs e = new LinkClickedEventArgs(node.HRef, node.GetText(true), this.ownerContext, mouseButtons);

            if (this.editor != null)
                this.editor.OnLinkClicked(e);

            ProcessLinkClickedEvent(e, this.editor != null ? this.editor.VisitedLinksManagerResolved : FormattedLinkEditor.VisitedLinks, this);
        }

        public override bool IsLinkVisited(NodeAnchor node)
        {
            IVisitedLinksManager visitedLinks = this.editor != null ? this.editor.VisitedLinksManagerResolved : FormattedLinkEditor.VisitedLinks;
            return visitedLinks.IsLinkVisited(node.HRef, node.GetText(true), this.ownerContext);
        }

        public override Font BaseFont
        {
            get
            {
                Control control = this.owner != null ? this.owner.GetControl(this.ownerContext) : null;
                return control != null ? control.Font : base.BaseFont;
            }
        }

        public override bool IsEnabled
        {
            get { return this.owner == null || this.owner.IsEnabled(this.ownerContext); }
        }

        public override GdiDrawStringFlags GdiDrawStringFlags
        {
            get
            {
                EmbeddableUIElementBase element = this.owner != null ? this.owner.GetEditorElement(this.ownerContext) : null;
                return element != null ? DrawUtility.GetGdiDrawStringFlags(element) : base.GdiDrawStringFlags;
            }
        }

        /// <summary>
        /// Wrapped when the owner wraps its text, else not.
        /// </summary>
        public override DefaultableBoolean WrapText
        {
            get
            {
                if (this.owner == null)
                    return DefaultableBoolean.Default;

                return this.owner.WrapText(this.ownerContext) ? DefaultableBoolean.True : DefaultableBoolean.False;
            }
        }

        public override string BaseURL
        {
            get { return this.editor != null ? this.editor.BaseURL : null; }
        }

        public override bool ShouldIncludeSpaceAfterParagraph
        {
            get { return this.editor == null || this.editor.ShouldIncludeSpaceAfterParagraph; }
        }

        #endregion IFormattedLinkLabelOwner
    }
}
