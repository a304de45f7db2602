namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's HeaderClickAction setting.
	/// </summary>
	public enum HeaderClickAction
	{
		Default,
		Select,
		SortSingle,
		SortMulti,
		ExternalSortSingle,
		ExternalSortMulti
	}
}
