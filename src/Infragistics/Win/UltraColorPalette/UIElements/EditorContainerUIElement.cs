using System.Windows.Forms;

namespace Infragistics.Win.UltraColorPalette.UIElements
{
    /// <summary>
    /// An editor container UIElement which contains a single sub element representing the sub-editor.
    /// </summary>
    public class EditorContainerUIElement : ColorPaletteUIElementBase
    {
        #region Constructor

        /// <summary>
        /// The UIElement state constructor.
        /// </summary>
        /// <param name="parent"></param>
        public EditorContainerUIElement(UIElement parent)
            : base(parent)
        {
        }
        #endregion Constructor

        #region Internal Methods
        /// <summary>
        /// Returns the element of the embeddable editor.
        /// </summary>
        /// <param name="editor"></param>
        /// <param name="owner"></param>
        /// <param name="ownerContext"></param>
        /// <param name="oldElements"></param>
        /// <returns></returns>
        internal EmbeddableUIElementBase GetEmbeddableElement(EmbeddableEditorBase editor, EmbeddableEditorOwnerBase owner, object ownerContext, UIElementsCollection oldElements)
        {
            // The element type comes from the editor, so any element of that type left from the
            // last layout can be reused.
            System.Type embeddableUIElementType = editor.GetEmbeddableElementType();

            EmbeddableUIElementBase embeddableUIElement = UIElement.ExtractExistingElement(oldElements, embeddableUIElementType, true) as EmbeddableUIElementBase;

            const bool OWNER_COMPATIBILITY = true;

            // The editor sets up the reused element (or a new one when none could be reused) for this owner and context.
            embeddableUIElement = editor.GetEmbeddableElement(this, owner, ownerContext, true, OWNER_COMPATIBILITY, false, embeddableUIElement);

            return embeddableUIElement;
        }
        #endregion // Internal Methods
    }
}
