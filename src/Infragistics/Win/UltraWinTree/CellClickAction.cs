using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// What a click on a cell of a node does.
	/// </summary>
	public enum CellClickAction
	{
		Default,
		SelectNodeOnly,
		ActivateCell,
		EditCell,
		EditCellSelectText
	}
}
