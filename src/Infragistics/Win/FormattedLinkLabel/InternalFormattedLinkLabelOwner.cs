/*
 * Adapts a bare FormattedTextUIElement to the owner interface that the parsed text uses for
 * layout, appearance, links and wrapping; the element returns it as its LinkLabelOwner when no
 * FormattedLinkEmbeddableUIElement ancestor exists. Every override reads from or forwards to the
 * element: appearance goes to its InitAppearance and InitCustomAppearance, link clicks to its
 * OnLinkClicked, and font, enabled state, link support and paragraph spacing are read from it.
 * Only the wrap setting is stored here, written through the element's WrapText property.
 */
#region Using directives

using System.Windows.Forms;
using System.Drawing;

using Infragistics.Win;

using System.Drawing.Drawing2D;
using Infragistics.Win.UltraWinSpellChecker;
#endregion // Using directives

namespace Infragistics.Win.FormattedLinkLabel
{
    internal class InternalFormattedLinkLabelOwner : ParsedFormattedTextValue.LinkLabelOwnerAdapter
    {
        #region Private Members

            private FormattedTextUIElement formattedTextElem;
            /// <summary>
            /// Written by the element's WrapText setter and returned unchanged by the WrapText
            /// override; starts at Default.
            /// </summary>
            internal DefaultableBoolean wrapText = DefaultableBoolean.Default;
        #endregion //Private Members

        #region Constructor
        internal InternalFormattedLinkLabelOwner(FormattedTextUIElement formattedTextElem)
        {
            this.formattedTextElem = formattedTextElem;
        }
        #endregion //Constructor

		#region Base Class Overrides

        #region ResolveAppearance

		/// <summary>
		/// Resolves the appearance for this element.
		/// </summary>
		/// <param name="appData">AppearanceData structure where you set the attributes to matter to you</param>
		/// <param name="info">Includes context of what is being resolved and what properties need to be resolved with whether <see cref="AppearancePropFlags"/> have been set.</param>
		public override void ResolveAppearance(ref AppearanceData appData, ref ResolveAppearanceContext info)
		{


			switch (info.context) {
				// Element's own appearance first, then the default vertical alignment, then font
				// data from the parent element.
				case ResolveAppearanceContext.Embeddable: {
                        this.formattedTextElem.InitAppearanceInternal(ref appData, ref info.flags);

                        VAlign? defVAlign = this.formattedTextElem.DefaultVerticalAlignment;
                        // The default alignment applies only when it is set to something other
                        // than Default, nothing has set TextVAlign yet and the caller still
                        // requests it; clearing the flag afterwards stops later resolvers from
                        // overriding it.
                        if (defVAlign != null && defVAlign != VAlign.Default &&
                            !appData.HasPropertyBeenSet(AppearancePropFlags.TextVAlign) &&
                            AppearancePropFlags.TextVAlign == ( AppearancePropFlags.TextVAlign & info.flags ) ) {

                            appData.TextVAlign = defVAlign.Value;
                            info.flags &= ~AppearancePropFlags.TextVAlign;
                        }

                        // Only the still-requested font bits go to the parent. The parent clears
                        // bits it resolves, and before ^ after is exactly those bits, so the XOR
                        // removes them from info.flags. Example: before holds two font bits, the
                        // parent resolves one, after keeps the other, and only the resolved bit
                        // leaves info.flags.
                        AppearancePropFlags fontFlags = (AppearancePropFlags.FontData & info.flags);
                        if (fontFlags != 0 && this.formattedTextElem.Parent != null) {
                            AppearancePropFlags before = fontFlags;
                            this.formattedTextElem.Parent.ResolveParentAppearance(ref appData, ref fontFlags);
                            AppearancePropFlags after = fontFlags;
                            info.flags ^= (before ^ after);
                        }
					break;
                }

                default: {
                        string area;
                        string custom;
                        Infragistics.Win.AppStyling.RoleState state;
                        info.GetResolveInfo(out area, out custom, out state);

                        // Custom appearance is only consulted for a named area; a null or empty
                        // area resolves nothing.
                        if (area != null && area.Length > 0)
                        {
                            this.formattedTextElem.InitCustomAppearanceInternal(ref appData, ref info.flags, area);
                        }

					break;
				}
			}
		}
		#endregion //ResolveAppearance

        #region OnLinkClicked
        public override void OnLinkClicked(NodeAnchor node, MouseButtons mouseButtons)
        {
            // No event is raised when the element reports links unsupported; the arguments carry
            // the anchor's HRef and its text.
            if ( this.AreLinksSupported)
            {
                LinkClickedEventArgs e = new LinkClickedEventArgs(node.HRef, node.GetText(true), null, mouseButtons);

                this.formattedTextElem.OnLinkClickedInternal(e);
            }
        }
        #endregion //OnLinkClicked

        #region IsLinkVisited
        public override bool IsLinkVisited(NodeAnchor node)
        {
            // Visited state comes from the type-level FormattedLinkEditor.VisitedLinks list, keyed
            // by HRef.
            return FormattedLinkEditor.VisitedLinks.IsLinkVisited(node.HRef);
		}
		#endregion //IsLinkVisited
            #region BaseFont
            public override Font BaseFont
            {
                get
                {
                    // Requires the element to be hosted in a control, as the font comes from that
                    // control.
                    return this.formattedTextElem.Control.Font;
                }
            }
            #endregion //BaseFont

            #region IsEnabled
            public override bool IsEnabled
            {
                get
                {
                    return this.formattedTextElem.Enabled;
                }
            }
            #endregion //IsEnabled
        #endregion //Base Class Overrides    

        #region Properties

        public override bool AreLinksSupported
        {
            get
            {
                return this.formattedTextElem.AreLinksSupported;
            }
        }

        public FormattedTextUIElement FormattedTextElem
        {
            get
            {
                return this.formattedTextElem;
            }
        }

        public override GdiDrawStringFlags GdiDrawStringFlags
        {
            get
            {
                return this.formattedTextElem != null ? this.formattedTextElem.GdiDrawStringFlags : DrawUtility.GetGdiDrawStringFlags(this.formattedTextElem);
            }
        }


        public override DefaultableBoolean WrapText
        {
            get
            {
                return this.wrapText;
            }
        }

        #region ShouldIncludeSpaceAfterParagraph
        public override bool ShouldIncludeSpaceAfterParagraph {
            get {
                return this.formattedTextElem.ShouldIncludeSpaceAfterParagraph;
            }
        }
        #endregion // ShouldIncludeSpaceAfterParagraph


        #endregion //Properties


    }
}
