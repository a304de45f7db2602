namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's AllowCardPrinting setting.
	/// </summary>
	public enum AllowCardPrinting
	{
		Never,
		RootBandOnly
	}
}
