using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// The directions in which the user may size a node layout item.
	/// </summary>
	public enum LayoutSizing
	{
		Default,
		None,
		Horizontal,
		Both,
		Vertical
	}
}
