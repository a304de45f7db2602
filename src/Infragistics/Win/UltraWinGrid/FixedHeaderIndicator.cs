namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The location and/or visibility of the fixed header row selector indicator. The indicator allows users to toggle the header's fixed status.
	/// </summary>
	public enum FixedHeaderIndicator
	{
		Default,
		None,
		Button,
		InSwapDropDown
	}
}
