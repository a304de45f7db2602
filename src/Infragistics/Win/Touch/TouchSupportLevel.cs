using System;

namespace Infragistics.Win.Touch
{
	/// <summary>
	/// The touch support of the system.
	/// </summary>
	public enum TouchSupportLevel
	{
		None,
		Flicks,
		Gestures
	}
}
