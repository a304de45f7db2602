using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Where a track bar shows its buttons.
	/// </summary>
	public enum TrackBarButtonLocation
	{
		Default,
		Split,
		TopOrLeft,
		BottomOrRight
	}
}
