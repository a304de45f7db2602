using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Identifies the properties whose changes the Button objects report.
	/// </summary>
	public enum ButtonPropertyIds
	{
		ButtonStyle,
		PressedAppearance,
		AcceptsFocus,
		ShowFocusRect,
		ShowOutline,
		DialogResult,
		AutoRepeat,
		AutoRepeatDelay,
		AutoRepeatInterval,
		ShapeImage
	}
}
