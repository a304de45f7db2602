using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// UI Element for embeddable check.
	/// </summary>
	/// <remarks>
	/// <p class="body">This element used in conjunction with the <see cref="CheckEditor"/> object to provide an embeddable check editor control
	/// that can be embedded in a cell or row of grids.</p>
	/// <seealso cref="CheckEditor"/>
	/// </remarks>
	public class EmbeddableCheckUIElement : EmbeddableToggleUIElementBase
	{
		/// <summary>
		/// Initializes a new <see cref="EmbeddableCheckUIElement"/>
		/// </summary>
		/// <param name="parentElement">The parent <see cref="UIElement"/></param>
		/// <param name="owner">The owner of the element which provides services and processes events for the element <see cref="EmbeddableEditorOwnerBase"/></param>
		/// <param name="editor">The editor instance (<see cref="CheckEditor"/>) instance associated with this element.</param>
		/// <param name="ownerContext">An optional context parameter specifying what part of the element that this item being created is for</param>
		/// <param name="includeEditElements">Specifies whether the edit elements of the element should be included in the element hierarchy</param>
		/// <param name="reserveSpaceForEditElements">Specifies whether space for the edit elements of the element should be reserved</param>
		/// <param name="drawOuterBorders">Specifies whether the outer borders should be drawn</param>
		/// <param name="isToolTip">Specifies whether the element is a tooltip</param>
		public EmbeddableCheckUIElement( UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip )
			: base( parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip, GlyphType.CheckBox )
		{
		}
	}
}
