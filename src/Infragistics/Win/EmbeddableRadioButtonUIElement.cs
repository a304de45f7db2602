using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing.Design;
using Infragistics.Shared;
using System.Security.Permissions;

using Infragistics.Win.AppStyling;
namespace Infragistics.Win
{
    #region EmbeddableRadioButtonUIElement

	/// <summary>
	/// Element used to represent a radioButton editor.
	/// </summary>
	public class EmbeddableRadioButtonUIElement : EmbeddableToggleUIElementBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="EmbeddableRadioButtonUIElement"/> class.
		/// </summary>
		/// <param name="parentElement">The parent Ui element.</param>
		/// <param name="owner">The embeddable editor object which uses this element.</param>
		/// <param name="editor">The editor which uses this element.</param>
		/// <param name="ownerContext">A context argument to be passed to the owner when requesting information about the instances being represented by this element.</param>
		/// <param name="includeEditElements">Set to true if edit elements should be included.</param>
		/// <param name="reserveSpaceForEditElements">Set to true if space should be reserved even if not included.</param>
		/// <param name="drawOuterBorders">Set to true if borders are to be drawn.</param>
		/// <param name="isToolTip">true if this element is representing a tooltip.</param>
		public EmbeddableRadioButtonUIElement( UIElement parentElement, 
			EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, 
			bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip ) 
			: 
			base(
			parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip, GlyphType.RadioButton )
		{
		}

	} // end of class EmbeddableRadioButtonUIElement

	#endregion // EmbeddableRadioButtonUIElement
}
