using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The ribbon accessible child item values.
	/// </summary>
	public enum RibbonAccessibleChildItem
	{
		QATQuickCustomizeTool,
		TabItemToolbar,
		RibbonCaption,
		MinimizeButton,
		MaximizeButton,
		CloseButton,
		RibbonTabItemArea,
		LowerRibbon,
		ApplicationMenu
	}
}
