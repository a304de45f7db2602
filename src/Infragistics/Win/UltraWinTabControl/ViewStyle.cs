using System;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// The view styles of the tab control.
	/// </summary>
	public enum ViewStyle
	{
		Default,
		Office2007,
		VisualStudio2005,
		Office2003,
		Standard,
		SquareStacked,
		RoundedStacked,
		OfficeXP
	}
}
