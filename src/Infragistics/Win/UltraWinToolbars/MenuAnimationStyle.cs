using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The menu animation style values.
	/// </summary>
	public enum MenuAnimationStyle
	{
		None,
		Fade,
		Random,
		Unfold,
		Slide,
		Simplified
	}
}
