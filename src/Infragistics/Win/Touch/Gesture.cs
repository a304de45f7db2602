using System;

namespace Infragistics.Win.Touch
{
	/// <summary>
	/// A touch gesture.
	/// </summary>
	public enum Gesture
	{
		None,
		Pan,
		Zoom,
		Rotate,
		PressAndTap,
		TwoFingerTap,
		PressAndHold
	}
}
