namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's UpdateMode: when the changes to a row are written to the data source.
	/// </summary>
	public enum UpdateMode
	{
		OnRowChange,
		OnRowChangeOrLostFocus,
		OnCellChange,
		OnCellChangeOrLostFocus,
		OnUpdate
	}
}
