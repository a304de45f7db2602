namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// The buttons of a spin button, in the order they stand (first, page and item back, item and
	/// page forward, last).
	/// </summary>
	public enum SpinButtonItem
	{
		First,
		PreviousPage,
		PreviousItem,
		NextItem,
		NextPage,
		Last
	}
}
