namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Specifies the scope and method for synchronizing header checkboxes.
	/// </summary>
	public enum HeaderCheckBoxSynchronization
	{
		Default,
		None,
		RowsCollection,
		Band,
		ResolutionOrder
	}
}
