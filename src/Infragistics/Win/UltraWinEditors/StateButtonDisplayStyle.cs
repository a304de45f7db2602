namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// How a state editor button shows its check state: as a check box, a radio button or a
	/// state (toggle) button, each with two or three states.
	/// </summary>
	public enum StateButtonDisplayStyle
	{
		CheckBox,
		CheckBoxTriState,
		RadioButton,
		StateButton,
		StateButtonTriState
	}
}
