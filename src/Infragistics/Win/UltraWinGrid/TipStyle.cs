namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's TipStyle setting.
	/// </summary>
	public enum TipStyle
	{
		Default,
		Show,
		Hide
	}
}
