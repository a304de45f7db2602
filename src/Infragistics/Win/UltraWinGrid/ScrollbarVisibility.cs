namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's ScrollbarVisibility setting.
	/// </summary>
	public enum ScrollbarVisibility
	{
		Check,
		Visible,
		Hidden
	}
}
