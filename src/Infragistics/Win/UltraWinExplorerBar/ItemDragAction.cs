using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// What a drop of dragged items does.
	/// </summary>
	public enum ItemDragAction
	{
		Move,
		Copy
	}
}
