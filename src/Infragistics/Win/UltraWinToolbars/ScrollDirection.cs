using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The scroll direction values.
	/// </summary>
	public enum ScrollDirection
	{
		ScrollNone,
		ScrollDown,
		ScrollUp
	}
}
