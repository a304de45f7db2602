using System;

namespace Infragistics.Win.UltraWinToolTip
{
	/// <summary>
	/// Identifies the properties whose changes the tool tip objects report.
	/// </summary>
	public enum ToolTipPropertyIds
	{
		Appearance,
		AutoPopDelay,
		DisplayStyle,
		Enabled,
		ToolTipTitleAppearance,
		ToolTipImage,
		ToolTipTitle,
		ToolTipTextStyle,
		InitialDelay,
		ToolTipInfo,
		ToolTipText,
		ToolTipTextFormatted
	}
}
