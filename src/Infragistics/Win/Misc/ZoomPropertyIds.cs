using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Identifies the properties whose changes the Zoom objects report.
	/// </summary>
	public enum ZoomPropertyIds
	{
		ZoomFactor,
		MinZoomFactor,
		MaxZoomFactor,
		AllowZoomingWithGestures,
		AllowPanningWithGestures,
		AllowZoomingWithMouseWheel,
		AllowPanningWithMouse,
		InterceptedMessages
	}
}
