namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Whether the column chooser lists the columns of one band or of all bands.
	/// </summary>
	public enum MultipleBandSupport
	{
		None,
		SingleBandOnly,
		ShowBandSelectionUI,
		DisplayColumnsFromAllBands,
		AllBands,
		DropdownOnly
	}
}
