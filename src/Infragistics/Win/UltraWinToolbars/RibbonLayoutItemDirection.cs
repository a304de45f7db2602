using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The ribbon layout item direction values.
	/// </summary>
	public enum RibbonLayoutItemDirection
	{
		Left,
		Above,
		Below,
		Right
	}
}
