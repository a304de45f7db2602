using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The kind of mouse input an element is asked about.
	/// </summary>
	public enum UIElementInputType
	{
		Unknown,
		MouseEnterLeave,
		MouseMove,
		MouseDownUp,
		MouseClick,
		MouseDoubleClick,
		MouseHover,
		Cursor
	}
}
