using System;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// What a left mouse button press on a preview page does.
	/// </summary>
	public enum PreviewMouseAction
	{
		None,
		Hand,
		Snapshot,
		DynamicZoom,
		ZoomIn,
		ZoomOut,
		Pan,
		Drag
	}
}
