using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The view styles of a group box.
	/// </summary>
	public enum GroupBoxViewStyle
	{
		Default,
		Office2003,
		Office2007,
		VisualStudio2005,
		Office2000,
		XP,
		VisualStudio2010
	}
}
