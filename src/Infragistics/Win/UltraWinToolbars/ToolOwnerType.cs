/*
 * Lists tool owner kinds as plain values numbered from zero in declaration order, so reordering
 * members changes their numbers.
 */
using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The tool owner type values.
	/// </summary>
	public enum ToolOwnerType
	{
		UNKNOWN,
		ToolbarsManager,
		ApplicationMenu,
		ApplicationMenuLeft,
		ApplicationMenuRight,
		MiniToolbar,
		NavigationToolbar,
		QuickAccessToolbar,
		TabItemToolbar,
		PopupMenuTool,
		RibbonGroup,
		Toolbar,
		QuickAccessToolbarMenu,
		NavigationMenu,
		/// <summary>
		/// Fourteen, not zero; the zero value is UNKNOWN.
		/// </summary>
		None,
		PopupMenu,
		ApplicationMenuFooterToolbar,
		ApplicationMenuLeftArea,
		ApplicationMenuRightArea,
		RibbonTabItemToolbar,
		ApplicationMenu2010NavigationMenu
	}
}
