using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The ribbon item type values.
	/// </summary>
	public enum RibbonItemType
	{
		TabItem,
		TabItemToolbarTool,
		QatTool,
		RibbonTool,
		RibbonGroupDialogBoxLauncher,
		ApplicationMenu,
		SystemMenu,
		RibbonGroupDropDownButton
	}
}
