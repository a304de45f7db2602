using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The ribbon customization type values.
	/// </summary>
	public enum RibbonCustomizationType
	{
		QuickAccessToolbar,
		Ribbon
	}
}
