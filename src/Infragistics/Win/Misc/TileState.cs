using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The states a tile can be in: normal or large.
	/// </summary>
	public enum TileState
	{
		Normal,
		Large
	}
}
