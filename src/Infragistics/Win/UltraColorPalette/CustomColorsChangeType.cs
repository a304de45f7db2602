namespace Infragistics.Win.UltraColorPalette
{
	/// <summary>
	/// Why the custom colours change.
	/// </summary>
	public enum CustomColorsChangeType
	{
		ColorAdded,
		ColorRemoved
	}
}
