using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The style of a drop-down's resize handle.
	/// </summary>
	public enum DropDownResizeHandleStyle
	{
		Default,
		None,
		VerticalResize
	}
}
