using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The tool display style values.
	/// </summary>
	public enum ToolDisplayStyle
	{
		DefaultForToolType,
		TextOnlyAlways,
		TextOnlyInMenus,
		ImageAndText,
		ImageOnlyOnToolbars,
		Default
	}
}
