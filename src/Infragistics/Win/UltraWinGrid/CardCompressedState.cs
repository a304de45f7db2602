namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Whether a card is compressed or expanded.
	/// </summary>
	public enum CardCompressedState
	{
		Expanded,
		Compressed
	}
}
