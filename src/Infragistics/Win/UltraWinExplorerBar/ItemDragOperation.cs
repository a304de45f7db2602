using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// The drag operation in progress.
	/// </summary>
	public enum ItemDragOperation
	{
		NotDragging,
		Move,
		Copy
	}
}
