namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Indicates how the group position has changed.
	/// </summary>
	public enum PosChanged
	{
		Moved,
		Sized,
		Swapped,
		HiddenStateChanged
	}
}
