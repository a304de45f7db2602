using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The style a track bar is drawn in.
	/// </summary>
	public enum TrackBarViewStyle
	{
		Default,
		Standard,
		XPTaskbar,
		Office2007,
		Vista,
		VistaFlat,
		Horizontal,
		Vertical
	}
}
