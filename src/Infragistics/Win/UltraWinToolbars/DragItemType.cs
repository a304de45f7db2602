using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The drag item type values.
	/// </summary>
	public enum DragItemType
	{
		TearawayToolbar,
		Toolbar,
		Tool
	}
}
