namespace Infragistics.Win.UltraColorPalette
{
	/// <summary>
	/// Where the colour grabber's zoom window stands relative to the cursor.
	/// </summary>
	public enum ColorGrabberZoomAreaLocation
	{
		/// <summary>Resolves to Offset.</summary>
		Default,
		/// <summary>Centred on the cursor.</summary>
		Centered,
		/// <summary>Beside the cursor.</summary>
		Offset
	}
}
