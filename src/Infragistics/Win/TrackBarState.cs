using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The states of a track bar used by its key action mappings.
	/// </summary>
	[Flags]
	public enum TrackBarState
	{
		NullValue = 1,
		Horizontal = 2,
		Vertical = 4,
		ThumbDrag = 8
	}
}
