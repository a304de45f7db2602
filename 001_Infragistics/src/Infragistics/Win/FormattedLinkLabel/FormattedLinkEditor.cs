namespace Infragistics.Win.FormattedLinkLabel
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The embeddable editor of formatted text: it shows a value of formatted text (see
    /// <see cref="ParsedFormattedTextValue"/>) with its links, and edits it in place.
    /// </summary>
    public class FormattedLinkEditor : EmbeddableEditorBase
    {
        #region AccessibleTextManager

        /// <summary>
        /// Makes sure a control that hosts formatted text editor elements has its window handle, so
        /// accessibility clients can read the text through it.
        /// </summary>
        internal static class AccessibleTextManager
        {
            internal static void VerifyNativeWindowWasCreated(Control control)
            {
                if (null != control && !control.IsHandleCreated && !control.IsDisposed)
                {
                    IntPtr handle = control.Handle;
                }
            }
        }

        #endregion AccessibleTextManager

        #region Constructor(s)

        public FormattedLinkEditor()
            : base()
        {
        }

        public FormattedLinkEditor(EmbeddableEditorOwnerBase defaultOwner)
            : base(defaultOwner)
        {
        }

        #endregion Constructor(s)

        #region Base overrides

        protected override object GetEditorValue()
        {
            return null;
        }

        public override bool CanEditType(Type type)
        {
            return false;
        }

        public override bool CanRenderType(Type type)
        {
            return false;
        }

        public override Type GetEmbeddableElementType()
        {
            return typeof(FormattedLinkEmbeddableUIElement);
        }

        public override EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement)
        {
            return null;
        }

        public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
        {
            return null;
        }

        #endregion Base overrides
    }
}
