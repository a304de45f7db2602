using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The state of a button element.
	/// </summary>
	[Flags]
	public enum UIElementButtonState
	{
		None = 0,
		Normal = 0,
		MouseOver = 1,
		MouseDown = 2,
		MouseDownAndOver = MouseOver|MouseDown,
		MouseOverElement = MouseOver|MouseDown,
		StateButtonDown = 4,
		Indeterminate = 8,
		Inactive = 16,
		HotTracked = 32,
		Checked = 64,
		KeyActivated = 128,
		Disabled = 256
	}
}
