using System;

namespace Infragistics.Win
{
	/// <summary>
	/// An action of a track bar.
	/// </summary>
	public enum TrackBarAction
	{
		SmallIncrement,
		SmallDecrement,
		LargeIncrement,
		LargeDecrement,
		First,
		Last
	}
}
