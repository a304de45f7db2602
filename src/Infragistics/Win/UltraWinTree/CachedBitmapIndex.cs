using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// The images the tree draws and keeps once made.
	/// </summary>
	public enum CachedBitmapIndex
	{
		WindowsVistaExpansionIndicatorCollapsed,
		WindowsVistaExpansionIndicatorCollapsedHotTracked,
		WindowsVistaExpansionIndicatorExpanded,
		WindowsVistaExpansionIndicatorExpandedHotTracked
	}
}
