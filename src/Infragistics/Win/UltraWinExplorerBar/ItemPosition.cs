using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// A position relative to a group or item.
	/// </summary>
	public enum ItemPosition
	{
		First,
		Previous,
		Next,
		Last
	}
}
