using System;

namespace Infragistics.Win.Touch
{
	/// <summary>
	/// What panning does in a control.
	/// </summary>
	[Flags]
	public enum SupportedPanningActions
	{
		None = 0,
		VerticalScrolling = 1,
		HorizontalScrolling = 2,
		DragSelection = 4
	}
}
