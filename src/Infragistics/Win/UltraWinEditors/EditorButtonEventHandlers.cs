namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>Handles an event of an editor button.</summary>
	public delegate void EditorButtonEventHandler(object sender, EditorButtonEventArgs e);

	/// <summary>Handles the click of a spin button.</summary>
	public delegate void SpinButtonClickEventHandler(object sender, SpinButtonClickEventArgs e);

	/// <summary>Handles the event that sets the first check state of a state button.</summary>
	public delegate void InitializeCheckStateEventHandler(object sender, InitializeCheckStateEventArgs e);

	/// <summary>Handles the event before an editor button shows its drop down.</summary>
	public delegate void BeforeEditorButtonDropDownEventHandler(object sender, BeforeEditorButtonDropDownEventArgs e);

	/// <summary>Handles the event before the check state of a state button changes.</summary>
	public delegate void BeforeCheckStateChangedEventHandler(object sender, BeforeCheckStateChangedEventArgs e);
}
