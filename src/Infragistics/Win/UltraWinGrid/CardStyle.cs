namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// How the cards of a card view band are drawn: each with its labels, with the labels merged at the left of the
	/// card area, with the height of each card fitted to its values, or compressed to the caption.
	/// </summary>
	public enum CardStyle
	{
		StandardLabels,
		MergedLabels,
		VariableHeight,
		Compressed,
		UseHeader,
		Standard = StandardLabels,
		Merged = MergedLabels
	}
}
