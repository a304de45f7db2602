namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Specifies how the Formula.RowIndex property is calculated when the grid is in virtual binding mode.
	/// </summary>
	public enum FormulaRowIndexSource
	{
		Default,
		ListIndex,
		RowIndex,
		VisibleIndex
	}
}
