using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.FormattedLinkLabel
{
	#region FormattedTextEditorControlUIElementBase


	/// <summary>
	/// A child <see cref="UIElement"/> for <see cref="UltraFormattedTextEditor"/> containing the other elements associated with <b>UltraLinkLabel</b> control.
	/// </summary>
	public class FormattedTextEditorControlUIElementBase : ControlUIElementBase
	{
		private FormattedLinkEmbeddableUIElement formattedLinkEmbeddableElement;

		/// <summary>
		/// The control is both the owner and the primary context. The Control property reads it
		/// back through PrimaryContext.
		/// </summary>
		internal FormattedTextEditorControlUIElementBase(UltraFormattedTextEditorBase control) : base(control, control)
		{	
			//Set the role context to the control
			this.PrimaryContext = control;
		}

		internal UltraFormattedTextEditorBase Control
		{
			get { return (UltraFormattedTextEditorBase)this.PrimaryContext; }
		}

		#region InitAppearance

		/// <summary>
		/// Initializes the appearance of the element.
		/// </summary>
		/// <param name="appData">The <see cref="AppearanceData"/> reference that will be resolved/</param>
		/// <param name="flags">The appearance properties that will be resolved.</param>
		protected override void InitAppearance(ref AppearanceData appData, ref AppearancePropFlags flags)
		{
			this.Control.ResolveAppearance( ref appData, ref flags );
		}

		#endregion // InitAppearance

		#region EditorElement

		internal FormattedLinkEmbeddableUIElement EditorElement
		{
			get
			{
				// The element is created once and reused. The current value, null on the first
				// call, is passed so the editor may recycle it.
				if (formattedLinkEmbeddableElement == null)
				{
					UltraFormattedTextEditorBase formattedTextEditor = this.Control;

					formattedLinkEmbeddableElement = (FormattedLinkEmbeddableUIElement)formattedTextEditor.Editor.GetEmbeddableElement(this, formattedTextEditor.EditorOwnerInfo, formattedTextEditor, true, true, true, formattedLinkEmbeddableElement);
				}
				return formattedLinkEmbeddableElement;
			}
		}

		#endregion // EditorElement

		#region PositionChildElements
		/// <summary>
		/// Positions the child elements of the control
		/// </summary>
		protected override void PositionChildElements()
		{
			// Children are cleared and the single editor element is re-added on every layout, so
			// exactly one child remains.
			this.ChildElements.Clear();
			
			FormattedLinkEmbeddableUIElement editorElem = this.EditorElement;

			// The editor element fills the area inside the borders and draws the background
			// itself. That is why DrawBackColor and DrawImageBackground are empty.
			editorElem.Rect = this.RectInsideBorders;
			this.ChildElements.Add( editorElem );
		}
		#endregion //PositionChildElements

		#region PerformKeyAction
		/// <summary>
		/// Override this method within derived elements to perform specialized keyboard actions.
		/// </summary>
		/// <param name="actionCode">Enum value to indicate which key is pressed.</param>
		/// <param name="shift">Boolean flag that indicates whether shift key is pressed.</param>
		/// <param name="control">Boolean flag that indicates whether control key is pressed.</param>
		/// <returns>True if the message is processed, otherwise false. If true, the parent wil fire its KeyActionMappingTriggered event.</returns>
		protected override bool PerformKeyAction(Enum actionCode, bool shift, bool control)
		{
			// Returns false so that no key action is handled by this element.
			return false;
		}
		#endregion //PerformKeyAction

		#region DrawBackColor

		/// <summary>
		/// Determines whether the entire control should draw its background
		/// </summary>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// don't do anything special since the embeddable element will draw the back color
		}
		#endregion // DrawBackColor

		#region DrawImageBackground

		/// <summary>
		/// Draws the background image.
		/// </summary>
		/// <param name="drawParams"><see cref="UIElementDrawParams"/></param>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{	
			// don't do anything special since the embeddable element will draw the background
		}
		#endregion // DrawImageBackground

		#region UIRole

		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get { return Infragistics.Win.Misc.StyleUtils.GetMainRole( this.Control ); }
		}

		#endregion // UIRole

		#region RightToLeft

		public override RightToLeft RightToLeft
		{
			get 
			{
				return this.Control.RightToLeft;
			}
		}

		#endregion // RightToLeft
	}

	#endregion //FormattedTextEditorControlUIElementBase
}
