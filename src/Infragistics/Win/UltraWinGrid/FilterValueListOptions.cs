namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's FilterValueListOptions setting.
	/// </summary>
	public enum FilterValueListOptions
	{
		None,
		All,
		FilterUIProvider,
		CellValuesOnly
	}
}
