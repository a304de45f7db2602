using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// The directions a node layout item is being resized in.
	/// </summary>
	public enum LayoutItemResizeDirection
	{
		Both,
		Vertical,
		Horizontal,
		Diagnonal,
		LeftRight,
		UpDown
	}
}
