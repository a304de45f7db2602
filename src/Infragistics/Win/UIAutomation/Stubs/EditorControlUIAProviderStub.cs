using System.Drawing;
using System.Windows.Automation;

namespace Infragistics.Win.UIAutomation.Stubs
{
	/// <summary>
	/// The UI automation provider of a control that shows its value through an embeddable editor: the control's
	/// provider, with the editor and the owner it edits for.
	/// </summary>
	public class EditorControlUIAProviderStub : UltraControlBase.UltraControlUIAProviderStub
	{
		private readonly EmbeddableEditorBase editor;
		private readonly EmbeddableEditorOwnerBase editorOwner;

		/// <summary>
		/// Creates the provider of the control.
		/// </summary>
		public EditorControlUIAProviderStub(UltraControlBase control, EmbeddableEditorBase editor, EmbeddableEditorOwnerBase editorOwner)
			: base(control)
		{
			this.editor = editor;
			this.editorOwner = editorOwner;
		}

		/// <summary>The editor of the control.</summary>
		public EmbeddableEditorBase Editor
		{
			get { return this.editor; }
		}

		/// <summary>The owner the editor edits for.</summary>
		public EmbeddableEditorOwnerBase EditorOwner
		{
			get { return this.editorOwner; }
		}

		/// <summary>An editor control is an edit.</summary>
		public override ControlType GetControlType()
		{
			return ControlType.Edit;
		}

		/// <summary>The control's bounds on the screen.</summary>
		public override Rectangle GetBoundingRectangle()
		{
			UltraControlBase control = this.UltraControl;

			return control.IsHandleCreated ? control.RectangleToScreen(control.ClientRectangle) : Rectangle.Empty;
		}
	}
}
