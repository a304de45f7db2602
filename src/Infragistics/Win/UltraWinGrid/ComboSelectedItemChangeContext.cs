namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's ComboSelectedItemChangeContext setting.
	/// </summary>
	public enum ComboSelectedItemChangeContext
	{
		SelectedRow,
		SelectedIndex
	}
}
