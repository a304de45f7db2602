using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// How several desktop alert windows share the screen.
	/// </summary>
	public enum MultipleWindowDisplayStyle
	{
		Default,
		None,
		Tiled
	}
}
