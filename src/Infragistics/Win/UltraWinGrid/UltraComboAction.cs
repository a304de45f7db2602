namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The actions a key mapping of the combo performs.
	/// </summary>
	public enum UltraComboAction
	{
		PrevRow,
		NextRow,
		FirstRow,
		LastRow,
		PageUp,
		PageDown,
		CloseDropdown,
		ToggleDropdown,
		CommitSelectionForSuggestMode
	}
}
