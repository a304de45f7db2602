using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// The drawing style of the tree.
	/// </summary>
	public enum UltraTreeDisplayStyle
	{
		Default,
		Standard,
		WindowsVista
	}
}
