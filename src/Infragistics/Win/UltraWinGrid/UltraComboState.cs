namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The states of the combo that a key mapping requires or excludes.
	/// </summary>
	[System.Flags]
	public enum UltraComboState
	{
		Default = 0,
		Row = 1,
		HasEdit = 2,
		IsDroppedDown = 4,
		ValueProvidedByCheckedItemList = 8,
		IsDroppedDownInSuggestMode = 16
	}
}
