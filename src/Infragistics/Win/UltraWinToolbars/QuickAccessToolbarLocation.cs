namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Where the ribbon's quick access toolbar is shown.
	/// </summary>
	public enum QuickAccessToolbarLocation
	{
		/// <summary>In the caption area, above the ribbon.</summary>
		AboveRibbon,

		/// <summary>In a row of its own below the ribbon.</summary>
		BelowRibbon,
	}
}
