using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The corners and edges of the screen where a desktop alert window shows.
	/// </summary>
	public enum ScreenPosition
	{
		Default,
		BottomLeft,
		BottomRight,
		Manual,
		TopLeft,
		TopRight,
		Center
	}
}
