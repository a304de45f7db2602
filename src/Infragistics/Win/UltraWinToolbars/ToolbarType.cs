/*
 * Lists toolbar kinds as plain values numbered from zero in declaration order; Docked is zero and
 * Normal, the last, is 14.
 */
using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The toolbar type values.
	/// </summary>
	public enum ToolbarType
	{
		Docked,
		Popup,
		ControlContainerHostForPopupMenu,
		Standard,
		Tearaway,
		TaskPaneHeader,
		QuickAccessToolbar,
		ApplicationMenuFooterToolbar,
		TabItemAreaToolbar,
		MiniToolbar,
		MdiParentMenuBar,
		NavigationToolbar,
		Dockable,
		MenuBar,
		Normal
	}
}
