using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Identifies the properties whose changes the PopupControlContainer objects report.
	/// </summary>
	public enum PopupControlContainerPropertyIds
	{
		PopupControl,
		DropDownResizeHandleStyle,
		DropDownResizeHandleAppearance,
		PreferredDropDownSize
	}
}
