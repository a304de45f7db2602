/*
 * Hosts the palette's hue track bar editor as this element's only child. On each layout pass the
 * previous children are detached, an embeddable element for the editor is obtained through
 * GetEmbeddableElement (reusing a matching old element when one exists), sized to the area inside
 * the borders and added, and then the editor enters edit mode on that element.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraColorPalette.UIElements
{
    /// <summary>
    /// An EditorContainerUIElement subclass for hue slider.
    /// </summary>
    public class HueSliderUIElement : EditorContainerUIElement
    {
        #region Constructor
        /// <summary>
        /// The UIElement state constructor.
        /// </summary>
        /// <param name="parent"></param>
        public HueSliderUIElement(UIElement parent)
            : base(parent)
        {
        }
        #endregion Constructor

        #region Base Class Overrides
        #region PositionChildElements
        protected override void PositionChildElements()
        {
            // The old collection is kept so GetEmbeddableElement can reuse an element from it
            // while this pass adds children anew.
            UIElementsCollection oldElementsCollection = this.childElementsCollection;
            this.childElementsCollection = null;

            UltraColorPalette palette = this.ColorPalette;
            // Without a palette there is no editor to host, so the element is left with no
            // children.
            if (palette == null)
                return;

            Rectangle rectInsideBorders = this.RectInsideBorders;

            EmbeddableUIElementBase trackBarElement = this.GetEmbeddableElement(palette.HueTrackBarEditor, palette.HueTrackBarEditorOwner, palette.hueTrackBarEditorOwnerContext, oldElementsCollection);
            trackBarElement.Rect = rectInsideBorders;
            this.ChildElements.Add(trackBarElement);
            // Edit mode is entered on every layout pass, after the element is sized and added.
            palette.HueTrackBarEditor.EnterEditMode(trackBarElement);
        }
        #endregion // PositionChildElements
        #endregion // Base Class Overrides
    }
}
