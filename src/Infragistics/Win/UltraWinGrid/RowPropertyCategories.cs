namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The row settings a layout copy (a print or export layout) takes over from the display layout.
	/// </summary>
	[System.Flags]
	public enum RowPropertyCategories
	{
		None = 0,
		SynchronizedRowHeight = 1
	}
}
