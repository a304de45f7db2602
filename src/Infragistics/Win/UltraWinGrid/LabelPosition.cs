namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Where the label (header) of a column or group is placed beside its cell in the row layout; LabelOnly shows
	/// the label without the cell, None the cell without the label.
	/// </summary>
	public enum LabelPosition
	{
		Default,
		None,
		Left,
		Right,
		Top,
		Bottom,
		LabelOnly
	}
}
