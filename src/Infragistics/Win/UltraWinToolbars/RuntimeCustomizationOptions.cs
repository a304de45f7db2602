using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The runtime customization options values.
	/// </summary>
	[Flags]
	public enum RuntimeCustomizationOptions
	{
		None = 0,
		AllowCustomizeDialog = 1,
		AllowAltClickToolDragging = 2,
		AllowToolbarLocking = 4,
		All = AllowCustomizeDialog | AllowAltClickToolDragging | AllowToolbarLocking
	}
}
