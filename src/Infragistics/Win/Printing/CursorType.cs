using System;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// The preview's own cursors, loaded from the assembly's resources.
	/// </summary>
	internal enum CursorType
	{
		DynamicZoom,
		HandOpen,
		HandClosed,
		SnapShot,
		ZoomIn,
		ZoomOut,
		ZoomNotAllowed
	}
}
