using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// How a desktop alert window appears and disappears.
	/// </summary>
	public enum AnimationStyle
	{
		Default,
		None,
		Fade,
		FadeAndScroll,
		Scroll
	}
}
