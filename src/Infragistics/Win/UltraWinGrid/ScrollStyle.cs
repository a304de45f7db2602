namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Determines whether the grid scrolls immediately while the scroll thumb is dragged or only when it is released.
	/// </summary>
	public enum ScrollStyle
	{
		Immediate,
		Deferred
	}
}
