using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// When the mini toolbar shows by itself.
	/// </summary>
	[Flags]
	public enum MiniToolbarAutoShow
	{
		/// <summary>Only when the application shows it.</summary>
		None = 0,
		/// <summary>With the context menu of a right click.</summary>
		OnContextMenuClick = 1,
	}
}
