using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The steps of a desktop alert window's animation.
	/// </summary>
	public enum AnimationSequence
	{
		None,
		GradualShow,
		GradualClose,
		ImmediateClose,
		ImmediateShow,
		ShowVisible
	}
}
