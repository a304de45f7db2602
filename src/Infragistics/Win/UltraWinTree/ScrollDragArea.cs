using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// The edges of the control over which a drag scrolls it.
	/// </summary>
	[Flags]
	public enum ScrollDragArea
	{
		None = 0,
		VerticalBottom = 0x1,
		VerticalTop = 0x2,
		HorizontalLeft = 0x4,
		HorizontalRight = 0x8
	}
}
