using System;

namespace Infragistics.Win
{
	/// <summary>
	/// What changed a track bar's value.
	/// </summary>
	public enum TrackBarActionSource
	{
		Manual,
		Keyboard,
		Thumb,
		MinimumButton,
		DecrementButton,
		IncrementButton,
		MaximumButton
	}
}
