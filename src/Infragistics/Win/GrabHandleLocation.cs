using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The position of a grab handle on a rectangle.
	/// </summary>
	[Flags]
	public enum GrabHandleLocation
	{
		None = 0,
		Top = 1,
		Bottom = 2,
		Left = 4,
		Right = 8,
		TopLeft = Top|Left,
		TopRight = Top|Right,
		BottomLeft = Bottom|Left,
		BottomRight = Bottom|Right
	}
}
