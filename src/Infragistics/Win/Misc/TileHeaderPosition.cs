using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Where a tile's header shows.
	/// </summary>
	public enum TileHeaderPosition
	{
		Default,
		Top,
		Bottom,
		Hidden
	}
}
