namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Which values a filter UI provider's operand list shows: those of the rows left by the other filters, or all.
	/// </summary>
	public enum OperandListFilterBehavior
	{
		ShowFilteredItems,
		ShowAllItems
	}
}
