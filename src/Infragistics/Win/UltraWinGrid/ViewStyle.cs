namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the layout's ViewStyle: one band or several.
	/// </summary>
	public enum ViewStyle
	{
		SingleBand,
		MultiBand
	}
}
