namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// What the click that puts a control container editor's element in edit mode does: only
	/// enter edit mode, or enter it and pass the click on to the editing control.
	/// </summary>
	public enum EnterEditModeMouseBehavior
	{
		EnterEditModeOnly,
		EnterEditModeAndClick
	}
}
