using System;

namespace Infragistics.Win
{
	/// <summary>
	/// What a drop-down does when the rectangle it asks for spans more than one monitor.
	/// </summary>
	public enum SplitMonitorAction
	{
		UseMonitorWithLargerDropRectPortion,
		ShiftToMonitorWithExclusionRect,
		ShiftToMonitorWithCursor,
		UseMonitorWithCursor,
		Clip,
		None
	}
}
