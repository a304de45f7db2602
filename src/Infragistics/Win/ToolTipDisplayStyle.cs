using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The style tool tips are drawn in.
	/// </summary>
	public enum ToolTipDisplayStyle
	{
		Default,
		Standard,
		BalloonTip,
		Office2007,
		WindowsVista,
		Office2013,
		Formatted,
		Callout,
		None
	}
}
