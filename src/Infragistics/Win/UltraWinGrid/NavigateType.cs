namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's NavigateType setting.
	/// </summary>
	public enum NavigateType
	{
		Next,
		Prev,
		Below,
		Above,
		Last,
		First,
		Topmost,
		Bottommost
	}
}
