using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Where the large tiles of the tile panel show.
	/// </summary>
	public enum LargeTilePosition
	{
		Default,
		Top,
		Bottom,
		Right,
		Left
	}
}
