namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Which columns the column chooser lists, and whether with check boxes.
	/// </summary>
	public enum ColumnChooserStyle
	{
		AllColumnsAndChildBandsWithCheckBoxes,
		HiddenColumnsOnly,
		AllColumnsWithCheckBoxes
	}
}
