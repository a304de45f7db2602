using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The direction in which the tile panel lays out its tiles.
	/// </summary>
	public enum TileOrientation
	{
		Default,
		Vertical,
		Horizontal
	}
}
