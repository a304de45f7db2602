using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// The way the tabs scroll when a dragged tab is held beyond the end of the tab row.
	/// </summary>
	public enum DragScrollDirection
	{
		None,
		Next,
		Previous
	}
}
