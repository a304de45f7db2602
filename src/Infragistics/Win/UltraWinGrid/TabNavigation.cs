namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's TabNavigation setting: where the Tab key moves to.
	/// </summary>
	public enum TabNavigation
	{
		NextCell,
		NextControl,
		NextControlOnLastCell
	}
}
