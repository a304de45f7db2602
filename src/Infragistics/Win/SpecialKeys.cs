using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The modifier keys of a key action mapping.
	/// </summary>
	[Flags]
	public enum SpecialKeys
	{
		None = 0,
		Shift = 1,
		Ctrl = 2,
		Alt = 4,
		ShiftCtrl = Shift|Ctrl,
		AltShift = Alt|Shift,
		AltCtrl = Alt|Ctrl,
		All = Shift|Ctrl|Alt
	}
}
