namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's FixedState setting.
	/// </summary>
	public enum FixedState
	{
		None,
		FixedRight,
		FixedLeft
	}
}
