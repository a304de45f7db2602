using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// The mouse buttons that start a lasso selection.
	/// </summary>
	[Flags]
	public enum LassoSelectMode
	{
		None = 0,
		LeftMouseButton = 0x1,
		RightMouseButton = 0x2
	}
}
