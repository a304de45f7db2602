using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Where a cell stands in the logical rows and columns of its node's layout.
	/// </summary>
	[Flags]
	public enum CellPosition
	{
		Undefined = 0,
		InFirstLogicalColumn = 0x1,
		InLastLogicalColumn = 0x2,
		OnFirstLogicalRow = 0x4,
		OnLastLogicalRow = 0x8
	}
}
