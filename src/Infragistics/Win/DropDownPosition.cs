using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Where a drop-down is shown relative to its exclusion rectangle.
	/// </summary>
	public enum DropDownPosition
	{
		BelowExclusionRect,
		AboveExclusionRect,
		RightOfExclusionRect,
		LeftOfExclusionRect,
		ItemRight,
		ItemLeft,
		Left,
		Below
	}
}
