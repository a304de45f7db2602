using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// The stage of entering or leaving edit mode an item is in.
	/// </summary>
	public enum EditModePhase
	{
		NotInEditMode,
		EnteringEditMode,
		InEditMode
	}
}
