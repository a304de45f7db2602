namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's FilterUIType setting.
	/// </summary>
	public enum FilterUIType
	{
		Default,
		FilterRow,
		HeaderIcons
	}
}
