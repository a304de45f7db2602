using System;

namespace Infragistics.Win.Touch
{
	/// <summary>
	/// The gestures a control enables.
	/// </summary>
	[Flags]
	public enum GestureModes
	{
		None = 0,
		Pan = 1,
		PressAndHold = 2,
		All = Pan|PressAndHold
	}
}
