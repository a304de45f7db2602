namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Return type of the change that occurred as the result of a group swap or group drag-drop.
	/// </summary>
	[System.Flags]
	public enum PosChangedType
	{
		Moved = 1,
		FixedStateChanged = 2,
		Sized = 4,
		Swapped = 8,
		HiddenStateChanged = 16
	}
}
