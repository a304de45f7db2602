using System;

namespace Infragistics.Win
{
	/// <summary>
	/// What a click on the track of a track bar does.
	/// </summary>
	public enum TrackClickAction
	{
		Default,
		UseSmallChange,
		UseLargeChange,
		SetValue
	}
}
