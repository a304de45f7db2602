using Infragistics.Shared;

namespace Infragistics.Win.UltraWinEditors.UltraWinCalc
{
	/// <summary>
	/// The embeddable element displayed by the <see cref="CalcDropDownEditor"/>.
	/// </summary>
	public class EmbeddableCalcDropDownUIElement : EditorWithTextAndDropDownUIElementBase 
	{
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parentElement">Parent element</param>
        /// <param name="owner">Owner of this element</param>
        /// <param name="editor">Context for this element</param>
        /// <param name="ownerContext">The context of the editor as defined by the owner.</param>
        /// <param name="includeEditElements">True if the element should include editing elements.</param>
        /// <param name="reserveSpaceForEditElements">True if the element should leave space for editing elements.</param>
        /// <param name="drawOuterBorders">True to draw the outer borders.</param>
        /// <param name="isToolTip">True if the element is part of a tooltip.</param>
		public EmbeddableCalcDropDownUIElement(UIElement parentElement,EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
			: base (parentElement, owner,   editor, ownerContext,  includeEditElements,  reserveSpaceForEditElements,  drawOuterBorders,  isToolTip )
		{
			
		}
	}
}
