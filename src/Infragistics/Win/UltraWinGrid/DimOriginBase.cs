namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's DimOriginBase setting.
	/// </summary>
	public enum DimOriginBase
	{
		Normalized,
		OnScreen,
		Relative,
		Absolute
	}
}
