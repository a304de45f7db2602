namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's FilterOperandDropDownItems setting.
	/// </summary>
	[System.Flags]
	public enum FilterOperandDropDownItems
	{
		Default = 0,
		Blanks = 1,
		NonBlanks = 2,
		Custom = 4,
		CellValues = 8,
		Errors = 16,
		NonErrors = 32,
		All = Blanks | NonBlanks | Custom | CellValues | Errors | NonErrors
	}
}
