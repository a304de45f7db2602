using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The buttons of a tile's header.
	/// </summary>
	public enum TileHeaderButtonType
	{
		Close,
		StateChange
	}
}
