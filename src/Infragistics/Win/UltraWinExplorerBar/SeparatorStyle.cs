using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// The orientation of a separator item.
	/// </summary>
	public enum SeparatorStyle
	{
		Default,
		Horizontal,
		Vertical
	}
}
