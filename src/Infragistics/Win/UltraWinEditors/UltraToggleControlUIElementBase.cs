namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// The main element of a toggle control (UltraCheckEditor, UltraRadioButton): it holds the element of
	/// the control's editor, which fills it.
	/// </summary>
	public abstract class UltraToggleControlUIElementBase : ControlUIElementBase
	{
		/// <summary>
		/// Creates the main element of the control.
		/// </summary>
		protected UltraToggleControlUIElementBase(UltraToggleEditorBase toggleControl) : base(toggleControl, toggleControl)
		{
		}

		private UltraToggleEditorBase ToggleControl
		{
			get { return (UltraToggleEditorBase)this.Control; }
		}

		/// <summary>
		/// Places the editor's element (the one of the last layout when there is one) over the whole
		/// element, inside its borders.
		/// </summary>
		protected override void PositionChildElements()
		{
			UltraToggleEditorBase control = this.ToggleControl;
			ToggleEditorBase editor = control.ToggleEditor;
			UIElementsCollection oldChildElements = this.childElementsCollection;
			this.childElementsCollection = null;

			EmbeddableUIElementBase previous = oldChildElements == null ? null
				: (EmbeddableUIElementBase)UIElement.ExtractExistingElement((System.Collections.ArrayList)oldChildElements, editor.GetEmbeddableElementType(), true);

			EmbeddableUIElementBase element = editor.GetEmbeddableElement(this, control.OwnerInfo, control, true, false, false, false, previous);
			element.Rect = this.RectInsideBorders;
			this.ChildElements.Add(element);

			if (element != previous)
				control.HookIntoEditorMouseEvents(element);
		}
	}
}
