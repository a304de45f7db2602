using System;

namespace Infragistics.Win.Notifications
{
	/// <summary>
	/// The corner a notification badge is placed at.
	/// </summary>
	public enum DisplayPosition
	{
		Default,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}
}
