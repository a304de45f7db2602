using System;

namespace Infragistics.Win.Touch
{
	/// <summary>
	/// Ids of the gesture events a control raises.
	/// </summary>
	public enum GestureEventIds
	{
		GestureStarting,
		GestureQueryStatus,
		GestureCompleted,
		PanGesture,
		ZoomGesture,
		RotateGesture,
		PressAndTapGesture,
		TwoFingerTapGesture,
		PressAndHoldGesture
	}
}
