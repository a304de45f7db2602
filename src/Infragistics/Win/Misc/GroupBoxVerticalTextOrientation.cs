using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// How the caption of a vertical group box header runs.
	/// </summary>
	public enum GroupBoxVerticalTextOrientation
	{
		Default,
		BottomToTop,
		TopToBottom
	}
}
