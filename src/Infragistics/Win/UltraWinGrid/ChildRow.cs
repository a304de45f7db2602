namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's ChildRow setting.
	/// </summary>
	public enum ChildRow
	{
		First,
		Last
	}
}
