using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Whether the labels of a node layout stand apart or with the cell data.
	/// </summary>
	public enum NodeLayoutLabelStyle
	{
		Default,
		Separate,
		WithCellData
	}
}
