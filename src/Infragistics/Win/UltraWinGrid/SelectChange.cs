namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's SelectChange setting.
	/// </summary>
	public enum SelectChange
	{
		Group,
		Col,
		Band,
		Row,
		Cell
	}
}
