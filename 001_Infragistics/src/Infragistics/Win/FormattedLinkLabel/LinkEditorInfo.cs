namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>
    /// The owner of the formatted text shown by a <see cref="FormattedLinkEditor"/> element: it
    /// answers for the editor and the editor's owner (appearance, font, links, wrapping).
    /// </summary>
    internal class LinkEditorInfo : ParsedFormattedTextValue.LinkLabelOwnerAdapter
    {
        private FormattedLinkEditor editor;
        private EmbeddableEditorOwnerBase owner;
        private object ownerContext;

        internal LinkEditorInfo(FormattedLinkEditor editor, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            this.Initialize(editor, owner, ownerContext);
        }

        internal void Initialize(FormattedLinkEditor editor, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            this.editor = editor;
            this.owner = owner;
            this.ownerContext = ownerContext;
        }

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
    }
}
